namespace Unity.IO.Compression
{
    using System;

    //
    // This encoder is used when it is determined that the compressed output
    // is larger than the uncompressed input.  It also does not maintain any
    // history, since blocks constructed by this encoder do not even have
    // distances.
    //
    internal class CopyEncoder
    {
        //
        // Emitting a Copy block has a header of 3 bits, aligning to the
        // byte boundary, the block length as a WORD and the one's complement
        // of the block length.  This allows for 0xffff - 5 bytes of data
        // per copy block.
        //
        // We are a lttle more conservative and only pack 65531 bytes per block.
        //
        private const int PaddingSize = 5;
        private const int MaxUncompressedBlockSize = 65536;

        //
        // PUBLIC INTERFACE
        //
        // GetBlock will write copy blocks.  It is required with
        // isFinal set to true to emit the final block.  It may be called with
        // input as null to emit an empty block.
        //
        public void GetBlock(DeflateInput input, OutputBuffer output, bool isFinal)
        {
            int size = 0;

            if (input != null)
            {
                size = Math.Min(input.Count, output.FreeBytes - PaddingSize - output.BitsInBuffer);

                if (size > MaxUncompressedBlockSize - PaddingSize)
                {
                    size = MaxUncompressedBlockSize - PaddingSize;
                }
            }

            if (isFinal)
            {
                // The lowest bit of the 3-bit block header marks the final block.  The next 2
                // bits (value zero) indicate a copy block.
                output.WriteBits(3, 0x01);
            }
            else
            {
                // All 3 bits are 0, which is the non-final copy block header.
                output.WriteBits(3, 0);
            }

            output.FlushBits();

            WriteLenNLen((ushort)size, output);

            if (input != null && size > 0)
            {
                output.WriteBytes(input.Buffer, input.StartIndex, size);

                input.ConsumeBytes(size);
            }
        }

        private void WriteLenNLen(ushort len, OutputBuffer output)
        {
            output.WriteUInt16(len);
            ushort complement = (ushort)~len;
            output.WriteUInt16(complement);
        }
    }

} // namespace Unity.IO.Compression
