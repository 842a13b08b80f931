using System;
using EllaRen.Core.Enums;
using EllaRen.Core.Models;
using EllaRen.SeriPort.Modules.Transponder;
using Xunit;

namespace EllaRen.SeriPort.Tests
{
    public class TransponderTests : KartTesti
    {
        [Fact]
        public void TransponderOku_4CCevabindanTexas4CDondurur()
        {
            Cevapla("0701A50109");

            var res = TransponderTrasections.TransponderOku();

            Assert.True(res.IsSuccess);
            Assert.IsType<Texas4C>(res.Data);
            Assert.Equal(new[] { "p070110" }, Gonderilen);
        }

        /// <summary>
        /// The byte after "0701A5" is the status. 01 succeeds in the other tests, while 00 and 02
        /// give the two failure messages.
        /// </summary>
        [Theory]
        [InlineData("0701A500", "Transponder Okuma Başarısız")]
        [InlineData("0701A502", "Transponder Okuma Başarısız - (Transponder Kilitli)")]
        public void TransponderOku_HataKodlari(string cevap, string mesaj)
        {
            Cevapla(cevap);

            var res = TransponderTrasections.TransponderOku();

            Assert.False(res.IsSuccess);
            Assert.Equal(mesaj, res.Message);
        }

        [Fact]
        public void TransponderBul_Hitag2CevabiniCozer()
        {
            // The reply is built from separate pieces so each field's position stays visible.
            // 0x21, 0x03 and 0x02 come back as type, encryption mode and mode, and the trailing
            // DEADBEEF comes back unchanged as TransponderData.
            Cevapla("0701A501" + "08000000" + "21" + "0000" + "03" + "02" + "0000000000000000000000" + "DEADBEEF");

            var res = TransponderTrasections.TransponderBul();

            var hitag = Assert.IsType<Hitag>(res.Data);
            Assert.True(res.IsSuccess);
            Assert.Equal((HitagTypes)0x21, hitag.Type);
            Assert.Equal((HitagEncryptModes)0x03, hitag.EncryptMode);
            Assert.Equal((HitagModes)0x02, hitag.TransponderModu);
            Assert.Equal("DEADBEEF", hitag.TransponderData);
            Assert.Equal(new[] { "p070110" }, Gonderilen);
        }

        [Fact]
        public void DefineTransponder_Tiri4DAlanlariniDoldurur()
        {
            // Bytes left at zero are part of the expectation too, since the 52-byte block is
            // parsed as a whole.
            var veri = new byte[52];
            veri[0] = 10;
            veri[1] = 0x44;
            veri[5] = 0x02;
            veri[7] = 0x76;
            veri[20] = 0x11;
            veri[21] = 0x22;
            veri[22] = 0xFF;
            new byte[] { 0xA1, 0xA2, 0xA3, 0xA4 }.CopyTo(veri, 23);
            veri[34] = 1;
            // Bytes 46..51 become Response as two three-byte halves joined by " - ", giving
            // "123456 - 789ABC".
            new byte[] { 0x12, 0x34, 0x56, 0x78, 0x9A, 0xBC }.CopyTo(veri, 46);

            var res = TransponderTrasections.DefineTransponder("0701A501" + Convert.ToHexString(veri));

            var texas = Assert.IsType<Texas4D>(res.Data);
            Assert.True(res.IsSuccess);
            Assert.Equal((Texas4DTypes)0x44, texas.Texas4DTypes);
            Assert.Equal((TexasModes)0x02, texas.Modes);
            Assert.Equal("123456 - 789ABC", texas.Response);
            Assert.True(texas.ChipTpx);
            Assert.True(texas.KilitliTpx);
            Assert.Equal(new[] { "11", "22", "A1A2A3A4", "XXXXXXXXXX" }, texas.Dst4DData);
            Assert.Equal(1, texas.Dst4DLockInfo);
        }

        [Theory]
        [InlineData("09", true)]
        [InlineData("00", false)]
        public void DefineTransponder_YalnizVeriliTiplerDoldurur(string okumaTipi, bool dolu)
        {
            // With status 01, only read type 09 yields a Texas4C, and 00 yields failure.
            var res = TransponderTrasections.DefineTransponder("0701A501" + okumaTipi);

            Assert.Equal(dolu, res.IsSuccess);
            Assert.Equal(dolu, res.Data is Texas4C);
        }
    }
}
