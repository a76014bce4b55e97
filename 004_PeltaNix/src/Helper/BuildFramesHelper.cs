/*
 * Turns a model's FrameAttribute-marked properties into device requests by reflection. Each public
 * property carrying the attribute either adds its read function code to a list, or is packed with
 * the shared BaseMode into a frame by DataAnalysis.BuildFrame and queued. Properties are visited
 * in GetProperties order, so that order is the queue's order. BuildFrame sets FunIndex on the
 * BaseMode passed in, so after a call it holds the last property's code. Each frame's bytes are
 * already packed by then.
 */
using AppHelper;
using DevOperate;
using PeltaNix.Model;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace PeltaNix.Helper;
public class BuildFramesHelper
{
    public static UInt32 frameHeader_uint = 0x5A1AA1A5;

    /// <summary>
    /// 根据实体类数据获取需要获取的功能集合
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="model"></param>
    /// <returns></returns>
    public List<CFunIndex> GetObjToFrameList<T>(T model)
    {
        // Returns function codes only, no frames. With several FrameAttributes on one property
        // only the first is used, and a model with no marked property gives an empty list.
        List<DevOperate.CFunIndex> list = new List<DevOperate.CFunIndex>();

        // 获取实体类中的所有属性
        PropertyInfo[] properties = model.GetType().GetProperties();

        foreach (PropertyInfo property in properties)
        {
            // 检查属性是否定义了指定的特性
            if (property.IsDefined(typeof(FrameAttribute), true))
            {
                // 获取自定义属性的值
                var customAttribute = property.GetCustomAttributes(typeof(FrameAttribute), false).OfType<FrameAttribute>().FirstOrDefault();
                if (customAttribute != null)
                {
                    list.Add(customAttribute.GetFun);
                }
            }
        }
        return list;
    }

    /// <summary>
    /// 根据实体类数据获取需要获取的功能集合
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="model"></param>
    /// <returns></returns>
    public Queue<DataFrame> GetObjToFrameList<T>(T model, BaseMode baseModel)
    {
        Queue<DataFrame> queue = new Queue<DataFrame>();
        // 获取实体类中的所有属性
        PropertyInfo[] properties = model.GetType().GetProperties();

        // Every marked property gets a read frame, even when its value is null; PackageFrame packs
        // a null value as an empty payload.
        foreach (PropertyInfo property in properties)
        {
            // 检查属性是否定义了指定的特性
            if (property.IsDefined(typeof(FrameAttribute), true))
            {
                // 获取自定义属性的值
                var customAttribute = property.GetCustomAttributes(typeof(FrameAttribute), false).OfType<FrameAttribute>().FirstOrDefault();
                if (customAttribute != null)
                {
                    // 构建传输帧头
                    DataFrame frame = Model.DataAnalysis.BuildFrame(baseModel, property.GetValue(model), customAttribute.GetFun);
                    queue.Enqueue(frame);
                }
            }
        }
        return queue;
    }
    /// <summary>
    /// 根据实体类数据获取需要设置的类
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="model"></param>
    /// <returns></returns>
    public Queue<DataFrame> SetObjToFrameList<T>(T model, BaseMode baseModel)
    {
        Queue<DataFrame> queue = new Queue<DataFrame>();
        // 获取实体类中的所有属性
        PropertyInfo[] properties = model.GetType().GetProperties();

        foreach (PropertyInfo property in properties)
        {
            // 检查属性是否定义了指定的特性
            if (property.IsDefined(typeof(FrameAttribute), true))
            {
                // 获取自定义属性的值
                var customAttribute = property.GetCustomAttributes(typeof(FrameAttribute), false).OfType<FrameAttribute>().FirstOrDefault();
                if (customAttribute != null)
                {
                    var value = property.GetValue(model);
                    // A null property produces no write frame, unlike the read variant, so only
                    // properties that hold a value are sent with their SetFun code.
                    if (value != null)
                    {
                        // 构建传输帧头
                        DataFrame frame = Model.DataAnalysis.BuildFrame(baseModel, property.GetValue(model), customAttribute.SetFun);
                        queue.Enqueue(frame);
                    }
                }
            }
        }
        return queue;
    }

}
