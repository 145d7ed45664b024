/*
 * Loads the user control's XAML layout and adds no behaviour of its own.
 */
using System.Windows.Controls;

namespace TMS.Transport.Views
{
    /// <summary>
    /// 总单扫描界面
    /// </summary>
    public partial class OrderForwardingView : UserControl
    {
        public OrderForwardingView()
        {
            InitializeComponent();
        }
    }
}
