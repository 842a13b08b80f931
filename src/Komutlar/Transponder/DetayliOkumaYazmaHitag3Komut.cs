namespace EllaRen.SeriPort.Komutlar.Transponder
{
    public static class DetayliOkumaYazmaHitag3Komut
    {
        private const string PaketSorgulaKomut = MainboardKomut.Baslik + "20";
        private const string Hitag3IdeOkuKomut = MainboardKomut.Baslik + "21";
        private const string TransponderMemoryKomut = MainboardKomut.Baslik + "22";

        /// <summary>
        /// Data is appended as given, with no length or checksum: "ABCD" gives "p070120ABCD".
        /// </summary>
        public static string PaketSorgula(string data)
        {
            return PaketSorgulaKomut + data;
        }

        public static string Hitag3IdeOku()
        {
            return Hitag3IdeOkuKomut;
        }

        public static string TransponderMemory()
        {
            return TransponderMemoryKomut;
        }
    }
}
