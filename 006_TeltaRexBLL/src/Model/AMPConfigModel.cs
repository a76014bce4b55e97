using DevOperate;
using PeltaNix.Model;
using System.Collections.Generic;

namespace TeltaRex.Model
{
    /// <summary>
    /// An amplifier's settings as the tool reads, imports and exports them. Each block carries the
    /// function codes that read it (the reply DataProcessing stores here) and write it, so
    /// BuildFramesHelper builds one get or set frame per block.
    /// </summary>
    public class AMPConfigModel
    {
        [Frame(CFunIndex.FUN_DEV_MODE_LIST, CFunIndex.AMP_V_I_P)]
        public List<AMP_V_I_P_Upper> AMP_V_I_P_Upper { get; set; } = new List<AMP_V_I_P_Upper>();

        [Frame(CFunIndex.FUN_DEV_SYSSETUP_GET, CFunIndex.AMP_PROTECT)]
        public AMPProtect AMPProtect { get; set; } = new AMPProtect();

        [Frame(CFunIndex.FUN_DEV_TEMPERATURE_GET_STATUE, CFunIndex.AMP_TEMP)]
        public AMPProtect TemperatureStatus { get; set; } = new AMPProtect();

        [Frame(CFunIndex.FUN_DEV_TEMP_LIMIT_GAIN_GET, CFunIndex.AMP_DEVICE_GAIN)]
        public AMPTempLimit Dev_Gain { get; set; } = new AMPTempLimit();

        [Frame(CFunIndex.FUN_DEV_WORK_MATCH_INFO_GET, CFunIndex.MATCH_STATUS)]
        public AMPMatchStatus AMPMatchStatus { get; set; } = new AMPMatchStatus();

        [Frame(CFunIndex.FUN_DEV_VIRTUAL_POWER_GET_STATUE, CFunIndex.AMP_VIRTUAL_VI)]
        public AMPVirtual_VI AMPVirtual_VI { get; set; } = new AMPVirtual_VI();

        [Frame(CFunIndex.FUN_DEV_DELAY_GET, CFunIndex.DEVICE_INIT_STATUS)]
        public AMPProtect Power_Delay { get; set; } = new AMPProtect();

        [Frame(CFunIndex.FUN_DEV_SENSIVITY_GET, CFunIndex.AMP_SENSITIVITY)]
        public AMP_Sensitivity_OnOff Sensitivity_OnOff { get; set; } = new AMP_Sensitivity_OnOff();
    }
}
