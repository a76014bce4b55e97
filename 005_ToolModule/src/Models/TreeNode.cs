using Prism.Mvvm;
using System;
using System.Collections.Generic;

namespace ToolModule.Models
{
    public class TreeNode : BindableBase
    {
        /// <summary>
        /// 选择
        /// </summary>
        public event Action<TreeNode> Select_Event;

        public TreeNode()
        {
            // Starts empty, so leaf nodes can be walked without a null check. It is a plain List,
            // so adding children does not notify the UI.
            ChildNodes = new List<TreeNode>();
        }

        /// <summary>
        /// 是否为分组
        /// </summary>
        /// <value><c>true</c> if this instance is grouping; otherwise, <c>false</c>.</value>
        public bool IsGrouping { get; set; }

        /// <summary>
        /// 键
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// 序号
        /// </summary>
        /// <value>The no.</value>
        public int No { get; set; }

        /// <summary>
        /// 设备名称
        /// </summary>
        /// <value>The name of the dev.</value>
        private string _devName;
        public string DevName { get { return _devName; } set { SetProperty(ref _devName, value); } }

        /// <summary>
        /// 版本
        /// </summary>
        /// <value>The version.</value>
        private string _version;
        public string Version { get { return _version; } set { SetProperty(ref _version, value); } }

        /// <summary>
        /// 通信地址
        /// </summary>
        /// <value>The conn address.</value>
        public string ConnAddress { get; set; }

        /// <summary>
        /// 是否选择
        /// </summary>
        /// <value>true</value>
        /// <c>false</c>
        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; } set
            {
                // SelectAction runs only when the value changes, so Select_Event fires once per
                // real change.
                SetProperty(ref _isSelected, value, new Action(()=> { SelectAction(); }));
            }
        }

        /// <summary>
        /// 信息
        /// </summary>
        /// <value>The message.</value>
        private string _message;
        public string Message
        {
            get
            {
                return _message;
            }
            set
            {
                // The log is only extended when the text differs from the current Message. Setting
                // the same text twice adds one line, not two.
                SetProperty(ref _message, value, new Action(() => { MessageAdd(); }));
            }
        }

        /// <summary>
        /// 全部消息
        /// </summary>
        /// <value>The message.</value>
        private string _allMessage;
        public string AllMessage
        {
            get
            {
                return _allMessage;
            }
            set
            {
                SetProperty(ref _allMessage, value);
            }
        }


        /// <summary>
        /// Starts at 0, not null.
        /// </summary>
        private float? _progressValue = 0;
        public float? ProgressValue
        {
            get { return _progressValue; }
            set { SetProperty(ref _progressValue, value); }
        }

        /// <summary>
        /// 备注
        /// </summary>
        /// <value>The remarks.</value>
        public string Remarks { get; set; }

        /// <summary>
        /// 节点
        /// </summary>
        /// <value>The nodes.</value>
        public List<TreeNode> ChildNodes { get; set; }

        private void SelectAction()
        {
            if(Select_Event != null)
            {
                Select_Event(this);
            }
        }

        private void MessageAdd()
        {
            // The newest entry goes on top. For example, "A" at 10:00:00 and then "B" at 10:00:01
            // give "[10:00:01] B\r\n[10:00:00] A\r\n".
            AllMessage = "["+DateTime.Now.ToString("HH:mm:ss")+"] " + Message + "\r\n" + AllMessage;
        }
    }
}
