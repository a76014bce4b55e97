/*
 * Acts as a static notification hub for the whole process. Publishers call the ...Invoke methods,
 * and every handler attached to the matching event runs synchronously on the publisher's thread,
 * in the order it was added. Each wrapper event and its backing event share one static delegate,
 * so subscriptions last for the life of the app domain and subscribers stay reachable until they
 * remove themselves. Most wrapper events drop a handler that is already subscribed. The plain
 * field-like events from MeetingDataChangeEvent onward accept duplicates. Raising an event with no
 * subscribers does nothing, and the Func-based methods then return null.
 */
using DevOperate;
using DevOperate.Interfaces;
using Mconsole.Commom.Models;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Mconsole.Commom
{
    /// <summary>
    /// Every member is static, so an instance of this class carries no state; all callers share the
    /// same subscriptions.
    /// </summary>
    public class GlobalEvents
    {
        /// <summary>
        ///  添加设备的事件
        /// </summary>
        private static event Action<DevRelatedInfo> _addDeviceEvent;
        /// <summary>
        ///  添加设备的事件
        /// </summary>
        public static event Action<DevRelatedInfo> AddDeviceEvent
        {
            add
            {
                // The null check must come first because GetInvocationList cannot be called on an
                // empty event. Contains compares delegates by method and target, so subscribing
                // the same handler twice keeps one copy, and it fires once per invoke; every
                // wrapper event below repeats this guard.
                if (_addDeviceEvent == null || !_addDeviceEvent.GetInvocationList().Contains(value))
                    _addDeviceEvent += value;
            }
            remove
            {
                // Removing a handler that was never added leaves the delegate unchanged; since
                // duplicates are blocked, a single removal fully detaches a handler.
                _addDeviceEvent -= value;
            }
        }

        /// <summary>
        /// Overloads are picked by argument type: a DevRelatedInfo argument reaches AddDeviceEvent
        /// subscribers, while a string argument goes to the virtual-device event instead.
        /// </summary>
        public static void AddDeviceInvoke(DevRelatedInfo rel)
        {
            _addDeviceEvent?.Invoke(rel);
        }

        private static event Action<string> _addVirDeviceEvent;
        public static event Action<string> AddVirDeviceEvent
        {
            add
            {
                if (_addVirDeviceEvent == null || !_addVirDeviceEvent.GetInvocationList().Contains(value))
                    _addVirDeviceEvent += value;
            }
            remove
            {
                _addVirDeviceEvent -= value;
            }
        }

        /// <summary>
        /// Although it is named AddDeviceInvoke, this overload raises _addVirDeviceEvent; a bare
        /// null argument does not compile because both overloads accept it.
        /// </summary>
        public static void AddDeviceInvoke(string obj)
        {
            _addVirDeviceEvent?.Invoke(obj);
        }

        /// <summary>
        /// 控制语言切换
        /// </summary>
        public static event Action<string> _languageChangeEvent;

        /// <summary>
        /// 语言切换的事件
        /// </summary>
        public static event Action<string> LanguageChangeEvent
        {
            add
            {
                if (_languageChangeEvent == null || !_languageChangeEvent.GetInvocationList().Contains(value))
                    _languageChangeEvent += value;
            }

            remove
            {
                _languageChangeEvent -= value;
            }
        }

        /// <summary>
        /// 语言切换
        /// </summary>
        public static void LanguageChangeInvoke(string Lang)
        {
            _languageChangeEvent?.Invoke(Lang);
        }


        /// <summary>
        ///  进程切换的事件
        /// </summary>
        public static event Action<string, string> _processSelectEvent;

        /// <summary>
        ///  进程切换的事件
        /// </summary>
        public static event Action<string, string> ProcessSelectEvent
        {
            add
            {
                if (_processSelectEvent == null || !_processSelectEvent.GetInvocationList().Contains(value))//判定订阅列表是否包含此事件
                    _processSelectEvent += value;
            }

            remove
            {
                _processSelectEvent -= value;
            }
        }

        /// <summary>
        /// 订阅  进程切换的事件
        /// </summary>
        public static void ProcessSelecInvoke(string code, string channal)
        {
            // An exception thrown by one handler propagates to the caller and stops the handlers
            // after it from running; this applies to every Invoke method here.
            _processSelectEvent?.Invoke(code, channal); //触发通知消息
        }

        /// <summary>
        /// 启用毛玻璃效果的事件
        /// </summary>
        public static event Action<bool> _dialogWindowEvent;
        /// <summary>
        ///  启用毛玻璃效果的事件
        /// </summary>
        public static event Action<bool> DialogWindowEvent
        {
            add
            {
                if (_dialogWindowEvent == null || !_dialogWindowEvent.GetInvocationList().Contains(value))
                    _dialogWindowEvent += value;
            }
            remove
            {
                _dialogWindowEvent -= value;
            }
        }
        /// <summary>
        /// 订阅  启用毛玻璃效果的事件
        /// </summary>
        public static void DialogWindowInvoke(bool isShow)
        {
            _dialogWindowEvent?.Invoke(isShow);
        }

        /// <summary>
        /// 进度条更新的事件
        /// </summary>
        public static event Action<double, bool> _progressBarUpDataEvent;
        /// <summary>
        ///  进度条更新的事件
        /// </summary>
        public static event Action<double, bool> ProgressBarUpDataEvent
        {
            add
            {
                if (_progressBarUpDataEvent == null || !_progressBarUpDataEvent.GetInvocationList().Contains(value))
                    _progressBarUpDataEvent += value;
            }
            remove
            {
                _progressBarUpDataEvent -= value;
            }
        }

        /// <summary>
        /// 订阅  进度条进度变化的事件
        /// </summary>
        public static void ProgressBarUpDataInvoke(double value, bool isClose = false)
        {
            // isClose defaults to false, so ProgressBarUpDataInvoke(50) sends (50, false); the
            // value is forwarded unchanged with no range check.
            _progressBarUpDataEvent?.Invoke(value, isClose);
        }

        /// <summary>
        /// 控制设备切换的事件
        /// </summary>
        public static event Action<string> _onDeviceChangedEvent;

        /// <summary>
        ///  设备切换的事件
        /// </summary>
        public static event Action<string> OnDeviceChangedEvent
        {
            add
            {
                if (_onDeviceChangedEvent == null || !_onDeviceChangedEvent.GetInvocationList().Contains(value))
                    _onDeviceChangedEvent += value;
            }
            remove
            {
                _onDeviceChangedEvent -= value;
            }
        }
        /// <summary>
        /// Only handlers attached through either OnDeviceChangedEvent or the public
        /// _onDeviceChangedEvent receive proID, since both names refer to the same delegate.
        /// </summary>
        public static void OnDeviceChangedInvoke(string proID)
        {
            _onDeviceChangedEvent?.Invoke(proID);
        }

        /// <summary>
        /// 会中设备右键菜单点击事件
        /// </summary>
        private static event Action<string> _commomMenuClickEvent;

        /// <summary>
        ///  会中设备右键菜单点击事件
        /// </summary>
        public static event Action<string> CommomMenuClickEvent
        {
            add
            {
                if (_commomMenuClickEvent == null || !_commomMenuClickEvent.GetInvocationList().Contains(value))
                    _commomMenuClickEvent += value;
            }
            remove
            {
                _commomMenuClickEvent -= value;
            }
        }

        /// <summary>
        /// 会中设备右键菜单点击事件
        /// </summary>
        public static void CommomMenuClickInvoke(string menuName)
        {
            _commomMenuClickEvent?.Invoke(menuName);
        }

        /// <summary>
        /// 提示对话框事件
        /// </summary>
        private static event Func<string, string, MessageBoxImage, Enum_BtnShow, bool, bool, bool, ButtonResult> _tipsDialogEvent;

        /// <summary>
        ///  提示对话框事件
        /// </summary>
        public static event Func<string, string, MessageBoxImage, Enum_BtnShow, bool, bool,bool, ButtonResult> TipsDialogEvent
        {
            add
            {
                if (_tipsDialogEvent == null || !_tipsDialogEvent.GetInvocationList().Contains(value))
                    _tipsDialogEvent += value;
            }
            remove
            {
                _tipsDialogEvent -= value;
            }
        }

        /// <summary>
        /// Returns null when nothing is subscribed, so callers must treat a null result as no
        /// answer; with several subscribers, every one runs and only the last one's ButtonResult is
        /// returned.
        /// </summary>
        public static ButtonResult? TipsDialogInvoke(string title, string message, MessageBoxImage image = MessageBoxImage.None, Enum_BtnShow btnShow = Enum_BtnShow.OK, bool langEnable = true, bool isAutoClose = false, bool ShowCloseBtn = true) => _tipsDialogEvent?.Invoke(title, message, image, btnShow, langEnable, isAutoClose,ShowCloseBtn);

        /// <summary>
        /// Shorthand for the full overload: TipsDialogInvoke("t", "m", false) passes
        /// MessageBoxImage.None, Enum_BtnShow.OK, langEnable false, isAutoClose false and
        /// ShowCloseBtn true.
        /// </summary>
        public static ButtonResult? TipsDialogInvoke(string title, string message, bool langEnable) => _tipsDialogEvent?.Invoke(title, message, MessageBoxImage.None, Enum_BtnShow.OK, langEnable, false,true);

        /// <summary>
        /// fir产生数据事件
        /// </summary>
        private static event Action<string, string, object> _firDesignerProduceEvent;

        /// <summary>
        ///  fir产生数据事件
        /// </summary>
        public static event Action<string, string, object> FirDesignerProduceEvent
        {
            add
            {
                if (_firDesignerProduceEvent == null || !_firDesignerProduceEvent.GetInvocationList().Contains(value))
                    _firDesignerProduceEvent += value;
            }
            remove
            {
                _firDesignerProduceEvent -= value;
            }
        }

        /// <summary>
        /// 订阅  fir产生数据事件
        /// </summary>
        public static void FirDesignerProduceInvoke(string guid, string channel, object data = null)
        {
            // data defaults to null, so FirDesignerProduceInvoke(guid, channel) delivers a null
            // object to every handler, and handlers must allow for that.
            _firDesignerProduceEvent?.Invoke(guid, channel, data);
        }

        /// <summary>
        /// FIR频谱图的刷新
        /// </summary>
        private static event Action<string, string> _firChartRefreshEvent;

        /// <summary>
        /// FIR频谱图的刷新
        /// </summary>
        public static event Action<string, string> FirChartRefreshEvent
        {
            add
            {
                if (_firChartRefreshEvent == null || !_firChartRefreshEvent.GetInvocationList().Contains(value))
                    _firChartRefreshEvent += value;
            }
            remove
            {
                _firChartRefreshEvent -= value;
            }
        }

        /// <summary>
        /// FIR频谱图的刷新
        /// </summary>
        public static void FirChartRefreshInvoke(string guid, string channel)
        {
            _firChartRefreshEvent?.Invoke(guid, channel);
        }


        /// <summary>
        /// ip信息更新事件
        /// </summary>
        private static event Action<string, string> _ipUpdateEvent;

        /// <summary>
        ///ip信息更新事件
        /// </summary>
        public static event Action<string, string> IpUpdateEvent
        {
            add
            {
                if (_ipUpdateEvent == null || !_ipUpdateEvent.GetInvocationList().Contains(value))
                    _ipUpdateEvent += value;
            }
            remove
            {
                _ipUpdateEvent -= value;
            }
        }

        /// <summary>
        /// ip信息更新事件
        /// </summary>
        public static void IpUpdateInvoke(string guid, string key)
        {
            _ipUpdateEvent?.Invoke(guid, key);
        }

        /// <summary>
        /// 虚拟设备名称更新
        /// </summary>
        private static event Action _virtualDevNameUpdate;

        /// <summary>
        /// 虚拟设备名称更新
        /// </summary>
        public static event Action VirtualDevNameUpdate
        {
            add
            {
                if (_virtualDevNameUpdate == null || !_virtualDevNameUpdate.GetInvocationList().Contains(value))
                    _virtualDevNameUpdate += value;
            }
            remove
            {
                _virtualDevNameUpdate -= value;
            }
        }

        /// <summary>
        /// 虚拟设备名称更新
        /// </summary>
        public static void VirtualDevNameUpdateInvoke()
        {
            _virtualDevNameUpdate?.Invoke();
        }

        /// <summary>
        /// 会控界面任意控件数据变化通知
        /// </summary>
        public static event Action<string> MeetingDataChangeEvent;

        /// <summary>
        /// 会控界面任意控件数据变化通知
        /// </summary>
        public static void MeetingDataChange(string key)
        {
            // Unlike the events above, MeetingDataChangeEvent has no custom accessors, so a
            // handler added twice runs twice per call and needs two removals to detach.
            MeetingDataChangeEvent?.Invoke(key);
        }

        /// <summary>
        /// 会控界面设备移除通知
        /// </summary>
        public static event Action<int> MeetingDevRemoveEvent;

        /// <summary>
        /// 会控界面设备移除通知
        /// </summary>
        public static void MeetingDevRemove(int id)
        {
            // MeetingDevRemoveEvent is also a plain field-like event, so a duplicate subscription
            // produces two calls for each removal notice.
            MeetingDevRemoveEvent?.Invoke(id);
        }

        /// <summary>
        /// The list is handed to handlers as the same instance the caller passed, so changes a
        /// handler makes to it are seen by the caller and by later handlers.
        /// </summary>
        public static event Action<List<DevUpgradeInfoModel>> MultiDeviceUpgradeEvent;

        public static void MultiDeviceUpgradeInvoke(List<DevUpgradeInfoModel> id)
        {
            MultiDeviceUpgradeEvent?.Invoke(id);
        }

        /// <summary>
        /// 订阅 会议状态更改事件
        /// </summary>
        public static event Action<MeetingStatus, string> StatusChanged;
        /// <summary>
        /// Forwards both values unchanged to StatusChanged; without a handler the call has no
        /// effect.
        /// </summary>
        public static void OnStatusChanged(MeetingStatus meetingStatus, string key)
        {
            StatusChanged?.Invoke(meetingStatus, key);
        }

        /// <summary>
        /// 订阅 用户输入变更验证事件
        /// </summary>
        public static event Func<string, IResult> OperateValidateEvent;
        /// <summary>
        /// Returns null when no validator is attached, so callers reading the result must handle
        /// null; with several validators, all run and only the last handler's IResult comes back.
        /// </summary>
        public static IResult OperateValidateEventInvoke(string message)
        {
            return OperateValidateEvent?.Invoke(message);
        }

        public static event Action<string, string> UpdateConfigFileEvent;
        /// <summary>
        /// Handlers receive key first and message second; as a plain field-like event,
        /// UpdateConfigFileEvent allows the same handler to be added more than once.
        /// </summary>
        public static void UpdateConfigFileEventInvoke(string key, string message)
        {
            UpdateConfigFileEvent?.Invoke(key, message);
        }

        public static event Action<string, DevRelatedInfo, DevMess> PresetChangeEvent;
        public static void PresetChangeInvoke(DevRelatedInfo info, DevMess devMess)
        {
            // Passes info.guid as the first argument so handlers can filter by device; a null info
            // throws here before any handler runs.
            PresetChangeEvent?.Invoke(info.guid, info, devMess);
        }

        public static event Action<DevRelatedInfo> APMParameterMatchEvent;
        /// <summary>
        /// A null info is passed through to handlers unchecked, unlike PresetChangeInvoke, which
        /// reads info.guid before raising its event.
        /// </summary>
        public static void APMParameterMatchEventInvoke(DevRelatedInfo info)
        {
            APMParameterMatchEvent?.Invoke(info);
        }
    }
}
