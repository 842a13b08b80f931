using EllaRen.Core;

namespace EllaRen.SeriPort
{
    /// <summary>
    /// Holds the link settings and the library's single SeriPort, to which every command is handed.
    /// </summary>
    public static class SeriPortConstants
    {
        public static readonly SeriPort Port = new SeriPort();

        /// <summary>
        /// Kept once found; setting it back to UnKnow makes the next read or write probe again.
        /// </summary>
        internal static ConnectionType BaglantiTipi = ConnectionType.UnKnow;

        public static string PortName { get; private set; }
        /// <summary>
        /// Holds 115200 until BaudRateDegistir is called.
        /// </summary>
        public static int BaudRate { get; private set; } = 115200;
        public static int SerialPortTimeOut { get; private set; }
        public static int FtdiTimeOut { get; private set; }
        public static string FtdiSerialNumber { get; private set; }

        public static void PortNameDegistir(string portName)
        {
            PortName = portName;
        }

        public static void BaudRateDegistir(int baudRate)
        {
            BaudRate = baudRate;
        }

        public static void SerialPortTimeOutDegistir(int timeOut)
        {
            SerialPortTimeOut = timeOut;
        }

        public static void FtdiTimeOutDegistir(int timeOut)
        {
            FtdiTimeOut = timeOut;
        }

        public static SerialPortResult RandomFlagDegistir(bool flag)
        {
            CoreConstants.RamdomFlagDegistir(flag ? 1 : 0);
            // Always reports success.
            return new SerialPortResult("Random Flag Degistirildi.", true);
        }

        public static SerialPortResult SeriPortYaz(string data)
        {
            BaglantiTipiBul();
            // Only NotCom goes through FTDI; Com and a still-unknown link both use the serial port
            // path.
            return BaglantiTipi == ConnectionType.NotCom ? Port.FtdiYaz(data) : Port.Yaz(data);
        }

        public static SerialPortResult<string> SeriPortOku()
        {
            BaglantiTipiBul();
            return BaglantiTipi == ConnectionType.NotCom ? Port.FtdiOku() : Port.Oku();
        }

        private static void BaglantiTipiBul()
        {
            // Probed only while unknown, so the device is looked up once per session.
            if (BaglantiTipi != ConnectionType.UnKnow) return;
            BaglantiTipi = Port.FindConnectionType().Data;
            if (BaglantiTipi == ConnectionType.NotCom)
            {
                // The FTDI serial number is looked up only for NotCom.
                FtdiSerialNumber = Port.FindFtdiSerialNumber().Data;
            }
            else if (BaglantiTipi == ConnectionType.Com)
            {
                var portBul = Port.FindPortName();
                // A failed lookup keeps the previous PortName.
                if (portBul.IsSuccess) PortNameDegistir(portBul.Data);
            }
        }
    }
}
