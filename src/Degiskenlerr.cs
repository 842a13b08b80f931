namespace EllaRen.SeriPort
{
    /// <summary>
    /// Shared state that the calls leave behind for the host application, and the settings it gives them.
    /// </summary>
    public static class Degiskenlerr
    {
        public static string ModulKartHatasiVarMi;
        public static string HataliGeldi;
        public static string dil;
        public static string basarisiz_sonuc;
        public static string HitagTip;
        public static string CihazEllaRenPLUSMi;
        public static string MemoryDegerUcGeldi;
        public static string pro_transponder_mode;
        public static string transponder_memory_ondokuz_geldi;
        public static int say_;
    }
}
