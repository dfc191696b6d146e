/*
 * Installs the application for the first time, then hands off to RestartAppState. It copies the
 * bundled application folder into the install directory kept on the view model and puts a desktop
 * shortcut to the main executable there. The steps run in a fixed order: the folder is created,
 * the files are copied, and then the shortcut is written.
 */
using Quadavex.LiveArc.Shared;
using Quadavex.LiveArc.Shared.Framework;
using System;
using System.Threading.Tasks;

namespace Quadavex.LiveArc.Update.States
{
    using log4net;
    using System.IO;

    public class InstallNewState : State<MainWindowViewModel>
    {
        private static readonly ILog _log = LogManager.GetLogger(typeof(InstallNewState));

        public async override void Enter()
        {
            _stateManager.IsFirstInstructorInstall = false;
            _stateManager.IsProgressVisible = true;
            _log.Debug("Begin installing LiveArc for 1st time on this machine.");

            _stateManager.Message = Resource_Manager.ResourceManager.GetString("InstallingText");

            string livearcExe = System.IO.Path.Combine(_stateManager.InstallDirectory, "Quadavex.LiveArc.UI.exe");
            // The short await hands control back to the caller before the copy and shortcut steps,
            // which run synchronously.
            await Task.Delay(10);

            //copy to install directory
            Directory.CreateDirectory(_stateManager.InstallDirectory);
            // This is a folder next to the updater's own executable. BaseDirectory supplies the
            // separator before the folder name.
            string updateLocation = System.AppDomain.CurrentDomain.BaseDirectory + "Quadavex.LiveArc\\";
            IOUtility.DirectoryCopy(updateLocation, _stateManager.InstallDirectory, true);

            //create shortcut
            object shDesktop = "Desktop";
            IWshRuntimeLibrary.WshShell shell = new IWshRuntimeLibrary.WshShell();
            // WshShell resolves the Desktop special folder. CreateShortcut then returns a shortcut
            // object for that path, and Save writes the .lnk file to disk.
            string shortcutAddress = (string)shell.SpecialFolders.Item(ref shDesktop) + "\\Quadavex LiveArc.lnk";
            IWshRuntimeLibrary.IWshShortcut shortcut = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(shortcutAddress);
            shortcut.TargetPath = livearcExe;
            shortcut.WorkingDirectory = _stateManager.InstallDirectory;
            shortcut.Save();

            _stateManager.StateMachine.SetState(new RestartAppState());
        }

        public override void Exit()
        {

        }
    }
}
