/*
 * Bundles a numeric device ID with a DevMess, a string and a DevFactory as plain get and set
 * properties that store references as given; DevDataSyncParam declares no members.
 */
using Prism.Mvvm;

namespace DevOperate
{
    public class DevDataSyncModel
    {
        uint _deviceID;
        DevMess _param;
        string _curMess;
        DevFactory _presets;

        public uint DeviceID { get { return _deviceID; } set { _deviceID = value; } }
        public DevMess Param { get { return _param; } set { _param = value; } }
        public string CurMess { get { return _curMess; } set { _curMess = value; } }
        public DevFactory Presets { get { return _presets; } set { _presets = value; } }

    }

    public class DevDataSyncParam
    {
    }
}
