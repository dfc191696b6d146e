/*
 * WPF user control code-behind that adds no behavior beyond loading its XAML markup.
 */
namespace SerialTestApplication.Views {

    /// <summary>
    /// FirmwareUpdateView
    /// </summary>
    public partial class FirmwareUpdateView : System.Windows.Controls.UserControl {

        public FirmwareUpdateView() {
            InitializeComponent();
        }
    }
}
