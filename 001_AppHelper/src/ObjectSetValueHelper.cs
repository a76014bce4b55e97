/*
 * Copies values by name from ObjectB into ObjectA using reflection. For each public property of A,
 * then each public field of A, it looks for a same-named public property of B and then a
 * same-named public field of B, and assigns the first match that succeeds. Every failure, whether
 * a missing name, a null value, a type mismatch or a read-only target, is swallowed, and that
 * member of A keeps its value.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;

namespace AppHelper
{
    //使用反射赋值(如object Bvalue=a[1];A.buff=(int)Bvalue;)
    //A.buff.GetType()    //int型类名int32
    //Bvalue.GetType()	//object类型变量。它真正类型决定于它所含有的值的类型， 装箱int32。
    //不能直接以类名来表示类型 int.GetType(); 只能用关键字。
    public class ObjectSetValueHelper
    {
        //第一个参数被第二个参数赋值
        //在A,B中搜寻，把"相同"字段的值，赋给A，A将改变。
        //"相同"=同名且相应类型一致。会有类型不同，但【可以】成功强制转换类的数据就杯具了，所以要测试。如：(byte)转(uint)可以，反过来就会有异常。
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetProperty<A, B>(A ObjectA, B ObjectB)
        {
            // A null ObjectA or ObjectB throws here, outside any catch. When A is a value type,
            // ObjectA is a copy, so the caller sees no change.
            Type typeA = ObjectA.GetType();
            Type typeB = ObjectB.GetType();
            string PropertyName;   //存字段名
            object PropertyValue;   //存字段值
            Type PropertyType;     //字段类型
            System.Reflection.PropertyInfo[] properties1 = typeA.GetProperties();
            System.Reflection.FieldInfo[] fields1 = typeA.GetFields();
            // Properties are assigned before fields. A failed property match falls through to the
            // field search below.
            for (int j = 0; j < properties1.Length; j++)
            {
                PropertyName = properties1[j].Name;

                //在properties2搜索匹配名称查它的属性，取值、查类型
                //方法：言中有事！直接用条件搜索功能查，（LINQ）。
                try
                {   //搜索不到会异常。不过不知道异常处理机制是否那么消耗cpu
                    var tmpcollection = from m in typeB.GetProperties()
                                        where m.Name == PropertyName //在匹配集中搜索
                                        select m;
                    // No match leaves an empty array, and indexing it throws into the catch that
                    // moves on to the next search.
                    System.Reflection.PropertyInfo tmpinfo = tmpcollection.ToArray()[0];
                    PropertyValue = tmpinfo.GetValue(ObjectB, null);
                    // A null source value throws here, so nulls are never copied.
                    PropertyType = PropertyValue.GetType();
                    // ChangeType converts to the value's own runtime type, so the value reaches
                    // SetValue unchanged. If SetValue rejects it, the catch swallows the error and
                    // the field search is tried next.
                    properties1[j].SetValue(ObjectA, Convert.ChangeType(PropertyValue, PropertyType), null);
                    continue;
                }
                catch { }

                //在fields2搜索
                //方法：直接用条件搜索功能查（LINQ）。
                try
                {   //搜索不到会异常。不过不知道异常处理机制是否那么消耗cpu
                    var tmpcollection = from m in typeB.GetFields()
                                        where m.Name == PropertyName
                                        select m;
                    System.Reflection.FieldInfo tmpinfo = tmpcollection.ToArray()[0];
                    PropertyValue = tmpinfo.GetValue(ObjectB);
                    PropertyType = PropertyValue.GetType();
                    properties1[j].SetValue(ObjectA, Convert.ChangeType(PropertyValue, PropertyType), null);
                    continue;
                }
                catch { }
            }

            // The same two-step search runs for public fields of A, writing with
            // FieldInfo.SetValue.
            for (int j = 0; j < fields1.Length; j++)
            {
                PropertyName = fields1[j].Name;

                //在properties2搜索匹配名称查它的属性，取值、查类型
                //方法：言中有事！直接用条件搜索功能查，（LINQ）。
                try
                {   //搜索不到会异常。不过不知道异常处理机制是否那么消耗cpu
                    var tmpcollection = from m in typeB.GetProperties()
                                        where m.Name == PropertyName //在匹配集中搜索
                                        select m;
                    System.Reflection.PropertyInfo tmpinfo = tmpcollection.ToArray()[0];
                    PropertyValue = tmpinfo.GetValue(ObjectB, null);
                    PropertyType = PropertyValue.GetType();
                    fields1[j].SetValue(ObjectA, Convert.ChangeType(PropertyValue, PropertyType));
                    continue;
                }
                catch { }

                //在fields2搜索
                //方法：直接用条件搜索功能查（LINQ）。
                try
                {   //搜索不到会异常。不过不知道异常处理机制是否那么消耗cpu
                    var tmpcollection = from m in typeB.GetFields()
                                        where m.Name == PropertyName
                                        select m;
                    System.Reflection.FieldInfo tmpinfo = tmpcollection.ToArray()[0];
                    PropertyValue = tmpinfo.GetValue(ObjectB);
                    PropertyType = PropertyValue.GetType();
                    fields1[j].SetValue(ObjectA, Convert.ChangeType(PropertyValue, PropertyType));
                    continue;
                }
                catch { }
            }
        }

    }
}
