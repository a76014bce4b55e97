/*
 * Streams a source stream into an HTTP request body in 8 KB chunks while reporting cumulative
 * bytes written to an optional progress sink. The length given by the caller is advertised as the
 * content length and is reported once more when copying ends, even after a failure. The content
 * owns the stream and disposes it with itself.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Prism.Regions;

namespace Mconsole.Commom.Communication.Http
{
    public class ProgressableStreamContent : HttpContent
    {
        private readonly Stream _fileStream;
        private readonly long _totalBytes;
        private readonly IProgress<long> _progress;

        public ProgressableStreamContent(Stream fileStream, long totalBytes, IProgress<long> progress)
        {
            _fileStream = fileStream;
            _totalBytes = totalBytes;
            _progress = progress;
        }

        protected override async Task SerializeToStreamAsync(Stream transportStream, TransportContext context)
        {
            var buffer = new byte[8192]; // 8KB buffer
            long bytesWritten = 0;
            int bytesRead;

            try
            {
                // For example, with a 20000-byte stream progress reports 8192, 16384 and 20000,
                // and then 20000 again from the finally block.
                while ((bytesRead = await _fileStream.ReadAsync(buffer, 0, buffer.Length)) > 0)
                {
                    await transportStream.WriteAsync(buffer, 0, bytesRead);
                    bytesWritten += bytesRead;

                    _progress?.Report(bytesWritten);
                }
            }
            finally
            {
                // 确保最终进度为100%
                _progress?.Report(_totalBytes);
            }
        }

        /// <summary>
        /// The caller's totalBytes becomes the declared length, so it must match the bytes the
        /// stream actually yields or the request body will not match its header.
        /// </summary>
        protected override bool TryComputeLength(out long length)
        {
            length = _totalBytes;
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _fileStream?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
