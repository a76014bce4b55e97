/*
 * Plain data holders used when reading backups. BackupDataAnalysis bundles a JSON string, a FIFO
 * queue of DataFrame, a DevRelatedInfo and a DevMess. BackupItemBase pairs a channel type and
 * channel string with a generic parameter, and BackupIndex adds an integer index to it.
 * BackupPreset ties an index and name to a DevArchive, and BackupDataStruct holds the deserialized
 * list of BackupDataType. None of these classes has logic: each field sits behind a get/set
 * property.
 */
using AppHelper.Attributes;
using DevOperate.Interfaces;

using System;
using System.Diagnostics;
using System.Collections.Generic;

namespace DevOperate
{
    /// <summary>
    /// 备份文件解析类  
    /// </summary>
    public class BackupDataAnalysis
    {
        /// <summary>
        /// Backing fields are hidden from the debugger so that only the properties show when an
        /// instance is inspected.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _json;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Queue<DataFrame> _dataQueue;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DevRelatedInfo _relInfo;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DevMess _mess;

        /// <summary>
        /// 依次为设备序列号的json文件、设备通道数据queue、连接的串口其值、modbus相关信息  
        /// </summary>
        public string Json { get => _json; set => _json = value; }

        /// <summary>
        /// The setter swaps the whole queue reference, so code still holding the old queue keeps
        /// reading the old frames.
        /// </summary>
        public Queue<DataFrame> DataQueue { get => _dataQueue; set => _dataQueue = value; }
        public DevRelatedInfo RelInfo { get => _relInfo; set => _relInfo = value; }
        public DevMess Mess { get => _mess; set => _mess = value; }
    }

    /// <summary>
    /// Unlike its base, T is limited to reference types with a public parameterless constructor.
    /// </summary>
    public class BackupIndex<T> : BackupItemBase<T> where T : class, new()
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _index;

        public int Index { get => _index; set => _index = value; }
    }

    public class BackupPreset
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _index;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _name;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DevArchive _preset;

        public int Index { get => _index; set => _index = value; }
        public string Name { get => _name; set => _name = value; }
        public DevArchive Preset { get => _preset; set => _preset = value; }
    }

    public class BackupItemBase<T> : IAudio<T>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Enum_Channel_Type _type;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private T _parameter;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _channel;

        public Enum_Channel_Type Type { get => _type; set => _type = value; }
        public T Parameter { get => _parameter; set => _parameter = value; }
        public string Channel { get => _channel; set => _channel = value; }
    }
    /// <summary>
    /// 数据结构定义类
    /// 由Json读入bin文件的格式定义
    /// </summary>
    public class BackupDataStruct
    {
        /// <summary>
        /// No initializer, so the list stays null until it is assigned.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<BackupDataType> _dataStruct;

        /// <summary>
        /// 反序列化的数据结构定义  
        /// </summary>
        public List<BackupDataType> DataStruct { get => _dataStruct; set => _dataStruct = value; }
    }
}
