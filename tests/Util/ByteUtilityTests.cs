/*
 * Tests for the ByteUtility and HexEncoding helpers, covering hex text conversion both ways,
 * joining byte arrays, and swapping bytes in pairs.
 */
using com.dalrodor.util;
using Xunit;

namespace LMView.Tests.Util
{
    public class ByteUtilityTests
    {
        [Fact]
        public void HexTextRoundTripsAndSkipsSeparators()
        {
            Assert.Equal("0A1BFF", ByteUtility.ByteArrayToString(new byte[] { 0x0A, 0x1B, 0xFF }));
            Assert.Equal(new byte[] { 0x60, 0x03, 0x30 }, ByteUtility.GetByteArrayFromHexString("60:03 30\r\n"));
            int discarded;
            // The dash and the unpaired trailing C yield no byte, so the test expects two
            // discarded characters.
            Assert.Equal(new byte[] { 0xAB }, HexEncoding.GetBytes("AB-C", out discarded));
            Assert.Equal(2, discarded);
        }

        [Fact]
        public void CombineSkipsNullAndRegisterSwapKeepsOddByte()
        {
            Assert.Equal(new byte[] { 1, 2, 3 }, ByteUtility.Combine(new byte[] { 1 }, null, new byte[] { 2, 3 }));
            // Each pair is swapped, and the fifth byte, having no partner, stays last.
            Assert.Equal(new byte[] { 2, 1, 4, 3, 5 }, ByteUtility.ReverseBytesRegisterWise(new byte[] { 1, 2, 3, 4, 5 }));
        }
    }
}
