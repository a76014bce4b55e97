/*
 * Holds the bypass register value, reads its low bit as a flag and forwards a changed value to a
 * linked object.
 */
using AppHelper.Attributes;
using System;

using Prism.Mvvm;
using AppHelper;

namespace DevOperate
{
    /// <summary>
    /// 旁路功能公用资源类
    /// </summary>
    public class Bypass : BypassModel, ICloneable
    {
        private uint _bpValue;
        /// <summary>
        /// bypass值
        /// bit【0】=1 透传  =0 function
        /// </summary>
        [PresetData("bypass")]
        [Link(Enum_LinkParam.Bypass)]
        [ByteData(1)]
        public uint BpValue { get { return _bpValue; } set { _bpValue = value; } }

        public bool GetBypassToBool()
        {
            // Only bit 0 counts, so a value of 3 gives true and a value of 2 gives false.
            return (BpValue & 0x01) > 0;
        }

        public bool FuncIndex { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }

        public void CompareAndLinkObj(Bypass oldObj, Bypass linkObj)
        {
            if (oldObj == null || linkObj == null)
            {
                return;
            }
            // Copies only when this value differs from the earlier snapshot, so an unchanged value
            // leaves linkObj untouched.
            if (oldObj.BpValue != BpValue)
            {
                linkObj.BpValue = BpValue;
            }
        }

    }
}
