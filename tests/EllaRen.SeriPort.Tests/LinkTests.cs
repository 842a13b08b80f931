using System.Linq;
using EllaRen.Core;
using EllaRen.SeriPort.Helper;
using Xunit;

namespace EllaRen.SeriPort.Tests
{
    public class LinkTests : KartTesti
    {
        [Fact]
        public void SeriPortConstants_KartiIdsindenBulurSeriNumarasiylaAcarOkurKapatir()
        {
            // Another FTDI device is listed first, to show that the board is chosen by ID and not
            // by position, then opened by its serial number.
            FTDI.BagliCihazlar.Insert(0, Cihaz(0x04036001, "FT232R01"));
            Cevapla("p070101ER12345AB");

            var yaz = SeriPortConstants.SeriPortYaz("p070101");
            var oku = SeriPortConstants.SeriPortOku();

            Assert.True(yaz.IsSuccess);
            Assert.Equal(ConnectionType.NotCom, SeriPortConstants.BaglantiTipi);
            Assert.Equal(KartSeriNo, SeriPortConstants.FtdiSerialNumber);
            Assert.True(SeriPort.MyFtdi.IsOpen);
            // Probing sends nothing to the board; only the written command arrives.
            Assert.Equal(new[] { "p070101" }, Gonderilen);
            Assert.True(oku.IsSuccess);
            Assert.Equal("p070101ER12345AB", oku.Data);
            Assert.True(SeriPortConstants.Port.SeriPortKapat().IsSuccess);
        }

        [Fact]
        public void KartCikarilinca_FtdiAcilamazVeYazBasarisiz()
        {
            Assert.True(SeriPortConstants.SeriPortYaz("p070101").IsSuccess);
            SeriPort.MyFtdi = new FTDI();
            FTDI.BagliCihazlar.Clear();

            var yaz = SeriPortConstants.SeriPortYaz("p070101");
            var ac = SeriPortConstants.Port.FtdiPortAc();

            Assert.False(yaz.IsSuccess);
            Assert.False(ac.IsSuccess);
            Assert.Equal("FTDI Port Açılamadı.", ac.Message);
        }

        /// <summary>
        /// 7B70 anywhere in the list wins as NotCom, 6001 alone gives Com, and any other ID leaves
        /// UnKnow.
        /// </summary>
        [Theory]
        [InlineData(new uint[] { 0x04036001, 0x04037B70 }, ConnectionType.NotCom)]
        [InlineData(new uint[] { 0x04036001 }, ConnectionType.Com)]
        [InlineData(new uint[] { 0x04036015 }, ConnectionType.UnKnow)]
        public void FindConnectionType_7B70Kazanir_Yalniz6001Comlu(uint[] idler, ConnectionType beklenen)
        {
            FTDI.BagliCihazlar = idler.Select(id => Cihaz(id, "S" + id)).ToList();

            Assert.Equal(beklenen, SeriPortConstants.Port.FindConnectionType().Data);
        }

        [Theory]
        [InlineData("0A0B", "15")]
        [InlineData("FFF4", "F3")]
        public void ChecksumHazirla_ToplaminDusukBaytiniVerir(string data, string beklenen)
        {
            Assert.Equal(beklenen, LogicalOperations.ChecksumHazirla(data));
        }

        [Fact]
        public void SifreliTanimsizIdCevabi_YeniRandomCeker()
        {
            // The first reply has no leading "p". Reading it triggers a random request ("p0701DD")
            // while still returning the original reply.
            Cevapla("0701Sifreli Tanimsiz_ID", MainBoardTests.RandomCevabi);

            SeriPortConstants.SeriPortYaz("p070110");
            var oku = SeriPortConstants.SeriPortOku();

            Assert.Equal(new[] { "p070110", "p0701DD" }, Gonderilen);
            Assert.True(oku.IsSuccess);
            Assert.Equal("0701Sifreli Tanimsiz_ID", oku.Data);
            Assert.Equal(MainBoardTests.RandomCevabi.Substring(0, 32), CoreConstants.Random);
        }
    }
}
