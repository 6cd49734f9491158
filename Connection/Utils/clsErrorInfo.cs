namespace Connection.Utils
{
    /// <summary>
    /// The operation that failed last and why.
    /// </summary>
    public class clsErrorInfo
    {
        public string ErrorOperation { get; set; }
        public string ErrorText { get; set; }
    }
}
