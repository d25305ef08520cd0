using System;
using System.Text;
using Xunit;

// E4: LevelMaker.Compress / Decompress turn level text into a key and back.
public class LevelKeyTests
{
    [Fact]
    public void ShortLevelRoundTripsThroughCopyBlocks()
    {
        // Too short and varied for deflate to gain anything, so the body is stored as is.
        string level = "Wood#0#1#2|?3?5?1?Köprübaşı?0";

        string key = LevelMaker.Compress(level);

        Assert.Equal(level, LevelMaker.Decompress(key));
        byte[] bytes = Convert.FromBase64String(key);
        Assert.Equal(Encoding.UTF8.GetByteCount(level), BitConverter.ToInt32(bytes, 0));
        Assert.Equal(0, (bytes[4 + 10] >> 1) & 3);   // block type 00: stored
    }

    [Fact]
    public void LongRepetitiveLevelRoundTripsToAMuchShorterKey()
    {
        var text = new StringBuilder();
        for (int i = 0; i < 100; i++)
        {
            text.Append("Stone#").Append(i % 4).Append("#1#2#0#0#0#0#1#1#1|?3?5?1?Köprübaşı?0?0?0\n");
        }
        string level = text.ToString();

        string key = LevelMaker.Compress(level);

        Assert.Equal(level, LevelMaker.Decompress(key));
        Assert.True(key.Length * 10 < level.Length, key.Length + " vs " + level.Length);
    }

    [Theory]
    [InlineData(new byte[] { 1, 2 })]                  // shorter than the length prefix
    [InlineData(new byte[] { 0xff, 0xff, 0xff, 0xff })] // negative length prefix
    public void DecompressRefusesAKeyWithoutAValidLengthPrefix(byte[] bytes)
    {
        Assert.Throws<FormatException>(() => LevelMaker.Decompress(Convert.ToBase64String(bytes)));
    }
}
