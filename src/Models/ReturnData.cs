namespace TMS.Transport.Models
{
    /// <summary>
    /// Result of a service call: Code carries the status, Value the payload and Message the text
    /// shown to the user.
    /// </summary>
    public class ReturnData
    {
        /// <summary>
        /// 代码
        /// </summary>
        public string Code { get; set; }
        /// <summary>
        /// 返回值
        /// </summary>
        public string Value { get; set; }
        /// <summary>
        /// 提示信息
        /// </summary>
        public string Message { get; set; }
    }
}
