using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using System.Windows;
using DevOperate;
using Mconsole.Commom;
using Mconsole.Modules.Models.Win;
using Prism.Ioc;

namespace Mconsole.Modules.Framework
{
    /// <summary>The settings dialog's actions (the parameter of its command).</summary>
    public static class StringConst
    {
        public const string UsernameReset = "UsernameReset";
        public const string PasswordReset = "PasswordReset";
        public const string Lock = "Lock";
        public const string UnLock = "UnLock";
        public const string PC = "PC";
        public const string UnPC = "UnPC";
        public const string IPSetting = "IPSetting";
    }

    /// <summary>Whether a dialog holds changes not yet stored.</summary>
    public enum DataState
    {
        不更改数据,
        更改数据,
    }

    public enum DataBackState
    {
        Success,
        Error,
    }

    public enum MessageBoxType
    {
        MessageBoxWarning,
        MessageBoxWarningSave,
        MessageBoxSuccess,
        MessageBoxUpdateSuccess,
        MessageBoxConflict,
    }

    /// <summary>Shows a message of a kind with the project's message box.</summary>
    public class MessageFactory
    {
        public static MessageFactory Instance { get; } = new MessageFactory();

        public void MessageBox(MessageBoxType type, string text)
        {
            DialogMessageBox.ShowDialog(type, text, "OK", null);
        }
    }

    public static class DialogMessageBox
    {
        public static MessageBoxResult ShowDialog(MessageBoxType type, string text, string yes, string no)
        {
            MessageBoxImage image = type == MessageBoxType.MessageBoxWarning || type == MessageBoxType.MessageBoxConflict ? MessageBoxImage.Warning : MessageBoxImage.Information;
            return XMessageBox.Show(text, type.ToString(), no == null ? MessageBoxButton.OK : MessageBoxButton.YesNoCancel, image);
        }
    }

    public interface IDevice
    {
        int no { get; set; }
    }

    /// <summary>
    /// A device of the settings dialog, by its key: its settings on the device (defmess), its
    /// network record (relatedinfo) and the values the dialog edits (devOperare).
    /// </summary>
    public class DlDevice : IDevice
    {
        public int no { get; set; }
        public bool w200Flag { get; set; }
        public bool isONLine { get; set; }
        public string DeviceName { get; set; }
        public DefMess defmess { get; } = new DefMess();
        public RelatedInfo relatedinfo { get; } = new RelatedInfo();
        public DeviceInfoModel devOperare { get; } = new DeviceInfoModel();
    }

    public class DefMess
    {
        public bool? IsLongin { get; set; }
        public byte LockFlag { get; set; }
        public AutoStandbyState AutoStandbyState { get; } = new AutoStandbyState();
    }

    public class AutoStandbyState
    {
        public byte[] Value { get; set; } = new byte[1];
    }

    public class RelatedInfo
    {
        public string IPAddr0 { get; set; }
        public string Mask0 { get; set; }
        public string Gw0 { get; set; }
        public int Erasebutton { get; set; }
        public NetDev CurrentNetDev => new NetDev { ip = IPAddr0, mask = Mask0, gw = Gw0 };
    }

    /// <summary>The devices by key, and the one the dialogs work on (StoreConfig.CurrentFile).</summary>
    public static class DevEditData
    {
        static readonly ConcurrentDictionary<string, DlDevice> _devices = new ConcurrentDictionary<string, DlDevice>();

        public static DlDevice SwitchDevice(string key) => _devices.GetOrAdd(key ?? "", k => new DlDevice());

        public static object currFileDevObj => SwitchDevice(StoreConfig.CurrentFile);

        /// <summary>
        /// The device the home screen made current (CSysMess.CurDevRel) becomes the dialogs' device,
        /// keyed by its address: its name, its address, the mask and gateway its module reports,
        /// its MAC, and whether its link is open.
        /// </summary>
        public static void TakeCurrent()
        {
            DevRelatedInfo rel = CSysMess.CurDevRel;
            if (rel == null) return;
            StoreConfig.CurrentFile = rel.ip ?? "";
            DlDevice device = SwitchDevice(StoreConfig.CurrentFile);
            device.DeviceName = rel.devname;
            device.isONLine = Mconsole.Services.DevOperateRelevantMethod.Instance?.GetCurConnectState(rel.portType, rel.ip) == SocketState.Open;
            device.relatedinfo.IPAddr0 = rel.ip;
            device.relatedinfo.Mask0 = rel.netDev?.SubnetMask;
            device.relatedinfo.Gw0 = rel.netDev?.Gateway;
            device.devOperare.MAC = rel.MAC;
        }

        /// <summary>The record of the last changes, dropped when a dialog closes.</summary>
        public static object currentHistory { get; set; }

        /// <summary>The device's network record takes the addresses it was given.</summary>
        public static void SetRelatedInfo(string key)
        {
            DlDevice device = SwitchDevice(key);
            device.relatedinfo.IPAddr0 = device.devOperare.IP.GetIP();
            device.relatedinfo.Mask0 = device.devOperare.Mask.GetIP();
            device.relatedinfo.Gw0 = device.devOperare.Gateway.GetIP();
        }
    }

    public static class Cl_Global
    {
        public static void SetDevDisconnect(string key)
        {
            DevEditData.SwitchDevice(key).isONLine = false;
        }
    }

    /// <summary>A device's web address and whether its web settings are open, by device key.</summary>
    public class HttpHelper
    {
        public static HttpHelper Instance { get; } = new HttpHelper();

        readonly ConcurrentDictionary<string, bool> _states = new ConcurrentDictionary<string, bool>();

        public string GetIP(string key) => DevEditData.SwitchDevice(key).relatedinfo.IPAddr0;
        public bool GetStates(string key) => _states.TryGetValue(key ?? "", out bool on) && on;
        public void SetStates(string key, bool on) => _states[key ?? ""] = on;
        public void DisConnect(string key) => _states.TryRemove(key ?? "", out _);
    }

    public static class HttpClientPost
    {
        public static HttpWebRequest CreatePostHttpRequest(Uri uri)
        {
            HttpWebRequest request = WebRequest.CreateHttp(uri);
            request.Method = "POST";
            request.ContentLength = 0;
            request.Timeout = 5000;
            return request;
        }
    }

    /// <summary>The device lock over the device's link (the current device).</summary>
    public class Message
    {
        public static Message Instance { get; } = new Message();

        /// <summary>Asks the device to lock (1) or unlock (2).</summary>
        public void DeviceLockSetInfoSend(string key, byte lockSet)
        {
            StoreConfig.CurrentLockState = lockSet;
            Mconsole.Services.DevOperateRelevantMethod.Instance.SendBlock(CSysMess.CurDevRel, new DeviceLockAck { Ack = lockSet }, CFunIndex.FUN_DEVICE_LOCK_SET);
        }

        /// <summary>Sends the device the lock it was asked for once more, to keep it.</summary>
        public void DataDownloadTransfer(string key)
        {
            Mconsole.Services.DevOperateRelevantMethod.Instance.SendBlock(CSysMess.CurDevRel, new DeviceLockAck { Ack = (uint)StoreConfig.CurrentLockState }, CFunIndex.FUN_DEVICE_LOCK_SET);
        }
    }

    /// <summary>Where a dialog's changed data is kept when it closes with Save.</summary>
    public class DataStore
    {
        public DataStoreKernel _kernel { get; } = new DataStoreKernel();
    }

    public class DataStoreKernel
    {
        public List<object> Stored { get; } = new List<object>();

        public void DatabaseMessageStore(object dialog) => Stored.Add(dialog);
    }

    /// <summary>The device list, read again after an address changed.</summary>
    public class DevReferEntity
    {
        public Task RefreshAsync() => Task.Run(() => DevEditData.SetRelatedInfo(StoreConfig.CurrentFile));
    }

    public partial class AppInstance
    {
        public IContainerProvider Container => ContainerLocator.Container;
    }
}
