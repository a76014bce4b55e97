/*
 * Wraps one shared HttpClient to send POST and GET requests that return the response body as text,
 * upload a file as multipart form data (plain, with percentage progress, or gzip-compressed with
 * progress), and save a downloaded body to a local file. The static Instance is what the static
 * synchronous wrappers use: they run the async methods on the thread pool and block on Result.
 * PostT and GetT add a serialization step through Encryption, and PostT wraps the argument in a
 * ParamsFroData envelope first. Every per-call cancellation timer and the client's own Timeout are
 * both taken from _timeOut.
 */
using AppHelper;
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace AppHelper
{
    public class HttpHelper
    {
        /// <summary>
        /// Created when the type is first used. Its constructor therefore sets the client timeout
        /// and the process-wide SecurityProtocol before any static wrapper sends a request.
        /// </summary>
        public static HttpHelper Instance = new HttpHelper();
        /// <summary>
        /// One client is reused by every method on this instance. Being public and readonly lets
        /// callers send through it but not replace it.
        /// </summary>
        public readonly HttpClient _httpClient;
        readonly int _size = 1;
        /// <summary>
        /// This is in seconds. The client Timeout is copied from it once in the constructor, but
        /// each method reads it again for its own CancellationTokenSource.
        /// </summary>
        int _timeOut = 10;
        /// <summary>
        /// 该对象每个终结点保持的最大入站连接数
        /// </summary>
        public HttpHelper()
        {
            var _clientHandler = new HttpClientHandler
            {
            };
            _httpClient = new HttpClient(_clientHandler);
            // With the default completion option, this limit covers both sending and buffering the
            // whole response body.
            _httpClient.Timeout = TimeSpan.FromSeconds(_timeOut);
            // ServicePointManager is static, so this assignment changes the allowed protocols (TLS
            // 1.0 to 1.2) for the whole process each time an instance is constructed.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
        }

        public async Task<string> PostAsync(string url, string body)
        {
            // The timer starts here, so time spent building the request counts toward the same ten
            // seconds.
            var _cancellationTokenSource = new CancellationTokenSource(TimeSpan.FromSeconds(_timeOut));
            // Rebuilding the TimeSpan from ticks prints the limit in h:m:s form, for example
            // 00:00:10.
            Debugger.Out("_httpClient.PostAsync: 包含请求取消令牌的请求在 " + new TimeSpan(TimeSpan.FromSeconds(_timeOut).Ticks).ToString() + " 后取消");
            var _httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, url);
            // StringContent created from a bare string is sent as text/plain in UTF-8.
            _httpRequestMessage.Content = new StringContent(body);
            // If the timer has already fired, this throws its own TaskCanceledException without
            // sending. Otherwise the token cancels SendAsync while it is still in flight.
            var _task = _cancellationTokenSource.IsCancellationRequested ? throw new TaskCanceledException("请求超时！")
                : await _httpClient.SendAsync(_httpRequestMessage, _cancellationTokenSource.Token);
            // The deadline is checked again once headers have arrived. The status code is never
            // checked, so an error page comes back as ordinary text.
            var _result = _cancellationTokenSource.IsCancellationRequested ? throw new TaskCanceledException("请求超时！") : await _task.Content.ReadAsStringAsync();
            Debugger.Out("_httpClient.PostAsync: " + _result);
            return _result;
        }

        public async Task<string> GetAsync(string url)
        {
            // No per-call token is used here, only the client Timeout. Exceptions propagate, and a
            // non-success body is returned like any other.
            var _task = await _httpClient.GetAsync(url);
            var _result = await _task.Content.ReadAsStringAsync();
            Debugger.Out("_httpClient.GetAsync: " + _result);
            return _result;
        }

        /// <summary>
        /// Failures are turned into their message text, so callers get a string whether the request
        /// worked or not. Only the client's ten-second Timeout bounds this call.
        /// </summary>
        public async Task<string> PostAsync(string url, string body, int timeOut)
        {
            try
            {
                var _httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, url);
                _httpRequestMessage.Content = new StringContent(body);
                var _task = await _httpClient.SendAsync(_httpRequestMessage);
                var _result = await _task.Content.ReadAsStringAsync();
                Debugger.Out("_httpClient.PostAsync: " + _result);
                return _result;

            }
            catch (HttpRequestException hre)
            {
                Debugger.Out("_httpClient.PostAsync: " + hre.Message);
                return hre.Message;
            }
            catch (Exception ex)
            {
                Debugger.Out("_httpClient.PostAsync: " + ex.Message);
                return ex.Message;
            }

        }

        public async Task<string> UploadFileAsync(string url, string filePath, int timeout = 30)
        {
            try
            {
                var _cancellationTokenSource = new CancellationTokenSource(TimeSpan.FromSeconds(_timeOut));
                Debugger.Out("UploadFileAsync: 包含请求取消令牌的请求在 " + new TimeSpan(TimeSpan.FromSeconds(_timeOut).Ticks).ToString() + " 后取消");
                //创建一个Multipart的HTTP REQUEST  
                using (MultipartFormDataContent formData = new MultipartFormDataContent())
                {
                    #region 上传文件
                    // FileInfo supplies only the file name for the form part.
                    var fileInfo = new System.IO.FileInfo(filePath);
                    // The stream is handed to StreamContent. Disposing formData at the end of the
                    // using block disposes the part and, with it, this stream.
                    var fs = new FileStream(filePath, FileMode.Open, FileAccess.Read);//定义文件流
                    StreamContent fileContent = new StreamContent(fs);
                    // Content-Disposition头信息里面指定name和pic2.jpg, 这个name是api的action方法的参数名称  
                    fileContent.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data")
                    {
                        Name = "file",
                        FileName = $"\"{fileInfo.Name}\""
                    };
                    formData.Add(fileContent);
                    #endregion
                    var _task = _cancellationTokenSource.IsCancellationRequested ? throw new TaskCanceledException("UploadFileAsync: 请求超时！")
                   : await _httpClient.PostAsync(url, formData, _cancellationTokenSource.Token);
                    var result = _cancellationTokenSource.IsCancellationRequested ? throw new TaskCanceledException("UploadFileAsync: 请求超时！") : await _task.Content.ReadAsStringAsync();
                    return result;
                }
            }
            catch (TaskCanceledException tce)
            {
                Debugger.Out(tce.Message);
                return tce.Message;
            }
            catch (System.Exception ex)
            {
                Debugger.Out(ex.Message);
                return ex.Message;

            }
        }
        
        /// <summary>
        /// Unlike the overload above there is no try/catch, so timeouts, I/O errors and HTTP
        /// failures reach the caller.
        /// </summary>
        public async Task<string> UploadFileAsync(string url, string filePath, IProgress<int> percentageProgress, int timeout = 30, CancellationToken cancellationToken = default)
        {
            var _cancellationTokenSource = new CancellationTokenSource(TimeSpan.FromSeconds(_timeOut));
            Debugger.Out("UploadFileAsync: 包含请求取消令牌的请求在 " + new TimeSpan(TimeSpan.FromSeconds(_timeOut).Ticks).ToString() + " 后取消");
            //创建一个Multipart的HTTP REQUEST  
            using (MultipartFormDataContent formData = new MultipartFormDataContent())
            {
                #region 上传文件
                var fileInfo = new System.IO.FileInfo(filePath);
                long totalLength = fileInfo.Length;
                // Multiplying before dividing keeps partial values. For example, 512 of 2048 bytes
                // gives 51200/2048 = 25, while 512/2048*100 would give 0. Progress<T> posts each
                // report to the context that was current when it was created.
                var progress = new Progress<long>(uploaded => percentageProgress.Report((int)(uploaded * 100 / totalLength)));
                using (var fileStream = File.OpenRead(filePath))
                using (var progressableStreamContent = new AppHelper.Model.ProgressableStreamContent(fileStream, totalLength, progress))
                {
                    progressableStreamContent.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data")
                    {
                        Name = "file",
                        FileName = $"\"{fileInfo.Name}\""
                    };
                    formData.Add(progressableStreamContent);
                    #endregion
                    var _task = _cancellationTokenSource.IsCancellationRequested ? throw new TaskCanceledException("UploadFileAsync: 请求超时！")
                     : await _httpClient.PostAsync(url, formData, _cancellationTokenSource.Token);
                    var result = _cancellationTokenSource.IsCancellationRequested ? throw new TaskCanceledException("UploadFileAsync: 请求超时！") : await _task.Content.ReadAsStringAsync();
                    return result;
                }
            }
        }

        /// <summary>
        /// The whole file is compressed into memory before anything is sent, so memory use grows
        /// with the compressed size.
        /// </summary>
        public async Task<string> UploadFileCompressAsync(string url, string filePath, IProgress<int> percentageProgress, int timeout = 30, CancellationToken cancellationToken = default)
        {
            var _cancellationTokenSource = new CancellationTokenSource(TimeSpan.FromSeconds(_timeOut));
            Debugger.Out("UploadFileAsync: 包含请求取消令牌的请求在 " + new TimeSpan(TimeSpan.FromSeconds(_timeOut).Ticks).ToString() + " 后取消");
            //创建一个Multipart的HTTP REQUEST  
            using (MultipartFormDataContent formData = new MultipartFormDataContent())
            {
                #region 上传文件
                var fileInfo = new System.IO.FileInfo(filePath);
                //zip压缩文件流
                using (var fileStream = File.OpenRead(filePath))
                using (var gzipStream = new MemoryStream())
                {
                    // leaveOpen is true so that disposing the compressor writes the gzip footer
                    // but leaves the MemoryStream readable. The data is only complete after this
                    // block closes.
                    using (var compressor = new GZipStream(gzipStream, CompressionMode.Compress, true))
                    {
                        await fileStream.CopyToAsync(compressor);
                    }
                    // Without rewinding, the content would start reading at the end of the stream
                    // and send an empty body.
                    gzipStream.Position = 0;

                    // Percentages are relative to the compressed size. A 10 MB file compressed to
                    // 2 MB reports 50 once 1 MB has been sent.
                    long compressedLength = gzipStream.Length;
                    var progress = new Progress<long>(bytesSent => percentageProgress.Report((int)(bytesSent * 100 / compressedLength)));
                    using (var progressableStream = new ProgressableStream(gzipStream, progress))
                    using (var compressedContent = new StreamContent(progressableStream))
                    {
                        // Only this part is marked gzip, and its file name stays the original one,
                        // so the receiver must decompress the part itself.
                        compressedContent.Headers.ContentEncoding.Add("gzip");
                        compressedContent.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data")
                        {
                            Name = "file",
                            FileName = $"\"{fileInfo.Name}\"",
                        };
                        formData.Add(compressedContent);
                        #endregion
                        var _task = _cancellationTokenSource.IsCancellationRequested ? throw new TaskCanceledException("UploadFileAsync: 请求超时！")
                         : await _httpClient.PostAsync(url, formData, _cancellationTokenSource.Token);
                        var result = _cancellationTokenSource.IsCancellationRequested ? throw new TaskCanceledException("UploadFileAsync: 请求超时！") : await _task.Content.ReadAsStringAsync();
                        return result;
                    }
                }
            }
        }

        public async Task DownloadFileAsync(string url, string localPath, CancellationToken token = default, double timeout = 300)
        {
            var _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(token);
            _cancellationTokenSource.CancelAfter(TimeSpan.FromSeconds(_timeOut));
            Debugger.Out("DownloadAsync: 包含请求取消令牌的请求在 " + new TimeSpan(TimeSpan.FromSeconds(_timeOut).Ticks).ToString() + " 后取消");
            var _httpRequestMessage = new HttpRequestMessage(HttpMethod.Get, url);
            // ResponseHeadersRead returns as soon as the headers arrive, so the body streams
            // straight to disk instead of being buffered. The client Timeout then covers only the
            // wait for the headers.
            var _task = await _httpClient.SendAsync(_httpRequestMessage, HttpCompletionOption.ResponseHeadersRead, token);
            // Any status other than 200 returns normally with no file written and no exception.
            // FileMode.Create overwrites an existing file.
            if ( _task.StatusCode == HttpStatusCode.OK)
            {
                using (var _fileStream = File.Open(localPath, FileMode.Create, FileAccess.Write, FileShare.None))
                using (var _stream = await _task.Content.ReadAsStreamAsync())
                {
                    //将stream复制到_fileStream文件流
                    await _stream.CopyToAsync(_fileStream);
                }
            }
        }

        public async Task DownloadFileForByteAsync(string url, string localPath, CancellationToken token = default, double timeout = 300)
        {
            var _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(token);
            _cancellationTokenSource.CancelAfter(TimeSpan.FromSeconds(_timeOut));
            Debugger.Out("DownloadForByteAsync: 包含请求取消令牌的请求在 " + new TimeSpan(TimeSpan.FromSeconds(_timeOut).Ticks).ToString() + " 后取消");
            var _httpRequestMessage = new HttpRequestMessage(HttpMethod.Get, url);
            var _task = await _httpClient.SendAsync(_httpRequestMessage, HttpCompletionOption.ResponseHeadersRead, token);
            if ( _task.StatusCode == HttpStatusCode.OK)
            {
                // Unlike DownloadFileAsync, this holds the whole body in memory before writing it
                // out.
                byte[] byteArray = await _task.Content.ReadAsByteArrayAsync();
                using (var _fileStream = new System.IO.FileStream(localPath, FileMode.Create, FileAccess.Write))
                {
                    await _fileStream.WriteAsync(byteArray, 0, byteArray.Length);
                }
            }
        }

        #region 同步
        // The requests run on the thread pool, so a caller blocking here (the UI thread) is not the
        // context their awaits resume on.
        public static string Post(string url, string body)
        {
            // Exceptions from PostAsync surface from Result wrapped in an AggregateException.
            return Task.Run(() => Instance.PostAsync(url, body)).Result;
        }

        public static string Post(string url, string body, int timeOut)
        {
            // This overload turns failures into message text, so Result usually yields a string
            // rather than throwing.
            return Task.Run(() => Instance.PostAsync(url, body, timeOut)).Result;
        }

        public static T PostT<T>(string url, object param)
        {
            // param is serialized into the data field and then the whole envelope is serialized
            // again, so the body carries param as a nested serialized string next to bodyVersion.
            ParamsFroData requestModel = new ParamsFroData();
            requestModel.data = Encryption.Serialize(param);
            requestModel.bodyVersion = "3.0.0";
            string jsonData = Encryption.Serialize(requestModel);
            string result = HttpHelper.Post(url, jsonData);
            // The reply is deserialized directly into T, with no envelope to unwrap.
            return Encryption.Deserialize<T>(result);
        }

        public static string Get(string url)
        {
            // GetAsync lets exceptions through, so they appear here as an AggregateException from
            // Result.
            return Task.Run(() => Instance.GetAsync(url)).Result;
        }

        public static T GetT<T>(string url)
        {
            // The raw text from Get is deserialized into T, so an error body reaches Deserialize
            // unchanged.
            string result = HttpHelper.Get(url);
            return Encryption.Deserialize<T>(result);
        }
        #endregion
    }
}
