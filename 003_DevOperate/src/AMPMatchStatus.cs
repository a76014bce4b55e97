/*
 * Reuses the AMPProtect layout of an on/off byte and three further bytes, with Clone typed for
 * this subclass.
 */
using AppHelper;
using AppHelper.Attributes;
using Prism.Mvvm;

namespace DevOperate
{
    public class AMPMatchStatus : AMPProtect
    {
        public override object Clone()
        {
            AMPMatchStatus o = this.MemberwiseClone() as AMPMatchStatus;
            return o;
        }
    }

}
