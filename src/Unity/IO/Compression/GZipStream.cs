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
    // Compressing: what is written is kept until the stream is closed, then
    // the header, the body and the trailer are written.  The body is raw
    // deflate, or copy blocks when deflating would make it larger than the
    // input (or when there is no input, of which deflate writes nothing).
    //
    // Decompressing: the header is checked on the first Read, then the body
    // is inflated.  The trailer is not checked.
    //
    public class GZipStream : Stream
    {
        // ID1 ID2 CM=deflate FLG=0 MTIME=0 XFL=0 OS=unknown
        private static readonly byte[] Header = { 0x1f, 0x8b, 8, 0, 0, 0, 0, 0, 0, 0xff };

        // Input bytes per copy block; well under the 65531 a copy block can hold.
        private const int CopyChunkSize = 16384;

        // The 3-bit block header padded to a byte, then the length and its complement.
        private const int CopyBlockOverhead = 5;

        private readonly Stream baseStream;
        private readonly CompressionMode mode;
        private readonly bool leaveOpen;
        private readonly MemoryStream pending = new MemoryStream();
        private DeflateStream inflater;
        private bool closed;

        public GZipStream(Stream stream, CompressionMode mode)
            : this(stream, mode, false)
        {
        }

        public GZipStream(Stream stream, CompressionMode mode, bool leaveOpen)
        {
            this.baseStream = stream;
            this.mode = mode;
            this.leaveOpen = leaveOpen;
        }

        public override bool CanRead
        {
            get { return mode == CompressionMode.Decompress; }
        }

        public override bool CanWrite
        {
            get { return mode == CompressionMode.Compress; }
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

        public override void Flush()
        {
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            pending.Write(buffer, offset, count);
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            if (inflater == null)
            {
                byte[] header = new byte[Header.Length];
                baseStream.ReadExactly(header, 0, header.Length);
                if (header[0] != Header[0] || header[1] != Header[1] || header[2] != Header[2])
                {
                    throw new InvalidDataException("The magic number in GZip header is not correct.");
                }
                inflater = new DeflateStream(baseStream, SystemCompressionMode.Decompress, true);
            }
            return inflater.Read(buffer, offset, count);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && !closed)
            {
                closed = true;
                if (mode == CompressionMode.Compress)
                {
                    WriteMember();
                }
                if (inflater != null)
                {
                    inflater.Dispose();
                }
                if (!leaveOpen)
                {
                    baseStream.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        //
        // Writes the header, the body and the trailer for all that was written.
        //
        private void WriteMember()
        {
            byte[] input = pending.GetBuffer();
            int length = (int)pending.Length;
            baseStream.Write(Header, 0, Header.Length);

            MemoryStream deflated = new MemoryStream();
            using (DeflateStream deflater = new DeflateStream(deflated, SystemCompressionMode.Compress, true))
            {
                deflater.Write(input, 0, length);
            }
            if (deflated.Length > length || deflated.Length == 0)
            {
                WriteCopyBlocks(input, length);
            }
            else
            {
                baseStream.Write(deflated.GetBuffer(), 0, (int)deflated.Length);
            }

            // CRC-32 and the input length mod 2^32, both little-endian.
            byte[] trailer = new byte[8];
            BitConverter.TryWriteBytes(new Span<byte>(trailer, 0, 4), Crc32.HashToUInt32(new ReadOnlySpan<byte>(input, 0, length)));
            BitConverter.TryWriteBytes(new Span<byte>(trailer, 4, 4), (uint)length);
            baseStream.Write(trailer, 0, trailer.Length);
        }

        //
        // Stores the input as it is.  Each OutputBuffer is just large enough
        // for one block of at most CopyChunkSize input bytes, so we know
        // beforehand which block is the last one.
        //
        private void WriteCopyBlocks(byte[] input, int length)
        {
            DeflateInput deflateInput = new DeflateInput();
            deflateInput.Buffer = input;
            deflateInput.Count = length;

            CopyEncoder encoder = new CopyEncoder();
            bool isFinal;
            do
            {
                int size = Math.Min(deflateInput.Count, CopyChunkSize);
                isFinal = deflateInput.Count == size;

                OutputBuffer output = new OutputBuffer(new byte[size + CopyBlockOverhead]);
                encoder.GetBlock(deflateInput, output, isFinal);
                baseStream.Write(output.Bytes, 0, output.BytesWritten);
            }
            while (!isFinal);
        }
    }

} // namespace Unity.IO.Compression
