using System;
using DevOperate;
using Newtonsoft.Json;
using Prism.Services.Dialogs;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// The GPIO dialog's title from its parameters and the settings of the selected GPIO.
    /// </summary>
    public partial class GPIOViewModel
    {
        private void WinOnDialogOpened_prepare(IDialogParameters parameters)
        {
            if (parameters != null && parameters.ContainsKey("Title"))
                Title = parameters.GetValue<string>("Title");
        }

        private ProGPIO GpioModel => SelectGPIO != null && GPIOParams.TryGetValue(SelectGPIO.GpioTypeModel.Value, out var gpio) ? gpio : new ProGPIO();
    }

    /// <summary>
    /// GPIO settings to and from their JSON text, a row's settings from a GPIO, and a word's bytes.
    /// </summary>
    public static class GpioExtensions
    {
        public static T BidirectionalMapper<T>(this string json) where T : new()
        {
            return string.IsNullOrEmpty(json) ? new T() : JsonConvert.DeserializeObject<T>(json);
        }

        public static void SettingValue(this ProGPIO gpio, GPIOItemModel row)
        {
            row.GPIOProParameter = JsonConvert.SerializeObject(gpio);
        }

        /// <summary>The word's bytes, low byte first.</summary>
        public static byte[] SubBytes(this short value)
        {
            return BitConverter.GetBytes(value);
        }
    }
}
