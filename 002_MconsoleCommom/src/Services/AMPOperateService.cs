/*
 * Builds the amplifier parameter list from the current device's voltage limits and exposes a
 * shared preset object through IAMPOperate. The voltage, impedance and output-mode queries return
 * 0, null or the enum's default value as shown. Only ParamModelList and PreSet carry data.
 */
using DevOperate;
using System.Collections.Generic;
using System.Linq;

namespace Mconsole.Commom.Services
{
    public class AMPOperateService: Interface.IAMPOperate
    {
        /// <summary>
        /// One parameter per entry of the current device's mode list (AMP_P0, AMP_P1, ...), at low
        /// and at high sensitivity, up to the entry's voltage limit.
        /// </summary>
        public List<ParamModel> ParamModelList
        {
            get
            {
                // The null-conditional and null-coalescing steps cover both a missing current
                // device and a missing limit list, so the property yields an empty list instead of
                // throwing.
                List<AMP_V_I_P_Upper> limits = Dictionaries.curDevMess?.AMP_V_I_P_Upper ?? new List<AMP_V_I_P_Upper>();
                // Each limit entry expands to a low-sensitivity item followed by a
                // high-sensitivity item, sharing the entry's index and Voltage_Upper. For example,
                // three limits give six items named AMP_P0, AMP_P0, AMP_P1, AMP_P1, AMP_P2,
                // AMP_P2. A new list is built on every get, so changes to curDevMess show on the
                // next read.
                return limits.SelectMany((p, i) => new[] { false, true }.Select(high =>
                    new ParamModel { parmname = "AMP_P" + i, PostIndex = i, IsHighSensitivity = high, maxvalue = p.Voltage_Upper })).ToList();
            }
        }

        /// <summary>
        /// Created once with the service and get-only, so every caller shares the same AMPPreSet
        /// instance for the service's lifetime.
        /// </summary>
        public AMPPreSet PreSet { get; } = new AMPPreSet();

        public float GetMaxU(DevRelatedInfo devRelated, DevMess devMess, float Imdance, float Value,Enum_MaxUIType Utype)
        {
            return 0;
        }
        public float GetMinImpdance(DevRelatedInfo devRelated, DevMess devMess, float value, Enum_MaxUIType Utype)
        {
            return 0;
        }

        public List<float> GetImpdanceList(DevRelatedInfo devRelated, DevMess devMess, Enum_MaxUIType Utype)
        {
            return null;
        }

        public Enum_MaxUIType GetOutMode(DevRelatedInfo devRelated, DevMess devMess,string Channel)
        {
            return default(Enum_MaxUIType);
        }

        private float GetMaxUForParam(DevRelatedInfo devRelated, float Imdance, float Value, Enum_MaxUIType Utype)
        {
            return 0;
        }

        private float GetMaxUForAMP(DevMess devMess, float R,float value, Enum_MaxUIType Utype)
        {
            return 0;
        }

        private Dictionary<float, float> GetMaxU(DevRelatedInfo devRelated, string paramName, float[] R_list)
        {
            return null;
        }

    }

  
}
