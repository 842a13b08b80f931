namespace EllaRen.SeriPort
{
    /// <summary>
    /// UnKnow means not yet found; SeriPortConstants probes again while it holds.
    /// </summary>
    public enum ConnectionType
    {
        UnKnow,
        Com,
        NotCom
    }
}
