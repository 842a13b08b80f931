using System.Security.Cryptography;
using System.Text;
using EllaRen.Core;

namespace EllaRen.SeriPort.Helper
{
    public static class LogicalOperations
    {
        public static string ChecksumHazirla(string data)
        {
            return SeriPort.ChecksumYazdir(data);
        }

        /// <summary>
        /// The serial number lies between the 7-character head (p, 0701, command byte) and the
        /// 2-character checksum.
        /// </summary>
        public static string SeriNoHesapla(string reply)
        {
            return reply.Substring(7, reply.Length - 9);
        }

        /// <summary>
        /// AES-256 in ECB mode, keyed by the 32 characters of CoreConstants.Random.
        /// </summary>
        public static string AesSifreliYazdir(string hex)
        {
            using (var aes = Aes.Create())
            {
                aes.Mode = CipherMode.ECB;
                aes.Padding = PaddingMode.Zeros;
                aes.Key = Encoding.ASCII.GetBytes(CoreConstants.Random);
                var data = hex.HexStr2ByteArray();
                using (var encryptor = aes.CreateEncryptor())
                    return Casts.ByteArray2HexString(encryptor.TransformFinalBlock(data, 0, data.Length));
            }
        }
    }
}
