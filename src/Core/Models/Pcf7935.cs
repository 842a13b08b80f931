using System;

namespace EllaRen.Core.Models
{
    public class Pcf7935 : Transponder
    {
        /// <summary>
        /// Always 128 bytes; a PcfDataSet range running past the end throws ArgumentException.
        /// </summary>
        public byte[] PcfData { get; } = new byte[128];

        public void PcfDataSet(byte[] data, int sourceIndex, int index, int length)
        {
            Array.Copy(data, sourceIndex, PcfData, index, length);
        }
    }
}
