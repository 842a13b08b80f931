namespace EllaRen.SeriPort
{
    /// <summary>
    /// The byte value is the module field of the module command; Transponder is 00.
    /// </summary>
    public enum MainBoardModule : byte
    {
        Transponder
    }
}
