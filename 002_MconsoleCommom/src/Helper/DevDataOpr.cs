/*
 * Keeps one shared DevDataOpr, built by the static constructor and reached through Inst. It also
 * holds fields for a timeout timer, a frame queue, read and disconnect flags, a save path and a
 * string-keyed map of ReadMark states.
 */
using DevOperate;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Timers;
using System.Runtime.CompilerServices;

namespace Mconsole.Commom.Helper
{
    /// <summary>
    /// 设备数据管理操作集
    /// </summary>
    public class DevDataOpr
    {
        private static DevDataOpr _inst;
        private Timer tmTimeOut;
        private DateTime lastTime;
        private Queue<DataFrame> _tempDic;
        private bool _isRead = false, _isDisConect;
        /// <summary>
        /// ConcurrentDictionary lets entries be read and written from several threads without extra
        /// locking.
        /// </summary>
        private ConcurrentDictionary<string, ReadMark> devReadMark = new ConcurrentDictionary<string, ReadMark>();
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DevDataOpr()
        {
        }

        static DevDataOpr() => _inst = new DevDataOpr();

        public static DevDataOpr Inst => _inst;

        private byte _presentNo;
        /// <summary>
        /// 文件下载、加载、保存
        /// </summary>
        private string _savePath;
        private DevFactory _fac;

        public enum ReadMark
        {
            Online,
            Read,
            LoadFact,
            SaveFact,
            LoadFile,
            Copy,
            ReadAll,
            Refresh,
            LoadChannel,
            CopyChannel
        }



    }
}
