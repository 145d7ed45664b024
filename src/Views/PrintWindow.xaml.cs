using System.Windows;
using TMS.Transport.ViewModels;

namespace TMS.Transport.Views
{
    /// <summary>
    /// 打印选项窗口
    /// </summary>
    public partial class PrintWindow : Window
    {
        public PrintWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The label templates are queried once the caller has set the view model's Type.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            (this.DataContext as PrintViewModel).QueryCommand.Execute(null);
        }
    }
}
