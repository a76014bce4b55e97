using System;
using AppHelper.Attributes;
using DevOperate.Interfaces;

namespace DevOperate
{
    /// <summary>
    /// 设备名称参数
    /// </summary>
    public class ProDevName : ProBase, ICloneable, IAudioData<DevName>
    {
        private DevName _devName = new DevName();

        [ByteData(3)]
        public DevName DevName
        {
            get => _devName;
            set => SetProperty(ref _devName, value);
        }

        public object Clone()
        {
            return (ProDevName)MemberwiseClone();
        }

        public DevName AudioData()
        {
            return DevName;
        }
    }
}
