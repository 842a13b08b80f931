using System.Collections.Generic;
using System.Linq;
using EllaRen.SeriPort.Modules.Transponder.DetayliOkuma;
using Xunit;

namespace EllaRen.SeriPort.Tests
{
    public class Pcf7935Tests : KartTesti
    {
        [Fact]
        public void ReadPcf7935_128BaytiOkur()
        {
            var veri = Enumerable.Range(0, 128).Select(i => (byte)i).ToArray();
            // Pcf replies here have no leading "p" and still parse. The 128 data bytes follow
            // "0701A501".
            Cevapla("0701A501" + System.Convert.ToHexString(veri));

            var res = DetayliOkumaYazmaPhilips7935.ReadPcf7935();

            Assert.True(res.IsSuccess);
            Assert.Equal(veri, res.Data.PcfData);
            Assert.Equal(new[] { "p070130" }, Gonderilen);
        }

        /// <summary>
        /// A502 means the transponder is locked; no reply gives the plain failure text.
        /// </summary>
        [Theory]
        [InlineData("0701A502", "Transponder Okuma Başarısız (Transponder Kilitli)")]
        [InlineData(null, "Transponder Okuma Başarısız")]
        public void ReadPcf7935_KilitliVeyaCevapsiz(string cevap, string mesaj)
        {
            if (cevap != null) Cevapla(cevap);

            var res = DetayliOkumaYazmaPhilips7935.ReadPcf7935();

            Assert.False(res.IsSuccess);
            Assert.Equal(mesaj, res.Message);
        }

        [Fact]
        public void WriteBlockPcf7935_SifreVeBloklariGonderir()
        {
            Cevapla("0701A501");

            var res = DetayliOkumaYazmaPhilips7935.WriteBlockPcf7935(new List<string> { "00112233", "44556677" }, true, "AABBCCDD");

            Assert.True(res.IsSuccess);
            Assert.Equal("Transponder Yazma Başarılı", res.Message);
            Assert.Equal(new[] { "p07013101AABBCCDD0011223344556677" }, Gonderilen);
        }

        [Theory]
        [InlineData("0701A502", "Transponder Yazma Başarısız (Transponder Kilitli)")]
        [InlineData(null, "")]
        public void WriteBlockPcf7935_KilitliVeyaCevapsiz(string cevap, string mesaj)
        {
            if (cevap != null) Cevapla(cevap);

            var res = DetayliOkumaYazmaPhilips7935.WriteBlockPcf7935(new List<string> { "00112233" }, false, "AABBCCDD");

            Assert.False(res.IsSuccess);
            Assert.Equal(mesaj, res.Message);
            // With havePassword false, "00" is sent and the password is left out.
            Assert.Equal(new[] { "p0701310000112233" }, Gonderilen);
        }

        [Fact]
        public void WriteBlockBytePcf7935_BlokNoVeBaytlariGonderir()
        {
            Cevapla("0701A501");

            var res = DetayliOkumaYazmaPhilips7935.WriteBlockBytePcf7935(new List<string> { "11", "22" }, false, "AABBCCDD", 5);

            Assert.True(res.IsSuccess);
            Assert.Equal(new[] { "p07013200051122" }, Gonderilen);
        }

        [Fact]
        public void ChallengeResponse_CevabiDondurur()
        {
            // The response is everything after "0701A501".
            Cevapla("0701A501A1B2C3D4E5F6");

            var res = DetayliOkumaYazmaPhilips7935.ChallengeResponse("0123456789AB");

            Assert.True(res.IsSuccess);
            Assert.Equal("A1B2C3D4E5F6", res.Data);
            Assert.Equal(new[] { "p0701330123456789AB" }, Gonderilen);
        }
    }
}
