using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using AppHelper.Attributes;
using DevOperate.Interfaces;

namespace DevOperate;

/// <summary>
/// Marked Serializable, so binary serialization writes every private field by name, and renaming
/// one changes the stored form.
/// </summary>
[Serializable]
public class PhantomPower : DevOperat.ProBaseModel, ICloneable
{
    private ushort _line;

    private ushort _sensitivityLevel;

    private uint _power;

    private bool _showMic;

    private bool _levelEnable;

    private float _sendBu;

    private float _senVoltage;

    private float _sendBfs;

    /// <summary>
    /// Line, SensitivityLevel and Power carry ByteData tags 1 to 3, and the other properties here
    /// carry none.
    /// </summary>
    [ByteData((byte)1)]
    public ushort Line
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
    /// The preset key "sen_level" is separate from the property name, so renaming the property
    /// leaves the key as it is.
    /// </summary>
    [PresetData("sen_level")]
    [ByteData((byte)2)]
    [Link(Enum_LinkParam.AmpParam)]
    public ushort SensitivityLevel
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

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SensitivityChanged()
    {
    }

    [ByteData((byte)3)]
    public uint Power
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return 0u;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
        }
    }

    /// <summary>
    /// ShowMic and LevelEnable default to true, while the numeric properties default to 0.
    /// </summary>
    public bool ShowMic
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
        }
    }

    public bool LevelEnable
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
        }
    }

    public List<string> SensitivityLevelList
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
        }
    }

    public float SendBu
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

    public float SenVoltage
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

    public float SendBfs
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
    /// Returns object as ICloneable requires, so callers cast the result back to PhantomPower.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public object Clone()
    {
        return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public PhantomPower()
    {
    }
}
