/*
 * Holds an operation outcome as a success flag and message; the generic subclass adds two settable
 * properties of the caller's type T.
 */
namespace EllaRen.SeriPort
{
    public class SerialPortResult
    {
        public SerialPortResult(string message, bool isSuccess)
        {
            IsSuccess = isSuccess;
            Message = message;
        }

        /// <summary>
        /// Leaves IsSuccess false and Message null until the setters assign them.
        /// </summary>
        public SerialPortResult()
        {
        }

        public bool IsSuccess
        { get; set; }

        public string Message
        { get; set; }
    }
    public class SerialPortResult<T> : SerialPortResult
    {
       

        public T Data {get;set;}

        public T XMACFG { get; set; }
    }
}
