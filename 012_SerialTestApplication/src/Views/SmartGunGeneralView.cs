/*
 * Code-behind for a WPF user control; its constructor builds the XAML-declared layout.
 */
using System.Windows.Controls;
using CommonEventData;
using ConnectionStatusManager;

namespace SerialTestApplication.Views
{
    /// <summary>
    /// Interaction logic for SmartGunGeneralView.xaml
    /// </summary>
    public partial class SmartGunGeneralView : UserControl
    {
        public SmartGunGeneralView()
        {
            // Without this call the control shows nothing.
            InitializeComponent();
        }
    }
}
