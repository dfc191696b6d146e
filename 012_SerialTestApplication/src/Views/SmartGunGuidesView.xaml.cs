/*
 * Loads the XAML-defined content of this WPF user control; no other logic lives here.
 */
namespace SerialTestApplication.Views {

    /// <summary>
    /// SmartGunGuidesView
    /// </summary>
    public partial class SmartGunGuidesView : System.Windows.Controls.UserControl {

        public SmartGunGuidesView() {
            InitializeComponent();
        }
    }
}
