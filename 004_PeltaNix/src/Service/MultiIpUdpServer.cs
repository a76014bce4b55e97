/*
 * A console UDP server bound to one port on every local address. Each datagram is decoded as
 * UTF-8, logged, and answered to its sender from the same socket, on a task that is not awaited.
 * Stop closes the socket, which fails the pending receive and ends the loop.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace PeltaNix.Service;
public class MultiIpUdpServer
{
    private UdpClient udpClient;
    private bool isRunning = false;

    public async Task StartAsync(int port)
    {
        // 创建UDP客户端，不绑定到特定IP（可以接收任何IP的数据包）
        udpClient = new UdpClient(new IPEndPoint(IPAddress.Any, port));
        isRunning = true;

        Console.WriteLine($"UDP服务端已启动，监听所有IP地址的端口 {port}");
        Console.WriteLine("本机IP地址列表：");
        foreach (var ip in GetLocalIpAddresses())
        {
            Console.WriteLine($"  - {ip}");
        }
        Console.WriteLine("\n等待客户端数据...\n");

        while (isRunning)
        {
            try
            {
                // 接收数据
                var result = await udpClient.ReceiveAsync();

                // 处理接收到的数据
                _ = HandleClientAsync(result);
            }
            catch (Exception ex)
            {
                // Errors are printed only while running, so the failure caused by Stop is silent;
                // any other receive error is printed and the loop continues.
                if (isRunning) Console.WriteLine($"接收数据错误: {ex.Message}");
            }
        }
    }

    private async Task HandleClientAsync(UdpReceiveResult result)
    {
        var clientEndPoint = result.RemoteEndPoint;
        var serverEndPoint = udpClient.Client.LocalEndPoint as IPEndPoint;

        byte[] data = result.Buffer;
        // The whole datagram is decoded; invalid UTF-8 bytes become replacement characters.
        string message = Encoding.UTF8.GetString(data);

        Console.WriteLine($"[{DateTime.Now:HH:mm:ss.fff}]");
        Console.WriteLine($"  收到来自客户端 {clientEndPoint} 的数据");
        Console.WriteLine($"  通过服务器IP {serverEndPoint} 接收");
        Console.WriteLine($"  内容: {message}");

        // 构建响应消息
        try
        {
            string response = $"服务器 {serverEndPoint} 已收到你的消息: {message}";
            // The reply goes to the sender's endpoint through the same bound socket, so the client
            // sees it coming from the server's port.
            byte[] responseData = Encoding.UTF8.GetBytes(response);

            // 发送响应到客户端
            await udpClient.SendAsync(responseData, responseData.Length, clientEndPoint);
            Console.WriteLine($"  已回复到 {clientEndPoint}\n");
        }
        catch (Exception ex)
        {
            Console.WriteLine($"  回复失败: {ex.Message}\n");
        }
    }

    public void Stop()
    {
        isRunning = false;
        udpClient?.Close();
        Console.WriteLine("UDP服务端已停止");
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
