namespace EllaRen.Core.Enums
{
    /// <summary>
    /// No named members; a value is a bare byte cast.
    /// </summary>
    public enum Texas4DTypes : byte
    {
    }

    public enum TexasModes : byte
    {
    }
}
