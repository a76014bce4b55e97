/*
 * Defines byte-mapped configuration and message classes for a device, where ByteData attributes
 * tag properties with a number and Length attributes fix array sizes. DevicePort_Config holds one
 * port's settings, can fill itself with UDP broadcast values, and compares its ByteData properties
 * with another instance by reflection. CH9121 and CH9121_Model group a common block, hardware
 * settings and two port configurations. ProCustomer keeps a customer ID as a 128-byte array,
 * exposes it as text, and writes text edits back into that same array.
 */
using System;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Net;
using AppHelper;
using AppHelper.Attributes;
using Prism.Commands;
using DevOperat;
using DevOperate.Interfaces;
using Newtonsoft.Json;

namespace DevOperate
{
    public class DevicePort_Config : ICloneable
    {
        [ByteData(1)]
        public byte bIndex { get; set; }
        [ByteData(2)]
        public byte bPortEn { get; set; }
        [ByteData(3)]
        public byte bNetMode { get; set; }
        [ByteData(4)]
        public byte bRandSportFlag { get; set; }
        [ByteData(5), Length(2)]
        public byte[] wNetPort { get; set; }
        /// <summary>
        /// Read-only and without ByteData, so CompareValue does not look at it.
        /// </summary>
        public ushort NetPort => PresetTextAttribute.GetPresetText<ushort>(this, "WNETPORT");
        [ByteData(7), Length(4)]
        public byte[] bDesIP { get; set; }
        [ByteData(8), Length(2)]
        public byte[] wDesPort { get; set; }
        public ushort DesPort => PresetTextAttribute.GetPresetText<ushort>(this, "WDESPORT");
        [ByteData(10)]
        public uint dBaudRate { get; set; }
        [ByteData(11)]
        public byte bDataSize { get; set; }
        [ByteData(12)]
        public byte bStopBits { get; set; }
        [ByteData(13)]
        public byte bParity { get; set; }
        [ByteData(14)]
        public byte bPHYChangeHandle { get; set; }
        [ByteData(15)]
        public uint dRxPktlength { get; set; }
        [ByteData(16)]
        public uint dRxPktTimeout { get; set; }
        [ByteData(17)]
        public byte bTCPCRetryTime { get; set; }
        [ByteData(18)]
        public byte bResetCtrl { get; set; }
        [ByteData(19)]
        public byte bDNSFlag { get; set; }
        [ByteData(20), Length(20)]
        public char[] szDomainname { get; set; }
        /// <summary>
        /// new string(char[]) keeps every char, including any trailing '\0' padding, and gives an
        /// empty string when the array is null.
        /// </summary>
        public string szDomainnameText => new string(szDomainname);
        [ByteData(22), Length(4)]
        public byte[] bDNSIp { get; set; }
        [ByteData(23)]
        public short DNSPort { get; set; }
        [ByteData(24), Length(8)]
        public byte[] breserved { get; set; }
        #region 设置网络广播的相关参数
        /// <summary>
        /// Enables the port, sets mode 5 and a zero destination port, and points the destination IP
        /// at the address from DevOperation.NextIPAddress(). IPAddress.Parse throws FormatException
        /// if that string is not a valid address.
        /// </summary>
        public void SetUDPBroadcastParam()
        {
            bPortEn = 1;
            bNetMode = 5;
            byte[] bt = IPAddress.Parse(DevOperation.NextIPAddress()).GetAddressBytes();
            Array.Reverse(bt);

            bDesIP = bt;
            wDesPort = new byte[] { 0, 0 };//0000
            bRandSportFlag = 0;
            breserved = new byte[70];
        }
        #endregion

        #region CompareValue 比较两个配置的值，如果值有变化，返回false，否则返回true
        /// <summary>
        /// Walks every public property that carries ByteData and returns false at the first
        /// difference. Only byte, ushort, uint, byte[] and string properties are compared, so the
        /// char[] domain name and the short DNSPort do not affect the result.
        /// </summary>
        public bool CompareValue(DevicePort_Config compareObj)
        {
            foreach (PropertyInfo pi in this.GetType().GetProperties())
            {
                if (pi.GetCustomAttribute<ByteDataAttribute>() != null)
                {
                    if (pi.PropertyType == typeof(byte))
                    {
                        if (((byte)pi.GetValue(this, null)) != ((byte)pi.GetValue(compareObj, null)))
                            return false;
                    }
                    else if (pi.PropertyType == typeof(ushort))
                    {
                        if (((ushort)pi.GetValue(this, null)) != ((ushort)pi.GetValue(compareObj, null)))
                            return false;
                    }
                    else if (pi.PropertyType == typeof(uint))
                    {
                        if (((uint)pi.GetValue(this, null)) != ((uint)pi.GetValue(compareObj, null)))
                            return false;
                    }
                    else if (pi.PropertyType == typeof(byte[]))
                    {
                        // Arrays count as equal only if they have the same length and match at
                        // every index. For example, {1,2} against {1,2,0} fails on length before
                        // any byte is checked.
                        byte[] btsource = (byte[])pi.GetValue(this, null), bttarget = (byte[])pi.GetValue(compareObj, null);
                        if (btsource.Length != bttarget.Length)
                        {
                            return false;
                        }
                        else
                        {
                            for (int i = 0; i < btsource.Length; i++)
                            {
                                if (btsource[i] != bttarget[i])
                                    return false;
                            }
                        }
                    }
                    else if (pi.PropertyType == typeof(string))
                    {
                        if (((string)pi.GetValue(this, null)) != ((string)pi.GetValue(compareObj, null)))
                            return false;
                    }
                }
            }

            return true;
        }
        #endregion

        /// <summary>
        /// MemberwiseClone is shallow, so the clone shares array instances such as bDesIP with the
        /// source. Changing an element affects both objects, while assigning a new array affects
        /// only one.
        /// </summary>
        public object Clone() => MemberwiseClone();
    }

    public class CH9121 : ICloneable
    {
        [ByteData(1)]
        public Net_Comm comm { get; set; }
        [ByteData(2)]
        public Devicehw_Config deviceHW { get; set; }
        [ByteData(3)]
        public DevicePort_Config devicePort1 { get; set; }
        [ByteData(4)]
        public DevicePort_Config devicePort2 { get; set; }

        public object Clone() => MemberwiseClone();
    }

    public class CH9121_Model : ICloneable
    {
        [ByteData(1)]
        public Net_Comm comm { get; set; }
        /// <summary>
        /// This is the only difference from CH9121: deviceHW has no ByteData, so reflection that
        /// filters on ByteData skips it.
        /// </summary>
        public Devicehw_Config deviceHW { get; set; }
        [ByteData(3)]
        public DevicePort_Config devicePort1 { get; set; }
        [ByteData(4)]
        public DevicePort_Config devicePort2 { get; set; }

        public object Clone() => MemberwiseClone();
    }

    public class Ask
    {
        [ByteData(1)]
        public uint AskId { get; set; }
    }

    public class DataBlock
    {
        [ByteData(1)]
        public uint BlockNum { get; set; }
        [ByteData(2)]
        public byte[] BlockDatas { get; set; }
    }

    public class DataLen
    {
        [ByteData(1)]
        public uint Len { get; set; }
    }

    public class ProChanAMPInfo : ProBase, IAudioData<ChanAMPInfo>
    {
        public ChanAMPInfo AMPInfo { get; set; }

        /// <summary>
        /// Builds a new ChanAMPInfo that copies only these four volume and gain fields from
        /// AMPInfo. It throws NullReferenceException if AMPInfo is null.
        /// </summary>
        public ChanAMPInfo AudioData() => new ChanAMPInfo 
        { nTalkbackVol = AMPInfo.nTalkbackVol, nCtrlMicVol = AMPInfo.nCtrlMicVol, nChanVol = AMPInfo.nChanVol, nChanInputGain = AMPInfo.nChanInputGain };
    }

    public class ProCustomer : Prism.Mvvm.BindableBase
    {
        private byte[] _customerID;
        /// <summary>
        /// JsonIgnore keeps the raw bytes out of Newtonsoft JSON, which carries the text form
        /// instead.
        /// </summary>
        [ByteData(1)]
        [ByteArray2Str("CUSTOMERID", 128)]
        [JsonIgnore]
        public byte[] CustomerID
        {
            get { return _customerID; }
            set { _customerID = value; }
        }
        [PresetData("CUSTOMERID", true)]
        public string CustomerIDText
        {
            get => ByteArray2StrAttribute.GetStr(this, "CUSTOMERID"); 
            // Setting the text rewrites the bytes in place instead of replacing the array.
            set => SetDevName(value); 
        }

        private void SetDevName(string str)
        {
            // Allocates the buffer on first use so the copy loop below has a target.
            if (_customerID == null)
                _customerID = new byte[128];

            foreach (var pi in GetType().GetProperties())
            {
                // A property is used only if it carries both attributes and its preset name passes
                // IsPresetAttr. Its preset attribute is then cast to ByteArray2StrAttribute to
                // read MaxArrayLen, so it must be of that type.
                if (pi.GetCustomAttribute<PresetDataAttribute>() != null &&
                    PresetDataAttribute.IsPresetAttr(pi.GetCustomAttribute<PresetDataAttribute>().DATANAME) &&
                    pi.GetCustomAttribute<ByteDataAttribute>() != null)
                {
                    var presetAttr = pi.GetCustomAttribute<PresetDataAttribute>();
                    var byteAttr = pi.GetCustomAttribute<ByteDataAttribute>();
                    // The getter returns the backing field, so writes into btArr change
                    // _customerID directly.
                    byte[] btArr = pi.GetValue(this) as byte[];

                    byte[] presetBytes = str.ToASCIIArray();

                    // Copies the converted bytes and zero-fills the rest up to MaxArrayLen,
                    // cutting off longer input. For example, if str converts to 2 bytes with a
                    // maximum of 128, indexes 0–1 get those bytes and 2–127 become 0.
                    for (int i = 0; i < ((ByteArray2StrAttribute)presetAttr).MaxArrayLen; i++)
                    {
                        if (i < presetBytes.Length)
                            btArr[i] = presetBytes[i];
                        else
                            btArr[i] = 0;
                    }
                    // Stops after the first matching property, so at most one array is written.
                    break;
                }
            }
        }
    }
}
