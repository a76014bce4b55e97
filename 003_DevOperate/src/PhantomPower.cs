/*
 * Holds a line number, a sensitivity level and a power value, tagged with ByteData 1 to 3, plus
 * two flags, a list of sensitivity choices and three float readings. Only SensitivityLevel also
 * carries a PresetData key and a Link value. The class is marked Serializable, and Clone returns a
 * shallow copy.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using AppHelper.Attributes;
using DevOperate.Interfaces;

namespace DevOperate;

[Serializable]
public class PhantomPower : DevOperat.ProBaseModel, ICloneable
{
    private ushort _line;

    private ushort _sensitivityLevel;

    private uint _power;

    /// <summary>
    /// Field initializers run in every constructor before its body. ShowMic and LevelEnable
    /// therefore start true, while the other fields declared here start at zero or null.
    /// </summary>
    private bool _showMic = true;

    private bool _levelEnable = true;

    /// <summary>
    /// This list is null until assigned, since nothing here creates it, so readers of
    /// SensitivityLevelList must allow for null.
    /// </summary>
    private List<string> _sensitivityLevelList;

    private float _sendBu;

    private float _senVoltage;

    private float _sendBfs;

    [ByteData((byte)1)]
    public ushort Line
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _line;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            _line = value;
        }
    }

    [PresetData("sen_level")]
    [ByteData((byte)2)]
    [Link(Enum_LinkParam.AmpParam)]
    public ushort SensitivityLevel
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _sensitivityLevel;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            _sensitivityLevel = value;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SensitivityChanged()
    {
    }

    /// <summary>
    /// Power is uint while Line and SensitivityLevel are ushort. Their setters accept 0 to 65535,
    /// and this one accepts 0 to 4294967295.
    /// </summary>
    [ByteData((byte)3)]
    public uint Power
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _power;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            _power = value;
        }
    }

    public bool ShowMic
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _showMic;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            _showMic = value;
        }
    }

    public bool LevelEnable
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _levelEnable;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            _levelEnable = value;
        }
    }

    public List<string> SensitivityLevelList
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _sensitivityLevelList;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            _sensitivityLevelList = value;
        }
    }

    public float SendBu
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _sendBu;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            _sendBu = value;
        }
    }

    public float SenVoltage
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _senVoltage;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            _senVoltage = value;
        }
    }

    public float SendBfs
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _sendBfs;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            _sendBfs = value;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public object Clone()
    {
        // The copy shares the same List<string> as the source. Adding an item through one object's
        // SensitivityLevelList shows in the other, while assigning a new list to one leaves the
        // other unchanged.
        return MemberwiseClone();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public PhantomPower()
    {
    }
}
