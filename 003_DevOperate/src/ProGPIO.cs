/*
 * Carries one GPIOBase value under ByteData 3, with plain get and set and no change notification.
 */
using AppHelper;
using AppHelper.Attributes;

namespace DevOperate
{
    /// <summary>
    /// GPIO设置（17）
    /// </summary>
    public partial class ProGPIO : System.ICloneable
    {
        private GPIOBase _gpio = null;
        [ByteData((byte)3)]
        public GPIOBase GPIO
        {
            get { return _gpio; }
            set { _gpio = value; }
        }

        public object Clone()
        {
            var member = new ProGPIO();
            // The clone shares the same GPIOBase object as the source.
            member.GPIO = this.GPIO;
            return member;
        }
    }
}
