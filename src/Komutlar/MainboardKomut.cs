namespace EllaRen.SeriPort.Komutlar
{
    /// <summary>
    /// Board frames: "p", the board's header "0701", a command byte and its parameters.
    /// </summary>
    public static class MainboardKomut
    {
        public const string Baslik = "p0701";
        public const string SeriNoCek = Baslik + "01";
        public const string RandomCek = Baslik + "DD";
        public const string SpBaglantiKes = Baslik + "02";
        private const string ModulAktifDurumKomut = Baslik + "03";

        public static string ModulAktifDurum(MainBoardModule modul, bool sifreliHaberlesme, bool modulAktif)
        {
            return ModulAktifDurumKomut + ((byte)modul).ToString("X2") + (sifreliHaberlesme ? "01" : "00") + (modulAktif ? "01" : "00");
        }
    }
}
