/*
 * Extends GPIOBase with one byte-array payload tagged ByteData 6, and clones it so that copies
 * never share that array.
 */
using System;
using System.Runtime.CompilerServices;
using AppHelper.Attributes;

namespace DevOperate
{
    public class GPIOSerial_Cmd : GPIOBase, ICloneable
    {
        [ByteData(6)]
        public byte[] Custom_CMD
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object Clone()
        {
            GPIOSerial_Cmd cmd = (GPIOSerial_Cmd)MemberwiseClone();
            // Copies the array itself, since MemberwiseClone alone leaves both objects on one
            // buffer; a null array stays null.
            cmd.Custom_CMD = (byte[])Custom_CMD?.Clone();
            return cmd;
        }

    }
}
