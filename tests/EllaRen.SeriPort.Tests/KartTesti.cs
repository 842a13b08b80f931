using System.Collections.Generic;
using EllaRen.Core;

namespace EllaRen.SeriPort.Tests
{
    /// <summary>
    /// Attaches the board to the FTDI stand-in afresh for each test; it records what it is sent
    /// and answers with the replies the test queued, then with nothing.
    /// </summary>
    public abstract class KartTesti
    {
        protected const string KartSeriNo = "ER000001";
        protected readonly List<string> Gonderilen = new List<string>();
        private readonly Queue<string> _cevaplar = new Queue<string>();

        protected KartTesti()
        {
            SeriPort.MyFtdi = new FTDI();
            SeriPortConstants.BaglantiTipi = ConnectionType.UnKnow;
            FTDI.BagliCihazlar = new List<FTDI.FT_DEVICE_INFO_NODE> { Cihaz(0x04037B70, KartSeriNo) };
            FTDI.Kart = komut =>
            {
                Gonderilen.Add(komut);
                return _cevaplar.Count > 0 ? _cevaplar.Dequeue() : null;
            };
            SeriPortConstants.RandomFlagDegistir(false);
            CoreConstants.RandomDegistir(null);
            Degiskenlerr.dil = null;
            Degiskenlerr.HitagTip = null;
            Degiskenlerr.CihazEllaRenPLUSMi = null;
            Degiskenlerr.ModulKartHatasiVarMi = null;
            Degiskenlerr.pro_transponder_mode = null;
        }

        protected static FTDI.FT_DEVICE_INFO_NODE Cihaz(uint id, string seriNo)
        {
            return new FTDI.FT_DEVICE_INFO_NODE { ID = id, Type = FTDI.FT_DEVICE.FT_DEVICE_232R, SerialNumber = seriNo };
        }

        protected void Cevapla(params string[] cevaplar)
        {
            foreach (var cevap in cevaplar) _cevaplar.Enqueue(cevap);
        }
    }
}
