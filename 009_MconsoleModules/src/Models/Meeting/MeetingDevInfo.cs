/*
 * Bindable record for one meeting device: name, IP, role, firmware, online state, selection and
 * volume. Most setters go through SetProperty so bound views refresh. Vol also raises
 * VolChangedEvent with the whole record unless _suppressVolChanged is set, and OnlineStatus keeps
 * OnlineStatusKey in step. Clone returns a partial copy with no event subscribers.
 */
using DevOperate.数据结构模型.Meeting;
using Mconsole.Commom.Attributes;
using Prism.Mvvm;
using System;

namespace Mconsole.Modules.Models.Meeting
{
    public class MeetingDevInfo:BindableBase, ICloneable
    {
        #region Comm_属性


        int _index;
        /// <summary>
        /// 序列
        /// </summary>
        public int Index { get => _index; set => SetProperty(ref _index, value); }


        /// <summary>
        /// 设备型号ID
        /// </summary>
        public DevType_Enum TypeID { get; set; }


        string _devname;
        /// <summary>
        /// 设备名称
        /// </summary>
        public string DevName { get => _devname; set => SetProperty(ref _devname, value); }

        /// <summary>
        /// Public flag read by VolChanged. While it is true, assigning Vol still stores the value
        /// and notifies bindings but does not raise VolChangedEvent. It stays set until a caller
        /// clears it.
        /// </summary>
        public  bool _suppressVolChanged = false; // 抑制标志

        float _vol;
        /// <summary>
        /// 音量,缓存上次设置的音量值
        /// </summary>
        public float Vol
        {
            get => _vol;

            set
            {
                // Exact float comparison: only a differing value reaches SetProperty and the
                // volume event, so setting the same level again is silent.
                if (_vol != value)
                {
                    SetProperty(ref _vol, value);
                    VolChanged();                   
                }
                
            }
        }


        /// <summary>
        /// 设置音量最大值
        /// </summary>
        public int MaxVol { get; set; }

        /// <summary>
        /// 设置音量最小值
        /// </summary>
        public int MinVol { get; set; }

        /// <summary>
        /// 设置音量步进值
        /// </summary>
        public float VolStep { get; set; }




        int _id;

        /// <summary>
        /// 设备ID
        /// </summary>
        public int ID { get => _id; set => SetProperty(ref _id, value); }


        ushort _role;

        /// <summary>
        /// 设备Role
        /// </summary>
        public ushort Role { get => _role; set => SetProperty(ref _role, value); }


        string _ip;
        /// <summary>
        /// 设备IP
        /// </summary>
        public string IP { get => _ip; set => SetProperty(ref _ip, value); }

        string _firmware;

        /// <summary>
        /// 固件版本
        /// </summary>
        public string Firmware { get => _firmware; set => SetProperty(ref _firmware, value); }

        bool _ischecked;

        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsChecked { get => _ischecked; set => SetProperty(ref _ischecked, value); }

        string _selectMessage;
        /// <summary>
        /// 批量操作结果
        /// </summary>
        public string SelectMessage { get => _selectMessage; set => SetProperty(ref _selectMessage, value); }

        bool _isDisable;
        /// <summary>
        /// 批量操作中，不可选
        /// </summary>
        public bool IsDisable { get => _isDisable; set => SetProperty(ref _isDisable, value); }

        bool _onlieStatus;

        /// <summary>
        /// 设备在线状态
        /// </summary>
        public bool OnlineStatus
        {
            get => _onlieStatus; 
            set
            {
                SetProperty(ref _onlieStatus, value);
                // The key is rewritten on every set, so OnlineStatusKey follows OnlineStatus even
                // when the status is unchanged; for example, true gives lang_Online.
                if (_onlieStatus)
                {
                    OnlineStatusKey = "lang_Online";
                }
                else
                {
                    OnlineStatusKey = "lang_Offline";
                }
            }
        }

        string _onlinestatuskey;

        /// <summary>
        /// 在线状态key
        /// </summary>
        public string OnlineStatusKey { get => _onlinestatuskey; set => SetProperty(ref _onlinestatuskey, value); }

        /// <summary>
        /// Status is a separate string from OnlineStatus and OnlineStatusKey, and the OnlineStatus
        /// setter never touches it.
        /// </summary>
        string _status;
        /// <summary>
        /// 在线状态
        /// </summary>
        [LanguageAttribute]
        public string Status { get => _status; set => SetProperty(ref _status, value); }

        string _devTypeKey;
        /// <summary>
        /// 设备类型key
        /// </summary>
        public string DevTypeKey { get => _devTypeKey; set => SetProperty(ref _devTypeKey, value); }

        /// <summary>
        /// 设备类型
        /// </summary>
        string _type;
        [LanguageAttribute]
        public string Type { get => _type; set => SetProperty(ref _type, value); }


        /// <summary>
        /// Identifying notifies bindings, but Identify below is a plain auto-property whose changes
        /// raise no PropertyChanged.
        /// </summary>
        bool _identifying;

        /// <summary>
        /// 标识中属性
        /// </summary>
        public bool Identifying { get => _identifying; set => SetProperty(ref _identifying, value); }


        /// <summary>
        /// 是否处于标识中
        /// </summary>
        public bool Identify { get; set; }

        /// <summary>
        /// Assigning Mac replaces the array reference; changing bytes inside the existing array
        /// raises no notification.
        /// </summary>
        byte[] _mac;
        public byte[] Mac { get => _mac; set => SetProperty(ref _mac, value); }

        #endregion

        public event Action<bool> IsCheckedChangedEvent;

        private void IsCheckedChanged(bool ischeck)
        {
            if (IsCheckedChangedEvent != null)
            {
                IsCheckedChangedEvent(Index != 0 ? ischeck : (ischeck || Status == "Online"));
            }
        }


        public event Action<MeetingDevInfo> VolChangedEvent;

        private void VolChanged()
        {
            // The event is raised only when there are subscribers and suppression is off;
            // subscribers get this instance and read Vol from it.
            if (VolChangedEvent != null && !_suppressVolChanged)
            {
                VolChangedEvent(this);
            }
        }


       

        public object Clone()
        {

            // Copies only the listed identity, volume and selection properties. OnlineStatus,
            // Status, the type keys, SelectMessage, IsDisable, the identification flags and the
            // volume limits keep their defaults. Mac refers to the same byte array as the source.
            // Setting Vol here calls VolChanged, but the new object has no subscribers, so nothing
            // is raised.
            return new MeetingDevInfo()
            {
                Index = Index,
                TypeID = TypeID,
                DevName = DevName,
                Vol = Vol,
                ID = ID,
                Role = Role,
                IP = IP,
                Mac = Mac,
                Firmware = Firmware,
                IsChecked = IsChecked,
            };
        }
    }
}
