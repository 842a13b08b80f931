/*
 * Sends a transponder read command to a device over a serial port, waits, reads the reply and
 * turns it into a typed transponder model. TransponderOku and TransponderBul take the same steps:
 * they raise the serial and FTDI timeouts, write the command, sleep, read, and check a status code
 * at characters 4 to 7. On A501 they pass the reply to DefineTransponder. DefineTransponder
 * decodes the hex after the header into bytes and uses the first byte to pick a Hitag2, Texas 4C
 * or Texas 4D builder. Every result starts failed with an empty message, and only those builders
 * set success.
 */
using System.Threading;
using EllaRen.Core;
using EllaRen.Core.Enums;
using EllaRen.Core.Enums.Transponder;
using EllaRen.Core.Models;
using EllaRen.SeriPort.Komutlar.Transponder;

namespace EllaRen.SeriPort.Modules.Transponder
{
    public class TransponderTrasections
    {
        public static SerialPortResult<Core.Models.Transponder> TransponderOku()
        {
            SerialPortResult<Core.Models.Transponder> retVal = new SerialPortResult<Core.Models.Transponder>
            {
                IsSuccess = false,
                Message = ""
            };
            // The read below runs under these 25000 timeouts, and nothing in this method puts the
            // earlier values back before returning.
            SeriPortConstants.SerialPortTimeOutDegistir(25000);
            SeriPortConstants.FtdiTimeOutDegistir(25000);
            SerialPortResult writeSonuc = SeriPortConstants.SeriPortYaz(TransponderKomut.TransponderOku());
            // The 500 ms pause comes before any reply is read, and it happens even when the write
            // failed.
            Thread.Sleep(500);
            // A failed write only sets the message; the read still runs. An A500, A501 or A502
            // reply replaces this message, and any other outcome keeps it.
            if (!writeSonuc.IsSuccess)
            {
                retVal.Message = "Transponder Oku Komutu Yazılamadı";
            }

            SerialPortResult<string> replyData = SeriPortConstants.SeriPortOku();
            // The length check guards Substring(4, 4). A failed read or a reply shorter than 8
            // characters returns the initial failed result.
            if (replyData.IsSuccess && replyData.Data.Length >= 8)
            {
                // Characters 4 to 7 of the reply hold the status code. A code other than A500, A501
                // or A502 leaves IsSuccess false and the message unchanged.
                switch (replyData.Data.Substring(4, 4))
                {
                    case "A501":
                        // Success here depends on DefineTransponder, so an A501 reply whose type
                        // byte has no builder still returns IsSuccess false.
                        var transponderReadResult = DefineTransponder(replyData.Data);
                        retVal.Data = transponderReadResult.Data;
                        retVal.IsSuccess = transponderReadResult.IsSuccess;
                        retVal.Message = transponderReadResult.Message;
                        break;
                    case "A500":
                        retVal.Message = "Transponder Okuma Başarısız";
                        break;
                    case "A502":
                        retVal.Message = "Transponder Okuma Başarısız - (Transponder Kilitli)";
                        break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Repeats TransponderOku step for step, with the same command, timeouts, pause and status
        /// handling, so both give the same result for the same reply.
        /// </summary>
        public static SerialPortResult<Core.Models.Transponder> TransponderBul()
        {
            SerialPortResult<Core.Models.Transponder> retVal = new SerialPortResult<Core.Models.Transponder>
            {
                IsSuccess = false,
                Message = ""
            };

            SeriPortConstants.SerialPortTimeOutDegistir(25000);
            SeriPortConstants.FtdiTimeOutDegistir(25000);
            SerialPortResult writeSonuc = SeriPortConstants.SeriPortYaz(TransponderKomut.TransponderOku());
            Thread.Sleep(500);
            if (!writeSonuc.IsSuccess)
            {
                retVal.Message = "Transponder Oku Komutu Yazılamadı";
            }
            SerialPortResult<string> replyData = SeriPortConstants.SeriPortOku();
            if (replyData.IsSuccess && replyData.Data.Length >= 8)
            {
                switch (replyData.Data.Substring(4, 4))
                {
                    case "A501":
                        var transponderReadResult = DefineTransponder(replyData.Data);
                        retVal.Data = transponderReadResult.Data;
                        retVal.IsSuccess = transponderReadResult.IsSuccess;
                        retVal.Message = transponderReadResult.Message;
                        break;
                    case "A500":
                        retVal.Message = "Transponder Okuma Başarısız";
                        break;
                    case "A502":
                        retVal.Message = "Transponder Okuma Başarısız - (Transponder Kilitli)";
                        break;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Expects the full reply including the 8-character header. Hex from index 8 onward becomes
        /// bytes, two characters per byte, so byte k comes from characters 8+2k and 9+2k; byte 0 is
        /// the read type.
        /// </summary>
        public static SerialPortResult<Core.Models.Transponder> DefineTransponder(string transponderData)
        {
            byte[] transponderDataBy =
                Core.Casts.HexStr2ByteArray(transponderData.Substring(8));
            SerialPortResult<Core.Models.Transponder> retval = new SerialPortResult<Core.Models.Transponder>
            {
                IsSuccess = false,
                Message = ""
            };
            // Every listed type other than Tiri40Bit, Tiri4C and Tiri4D ends in a bare break, as
            // does any value not listed. Those cases return the failed result with an empty
            // message and no data.
            switch ((TransponderReadTypes)transponderDataBy[0])
            {
                case TransponderReadTypes.ReadNoData:
                case TransponderReadTypes.TiriSingleAttempt:
                case TransponderReadTypes.TiriRegular:
                case TransponderReadTypes.Tiri2048Retry:
                case TransponderReadTypes.TiriArka:
                case TransponderReadTypes.Tiri4CAttempts:
                case TransponderReadTypes.TiriTpxOcak:
                case TransponderReadTypes.TiriTpxOcakSinifUc:
                    break;
                case TransponderReadTypes.Tiri40Bit:
                    TransponderHitag2(transponderDataBy, retval);
                    break;
                case TransponderReadTypes.Tiri4C:
                    Transponder4C(retval);
                    break;
                case TransponderReadTypes.Tiri4D:
                    Transponder4D(transponderDataBy, retval);
                    break;
                case TransponderReadTypes.TPXOcakNoOcak:
                case TransponderReadTypes.TPXOcakSinifSifirIki:
                case TransponderReadTypes.TPXOcakSinifUc:
                    break;
                case TransponderReadTypes.PriusReadIndex0:
                case TransponderReadTypes.PriusReadIndex3:
                case TransponderReadTypes.PriusReadIndex8:
                    break;
                case TransponderReadTypes.S6252:
                case TransponderReadTypes.S6253:
                case TransponderReadTypes.S6354:
                case TransponderReadTypes.S6355:
                case TransponderReadTypes.S6804:
                case TransponderReadTypes.S6805:
                case TransponderReadTypes.XeroxSOOcak:
                case TransponderReadTypes.XeroxSTOOcak:
                case TransponderReadTypes.SOOokSto:
                case TransponderReadTypes.SOOokNoSto:
                case TransponderReadTypes.XeroxS0O1:
                case TransponderReadTypes.XeroxS7T1:
                case TransponderReadTypes.XeroxS7TO:
                    break;
                case TransponderReadTypes.Hitag1000G:
                    break;
            }

            return retval;
        }

        private static void Transponder4C(SerialPortResult<Core.Models.Transponder> retval)
        {
            // The 4C result takes nothing from the reply bytes; the model is built with its
            // defaults and still reported as a success.
            Texas4C texas4C = new Texas4C();
            retval.Data = texas4C;
            retval.IsSuccess = true;
            retval.Message = "Read Transponder Success";
        }

        private static void Transponder4D(byte[] transponderDataBy, SerialPortResult<Core.Models.Transponder> retval)
        {
            // Reads bytes up to index 51, so the reply needs at least 52 data bytes (104 hex
            // characters after the header). Response joins bytes 46–48 and 49–51 as two hex
            // groups; for example, bytes 12 34 56 and 78 9A BC give "123456 - 789ABC". ChipTpx is
            // true only when byte 7 equals 0x76.
            Texas4D texas4D = new Texas4D()
            {
                Texas4DTypes = (Texas4DTypes)transponderDataBy[1],
                Modes = (TexasModes)transponderDataBy[5],
                Response =
                    transponderDataBy[46].ToString("X2") + transponderDataBy[47].ToString("X2") +
                    transponderDataBy[48].ToString("X2") + " - " +
                    transponderDataBy[49].ToString("X2") +
                    transponderDataBy[50].ToString("X2") + transponderDataBy[51].ToString("X2"),
                ChipTpx = transponderDataBy[7] == 0x76,
                KilitliTpx = transponderDataBy[34] == 1, //1=kilitli
            };
            texas4D.Dst4DDataSet(1, transponderDataBy[20].ToString("X2"));
            texas4D.Dst4DDataSet(2, transponderDataBy[21].ToString("X2"));
            // Field 3 is bytes 23 to 26 joined as eight hex characters, and byte 22 is not used.
            // Field 4 is always the fixed text shown below.
            texas4D.Dst4DDataSet(3,
                transponderDataBy[23].ToString("X2") + transponderDataBy[24].ToString("X2") +
                transponderDataBy[25].ToString("X2") + transponderDataBy[26].ToString("X2"));
            texas4D.Dst4DDataSet(4, "XXXXXXXXXX");
            // Byte 34 feeds both KilitliTpx above and the lock info here, so the two are always
            // derived from the same value.
            texas4D.Dst4DLockInfoSet(transponderDataBy[34]);
            retval.IsSuccess = true;
            retval.Message = "Read Transponder Success";
            retval.Data = texas4D;
        }

        private static void TransponderHitag2(byte[] transponderDataBy, SerialPortResult<Core.Models.Transponder> retval)
        {
            // The whole decoded array is turned back into hex. At two characters per byte,
            // Substring(40, 8) below covers data bytes 20 to 23, which are characters 48 to 55 of
            // the original reply.
            string transponderHexData = Core.Casts.ByteArray2HexString(transponderDataBy);
            // Type comes from byte 4, the encryption mode from byte 7 and the transponder mode
            // from byte 8, each mapped by the HitagEnumHelpers lookups.
            Hitag hitag = new Hitag()
            {
                Type = Core.Enums.HitagEnumHelpers.TypeBul(transponderDataBy[4]),
                TransponderModu = Core.Enums.HitagEnumHelpers.FindMode(transponderDataBy[8]),
                EncryptMode = Core.Enums.HitagEnumHelpers.HitagEncFind(transponderDataBy[7])
            };
            hitag.TransponderDataSet(transponderHexData.Substring(40, 8));
            retval.Data = hitag;
            retval.IsSuccess = true;
            retval.Message = "Read Transponder Success";
        }
    }
}
