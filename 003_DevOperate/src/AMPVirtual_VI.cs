/*
 * Same on/off layout as AMPProtect, kept as its own type with a Clone that returns AMPVirtual_VI.
 */
using AppHelper;
using AppHelper.Attributes;
using Prism.Mvvm;

namespace DevOperate
{
    public class AMPVirtual_VI : AMPProtect
    {
        public override object Clone()
        {
            AMPVirtual_VI o = this.MemberwiseClone() as AMPVirtual_VI;
            return o;
        }
    }

}
