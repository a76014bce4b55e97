/*
 * Prepares firmware updates and sends them to a device. ReadUpdateFile parses a local .bin file
 * into a data model and picks a protocol id. UpDate_Web instead asks a web service for a file
 * path, decrypts that file and returns its bytes. UpDate turns the model into a start frame, data
 * chunks sized by the device's package length and an end frame, sends them 10 ms apart while
 * reporting progress, and then awaits the result from UpDataListen. DataReceive_RecAckEvents
 * counts acknowledgements against _sendSum while _isLoading is set.
 */
using DevOperate;
using DevOperate.Interfaces;
using AppHelper;
using Mconsole.Commom.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;

namespace Mconsole.Commom.Services
{
    /// <summary>
    /// 固件更新服务
    /// </summary>
    public partial class FirmwareUpdateSercice : IFirmwareUpdate, IDisposable
    {
        private bool _isLoading;
        private DevOperate.Interfaces.IResult _result;
        private int _sendSum;
        private int _sendCount;
        private System.Timers.Timer _timeOut;
        private DateTime lastTime;
        private IdentifyEncoding identifyEncoding;

        /// <summary>
        /// 升级固件
        /// </summary>
        /// <param name="filePath">本地文件路径</param>
        /// <param name="addressBase">资源事务url节点</param>
        /// <param name="http">资源事务完整url</param>
        /// <param name="progress">进度</param>
        /// <param name="cts">取消</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<DevOperate.Interfaces.IResult> UpDate_Web(string filePath, string addressBase, string http,
            IProgress<int> progress, CancellationToken cts) {
            var result = new Result();
            string res = null;
            try {
                // The service answers with a relative path to the update file, which is then
                // opened under the application's base directory.
                HttpResult httpResult = await AppHelper.NetHelper.Web_GetReAsync("Resource", $"Content/UpdateFile?filePath={filePath}", http);
                if (!httpResult.Flag) {
                    result.Flag = 1;
                    result.Message = httpResult.Message;
                    return result;
                }
                res = httpResult.Data;
            }

            catch (Exception ex) {
                result.Flag = 1;
                result.Message = ex.Message;
                return result;
            }
            // Example: "/Content/fw.bin" becomes "\Content\fw.bin", loses its first character and
            // is appended to BaseDirectory as "Content\fw.bin".
            string miPath = AppDomain.CurrentDomain.BaseDirectory + res.Replace("/", "\\").Remove(0, 1);
            var vresult = FileEncryptHelper.Decrypt(miPath);
            // A decryption failure is returned as Flag 1 with the helper's message.
            if (vresult.Flag) {
                byte[] binfile = (byte[])vresult.Data;
                // Each byte is reinterpreted as sbyte, so 200 becomes -56.
                var list = binfile.ToList().ConvertAll(b => (sbyte)b);
                result.Data = list;
                return result;
            }
            else {
                result.Flag = 1;
                result.Message = vresult.Message;
                return result;
            };
        }

        /// <summary>
        /// 升级固件
        /// </summary>
        /// <param name="devRelated"></param>
        /// <param name="devMess"></param>
        /// <param name="binData"></param>
        /// <param name="progress"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<DevOperate.Interfaces.IResult> UpDate(DevRelatedInfo devRelated, DevMess devMess, object binData,
            Action<string, int, int> progress) {
            DevOperate.Interfaces.IResult result = new Result();
            // The chunk size comes from the device's DevPackageLen.
            int sendDataLength = GetSendDataLength(devRelated);
            int sendTime = 0;
            Queue<UpdateFrame> list = GetUpdateDataList(devMess, 0x25, sendDataLength, binData);
            // UpdateFrame is used as DataFrame here, so DataSend and UpDataListen can take the
            // list.
            List<DataFrame> updateDataFrames = list.ToList<DataFrame>();
            int i = 0;
            foreach (var item in updateDataFrames) {
                DataSend.Instance.SendData(item);
                LogHelper.RecordUpdateFireware(DateTime.Now, "发送主控固件数据帧。帧计数索引:" + i + ",帧头:" + item.HexData);
                // progress receives the log text, the number of frames sent before this one, and
                // the total frame count.
                progress(LogHelper.AddNewLine("正在更新主控固件", "已发送主控固件数据帧。帧计数索引:" + i + ", " + "帧头:" + item.HexData), sendTime, updateDataFrames.Count);
                // The 10 ms pause spaces the frames out rather than waiting for an acknowledgement
                // of each one.
                await Task.Delay(10);
                i++;
                sendTime++;
            }
            UpDataListen<UpdateFrame> upLis = new UpDataListen<UpdateFrame>();
            // Only after every frame is sent does the list go to UpDataListen, whose result for
            // index 0 is awaited and returned.
            upLis.SendData(updateDataFrames);
            result = await upLis.GetResultByOyder(0);
            return result;
        }

        /// <summary>
        /// 超时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TimeOut_Elapsed(object sender, ElapsedEventArgs e) {
            _timeOut.Stop();//停止计时器
        }

        /// <summary>
        /// 固件更新完成
        /// </summary>
        /// <param name="key"></param>
        /// <param name="err"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void DataReceive_RecAckEvents(string key, uint err) {
            // Counts only while _isLoading is set. The timer restarts after each acknowledgement
            // until _sendCount reaches _sendSum, at which point _isLoading is cleared.
            if (!_isLoading) return;
            _timeOut.Stop();//停止计时器         

            this._sendCount++;
            if (this._sendCount == this._sendSum) {
                _isLoading = false;

            }
            else {
                _timeOut.Start();
            }
        }

        /// <summary>
        /// 读取固件文件
        /// </summary>
        /// <param name="path"></param>
        /// <param name="proid"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object ReadUpdateFile(string path, out uint proid) {
            var _ipathDil = new IpathDil();
            //固件导入
            if (path != "" && path.ToLower().Contains(".bin")) {
                List<string> list_binToJsonStr = _ipathDil.AppBinfileSelects_Menu_Click(path);
               
                // Entry 2 of the parsed list is read as hex after "0x" is dropped. A value without
                // the prefix still parses.
                var proloadMessage = Convert.ToUInt32(list_binToJsonStr[2].Replace("0x", ""), 16);
                // The test looks at the first decimal digit of that value. 0x10 (16) and 0x0A (10)
                // both start with 1 and pick 0x25 with getBinDataModel, while 0x20 (32) picks 0x21
                // with getBinDataModels.
                if (proloadMessage.ToString().Substring(0, 1) == "1") {
                    proid = 0x25;
                    var formatDataModel = getBinDataModel(list_binToJsonStr);
                    return formatDataModel;
                }
                else {
                    proid = 0x21;
                    var formatDataModel = getBinDataModels(list_binToJsonStr);
                    return formatDataModel;
                }
            }
            else {
                proid = 0x25;
                return null;
            }
        }

        /// <summary>
        /// 获取更新数据队列
        /// </summary>
        /// <param name="devMess"></param>
        /// <param name="proId"></param>
        /// <param name="sendDataLength"></param>
        /// <param name="binData"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Queue<UpdateFrame> GetUpdateDataList(DevMess devMess, uint proId, int sendDataLength, object binData) {
            var updateDataFrameQueue = new Queue<UpdateFrame>();
            DateTime startTime = DateTime.Now;
            LogHelper.AddUpdateFirewareLogBanner("更新主控固件开始", startTime);
            // The start frame carries the whole model, as does the end frame added after the loop.
            updateDataFrameQueue.Enqueue(GetDataFrame(proId, devMess, binData, CFunIndex.StartUpdate)); //生成开始帧
            var list = ((BinDataModel)binData).Enumerate(); //原sbyte[]集合
            var uintlist = list.Select(x => (uint)x); //uint集合
            // Values at positions 19 and 23 are left out of the sum.
            var ShifList_19And23 = uintlist.Where((item, index) => (index != 19) && (index != 23)).ToList(); //取出数组中序列为19及23的值 
            var dataint = ShifList_19And23.Sum(x => (long)x); //求原uint集合的总和
            // Folds the 64-bit sum into bits 16–31 plus bits 0–15. A sum of 0x12345 gives 0x1 +
            // 0x2345 = 0x2346, which is later split into Xsum1 0x46 and Xsum2 0x23.
            uint xsum = (uint)((((uint)(dataint >> 16)) & 0xFFFF)) + (uint)((dataint) & 0xFFFF);
            //数据和的前16位数值与本身的后16位数值相加
            LogHelper.RecordUpdateFireware(DateTime.Now, "固件二进制文件经开始帧转换后的数据和的前16位数值: " + (uint)((((uint)(dataint >> 16)) & 0xFFFF)));
            LogHelper.RecordUpdateFireware(DateTime.Now, "固件二进制文件经开始帧转换后的数据和的后16位的数值: " + (uint)((dataint) & 0xFFFF));
            LogHelper.RecordUpdateFireware(DateTime.Now, "固件二进制文件经开始帧转换后的数据和的前16位数值与数据和的后16位的数据数值之和（数值为: 第20第24个字节数值，添加进协议传输中去,xsum）: " + xsum);
            LogHelper.RecordUpdateFireware(DateTime.Now, "生成开始帧");
            LogHelper.RecordUpdateFireware(DateTime.Now, "开始发送更新数据");
            int startindex = 0;
            int sumCount = 0;
            // Each pass cuts a chunk of AppDataLength − startindex × sendDataLength bytes starting
            // at index. When fewer bytes remain than that, the rest goes out as the final chunk
            // and the loop stops. Example: ProgramLenth 650, AppDataLength 600 and sendDataLength
            // 500 give a 600-byte chunk at 0, then a final 50-byte chunk at 600 because 50 < 100.
            for (var index = 0; index < ((BinDataModel)binData).ProgramLenth; index++) {
                if (startindex == 0) {
                    LogHelper.RecordUpdateFireware(DateTime.Now, string.Format("开发进入数据帧主控固件下发循环中，第一次进入循环的序列:{0}", index));
                }
                if (((BinDataModel)binData).ProgramLenth - index < ((BinDataModel)binData).AppDataLength - (startindex * sendDataLength)) {
                    var endindex = index + (((BinDataModel)binData).ProgramLenth - index) - 1;
                    var length = (endindex - index) + 1;
                    var data = this.SubArray(((BinDataModel)binData).Data, index, length);
                    // AL1–AL4 hold sendDataLength + 32 as little-endian bytes. For 500 that is 532
                    // = 0x214, so AL1 is 0x14, AL2 is 0x02, and AL3 and AL4 are 0.
                    var dataList = new BinDataModel {
                        AL1 = (byte)((sendDataLength + 32) & 0xFF),
                        AL2 = (byte)((((sendDataLength + 32) >> 8)) & 0xFF),
                        AL3 = (byte)((((sendDataLength + 32) >> 16)) & 0xFF),
                        AL4 = (byte)((((sendDataLength + 32) >> 24)) & 0xFF),
                        ProgramLenth = length,
                        Xsum1 = (xsum) & 0xFF,
                        Xsum2 = ((xsum >> 8)) & 0xFF,
                        Data = data
                    };
                    UpdateFrame updateDataFrame = GetDataFrame(proId, devMess, dataList, CFunIndex.SendData);
                    LogHelper.RecordUpdateFireware(DateTime.Now, string.Format("{0}二进制文件主控转帧数据的总长度: {1}", index, length));
                    updateDataFrameQueue.Enqueue(updateDataFrame); //将剩余数据全部添加到帧列表
                    LogHelper.RecordUpdateFireware(DateTime.Now, "生成[剩余数据全部添加到帧列表]的数据帧");

                    LogHelper.RecordUpdateFireware(DateTime.Now, string.Format("写入到队列的数据帧数据数量{0}", sumCount + 1));
                    break;
                }
                var chunkEnd = index + (((BinDataModel)binData).AppDataLength - (startindex * sendDataLength)) - 1;
                var chunkLength = (chunkEnd - index) + 1;
                var src = this.SubArray(((BinDataModel)binData).Data, index, chunkLength);
                var model2 = new BinDataModel {
                    AL1 = (byte)((sendDataLength + 32) & 0xFF),
                    AL2 = (byte)((((sendDataLength + 32) >> 8)) & 0xFF),
                    AL3 = (byte)((((sendDataLength + 32) >> 16)) & 0xFF),
                    AL4 = (byte)((((sendDataLength + 32) >> 24)) & 0xFF),
                    ProgramLenth = chunkLength,
                    Xsum1 = (xsum) & 0xFF,
                    Xsum2 = ((xsum >> 8)) & 0xFF,
                    Data = src
                };
                UpdateFrame updateDataFrame = GetDataFrame(proId, devMess, model2, CFunIndex.SendData);
                updateDataFrameQueue.Enqueue(updateDataFrame); //获取剩余数据
                LogHelper.RecordUpdateFireware(DateTime.Now, "生成[获取剩余数据]的数据帧");
                LogHelper.RecordUpdateFireware(DateTime.Now, string.Format("正在发送第{0}个固件数据包:", sumCount++));
                LogHelper.RecordUpdateFireware(DateTime.Now, string.Format("写入到队列的数据帧数据数量{0}", sumCount + 1));

                startindex++;
                // The for increment then starts the next chunk at chunkEnd + 1.
                index = chunkEnd;
            }
            // The end frame always follows the data frames. With ProgramLenth 0 the queue holds
            // only the start and end frames.
            updateDataFrameQueue.Enqueue(GetDataFrame(proId, devMess, binData, CFunIndex.EndUpdate)); //生成结束帧
            LogHelper.RecordUpdateFireware(DateTime.Now, "生成结束帧");
            // The logged duration covers frame construction only, since nothing is sent in this
            // method.
            TimeSpan span = DateTime.Now - startTime;
            LogHelper.AddUpdateFirewareLogBanner(string.Concat(new object[] { "更新固件结束，共计耗时", span.Minutes, "分", span.Seconds, "秒", span.Milliseconds, "毫秒" }), DateTime.Now);
            return updateDataFrameQueue;
        }

        /// <summary>
        /// 获取发送包长度
        /// </summary>
        /// <param name="devRelated"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int GetSendDataLength(DevRelatedInfo devRelated) {
            // Any DevPackageLen other than 1, 2 or 3, including 0, falls back to 50 bytes.
            if (devRelated.DevPackageLen == 1) {
                return 0x1F4; //500个字节
            }
            else if (devRelated.DevPackageLen == 2) {
                return 0x12C; //300个字节
            }
            else if (devRelated.DevPackageLen == 3) {
                return 0xC8; //200个字节
            }
            else {
                return 0x32; //50个字节
            }
        }

        /// <summary>
        /// 获取数据帧
        /// </summary>
        /// <param name="proId"></param>
        /// <param name="devMess"></param>
        /// <param name="dataModel"></param>
        /// <param name="funIndex"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private UpdateFrame GetDataFrame(uint proId, DevMess devMess, object dataModel, CFunIndex funIndex) {
            var dataFrame = new UpdateFrame();
            dataFrame.DevMess = devMess;
            dataFrame.FunIndex = funIndex;
            dataFrame.Proid = proId;
            dataFrame.CreateTime = DateTime.Now;
            dataFrame.ErrCode = 0;
            dataFrame.PackIndex = 0;
            List<byte> list = new List<byte>();
            // The model's ToString output is read as hex text and turned into the frame's payload
            // bytes.
            list.AddRange(StrToHexByte(dataModel.ToString()));
            dataFrame.Data = new byte[list.Count];
            dataFrame.Data = list.ToArray();
            LogHelper.RecordUpdateFireware(DateTime.Now, "将要写入的的数据帧数据的字符串: " + dataModel.ToString());
            LogHelper.RecordUpdateFireware(DateTime.Now, "构造了新写入的数据帧数据，新数据为头32个字节子数组加二进制文件之后字节");
            LogHelper.RecordUpdateFireware(DateTime.Now, "构造的数据帧数据的大小: " + list.Count);
            return dataFrame;
        }


        /// <summary>
        /// 截取数组
        /// </summary>
        /// <param name="src"></param>
        /// <param name="begin"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private byte[] SubArray(byte[] src, int begin, int length) {
            byte[] buf = new byte[length];
            // Array.Copy throws ArgumentException when begin + length runs past the end of src.
            Array.Copy(src, begin, buf, 0, length);
            return buf;
        }

        /// <summary>
        /// 字符串转Byte
        /// </summary>
        /// <param name="hexString"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] StrToHexByte(string hexString) {
            // Example: "0A 1F" loses its space and becomes {0x0A, 0x1F}. Characters outside 0-9
            // and A-F make Convert.ToByte throw FormatException.
            hexString = hexString.Replace(" ", "");
            if ((hexString.Length % 2) != 0)
                hexString += " ";
            byte[] returnBytes = new byte[hexString.Length / 2];
            for (int i = 0; i < returnBytes.Length; i++)
                returnBytes[i] = Convert.ToByte(hexString.Substring(i * 2, 2), 16);
            return returnBytes;
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose() {
        }
    }
}
