using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;
using EllaRen.Core;
using EllaRen.Core.Models;
using EllaRen.SeriPort.Komutlar.Transponder;

namespace EllaRen.SeriPort.Modules.Transponder.DetayliOkuma
{
    /// <summary>
    /// Each call raises the shared serial and FTDI timeouts and leaves them raised after returning.
    /// </summary>
    public static class DetayliOkumaYazmaPhilips7935
    {

        /// <summary>
        /// Reply layout: characters 4 to 7 hold the status. A501 means success, A500 failure and
        /// A502 locked. Any other code keeps the default failure message.
        /// </summary>
        public static SerialPortResult<Pcf7935> ReadPcf7935()
        {
            var tagData = new Pcf7935();
            var res = new SerialPortResult<Pcf7935>
            {
                Data = tagData,
                IsSuccess = false,
                Message = "Transponder Okuma Başarısız"
            };
            SeriPortConstants.SerialPortTimeOutDegistir(25000);
            SeriPortConstants.FtdiTimeOutDegistir(25000);
            var yaz = SeriPortConstants.SeriPortYaz(DetayliOkumaYazmaPcf7935Komut.Pcf7930_31_35Read());
            // A failed write does not stop the method, and the reply is still read.
            Thread.Sleep(400);
            if (!yaz.IsSuccess)
            {
                res.Message = "Transponder Oku Komutu Yazılamadı";
            }
            var oku = SeriPortConstants.SeriPortOku();
            // A reply containing "\0\r", or one too short for the status slice, counts as failure.
            if (!oku.IsSuccess || oku.Data.Length < 8 || oku.Data.IndexOf("\0\r", System.StringComparison.Ordinal) >= 0) return res;
            switch (oku.Data.Substring(4, 4))
            {
                case "A501":
                    if (oku.Data.Length < 264) break;
                    res.Message = "Transponder Okuma Başarılı";
                    res.IsSuccess = true;
                    // 256 hex characters from offset 8 are the 128 data bytes, copied into the tag
                    // from position 0.
                    res.Data.PcfDataSet(oku.Data.Substring(8, 256).HexStr2ByteArray(), 0, 0, 128);
                    break;
                case "A500":
                    res.Message = "Transponder Okuma Başarısız";
                    break;
                case "A502":
                    res.Message = "Transponder Okuma Başarısız (Transponder Kilitli)";
                    break;
            }
            return res;
        }
        public static SerialPortResult WriteBlockPcf7935(List<string> blockData, bool havePassword, string password)
        {
            var res = new SerialPortResult
            {
                IsSuccess = false,
                Message = ""
            };
            // Block writes get 50 s, twice the read timeout.
            SeriPortConstants.SerialPortTimeOutDegistir(50000);
            SeriPortConstants.FtdiTimeOutDegistir(50000);
            var yaz = SeriPortConstants.SeriPortYaz(DetayliOkumaYazmaPcf7935Komut.pcf7930_31_35BlockWrite(blockData, havePassword, password));
            Thread.Sleep(300);
            if (!yaz.IsSuccess)
            {
                res.Message = "Transponder Yaz Komutu Yazılamadı";
            }
            var oku = SeriPortConstants.SeriPortOku();
            if (!oku.IsSuccess || oku.Data.Length < 8) return res;
            switch (oku.Data.Substring(4, 4))
            {
                case "A501":
                    res.Message = "Transponder Yazma Başarılı";
                    res.IsSuccess = true;
                    break;
                case "A500":
                    res.Message = "Transponder Yazma Başarısız";
                    break;
                case "A502":
                    res.Message = "Transponder Yazma Başarısız (Transponder Kilitli)";
                    break;
            }
            return res;
        }


        public static SerialPortResult WriteBlockBytePcf7935(List<string> byteData, bool havePassword, string password, byte blockNo)
        {
            var res = new SerialPortResult
            {
                IsSuccess = false,
                Message = ""
            };
            SeriPortConstants.SerialPortTimeOutDegistir(25000);
            SeriPortConstants.FtdiTimeOutDegistir(25000);
            var yaz = SeriPortConstants.SeriPortYaz(DetayliOkumaYazmaPcf7935Komut.Pcf7930_31_35BlockByteWrite(byteData, havePassword, password, blockNo));
            Thread.Sleep(300);
            if (!yaz.IsSuccess)
            {
                res.Message = "Transponder Yaz Komutu Yazılamadı";
            }
            var oku = SeriPortConstants.SeriPortOku();
            if (!oku.IsSuccess || oku.Data.Length < 8) return res;
            switch (oku.Data.Substring(4, 4))
            {
                case "A501":
                    res.Message = "Transponder Yazma Başarılı";
                    res.IsSuccess = true;
                    break;
                case "A500":
                    res.Message = "Transponder Yazma Başarısız";
                    break;
                case "A502":
                    res.Message = "Transponder Yazma Başarısız (Transponder Kilitli)";
                    break;
            }
            return res;
        }

        public static SerialPortResult<string> ChallengeResponse(string challenge)
        {
            var res = new SerialPortResult<string>
            {
                IsSuccess = false,
                Message = "Transponder Challenge - Response Başarısız",
            };
            SeriPortConstants.SerialPortTimeOutDegistir(25000);
            SeriPortConstants.FtdiTimeOutDegistir(25000);
            var yaz = SeriPortConstants.SeriPortYaz(DetayliOkumaYazmaPcf7935Komut.pcf7930_31_35ChallengeResponse(challenge));
            Thread.Sleep(300);
            if (!yaz.IsSuccess)
            {
                res.Message = "Transponder Oku Komutu Yazılamadı";

            }
            var oku = SeriPortConstants.SeriPortOku();
            if (!oku.IsSuccess || oku.Data.Length < 8 || oku.Data.IndexOf("\0\r", System.StringComparison.Ordinal) >= 0) return res;
            switch (oku.Data.Substring(4, 4))
            {
                case "A501":
                    if (oku.Data.Length < 20) break;
                    res.Message = "Transponder Okuma Başarılı";
                    res.IsSuccess = true;
                    // The response is 12 hex characters, which is 6 bytes, taken after the status
                    // code.
                    res.Data = oku.Data.Substring(8, 12);
                    break;
                case "A500":
                    res.Message = "Transponder Okuma Başarısız";
                    break;
                case "A502":
                    res.Message = "Transponder Okuma Başarısız (Transponder Kilitli)";
                    break;
            }
            return res;
        }
    }
}
