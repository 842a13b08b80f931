using EllaRen.Core.Enums;

namespace EllaRen.Core.Models
{
    public class Hitag : Transponder
    {
        public HitagTypes Type { get; set; }
        public HitagModes TransponderModu { get; set; }
        public HitagEncryptModes EncryptMode { get; set; }
        /// <summary>
        /// Written only through TransponderDataSet.
        /// </summary>
        public string TransponderData { get; private set; }

        public void TransponderDataSet(string transponderData)
        {
            TransponderData = transponderData;
        }
    }
}
