/*
 * Seeds one parameter row in the data store and lets Dbase.ChkFunctionTable fill the type table.
 * It then drives ValdaniaViewModel as its page would: picking a function, setting a value, choice
 * or category, then sending. Send opens the page on a loopback TCP port it listens on and returns
 * every byte OKClick writes there. Frame builds the whole expected frame from a function byte, an
 * address and a float value, so each assertion compares complete frames.
 */
using Calvonia.Commom.Models.Port;
using Calvonia.Modules.ViewModels;
using Mconsole.Commom.DAL;
using Mconsole.Commom.Models.Database;
using Mconsole.Common;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace Mconsole.Tests.Modules
{
    /// <summary>
    /// The raw-frame page over the type table the start fills and a parameter row of the store
    /// (no shipped data holds those), sending to a TCP port on loopback.
    /// </summary>
    public class ValdaniaTests : TempDatabaseTest
    {
        /// <summary>The frame Send writes to the port the page was opened on.</summary>
        static byte[] Send(ValdaniaViewModel page)
        {
            // Port 0 lets the OS pick a free port, which is read back from LocalEndpoint for the
            // page's port config.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                page.OnDialogOpened(new DialogParameters { { "data", new PortConfigModel { PortType = PortType.TCPCLIENT, IP = "127.0.0.1", Port = ((IPEndPoint)listener.LocalEndpoint).Port } } });
                page.OKClick(new DialogParameters());
                using (var client = listener.AcceptTcpClient())
                using (var received = new MemoryStream())
                {
                    // CopyTo reads until the stream ends, so this returns only after the page's
                    // side closes the connection.
                    client.GetStream().CopyTo(received);
                    return received.ToArray();
                }
            }
            finally
            {
                // Stopping in finally frees the port even when opening, sending or accepting
                // throws.
                listener.Stop();
            }
        }

        /// <summary>
        /// The 16-byte frame for Frame(0x13, 7, 250) has 0x13 at positions 5 and 8, 7 at position
        /// 6, the four BitConverter bytes of 250f at positions 10 to 13, and two 0xFF bytes at the
        /// end.
        /// </summary>
        static byte[] Frame(byte function, byte address, float value) =>
            new byte[] { 0xF9, 0x46, 0x00, 0x00, 0x01, function, address, 0x00, function, 0x30 }
                .Concat(BitConverter.GetBytes(value)).Concat(new byte[] { 0xFF, 0xFF }).ToArray();

        [Fact]
        public void APickedFunctionSendsItsTypedRowAndApplyTakesThePickedKindsAddress()
        {
            // The row's Value "6000" is what the page sends when nothing replaces it, as the frame
            // after the category pick shows.
            BaseDAL.Insert(BaseDAL.DataDBName, "ValdaniaDataModel", new ValdaniaDataModel { Name = "Threshold", Value = "6000", ByType = 0x13, BitAddress = 0x30, Step = "1" });
            Dbase.ChkFunctionTable();
            var page = new ValdaniaViewModel(new TypeListDAL(), new ValdaniaDataDAL());
            var heard = new List<string>();
            page.PropertyChanged += (s, e) => heard.Add(e.PropertyName);

            page.SelectOperate = page.OperateList.First(p => p.FunctionByte == 0x13);
            // Picking a function raises only ParamList.
            Assert.Equal(new[] { nameof(page.ParamList) }, heard);
            page.ParamList.Single().Value = 250;
            page.ControlCode = "7";
            // The edited value 250 and the typed control code 7 become the frame's value and
            // address.
            Assert.Equal(Frame(0x13, 7, 250), Send(page));

            page.SelectCategory = page.CategoryList.Last();
            page.ItemChangeCommand.Execute();
            // Skip(2) drops the notices raised before the category pick. The category step must
            // raise exactly these three, and its rows put 6000 back, with the category's ReadByte
            // as the address.
            Assert.Equal(new[] { nameof(page.SelectCategory), nameof(page.ControlCode), nameof(page.ParamList) }, heard.Skip(2));
            Assert.Equal(Frame(0x13, page.CategoryList.Last().ReadByte, 6000), Send(page));
        }

        [Theory]
        [InlineData(2)]
        [InlineData(3)]
        public void AChoiceRowSendsTheOptionItHolds(int controlType)
        {
            // The options have keys "1" and "2" and a default of "2", which matches the row's
            // Value, so the first frame carries 2.
            BaseDAL.Insert(BaseDAL.DataDBName, "ValdaniaDataModel", new ValdaniaDataModel { Name = "Mode", Value = "2", ByType = 0x13, BitAddress = 0x30, ControlType = controlType,
                ControParam = "{\"Control\":0,\"Default\":\"2\",\"ControlSelects\":[{\"Key\":\"1\",\"Value\":\"1\"},{\"Key\":\"2\",\"Value\":\"2\"}]}" });
            Dbase.ChkFunctionTable();
            var page = new ValdaniaViewModel(new TypeListDAL(), new ValdaniaDataDAL());

            page.SelectOperate = page.OperateList.First(p => p.FunctionByte == 0x13);
            page.ControlCode = "7";
            Assert.Equal(controlType, page.ParamList.Single().ControlType);
            Assert.Equal(Frame(0x13, 7, 2), Send(page));
            // Choosing the option whose Value is "1" changes the sent value to 1 for control types
            // 2 and 3 alike.
            page.ParamList.Single().SelectModel = page.ParamList.Single().DataList.First(o => o.Value == "1");
            Assert.Equal(Frame(0x13, 7, 1), Send(page));
        }
    }
}
