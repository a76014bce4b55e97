/*
 * Read-only stream wrapper that forwards reads, seeks and length to an inner stream and reports
 * the running byte count after each read, so an upload can show progress.
 */
using System;
using System.IO;

namespace AppHelper
{
    /// <summary>
    /// 包装一个流，每次读取后报告已读出的累计字节数（上传进度）
    /// </summary>
    public class ProgressableStream : Stream
    {
        private readonly Stream _inner;
        private readonly IProgress<long> _progress;
        /// <summary>
        /// Bytes read so far; it only grows, counting every successful read since construction.
        /// </summary>
        private long _total;

        public ProgressableStream(Stream inner, IProgress<long> progress)
        {
            _inner = inner;
            _progress = progress;
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            int n = _inner.Read(buffer, offset, count);
            // A zero-length read at end of stream is not reported.
            if (n > 0)
            {
                _total += n;
                // progress may be null; counting then goes on without reports.
                _progress?.Report(_total);
            }
            return n;
        }

        public override bool CanRead => _inner.CanRead;
        public override bool CanSeek => _inner.CanSeek;
        public override bool CanWrite => false;
        public override long Length => _inner.Length;
        public override long Position { get => _inner.Position; set => _inner.Position = value; }
        public override void Flush() => _inner.Flush();
        public override long Seek(long offset, SeekOrigin origin) => _inner.Seek(offset, origin);
        public override void SetLength(long value) => throw new NotSupportedException();
        public override void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();

        /// <summary>
        /// The wrapper owns the inner stream: disposing the wrapper disposes the inner stream too.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
