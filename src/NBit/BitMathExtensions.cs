namespace NBit
{
    /// <summary>
    /// Bit math on <see cref="uint"/> values.
    /// </summary>
    public static class BitMathExtensions
    {
        /// <summary>
        /// Counts the bits that are set.
        /// </summary>
        public static int CountBits(this uint value)
        {
            // Each 2-bit pair now holds its own count, 0 to 2.
            value -= (value >> 1) & 0x55555555U;
            value = (value & 0x33333333U) + ((value >> 2) & 0x33333333U);
            // Masking once after the add is enough, since a byte count of at most 8 never carries
            // into the next byte.
            value = (value + (value >> 4)) & 0x0F0F0F0FU;
            // The multiply sums all four byte counts into the top byte; the total, at most 32,
            // fits there.
            return (int)((value * 0x01010101U) >> 24);
        }

        /// <summary>
        /// Counts the zero bits below the lowest set bit; 32 for 0.
        /// </summary>
        public static int CountTrailingZeros(this uint value)
        {
            // Keeps only the lowest set bit, then turns it into the bits below it: 12 gives 4,
            // then 3, so 2. For 0 the subtraction wraps to all ones, hence 32.
            return ((value & (0U - value)) - 1).CountBits();
        }

        /// <summary>
        /// Tells whether an odd number of bits is set.
        /// </summary>
        public static bool IsOddParity(this uint value)
        {
            return (value.CountBits() & 1) == 1;
        }

        /// <summary>
        /// Tells whether exactly one bit is set.
        /// </summary>
        public static bool IsPowerOf2(this uint value)
        {
            return value != 0 && (value & (value - 1)) == 0;
        }

        /// <summary>
        /// Reverses the order of the 32 bits.
        /// </summary>
        public static uint ReverseBits(this uint value)
        {
            value = ((value >> 1) & 0x55555555U) | ((value & 0x55555555U) << 1);
            value = ((value >> 2) & 0x33333333U) | ((value & 0x33333333U) << 2);
            value = ((value >> 4) & 0x0F0F0F0FU) | ((value & 0x0F0F0F0FU) << 4);
            value = ((value >> 8) & 0x00FF00FFU) | ((value & 0x00FF00FFU) << 8);
            return (value >> 16) | (value << 16);
        }

        /// <summary>
        /// Gives the smallest power of 2 not below the value: 1 for 0, and 0 where it would overflow.
        /// </summary>
        public static uint RoundUpToPowerOf2(this uint value)
        {
            if (value == 0)
            {
                return 1;
            }

            // Stepping down first keeps exact powers: 8 becomes 7, smears to 7, returns 8; 5
            // becomes 4, smears to 7, returns 8.
            value--;
            value |= value >> 1;
            value |= value >> 2;
            value |= value >> 4;
            value |= value >> 8;
            value |= value >> 16;
            // Above 2^31 the smear gives all ones and the add wraps to 0.
            return value + 1;
        }
    }
}
