using EllaRen.Core;
using EllaRen.SeriPort.Modules;
using Xunit;

namespace EllaRen.SeriPort.Tests
{
    public class MainBoardTests : KartTesti
    {
        /// <summary>
        /// 41 characters. Random keeps the first 32, "p0701DD" included.
        /// </summary>
        internal const string RandomCevabi = "p0701DD123456789ABCDEF0123456789ABCDEF01X";

        [Fact]
        public void SeriNoCek_CevaptakiSeriNumarasiniDondurur()
        {
            Cevapla("p070101ER12345AB");

            var res = MainBoardTransactions.SeriNoCek();

            Assert.True(res.IsSuccess);
            Assert.Equal("ER12345", res.Data);
            Assert.Equal("ER12345", CoreConstants.DeviceSerialNumber);
            Assert.Equal(new[] { "p070101" }, Gonderilen);
        }

        [Fact]
        public void RandomCek_41KarakterlikCevabiSaklar()
        {
            Cevapla(RandomCevabi);

            var res = MainBoardTransactions.RandomCek();

            Assert.True(res.IsSuccess);
            Assert.Equal(new[] { "p0701DD" }, Gonderilen);
            Assert.Equal("347824", CoreConstants.SRandom);
            Assert.Equal("p0701DD123456789ABCDEF0123456789", CoreConstants.Random);
            Assert.Equal("678901", CoreConstants.RandomToplam);
            Assert.Equal(1, CoreConstants.RandomFlag);
        }

        /// <summary>
        /// A "p0701DD0102E8" reply is retried once, and shorter replies are not retried. Every
        /// failure leaves RandomFlag at 0 and Random null.
        /// </summary>
        [Theory]
        [InlineData(2, "p0701DD0102E8", "p0701DD0102E8")]
        [InlineData(1, "p0701DD0102")]
        [InlineData(1, "p0701DD")]
        public void RandomCek_RandomsuzVeyaKisaCevaptaBasarisiz(int gonderim, params string[] cevaplar)
        {
            Cevapla(cevaplar);

            var res = MainBoardTransactions.RandomCek();

            Assert.False(res.IsSuccess);
            Assert.Equal(gonderim, Gonderilen.Count);
            Assert.Equal(0, CoreConstants.RandomFlag);
            Assert.Null(CoreConstants.Random);
        }

        [Fact]
        public void SeriportBaglantiKes_KartCevaplayincaBasarili()
        {
            Cevapla("p070102");

            Assert.True(MainBoardTransactions.SeriportBaglantiKes().IsSuccess);
            Assert.Equal(new[] { "p070102" }, Gonderilen);
        }

        [Fact]
        public void MainboardModulOnorOff_ModulVeBayraklariGonderir()
        {
            // Any reply carrying the command echo and "OK" succeeds. The message reflects the
            // active flag (false here), not the encryption flag.
            Cevapla("p070103OK");

            var res = MainBoardTransactions.MainboardModulOnorOff(MainBoardModule.Transponder, true, false);

            Assert.True(res.IsSuccess);
            Assert.Equal("Transponder Kapatıldı.", res.Message);
            Assert.Equal(new[] { "p070103000100" }, Gonderilen);
        }

        [Fact]
        public void MainboardModulOnorOff_UcuncuSifCevabindaVazgecer()
        {
            // The call stops after the third "Sifre Hatasi", so the queued "OK" is never read.
            // ModulKartHatasiVarMi becomes "EVET".
            Cevapla("Sifre Hatasi", "Sifre Hatasi", "Sifre Hatasi", "p070103OK");

            var res = MainBoardTransactions.MainboardModulOnorOff(MainBoardModule.Transponder, false, true);

            Assert.False(res.IsSuccess);
            Assert.Equal("Transponder Aktif Edilemedi.", res.Message);
            Assert.Equal(3, Gonderilen.Count);
            Assert.Equal("EVET", Degiskenlerr.ModulKartHatasiVarMi);
        }
    }
}
