/*
 * Holds six float delay values, numbered 1 to 6, tagged with ByteData 1 to 6 to match the digit in
 * each property name. Setters store any float as given. Every field is a float, so the
 * MemberwiseClone in Clone yields a copy fully independent of its source.
 */
using System;
using System.Runtime.CompilerServices;
using AppHelper.Attributes;

namespace DevOperate;

public class RemOut : ICloneable
{
    /// <summary>
    /// Each backing field is read and written only through its like-numbered property. No range or
    /// unit is enforced, so negative or NaN values are stored unchanged.
    /// </summary>
    private float _remout1DelayValue;

    private float _remout2DelayValue;

    private float _remout3DelayValue;

    private float _remout4DelayValue;

    private float _remout5DelayValue;

    private float _remout6DelayValue;

    [ByteData((byte)1)]
    public float remout1DelayValue
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _remout1DelayValue;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            _remout1DelayValue = value;
        }
    }

    [ByteData((byte)2)]
    public float remout2DelayValue
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _remout2DelayValue;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            _remout2DelayValue = value;
        }
    }

    [ByteData((byte)3)]
    public float remout3DelayValue
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _remout3DelayValue;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            _remout3DelayValue = value;
        }
    }

    [ByteData((byte)4)]
    public float remout4DelayValue
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _remout4DelayValue;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            _remout4DelayValue = value;
        }
    }

    [ByteData((byte)5)]
    public float remout5DelayValue
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _remout5DelayValue;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            _remout5DelayValue = value;
        }
    }

    [ByteData((byte)6)]
    public float remout6DelayValue
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _remout6DelayValue;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            _remout6DelayValue = value;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public object Clone()
    {
        // Floats are value types, so the shallow copy duplicates every delay. For example, setting
        // remout3DelayValue on the copy to 12.5 leaves the source's value as it was.
        return MemberwiseClone();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public RemOut()
    {
    }
}
