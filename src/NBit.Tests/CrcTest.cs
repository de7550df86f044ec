using System.Linq;
using System.Text;
using NUnit.Framework;

namespace NBit.Tests
{
    [TestFixture]
    public class CrcTest
    {
        /// <summary>
        /// Tests the "sanity" of the parity algorithm.
        /// </summary>
        [Test]
        public void Parity()
        {
            var crc = Crc.Parity;
            // A single-bit check: the result is 1 exactly when the byte has an odd number of set
            // bits.
            Assert.AreEqual(0U, crc.Compute(new byte[] { 0 })); // |    0 |
            Assert.AreEqual(1U, crc.Compute(new byte[] { 1 })); // |    1 |
            Assert.AreEqual(1U, crc.Compute(new byte[] { 2 })); // |   10 |
            Assert.AreEqual(0U, crc.Compute(new byte[] { 3 })); // |   11 |
        }

        /// <summary>
        /// Tests the "sanity" of the corresponding algorithm.
        /// </summary>
        [Test]
        public void Crc5Usb()
        {
            var crc = Crc.Crc5Usb;
            // "123456789" is the customary check input; each expected value is that algorithm's
            // catalogued check result.
            Assert.AreEqual(25, crc.Compute("123456789"));

            var value = crc.Begin();
            // Next takes an explicit bit count, so 8 bits plus 3 bits form an 11-bit message that
            // is not a whole number of bytes.
            value = crc.Next(value, 0x10, 8);
            value = crc.Next(value, 0x07, 3);
            Assert.AreEqual(0x05, crc.End(value));

            value = crc.Begin();
            value = crc.Next(value, 0x15, 8);
            value = crc.Next(value, 0x07, 3);
            Assert.AreEqual(0x1D, crc.End(value));
        }

        /// <summary>
        /// Tests the "sanity" of the corresponding algorithm.
        /// </summary>
        [Test]
        public void Crc8OneWire()
        {
            var crc = Crc.Crc8OneWire;
            Assert.AreEqual(0x1B, crc.Compute(new byte[] { 0xAA, 0xBB }));
            Assert.AreEqual(0x9C, crc.Compute(new byte[] { 0xEE, 0xFF }));
        }

        /// <summary>
        /// Tests the "sanity" of the corresponding algorithm.
        /// </summary>
        [Test]
        public void Crc14Kangaroo()
        {
            var crc = Crc.Crc14Kangaroo;
            var data = Encoding.ASCII.GetBytes("123456789");
            // The last argument is 7, so each byte contributes only 7 bits.
            Assert.AreEqual(0x1D66, crc.Compute(data, 0, data.Length, 7));

            // The appended bytes are the checksum split into 7-bit pieces, low first: 0x1D66 &
            // 0x7F = 0x66 and 0x1D66 >> 7 = 0x3A. A message followed by its own checksum yields
            // the fixed residue 0x307E.
            data = data.Concat(new byte[] { 0x66, 0x3A }).ToArray();
            Assert.AreEqual(0x307E, crc.Compute(data, 0, data.Length, 7));

            data = Encoding.ASCII.GetBytes("123");
            Assert.AreEqual(0x1255, crc.Compute(data, 0, data.Length, 7));

            // Same split for 0x1255: 0x55 and 0x24, giving the same residue as above.
            data = data.Concat(new byte[] { 0x55, 0x24 }).ToArray();
            Assert.AreEqual(0x307E, crc.Compute(data, 0, data.Length, 7));
        }

        /// <summary>
        /// Tests the "sanity" of the corresponding algorithm.
        /// </summary>
        [Test]
        public void Crc15Can()
        {
            var crc = Crc.Crc15Can;
            Assert.AreEqual(0x059E, crc.Compute("123456789"));
        }

        /// <summary>
        /// Tests the "sanity" of the corresponding algorithm.
        /// </summary>
        [Test]
        public void Crc16()
        {
            var crc = Crc.Crc16;
            Assert.AreEqual(62291, crc.Compute("Hello"));
            Assert.AreEqual(47933, crc.Compute("123456789"));
        }

        /// <summary>
        /// Tests the "sanity" of the corresponding algorithm.
        /// </summary>
        [Test]
        public void Crc16Ccitt()
        {
            var crc = Crc.Crc16Ccitt;
            // Empty input still yields 0xFFFF rather than 0.
            Assert.AreEqual(65535, crc.Compute(""));
            Assert.AreEqual(56026, crc.Compute("Hello"));
            Assert.AreEqual(15282, crc.Compute("Goodbye"));
            Assert.AreEqual(10673, crc.Compute("123456789"));
        }

        /// <summary>
        /// Tests the "sanity" of the corresponding algorithm.
        /// </summary>
        [Test]
        public void Crc16Modbus()
        {
            var crc = Crc.Crc16Modbus;
            Assert.AreEqual(62327, crc.Compute("Hello"));
            Assert.AreEqual(19255, crc.Compute("123456789"));
        }

        /// <summary>
        /// Tests the "sanity" of the corresponding algorithm.
        /// </summary>
        [Test]
        public void Crc16XModem()
        {
            var crc = Crc.Crc16XModem;
            Assert.AreEqual(52182, crc.Compute("Hello"));
            Assert.AreEqual(12739, crc.Compute("123456789"));
        }

        /// <summary>
        /// Tests the "sanity" of the corresponding algorithm.
        /// </summary>
        [Test]
        public void Crc32()
        {
            var crc = Crc.Crc32;
            Assert.AreEqual(4157704578, crc.Compute("Hello"));
            Assert.AreEqual(3421780262, crc.Compute("123456789"));
            Assert.AreEqual(1095738169, crc.Compute("The quick brown fox jumps over the lazy dog"));
            // Offset 1 and count 9 select "123456789" from the buffer, so the result matches the
            // full-string check value above.
            Assert.AreEqual(3421780262, crc.Compute(Encoding.ASCII.GetBytes("0123456789X"), 1, 9, 8));
        }

        /// <summary>
        /// Tests the "sanity" of the corresponding algorithm.
        /// </summary>
        [Test]
        public void Crc32Castagnoli()
        {
            var crc = Crc.Crc32Castagnoli;
            Assert.AreEqual(3808858755, crc.Compute("123456789"));
        }

        /// <summary>
        /// Tests the "sanity" of the corresponding custom CRC.
        /// </summary>
        [Test]
        public void NormalPolynomial()
        {
            // Polynomial 0x8005 written three ways must give the same result as Crc.Crc16.
            var crc = Crc.Custom(16, 0x8005, CrcFormat.Normal);
            Assert.AreEqual(47933, crc.Compute("123456789"));
        }

        /// <summary>
        /// Tests the "sanity" of the corresponding custom CRC.
        /// </summary>
        [Test]
        public void KoopmanPolynomial()
        {
            // Koopman form drops the implicit low bit and keeps the top one: (0x8005 >> 1) |
            // 0x8000 = 0xC002.
            var crc = Crc.Custom(16, 0xc002, CrcFormat.Koopman);
            Assert.AreEqual(47933, crc.Compute("123456789"));
        }

        /// <summary>
        /// Tests the "sanity" of the corresponding custom CRC.
        /// </summary>
        [Test]
        public void ReversedPolynomial()
        {
            // Reversed form is 0x8005 with its 16 bits mirrored: 0xA001.
            var crc = Crc.Custom(16, 0xa001, CrcFormat.Reversed);
            Assert.AreEqual(47933, crc.Compute("123456789"));
        }
    }
}
