/*
 * Holds a single uint Mode tagged ByteData 1 and copies itself with MemberwiseClone. Because the
 * only field is a uint, a clone shares nothing with its source.
 */
using System;
using System.Runtime.CompilerServices;
using AppHelper.Attributes;

namespace DevOperate;

public class RouteMode : ICloneable
{
    private uint _mode;

    [ByteData((byte)1)]
    public uint Mode
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _mode;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            _mode = value;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public object Clone()
    {
        return MemberwiseClone();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public RouteMode()
    {
    }
}
