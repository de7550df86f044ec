/*
 * Checks the uint bit-math extension methods with NUnit, pinning their expected results at
 * boundary inputs: zero, a lone high or low bit, all ones, and values around the 32-bit overflow
 * point.
 */
using NUnit.Framework;

namespace NBit.Tests
{
    [TestFixture]
    public class BitMathExtensionsTest
    {
        [Test]
        public void CountBits()
        {
            Assert.AreEqual(0, 0U.CountBits());
            Assert.AreEqual(1, 0x80000000U.CountBits());
            Assert.AreEqual(1, 0x00000001U.CountBits());
            Assert.AreEqual(32, 0xFFFFFFFFU.CountBits());
        }

        [Test]
        public void CountTrailingZeros()
        {
            // A zero input is expected to report the full 32-bit width.
            Assert.AreEqual(32, 0U.CountTrailingZeros());
            Assert.AreEqual(31, 0x80000000U.CountTrailingZeros());
            Assert.AreEqual(0, 0x00000001U.CountTrailingZeros());
            Assert.AreEqual(0, 0xFFFFFFFFU.CountTrailingZeros());
        }

        [Test]
        public void IsOddParity()
        {
            // Parity follows the count of set bits: 0x4 has one and 0x2A (101010) has three, so
            // both are odd, while 0x28 (101000) has two and 0 has none.
            Assert.IsTrue(0x00000004U.IsOddParity());
            Assert.IsTrue(0x0000002AU.IsOddParity());
            Assert.IsFalse(0U.IsOddParity());
            Assert.IsFalse(0x00000028U.IsOddParity());
        }

        [Test]
        public void IsPowerOf2()
        {
            Assert.IsTrue(0x80000000U.IsPowerOf2());
            Assert.IsTrue(0x00000002U.IsPowerOf2());
            Assert.IsTrue(0x00000001U.IsPowerOf2());
            Assert.IsFalse(0xFFFFFFFFU.IsPowerOf2());
            Assert.IsFalse(0x00000003U.IsPowerOf2());
            // Zero is expected not to count as a power of two.
            Assert.IsFalse(0x00000000U.IsPowerOf2());
        }

        [Test]
        public void ReverseBits()
        {
            // Reversal mirrors bit i to bit 31 - i, so 0x04C11DB7 maps to 0xEDB88320, the CRC-32
            // polynomial in reflected order.
            Assert.AreEqual(0xedb88320U, 0x04c11db7U.ReverseBits());
        }

        [Test]
        public void RoundUpToPowerOf2()
        {
            // Inputs above 0x80000000 have no 32-bit power of two at or above them, so the result
            // is expected to wrap to 0.
            Assert.AreEqual(0x00000000U, 0xFFFFFFFFU.RoundUpToPowerOf2());
            Assert.AreEqual(0x00000000U, 0x80000002U.RoundUpToPowerOf2());
            Assert.AreEqual(0x00000000U, 0x80000001U.RoundUpToPowerOf2());
            Assert.AreEqual(0x80000000U, 0x80000000U.RoundUpToPowerOf2());
            Assert.AreEqual(0x80000000U, 0x7FFFFFFFU.RoundUpToPowerOf2());
            Assert.AreEqual(0x00000004U, 0x00000003U.RoundUpToPowerOf2());
            Assert.AreEqual(0x00000002U, 0x00000002U.RoundUpToPowerOf2());
            Assert.AreEqual(0x00000001U, 0x00000001U.RoundUpToPowerOf2());
            // Zero rounds up to 1, the smallest power of two, rather than staying 0.
            Assert.AreEqual(0x00000001U, 0x00000000U.RoundUpToPowerOf2());
        }
    }
}
