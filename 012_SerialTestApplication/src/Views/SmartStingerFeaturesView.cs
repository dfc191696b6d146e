/*
 * Code-behind for a WPF user control; the only setup here is the constructor loading its
 * XAML-declared layout.
 */
using System.Windows.Controls;
using System.Windows;
using SerialTestApplication.Exceptions;
using SerialTestApplication.EventArgs;
using Quadavex.LiveArc.DevicesAPI;

namespace SerialTestApplication.Views
{
    /// <summary>
    /// Interaction logic for SmartStingerFeatures.xaml
    /// </summary>
    public partial class SmartStingerFeaturesView : UserControl
    {
        public SmartStingerFeaturesView()
        {
            // Any code that touches named elements must come after this call.
            InitializeComponent();
        }
    }
}
