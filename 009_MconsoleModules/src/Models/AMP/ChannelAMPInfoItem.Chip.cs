/*
 * Row model of one gain chip type in the channel amplifier dialog. Gain tables arrive as text
 * through UpdateValueString, and InitGainValue parses them into code-to-value lists. ReadAction
 * reads the chip's codes for gains 2 to 4 from the device through esperon, and ShowValues then
 * turns each code into the value text the row shows. InitGainValue should run before ReadAction,
 * because codes read against empty tables leave the shown values unchanged. UpdateData keeps one
 * impedance entry per load type.
 */
using DevOperat;
using DevOperate;
using Mconsole.Modules.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Mconsole.Modules.Models.AMP
{
    /// <summary>A gain chip's register code and the value it stands for.</summary>
    public class ChipGainValue
    {
        /// <summary>
        /// Gain is the register code, matched against the codes read from the device; Value is the
        /// text shown for it.
        /// </summary>
        public ushort Gain { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// One gain chip type of the channel amplifier dialog: its four gain tables (text "code:value,..."),
    /// the states of gains 2-4, the register codes read from the device and the values they stand for.
    /// </summary>
    public partial class ChannelAMPInfoItem
    {
        private int _no;
        public int No { get => _no; set => SetProperty(ref _no, value); }

        private ChannelAMPInfoType _type;
        public ChannelAMPInfoType type { get => _type; set => SetProperty(ref _type, value); }

        /// <summary>The device's chips this row reads (null: not linked).</summary>
        public Esperon esperon { get; set; }

        public Action<string> FunctionAction { get; set; }

        private string _gain1Str, _gain2Str, _gain3Str, _gain4Str;
        public string gain1_str { get => _gain1Str; set => SetProperty(ref _gain1Str, value); }
        public string gain2_str { get => _gain2Str; set => SetProperty(ref _gain2Str, value); }
        public string gain3_str { get => _gain3Str; set => SetProperty(ref _gain3Str, value); }
        public string gain4_str { get => _gain4Str; set => SetProperty(ref _gain4Str, value); }

        private bool _state2, _state3, _state4;
        public bool state2 { get => _state2; set => SetProperty(ref _state2, value); }
        public bool state3 { get => _state3; set => SetProperty(ref _state3, value); }
        public bool state4 { get => _state4; set => SetProperty(ref _state4, value); }

        private float _gain;
        /// <summary>敏感度增益</summary>
        public float gain { get => _gain; set => SetProperty(ref _gain, value); }
        public float gainRange { get; set; }
        /// <summary>输出衰减最大值/最小值</summary>
        public float max { get; set; }
        public float min { get; set; }

        public List<ChipGainValue> Gain1Values { get; private set; } = new List<ChipGainValue>();
        public List<ChipGainValue> Gain2Values { get; private set; } = new List<ChipGainValue>();
        public List<ChipGainValue> Gain3Values { get; private set; } = new List<ChipGainValue>();
        public List<ChipGainValue> Gain4Values { get; private set; } = new List<ChipGainValue>();

        /// <summary>Register codes of gains 2-4 as read from the device.</summary>
        public ushort Gain2 { get; set; }
        public ushort Gain3 { get; set; }
        public ushort Gain4 { get; set; }
        public ushort DebugGain { get; set; }

        private string _gain2Value, _gain3Value, _gain4Value;
        public string Gain2Value { get => _gain2Value; set => SetProperty(ref _gain2Value, value); }
        public string Gain3Value { get => _gain3Value; set => SetProperty(ref _gain3Value, value); }
        public string Gain4Value { get => _gain4Value; set => SetProperty(ref _gain4Value, value); }
        public string DebugGainContent { get; set; }

        /// <summary>
        /// Indexes outside 1 to 4 are ignored, and the tables are rebuilt only by a later
        /// InitGainValue.
        /// </summary>
        public void UpdateValueString(int index, string text)
        {
            switch (index)
            {
                case 1: gain1_str = text; break;
                case 2: gain2_str = text; break;
                case 3: gain3_str = text; break;
                case 4: gain4_str = text; break;
            }
        }

        public void UpdateGain(int index, float value)
        {
            // Only index 1 has a gain value; other indexes are ignored.
            if (index == 1)
                gain = value;
        }

        public void UpdateState(int index, bool state)
        {
            // Gain 1 has no state, and indexes other than 2 to 4 are ignored.
            switch (index)
            {
                case 2: state2 = state; break;
                case 3: state3 = state; break;
                case 4: state4 = state; break;
            }
        }

        /// <summary>Builds the four gain tables from their text and shows the values of the codes read.</summary>
        public void InitGainValue()
        {
            // Each table is replaced by a new list, so earlier entries never linger.
            Gain1Values = Parse(gain1_str);
            Gain2Values = Parse(gain2_str);
            Gain3Values = Parse(gain3_str);
            Gain4Values = Parse(gain4_str);
            ShowValues();
        }

        /// <summary>Reads the codes of gains 2-4 (registers 2-4 of the row's chip type) from the device.</summary>
        public void ReadAction()
        {
            if (esperon == null) return;
            // The chip type's numeric value is the first argument and the register number is the
            // second.
            Gain2 = esperon.CMDPack.ReadNOPack((byte)type, 0x02);
            Gain3 = esperon.CMDPack.ReadNOPack((byte)type, 0x03);
            Gain4 = esperon.CMDPack.ReadNOPack((byte)type, 0x04);
            ShowValues();
        }

        /// <summary>芯片映射配置: keeps the impedance entry of its load type.</summary>
        public void UpdateData(ChanImpedanceParam data)
        {
            if (data == null) return;
            // Created on first use, so the method also works before the collection exists.
            Impedances = Impedances ?? new ObservableCollection<ChanImpedanceParam>();
            // Only the first entry with the same UType is removed, and the new entry goes to the
            // end of the list.
            ChanImpedanceParam old = Impedances.FirstOrDefault(p => p.UType == data.UType);
            if (old != null)
                Impedances.Remove(old);
            Impedances.Add(data);
        }

        internal void WriteActionChanAMPInfo(Operation operation)
        {
            // Only a read does anything here; every other operation is ignored.
            if (operation == Operation.Read)
                ReadAction();
        }

        private void ShowValues()
        {
            // A code missing from its table keeps the previous text instead of blanking it. For
            // example, code 3 with the table "1:0dB,3:6dB" shows 6dB.
            Gain2Value = Gain2Values.FirstOrDefault(p => p.Gain == Gain2)?.Value ?? Gain2Value;
            Gain3Value = Gain3Values.FirstOrDefault(p => p.Gain == Gain3)?.Value ?? Gain3Value;
            Gain4Value = Gain4Values.FirstOrDefault(p => p.Gain == Gain4)?.Value ?? Gain4Value;
        }

        private static List<ChipGainValue> Parse(string text)
        {
            List<ChipGainValue> values = new List<ChipGainValue>();
            // "0:0dB, 1:6dB,x:3,2:1:2" gives codes 0 and 1. x is not a ushort and the last pair
            // has two colons, so both are skipped. Null or empty text gives an empty list.
            foreach (string pair in (text ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = pair.Split(':');
                if (parts.Length == 2 && ushort.TryParse(parts[0].Trim(), out ushort code))
                    values.Add(new ChipGainValue { Gain = code, Value = parts[1].Trim() });
            }
            return values;
        }
    }
}
