using System;
using System.Collections.Generic;

namespace DevOperate.MessageDefine
{
    /// <summary>
    /// A text value of the amplifier's parameter library (chip versions, states), compared by its text.
    /// </summary>
    public class HString
    {
        public HString(string value) { Value = value ?? string.Empty; }

        public string Value { get; }

        public static implicit operator HString(string value) => new HString(value);

        public static bool operator ==(HString a, HString b) => Equals(a?.Value, b?.Value);

        public static bool operator !=(HString a, HString b) => !(a == b);

        public override bool Equals(object obj) => obj is HString h ? h.Value == Value : obj is string s && s == Value;

        public override int GetHashCode() => Value.GetHashCode();

        public override string ToString() => Value;
    }

    /// <summary>The amplifier chip versions whose limit rows differ.</summary>
    public static class VerFunc
    {
        public static readonly HString D80 = "D80";
        public static readonly HString D82 = "D82";
        public static readonly HString D86 = "D86";
        public static readonly HString I80 = "I80";
    }

    public enum enumSubSystemType
    {
        AMP
    }

    public enum enumDeviceFeature
    {
        QuickMute
    }

    /// <summary>
    /// The amplifier subsystem of a device: its object type (which limit rows it has) and the
    /// version function of each amplifier chip.
    /// </summary>
    public class AmpData
    {
        public int ObjType { get; set; }

        public Dictionary<int, HString> ChipVerFunc { get; } = new Dictionary<int, HString>();

        public HString GetAmpChipVerFunc(int chip) => ChipVerFunc.TryGetValue(chip, out HString ver) ? ver : "";
    }

    public interface IElectricity
    {
        double Gain { get; set; }
    }

    public interface IVoltage
    {
        double Gain { get; set; }
    }

    /// <summary>
    /// One parameter value of a device, read and written through its owner; it compares equal to a
    /// number of the same value.
    /// </summary>
    public class ParamValue : IElectricity, IVoltage
    {
        readonly Func<double> _get;
        readonly Action<double> _set;

        public ParamValue(Func<double> get, Action<double> set)
        {
            _get = get;
            _set = set;
        }

        public double Value { get => _get(); set => _set(value); }

        public double Gain { get => Value; set => Value = value; }

        public static implicit operator int(ParamValue p) => (int)p.Value;

        public static implicit operator float(ParamValue p) => (float)p.Value;

        public override bool Equals(object obj) => obj is IConvertible c && Value == c.ToDouble(null);

        public override int GetHashCode() => Value.GetHashCode();
    }

    /// <summary>Where a parameter reads its value and its library entry.</summary>
    public interface IParamData
    {
        ParamValue GetParamData(int index, int PostIndex = 0);

        AmpNewLibModel GetNewLibData(int index, int postIndex);
    }

    /// <summary>
    /// A parameter's entry in the amplifier library: the mode-list entry it belongs to (Id) and that
    /// entry's work mode (TypeValue).
    /// </summary>
    public class AmpNewLibModel
    {
        /// <summary>The status of an entry that is switched on, which then uses its own limits.</summary>
        public static readonly HString LibStatusValue = "1";

        public int Id { get; set; }

        public int TypeValue { get; set; }
    }

    public class TLVValue
    {
        public HString Status { get; set; } = "";
    }

    /// <summary>A library entry with one value.</summary>
    public class TLVP : AmpNewLibModel
    {
        public TLVValue V { get; set; } = new TLVValue();
    }

    /// <summary>A library entry with a list of values.</summary>
    public class TLVPs : AmpNewLibModel
    {
        public TLVValue V { get; set; } = new TLVValue();
    }

    public class GainOffsetItem
    {
        public HString HString { get; set; }

        public float GainOffsetValue { get; set; }
    }

    /// <summary>The gain offset of each channel of an amplifier.</summary>
    public interface IGainOffset174C
    {
        List<GainOffsetItem> GainOffsetList { get; }
    }
}
