namespace EllaRen.SeriPort
{
    /// <summary>
    /// In the stub, IsSuccess is true exactly when FtStatus is FT_OK.
    /// </summary>
    public class FtdiResult
    {
        public FTDI.FT_STATUS FtStatus { get; set; }
        public string Message { get; set; }
        public bool IsSuccess { get; set; }
    }
}
