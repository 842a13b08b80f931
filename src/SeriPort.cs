using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using EllaRen.Core;
using EllaRen.SeriPort.Helper;
using EllaRen.SeriPort.Komutlar;
using EllaRen.SeriPort.Modules;

namespace EllaRen.SeriPort
{
    /// <summary>
    /// Serial link to the board. FTDI D2XX access goes through the static MyFtdi handle, which is
    /// shared by every instance.
    /// </summary>
    public class SeriPort : System.IO.Ports.SerialPort
    {
        private IContainer components = null;

        public SeriPort()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Defaults only. SeriPortAc overwrites BaudRate from SeriPortConstants before each open.
        /// </summary>
        private void InitializeComponent()
        {
            BaudRate = 115200;
            DtrEnable = true;
            RtsEnable = true;
        }

        #region Properties

        /// <summary>
        /// One D2XX handle for the whole process, so every SeriPort instance opens, writes to and
        /// reads from the same device.
        /// </summary>
        public static FTDI MyFtdi = new FTDI();
        internal static FtdiResult MyFtdiResult = new FtdiResult { FtStatus = FTDI.FT_STATUS.FT_OK, Message = "Success", IsSuccess = true };

        #endregion

        #region Methods

        /// <summary>
        /// The 0x7B70 check runs first, so a device matching it wins even when a 232R device with
        /// ID 0x6001 is also attached.
        /// </summary>
        internal SerialPortResult<ConnectionType> FindConnectionType()
        {
            var res = new SerialPortResult<ConnectionType> { Message = "Baglanti Tipi Bulunamadı", IsSuccess = false };
            uint numOfDevices = 0;
            // If the count call fails, numOfDevices stays 0, the list is empty and the result is
            // UnKnow.
            MyFtdiResult = MyFtdi.GetNumberOfDevices(ref numOfDevices);

            var devices = new FTDI.FT_DEVICE_INFO_NODE[numOfDevices];
            MyFtdiResult = MyFtdi.GetDeviceList(devices);
            // Only the low 16 bits of the packed D2XX ID are compared.
            if (devices.Any(infoNode => (infoNode.ID & 0xFFFF) == 0x7B70))
            {
                res.IsSuccess = true;
                res.Message = "Bağlantı Tipi Bulundu : Comsuz";
                res.Data = ConnectionType.NotCom;
                return res;
            }
            if (devices.Any(infoNode => infoNode.Type == FTDI.FT_DEVICE.FT_DEVICE_232R && (infoNode.ID & 0xFFFF) == 0x6001))
            {
                res.IsSuccess = true;
                res.Message = "Bağlantı Tipi Bulundu : Comlu";
                res.Data = ConnectionType.Com;
                return res;
            }
            else
            {
                res.Data = ConnectionType.UnKnow;
                res.Message = "EllaRen Bulunamadı.";
                return res;
            }
        }

        internal SerialPortResult SeriPortAc()
        {
            var res = new SerialPortResult
            {
                IsSuccess = false,
                Message = ""
            };
            try
            {
                // Port settings are applied only while the port is closed. New SeriPortConstants
                // values take effect only after SeriPortKapat and a reopen.
                if (!IsOpen)
                {
                    PortName = SeriPortConstants.PortName;
                    BaudRate = SeriPortConstants.BaudRate;
                    // A timeout of 0 in SeriPortConstants means 300 ms here.
                    ReadTimeout = SeriPortConstants.SerialPortTimeOut == 0 ? 300 : SeriPortConstants.SerialPortTimeOut;
                    WriteTimeout = SeriPortConstants.SerialPortTimeOut == 0 ? 300 : SeriPortConstants.SerialPortTimeOut;
                    Open();
                    res.IsSuccess = true;
                    res.Message = "SeriPort Başarıtyla Açıldı";
                }
                else
                {
                    res.Message = "SeriPort Zaten Açık";
                }
            }
            catch (Exception exception)
            {

                res.Message = exception.Message;
            }

            return res;
        }

        public SerialPortResult SeriPortKapat()
        {
            var res = new SerialPortResult
            {
                IsSuccess = false,
                Message = ""
            };
            try
            {
                Close();
                res.IsSuccess = true;
                res.Message = "SeriPort Başarıtyla Kapatıldı";
            }
            catch (Exception e)
            {
                res.Message = e.Message;
            }
            return res;

        }

        internal SerialPortResult FtdiPortAc()
        {
            var res = new SerialPortResult
            {
                IsSuccess = false,
                Message = ""
            };
            try
            {
                if (!MyFtdi.IsOpen)
                {
                    MyFtdiResult = MyFtdi.OpenBySerialNumber(SeriPortConstants.FtdiSerialNumber);
                    if (MyFtdiResult.FtStatus != FTDI.FT_STATUS.FT_OK)
                    {
                        res.Message = "FTDI Port Açılamadı.";
                        return res;
                    }
                    res.IsSuccess = true;
                    res.Message = "FTDI Port Başarıtyla Açıldı.";
                }
                else
                {
                    res.Message = "FTDI Port Zaten Açık.";
                    res.IsSuccess = true;
                }

                // Baud rate and timeouts are applied on every call, including when the handle was
                // already open. This is how changed FtdiTimeOut values reach the device.
                MyFtdiResult = MyFtdi.SetBaudRate((uint)SeriPortConstants.BaudRate);
                if (MyFtdiResult.FtStatus != FTDI.FT_STATUS.FT_OK)
                {
                    res.IsSuccess = false;
                    res.Message = "BaudRate Set Edilemedi.";
                    return res;
                }
                MyFtdiResult = MyFtdi.SetTimeouts((uint)SeriPortConstants.FtdiTimeOut, (uint)SeriPortConstants.FtdiTimeOut);
                if (MyFtdiResult.FtStatus != FTDI.FT_STATUS.FT_OK)
                {
                    res.IsSuccess = false;
                    res.Message = "FTDI Timeouts Değiştirilemedi.";
                    return res;
                }

            }
            catch (Exception exception)
            {

                res.Message = exception.Message;
            }

            return res;
        }

        internal SerialPortResult Yaz(string data)
        {
            var res = new SerialPortResult
            {
                IsSuccess = false,
                Message = ""
            };
            try
            {
                if (!IsOpen)
                {
                    var portAc = SeriPortAc();
                    if (!portAc.IsSuccess)
                    {
                        res.Message = "Seriport Açılamadı. SeriPort Bağlantınızı Kontrol Ediniz. ";
                        return res;
                    }

                }
                // When RandomFlag is 1, data goes out unchanged. Otherwise the checksum of
                // everything after the first character is appended. WriteLine then adds NewLine.
                WriteLine(CoreConstants.RandomFlag == 1 ? data : data + LogicalOperations.ChecksumHazirla(data.Substring(1)));
                res.IsSuccess = true;
                res.Message = "SeriPort Yaz Başarılı, Data :" + data;
            }
            catch (TimeoutException)
            {

                res.Message = "Seriport Write Timeout";
            }
            catch (Exception e)
            {
                res.Message = e.Message;
            }
            return res;
        }

        internal SerialPortResult FtdiYaz(string data)
        {
            var res = new SerialPortResult
            {
                IsSuccess = false,
                Message = ""
            };
            uint numberOfBytesWritten = 0;
            try
            {
                if (!IsOpen)
                {
                    var portAc = FtdiPortAc();
                    if (!portAc.IsSuccess)
                    {
                        res.Message = "FTDI Port Açılamadı. EllaRen Bağlantınızı Kontrol Ediniz. ";
                        return res;
                    }

                }
                // The string length is used as the byte count, so data is expected to be
                // single-byte characters.
                MyFtdiResult = MyFtdi.Write(data, data.Length, ref numberOfBytesWritten);
                if (MyFtdiResult.FtStatus != FTDI.FT_STATUS.FT_OK || numberOfBytesWritten != data.Length)
                {
                    res.Message = "FTDI Port Yaz Başarısız, Data :" + data;
                    return res;
                }
                res.IsSuccess = true;
                res.Message = "FTDI Port Yaz Başarılı, Data :" + data;
            }
            catch (TimeoutException)
            {

                res.Message = "FTDI Port Write Timeout";
            }
            catch (Exception e)
            {
                res.Message = e.Message;
            }
            return res;
        }

        internal SerialPortResult<string> FindPortName()
        {
            var res = new SerialPortResult<string>
            {
                IsSuccess = false,
                Message = "",
                Data = ""
            };
            // Ports are tried in descending string order, so "COM9" comes before "COM10". The
            // first port whose reply contains "0701" wins.
            foreach (var p in SeriPort.GetPortNames().OrderByDescending(p => p))
            {
                SeriPortConstants.PortNameDegistir(p);
                SeriPortConstants.BaudRateDegistir(115200);

                Yaz(MainboardKomut.SeriNoCek);

                var deneOku = Oku();
                SeriPortKapat();
                // Data is null when the read failed.
                if (deneOku.Data == null || deneOku.Data.IndexOf("0701", StringComparison.Ordinal) <= -1) continue;
                res.Data = PortName;
                res.IsSuccess = true;
                res.Message = "PortName Bulundu";
                break;
            }
            return res;
        }

        /// <summary>
        /// Precondition: a device with low ID 0x7B70 must be attached, because First throws
        /// InvalidOperationException when none matches. Call it after FindConnectionType returns
        /// NotCom.
        /// </summary>
        internal SerialPortResult<string> FindFtdiSerialNumber()
        {
            var res = new SerialPortResult<string>
            {
                IsSuccess = false,
                Message = "",
                Data = ""
            };
            uint numOfDevices = 0;
            MyFtdiResult = MyFtdi.GetNumberOfDevices(ref numOfDevices);
            var devices = new FTDI.FT_DEVICE_INFO_NODE[numOfDevices];
            MyFtdiResult = MyFtdi.GetDeviceList(devices);
            var device = devices.First(infoNode => (infoNode.ID & 0xFFFF) == 0x7B70);
            res.IsSuccess = true;
            res.Message = "FTDI Seri Numarası Bulundu";
            res.Data = device.SerialNumber;
            return res;
        }

        internal SerialPortResult<string> Oku()
        {
            var res = new SerialPortResult<string>
            {
                IsSuccess = false,
                Message = ""
            };

            try
            {
                try
                {
                    // If ReadLine throws, including on timeout, the method returns IsSuccess true
                    // with Data null. The outer timeout branch is never reached from here, and
                    // callers tell a missing reply by null Data.
                    res.Data = ReadLine();
                }
                catch (Exception)
                {
                    res.IsSuccess = true;
                    res.Message = "SeriPort Oku Başarılı";
                    return res;
                }
                // An empty line or a "Sifreli Tanimsiz_ID" reply fetches a new random. The
                // returned Data is still the original reply, not the random.
                if (res.Data.Length == 0)
                {
                    var randomCek = MainBoardTransactions.RandomCek();
                    if (!randomCek.IsSuccess)
                    {
                        res.IsSuccess = false;
                        res.Message = "Random Alınamadı.";
                        return res;
                    }
                }
                else if (res.Data.IndexOf("Sifreli Tanimsiz_ID") > -1)
                {
                    var randomCek = MainBoardTransactions.RandomCek();
                    if (!randomCek.IsSuccess)
                    {
                        res.IsSuccess = false;
                        res.Message = "Random Alınamadı.";
                        return res;
                    }
                }

                res.IsSuccess = true;
                res.Message = "SeriPort Oku Başarılı";
            }
            catch (TimeoutException)
            {

                res.Message = "Seriport Read Timeout";
            }
            catch (Exception e)
            {
                res.Message = e.Message;
            }
            return res;
        }

        internal SerialPortResult<string> FtdiOku()
        {
            var res = new SerialPortResult<string>
            {
                IsSuccess = false,
                Message = ""
            };
            uint numberOfBytesRead = 0;
            uint numberOfBytesAvailable = 0;
            try
            {

                // Polls up to 5 times with no delay between polls. If no bytes are ever available,
                // Data stays null and IsSuccess false.
                for (var i = 0; i < 5; i++)
                {
                    MyFtdiResult = MyFtdi.GetRxBytesAvailable(ref numberOfBytesAvailable);
                    if (MyFtdiResult.FtStatus != FTDI.FT_STATUS.FT_OK)
                        continue;
                    else
                    {
                        if (numberOfBytesAvailable == 0) continue;

                        MyFtdi.Read(out var msg, numberOfBytesAvailable, ref numberOfBytesRead);
                        // Newlines are removed, so FtdiOku data has no line terminator, unlike
                        // ReadLine.
                        res.Data = msg.Replace("\n", "");
                        res.IsSuccess = true;
                        res.Message = "SeriPort Oku Başarılı";

                        if (res.Data.IndexOf("Sifreli Tanimsiz_ID", StringComparison.Ordinal) > -1)
                        {
                            var randomCek = MainBoardTransactions.RandomCek();
                            if (!randomCek.IsSuccess)
                            {
                                res.IsSuccess = false;
                                res.Message = "Random Alınamadı.";
                                return res;
                            }
                        }
                        break;
                    }
                }
            }
            catch (TimeoutException)
            {

                res.Message = "Seriport Read Timeout";
            }
            catch (Exception e)
            {
                res.Message = e.Message;
            }
            return res;
        }

        /// <summary>
        /// Requires data.Length &gt;= 13. The first character and the last 6 are dropped, then the
        /// last 6 of what remains are appended again before the checksum.
        /// </summary>
        private static string SeriPortSifreliDataHazirla(string data)
        {
            var replacedData = data.Substring(1, data.Length - 7);
            // This is the byte count plus one, written as 4 hex digits. For example, 20 hex chars
            // give 10 bytes, so degeri is 11 and the header is "000B".
            var degeri = replacedData.Length / 2 + 1;
            var random = replacedData.Substring(replacedData.Length - 6, 6);
            var chkdeger = ChecksumYazdir(replacedData);
            var sifreliData = LogicalOperations.AesSifreliYazdir(replacedData + random + chkdeger);
            return "e" + degeri.ToString("X4") + sifreliData + "\n";
        }
        /// <summary>
        /// Sums hex byte pairs and keeps the low byte as two hex digits. For example, "0A0B" gives
        /// 0x15, which is "15", and a sum of 0x1F3 gives "F3". An empty string gives "00", and an
        /// odd length throws.
        /// </summary>
        internal static string ChecksumYazdir(string chk)
        {
            var topla = 0;
            for (var j = 0; j < chk.Length; j = j + 2)
            {
                topla = topla + int.Parse(chk.Substring(j, 2), NumberStyles.HexNumber);
            }
            var toplamHexStr = topla.ToString("X2");
            return toplamHexStr.Substring(toplamHexStr.Length - 2, 2);
        }

        private static bool RandomFlagDuzenle(string data, SerialPortResult res, out string cs, out SerialPortResult yaz)
        {
            // A leading "p" clears the random flag. Any other prefix sets it.
            if (data.Substring(0, 1) == "p")
            {
                var rndFlgDegistir = SeriPortConstants.RandomFlagDegistir(false);
                if (rndFlgDegistir.IsSuccess)
                {
                    cs = null;
                    yaz = null;
                    return false;
                }
                else
                {
                    res.Message = "Random Flag Degistirilemedi.";
                    yaz = res;
                    cs = null;
                    return true;
                }
            }
            cs = string.Empty;
            var flagDegistir = SeriPortConstants.RandomFlagDegistir(true);
            if (!flagDegistir.IsSuccess)
            {
                res.Message = "Random Flag Degistirilemedi.";
                yaz = res;
                return true;
            }
            else
            {
                SeriPortSifreliDataHazirla(data);
                yaz = null;
                return false;
            }
        }

        #endregion
    }
}
