namespace EllaRen.SeriPort.Komutlar.Transponder
{
    public static class TransponderKomut
    {
        private const string TransponderOkuKomut = MainboardKomut.Baslik + "10";

        public static string TransponderOku()
        {
            // Sent bare, with no parameters: "p070110".
            return TransponderOkuKomut;
        }
    }
}
