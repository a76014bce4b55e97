/*
 * Extends ComboxItemInt with a ProGPIO reference whose setter raises no change notification.
 */
using DevOperate;
using Prism.Commands;

namespace Mconsole.Modules.Models.Win
{
    public partial class GPIOItem: ComboxItemInt
    {
        private ProGPIO _gPIO;

        public ProGPIO GPIO
        {
            get { return _gPIO; }
            set { _gPIO = value; }
        }

    }
}
