/*
 * Holds a channel's bypass state, a JSON string for a drop-down item and a style visibility, and
 * reports the current state to subscribers on request.
 */
using DevOperat;
using System;
using System.Windows;

namespace DevOperate
{
    #region 旁路模式
    public class BypassModel : ProBaseModel
    {
        /// <summary>
        /// 状态
        /// </summary>
        private Enum_Bypass_Type _bypasstype;

        public Enum_Bypass_Type BypassType
        {
            get { return _bypasstype; }
            set { _bypasstype = value; }
        }

        /// <summary>
        /// 下拉项的脚本串(JSON)
        /// </summary>
        public string ScriptString { get; set; }

        /// <summary>
        /// 样式是否显示
        /// </summary>
        public Visibility IsShowStyle { get; set; }

        #region 通知

        [field: NonSerialized]
        public event Action<Enum_Bypass_Type> StatusChangedEvent;

        /// <summary>
        /// The BypassType setter raises nothing, so callers set the state first and then call this
        /// to pass the new value on.
        /// </summary>
        public void StatusChangedInvoke()
        {
            if (StatusChangedEvent != null)
            {
                StatusChangedEvent(this.BypassType);
            }
        }
        #endregion

        public BypassModel()
        {
            // The default is a single JSON object with xh and SrcIndex of -1, and the style starts
            // collapsed.
            ScriptString = "{\"xh\":-1,\"Name\":\"-----\",\"Value\":5,\"SrcIndex\":-1}";

            this.IsShowStyle = Visibility.Collapsed;
        }
    }
    #endregion
}
