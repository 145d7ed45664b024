namespace Common
{
    /// <summary>
    /// The backend's answer: Status is "success" or "fail", Data the payload and Message the text
    /// for the user.
    /// </summary>
    public class RequestResult<T>
    {
        public string Status { get; set; }
        public T Data { get; set; }
        public string Message { get; set; }
    }
}
