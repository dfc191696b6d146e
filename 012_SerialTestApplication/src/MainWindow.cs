/*
 * Creates one network communications object and two device connections, gun and SRB, associates
 * each device with it, sets each as the data context of its own grid, and toggles connecting from
 * a single button.
 */
using CommonEventData;
using ConnectionStatusManager;
using System.Windows;
using System.Windows.Controls;

namespace SerialTestApplication
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        DeviceConnection m_GunConnection;
        DeviceConnection m_SRBConnection;
        NetworkCommunications m_NetworkCommunications;
        public MainWindow()
        {
            InitializeComponent();



            m_NetworkCommunications = new NetworkCommunications();

            m_GunConnection = new DeviceConnection(EventData.DEVICE_ID.SMART_GUN);
            m_NetworkCommunications.AssociateDevice(ref m_GunConnection);

            m_SRBConnection = new DeviceConnection(EventData.DEVICE_ID.SRB);
            m_NetworkCommunications.AssociateDevice(ref m_SRBConnection);

            // Each grid's XAML bindings resolve against the object set here, so the order of the
            // three assignments does not matter.
            RouterBoxGrid.DataContext = m_SRBConnection;
            SmartGunGrid.DataContext = m_GunConnection;
            NetworkBoxGrid.DataContext = m_NetworkCommunications;
        }

       private void StartStopButton_Click(object sender, RoutedEventArgs e)
        {
            // The button's label is the only connection state kept, so any label other than
            // exactly "Disconnect" leads to Connect.
            if(StartStopButton.Content.ToString() == "Disconnect")
            {
                m_NetworkCommunications.Disconnect();
                StartStopButton.Content = "Connect";
            }
            else
            {
                m_NetworkCommunications.Connect();
                StartStopButton.Content = "Disconnect";
            }
        }
    }
}
