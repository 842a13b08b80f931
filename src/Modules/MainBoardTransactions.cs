using System;
using System.Threading;
using EllaRen.Core;

using EllaRen.SeriPort.Helper;
using EllaRen.SeriPort.Komutlar;

namespace EllaRen.SeriPort.Modules
{
    public static class MainBoardTransactions
    {

        public static SerialPortResult<string> SeriNoCek()
        {
            var res = new SerialPortResult<string>
            {
                Data = "",
                IsSuccess = false,
                Message = "Seri Numarası Alınamadı."
            };

            var yaz = SeriPortConstants.SeriPortYaz(MainboardKomut.SeriNoCek);
            if (!yaz.IsSuccess) return res;

            // Waits 300 ms after the command before reading.
            Thread.Sleep(300);
            var oku = SeriPortConstants.SeriPortOku();
            if (!oku.IsSuccess) return res;
           
            var seriNo = LogicalOperations.SeriNoHesapla(oku.Data);
            CoreConstants.DeviceSerialNumberDegistir(seriNo);
            res.Data = CoreConstants.DeviceSerialNumber;
            res.IsSuccess = true;
            res.Message = "Cihaz Seri Numarası Başarıyla Alındı";
            return res;
        }

        /// <summary>
        /// Random fetches are retried, with 2 attempts in total for the "p0701DD0102E8" reply or
        /// for an exception. A null reply fails at once through the inner catch.
        /// </summary>
        public static SerialPortResult RandomCek()
        {
            var tekrar = 0;
            SerialPortResult res;
            SerialPortResult<string> oku;
            while (true)
            {
                res = new SerialPortResult
                {
                    IsSuccess = false,
                    Message = "Random Alınamadı."
                };

                var yaz = SeriPortConstants.SeriPortYaz(MainboardKomut.RandomCek);
                if (!yaz.IsSuccess) return res;
                Thread.Sleep(300);
                oku = SeriPortConstants.SeriPortOku();
                try
                {
                    if (oku.Data == "p0701DD0102E8")
                    {
                        tekrar++;
                        if (tekrar == 2)
                        {
                            res.IsSuccess = false;
                            res.Message = "Random Alınamadı.";
                            return res;
                        }
                        continue;
                    }
                    try
                    {
                        if (oku.Data.Length == 0)
                        {

                        }
                    }
                    catch (Exception)
                    {
                        res.IsSuccess = false;
                        res.Message = "Random Alınamadı.";
                        return res;
                    }

                    // A failed read or a "PC_0A algilanmadi" reply returns success without
                    // changing any random state.
                    if (!oku.IsSuccess || oku.Data.IndexOf("PC_0A algilanmadi", StringComparison.Ordinal) > -1)
                    {
                        res.IsSuccess = true;
                        return res;
                    }
                }
                catch (Exception)
                {

                    tekrar++;
                    if (tekrar == 2)
                    {
                        res.IsSuccess = false;
                        res.Message = "Random Alınamadı.";
                        return res;
                    }
                    continue;
                }
                break;
            }



            #region Oran hesapla

            // Only 41-character replies are accepted.
            if (oku.Data.Length == 41)
            {
                // This drops the first 7 characters and the last 1. A 41-character reply leaves 33
                // characters.
                var oran = oku.Data.Substring(7, oku.Data.Length - 8);
                // Two hex-digit offsets (oran[0] and oran[2], each times 2) pick two character
                // pairs, then Data[8] and Data[10] are added. The largest digit, F, gives offset
                // 30, so characters 30 and 31 still fall inside the 33.
                oran = oran.Substring(oran.Substring(0, 1).Hex2Int() * 2, 2) + oran.Substring(oran.Substring(2, 1).Hex2Int() * 2, 2) + oku.Data.Substring(8, 1) + oku.Data.Substring(10, 1);
                CoreConstants.SRandomDegistir(oran);
                // With the flag at 1, Yaz stops appending its checksum.
                CoreConstants.RamdomFlagDegistir(1);
                try
                {
                    CoreConstants.RandomDegistir(oku.Data.Substring(0, 32));
                }
                catch (Exception)
                {
                    res.IsSuccess = false;
                    res.Message = "Random Alınamadı.";
                    return res;
                }
                // RandomToplam is 4 characters from offset 12 plus 2 from offset 22.
                CoreConstants.RandomToplamDegistir(oku.Data.Substring(12, 4) + oku.Data.Substring(22, 2));
            }
            else
            {
                res.IsSuccess = false;
                res.Message = "Random Alınamadı.";
                return res;
            }
            res.IsSuccess = true;
            res.Message = "Random Başarıyla Alındı";
            #endregion


            return res;
        }

        /// <summary>
        /// Success only means some reply was read. Its content is not checked.
        /// </summary>
        public static SerialPortResult SeriportBaglantiKes()
        {
            var res = new SerialPortResult
            {
                IsSuccess = false,
                Message = ""
            };

            var yaz = SeriPortConstants.SeriPortYaz(MainboardKomut.SpBaglantiKes);
            if (!yaz.IsSuccess) return res;
            Thread.Sleep(300);
            var oku = SeriPortConstants.SeriPortOku();
            if (!oku.IsSuccess) return res;
            
            res.Message = "Seriport Bağlantısı Kapatıldı";
            res.IsSuccess = true;
            return res;
        }

        /// <summary>
        /// There is no sleep between write and read, so the 2 s read timeout is the only wait.
        /// </summary>
        public static SerialPortResult MainboardModulOnorOff(MainBoardModule modul, bool sifreliHaberlesme, bool modulAktif)
        {
            var sayac = 0;
            SerialPortResult res;
            SerialPortResult<string> oku;
            while (true)
            {
                SeriPortConstants.SerialPortTimeOutDegistir(2000);
                SeriPortConstants.FtdiTimeOutDegistir(2000);
                res = new SerialPortResult
                {
                    IsSuccess = false,
                    Message = modulAktif ? modul + " Aktif Edilemedi." : modul + " Kapatılamadı."
                };
                var yaz = SeriPortConstants.SeriPortYaz(MainboardKomut.ModulAktifDurum(modul, sifreliHaberlesme, modulAktif));
                if (!yaz.IsSuccess) return res;
                oku = SeriPortConstants.SeriPortOku();
                try
                {
                    // Any "Sif" reply resends the command. After the third such reply it gives up
                    // and sets ModulKartHatasiVarMi to "EVET".
                    if (oku.Data.IndexOf("Sif") != -1)
                    {
                        if (sayac == 2)
                        {
                            Degiskenlerr.ModulKartHatasiVarMi = "EVET";
                            return res;
                        }
                        sayac++;
                        continue;
                    }
                }
                catch
                {
                    RandomCek();
                    if (sayac == 2)
                    {
                        Degiskenlerr.ModulKartHatasiVarMi = "EVET";
                        return res;
                    }
                    sayac++;
                    continue;
                }
                break;
            }

            if (!oku.IsSuccess) return res;
            res.IsSuccess = oku.IsSuccess;
            res.Message = modulAktif ? modul + " Aktif Edildi." : modul + " Kapatıldı.";
            return res;
        }
    }
}
