using DevOperate;
using System.Collections.Generic;

namespace Mconsole.Commom.Interface
{
    /// <summary>
    /// The amplifier's output ranges: the highest voltage for an impedance, the lowest impedance for
    /// a value, the impedances and the output mode of a channel (AMPOperateService).
    /// </summary>
    public interface IAMPOperate
    {
        float GetMaxU(DevRelatedInfo devRelated, DevMess devMess, float Imdance, float Value, Enum_MaxUIType Utype);

        float GetMinImpdance(DevRelatedInfo devRelated, DevMess devMess, float value, Enum_MaxUIType Utype);

        List<float> GetImpdanceList(DevRelatedInfo devRelated, DevMess devMess, Enum_MaxUIType Utype);

        Enum_MaxUIType GetOutMode(DevRelatedInfo devRelated, DevMess devMess, string Channel);

        /// <summary>The current device's amplifier limit parameters.</summary>
        List<ParamModel> ParamModelList { get; }

        /// <summary>The preset lock of the amplifier's parameters.</summary>
        Services.AMPPreSet PreSet { get; }
    }
}
