/*
 * WPF user control that loads its XAML markup and ends the whole process when Button_Click runs.
 */
namespace SerialTestApplication.Views {

    /// <summary>
    /// ShellView
    /// </summary>
    public partial class ShellView : System.Windows.Controls.UserControl {

        public ShellView() {
            InitializeComponent();
        }

        private void Button_Click(object sender, System.Windows.RoutedEventArgs e) {
            // Ends the process at once with exit code 0, skipping the normal WPF application
            // shutdown sequence.
            System.Environment.Exit(0);
        }
    }
}
