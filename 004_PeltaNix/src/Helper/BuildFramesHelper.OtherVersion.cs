/*
 * Uses reflection to turn the public properties of a model that carry a FrameAttribute into
 * protocol function codes or ready-built frames. The list overload collects each attribute's
 * GetFun code. The two queue overloads pass each property value, with the attribute's GetFun or
 * SetFun code, to DataAnalysis.BuildFrame and enqueue the results in the order reflection returns
 * the properties, which .NET does not guarantee. One BaseMode is reused for every frame;
 * BuildFrame writes the current code into it and packs it at once, so each queued frame keeps its
 * own code.
 */
using DevOperate;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AppHelper;
using PeltaNix.Model;
using System.Collections.Concurrent;

namespace PeltaNix.Helper
{
    /// <summary>
    /// 类型构建帧辅助构造
    /// </summary>
    public class BuildFramesHelper
    {
        public static uint frameHeader_uint = 0x5A1AA1A5;
        /// <summary>
        /// 获得类型中传帧每一项的属性
        /// </summary>
        public List<CFunIndex> GetObjToFrameList<T>(T model)
        {
          List<CFunIndex> Framelist = new List<CFunIndex>();

            // GetType gives the runtime type, so properties of a derived class are found even when
            // T is a base type; a null model throws here.
            var propertyInfos = model.GetType().GetProperties();

            foreach (var value in propertyInfos)
            {
                if (value.IsDefined(typeof(FrameAttribute), true))
                {
                   
                        var att = value.GetCustomAttributes(typeof(FrameAttribute), false).OfType<FrameAttribute>().FirstOrDefault();

                        if (att != null)
                        {
                            Framelist.Add(att.GetFun);

                        }

                   
                }
            }
            return Framelist;
        }

        /// <summary>
        /// Builds one read frame per flagged property even when its value is null, since
        /// PackageFrame packs a null value as an empty payload.
        /// </summary>
        public Queue<DataFrame> GetObjToFrameList<T>(T model, BaseMode baseModel)
        {
            Queue<DataFrame> Framelist = new Queue<DataFrame>();

            var propertyInfos = model.GetType().GetProperties();

            foreach (var value in propertyInfos)
            {
                if (value.IsDefined(typeof(FrameAttribute), true))
                {
                    var att = value.GetCustomAttributes(typeof(FrameAttribute), false).OfType<FrameAttribute>().FirstOrDefault();

                    if (att != null)
                    {
                        // BuildFrame sets baseModel.FunIndex to this property's code before
                        // packing, so the caller's BaseMode ends up holding the last property's
                        // code.
                        DataFrame devFrame = DataAnalysis.BuildFrame(baseModel, value.GetValue(model, null), att.GetFun, false);

                        Framelist.Enqueue(devFrame);

                    }
                }

            }
            return Framelist;
        }


        public Queue<DataFrame> SetObjToFrameList<T>(T model, BaseMode baseModel)
        {
            Queue<DataFrame> Framelist = new Queue<DataFrame>();

            var propertyInfos = model.GetType().GetProperties();

            foreach (var value in propertyInfos)
            {
                if (value.IsDefined(typeof(FrameAttribute), true))
                {

                    var att = value.GetCustomAttributes(typeof(FrameAttribute), false).OfType<FrameAttribute>().FirstOrDefault();

                    if (att != null)
                    {
                       var vav= value.GetValue(model, null);

                        // Unlike the read overload, a property whose value is null produces no
                        // frame, so only fields that are set are written.
                        if (vav != null)
                        {
                            DataFrame devFrame = DataAnalysis.BuildFrame(baseModel, value.GetValue(model, null), att.SetFun, false);

                            Framelist.Enqueue(devFrame);
                        }

                    }
                }

            }
            return Framelist;
        }


    }
}
