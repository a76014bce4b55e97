/*
 * Holds three fields numbered ByteData 1 to 3 in declaration order: a 32-bit StartUp, a byte array
 * Valid and a 32-bit Current.
 */
using System;
using AppHelper;
using AppHelper.Attributes;
using Prism.Mvvm;
using DevOperate.Interfaces;


namespace DevOperate
{
    public class ProPresetInfo25Q64 : BindableBase
    {
        private byte[] _valid;
        private uint _current;

        [ByteData(1)]
        public UInt32 StartUp { get; set; }

        [ByteData(2)]
        public byte[] Valid
        {
            get => _valid;
            // Stores the caller's array reference, so later edits to that array show up here.
            set => _valid = value;
        }

        [ByteData(3)]
        public UInt32 Current
        {
            get => _current;
            set => _current = value;
        }

      

    }
}
