/*
 * Label whose integer NumberType advances on each mouse-up through 0, 1, 2, 3, 4 and back to 0. A
 * binding to the dependency property sees each step.
 */
using System.Windows;
using System.Windows.Input;

namespace TMS.Transport.Include
{
    /// <summary>
    /// NumberLabel.xaml 的交互逻辑
    /// </summary>
    public partial class NumberLabel : System.Windows.Controls.Label
    {
        public NumberLabel()
        {
            InitializeComponent();
        }
        public int NumberType
        {
            get { return (int)GetValue(NumberTypeProperty); }
            set { SetValue(NumberTypeProperty, value); }
        }

        /// <summary>
        /// The default of 0 starts the cycle. Label_MouseUp leaves any value outside 0 to 4 as it
        /// is.
        /// </summary>
        public static readonly DependencyProperty NumberTypeProperty =
            DependencyProperty.Register("NumberType", typeof(int), typeof(NumberLabel), new PropertyMetadata(0));

        /// <summary>
        /// The default parameters let code call it with no arguments to advance one step, the same
        /// as a click.
        /// </summary>
        private void Label_MouseUp(object sender = null, MouseButtonEventArgs e = null)
        {
            if (NumberType == 0)
            {
                NumberType = 1;
            }
            else if (NumberType == 1)
            {
                NumberType = 2;
            }
            else if (NumberType == 2)
            {
                NumberType = 3;
            }
            else if (NumberType == 3)
            {
                NumberType = 4;
            }
            else if (NumberType == 4)
            {
                NumberType = 0;
            }
        }
    }
}
