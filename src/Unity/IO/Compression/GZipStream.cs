namespace Unity.IO.Compression
{
    using System;
    using System.IO;
    using System.IO.Hashing;
    using DeflateStream = System.IO.Compression.DeflateStream;
    using SystemCompressionMode = System.IO.Compression.CompressionMode;

    //
    // Reads or writes one gzip member (RFC 1952) on a base stream.
    //
    // Compressing: everything written is kept until the stream is closed,
    // then the header, the deflated body and the trailer are written in one
    // go.  The body is raw deflate, or copy blocks when deflating would make
    // it larger than the input.
    //
    // Decompressing: the header is checked and skipped on the first Read,
    // then the body is inflated.  The trailer is not checked.
    //
    public class GZipStream : Stream
    {
        private const int HeaderSize = 10;

        // Header flag bits (FLG).
        private const byte FlagHeaderCrc = 0x02;
        private const byte FlagExtra = 0x04;
        private const byte FlagName = 0x08;
        private const byte FlagComment = 0x10;

        // Input bytes per copy block; well under the 65531 a copy block can hold.
        private const int CopyChunkSize = 16384;

        // Length and one's complement of the length in front of each copy block,
        // plus one byte for the 3-bit block header.
        private const int CopyBlockOverhead = 5;

        private Stream baseStream;
        private readonly CompressionMode mode;
        private readonly bool leaveOpen;

        private MemoryStream pending;      // Compress: bytes written so far
        private DeflateStream inflater;    // Decompress: created after the header is read
        private bool atEnd;                // Decompress: the base stream was empty
        private bool disposed;

        public GZipStream(Stream stream, CompressionMode mode)
            : this(stream, mode, false)
        {
        }

        public GZipStream(Stream stream, CompressionMode mode, bool leaveOpen)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }

            if (mode == CompressionMode.Compress)
            {
                if (!stream.CanWrite)
                {
                    throw new ArgumentException("The base stream is not writable.", "stream");
                }
                pending = new MemoryStream();
            }
            else if (mode == CompressionMode.Decompress)
            {
                if (!stream.CanRead)
                {
                    throw new ArgumentException("The base stream is not readable.", "stream");
                }
            }
            else
            {
                throw new ArgumentOutOfRangeException("mode");
            }

            this.baseStream = stream;
            this.mode = mode;
            this.leaveOpen = leaveOpen;
        }

        public override bool CanRead
        {
            get { return !disposed && mode == CompressionMode.Decompress; }
        }

        public override bool CanWrite
        {
            get { return !disposed && mode == CompressionMode.Compress; }
        }

        public override bool CanSeek
        {
            get { return false; }
        }

        public override long Length
        {
            get { throw new NotSupportedException(); }
        }

        public override long Position
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotSupportedException();
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }

        //
        // Nothing is written before the stream is closed, so there is
        // nothing to flush.
        //
        public override void Flush()
        {
            EnsureNotDisposed();
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            EnsureNotDisposed();
            if (mode != CompressionMode.Compress)
            {
                throw new NotSupportedException("The stream was opened to decompress.");
            }
            pending.Write(buffer, offset, count);
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            EnsureNotDisposed();
            if (mode != CompressionMode.Decompress)
            {
                throw new NotSupportedException("The stream was opened to compress.");
            }

            if (atEnd)
            {
                return 0;
            }
            if (inflater == null)
            {
                // An empty base stream holds no member and reads as empty, as
                // System.IO.Compression.GZipStream writes nothing for no input.
                if (!SkipHeader())
                {
                    atEnd = true;
                    return 0;
                }
                // We close the base stream ourselves, as leaveOpen says.
                inflater = new DeflateStream(baseStream, SystemCompressionMode.Decompress, true);
            }
            return inflater.Read(buffer, offset, count);
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && !disposed)
                {
                    disposed = true;
                    try
                    {
                        if (mode == CompressionMode.Compress)
                        {
                            WriteMember();
                        }
                    }
                    finally
                    {
                        if (inflater != null)
                        {
                            inflater.Dispose();
                            inflater = null;
                        }
                        pending = null;
                        if (!leaveOpen)
                        {
                            baseStream.Dispose();
                        }
                        baseStream = null;
                    }
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        private void EnsureNotDisposed()
        {
            if (disposed)
            {
                throw new ObjectDisposedException(null, "Can not access a closed Stream.");
            }
        }

        //
        // Writes the header, the body and the trailer for all that was written.
        //
        private void WriteMember()
        {
            byte[] input = pending.GetBuffer();
            int length = (int)pending.Length;

            // ID1 ID2 CM=deflate FLG=0 MTIME=0 XFL=0 OS=unknown
            byte[] header = { 0x1f, 0x8b, 8, 0, 0, 0, 0, 0, 0, 0xff };
            baseStream.Write(header, 0, header.Length);

            MemoryStream deflated = new MemoryStream();
            using (DeflateStream deflater = new DeflateStream(deflated, SystemCompressionMode.Compress, true))
            {
                deflater.Write(input, 0, length);
            }

            // DeflateStream writes nothing at all when it was given nothing, which
            // is no deflate stream; an empty final copy block stands in for it.
            if (deflated.Length > length || deflated.Length == 0)
            {
                WriteCopyBlocks(input, length);
            }
            else
            {
                baseStream.Write(deflated.GetBuffer(), 0, (int)deflated.Length);
            }

            // CRC-32 and ISIZE (input length mod 2^32), both little-endian.
            uint crc = Crc32.HashToUInt32(new ReadOnlySpan<byte>(input, 0, length));
            byte[] trailer = new byte[8];
            WriteUInt32(trailer, 0, crc);
            WriteUInt32(trailer, 4, (uint)length);
            baseStream.Write(trailer, 0, trailer.Length);
        }

        //
        // Stores the input as it is.  Each OutputBuffer is just large enough
        // for one block, which keeps CopyEncoder to CopyChunkSize input bytes
        // per block, so we know beforehand which block is the last one.
        //
        private void WriteCopyBlocks(byte[] input, int length)
        {
            DeflateInput deflateInput = new DeflateInput();
            deflateInput.Buffer = input;
            deflateInput.StartIndex = 0;
            deflateInput.Count = length;

            CopyEncoder encoder = new CopyEncoder();
            bool isFinal;
            do
            {
                int size = Math.Min(deflateInput.Count, CopyChunkSize);
                isFinal = deflateInput.Count == size;

                byte[] block = new byte[size + CopyBlockOverhead];
                OutputBuffer output = new OutputBuffer(block);
                encoder.GetBlock(deflateInput, output, isFinal);
                baseStream.Write(block, 0, output.BytesWritten);
            }
            while (!isFinal);

            if (deflateInput.Count != 0)
            {
                throw new InvalidOperationException("Copy blocks did not take all of the input.");
            }
        }

        //
        // Checks the fixed part of the header and skips the optional fields
        // that its flags announce.  Returns false if the base stream is
        // already at its end.
        //
        private bool SkipHeader()
        {
            byte[] header = new byte[HeaderSize];
            int first = baseStream.Read(header, 0, HeaderSize);
            if (first <= 0)
            {
                return false;
            }
            ReadFully(header, first, HeaderSize);

            if (header[0] != 0x1f || header[1] != 0x8b)
            {
                throw new InvalidDataException("The magic number in GZip header is not correct.");
            }
            if (header[2] != 8)
            {
                throw new InvalidDataException("The compression method in GZip header is not deflate.");
            }

            byte flags = header[3];
            byte[] two = new byte[2];
            if ((flags & FlagExtra) != 0)
            {
                ReadFully(two, 0, 2);
                int extraLength = two[0] | (two[1] << 8);
                ReadFully(new byte[extraLength], 0, extraLength);
            }
            if ((flags & FlagName) != 0)
            {
                SkipZeroTerminated();
            }
            if ((flags & FlagComment) != 0)
            {
                SkipZeroTerminated();
            }
            if ((flags & FlagHeaderCrc) != 0)
            {
                ReadFully(two, 0, 2);
            }
            return true;
        }

        private void SkipZeroTerminated()
        {
            int b;
            do
            {
                b = baseStream.ReadByte();
                if (b < 0)
                {
                    throw new InvalidDataException("The GZip header is truncated.");
                }
            }
            while (b != 0);
        }

        private void ReadFully(byte[] buffer, int done, int count)
        {
            while (done < count)
            {
                int read = baseStream.Read(buffer, done, count - done);
                if (read <= 0)
                {
                    throw new InvalidDataException("The GZip header is truncated.");
                }
                done += read;
            }
        }

        private static void WriteUInt32(byte[] buffer, int offset, uint value)
        {
            buffer[offset] = (byte)value;
            buffer[offset + 1] = (byte)(value >> 8);
            buffer[offset + 2] = (byte)(value >> 16);
            buffer[offset + 3] = (byte)(value >> 24);
        }
    }

} // namespace Unity.IO.Compression
