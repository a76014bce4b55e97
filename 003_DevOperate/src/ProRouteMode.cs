/*
 * Carries a RouteMode at ByteData position 3 on top of ProBase. Clone builds a copy with the same
 * route, Channels and Sample_Freq, and AudioData hands the route out through IAudioData.
 */
using AppHelper.Attributes;
using DevOperate.Interfaces;
using System;

namespace DevOperate
{
    public class ProRouteMode : ProBase, ICloneable, IAudioData<RouteMode>
    {
        private RouteMode rm;

        [ByteData(3)]
        public RouteMode DevRoute { get => rm; set => rm = value; }

        public object Clone()
        {
            return new ProRouteMode
            {
                DevRoute = this.DevRoute,
                Channels = this.Channels,
                Sample_Freq = this.Sample_Freq
            };
        }

        public RouteMode AudioData()
        {
            return DevRoute;
        }
    }
}
