using EllaRen.Core.Enums;

namespace EllaRen.Core.Models
{
    public class Texas4D : Transponder
    {
        public Texas4DTypes Texas4DTypes { get; set; }
        public TexasModes Modes { get; set; }
        public string Response { get; set; }
        public bool ChipTpx { get; set; }
        public bool KilitliTpx { get; set; }
        /// <summary>
        /// Always four entries; Dst4DDataSet writes slot 1 to index 0.
        /// </summary>
        public string[] Dst4DData { get; } = new string[4];
        public byte Dst4DLockInfo { get; private set; }

        /// <summary>
        /// Slots are numbered 1 to 4.
        /// </summary>
        public void Dst4DDataSet(int slot, string data)
        {
            // Slot 0 or 5 throws IndexOutOfRangeException.
            Dst4DData[slot - 1] = data;
        }

        public void Dst4DLockInfoSet(byte lockInfo)
        {
            Dst4DLockInfo = lockInfo;
        }
    }
}
