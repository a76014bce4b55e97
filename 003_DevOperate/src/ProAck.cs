/*
 * Adds an Ack value to ProBase; setting it raises PropertyChanged only when the value actually
 * changes.
 */
using AppHelper.Attributes;
using Prism.Mvvm;

namespace DevOperate
{
    public class ProAck : ProBase
    {
        private Ack _ack;

        public Ack Ack
        {
            get => _ack;
            set => SetProperty(ref _ack, value);
        }
    }
}
