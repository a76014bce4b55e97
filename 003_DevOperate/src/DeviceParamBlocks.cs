/*
 * Parameter blocks for device settings, each marking its fields with ByteData ordinals and some
 * with PresetData keys, so serialization and preset helpers elsewhere can map them to bytes and
 * named values. Most Clone methods build a ByteListAccess for their own type and hand
 * PropertyClone.Clone one SetValueData per listed property; each pairs an expression that reads
 * that property on this instance with the accessor found by the same name. Classes based on
 * Prism's BindableBase store values through SetProperty, which raises PropertyChanged only when
 * the value changes. A few helpers decode packed device data: 3-bit channel slots, lock bits and
 * NUL-terminated names.
 */
using AppHelper;
using AppHelper.Attributes;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.InteropServices;

namespace DevOperate
{

    /// <summary>
    /// 功放上电初始化状态
    /// </summary>
    public class AMPInitStatus : BindableBase,ICloneable
    {
        /// <summary>
        /// Backing field for Status, so the setter can go through SetProperty and notify bound
        /// views only on a real change.
        /// </summary>
        private byte _status;

        /// <summary>
        /// 0：上次状态、 1：在线、0xFA：开机
        /// </summary>
        [ByteData(1)]
        public byte Status
        {
            get { return _status; }
            set { this.SetProperty(ref this._status,value); }
        }

        /// <summary>
        /// 预留0
        /// </summary>
        [ByteData(2)]
        public byte Unused1 { get; set; }
        /// <summary>
        /// 预留1
        /// </summary>
        [ByteData(3)]
        public byte Unused2 { get; set; }
        /// <summary>
        /// 预留2
        /// </summary>
        [ByteData(4)]
        public byte Unused3 { get; set; }

        public object Clone()
        {
            ByteListAccess<AMPInitStatus> access = new ByteListAccess<AMPInitStatus>();
            // Only Status gets a SetValueData here; the three reserved bytes are not listed for
            // PropertyClone.Clone.
            AMPInitStatus status = PropertyClone.Clone(this, new SetValueData(Expression.Property(Expression.Constant(this), "Status"), access.GetAccess("Status")));
            return status;
        }
    }

    /// <summary>
    /// 联调项目
    /// </summary>
    public class JointTestParam : ICloneable
    {
        /// <summary>
        /// 第1组
        /// </summary>
        [ByteData(1)]
        public byte InGroup1 { get; set; }

        /// <summary>
        /// 第2组
        /// </summary>
        [ByteData(2)]
        public byte InGroup2 { get; set; }

        /// <summary>
        /// 第1组
        /// </summary>
        [ByteData(3)]
        public byte OutGroup1 { get; set; }

        /// <summary>
        /// 第2组
        /// </summary>
        [ByteData(4)]
        public byte OutGroup2 { get; set; }


        /// <summary>
        /// Splits one byte into 3-bit slots, lowest slot first, and returns each nonzero slot value
        /// as a channel number. Example: val 0x1A (binary 00011010) gives slot 0 = 2, slot 1 = 3
        /// and slot 2 = 0, so the result is [2, 3]. Since val is a byte, the slots at shifts 9 and
        /// 12 always read 0, and the slot at shift 6 sees only bits 6–7. A val of 0 yields an empty
        /// array.
        /// </summary>
        public int[] GetJointChannel(byte val)
        {
            List<int> channels = new List<int>();
            for (int i = 0; i < 5; i++)
            {
                int channel = (val >> (i * 3)) & 7;
                // A zero slot means no channel, so it is dropped rather than added as channel 0.
                if (channel > 0)
                {
                    channels.Add(channel);
                }
            }

            return channels.ToArray();
        }

        public object Clone()
        {
            ByteListAccess<JointTestParam, byte> access = new ByteListAccess<JointTestParam, byte>();

            // All four group bytes are listed, so each of them goes through its own accessor.
            JointTestParam param = PropertyClone.Clone(this,
              new SetValueData(Expression.Property(Expression.Constant(this), "InGroup1"), access.GetAccess("InGroup1")),
              new SetValueData(Expression.Property(Expression.Constant(this), "InGroup2"), access.GetAccess("InGroup2")),
              new SetValueData(Expression.Property(Expression.Constant(this), "OutGroup1"), access.GetAccess("OutGroup1")),
              new SetValueData(Expression.Property(Expression.Constant(this), "OutGroup2"), access.GetAccess("OutGroup2")));
            return param;
        }
    }

    /// <summary>
    /// Fixed-length name block for interop: a 24-element char array with a text view that stops at
    /// the first NUL.
    /// </summary>
    public class Name24Bit
    {
        /// <summary>
        /// ByValArray with SizeConst 24 makes the marshaller treat Name as 24 inline elements, so
        /// the struct layout stays fixed whatever the name length.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]
        public char[] Name;

        public string NameText
        {
            // A null Name reads as "-". Otherwise the text is cut at the first '\0'. Example:
            // 'A','B','\0','x' gives "AB". With no NUL present, all characters are kept.
            get
            {
                if (Name != null)
                {
                    string name = new string(Name);

                    if (name.IndexOf('\0') != -1)
                    {
                        int length = name.IndexOf('\0');
                        name = name.Remove(length, name.Length - length);
                    }

                    return name;
                }

                return "-";
            }
        }

        /// <summary>
        /// Copies Name into a new array so the clone and the source don't share one buffer. A null
        /// Name throws here, because its Length is read first.
        /// </summary>
        public object Clone()
        {
            char[] newName = new char[this.Name.Length];
            this.Name.CopyTo(newName, 0);

            Name24Bit bit = new Name24Bit();
            bit.Name = newName;
            return bit;
        }
    }

    /// <summary>
    /// 64Bit名称
    /// </summary>
    public class Name64Bit : BindableBase
    {
        private byte[] _name;
        private string _nameText;
        private int _index;

        /// <summary>
        /// The raw name bytes are linked through Enum_LinkParam.Name and left out of JSON, so JSON
        /// output carries only NameText.
        /// </summary>
        [Link(Enum_LinkParam.Name)]
        [Newtonsoft.Json.JsonIgnore()]
        [ByteData(1)]
        public byte[] Name
        {
            get { return this._name; }
            set { this.SetProperty(ref this._name,value); }
        }

        [PresetData("name")]
        public string NameText
        {
            get { return _nameText; }
            set { this.SetProperty(ref this._nameText, value); }
        }

        /// <summary>
        /// Index is set without SetProperty, so changing it raises no PropertyChanged.
        /// </summary>
        public int Index
        {
            get { return _index; }
            set { _index = value; }
        }

        /// <summary>
        /// Only Name is carried over, through MemoryHelper.Clone; the copy's NameText and Index
        /// keep their defaults.
        /// </summary>
        public object Clone()
        {
            Name64Bit bit = new Name64Bit();
            bit.Name = MemoryHelper.Clone<byte>(this.Name);
            return bit;
        }
    }

    /// <summary>
    /// 预设锁定状态
    /// </summary>
    public class PresetLockStatu
    {
        /// <summary>
        /// 设备回报的锁定字：第 LockType 位为 1 表示该项已锁定
        /// </summary>
        public byte LockObject { get; set; }

        /// <summary>
        /// Each flag tests the single bit whose position is the numeric value of its LockType.
        /// </summary>
        public bool IsInputLock { get => GetLockStatus(LockType.Input); }

        public bool IsOutputLock { get => GetLockStatus(LockType.Output); }
        public bool IsRouteLock { get => GetLockStatus(LockType.Route); }

        private bool GetLockStatus(LockType type)
        {
            // Shifts the lock byte right by the enum value and tests bit 0. Example: a type valued
            // 2 with LockObject 0x04 gives (0x04 >> 2) & 1 = 1, so it is locked.
            return ((LockObject >> (int)type) & 1) == 1;
        }
    }

    /// <summary>
    /// 优先级输入设置
    /// </summary>
    public class Priority_Input : Priority_Input_Model
    {
        private byte _primarySel;
        private byte _secondarySel;
        private byte _thirdSel;

        /// <summary>
        /// Display names that the priority selectors index into; CurrentName reads from it.
        /// </summary>
        private string[] _nameList;

        private string[] _valueList;

        /// <summary>
        /// PrimarySel, SecondarySel and ThirdSel are indexes into NameList for the three priority
        /// slots, stored as bytes 1 to 3 and under preset keys prio1 to prio3.
        /// </summary>
        [ByteData(1)]
        [PresetData("prio1")]
        public byte PrimarySel
        {
            get { return _primarySel; }
            set { this.SetProperty(ref this._primarySel,value); }
        }

        [PresetData("prio2")]
        [ByteData(2)]
        public byte SecondarySel
        {
            get { return _secondarySel; }
            set { this.SetProperty(ref this._secondarySel,value); }
        }

        [PresetData("prio3")]
        [ByteData(3)]
        public byte ThirdSel
        {
            get { return _thirdSel; }
            set { this.SetProperty(ref this._thirdSel,value); }
        }

        [ByteData(4)]
        public byte Unused { get; set; }

        /// <summary>
        /// 当前生效的优先级(1～3)，其余值为无
        /// </summary>
        public byte CurrentSel { get; set; }

        /// <summary>
        /// 名称对应的索引
        /// </summary>
        public string[] NameList
        {
            get { return _nameList; }
            set { this.SetProperty(ref this._nameList,value); }
        }

        /// <summary>
        /// 选择的值
        /// </summary>
        public string[] ValueList { get => _valueList; set => this.SetProperty(ref this._valueList ,value); }
        /// <summary>
        /// Chooses the selector named by CurrentSel and returns that entry of NameList. An index
        /// past the end falls back to the last entry, and any CurrentSel other than 1–3 returns the
        /// first entry. Example: with 4 names, CurrentSel 2 and SecondarySel 7, the result is
        /// NameList[3]. A null NameList throws, and so does an empty one.
        /// </summary>
        public string CurrentName
        {
            get
            {
                switch (this.CurrentSel)
                {
                    default:
                        break;

                    case 1:
                        return this.PrimarySel < this.NameList.Length ? this.NameList[this.PrimarySel] : this.NameList[this.NameList.Length - 1];
                    case 2:
                        return this.SecondarySel < this.NameList.Length ? this.NameList[this.SecondarySel] : this.NameList[this.NameList.Length - 1];
                    case 3:
                        return this.ThirdSel < this.NameList.Length ? this.NameList[this.ThirdSel] : this.NameList[this.NameList.Length - 1];
                }

                return NameList[0];
            }
        }

        public event Func<Priority_Input, string> InputChanged_Event;

        public object Clone()
        {
            ByteListAccess<Priority_Input, byte> access = new ByteListAccess<Priority_Input, byte>();
            // The byte fields are listed with Unused first, not in ByteData order. NameList,
            // ValueList and CurrentSel are not listed for PropertyClone.Clone.
            var info = PropertyClone.Clone(this,
                new SetValueData(Expression.Property(Expression.Constant(this), "Unused"), access.GetAccess("Unused")),
                new SetValueData(Expression.Property(Expression.Constant(this), "PrimarySel"), access.GetAccess("PrimarySel")),
                new SetValueData(Expression.Property(Expression.Constant(this), "SecondarySel"), access.GetAccess("SecondarySel")),
                new SetValueData(Expression.Property(Expression.Constant(this), "ThirdSel"), access.GetAccess("ThirdSel")));
            return info;
        }
    }
    /// <summary>
    /// 优先级输入参数
    /// </summary>
    public class Priority_Input_Param
    {
        /// <summary>
        /// 阈值
        /// </summary>
        [ByteData(1)]
        public float Thrd { get; set; }

        /// <summary>
        /// 启动时间
        /// </summary>
        [ByteData(2)]
        public float Attack { get; set; }

        /// <summary>
        /// 保持时间
        /// </summary>
        [ByteData(3)]
        public float Hold { get; set; }

        /// <summary>
        /// 释放时间
        /// </summary>
        [ByteData(4)]
        public float Release { get; set; }

        public object Clone()
        {
            ByteListAccess<Priority_Input_Param, float> access = new ByteListAccess<Priority_Input_Param, float>();
            // All four timing and threshold floats are listed for PropertyClone.Clone.
            Priority_Input_Param input = PropertyClone.Clone(this,
                new SetValueData(Expression.Property(Expression.Constant(this), "Thrd"), access.GetAccess("Thrd")),
                new SetValueData(Expression.Property(Expression.Constant(this), "Attack"), access.GetAccess("Attack")),
                new SetValueData(Expression.Property(Expression.Constant(this), "Hold"), access.GetAccess("Hold")),
                new SetValueData(Expression.Property(Expression.Constant(this), "Release"), access.GetAccess("Release")));
            return input;
        }

        /// <summary>
        /// Copies to linkObj only the fields where this differs from oldObj, so a linked channel
        /// picks up the edited values and keeps its own value for every other field.
        /// </summary>
        public void CompareAndLinkObj(Priority_Input_Param oldObj, Priority_Input_Param linkObj)
        {
            // When OperationData.IsSameData reports true for the byte forms of this object and
            // oldObj, nothing is copied to the linked channel.
            if (OperationData.IsSameData(ByteSerializeHelper.ObjectToByte(this), ByteSerializeHelper.ObjectToByte(oldObj)))
            {
                return;
            }

            // Each float is compared exactly. Example: oldObj.Attack 10 and this.Attack 20 with
            // equal Hold, Release and Thrd sets only linkObj.Attack to 20. A NaN always counts as
            // changed, because NaN != NaN.
            if (this.Attack != oldObj.Attack)
            {
                linkObj.Attack = this.Attack;
            }

            if (this.Hold != oldObj.Hold)
            {
                linkObj.Hold = this.Hold;
            }

            if (this.Release != oldObj.Release)
            {
                linkObj.Release = this.Release;
            }

            if (this.Thrd != oldObj.Thrd)
            {
                linkObj.Thrd = this.Thrd;
            }
        }
    }
    /// <summary>
    /// 混响设置
    /// </summary>
    public class Reverb_Set : ICloneable
    {
        /// <summary>
        /// 音量
        /// </summary>
        [ByteData(1)]
        public float Volume { get; set; }

        /// <summary>
        /// 直达声音量
        /// </summary>
        [ByteData(2)]
        public float DirectVolume { get; set; }

        /// <summary>
        /// 高通器频率
        /// </summary>
        [ByteData(3)]
        public float HpfFreq { get; set; }

        /// <summary>
        /// 低通器频率
        /// </summary>
        [ByteData(4)]
        public float LpfFreq { get; set; }

        /// <summary>
        /// 混响前置延时
        /// </summary>
        [ByteData(5)]
        public float BeforeheadDelay { get; set; }

        /// <summary>
        /// 混响延时
        /// </summary>
        [ByteData(6)]
        public float Delay { get; set; }

        public object Clone()
        {
            ByteListAccess<Reverb_Set, float> access = new ByteListAccess<Reverb_Set, float>();
            // All six reverb floats are listed, one SetValueData each.
            Reverb_Set reverb = PropertyClone.Clone(this,
                new SetValueData(Expression.Property(Expression.Constant(this), "Volume"), access.GetAccess("Volume")),
                new SetValueData(Expression.Property(Expression.Constant(this), "DirectVolume"), access.GetAccess("DirectVolume")),
                new SetValueData(Expression.Property(Expression.Constant(this), "HpfFreq"), access.GetAccess("HpfFreq")),
                new SetValueData(Expression.Property(Expression.Constant(this), "LpfFreq"), access.GetAccess("LpfFreq")),
                new SetValueData(Expression.Property(Expression.Constant(this), "BeforeheadDelay"), access.GetAccess("BeforeheadDelay")),
                new SetValueData(Expression.Property(Expression.Constant(this), "Delay"), access.GetAccess("Delay")));
            return reverb;
        }
    }

    /// <summary>
    /// 信号源设置
    /// </summary>
    public partial class Source : SourceModel, ICloneable
    {
        private byte _sel;
        private string _selName;

        /// <summary>
        /// Sel is the selected source value, stored as byte 1 and saved in presets under "type".
        /// </summary>
        [ByteData(1)]
        [PresetData("type")]
        public byte Sel
        {
            get { return _sel; }
            set { this.SetProperty(ref this._sel, value); }
        }

        [ByteData(2)]
        public byte Unused1 { get; set; }

        [ByteData(3)]
        public byte Unused2 { get; set; }

        [ByteData(4)]
        public byte Unused3 { get; set; }

        /// <summary>
        /// Display text for the current source. It is not part of the byte layout and is not listed
        /// in Clone.
        /// </summary>
        public string SelName
        {
            get { return _selName; }
            set { this.SetProperty(ref this._selName,value); }
        }

        public event Func<Source, string> SourceChange;

        public object Clone()
        {
            ByteListAccess<Source, byte> access = new ByteListAccess<Source, byte>();

            Source source = PropertyClone.Clone(this,
                new SetValueData(Expression.Property(Expression.Constant(this), "Sel"), access.GetAccess("Sel")),
                new SetValueData(Expression.Property(Expression.Constant(this), "Unused1"), access.GetAccess("Unused1")),
                new SetValueData(Expression.Property(Expression.Constant(this), "Unused2"), access.GetAccess("Unused2")),
                new SetValueData(Expression.Property(Expression.Constant(this), "Unused3"), access.GetAccess("Unused3")));

            return source;
        }

        /// <summary>
        /// A combo item counts as selected when its Value equals Sel.
        /// </summary>
        private bool IsSelectedItem(ComboxItem p)
        {
            return this.Sel == p.Value;
        }
    }

    /// <summary>
    /// A 16-bit value followed by two reserved bytes, with ordinals 1 to 3.
    /// </summary>
    public class Uint16Val : ICloneable
    {
        [ByteData(1)]
        public UInt16 val { get; set; }

        [ByteData(2)]
        public byte Unused1 { get; set; }

        [ByteData(3)]
        public byte Unused2 { get; set; }

        public object Clone()
        {
            ByteListAccess<Uint16Val> access = new ByteListAccess<Uint16Val>();
            // Only val gets a SetValueData; the reserved bytes are not listed.
            Uint16Val data = PropertyClone.Clone(this, new SetValueData(Expression.Property(Expression.Constant(this), "val"), access.GetAccess("val")));
            return data;
        }
    }
}
