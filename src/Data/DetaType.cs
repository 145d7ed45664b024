/*
 * Supplies the options for a date-type selector as a collection markup extension: one string entry
 * whose value is a fixed text and whose display name is localized, with an optional blank choice
 * placed before it.
 */
using Common;
using Common.Models;
using System.Collections.Generic;
using TMS.Transport.Include;

namespace TMS.Transport.Data
{
    /// <summary>
    /// 日期类型下拉列表选择项
    /// </summary>
    public class DetaType : CollectionMarkupExtension<StringEntry>
    {
        /// <summary>
        /// 提供日期类型的集合
        /// </summary>
        /// <returns></returns>
        public override IList<StringEntry> ProvideValue()
        {
            var list = new List<StringEntry>()
            {
                new StringEntry()
                {
                    Value = "操作日期",
                    Name = Language.Get("Lang.OperationDate")
                },
              
            };
            if (Optional)
            {
                // Only Name is set here, so this choice carries no Value of its own.
                list.Insert(0, new StringEntry() { Name = Language.Get("Lang.None") });
            }
            return list;
        }
    }
}
