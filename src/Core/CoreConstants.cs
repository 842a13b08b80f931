namespace EllaRen.Core
{
    /// <summary>
    /// State of the board session: its serial number and the random it handed out for encrypted commands.
    /// </summary>
    public static class CoreConstants
    {
        /// <summary>
        /// Set to 1 by a successful RandomCek and by SeriPortConstants.RandomFlagDegistir(true).
        /// </summary>
        public static int RandomFlag { get; private set; }
        public static string DeviceSerialNumber { get; private set; }
        /// <summary>
        /// Used as the AES key by AesSifreliYazdir. A successful RandomCek keeps the first 32 reply
        /// characters here, "p" included.
        /// </summary>
        public static string Random { get; private set; }
        public static string SRandom { get; private set; }
        public static string RandomToplam { get; private set; }

        public static void RamdomFlagDegistir(int randomFlag)
        {
            RandomFlag = randomFlag;
        }

        public static void DeviceSerialNumberDegistir(string deviceSerialNumber)
        {
            DeviceSerialNumber = deviceSerialNumber;
        }

        public static void RandomDegistir(string random)
        {
            Random = random;
        }

        public static void SRandomDegistir(string sRandom)
        {
            SRandom = sRandom;
        }

        public static void RandomToplamDegistir(string randomToplam)
        {
            RandomToplam = randomToplam;
        }
    }
}
