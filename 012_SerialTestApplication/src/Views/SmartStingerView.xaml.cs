/*
 * WPF user control whose constructor only instantiates its XAML-defined elements.
 */
namespace SerialTestApplication.Views {

    /// <summary>
    /// SmartStingerView
    /// </summary>
    public partial class SmartStingerView : System.Windows.Controls.UserControl {

        public SmartStingerView() {
            InitializeComponent();
        }
    }
}
