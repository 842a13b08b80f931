namespace EllaRen.Core.Enums
{
    /// <summary>
    /// These enums have no named members; values only come from a raw byte cast.
    /// </summary>
    public enum HitagTypes : byte
    {
    }

    public enum HitagModes : byte
    {
    }

    public enum HitagEncryptModes : byte
    {
    }

    public static class HitagEnumHelpers
    {
        /// <summary>
        /// No range check is made, so every byte gives a value, named or not.
        /// </summary>
        public static HitagTypes TypeBul(byte type)
        {
            return (HitagTypes)type;
        }

        public static HitagModes FindMode(byte mode)
        {
            return (HitagModes)mode;
        }

        public static HitagEncryptModes HitagEncFind(byte encryptMode)
        {
            return (HitagEncryptModes)encryptMode;
        }
    }
}
