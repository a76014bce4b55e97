/*
 * Holds an AEC level record: Level and LocalAncLevel plus two placeholder bytes under ByteData
 * ordinals 1 to 4, with an untagged TypeList of strings.
 */
using AppHelper.Attributes;
using Newtonsoft.Json;
using Prism.Mvvm;
using System;
using System.Collections.Generic;

namespace DevOperate
{
    [Serializable]
    public class AEC_Level_Set : BindableBase, ICloneable
    {
        private byte _level = 0;

        /// <summary>
        /// 级别
        /// </summary>
        [ByteData(1)]
        public Byte Level
        {
            get { return _level; }
            set { SetProperty(ref _level, value); }
        }

        /// <summary>
        /// 本地 ANC 级别
        /// </summary>
        [ByteData(2)]
        public Byte LocalAncLevel
        {
            // Unlike Level, this auto-property raises no property-change notification when set.
            get; set;
        } = 0;

        [ByteData(3)]
        public byte Unused2 { get; set; } = 0;
        [ByteData(4)]
        public byte Unused3 { get; set; } = 0;

        /// <summary>
        /// 功能类型
        /// </summary>
        public List<string> TypeList { get; set; }


        /******************************************************************************/
        #region 深复制
        public object Clone()
        {
            // A shallow copy: the clone shares the same TypeList instance, so adding to one list
            // shows in both.
            return this.MemberwiseClone() as AEC_Level_Set;
        }
        #endregion
    }
}
