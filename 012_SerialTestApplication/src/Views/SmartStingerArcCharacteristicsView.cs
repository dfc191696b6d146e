/*
 * Code-behind for a WPF user control that builds its XAML-declared layout when constructed.
 */
using System.Windows.Controls;
using System.IO.Ports;

namespace SerialTestApplication.Views
{
    /// <summary>
    /// Interaction logic for SmartStingerArcCharacteristicsView.xaml
    /// </summary>
    public partial class SmartStingerArcCharacteristicsView : UserControl
    {
        public SmartStingerArcCharacteristicsView()
        {
            // Loads the markup and connects its named elements to fields.
            InitializeComponent();
        }
    }
}
