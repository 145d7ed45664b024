/*
 * A display name paired with the integer value it stands for.
 */
namespace Common.Models
{
    /// <summary>
    /// 下拉列表选择项
    /// </summary>
    public class IntEntry
    {
        public string Name { get; set; }
        public int Value { get; set; }
    }
}
