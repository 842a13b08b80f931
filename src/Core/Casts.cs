using System;
using System.Globalization;
using System.Text;

namespace EllaRen.Core
{
    public static class Casts
    {
        /// <summary>
        /// Two characters per byte, so an odd last character is dropped: "ABC" gives { 0xAB }. A
        /// non-hex pair throws FormatException.
        /// </summary>
        public static byte[] HexStr2ByteArray(this string hex)
        {
            var bytes = new byte[hex.Length / 2];
            for (var i = 0; i < bytes.Length; i++)
                bytes[i] = byte.Parse(hex.Substring(i * 2, 2), NumberStyles.HexNumber);
            return bytes;
        }

        public static string ByteArray2HexString(byte[] bytes)
        {
            var sb = new StringBuilder(bytes.Length * 2);
            foreach (var b in bytes) sb.Append(b.ToString("X2"));
            return sb.ToString();
        }

        /// <summary>
        /// No "0x" prefix is accepted; "FFFFFFFF" gives -1.
        /// </summary>
        public static int Hex2Int(this string hex)
        {
            return int.Parse(hex, NumberStyles.HexNumber);
        }
    }
}
