/*
 * A console TCP server listening on one port on every local address. Each accepted client is
 * served on its own task, and every read is decoded as UTF-8. Each read is answered with a reply
 * naming the local endpoint the client reached, which shows which of the machine's addresses was
 * used. Program starts it on port 5000 and stops it on a key press.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace PeltaNix.Service;
public class MultiIpTcpServer
{
    private TcpListener listener;
    private bool isRunning = false;

    public async Task StartAsync(int port)
    {
        // 监听所有可用IP地址
        listener = new TcpListener(IPAddress.Any, port);
        listener.Start();
        isRunning = true;

        Console.WriteLine($"服务端已启动，监听所有IP地址的端口 {port}");
        Console.WriteLine("本机IP地址列表：");
        // Lists only the IPv4 addresses the host name resolves to; the listener itself accepts on
        // all addresses.
        foreach (var ip in GetLocalIpAddresses())
        {
            Console.WriteLine($"  - {ip}");
        }

        while (isRunning)
        {
            try
            {
                TcpClient client = await listener.AcceptTcpClientAsync();
                // Not awaited, so the loop goes back to accepting while this client is served; the
                // handler's own catch keeps its errors here.
                _ = HandleClientAsync(client);
            }
            catch (Exception ex)
            {
                // Stop makes the pending accept fail; with isRunning already false that failure is
                // silent and the loop ends.
                if (isRunning) Console.WriteLine($"接受连接错误: {ex.Message}");
            }
        }
    }

    public void Stop()
    {
        isRunning = false;
        listener?.Stop();
        Console.WriteLine("服务端已停止");
    }

    private async Task HandleClientAsync(TcpClient client)
    {
        var clientEndPoint = client.Client.RemoteEndPoint as IPEndPoint;
        // On an accepted socket, LocalEndPoint is the concrete address the client connected to,
        // unlike the listener's 0.0.0.0.
        var serverEndPoint = client.Client.LocalEndPoint as IPEndPoint;

        Console.WriteLine($"新连接: 客户端 {clientEndPoint} -> 服务端 {serverEndPoint}");

        try
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                byte[] buffer = new byte[1024];
                while (client.Connected)
                {
                    int bytesRead = await stream.ReadAsync(buffer, 0, buffer.Length);
                    // Zero bytes means the client closed its side. One read is not one message: a
                    // reply is sent for each read, whatever part of the client's data it holds.
                    if (bytesRead == 0) break;

                    string message = Encoding.UTF8.GetString(buffer, 0, bytesRead);
                    Console.WriteLine($"收到来自 {clientEndPoint} 的消息: {message}");

                    // 回复时使用服务器的IP地址
                    string response = $"服务器 {serverEndPoint} 已收到: {message}";
                    byte[] responseData = Encoding.UTF8.GetBytes(response);
                    await stream.WriteAsync(responseData, 0, responseData.Length);
                }
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine($"处理客户端 {clientEndPoint} 时出错: {ex.Message}");
        }
        finally
        {
            Console.WriteLine($"客户端 {clientEndPoint} 断开连接");
        }
    }

    // 获取所有本机IPv4地址
    private static IPAddress[] GetLocalIpAddresses()
    {
        var host = Dns.GetHostEntry(Dns.GetHostName());
        return host.AddressList
                   .Where(ip => ip.AddressFamily == AddressFamily.InterNetwork)
                   .ToArray();
    }
}

internal class Program
{
    static async Task Main(string[] args)
    {
        MultiIpTcpServer server = new MultiIpTcpServer();
        Task serverTask = server.StartAsync(5000);

        Console.WriteLine("按任意键停止服务...");
        Console.ReadKey();
        server.Stop();
        await serverTask;
    }
}
