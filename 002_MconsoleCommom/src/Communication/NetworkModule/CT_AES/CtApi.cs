using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Mconsole.Commom.Communication.NetworkModule.CT_AES
{
    /// <summary>
    /// dll动态调用类
    /// </summary>
    public static partial class CtApi
    {
        /// <summary>
        /// Held in a static field so the delegate handed to CtApiInit stays reachable while native
        /// code keeps its pointer.
        /// </summary>
        public static CtApiRecvCallback DataReceived;

        /// <summary>
        /// Search flags for <see cref="LoadLibraryEx"/>.
        /// </summary>
        /// <seealso href="http://msdn.microsoft.com/en-us/library/windows/desktop/ms684179%28v=vs.85%29.aspx">LoadLibraryEx function</seealso>
        public enum LoadLibraryFlags : uint
        {
            /// <summary>
            /// If this value is used, and the executable module is a DLL, the system does not call DllMain for process and thread initialization and termination. Also, the system
            /// does not load additional executable modules that are referenced by the specified module.
            /// </summary>
            DONT_RESOLVE_DLL_REFERENCES = 0x00000001,

            /// <summary>
            /// If this value is used, the system does not check AppLocker rules or apply Software Restriction Policies for the DLL. This action applies only to the DLL being loaded
            /// and not to its dependencies. This value is recommended for use in setup programs that must run extracted DLLs during installation.
            /// </summary>
            LOAD_IGNORE_CODE_AUTHZ_LEVEL = 0x00000010,

            /// <summary>
            /// If this value is used, the system maps the file into the calling process's virtual address space as if it were a data file. Nothing is done to execute or prepare to
            /// execute the mapped file. Therefore, you cannot call functions like GetModuleFileName, GetModuleHandle or GetProcAddress with this DLL. Using this value causes
            /// writes to read-only memory to raise an access violation. Use this flag when you want to load a DLL only to extract messages or resources from it.
            /// <para>This value can be used with <see cref="LoadLibraryFlags.LOAD_LIBRARY_AS_IMAGE_RESOURCE"/>.</para>
            /// </summary>
            LOAD_LIBRARY_AS_DATAFILE = 0x00000002,

            /// <summary>
            /// This value is a combination of <see cref="LoadLibraryFlags.LOAD_LIBRARY_AS_DATAFILE"/> and <see cref="LoadLibraryFlags.LOAD_LIBRARY_AS_IMAGE_RESOURCE"/>. This value
            /// prevents DLL_PROCESS_ATTACH and DLL_THREAD_ATTACH notifications from being sent to the loaded DLL and disables thread library calls with calls to the DllMain function
            /// of the DLL.
            /// </summary>
            LOAD_LIBRARY_AS_DATAFILE_EXCLUSIVE = 0x00000040,

            /// <summary>
            /// If this value is used, the system maps the file into the process's virtual address space as an image file. However, the loader does not load the static imports or
            /// perform the other usual initialization steps. Use this flag when you want to load a DLL only to extract messages or resources from it.
            /// <para>This value can be used with <see cref="LoadLibraryFlags.LOAD_LIBRARY_AS_DATAFILE"/>.</para>
            /// </summary>
            LOAD_LIBRARY_AS_IMAGE_RESOURCE = 0x00000020,

            /// <summary>
            /// Directories in the standard search path are not searched. This flag cannot be combined with <see cref="LoadLibraryFlags.LOAD_WITH_ALTERED_SEARCH_PATH"/>.
            /// <para>If this value is used, you must provide a fully qualified path to the DLL in the lpFileName parameter.</para>
            /// </summary>
            LOAD_LIBRARY_SEARCH_APPLICATION_DIR = 0x00000200,

            /// <summary>
            /// This value is a combination of <see cref="LoadLibraryFlags.LOAD_LIBRARY_SEARCH_APPLICATION_DIR"/>, <see cref="LoadLibraryFlags.LOAD_LIBRARY_SEARCH_SYSTEM32"/>, and
            /// <see cref="LoadLibraryFlags.LOAD_LIBRARY_SEARCH_USER_DIRS"/>.
            /// </summary>
            LOAD_LIBRARY_SEARCH_DEFAULT_DIRS = 0x00001000,

            /// <summary>
            /// If this value is used, the application's installation directory is searched. This value requires that the application use a fully qualified DLL name, and also requires
            /// that the executable loading the library be located in a different directory than the library being loaded. For example, if CON.EXE in %windir%\System32 attempts to
            /// dynamically link to NET.DLL, the system will not search %windir%\System32, as normally would happen. If this value is used, the fully qualified name would be
            /// \\?\%windir%\System32\NET.DLL. However, if CON.EXE instead links to %windir%\System32\DRIVERS\NET.DLL, then in that case the system will search %windir%\System32 and also
            /// load NET.DLL from that location. Just be sure not to put NET.DLL in %windir%\System32 or the DLL search order will be interrupted and the DLL in %windir%\System32
            /// will be loaded in this case.
            /// <para>For example, use the following code with this flag:</para>
            /// <para>
            /// <para><code>hM = LoadLibraryEx(@"\\?\C:\Windows\System32\NET.DLL",  IntPtr.Zero, LOAD_LIBRARY_SEARCH_DLL_LOAD_DIR);</code></para>
            /// </para>
            /// </summary>
            LOAD_LIBRARY_SEARCH_DLL_LOAD_DIR = 0x00000100,

            /// <summary>
            /// This value is a combination of <see cref="LoadLibraryFlags.LOAD_LIBRARY_SEARCH_APPLICATION_DIR"/>, <see cref="LoadLibraryFlags.LOAD_LIBRARY_SEARCH_SYSTEM32"/>, and
            /// <see cref="LoadLibraryFlags.LOAD_LIBRARY_SEARCH_USER_DIRS"/>. Directories in the standard search path are not searched. This flag cannot be combined with
            /// <see cref="LoadLibraryFlags.LOAD_WITH_ALTERED_SEARCH_PATH"/>.
            /// <para>If this value is used, you must provide a fully qualified path to the DLL in the lpFileName parameter.</para>
            /// </summary>
            LOAD_LIBRARY_SEARCH_SYSTEM32 = 0x00000800,

            /// <summary>
            /// Directories added using the AddDllDirectory or the SetDllDirectory function are searched. If more than one directory has been added, the order in which those directories
            /// are searched is unspecified.
            /// </summary>
            LOAD_LIBRARY_SEARCH_USER_DIRS = 0x00000400,

            /// <summary>
            /// If this value is used and lpFileName specifies an absolute path, the system uses the alternate file search strategy discussed in the Remarks section to find associated
            /// executable modules that are statically linked. If this value is used and lpFileName specifies a relative path, the behavior is undefined. This value cannot be combined
            /// with <see cref="LoadLibraryFlags.LOAD_LIBRARY_SEARCH_SYSTEM32"/>, <see cref="LoadLibraryFlags.LOAD_LIBRARY_SEARCH_APPLICATION_DIR"/>, or
            /// <see cref="LoadLibraryFlags.LOAD_LIBRARY_SEARCH_USER_DIRS"/>.
            /// </summary>
            LOAD_WITH_ALTERED_SEARCH_PATH = 0x00000008,
        }

        [DllImport("kernel32", SetLastError = true)]
        private static extern IntPtr LoadLibraryA([MarshalAs(UnmanagedType.LPStr)]string fileName);

        /// <summary>
        /// Used by the static constructor to preload the copy of libctAesApi.dll that matches the
        /// process bitness.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern IntPtr LoadLibraryEx(string lpFileName, IntPtr hReservedNull, LoadLibraryFlags dwFlags);

        /// <summary>
        /// The callback and the local adapter address are fixed at init. Callers treat a return of
        /// 1 as success.
        /// </summary>
        [DllImport("libctAesApi.dll", EntryPoint = "ctApiInit", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CtApiInit(CtApiRecvCallback DataReceived, uint localIpAddr);

        [DllImport("libctAesApi.dll", EntryPoint = "ctApiDeinit")]
        public static extern int CtApiDeinit();

        [DllImport("libctAesApi.dll", EntryPoint = "ctApiDiscover")]
        public static extern int CtApiDiscover();

        [DllImport("libctAesApi.dll", EntryPoint = "ctApiMdlNameSet", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int CtApiMdlNameSet(uint ipAddr, byte[] mdlID, string mdlName, uint mdlNameLen);

        /// <summary>
        /// networkConfig is passed by reference as a pointer, unlike the descriptor structs below,
        /// which go by value.
        /// </summary>
        [DllImport("libctAesApi.dll", EntryPoint = "ctApiNetCfgSet", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int CtApiNetCfgSet(uint ipAddr, byte[] mdlID, ref NIC_CONFIG networkConfig);
        /// <summary>
        /// 创建一个单播/多波流
        /// </summary>
        /// <param name="ipAddr">模块IP地址</param>
        /// <param name="mdlID">模块ID</param>
        /// <param name="multicastCreateDesc">多播或单播流的描述信息</param>
        /// <returns>若函数执行成功则返回1，否则返回0</returns>
        [DllImport("libctAesApi.dll", EntryPoint = "ctApiAuTxMStreamCr8", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int CtApiAuTxMStreamCr8(uint ipAddr, byte[] mdlID, AU_MS_CR8_DESC multicastCreateDesc);

        [DllImport("libctAesApi.dll", EntryPoint = "ctApiAuTxMStreamDel", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int CtApiAuTxMStreamDel(uint ipAddr, byte[] mdlID, AU_MS_DESC multicastDesc);

        [DllImport("libctAesApi.dll", EntryPoint = "ctApiAuTxMStreamQry", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int CtApiAuTxMStreamQry(uint ipAddr, byte[] mdlID);

        /// <summary>
        /// Two overloads bind the same native entry point. The descriptor struct marshaled depends
        /// on the overload chosen.
        /// </summary>
        [DllImport("libctAesApi.dll", EntryPoint = "ctApiSubscribe", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ctApiSubscribe(uint ipAddr, byte[] mdlID, SUBS_TYPE subType, AU_SUBS_MS_DESC stream);

        [DllImport("libctAesApi.dll", EntryPoint = "ctApiSubscribe", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ctApiSubscribe(uint ipAddr, byte[] mdlID, SUBS_TYPE subType, AU_SUBS_MDL_DESC stream);

        /// <summary>
        /// Unsubscribing addresses a single channel number rather than a descriptor.
        /// </summary>
        [DllImport("libctAesApi.dll", EntryPoint = "ctApiUnSubscribe", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ctApiUnSubscribe(uint ipAddr, byte[] mdlID, ushort channelNumber);

        [DllImport("libctAesApi.dll", EntryPoint = "ctApiSubInfoAndStsQry", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ctApiSubInfoAndStsQry(uint ipAddr, byte[] mdlID);

        /// <summary>
        /// Set and query calls share the (ipAddr, mdlID) addressing. The set calls add a one-byte
        /// flag and a 32-bit value.
        /// </summary>
        [DllImport("libctAesApi.dll", EntryPoint = "ctApiAuParamSet", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int CtApiAuParamSet(uint ipAddr, byte[] mdlID, byte flag, uint data);

        [DllImport("libctAesApi.dll", EntryPoint = "ctApiAuParamQry", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int CtApiAuParamQry(uint ipAddr, byte[] mdlID);

        [DllImport("libctAesApi.dll", EntryPoint = "ctApiPTPSet", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int CtApiPTPSet(uint ipAddr, byte[] mdlID, byte flag, uint data);

        [DllImport("libctAesApi.dll", EntryPoint = "ctApiPTPQry", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int CtApiPTPQry(uint ipAddr, byte[] mdlID);

        /// <summary>
        /// NetCfgSet sends this after every network change.
        /// </summary>
        [DllImport("libctAesApi.dll", EntryPoint = "ctApiMdlReboot", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int CtApiMdlReboot(uint ipAddr, byte[] mdlID);
        /// <summary>
        /// 获取动态库版本
        /// </summary>
        /// <param name="versionBuf">获取版本号的BUFF</param>
        /// <returns>若函数执行成功则返回大于等于1的值，否则返回小于等于0的值</returns>
        [DllImport("libctAesApi.dll", EntryPoint = "ctApiLibVersionGet", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int CtApiLibVersionGet(byte[] versionBuf);

        /// <summary>
        /// The static constructor runs before the first use of any CtApi member, so the dll is
        /// loaded from the x64 or x86 subfolder before any import resolves. Windows then reuses the
        /// loaded module for the "libctAesApi.dll" imports instead of searching for it.
        /// </summary>
        static CtApi()
        {
            //AES70x64DLL文件放在x64文件夹，AES70 x86 DLL文件放在x86文件夹

            var path = Path.Combine(
                Environment.Is64BitProcess ? "x64" : "x86",
                "libctAesApi.dll"
            );
            var path1 = Path.Combine(
                Environment.Is64BitProcess ? "x64" : "x86",
                "libctAesApi.dll"
            );

            // An absolute path with LOAD_WITH_ALTERED_SEARCH_PATH makes the dll's own folder the
            // first place its dependencies are looked up.
            IntPtr moduleHandle = LoadLibraryEx(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path), IntPtr.Zero, LoadLibraryFlags.LOAD_WITH_ALTERED_SEARCH_PATH);
            // A failed load is not raised. The later imports then fall back to the normal search
            // and throw DllNotFoundException if nothing is found.
            if (moduleHandle == IntPtr.Zero)
            {
                var hr = Marshal.GetLastWin32Error();
            }

            moduleHandle = LoadLibraryEx(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path1), IntPtr.Zero, LoadLibraryFlags.LOAD_WITH_ALTERED_SEARCH_PATH);
            if (moduleHandle == IntPtr.Zero)
            {
                var hr = Marshal.GetLastWin32Error();
            }
        }
    }
}
