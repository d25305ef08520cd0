namespace Unity.IO.Compression
{
    //
    // Tells a GZipStream whether it compresses what is written to it
    // or decompresses what is read from it.
    //
    public enum CompressionMode
    {
        Decompress = 0,
        Compress = 1
    }

} // namespace Unity.IO.Compression
