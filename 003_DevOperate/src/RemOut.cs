using System;
using System.Runtime.CompilerServices;
using AppHelper.Attributes;

namespace DevOperate;

/// <summary>
/// One float delay per remote output, six in all, each tagged ByteData 1 to 6 to match the number
/// in its name.
/// </summary>
public class RemOut : ICloneable
{
    private float _remout1DelayValue;

    private float _remout2DelayValue;

    private float _remout3DelayValue;

    private float _remout4DelayValue;

    private float _remout5DelayValue;

    private float _remout6DelayValue;

    /// <summary>
    /// A new output takes the next tag, so each tag keeps matching the number in its property name.
    /// </summary>
    [ByteData((byte)1)]
    public float remout1DelayValue
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return 0;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
        }
    }

    [ByteData((byte)2)]
    public float remout2DelayValue
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return 0;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
        }
    }

    [ByteData((byte)3)]
    public float remout3DelayValue
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return 0;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
        }
    }

    [ByteData((byte)4)]
    public float remout4DelayValue
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return 0;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
        }
    }

    [ByteData((byte)5)]
    public float remout5DelayValue
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return 0;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
        }
    }

    [ByteData((byte)6)]
    public float remout6DelayValue
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return 0;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
        }
    }

    /// <summary>
    /// Returns object as ICloneable requires, so callers cast the result back to RemOut.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public object Clone()
    {
        return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public RemOut()
    {
    }
}
