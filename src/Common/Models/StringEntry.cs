/*
 * A display name paired with the string value it stands for.
 */
namespace Common.Models
{
    /// <summary>
    /// 下拉列表选择项
    /// </summary>
    public class StringEntry
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
