using System.Windows;

namespace SerialTestApplication.Views
{
    /// <summary>
    /// Interaction logic for SmartGunDiagnosticsView.xaml
    /// </summary>
    public partial class SmartGunDiagnosticsView
    {
        /// <summary>
        /// Code-behind only loads the XAML; behavior lives in SmartGunDiagnosticsViewModel.
        /// </summary>
        public SmartGunDiagnosticsView()
        {
            InitializeComponent();
        }
    }
}
