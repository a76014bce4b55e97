/*
 * Holds one file or folder entry and has no behaviour of its own. It carries two independent sets
 * of properties: lower-case ones such as fileName, fileSize and fullpath, and capitalized ones
 * such as FileName, FileSize and FilePath. Setting one set never changes the other.
 */
using System;
using System.Collections.Concurrent;

namespace AppHelper
{
    public class FileEntity
    {
        /// <summary>
        /// 文件名
        /// </summary>
        public string fileName
        {
            get;
            set;
        }
        /// <summary>
        /// 文件扩展名
        /// </summary>
        public string fileExt
        {
            get;
            set;
        }
        /// <summary>
        /// 文件大小
        /// </summary>
        public long fileSize
        {
            get;
            set;
        }
        /// <summary>
        /// 文件图标索引
        /// </summary>
        public string picName
        {
            get;
            set;
        }

        /// <summary>
        /// 文件修改时间
        /// </summary>
        public DateTime FileModify
        {
            get;set;
        }

        /// <summary>
        /// 全名
        /// </summary>
        public string fullName { get; set; }

        /// <summary>
        /// 完整路径
        /// </summary>
        public string fullpath
        {
            get;
            set;
        }

        /// <summary>
        /// 文件或文件夹名（文件不含扩展名）
        /// </summary>
        public string FileName { get; set; }
        /// <summary>
        /// 类型说明，文件夹为 "file folder"
        /// </summary>
        public string TypeName { get; set; }
        /// <summary>
        /// 文件大小文本，文件夹为空
        /// </summary>
        public string FileSize { get; set; }
        /// <summary>
        /// Nothing in this class ties FilePath, FileSuffix or LastWriteTime to fullpath, fileExt or
        /// FileModify, so each must be assigned on its own.
        /// </summary>
        public string FilePath { get; set; }
        public string FileSuffix { get; set; }
        public DateTime LastWriteTime { get; set; }
    }
}
