/*
 * Holds one uint switch state. Clone duplicates it, and CompareAndLinkObj copies a linked switch's
 * value when it differs from a prior snapshot.
 */
using AppHelper.Attributes;
using System;

namespace DevOperate
{
    public class Switch : ICloneable
    {
        [ByteData(1)]
        public uint SwitchValue { get; set; }


        public object Clone()
        {
            return new Switch
            {
                SwitchValue = this.SwitchValue
            };
        }

        /// <summary>
        /// A uint always formats to at least one digit, so the early return is not reached and the
        /// compare runs.
        /// </summary>
        public void CompareAndLinkObj(Switch oldObj, Switch linkObj)
        {
            if (string.IsNullOrEmpty(linkObj.SwitchValue.ToString()))
                return;

            var oldO = (Switch)oldObj;

            var linkO = (Switch)linkObj;

            var thisO = this;

            if (oldO.SwitchValue != linkO.SwitchValue)
                thisO.SwitchValue = linkO.SwitchValue;
        }
    }
}
