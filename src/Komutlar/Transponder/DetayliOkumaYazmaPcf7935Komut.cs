using System.Collections.Generic;

namespace EllaRen.SeriPort.Komutlar.Transponder
{
    public static class DetayliOkumaYazmaPcf7935Komut
    {
        private const string ReadKomut = MainboardKomut.Baslik + "30";
        private const string BlockWriteKomut = MainboardKomut.Baslik + "31";
        private const string BlockByteWriteKomut = MainboardKomut.Baslik + "32";
        private const string ChallengeResponseKomut = MainboardKomut.Baslik + "33";

        public static string Pcf7930_31_35Read()
        {
            return ReadKomut;
        }

        public static string pcf7930_31_35BlockWrite(List<string> blockData, bool havePassword, string password)
        {
            // Blocks are joined with no separator or count, so their lengths are never checked.
            // Password AABBCCDD with "00112233" and "44556677" gives
            // "p07013101AABBCCDD0011223344556677".
            return BlockWriteKomut + Sifre(havePassword, password) + string.Concat(blockData);
        }

        public static string Pcf7930_31_35BlockByteWrite(List<string> byteData, bool havePassword, string password, byte blockNo)
        {
            // The block number sits between password and bytes: no password, block 5, "11" and
            // "22" give "p07013200051122".
            return BlockByteWriteKomut + Sifre(havePassword, password) + blockNo.ToString("X2") + string.Concat(byteData);
        }

        public static string pcf7930_31_35ChallengeResponse(string challenge)
        {
            return ChallengeResponseKomut + challenge;
        }

        /// <summary>
        /// "01" and the password when there is one, else "00".
        /// </summary>
        private static string Sifre(bool havePassword, string password)
        {
            // Without a password the password text is not sent, whatever it holds.
            return havePassword ? "01" + password : "00";
        }
    }
}
