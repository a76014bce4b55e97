using DevOperate;
using Mconsole.Commom.Interface;
using Mconsole.Services;
using Newtonsoft.Json;
using Prism.Events;
using System;
using System.IO;
using System.Linq;

namespace Calvonia.Modules
{
    /// <summary>
    /// The device operations of the device preset window that take a slot.
    /// </summary>
    public enum DevOperateCode
    {
        /// <summary>Write the slot to the device's flash.</summary>
        FLASHPRESET,
        /// <summary>Delete the slot from the device's flash.</summary>
        FLASHDELPRESET,
    }

    /// <summary>
    /// What the PC knows of the current device's 12 preset slots: name, held, locked, time, and the
    /// device's head (its product id and address) that names it to the web service.
    /// </summary>
    public class PresetCache
    {
        public string[] names = new string[12];
        public bool[] status = new bool[12];
        public bool[] locks = new bool[12];
        public uint[] times = new uint[12];
        public byte[] heads = new byte[6];
    }

    /// <summary>
    /// The device presets of the current device: each save, recall and delete goes to the device
    /// as a frame on its link; the slots are kept in CacheDev and a package file holds them.
    /// </summary>
    public class DevPresetOperated : IDevPresetOperated
    {
        public static PresetCache CacheDev { get; private set; } = new PresetCache();

        private readonly IEventAggregator _eventAggregator;

        public event Action<double, double, bool> ProgressEvent;
        public event Action TimeOutEvent;
        public event Action PresetUpdateEvent;

        public DevPresetOperated(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
        }

        /// <summary>
        /// The slot recalled last, with its name and stored id.
        /// </summary>
        public DevCacheInfo Get()
        {
            int index = DevConfig.Current.DevLastUsePreset;
            return new DevCacheInfo { CurIndex = index, CacheName = CacheDev.names[index], CurID = DevConfig.Current.DevPresets[index] };
        }

        public bool Exec(DevOperateCode code, int index, byte[] data = null)
        {
            if (code == DevOperateCode.FLASHDELPRESET)
            {
                byte[] valid = new byte[12];
                valid[index] = 1;
                CacheDev.names[index] = null;
                CacheDev.status[index] = CacheDev.locks[index] = false;
                return Send(new ProPresetInfo25Q64Delete { Valid = valid }, CFunIndex.FUN_PRESET_DELETE);
            }
            return Send(new ProDevPreset(index, CacheDev.names[index]), CFunIndex.FUN_PRESET_SAVE);
        }

        public void Save(DevCacheInfo info)
        {
            CacheDev.names[info.CurIndex] = info.CacheName;
            CacheDev.status[info.CurIndex] = true;
            Send(new ProDevPreset(info.CurIndex, info.CacheName), CFunIndex.FUN_PRESET_SAVE);
            Updated();
        }

        public void Invoke(int index)
        {
            bool sent = Send(new ProDevPreset(index, CacheDev.names[index]), CFunIndex.FUN_PRESET_CALL);
            if (sent)
                DevConfig.Current.DevLastUsePreset = (ushort)index;
            ProgressEvent?.Invoke(1, sent ? 1 : 0, sent);
            _eventAggregator.GetEvent<PubSubEvent<Tuple<double, double, bool>>>().Publish(Tuple.Create(1d, sent ? 1d : 0d, sent));
            Updated();
        }

        /// <summary>
        /// Clears every slot on the device and here; the window hears of it when the device acks.
        /// </summary>
        public void Reset()
        {
            DevOperateRelevantMethod link = DevOperateRelevantMethod.Instance;
            Action<string, object> acked = null;
            acked = (key, ack) =>
            {
                link.ReceiveBLL.DevWriteBack_Event -= acked;
                _eventAggregator.GetEvent<PubSubEvent>().Publish();
            };
            link.ReceiveBLL.DevWriteBack_Event += acked;
            byte[] valid = new byte[12];
            for (int i = 0; i < valid.Length; i++)
                valid[i] = 1;
            if (!Send(new ProPresetInfo25Q64Delete { Valid = valid }, CFunIndex.FUN_PRESET_DELETE))
                link.ReceiveBLL.DevWriteBack_Event -= acked;
            CacheDev = new PresetCache { heads = CacheDev.heads };
            Array.Clear(DevConfig.Current.DevPresets, 0, 12);
            Updated();
        }

        public void Load()
        {
            Updated();
        }

        /// <summary>
        /// Reads the slots from a package file written by ExportPackage.
        /// </summary>
        public bool ImportPackage(string path, string filePath)
        {
            PresetPackage package = PackageX.Read(path);
            if (package == null)
                return false;
            CacheDev = package.Slots;
            return true;
        }

        /// <summary>
        /// Writes the slots to the package file in the folder.
        /// </summary>
        public bool ExportPackage(string path, string filePath)
        {
            string file = Path.Combine(path, Utilities.GetStringFormRes("PresetPackNameX") + ".db");
            File.WriteAllText(file, JsonConvert.SerializeObject(new PresetPackage { Slots = CacheDev }));
            return true;
        }

        /// <summary>
        /// Takes the slots the web service answers with: one held flag per slot.
        /// </summary>
        public static void Verbose(DataFrame dataFrame)
        {
            for (int i = 0; i < 12 && i < dataFrame.Data.Length; i++)
                CacheDev.status[i] = dataFrame.Data[i] != 0;
        }

        public void ExecutePreset(int index, string key) => Invoke(index);

        public bool ImportPresetPackage(string key, string path) => ImportPackage(path, null);

        public bool ImportPreset(string key, string path) => ImportPackage(path, null);

        public void ExportPresetPackage(string key, string path) => ExportPackage(path, null);

        public void Cancel()
        {
            TimeOutEvent?.Invoke();
        }

        private bool Send(object block, CFunIndex fun)
        {
            DevRelatedInfo rel = CSysMess.CurDevRel;
            if (rel != null)
                CacheDev.heads = BitConverter.GetBytes(rel.proid).Concat(BitConverter.GetBytes(rel.addr)).ToArray();
            return DevOperateRelevantMethod.Instance.SendBlock(rel, block, fun);
        }

        private void Updated()
        {
            PresetUpdateEvent?.Invoke();
            _eventAggregator.GetEvent<PubSubEvent<string>>().Publish(GetType().Name);
        }
    }

    /// <summary>
    /// A package file: the slots.
    /// </summary>
    public class PresetPackage
    {
        public PresetCache Slots { get; set; }
    }

    public static class PackageX
    {
        public static bool IsPackageFile(string path) => Read(path) != null;

        public static PresetPackage Read(string path)
        {
            try
            {
                PresetPackage package = JsonConvert.DeserializeObject<PresetPackage>(File.ReadAllText(path));
                return package?.Slots == null ? null : package;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
