using EllaRen.SeriPort.Modules.Transponder.DetayliOkuma;
using Xunit;

namespace EllaRen.SeriPort.Tests
{
    public class Hitag3Tests : KartTesti
    {
        [Fact]
        public void PaketSorgula_A507PaketVar()
        {
            // An A507 reply passes and leaves HataliGeldi as "".
            Cevapla("p0701A507");

            var res = DetayliOkumaYazmaHitag3.PaketSorgula("ABCD");

            Assert.True(res.IsSuccess);
            Assert.Equal("Transponder Okuma Başarılı", res.Message);
            Assert.Equal("", Degiskenlerr.HataliGeldi);
            Assert.Equal(new[] { "p070120ABCD" }, Gonderilen);
        }

        /// <summary>
        /// A missing package and a missing reply both set HataliGeldi to "1" after a single send.
        /// The package text follows dil.
        /// </summary>
        [Theory]
        [InlineData("tr-TR", "p0701A505", false, "İlgili paketiniz yok. Uygulamayı kullanmak için paket (CRY-COD-TRA01) satın alınız.-001")]
        [InlineData("en-US", "p0701A505", false, "You have no relevant package. You need to buy a package (CRY-COD-TRA01) to use the application.-001")]
        [InlineData("en-US", null, true, "Please turn on the device and program again and try again")]
        public void PaketSorgula_PaketYokVeyaCevapYok(string dil, string cevap, bool basarili, string mesaj)
        {
            Degiskenlerr.dil = dil;
            if (cevap != null) Cevapla(cevap);

            var res = DetayliOkumaYazmaHitag3.PaketSorgula("ABCD");

            Assert.Equal(basarili, res.IsSuccess);
            Assert.Equal(mesaj, res.Message);
            Assert.Equal("1", Degiskenlerr.HataliGeldi);
            Assert.Single(Gonderilen);
        }

        /// <summary>
        /// For Hitag2EE the ID is 7 bytes after A501 ("00112233445566"), starting one byte later on
        /// a PLUS device ("EVET"). Hitag3 takes all that follows, whether 6 or 5 bytes.
        /// </summary>
        [Theory]
        [InlineData("Hitag2EE", "HAYIR", "p0701A50100112233445566778899AA", "00112233445566")]
        [InlineData("Hitag2EE", "EVET", "p0701A50100112233445566778899AA", "11223344556677")]
        [InlineData("Hitag3", "HAYIR", "p0701A501AABBCCDDEEFF", "AABBCCDDEEFF")]
        [InlineData("Hitag3", "HAYIR", "p0701A501AABBCCDDEE", "AABBCCDDEE")]
        public void Hitag3IdeOku_TipeVeCihazaGoreId(string hitagTip, string plusMi, string cevap, string id)
        {
            Degiskenlerr.HitagTip = hitagTip;
            Degiskenlerr.CihazEllaRenPLUSMi = plusMi;
            Cevapla(cevap);

            var res = DetayliOkumaYazmaHitag3.Hitag3IdeOku();

            Assert.True(res.IsSuccess);
            Assert.Equal(id, res.Data);
            Assert.Equal(new[] { "p070121" }, Gonderilen);
        }

        /// <summary>
        /// The status byte follows A500, one byte later on a PLUS device: A500001D gives 1D. Known
        /// codes store the reply without "p"; an unlisted code gives "-150".
        /// </summary>
        [Theory]
        [InlineData("HAYIR", "p0701A50011", "Tranponder Not Detected (11)", "Başarısız-0701A50011")]
        [InlineData("EVET", "p0701A500001D", "Authentication Failed(1D)", "Başarısız-0701A500001D")]
        [InlineData("HAYIR", "p0701A599", "Unsuccessful-150", "Başarısız-150")]
        public void Hitag3IdeOku_HataKodlari(string plusMi, string cevap, string mesaj, string basarisizSonuc)
        {
            Degiskenlerr.CihazEllaRenPLUSMi = plusMi;
            Cevapla(cevap);

            var res = DetayliOkumaYazmaHitag3.Hitag3IdeOku();

            Assert.False(res.IsSuccess);
            Assert.Equal(mesaj, res.Message);
            Assert.Equal(basarisizSonuc, Degiskenlerr.basarisiz_sonuc);
        }

        /// <summary>
        /// An A501 reply too short for a Hitag2EE ID fails both the ID and the memory read.
        /// </summary>
        [Fact]
        public void KisaA501Cevabi_IdVeBellekOkumasiBasarisiz()
        {
            Degiskenlerr.HitagTip = "Hitag2EE";
            Cevapla("p0701A501AABB", "p0701A501AABB");

            var id = DetayliOkumaYazmaHitag3.Hitag3IdeOku();
            Assert.False(id.IsSuccess);
            Assert.Equal("1", Degiskenlerr.HataliGeldi);

            var bellek = DetayliOkumaYazmaHitag3.TransponderMemory();
            Assert.False(bellek.IsSuccess);
            Assert.Equal("1", Degiskenlerr.HataliGeldi);
            Assert.Equal("Transponder Okuma Başarısız", bellek.Message);
        }

        /// <summary>
        /// A Hitag Pro reply carries 64 hex characters of memory, then a 40-character mode string
        /// kept separately.
        /// </summary>
        [Fact]
        public void TransponderMemory_HitagProModBlogunuSaklar()
        {
            const string bellek = "0123456789ABCDEF0123456789ABCDEF0123456789ABCDEF0123456789ABCDEF";
            const string mod = "1111111111111111101111111111111111111111";
            Degiskenlerr.HitagTip = "Hitag Pro";
            Degiskenlerr.CihazEllaRenPLUSMi = "HAYIR";
            Cevapla("p0701A501" + bellek + mod);

            var res = DetayliOkumaYazmaHitag3.TransponderMemory();

            Assert.True(res.IsSuccess);
            Assert.Equal(bellek, res.Data);
            Assert.Equal(mod, Degiskenlerr.pro_transponder_mode);
            Assert.Equal("1", Degiskenlerr.transponder_memory_ondokuz_geldi);
            Assert.Equal(new[] { "p070122" }, Gonderilen);
        }

        [Fact]
        public void TransponderMemory_AltinciAAlCevabindaVazgecer()
        {
            // Seven "A al" replies are queued, but the call gives up after six sends and records
            // "Başarısız-5".
            for (var i = 0; i < 7; i++) Cevapla("p0701A al");

            var res = DetayliOkumaYazmaHitag3.TransponderMemory();

            Assert.False(res.IsSuccess);
            Assert.Equal("Transponder Okuma Başarısız", res.Message);
            Assert.Equal("Başarısız-5", Degiskenlerr.basarisiz_sonuc);
            Assert.Equal(6, Gonderilen.Count);
        }
    }
}
