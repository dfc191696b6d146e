/*
 * WPF user control code-behind; construction only builds the XAML-declared elements.
 */
namespace SerialTestApplication.Views {

    /// <summary>
    /// SmartGunView
    /// </summary>
    public partial class SmartGunView : System.Windows.Controls.UserControl {

        public SmartGunView() {
            InitializeComponent();
        }
    }
}
