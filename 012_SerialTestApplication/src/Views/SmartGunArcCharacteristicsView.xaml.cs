/*
 * WPF user control with no code-behind logic; all its content comes from its XAML markup.
 */
namespace SerialTestApplication.Views {

    /// <summary>
    /// SmartGunArcCharacteristicsView
    /// </summary>
    public partial class SmartGunArcCharacteristicsView : System.Windows.Controls.UserControl {

        public SmartGunArcCharacteristicsView() {
            InitializeComponent();
        }
    }
}
