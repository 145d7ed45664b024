using System;
using System.Collections.Generic;
using System.Windows.Markup;

namespace Common
{
    /// <summary>
    /// A markup extension that gives a list; Optional asks for a "none" entry.
    /// </summary>
    public abstract class CollectionMarkupExtension<T> : MarkupExtension
    {
        public bool Optional { get; set; }

        public abstract IList<T> ProvideValue();

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this.ProvideValue();
        }
    }
}
