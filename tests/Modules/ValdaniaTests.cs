using Calvonia.Commom.Models.Port;
using Calvonia.Modules.ViewModels;
using Mconsole.Commom.DAL;
using Mconsole.Commom.Models.Database;
using Prism.Services.Dialogs;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace Mconsole.Tests.Modules
{
    public class ValdaniaTests : TempDatabaseTest
    {
        [Fact]
        public void ControllerFrameIsWrittenToThePortItNames()
        {
            BaseDAL.Insert(BaseDAL.DataDBName, "ValdaniaDataModel", new ValdaniaDataModel { Name = "Threshold", Value = "6000", ByType = 0x13, BitAddress = 0x30, Step = "1" });
            var page = new ValdaniaViewModel(new TypeListDAL(), new ValdaniaDataDAL());
            page.SelectOperate = page.OperateList.First(p => p.FunctionByte == 0x13);
            Assert.Single(page.ParamList);
            page.ControlCode = "7";

            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = new PortConfigModel { PortType = PortType.TCPCLIENT, IP = "127.0.0.1", Port = ((IPEndPoint)listener.LocalEndpoint).Port };
            page.OnDialogOpened(new DialogParameters { { "data", port } });
            page.OKClick(new DialogParameters());

            using (var client = listener.AcceptTcpClient())
            using (var received = new MemoryStream())
            {
                client.GetStream().CopyTo(received);
                byte[] expected = new byte[] { 0xF9, 0x46, 0x00, 0x00, 0x01, 0x13, 7, 0x00, 0x13, 0x30 }
                    .Concat(BitConverter.GetBytes(6000f)).Concat(new byte[] { 0xFF, 0xFF }).ToArray();
                Assert.Equal(expected, received.ToArray());
            }
            listener.Stop();
        }
    }
}
