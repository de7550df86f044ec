namespace NBit
{
    /// <summary>
    /// The forms a CRC polynomial is written in.
    /// </summary>
    public enum CrcFormat
    {
        /// <summary>
        /// Most significant bit first, the x^width term left out (CRC-16: 0x8005).
        /// </summary>
        Normal,

        /// <summary>
        /// The normal form's width bits reversed (CRC-16: 0xA001).
        /// </summary>
        Reversed,

        /// <summary>
        /// The x^width term kept and the x^0 term left out (CRC-16: 0xC002).
        /// </summary>
        Koopman,
    }
}
