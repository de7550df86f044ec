using System.Text;

namespace NBit
{
    /// <summary>
    /// A cyclic redundancy check of 1 to 32 bits, computed bit by bit.
    /// </summary>
    public class Crc
    {
        /// <summary>
        /// The parity of all bits.
        /// </summary>
        public static readonly Crc Parity = new Crc(1, 0x1, 0, false, 0);

        /// <summary>
        /// CRC-5/USB.
        /// </summary>
        public static readonly Crc Crc5Usb = new Crc(5, 0x05, 0x1F, true, 0x1F);

        /// <summary>
        /// CRC-8/1-Wire (Maxim).
        /// </summary>
        public static readonly Crc Crc8OneWire = new Crc(8, 0x31, 0x00, true, 0x00);

        /// <summary>
        /// CRC-14 of Kangaroo's 7-bit data.
        /// </summary>
        public static readonly Crc Crc14Kangaroo = new Crc(14, 0x03D1, 0x3FFF, true, 0x3FFF);

        /// <summary>
        /// CRC-15/CAN.
        /// </summary>
        public static readonly Crc Crc15Can = new Crc(15, 0x4599, 0, false, 0);

        /// <summary>
        /// CRC-16/ARC.
        /// </summary>
        public static readonly Crc Crc16 = new Crc(16, 0x8005, 0, true, 0);

        /// <summary>
        /// CRC-16/CCITT-FALSE.
        /// </summary>
        public static readonly Crc Crc16Ccitt = new Crc(16, 0x1021, 0xFFFF, false, 0);

        /// <summary>
        /// CRC-16/Modbus.
        /// </summary>
        public static readonly Crc Crc16Modbus = new Crc(16, 0x8005, 0xFFFF, true, 0);

        /// <summary>
        /// CRC-16/XModem.
        /// </summary>
        public static readonly Crc Crc16XModem = new Crc(16, 0x1021, 0, false, 0);

        /// <summary>
        /// CRC-32 (ISO-HDLC, as in Ethernet and ZIP).
        /// </summary>
        public static readonly Crc Crc32 = new Crc(32, 0x04C11DB7, 0xFFFFFFFF, true, 0xFFFFFFFF);

        /// <summary>
        /// CRC-32C (Castagnoli).
        /// </summary>
        public static readonly Crc Crc32Castagnoli = new Crc(32, 0x1EDC6F41, 0xFFFFFFFF, true, 0xFFFFFFFF);

        private readonly int width;
        private readonly uint mask;
        private readonly uint polynomial;
        private readonly uint initial;
        private readonly bool reflected;
        private readonly uint finalXor;

        private Crc(int width, uint polynomial, uint initial, bool reflected, uint finalXor)
        {
            this.width = width;
            // Width must be 1 to 32; the mask keeps the low width bits, e.g. 0xFFFF for 16.
            mask = uint.MaxValue >> (32 - width);
            // A reflected register shifts right, so it needs the polynomial's width bits reversed:
            // 0x8005 becomes 0xA001.
            this.polynomial = reflected ? polynomial.ReverseBits() >> (32 - width) : polynomial;
            this.initial = initial;
            this.reflected = reflected;
            this.finalXor = finalXor;
        }

        /// <summary>
        /// A reflected CRC with initial value 0 and final XOR 0, from a polynomial in the given form.
        /// </summary>
        public static Crc Custom(int width, uint polynomial, CrcFormat format)
        {
            // Every format is brought to the normal form here, because the constructor reverses it
            // again for the reflected register.
            if (format == CrcFormat.Reversed)
            {
                polynomial = polynomial.ReverseBits() >> (32 - width);
            }
            else if (format == CrcFormat.Koopman)
            {
                // Adds the x^0 term and drops x^width: 0xC002 becomes 0x18005, masked to 0x8005.
                polynomial = ((polynomial << 1) | 1) & (uint.MaxValue >> (32 - width));
            }

            return new Crc(width, polynomial, 0, true, 0);
        }

        /// <summary>
        /// The register's initial value.
        /// </summary>
        public uint Begin()
        {
            return initial;
        }

        /// <summary>
        /// Feeds the low bits of data into the register and returns the new register.
        /// </summary>
        public uint Next(uint value, uint data, int bits)
        {
            // The register passed in should come from Begin or Next; right shifts would pull any
            // bits above the width down into it.
            for (var i = 0; i < bits; i++)
            {
                if (reflected)
                {
                    // Reflected: data enters lowest bit first at bit 0.
                    value ^= (data >> i) & 1;
                    value = (value & 1) != 0 ? (value >> 1) ^ polynomial : value >> 1;
                }
                else
                {
                    // Normal: data enters highest of the given bits first and meets the register's
                    // top bit; only bit 0 of top is tested.
                    var top = (value >> (width - 1)) ^ (data >> (bits - 1 - i));
                    value = (top & 1) != 0 ? (value << 1) ^ polynomial : value << 1;
                }
            }

            // Left shifts push bits above the width, and they are cut only here.
            return value & mask;
        }

        /// <summary>
        /// The CRC of the register: its final XOR, cut to the width.
        /// </summary>
        public uint End(uint value)
        {
            return (value ^ finalXor) & mask;
        }

        /// <summary>
        /// The CRC of all bytes.
        /// </summary>
        public uint Compute(byte[] data)
        {
            return Compute(data, 0, data.Length, 8);
        }

        /// <summary>
        /// The CRC of the text's ASCII bytes.
        /// </summary>
        public uint Compute(string text)
        {
            // Encoding.ASCII turns characters outside ASCII into '?' before they reach the CRC.
            return Compute(Encoding.ASCII.GetBytes(text));
        }

        /// <summary>
        /// The CRC of the low bits of count bytes from offset.
        /// </summary>
        public uint Compute(byte[] data, int offset, int count, int bits)
        {
            var value = Begin();
            // With bits below 8, each byte's high bits are left out, as for 7-bit data.
            for (var i = offset; i < offset + count; i++)
            {
                value = Next(value, data[i], bits);
            }

            return End(value);
        }
    }
}
