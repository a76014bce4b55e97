/*
 * Checks that the GPIO dialog reads its pins, sides and saved parameters from the temp database,
 * and that choosing a side sends them to the pins. The rows are inserted first so the dialog finds
 * them when it opens; the pin bytes are then read back from the hardware's I2C device.
 */
using DevOperate;
using GpioStandIn;
using Mconsole.Commom.DAL;
using Mconsole.Commom.Models.Database;
using Mconsole.Modules.ViewModels;
using Prism.Services.Dialogs;
using System;
using System.Linq;
using Xunit;

namespace Mconsole.Tests.Modules
{
    public class GpioTests : TempDatabaseTest
    {
        [Fact]
        public void SideChosenForAPinReachesThePinsWithItsSavedSettings()
        {
            // This is the only GPIO type row, so the dialog selects "GPIO 3" on open.
            BaseDAL.Insert(BaseDAL.DataDBName, "TypeModel", new TypeModel { param_type = nameof(EnumGpioType), param_name = "GPIO 3", param_value = "3", index = "1", remarks = "" });
            BaseDAL.Insert(BaseDAL.DataDBName, "TypeModel", new TypeModel { param_type = nameof(EnumLRSelect), param_name = "Left", param_value = "1", index = "2" });
            BaseDAL.Insert(BaseDAL.DataDBName, "TypeModel", new TypeModel { param_type = nameof(EnumLRSelect), param_name = "Right", param_value = "2", index = "3" });
            // The saved settings for index 3; the ProType of 5 becomes the first two pin bytes.
            BaseDAL.Insert(BaseDAL.DataDBName, "GPIOParamModel", new GPIOParamModel { index = 3, Values = "{\"ProType\":5}" });

            var dialog = new GPIOViewModel(new TypeListDAL(), new GPIOParamDAL());
            dialog.OnDialogOpened(new DialogParameters());
            Assert.Equal("GPIO 3", dialog.SelectGPIO.ProName);
            dialog.IsOn = true;
            dialog.SelectGPIOSide = dialog.GPIOSides.First(s => s.ProName == "Right");

            byte[] pins = HardwareDevices.Instance.mixer.I2cDevice.Pins;
            // Bytes 0 and 1, read as an Int16, hold the saved ProType, 5; byte 2 holds the chosen
            // side's param_value, 2 for Right.
            Assert.Equal(5, BitConverter.ToInt16(pins, 0));
            Assert.Equal(2, pins[2]);
        }
    }
}
