/*
 * Holds the settings of a peak dynamic-range-control block on top of RmsDrcModel. Threshold,
 * ratio, hold, release and knee are each tagged for linking, preset storage and byte ordering.
 * Alongside them sit threshold conversion values with a unit string and bounds, and power,
 * voltage, current, dBu and impedance figures with their ranges. Callers reach it through
 * ValueChangedCommand, whose execution raises ThrdChangedEvent with its Channal value. Clone makes
 * a shallow copy but drops the cached command, so the copy creates one bound to itself on first
 * use.
 */
using System;
using System.Runtime.CompilerServices;
using AppHelper;
using AppHelper.Attributes;
using DevOperate.Interfaces;
using Prism.Commands;

namespace DevOperate;

public class PeakDrc : RmsDrcModel, ICloneable, IMid
{
    /// <summary>
    /// Backing field for Thrd. The property reads and writes it directly with no range check, so
    /// any float, including a negative value or NaN, is stored as given.
    /// </summary>
    private float _thrd;

    private float _ratio;

    /// <summary>
    /// Hold, Release and Knee are uint, so no negative value can be stored. In an unchecked
    /// context, a caller casting an int of -1 delivers 4294967295 instead.
    /// </summary>
    private uint _hold;

    private uint _release;

    private uint _knee;

    /// <summary>
    /// The threshold conversion fields and the unit string are plain stored values. Setting Thrd
    /// does not change them, and setting them does not change Thrd.
    /// </summary>
    private float _thrdConver;

    private string _thrdUnit;

    private float _thrdMaxConver;

    private float _thrdMiniConver;

    /// <summary>
    /// Cache for ValueChangedCommand. It is null until the getter first runs, and it is reset to
    /// null in every clone.
    /// </summary>
    private DelegateCommand<object> _valueChangedCommand;

    private float _deviceGain;

    /// <summary>
    /// Power, voltage, current and dBu each have a value with min, max and step fields, while
    /// impedance has a value with min and max only. The setters store what they are given, so
    /// nothing here holds a value between its min and max.
    /// </summary>
    private float _power;

    private float _powerMin;

    private float _powerMax;

    private float _powerStep;

    private float _voltage;

    private float _voltageMin;

    private float _voltageMax;

    private float _voltageStep;

    private float _electricCurrent;

    private float _electricCurrentMin;

    private float _electricCurrentMax;

    private float _electricCurrentStep;

    private float _dBu;

    private float _dBuMin;

    private float _dBuMax;

    private float _dBuStep;

    private float _impedance;

    private float _impedanceMin;

    private float _impedanceMax;

    /// <summary>
    /// Thrd, Ratio, Hold, Release and Knee carry ByteData values 1 to 5 in that order. Each also
    /// has a Link member of the same name and a PresetData key equal to its name in lower case.
    /// </summary>
    [Link(Enum_LinkParam.Thrd)]
    [PresetData("thrd")]
    [ByteData((byte)1)]
    public float Thrd
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _thrd;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            _thrd = value;
        }
    }

    [Link(Enum_LinkParam.Ratio)]
    [PresetData("ratio")]
    [ByteData((byte)2)]
    public float Ratio
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _ratio;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            _ratio = value;
        }
    }

    /// <summary>
    /// The order in which the three attributes are listed has no meaning in C#; only their
    /// arguments matter.
    /// </summary>
    [ByteData((byte)3)]
    [Link(Enum_LinkParam.Hold)]
    [PresetData("hold")]
    public uint Hold
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _hold;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            _hold = value;
        }
    }

    [ByteData((byte)4)]
    [Link(Enum_LinkParam.Release)]
    [PresetData("release")]
    public uint Release
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _release;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            _release = value;
        }
    }

    [PresetData("knee")]
    [ByteData((byte)5)]
    [Link(Enum_LinkParam.Knee)]
    public uint Knee
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _knee;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            _knee = value;
        }
    }

    public float ThrdConver
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _thrdConver;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            _thrdConver = value;
        }
    }

    public string ThrdUnit
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _thrdUnit;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            _thrdUnit = value;
        }
    }

    public float ThrdMaxConver
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _thrdMaxConver;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            _thrdMaxConver = value;
        }
    }

    public float ThrdMiniConver
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _thrdMiniConver;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            _thrdMiniConver = value;
        }
    }

    public event Action<string, float> ThrdConverChangeEvent;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ThrdConverChangeEventInvoke()
    {
    }

    public DelegateCommand<object> ValueChangedCommand
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            // The ?? assignment builds the command on first read and returns that same instance
            // afterwards, so repeated reads share one command.
            return _valueChangedCommand ?? (_valueChangedCommand = new DelegateCommand<object>(ValueChanged));
        }
    }

    /// <summary>
    /// The command parameter is ignored. Every execution, whatever object is passed, ends in
    /// ThrdChangedEventInvoke.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ValueChanged(object value)
    {
        ThrdChangedEventInvoke();
    }

    public event Action<string> ThrdChangedEvent;

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ThrdChangedEventInvoke()
    {
        // The null-conditional call skips raising the event when no handler is attached. Handlers
        // receive the Channal value current at the moment of the call.
        ThrdChangedEvent?.Invoke(Channal);
    }

    public float DeviccGain
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _deviceGain;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            _deviceGain = value;
        }
    }

    public float Power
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

    public float PowerMin
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _powerMin;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            _powerMin = value;
        }
    }

    public float PowerMax
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _powerMax;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            _powerMax = value;
        }
    }

    public float PowerStep
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _powerStep;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            _powerStep = value;
        }
    }

    public float Voltage
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _voltage;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            _voltage = value;
        }
    }

    public float VoltageMin
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _voltageMin;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            _voltageMin = value;
        }
    }

    public float VoltageMax
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _voltageMax;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            _voltageMax = value;
        }
    }

    public float VoltageStep
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _voltageStep;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            _voltageStep = value;
        }
    }

    public float ElectricCurrent
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _electricCurrent;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            _electricCurrent = value;
        }
    }

    public float ElectricCurrentMin
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _electricCurrentMin;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            _electricCurrentMin = value;
        }
    }

    public float ElectricCurrentMax
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _electricCurrentMax;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            _electricCurrentMax = value;
        }
    }

    public float ElectricCurrentStep
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _electricCurrentStep;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            _electricCurrentStep = value;
        }
    }

    public float dBu
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _dBu;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            _dBu = value;
        }
    }

    public float dBuMin
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _dBuMin;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            _dBuMin = value;
        }
    }

    public float dBuMax
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _dBuMax;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            _dBuMax = value;
        }
    }

    public float dBuStep
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _dBuStep;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            _dBuStep = value;
        }
    }

    public float Impedance
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _impedance;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            _impedance = value;
        }
    }

    public float ImpedanceMin
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _impedanceMin;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            _impedanceMin = value;
        }
    }

    public float ImpedanceMax
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _impedanceMax;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            _impedanceMax = value;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void dBuUpdate()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void dBuUpdate(float offset)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UodateForType(Enum_AMPParam type, float value, float offset = 0f)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetMaxAndMinValue(float voltageMax, float offset = 0f)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public object Clone()
    {
        // MemberwiseClone copies every field, including the delegates behind ThrdChangedEvent and
        // ThrdConverChangeEvent. As a result, handlers attached to the source also run when the
        // copy raises those events.
        PeakDrc drc = (PeakDrc)MemberwiseClone();
        // The cached command was created with ValueChanged bound to the source object. If it were
        // kept, executing it from the copy would raise the source's event with the source's
        // Channal. Clearing it makes the copy's getter build a command bound to the copy.
        drc._valueChangedCommand = null;
        return drc;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void CompareAndLinkObj(PeakDrc oldObj, PeakDrc linkObj, string param)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Mid()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public PeakDrc()
    {
    }
}
