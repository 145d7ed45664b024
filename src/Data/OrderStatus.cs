/*
 * Builds the list of waybill status options for a selector. Each entry pairs an integer code with
 * the localized text stored under Lang.Status.Order followed by that code. When Optional is set, a
 * "none" entry is placed at the top. StatusConverter.Status produces text from the same keys when
 * it is called with type Order, so a code added here needs a matching language key.
 */
using Common;
using Common.Models;
using System.Collections.Generic;
using TMS.Transport.Include;

namespace TMS.Transport.Data
{
    /// <summary>
    /// 运单状态
    /// </summary>
    public class OrderStatus : CollectionMarkupExtension<IntEntry>
    {
        /// <summary>
        /// 提供运单状态的集合
        /// </summary>
        /// <returns></returns>
        public override IList<IntEntry> ProvideValue()
        {
            // Entries appear in this order, ascending by code. The codes are not contiguous, so an
            // entry's list index must never be used as its status value.
            var list = new List<IntEntry>()
            {
                new IntEntry()
                {
                    // Value is what a bound selection stores and Name is only its display text.
                    // Each Name key is built from the same number as Value, so the two must be
                    // changed together when a code is edited.
                    Value = 10,
                    Name = Language.Get("Lang.Status.Order.10")
                },
                new IntEntry()
                {
                    Value = 11,
                    Name = Language.Get("Lang.Status.Order.11")
                },
                new IntEntry()
                {
                    Value = 12,
                    Name = Language.Get("Lang.Status.Order.12")
                },
                new IntEntry()
                {
                    Value = 20,
                    Name = Language.Get("Lang.Status.Order.20")
                },
                new IntEntry()
                {
                    Value = 21,
                    Name = Language.Get("Lang.Status.Order.21")
                },
                new IntEntry()
                {
                    Value = 22,
                    Name = Language.Get("Lang.Status.Order.22")
                },
                new IntEntry()
                {
                    Value = 30,
                    Name = Language.Get("Lang.Status.Order.30")
                },
                new IntEntry()
                {
                    Value = 41,
                    Name = Language.Get("Lang.Status.Order.41")
                },
                new IntEntry()
                {
                    Value = 42,
                    Name = Language.Get("Lang.Status.Order.42")
                },
                new IntEntry()
                {
                    Value = 43,
                    Name = Language.Get("Lang.Status.Order.43")
                },
                new IntEntry()
                {
                    Value = 44,
                    Name = Language.Get("Lang.Status.Order.44")
                },
                new IntEntry()
                {
                    Value = 45,
                    Name = Language.Get("Lang.Status.Order.45")
                },
                new IntEntry()
                {
                    Value = 46,
                    Name = Language.Get("Lang.Status.Order.46")
                },
                new IntEntry()
                {
                    Value = 47,
                    Name = Language.Get("Lang.Status.Order.47")
                },
                new IntEntry()
                {
                    Value = 50,
                    Name = Language.Get("Lang.Status.Order.50")
                },
                new IntEntry()
                {
                    Value = 60,
                    Name = Language.Get("Lang.Status.Order.60")
                },
                new IntEntry()
                {
                    Value = 70,
                    Name = Language.Get("Lang.Status.Order.70")
                },
            };
            // The empty choice is inserted after the list is built, so inserting at index 0 shifts
            // every status entry down by one and puts the empty choice first.
            if (Optional)
            {
                // Only Name is set, so Value stays at whatever IntEntry defaults to.
                list.Insert(0, new IntEntry() { Name = Language.Get("Lang.None") });
            }

            return list;
        }
    }
}
