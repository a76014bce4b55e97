/*
 * Resolves methods by name through reflection and wraps each in a delegate that passes its single
 * argument through MethodInfo.Invoke. The loaders differ only in where the type is looked up: an
 * assembly loaded by name, the entry assembly, or Type.GetType. They also differ in whether an
 * instance is created for instance methods or null is passed for static methods.
 */
using Microsoft.CSharp;
using System.CodeDom.Compiler;
using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace AppHelper
{
    public class InstanceHelper
    {

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T CreateInstanceLibrary<T>(string LibraryName, string classPath)
        {
            return default(T);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T CreateInstanceLibrary<T>(string LibraryName, string classPath, object[] parameters)
        {
            return default(T);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static EventHandler Method()
        {
            return null;

        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MethodInfo Methods()
        {
            return null;

        }

        #region 加载方法
        /// <summary>
        /// 字符串反射调用外部程序集方法
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Action<T> CreateMethodInstance<T>(string path)
        {
            // The path is split on its last two "/" characters. For example, "Lib/NS.Cls/Run"
            // gives method "Run", type "NS.Cls" and library "Lib". A path with only one "/" makes
            // Substring(0, -1) throw.
            int i = path.LastIndexOf("/");
            string methodName = path.Substring(i + 1, path.Length - i - 1);
            string str = path.Substring(0, i);
            i = str.LastIndexOf("/");
            string name_space = str.Substring(i + 1, str.Length - i - 1);
            str = str.Substring(0, i);
            string libraryName = str;

            Assembly assmbly = Assembly.Load(libraryName);
            if (assmbly == null) throw (new Exception("No Assembly"));
            // CreateInstance needs a public parameterless constructor and returns null when the
            // type is not found. The one instance is reused by every call of the returned
            // delegate.
            object myClassInstance = assmbly.CreateInstance(name_space);
            if (myClassInstance == null) throw (new Exception("No myClassInstance"));
            // GetMethod throws AmbiguousMatchException if the method name is overloaded.
            MethodInfo myMethod = assmbly.GetType(name_space).GetMethod(methodName);
            if (myMethod == null) throw (new Exception("No Method"));

            // Invoke wraps any exception from the target in TargetInvocationException.
            return value =>
            {
                myMethod.Invoke(myClassInstance, new object[] { value });
            };
        }

        /// <summary>
        /// 字符串反射调用外部程序集方法
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Action<string> CreateMethodlibrary(string libraryName, string name_space, string methodName)
        {

            Assembly assmbly = Assembly.Load(libraryName);
            if (assmbly == null) throw (new Exception("No Assembly"));
            object myClassInstance = assmbly.CreateInstance(name_space);
            if (myClassInstance == null) throw (new Exception("No myClassInstance"));
            MethodInfo myMethod = assmbly.GetType(name_space).GetMethod(methodName);
            if (myMethod == null) throw (new Exception("No Method"));

            return value =>
            {
                myMethod.Invoke(myClassInstance, new object[] { value });
            };
        }

        /// <summary>
        /// 字符串反射调用主程序方法
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Action<string> CreateMethodMainProgram(string name_space, string methodName)
        {


            // Looks up the type in the entry assembly, not this library, so the name must be the
            // full name of a type there.
            object myClassInstance = Assembly.GetEntryAssembly().CreateInstance(name_space);
            if (myClassInstance == null) throw (new Exception("No myClassInstance"));
            MethodInfo myMethod = myClassInstance.GetType().GetMethod(methodName);      //调用自己的方法
            if (myMethod == null) throw (new Exception("No Method"));
            return value =>
            {
                myMethod.Invoke(myClassInstance, new object[] { value });
            };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Action<T> GetStaticMethodlibrary<T>(string libraryName, string name_space, string methodName)
        {
            Assembly assmbly = Assembly.Load(libraryName);
            if (assmbly == null) throw (new Exception("No Assembly"));
            // GetType returns null for an unknown name, which makes this line throw
            // NullReferenceException rather than "No Method".
            MethodInfo myMethod = assmbly.GetType(name_space).GetMethod(methodName);
            if (myMethod == null) throw (new Exception("No Method"));
            return value =>
            {
                myMethod.Invoke(null, new object[] { value });
            };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Action<T> GetStaticMethodMainProgram<T>(string name_space, string methodName)
        {
            // Without an assembly-qualified name, Type.GetType searches only the calling assembly
            // and the core library. An unknown name gives null and the next line throws.
            Type t = Type.GetType(name_space);
            MethodInfo myMethod = t.GetMethod(methodName);
            if (myMethod == null) throw (new Exception("No Method"));
            return value =>
            {
                myMethod.Invoke(null, new object[] { value });
            };
        }
        #endregion
    }
}
