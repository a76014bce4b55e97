/*
 * Writes parameter objects to JSON files and copies state between device models. DevDataSynce
 * moves power settings and power times from one DevMess to another, and the private helpers copy
 * dictionary entries by key, either whole or element by element within CollectionBase properties
 * for chosen runtime types.
 */
using DevOperate;
using DevOperate.CusModels;
using Mconsole.Commom.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Mconsole.Commom.Helper
{
    /// <summary>
    /// 数据读取，用于与设备数据做同步
    /// </summary>
    public class DataSyncHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool ProParamToJsonSave(String path, object Param)
        {
            // Null and default-valued members are left out of the indented JSON. Serialization
            // runs outside the try, so its exceptions reach the caller, while a failed write
            // returns false.
            var temp = JsonConvert.SerializeObject(Param, Formatting.Indented, new JsonSerializerSettings() { NullValueHandling = NullValueHandling.Ignore,DefaultValueHandling= DefaultValueHandling.Ignore});
            try
            {
                System.IO.File.WriteAllText(path, temp);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DevDataSynce(DevMess dm, DevMess src)
        {
            
            var temp = src.Hardwares.Powers;
            // PowerDevLog is taken from src, then its Main, Vice, Num and Type are set from
            // Powers, with Slot going to Num and PowerType to Type.
            dm.Hardwares.Powers = temp;
            dm.Hardwares.PowerDevLog = src.Hardwares.PowerDevLog;
            dm.Hardwares.PowerDevLog.Main = temp.Main;
            dm.Hardwares.PowerDevLog.Vice = temp.Vice;
            dm.Hardwares.PowerDevLog.Num = temp.Slot;
            dm.Hardwares.PowerDevLog.Type = temp.PowerType;
            //开关机时间
            dm.Hardwares.powerTime = src.Hardwares.powerTime;

        }

      


        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void DictCopy<T>(Dictionary<string, T> target, Dictionary<string, T> src, String key, Type[] types)
        {
            // src must hold key, or the indexer throws. After assignment, each CollectionBase<T>
            // property of the value has every element whose runtime type is in types replaced by
            // the element at the same index of the same-named property on src[key].
            target[key] = src[key];
            foreach (var item in target[key].GetType().GetProperties())
            {
                if (item.GetValue(target[key], null) is CollectionBase<T> d)
                {
                    for (int i = 0; i < d.Length; i++)
                        if (types.Contains(d[i].GetType()))
                            d[i] = (T)((CollectionBase<T>)src[key].GetType().GetProperty(item.Name).GetValue(src[key]))[i];
                }
            }

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void DictListCopy<T>(Dictionary<string, T> target, Dictionary<string, T> src, Type[] types)
        {
            // Same element copy as DictCopy for every key of target; a target key absent from src
            // throws.
            foreach (var keys in target)
            {
                foreach (var item in keys.Value.GetType().GetProperties())
                {
                    if (item.GetValue(keys.Value, null) is CollectionBase<T> d)
                    {
                        for (int i = 0; i < d.Length; i++)
                            if (types.Contains(d[i].GetType()))
                                d[i] = (T)((CollectionBase<T>)src[keys.Key].GetType().GetProperty(item.Name).GetValue(src[keys.Key]))[i];
                    }
                }

            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void DictCopy<T>(Dictionary<string, T> target, Dictionary<string, T> src, String key)
        {
            // Missing keys or a null value on either side leave target unchanged.
            if (target.ContainsKey(key) == false || src.ContainsKey(key) == false || target[key] == null || src[key] == null) return;
            target[key] = src[key];

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void DictListCopy<T>(Dictionary<string, T> target, Dictionary<string, T> src)
        {
            // ToList takes a snapshot, so writing into target does not break the enumeration.
            foreach (var keys in target.ToList())
            {
                if (target.ContainsKey(keys.Key) == false || src.ContainsKey(keys.Key) == false || keys.Value == null || src[keys.Key] == null) continue;
                target[keys.Key] = src[keys.Key];
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataSyncHelper()
        {
        }
    }
}
