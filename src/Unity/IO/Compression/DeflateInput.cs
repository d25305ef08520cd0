namespace Unity.IO.Compression
{
    using System.Diagnostics;

    //
    // A window on the bytes still to be encoded: Count bytes of Buffer,
    // starting at StartIndex.  Encoders consume bytes from the front.
    //
    internal class DeflateInput
    {
        public byte[] Buffer { get; set; }

        public int StartIndex { get; set; }

        public int Count { get; set; }

        //
        // Moves the window past n bytes that have been encoded.
        //
        public void ConsumeBytes(int n)
        {
            Debug.Assert(n >= 0 && n <= Count, "We should not consume more bytes than we have");
            StartIndex += n;
            Count -= n;
        }
    }

} // namespace Unity.IO.Compression
