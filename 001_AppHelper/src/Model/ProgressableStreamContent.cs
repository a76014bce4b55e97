/*
 * HTTP content that copies a stream to the transport in 81,920-byte chunks and reports the running
 * byte count after each chunk. The content length is the number given to the constructor rather
 * than a measured one. Disposing the content also disposes the stream.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace AppHelper.Model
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

        protected override async Task SerializeToStreamAsync(Stream transportStream,
            TransportContext context)
        {
            var buffer = new byte[81920];
            var uploaded = 0L;
            int bytesRead;

            // Reading starts at the stream's current position; for example, a 200,000-byte stream
            // at position 0 reports 81,920, then 163,840, then 200,000. progress must not be null,
            // because Report is called on it directly.
            while ((bytesRead = await _fileStream.ReadAsync(buffer, 0, buffer.Length)) > 0)
            {
                await transportStream.WriteAsync(buffer, 0, bytesRead);
                uploaded += bytesRead;
                _progress.Report(uploaded);
            }
        }

        protected override bool TryComputeLength(out long length)
        {
            length = _totalBytes;
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _fileStream.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
