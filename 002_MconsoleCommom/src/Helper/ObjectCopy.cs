/*
 * Copies property values by reflection between objects whose public properties share a name and an
 * exact type. MapDic, keyed by the source type's short name, can restrict copying to the listed
 * "TypeName->PropertyName" entries. Types without an entry have every matching property copied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Mconsole.Commom.Helper
{
    public class ObjectCopy
    {
        /// <summary>
        /// Shared by every caller and read on each copy. Because lookups use Type.Name, two types
        /// with the same name in different namespaces share one entry.
        /// </summary>
        public static Dictionary<string, List<string>> MapDic= new Dictionary<string, List<string>>();

        /// <summary>
        /// 反射赋值 
        /// </summary>
        /// <param name="s"></param>
        /// <param name="d"></param>
        /// <returns></returns>
        public static Object Copy(Object s, Object d)
        {
            // When either side is null, d is returned unchanged, even if it is null.
            if (s == null || d == null) return d;
            Type sType = s.GetType();
            Type dType = d.GetType();
            System.Reflection.PropertyInfo[] spArr = sType.GetProperties();
            System.Reflection.PropertyInfo[] dpArr = dType.GetProperties();
            List<string> item_list;
            if (MapDic.ContainsKey(sType.Name))
            item_list = MapDic[sType.Name];
            else item_list = spArr.Select(p => sType.Name + "->" + p.Name).ToList();
            foreach (var sp in spArr)
            {
                foreach (var dp in dpArr)
                {
                    // Types must be equal: an int source property is not copied to a long
                    // destination property of the same name.
                    if (sp.Name == dp.Name && sp.PropertyType == dp.PropertyType)
                    {
                        if (item_list == null || item_list.Contains(sType.Name + "->" + sp.Name))
                            dp.SetValue(d, sp.GetValue(s, null), null);
                    }
                }
            }
            return d;
        }
        /// <summary>
        /// 定长返回集合
        /// </summary>
        /// <typeparam name="S"></typeparam>
        /// <typeparam name="D"></typeparam>
        /// <param name="sList"></param>
        /// <returns></returns>
        public static IQueryable<D> Copy<S,D>(IQueryable<S> sList) where S:class,new() where D : class, new()
        {
            // A new D is made for each source element, and all of sList is enumerated right here.
            List<D> res = new List<D>();
            Type dType = typeof(D);
            Type sType = typeof(S);
            System.Reflection.PropertyInfo[] spArr = sType.GetProperties();
            System.Reflection.PropertyInfo[] dpArr = dType.GetProperties();
            foreach (var s in sList)
            {
                D d = new D();
                foreach (var sp in spArr)
                {
                    foreach (var dp in dpArr)
                    {
                        if (sp.Name == dp.Name && sp.PropertyType == dp.PropertyType)
                        {
                            // The MapDic rule is the same as in the single-object Copy, but it is
                            // checked again for each property pair.
                            if (MapDic.ContainsKey(sType.Name))
                            {
                                List<string> item_list = MapDic[sType.Name];
                                if (item_list.Contains(sType.Name + "->" + sp.Name))
                                    dp.SetValue(d, sp.GetValue(s, null), null);
                            }
                            else
                            {
                                dp.SetValue(d, sp.GetValue(s, null), null);
                            }
                        }
                    }
                }
                res.Add(d);
            }
            // The result is an in-memory list exposed as IQueryable, so later queries on it run
            // against the copies, not against the source.
            return res.AsQueryable();
        }
    }
}
