/*
 * Lets a view model drive and observe keyboard focus through the attached IsFocused property. The
 * first time the property changes on an element, Attach hooks GotFocus and LostFocus so that focus
 * changes write true or false back into the property, which a two-way binding carries to the
 * source. Setting it to true moves both logical and keyboard focus to the element.
 */
using System.Windows;
using System.Windows.Input;
using System.Runtime.CompilerServices;

namespace TMS.Transport.Include
{
    public static class FocusBehavior
    {
        #region 变量
        /// <summary>
        /// Remembers which elements already have handlers so each is hooked only once; an entry
        /// goes when its element is collected, so closed views are released.
        /// </summary>
        private static ConditionalWeakTable<UIElement, RoutedEventHandler> handlers = new ConditionalWeakTable<UIElement, RoutedEventHandler>();
        #endregion

        #region 属性
        public static readonly DependencyProperty IsFocusedProperty =
            DependencyProperty.RegisterAttached("IsFocused", typeof(bool?), typeof(FocusBehavior), new UIPropertyMetadata
            {
                DefaultValue = null,
                PropertyChangedCallback = (s, e) =>
                {
                    UIElement sender = (UIElement)s;

                    RoutedEventHandler existingHandler;
                    // The lookup stops Attach from adding a second pair of handlers, since
                    // ConditionalWeakTable.Add throws on a duplicate key.
                    if (!handlers.TryGetValue(sender, out existingHandler))
                        Attach(sender);

                    // The callback runs only when the value changes, so assigning true twice does
                    // nothing. LostFocus resetting the value to false is what lets the next true
                    // move focus again.
                    if ((bool?)e.NewValue == true)
                    {
                        sender.Focus(); // Don't care about false values.
                        Keyboard.Focus(sender);
                    }
                }
            });

        public static bool? GetIsFocused(DependencyObject obj)
        {
            return (bool?)obj.GetValue(IsFocusedProperty);
        }

        public static void SetIsFocused(DependencyObject obj, bool? value)
        {
            obj.SetValue(IsFocusedProperty, value);
        }
        #endregion

        #region 方法
        static void Attach(UIElement sender)
        {
            RoutedEventHandler handler = (s, e) =>
            {
                UIElement senderUIElement = (UIElement)s;

                if (e.RoutedEvent == UIElement.GotFocusEvent)
                    senderUIElement.SetValue(IsFocusedProperty, true);

                if (e.RoutedEvent == UIElement.LostFocusEvent)
                    senderUIElement.SetValue(IsFocusedProperty, false);
            };

            sender.GotFocus += handler;
            sender.LostFocus += handler;

            handlers.Add(sender, handler);
        }
        #endregion
    }
}
