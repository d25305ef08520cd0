namespace Unity.IO.Compression
{
    using System;
    using System.Diagnostics;

    //
    // Collects encoded output in a fixed byte array.  Deflate packs bits
    // starting with the least significant bit of each byte, so bits are
    // gathered in bitBuf and moved out a whole byte at a time.
    //
    internal class OutputBuffer
    {
        private readonly byte[] byteBuffer;  // where the output goes
        private int pos;                     // next free byte in byteBuffer
        private uint bitBuf;                 // bits not yet written, lowest first
        private int bitCount;                // number of bits in bitBuf (always < 8 between calls)

        public OutputBuffer(byte[] output)
        {
            byteBuffer = output;
            pos = 0;
        }

        //
        // Bytes left in the array.
        //
        public int FreeBytes
        {
            get { return byteBuffer.Length - pos; }
        }

        //
        // Bytes still needed to flush the pending bits.  Callers reserve
        // this much room on top of what they mean to write.
        //
        public int BitsInBuffer
        {
            get { return (bitCount + 7) / 8; }
        }

        //
        // The array given to the constructor, and how many bytes at its
        // start are written.  Pending bits are not counted until flushed.
        //
        public byte[] Bytes
        {
            get { return byteBuffer; }
        }

        public int BytesWritten
        {
            get { return pos; }
        }

        //
        // Appends the n lowest bits of bits, least significant bit first.
        //
        public void WriteBits(int n, uint bits)
        {
            Debug.Assert(n >= 0 && n <= 24, "Bit count out of range");
            Debug.Assert((bits >> n) == 0, "Bits beyond n should be zero");

            bitBuf |= bits << bitCount;
            bitCount += n;
            while (bitCount >= 8)
            {
                byteBuffer[pos++] = (byte)bitBuf;
                bitBuf >>= 8;
                bitCount -= 8;
            }
        }

        //
        // Pads the pending bits with zeros up to the next byte boundary
        // and writes them.
        //
        public void FlushBits()
        {
            if (bitCount > 0)
            {
                byteBuffer[pos++] = (byte)bitBuf;
                bitBuf = 0;
                bitCount = 0;
            }
        }

        //
        // Writes a WORD, low byte first, on a byte boundary (as the
        // length fields of a copy block need).
        //
        public void WriteUInt16(ushort value)
        {
            FlushBits();
            byteBuffer[pos++] = (byte)value;
            byteBuffer[pos++] = (byte)(value >> 8);
        }

        //
        // Copies bytes as they are, on a byte boundary.
        //
        public void WriteBytes(byte[] byteArray, int offset, int count)
        {
            FlushBits();
            Buffer.BlockCopy(byteArray, offset, byteBuffer, pos, count);
            pos += count;
        }
    }

} // namespace Unity.IO.Compression
