using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Common.Export
{
    /// <summary>
    /// Shows the rows under the view model's columns, which are set after the window is made.
    /// </summary>
    public partial class ExportWindow : Window
    {
        public ExportWindow()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            foreach (var column in (this.DataContext as ExportViewModel).Columns)
            {
                this.Grid.Columns.Add(new DataGridTextColumn { Header = column.Header, Binding = new Binding("[" + column.Field + "]") });
            }
        }
    }
}
