/*
 * Relaunches the main LiveArc UI from the install directory and then closes the updater. It shows
 * a restart message and waits two seconds. It then starts the executable and finally, if devices
 * were initialized, disconnects them before shutting the application down.
 */
using System.IO;
using System.Windows;
using log4net;
using Quadavex.LiveArc.Shared;
using Quadavex.LiveArc.Shared.Framework;
using System.Diagnostics;
using System.Threading.Tasks;

namespace Quadavex.LiveArc.Update.States
{
    public class RestartAppState : State<MainWindowViewModel>
    {
        private static readonly ILog _log = LogManager.GetLogger(typeof(RestartAppState));
        public override async void Enter()
        {
            _log.Debug("Restarting Live Arc!");
            _stateManager.Message = ResourceManager.GetString("RestartingApplicationText");

            await Task.Delay(2000);

            var livearcExe = Path.Combine(_stateManager.InstallDirectory, "Quadavex.LiveArc.UI.exe");
            if (!string.IsNullOrWhiteSpace(livearcExe))
            {
                // Start does not wait for the new process, so the updater goes on to shut itself
                // down while the UI launches.
                var liveArc = new Process { StartInfo = { FileName = livearcExe } };
                liveArc.Start();
            }
            
            // Disconnect and Shutdown run through the dispatcher on the UI thread; Devices is only
            // touched when Initialized is true.
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (Devices.Initialized)
                {
                    Devices.CommunicationManager.Disconnect();
                }
                Application.Current.Shutdown();
            });
        }

        public override void Exit()
        {
        }
    }
}
