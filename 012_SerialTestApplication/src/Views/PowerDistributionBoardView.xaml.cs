/*
 * WPF user control whose code-behind only builds the visual tree declared in its XAML markup.
 */
namespace SerialTestApplication.Views {

    /// <summary>
    /// PowerDistributionBoardView
    /// </summary>
    public partial class PowerDistributionBoardView : System.Windows.Controls.UserControl {

        public PowerDistributionBoardView() {
            InitializeComponent();
        }
    }
}
