using System.Collections.Generic;
using AppHelper;
using AppHelper.Attributes;
using AppHelper.Extenders;
using Newtonsoft.Json;

namespace DevOperate
{
    /// <summary>
    /// Per-device record holding identity (guid, proid, baseID, cpuid), address, channel counts,
    /// gain maps and connection type. Newtonsoft.Json writes its public fields and properties
    /// except dtmod and defobj, which are marked JsonIgnore. Those two lists are therefore never
    /// restored by deserialization. The three gain dictionaries map an int key to a ChannelLink.
    /// addr1 (uint) and addr (ushort) are separate members and are not kept in step by this class.
    /// Without assignment, xh, addr and FirSample start at zero, IsLoad starts true, and reference
    /// fields start null.
    /// </summary>
    public partial class DevRelatedInfo
    {
        /// <summary>
        /// 本设备型号所属的设备接口(CSysMess.ProInterface 中按 proid 登记)
        /// </summary>
        [JsonIgnore]
        public DevInterface CtrlInterface => CSysMess.ProInterface.TryGetValue(proid, out DevInterface itfc) ? itfc : null;

        /// <summary>
        /// 设备错误码与其说明
        /// </summary>
        [JsonIgnore]
        public Dictionary<uint, string> Err { get; } = new Dictionary<uint, string>();

        /// <summary>
        /// 每一台设备分配唯一的guid,然后进行逻辑关联
        /// </summary>
        public string guid;

        /// <summary>
        /// 设备产品ID
        /// </summary>
        public uint proid;


        /// <summary>
        /// 设备的基础ID，将门和盒子建立连接后再分配的设备ID，advantech，netbox
        /// </summary>
        public uint baseID;

        /// <summary>
        /// 设备的唯一序列号
        /// </summary>
        public string cpuid;


        /// <summary>
        /// 设备地址
        /// </summary>
        public uint addr1;

        /// <summary>
        /// 设备第几回
        /// </summary>
        public int xh { get;  set; } = 0;

        /// <summary>
        /// 设备地址
        /// </summary>
        public ushort addr = 0;


        /// <summary>
        /// 设备名称
        /// </summary>
        public string devname;

        /// <summary>
        /// 设备单位
        /// </summary>
        public string unit;

        /// <summary>
        /// 设备输入数量
        /// </summary>
        public int inputnum;

        /// <summary>
        /// 设备输出数量
        /// </summary>
        public int outputnum;

        /// <summary>
        /// 设备模块参数定义信息
        /// </summary>
        [JsonIgnore]
        public List<ModIndexModel> dtmod { get; }

        /// <summary>
        /// 设备输出参数定义信息
        /// </summary>
        [JsonIgnore]
        public List<ParamModel> defobj { get; }

        /// <summary>
        /// 设备通道关联参数定义信息
        /// </summary>
        public List<ChannelLinkParameter> LinkParam { get; } = new List<ChannelLinkParameter>();

        /// <summary>
        /// 是否已经加载过设备
        /// </summary>
        public bool IsLoad { get; set; } = true;


        /// <summary>
        /// 对于设备采集到的第一次数据点的采样信息：设备地址，保留,采集时间
        /// </summary>
        public uint FirSample { get; set; } = 0;

        /// <summary>
        /// 文件夹是否读取过
        /// </summary>
        public bool hasRead;

        /// <summary>
        /// 设备厂商名称
        /// </summary>
        public string factoryname;

        /// <summary>
        /// 设备IP:port等
        /// </summary>
        public string ip;

        /// <summary>
        /// 网络设备类
        /// </summary>
        public NetDev netDev;

        /// <summary>
        /// 设备远程连接类型
        /// </summary>
        public Enum_ConnectType portType;

        /// <summary>
        /// Net设备需要设置一个网络ID，每个app单独指派
        /// </summary>
        public int devNetID { get; set; }

        /// <summary>
        /// 设备接入类型
        /// </summary>
        public Enum_Device_Type DevType { get; set; }

        /// <summary>
        /// 输入配置信息
        /// </summary>
        public Dictionary<int, ChannelLink> ingains;

        /// <summary>
        /// 输出配置信息
        /// </summary>
        public Dictionary<int, ChannelLink> outgains;


        /// <summary>
        /// NPA类型设备专用，为公共输出参数
        /// </summary>
        public Dictionary<int, ChannelLink> NPAoutgains;


        /// <summary>
        /// 设备输入索引表
        /// </summary>
        public List<string> inputlist;


        /// <summary>
        /// 设备输出索引表
        /// </summary>
        public List<string> outputlist;


        /// <summary>
        /// 设备输出路径表(仅供阿尔泰使用)
        /// </summary>
        public List<string> routelist;

        /// <summary>
        /// 设备支持的固件数据版本
        /// </summary>
        public int DataVersion { get; set; }


        /// <summary>
        /// 设备类型图像
        /// </summary>
        public List<int> eqshownum;
    }

}
