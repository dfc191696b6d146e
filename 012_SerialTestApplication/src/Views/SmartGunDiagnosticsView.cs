/*
 * Code-behind for a WPF user control whose visible content is defined in XAML and loaded here.
 */
using System.Windows.Controls;
using CommonEventData;

namespace SerialTestApplication.Views
{
    /// <summary>
    /// Interaction logic for SmartGunDiagnosticsView.xaml
    /// </summary>
    public partial class SmartGunDiagnosticsView : UserControl
    {
        public SmartGunDiagnosticsView()
        {
            InitializeComponent();
        }
    }
}
