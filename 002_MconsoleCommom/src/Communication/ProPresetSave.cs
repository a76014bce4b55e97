/*
 * A ProBase reply block whose preset name arrives as raw bytes.
 */
using AppHelper.Attributes;
using DevOperate;

namespace Mconsole.Commom.Communication
{
    /// <summary>
    /// 预设名称块（读预设名称的应答）
    /// </summary>
    public class ProPresetSave : ProBase
    {
        [ByteData(3)]
        public byte[] PresetName { get; set; }
    }
}
