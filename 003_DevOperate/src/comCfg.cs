/*
 * Describes the byte layouts exchanged with display controllers over the network. There are three
 * of them: a packet header, a record with the controller IP, module name and version, and the
 * controller's hardware configuration. The header carries a flag, a command number, the controller
 * and PC MAC addresses and a length. Each wire field is tagged with a ByteData number, and
 * fixed-size arrays in the configuration also carry a Length attribute. Companion read-only Text
 * properties turn raw fields into display strings, using Utils for hex and IP formatting or
 * building strings directly from char arrays. All three classes clone shallowly through
 * MemberwiseClone.
 */
using System;
using System.Collections;
using System.Reflection;
using AppHelper;
using AppHelper.Attributes;

namespace DevOperate
{
    /// <summary>
    /// 网络通讯数据结构
    /// </summary>
    public class Net_Comm : ICloneable
    {
        [ByteData(1)]
        public char[] flag { get; set; }

        /// <summary>
        /// Builds the string from every char in flag, so any padding or null chars are kept;
        /// nothing is trimmed before display.
        /// </summary>
        public string flagText { get { return new string(this.flag); } }

        /// <summary>
        /// 命令号
        /// 1--搜索模块
        /// 2--停止搜索
        /// 3--设置本地配置
        /// 4--服务配置的网络设置
        /// 5--本地配置
        /// 6--心跳通知
        /// 7--复位
        /// 8--请求插入或拔出模块
        /// 9--Ping包
        /// 10--上传升级日志
        /// </summary>
        [ByteData(2)]
        public byte cmd { get; set; }

        public string cmdText
        {
            get
            {
                // Widens the byte to int and maps commands 1 to 10 to their names. Any other value
                // falls through to uppercase hex without padding, so a cmd of 11 shows as "B" and
                // a cmd of 0 shows as "0".
                int cmd = this.cmd;
                return cmd == 0x01 ? "搜索模块" :
                    cmd == 0x02 ? "停止搜索" :
                    cmd == 0x03 ? "设置本地配置" :
                    cmd == 0x04 ? "服务配置的网络设置" :
                    cmd == 0x05 ? "本地配置" :
                    cmd == 0x06 ? "心跳通知" :
                    cmd == 0x07 ? "复位" :
                    cmd == 0x08 ? "请求插入或拔出模块" :
                    cmd == 0x09 ? "Ping包" :
                    cmd == 0x0a ? "上传升级日志" :
                    cmd.ToString("X");
            }
        }

        [ByteData(3)]
        public byte[] mac { get; set; }

        /// <summary>
        /// Formatting of the MAC bytes is left entirely to Utils.Bytes2hex; pcmacText below does
        /// the same for the PC MAC.
        /// </summary>
        public string macText { get { return Utils.Bytes2hex(this.mac); } }

        [ByteData(4)]
        public byte[] pcmac { get; set; }

        public string pcmacText { get { return Utils.Bytes2hex(this.pcmac); } }

        [ByteData(5)]
        public byte len { get; set; }

        /// <summary>
        /// 比较是否数值全等
        /// </summary>
        public bool CompareValue(Net_Comm compareObj)
        {
            return true;
        }

        #region ICloneable 成员

        public object Clone()
        {
            // MemberwiseClone copies references, so the clone shares the flag, mac and pcmac
            // arrays with the original; writing into an element of one of those arrays changes
            // both objects.
            return MemberwiseClone();
        }

        #endregion ICloneable 成员
    }

    /// <summary>
    /// 网络通讯数据结构
    /// </summary>
    public class Net_IPComm : ICloneable
    {
        [ByteData(1)]
        public byte[] devIP { get; set; }

        /// <summary>
        /// Renders the address bytes through Utils.Bytes2IpStr; the IP, gateway and mask Text
        /// properties of Devicehw_Config use the same helper.
        /// </summary>
        public string devIPText { get { return Utils.Bytes2IpStr(this.devIP); } }

        [ByteData(2)]
        public char[] modulename { get; set; }

        public string modulenameText { get { return new string(this.modulename); } }

        /// <summary>
        /// 保留字节
        /// </summary>
        [ByteData(3)]
        public byte reserved1 { get; set; }

        [ByteData(4)]
        public byte verNo { get; set; }

        #region ICloneable 成员

        public object Clone()
        {
            // Shallow copy, as in Net_Comm: devIP and modulename stay shared between clone and
            // original.
            return MemberwiseClone();
        }

        #endregion ICloneable 成员
    }

    /// <summary>
    /// 硬件配置信息结构
    /// </summary>
    public class Devicehw_Config : ICloneable
    {
        /// <summary>
        /// 控制器类型
        /// 0-未知型号
        /// 1-LEDA
        /// 2-LEDB
        /// 3-LEDC
        /// 4-LEDD
        /// 5-LEDE
        /// 6-LEDF
        /// 7-LEDY
        /// 10-LEDY（专用）
        /// 30-LEDC（特殊）
        /// 31-LEDA（特殊）
        /// 37-LEDA内置手机客户端
        /// 63-计时器型号
        /// 71-LEDD（门头）
        /// 72-LEDD（超长门头）
        /// 73-LEDD（燃气表）
        /// 79-LEDD（专用）
        /// 80-LEDM（混插型号）
        /// </summary>
        [ByteData(10)]
        public byte devType { get; set; }

        /// <summary>
        /// 无线控制器扩展类型，0 默认
        /// </summary>
        [ByteData(11)]
        public byte auxDevType { get; set; }

        /// <summary>
        /// 控制器总线索引号，网页后台配置
        /// 用于WIFI大屏
        /// </summary>
        [ByteData(12)]
        public byte index { get; set; }

        /// <summary>
        /// 控制器硬件版本号，16进制的BCD码
        /// </summary>
        [ByteData(13)]
        public byte devHardwareVer { get; set; }

        /// <summary>
        /// 控制器软件版本号，16进制的BCD码
        /// </summary>
        [ByteData(14)]
        public byte devSoftwareVer { get; set; }

        /// <summary>
        /// Length(21) fixes the module name field at 21 chars; szModulenameText returns all of
        /// them, padding included.
        /// </summary>
        [ByteData(15), Length(21)]
        public char[] szModulename { get; set; }

        public string szModulenameText { get { return new string(this.szModulename); } }

        /// <summary>
        /// 控制器的MAC地址
        /// </summary>
        [ByteData(17), Length(6)]
        public byte[] bDevMAC { get; set; }

        public string bDevMACText { get { return Utils.Bytes2hex(this.bDevMAC); } }

        /// <summary>
        /// 控制器自身IP，设置TCP模式下，控制器的IP
        /// </summary>
        [ByteData(19), Length(4)]
        public byte[] devIP { get; set; }

        public string devIPText { get { return Utils.Bytes2IpStr(this.devIP); } }

        /// <summary>
        /// 控制器的网关IP
        /// </summary>
        [ByteData(21), Length(4)]
        public byte[] devGWIP { get; set; }

        public string devGWIPText { get { return Utils.Bytes2IpStr(this.devGWIP); } }

        /// <summary>
        /// 控制器的网关子网掩码
        /// </summary>
        [ByteData(23), Length(4)]
        public byte[] devIPMask { get; set; }

        public string devIPMaskText { get { return Utils.Bytes2IpStr(this.devIPMask); } }

        /// <summary>
        /// 控制器的IP获取模式，1-DHCP， 0 手动 ,DHCP模式的控制器可有IP管理服务器配置
        /// </summary>
        [ByteData(25)]
        public byte bDhcpEnable { get; set; }

        /// <summary>
        /// 预留
        /// </summary>
        [ByteData(26), Length(2)]
        public byte[] breserved1 { get; set; }

        /// <summary>
        /// 显示模块控制器操作员用户名（目前最大长度为 128）
        /// </summary>
        [ByteData(27), Length(8)]
        public char[] userName { get; set; }

        /// <summary>
        /// Like the other char-array Text properties, this returns the raw chars untrimmed, so a
        /// shorter name still yields an eight-char string.
        /// </summary>
        public string userNameText { get { return new string(this.userName); } }

        /// <summary>
        /// 密码是否设置使能1--启用，0--不启用。
        /// 当不启用时，刚控制器加载节目时不提示输入密码，文字编辑时跳 过用户密码输入，并且32 字节的密码将置空
        /// </summary>
        [ByteData(29)]
        public byte passEnable { get; set; }

        [ByteData(30), Length(8)]
        public char[] passWord { get; set; }

        public string passWordText { get { return new string(this.passWord); } }

        /// <summary>
        /// 控制器允许升级 0：关闭所有升级 1: 开启服务器升级
        /// </summary>
        [ByteData(32)]
        public byte firmwareUpdateFlag { get; set; }

        /// <summary>
        /// 配置使能 0：只读（默认）1：启用写
        /// </summary>
        [ByteData(33)]
        public byte bComcfgEn { get; set; }

        /// <summary>
        /// 预留保留
        /// </summary>
        [ByteData(34), Length(8)]
        public byte[] breserved6 { get; set; }

        /// <summary>
        /// 比较是否数值全等
        /// </summary>
        public bool CompareValue(Devicehw_Config compareObj)
        {
            return true;
        }

        #region ICloneable 成员

        public object Clone()
        {
            // Shallow copy: array fields such as szModulename, bDevMAC, devIP and passWord remain
            // shared with the original. Copy an array before editing it in a clone that must stay
            // separate from its source.
            return MemberwiseClone();
        }

        #endregion ICloneable 成员
    }
}
