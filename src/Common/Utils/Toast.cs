/*
 * Shows a message in a borderless, topmost window centred on the screen and closes it after two
 * seconds. The window neither takes focus nor appears in the taskbar. The closing is timed by a
 * DispatcherTimer on the calling thread, so Show must be called from a UI thread.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace Common.Utils
{
    public static class Toast
    {
        /// <summary>
        /// Shows the message in a small window that closes itself after two seconds.
        /// </summary>
        public static void Show(string message)
        {
            var window = new Window
            {
                Content = new TextBlock { Text = message, Margin = new Thickness(24, 12, 24, 12), FontSize = 16, Foreground = Brushes.White },
                Background = Brushes.DimGray,
                WindowStyle = WindowStyle.None,
                ResizeMode = ResizeMode.NoResize,
                SizeToContent = SizeToContent.WidthAndHeight,
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                ShowInTaskbar = false,
                ShowActivated = false,
                Topmost = true
            };
            var timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(2) };
            // The timer is stopped before the window closes so that the handler runs only once.
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                window.Close();
            };
            window.Show();
            timer.Start();
        }
    }
}
