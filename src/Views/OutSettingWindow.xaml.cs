/*
 * When loaded, the window runs the view model's LoadCommand to fill its settings.
 */
using System.Windows;
using TMS.Transport.ViewModels;

namespace TMS.Transport.Views
{
    /// <summary>
    /// 出港包号规则设置窗口
    /// </summary>
    public partial class OutSettingWindow : Window
    {
        public OutSettingWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The DataContext must already be an OutSettingViewModel. Otherwise the cast gives null
        /// and this call throws.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            (this.DataContext as OutSettingViewModel).LoadCommand.Execute(null);
        }
    }
}
