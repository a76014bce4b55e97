/*
 * File system helpers for sizes on disk, existence checks, creating, clearing, deleting, copying
 * and moving files and folders, listing contents, and reading or writing whole files, optionally
 * as JSON and DES-encrypted through Encryption. Disk-space figures come from the Win32
 * GetDiskFreeSpace call. Its sectors-per-cluster and bytes-per-sector values give the cluster size
 * that logical lengths are rounded up to. Most readers turn a missing path or an exception into 0,
 * "", null or default(T), while several listing and clearing methods let exceptions through. The
 * generic FileWrite and FileRead are instance methods; the rest are static.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace AppHelper
{
    /// <summary>
    /// 文件操作
    /// </summary>
    public class FileHelper
    {
        #region GetSize
        /// <summary>
        /// Fills the four counts through ref ints for the drive whose root is given. Callers ignore
        /// the bool result, so on failure the counts keep the zeros they were set to.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetDiskFreeSpace", CharSet = CharSet.Auto)]
        private static extern bool GetDiskFreeSpace(
            [MarshalAs(UnmanagedType.LPTStr)] string rootPathName,
            ref int sectorsPerCluster, ref int bytesPerSector,
            ref int numberOfFreeClusters,
            ref int totalNumbeOfClusters);
        /// <summary>
        /// 获取指定目录所占字节大小
        /// </summary>
        /// <param name="dirPath">指定目录</param>
        public static long GetDirectoryLength(string dirPath)
        {
            // A missing directory counts as 0. The method sums logical file lengths at this level,
            // then recurses into each subdirectory, so the result is the byte length of all files
            // beneath, not the space used on disk.
            if (!Directory.Exists(dirPath))
                return 0;
            long len = 0;
            DirectoryInfo di = new DirectoryInfo(dirPath);
            foreach (FileInfo fi in di.GetFiles())
            {
                len += fi.Length;
            }
            DirectoryInfo[] dis = di.GetDirectories();
            if (dis.Length > 0)
            {
                for (int i = 0; i < dis.Length; i++)
                {
                    len += GetDirectoryLength(dis[i].FullName);
                }
            }
            return len;
        }


        /// <summary>
        /// 获取指定文件所占字节大小
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static long GetFileLength(string filePath)
        {
            // A missing file counts as 0.
            if (!File.Exists(filePath))
                return 0;
            long len = 0;
            FileInfo fi = new FileInfo(filePath);
            len += fi.Length;
            return len;
        }

        /// <summary>
        /// 获取指定文件所占字节大小(文件夹，文件)
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static long GetDirectOrFileSize(string filePath)
        {
            // Anything that is not an existing directory is treated as a file, so a path that is
            // neither returns 0.
            if (!Directory.Exists(filePath))
                return GetFileLength(filePath);
            else
                return GetDirectoryLength(filePath);
        }
        /// <summary>
        /// 获取指定文件夹所占字节占据磁盘大小
        /// </summary>
        /// <param name="dirPath">指定目录</param>
        public static long GetDirectorySpace(string dirPath)
        {
            int sectorsPerCluster = 0;
            int bytesPerSector = 0;
            int numberOfFreeClusters = 0;
            int totalNumberOfClusters = 0;
            // For an existing directory, the drive root of its full path is queried; otherwise the
            // raw path is passed as it is.
            GetDiskFreeSpace(Directory.Exists(dirPath) ? Path.GetPathRoot(Path.GetFullPath(dirPath)) : dirPath, ref sectorsPerCluster, ref bytesPerSector, ref numberOfFreeClusters, ref totalNumberOfClusters);
            // 计算示例:盘符类型:NTFS 盘符总大小:40173M 盘符簇大小:4096kb 簇总数:10299360 剩余簇数:8854596
            long clusterSize = (long)sectorsPerCluster * bytesPerSector;

            long dirLen = GetDirectoryLength(dirPath);
            // If the cluster size could not be read, or the folder is empty or missing, the
            // logical length is returned unchanged.
            if (clusterSize <= 0 || dirLen == 0) return dirLen;
            long n = 0;
            foreach (FileInfo fi in new DirectoryInfo(dirPath).GetFiles("*", SearchOption.AllDirectories))
            {
                // Each file rounds up to whole clusters. With 512-byte sectors and 8 sectors per
                // cluster, the cluster is 4096 bytes, so a 5000-byte file counts 1 + 1 = 2
                // clusters, or 8192 bytes; an empty file counts none.
                n += fi.Length / clusterSize;
                if (fi.Length % clusterSize != 0) n++;
            }
            return n * clusterSize;
        }

        /// <summary>
        /// 获取指定文件占用磁盘大小
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static long FileSpace(string filePath)
        {
            int sectorsPerCluster = 0;
            int bytesPerSector = 0;
            int numberOfFreeClusters = 0;
            int totalNumberOfClusters = 0;
            // Same root lookup as GetDirectorySpace, but decided by whether the file exists.
            GetDiskFreeSpace(File.Exists(filePath) ? Path.GetPathRoot(Path.GetFullPath(filePath)) : filePath, ref sectorsPerCluster, ref bytesPerSector, ref numberOfFreeClusters, ref totalNumberOfClusters);
            // 计算示例:盘符类型:NTFS 盘符总大小:40173M 盘符簇大小:4096kb 簇总数:10299360 剩余簇数:8854596
            long clusterSize = (long)sectorsPerCluster * bytesPerSector;

            long dirLen = GetFileLength(filePath);
            if (clusterSize <= 0) return dirLen;
            // Same ceiling rounding for one file; a missing or empty file gives 0.
            long n = dirLen / clusterSize;
            if (dirLen % clusterSize != 0) n++;
            return n * clusterSize;
        }
        /// <summary>
        /// 获取驱动器信息
        /// </summary>
        /// <param name="rootPathName"></param>
        /// <returns></returns>
        public static FileHelper.DiskInfo GetDiskInfo(string rootPathName)
        {
            FileHelper.DiskInfo diskInfo = new FileHelper.DiskInfo();
            diskInfo.RootPathName = rootPathName;
            diskInfo.SectorsPerCluster = 0;
            diskInfo.BytesPerSector = 0;
            diskInfo.NumberOfFreeClusters = 0;
            diskInfo.TotalNumberOfClusters = 0;
            // The struct's fields are passed by ref so the call fills them directly. The struct is
            // then returned by value, still holding zeros if the call failed.
            FileHelper.GetDiskFreeSpace(rootPathName, ref diskInfo.SectorsPerCluster, ref diskInfo.BytesPerSector, ref diskInfo.NumberOfFreeClusters, ref diskInfo.TotalNumberOfClusters);
            return diskInfo;
        }


        /// <summary>
        /// 取文件的实际大小、在磁盘上的大小
        /// </summary>
        public static long GetClusterSize(FileInfo @file)
        {
            int sectorsPerCluster = 0, bytesPerSector = 0, unused = 0, totalClusters = 0;
            // The drive root is taken from the file's directory.
            GetDiskFreeSpace(file.Directory.Root.Name, ref sectorsPerCluster, ref bytesPerSector, ref unused, ref totalClusters);
            int bytesPerCluster = sectorsPerCluster * bytesPerSector;
            long length = @file.Length;
            if (length == 0) //长度为0时，仍会占用一个分区
            {
                // An empty file is charged one cluster, unless the drive reports no clusters, in
                // which case it is charged 0.
                return System.Math.Min(bytesPerCluster, (long)totalClusters * bytesPerCluster);
            }
            // Ceiling division: 5000 bytes with 4096-byte clusters gives (5000 + 4095) / 4096 = 2
            // clusters, or 8192 bytes.
            return ((length + bytesPerCluster - 1) / bytesPerCluster) * bytesPerCluster;
        }

        /// <summary>
        /// 取文件的实际大小、在磁盘上的大小
        /// </summary>
        /// <remarks>
        /// 注意：本方法未包含子目录的逻辑，当子目录并非在同一磁盘分区时，可能会计算出错误的结果
        /// </remarks>
        public static long GetClusterSize(DirectoryInfo dir)
        {
            // Only files directly inside dir are counted, each through GetClusterSize(FileInfo).
            FileInfo[] files = dir.GetFiles("*", SearchOption.TopDirectoryOnly);
            long size = 0;
            foreach (FileInfo file in files)
            {
                size += GetClusterSize(file);
            }
            return size;
        }

        #endregion

        #region 判断文件夹或文件是否存在
        /// <summary>
        /// 判断文件夹是否存在
        /// </summary>
        public static bool IsExistDirectory(string directoryPath)
        {
            return System.IO.Directory.Exists(directoryPath);
        }
        /// <summary>
        /// 判断文件是否存在
        /// </summary>
        public static bool IsExistFile(string filePath)
        {
            return System.IO.File.Exists(filePath);
        }
        /// <summary>
        /// 判断文件夹是否为空文件夹
        /// </summary>
        public static bool IsEmptyDirectory(string directoryPath)
        {
            //判断是否存在文件
            string[] fileNames = System.IO.Directory.GetFileSystemEntries(directoryPath);
            // GetFileSystemEntries returns files and subfolders together, so any entry means the
            // folder is not empty. A missing folder throws.
            if (fileNames.Length > 0)
            {
                return false;
            }
            else
            {
                //判断是否存在文件夹
                string[] directoryNames = System.IO.Directory.GetDirectories(directoryPath);
                if (directoryNames.Length > 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        /// <summary>
        /// 判断指定文件夹下是否存在指定的文件
        /// </summary>
        public static bool IsContainsFile(string directoryPath, string searchPattern)
        {
            // Searches the top level only, with wildcard patterns such as *.txt. A missing folder
            // throws.
            return System.IO.Directory.GetFiles(directoryPath, searchPattern).Length > 0;
        }
        /// <summary>
        /// 判断指定文件夹下是否存在指定的文件
        /// </summary>
        public static bool IsContainsFile(string directoryPath, string searchPattern, bool isSearchChild)
        {
            if (isSearchChild)
            {
                return System.IO.Directory.GetFiles(directoryPath, searchPattern, System.IO.SearchOption.AllDirectories).Length > 0;
            }
            else
            {
                return System.IO.Directory.GetFiles(directoryPath, searchPattern, System.IO.SearchOption.TopDirectoryOnly).Length > 0;
            }
        }
        #endregion

        #region 建立文件夹或文件
        /// <summary>
        /// 创建文件夹，如果文件夹已存在，则不创建
        /// </summary>
        public static void CreateDirectory(string directoryPath)
        {
            if (!System.IO.Directory.Exists(directoryPath))
            {
                // Also creates any missing parent folders.
                System.IO.Directory.CreateDirectory(directoryPath);
            }
        }
        /// <summary>
        /// 创建一个文件，如果文件已存在，则创建，如果文件夹不存在，则创建文件夹
        /// </summary>
        public static void CreateFile(string filePath)
        {
            string directoryPath = System.IO.Path.GetDirectoryName(filePath);
            // A bare file name has no directory part, so nothing is created for it.
            if (string.IsNullOrEmpty(directoryPath) == false)
            {
                CreateDirectory(directoryPath);
                // An existing file is left untouched. The stream from File.Create is closed at
                // once so the file is not held open.
                if (File.Exists(filePath) == false)
                    System.IO.File.Create(filePath).Close();
            }
        }

        /// <summary>
        /// 创建一个文件，如果文件已存在，则创建，如果文件夹不存在，则创建文件夹
        /// </summary>
        public static void CreateFile(string filePath, byte[] buffer)
        {
            // Unlike the overload above, this one never creates folders: a missing parent folder
            // makes it return without writing.
            if (string.IsNullOrEmpty(filePath) || !IsExistDirectory(System.IO.Path.GetDirectoryName(filePath)))
                return;
            FileStream fs = null;
            BinaryWriter w = null;

            try
            {
                // FileMode.Create replaces any existing content. Write errors are swallowed, so
                // the caller gets no signal.
                fs = new FileStream(filePath, FileMode.Create);
                w = new BinaryWriter(fs);
                w.Write(buffer);
            }
            catch (Exception ex)
            {
                try
                {
                    if (w != null)
                        w.Close();
                    if (fs != null)
                        fs.Close();
                }
                catch { }
            }
            finally
            {
                try
                {
                    if (w != null)
                        w.Close();
                    if (fs != null)
                        fs.Close();
                }
                catch { }
            }
        }
        #endregion

        #region 文件(夹)删除方法
        /// <summary>
        /// 清空文件夹下所有后代文件
        /// </summary>
        public static void ClearDirectory(string directoryPath)
        {
            // Files are deleted, and each subfolder is first emptied recursively, because the
            // non-recursive Directory.Delete only removes empty folders. The folder passed in is
            // kept.
            string[] fileNames = System.IO.Directory.GetFileSystemEntries(directoryPath);
            foreach (string fileName in fileNames)
            {
                // Entries that are not files are taken to be folders.
                if (IsExistFile(fileName))
                {
                    System.IO.File.Delete(fileName);
                }
                else
                {
                    ClearDirectory(fileName);
                    Directory.Delete(fileName);
                }
            }
        }
        /// <summary>
        /// 清空指定路径的文件
        /// </summary>
        public static void ClearFile(string filePath)
        {
            // Null or missing paths are ignored; DeleteFile below behaves the same way.
            if (filePath != null && File.Exists(filePath))
            {
                System.IO.File.Delete(filePath);
            }
        }
        /// <summary>
        /// 删除文件夹的文件
        /// </summary>
        public static void DeleteFile(string filePath)
        {
            if (filePath != null && File.Exists(filePath))
            {
                System.IO.File.Delete(filePath);
            }
        }
        /// <summary>
        /// 删除文件夹
        /// </summary>
        public static void DeleteDirectory(string directoryPath)
        {
            if (System.IO.Directory.Exists(directoryPath))
            {
                // The delete is non-recursive, so a folder that still has contents throws
                // IOException.
                System.IO.Directory.Delete(directoryPath);
            }
        }
        /// <summary>
        /// 删除文件夹
        /// </summary>
        public static void DeleteFolder(string path)
        {

            try
            {
                // Any failure, including a non-empty folder, is swallowed, and the folder stays.
                DeleteDirectory(path);
            }
            catch { }
         
        }
        /// <summary>
        /// 格式化文件长度单位
        /// </summary>
        public static string ConvertByteToMB(int byteLength)
        {
            double fileLength = 0d;
            double oneB = 1024d;
            double oneKB = 1024d * 1024;
            double oneMB = 1024d * 1024 * 1024;
            // oneKB is 1024 squared and oneMB is 1024 cubed. Lengths under 1,048,576 are shown in
            // KB (1536 gives 1.5KB), and lengths under 1,073,741,824 in MB (5,242,880 gives 5MB).
            // Anything larger returns the error text.
            if (byteLength < oneKB)
            {
                // The division promotes the int to double, so fractions survive before rounding to
                // two places.
                fileLength = byteLength / oneB;
                fileLength = Math.Round(fileLength, 2);
                return fileLength + "KB";
            }
            else if (byteLength < oneMB)
            {

                fileLength = byteLength / oneKB;
                fileLength = Math.Round(fileLength, 2);
                return fileLength + "MB";

            }
            //小于1G
            else if (byteLength < 0x40000000)
            {
                fileLength = byteLength / oneMB;
                fileLength = Math.Round(fileLength, 2);
                return fileLength + "GB";
            }
            return "错误";
        }

        /// <summary>
        /// 规范文件名中的非法字符
        /// </summary>
        /// <remarks>
        /// Windows系统下，文件名中不能含有下列字符：" * \ / < > ? |
        /// </remarks>
        public static string ReplaceBadCharOfFileName(string fileName)
        {
            // Each of \ / : * ? < > " | is replaced, so "a:b?.txt" becomes "a_b_.txt".
            System.Text.RegularExpressions.Regex regFileName = new System.Text.RegularExpressions.Regex(@"[\\/:*?<>""|]");
            return regFileName.Replace(fileName, "_");
        }

        /// <summary>
        /// 获取一个文件夹下的所有文件夹和文件
        /// </summary>
        /// <exception cref="DirectoryNotFoundException">未搜到指定的目录</exception>
        /// <param name="strCurrentDir">要搜索文件和文件夹的目录路径</param>
        /// <returns>包含有所有子文件(夹)的一个表</returns>
        public static List<FileEntity> FileView(string strCurrentDir)
        {
            // A missing folder throws instead of returning an empty list.
            if (!Directory.Exists(strCurrentDir))
            {
                throw new DirectoryNotFoundException("未搜到指定的目录");
            }

            List<FileEntity> Data = new List<FileEntity>();

            DirectoryInfo thisDir = new DirectoryInfo(strCurrentDir);

            FileEntity view;
            // Files are listed first, then folders. FileSize holds the byte count as text.
            foreach (FileInfo file in thisDir.GetFiles())
            {
                view = new FileEntity();
                view.FileName = Path.GetFileNameWithoutExtension(file.FullName);
                view.TypeName = "";
                view.FileSize = file.Length.ToString();
                view.FilePath = file.FullName;
                view.FileSuffix = Path.GetExtension(file.FullName);
                view.LastWriteTime = file.LastWriteTime;
                Data.Add(view);
            }
            foreach (DirectoryInfo dir in thisDir.GetDirectories())
            {
                view = new FileEntity();
                view.FileName = dir.Name;
                // Folders are marked by TypeName "file folder" and an empty FileSize, and
                // FileSuffix is not assigned for them.
                view.TypeName = "file folder";
                view.FileSize = "";
                view.FilePath = dir.FullName;
                view.LastWriteTime = dir.LastWriteTime;
                Data.Add(view);
            }

            return Data;
        }

        #endregion

        #region 写入读取文件的方法 泛型写入[差 缺点慢]
        /// <summary>
        /// 数据以泛型写入文档中
        /// </summary>
        /// <typeparam name="T">泛型</typeparam>
        /// <param name="data">要保存的数据</param>
        /// <param name="path">文件保存路径</param>
        public bool FileWrite<T>(T data, string path)
        {
            try
            {
                // The data is serialized to JSON text, and FileMode.Create truncates an existing
                // file. Any failure is logged and reported as false.
                var json = Encryption.Serialize(data);
                FileStream fs = new FileStream(path, FileMode.Create);
                StreamWriter sw = new StreamWriter(fs);
                sw.Write(json);
                sw.Flush();
                sw.Close();
                fs.Close();
                return true;
            }
            catch(Exception ex)
            {
                Console.WriteLine("FileWrite: {0}", ex.Message);
                return false;
            }
        }
        /// <summary>
        /// 数据以泛型写入文档中
        /// </summary>
        /// <typeparam name="T">泛型</typeparam>
        /// <param name="data">要保存的数据</param>
        /// <param name="path">文件保存路径</param>
        /// <param name="key">密钥</param>
        public bool FileWrite<T>(T data, string path, string key)
        {
            try
            {
                var json = Encryption.Serialize(data);
                FileStream fs = new FileStream(path, FileMode.Create);
                StreamWriter sw = new StreamWriter(fs);
                // The JSON is DES-encrypted with key, so FileRead<T>(path, key) must use the same
                // key to read it back.
                sw.Write(Encryption.Encrypt(json, key));
                sw.Flush();
                sw.Close();
                fs.Close();
                return true;
            }
            catch
            {
                return false;
            }

        }
        /// <summary>
        /// 数据以泛型写入文档中
        /// </summary>
        /// <param name="json">数据json</param>
        /// <param name="path">文件保存路径</param>
        /// <param name="key">密钥</param>
        public static bool FileWrite(string json, string path, string key)
        {
            try
            {
                // Writes the given text after encrypting it with key; any failure returns false.
                FileStream fs = new FileStream(path, FileMode.Create);
                StreamWriter sw = new StreamWriter(fs);
                sw.Write(Encryption.Encrypt(json, key));
                sw.Flush();
                sw.Close();
                fs.Close();
                return true;
            }
            catch
            {
                return false;
            }

        }
        /// <summary>
        /// 数据以泛型写入文档中
        /// </summary>
        /// <param name="json">数据json</param>
        /// <param name="path">文件保存路径</param>
        public static bool FileWrite(string json, string path)
        {
            try
            {
                // Writes the text unchanged, replacing any existing content.
                FileStream fs = new FileStream(path, FileMode.Create);
                StreamWriter sw = new StreamWriter(fs);
                sw.Write(json);
                sw.Flush();
                sw.Close();
                fs.Close();
                return true;
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// 读取文档到泛型
        /// </summary>
        /// <typeparam name="T">自己创建的结构体数据</typeparam>
        /// <param name="path">文件保存路径</param>
        public T FileRead<T>(string path)
        {
            try
            {
                // A missing file yields default(T). The content is expected to be the JSON written
                // by FileWrite<T>(data, path).
                if (!File.Exists(path))
                {
                    return default(T);
                }
                FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
                StreamReader sr = new StreamReader(fs);
                var json = sr.ReadToEnd();
                sr.Close();
                fs.Close();
                // Deserialize already turns invalid JSON into default(T).
                var data = Encryption.Deserialize<T>(json);
                return data;
            }
            catch
            {
                return default(T);
            }

        }

        /// <summary>
        /// 读取文档到泛型
        /// </summary>
        /// <typeparam name="T">自己创建的结构体数据</typeparam>
        /// <param name="path">文件保存路径</param>
        /// <param name="key">密钥</param>
        public T FileRead<T>(string path, string key)
        {
            try
            {
                if (!File.Exists(path))
                {
                    return default(T);
                }
                FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
                StreamReader sr = new StreamReader(fs);
                var json = sr.ReadToEnd();
                sr.Close();
                fs.Close();
                // If the key is wrong, Decrypt returns "", and that empty text is what gets
                // deserialized.
                var data = Encryption.Deserialize<T>(Encryption.Decrypt(json, key));
                return data;
            }
            catch
            {
                return default(T);
            }

        }
        /// <summary>
        /// 读取文档并解密为字符串
        /// </summary>
        /// <param name="path">文件保存路径</param>
        /// <param name="key">密钥</param>
        public static string FileRead(string path, string key)
        {
            try
            {
                if (!File.Exists(path))
                {
                    return "";
                }
                FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
                StreamReader sr = new StreamReader(fs);
                var json = sr.ReadToEnd();
                sr.Close();
                fs.Close();
                // Returns "" for a missing file, a read error or a failed decryption alike.
                var data = Encryption.Decrypt(json, key);
                return data;
            }
            catch
            {
                return "";
            }

        }
        /// <summary>
        /// 读取文档并按指定编码解密为字符串
        /// </summary>
        /// <param name="path">文件保存路径</param>
        /// <param name="key">密钥</param>
        public static string FileRead(string path, string key, Encoding encoding)
        {
            try
            {
                if (!File.Exists(path))
                {
                    return "";
                }
                FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
                StreamReader sr = new StreamReader(fs);
                var json = sr.ReadToEnd();
                sr.Close();
                fs.Close();
                // The file text is read with the StreamReader's default encoding; encoding applies
                // only to the decrypted bytes.
                var data = Encryption.Decrypt(json, encoding,key);
                return data;
            }
            catch
            {
                return "";
            }

        }
        #endregion
        #region 文件写入与添加文本

        /// <summary>
        /// 写入文件
        /// </summary>
        public static void WriteText(string filePath, string content)
        {
            // Missing folders are created first. A path without a directory part is written
            // relative to the current directory.
            string directoryPath = System.IO.Path.GetDirectoryName(filePath);
            if (string.IsNullOrEmpty(directoryPath) == false)
            {
                CreateDirectory(directoryPath);
                System.IO.File.WriteAllText(filePath, content);
            }
            else if (string.IsNullOrEmpty(filePath) == false)
            {
                System.IO.File.WriteAllText(filePath, content);
            }
        }
        /// <summary>
        /// 向文件添加文字
        /// </summary>
        public static void AppendText(string filePath, string content)
        {
            string directoryPath = System.IO.Path.GetDirectoryName(filePath);
            // Unlike WriteText, a bare file name is ignored here and nothing is written.
            if (string.IsNullOrEmpty(directoryPath) == false)
            {
                CreateDirectory(directoryPath);
                if (File.Exists(filePath) == false)
                    System.IO.File.Create(filePath).Close();
                System.IO.File.AppendAllText(filePath, content);
            }
        }
        #endregion
        #region 文件拷贝、移动、重命名
        /// <summary>
        /// 拷贝文件
        /// </summary>
        public static void Copy(string sourceFilePath, string destFilePath)
        {
            string directoryPath = System.IO.Path.GetDirectoryName(destFilePath);
            if (string.IsNullOrEmpty(directoryPath) == false)
            {
                CreateDirectory(directoryPath);
                // The destination folder is created if needed, and an existing destination file is
                // overwritten.
                System.IO.File.Copy(sourceFilePath, destFilePath, true);
            }
        }
        /// <summary>
        /// 移动文件
        /// </summary>
        public static void Move(string sourceFilePath, string descDirectoryPath)
        {
            //判断目的地的文件夹是否存在，如果不存在，则创建文件夹
            if (System.IO.Directory.Exists(descDirectoryPath) == false)
            {
                System.IO.Directory.CreateDirectory(descDirectoryPath);
            }
            //获取源文件的名称
            string fileName = System.IO.Path.GetFileName(sourceFilePath);
            // The target path is joined with a backslash. If that file already exists, the method
            // returns silently and the source stays where it is.
            string destFilePath = descDirectoryPath + @"\" + fileName;
            if (System.IO.File.Exists(destFilePath) == true)
            {
                return;
            }
            System.IO.File.Move(sourceFilePath, destFilePath);
        }
        #endregion

        #region 获取文件信息的方法

        /// <summary>
        /// 获取文件名
        /// </summary>
        public static string GetFileName(string filePath)
        {
            return System.IO.Path.GetFileName(filePath);
        }

        /// <summary>
        /// 获取文件名，不带具体路径,不带文件扩展名（后缀）
        /// </summary>
        public static string GetFileNameNoExtension(string filePath)
        {
            return System.IO.Path.GetFileNameWithoutExtension(filePath);
        }
        /// <summary>
        /// 获取文件的扩展名,如“.jpg”
        /// </summary>
        public static string GetExtension(string filePath)
        {
            return System.IO.Path.GetExtension(filePath);
        }

        #endregion

        #region 文件读取


        /// <summary>
        /// 将文件转成byte[]数组
        /// </summary>
        public static byte[] FileToBytes(string filePath)
        {
            //判断文件是否存在
            if (System.IO.File.Exists(filePath) == false)
            {
                // A missing file returns null rather than an empty array; so does any read failure
                // below.
                return null;
            }
            System.IO.FileStream fs = null;
            System.IO.Stream stream = null;
            try
            {
                // This first stream only supplies the length. The bytes are read through a second
                // stream, and the finally block closes both.
                fs = new System.IO.FileStream(filePath, FileMode.Open, FileAccess.Read);
                //获取文件大小
                long size = fs.Length;
                byte[] array = new byte[size];

                //将文件读到byte[]数组中
                stream = File.OpenRead(filePath);
                stream.Read(array, 0, array.Length);
                return array;
            }
            catch
            {
                return null;
            }
            finally
            {
                //关闭文件流
                if (fs != null)
                {
                    fs.Close();
                }

                //关闭流
                if (stream != null)
                {
                    stream.Close();
                }

            }
        }

        /// <summary>
        /// 将文件转成string,要求字符串类型
        /// </summary>
        public static string FileToString(string filePath, System.Text.Encoding encoding)
        {
            //判断文件是否存在
            if (System.IO.File.Exists(filePath) == false)
            {
                return null;
            }
            System.IO.FileStream fs = null;
            System.IO.StreamReader sr = null;
            try
            {
                // FileShare.ReadWrite allows reading a file that another process still has open
                // for writing.
                fs = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
                sr = new System.IO.StreamReader(fs, encoding);
                return sr.ReadToEnd();
            }
            catch
            {
                return null;
            }
            finally
            {
                //关闭流
                if (fs != null)
                {
                    fs.Close();
                }
                if (sr != null)
                {
                    sr.Close();
                }
            }
        }

        /// <summary>
        /// 读取文件多少行
        /// </summary>
        public static int GetLineCount(string filePath)
        {
            //判断文件是否存在
            if (System.IO.File.Exists(filePath) == false)
            {
                return 0;
            }
            System.IO.FileStream fs = null;
            System.IO.StreamReader sr = null;
            try
            {
                fs = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                sr = new System.IO.StreamReader(fs, System.Text.Encoding.UTF8);
                // Lines are counted by splitting on CRLF only. "a\r\nb\r\n" gives 3 pieces because
                // of the trailing break, and a file using bare LF counts as 1.
                return System.Text.RegularExpressions.Regex.Split(sr.ReadToEnd(), "\r\n").Length;
            }
            catch
            {
                return 0;
            }
            finally
            {
                //关闭流
                if (fs != null)
                {
                    fs.Close();
                }
                if (sr != null)
                {
                    sr.Close();
                }
            }
        }

        /// <summary>
        /// 获取文件大小
        /// </summary>
        public static int GetFileSize(string filePath)
        {
            //判断文件是否存在
            if (System.IO.File.Exists(filePath) == false)
            {
                return 0;
            }
            System.IO.FileStream fs = null;
            try
            {
                fs = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                // The length comes from the open stream; a missing file or a failure to open
                // returns 0.
                return (int)fs.Length;
            }
            catch
            {
                return 0;
            }
            finally
            {
                //关闭流
                if (fs != null)
                {
                    fs.Close();
                }
            }
        }
        #endregion
        #region 文件(夹)获取
        /// <summary>
        /// 获取指定文件夹下的文件(不包括子文件夹下的文件)
        /// </summary>
        public static string[] GetFileNames(string directoryPath)
        {
            //如果directoryPath不存在，则触发异常
            return System.IO.Directory.GetFiles(directoryPath);
        }
        /// <summary>
        /// 获取指定文件夹下所有的文件(可以选择指定级别子文件夹下的文件)
        /// </summary>
        public static string[] GetFileNames(string directoryPath, string searchPattern, bool isSearchChild)
        {
            try
            {
                // If the search fails, for example on an invalid pattern, the catch falls back to
                // an unfiltered top-level listing, which itself throws when the folder is missing.
                if (isSearchChild)
                {
                    return System.IO.Directory.GetFiles(directoryPath, searchPattern, System.IO.SearchOption.AllDirectories);
                }
                else
                {
                    return System.IO.Directory.GetFiles(directoryPath, searchPattern, System.IO.SearchOption.TopDirectoryOnly);
                }
            }
            catch
            {
                return System.IO.Directory.GetFiles(directoryPath);
            }
        }
        /// <summary>
        /// 获取指定文件夹下所有的文件夹(只包括指定目录下的子文件夹，不包括子文件夹下面的文件夹)
        /// </summary>
        public static string[] GetDirectories(string directoryPath)
        {
            try
            {
                // Any failure, including a missing folder, returns null instead of an array.
                return System.IO.Directory.GetDirectories(directoryPath);
            }
            catch (System.IO.DirectoryNotFoundException ex)  //directoryPath指定的文件夹不存在
            {
                return null;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 获取指定文件夹下所有的文件夹
        /// </summary>
        public static string[] GetDirectories(string directoryPath, string searchPattern, bool isSearchChild)
        {
            try
            {
                // Same fallback as GetFileNames: a failed filtered search retries unfiltered at
                // the top level, and that retry can throw.
                if (isSearchChild)
                {
                    //搜索所有子文件夹
                    return System.IO.Directory.GetDirectories(directoryPath, searchPattern, System.IO.SearchOption.AllDirectories);
                }
                else
                {
                    //只搜索当前文件夹，不搜索子文件夹
                    return System.IO.Directory.GetDirectories(directoryPath, searchPattern, System.IO.SearchOption.TopDirectoryOnly);
                }
            }
            catch
            {
                //搜索所有子文件夹，且不带搜索条件
                return System.IO.Directory.GetDirectories(directoryPath);
            }
        }
        #endregion

        /// <summary>
        /// 磁盘信息
        /// </summary>
        public struct DiskInfo
        {
            /// <summary>
            /// These are public fields rather than properties so that GetDiskInfo can pass them by
            /// ref to GetDiskFreeSpace.
            /// </summary>
            public string RootPathName;
            public int SectorsPerCluster;
            public int BytesPerSector;
            public int NumberOfFreeClusters;
            public int TotalNumberOfClusters;
        }
    }
}
