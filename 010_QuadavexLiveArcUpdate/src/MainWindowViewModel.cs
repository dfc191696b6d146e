/*
 * View model for the updater window: a state machine created in the constructor holds this object
 * as its context, and OnLoaded starts it in InitializeState. The install-location commands set
 * InstallDirectory and move the machine to InstallNewState, and the culture commands and
 * CheckForCulture swap WPF string dictionaries. UpdateLiveArc copies the payload from the
 * Quadavex.LiveArc subfolder of the base directory into LiveArcPath and writes a shortcut.
 * UpdateGunFirmware polls the serial test object, first until it connects and then until
 * programming completes. Several helpers check for key and config files under
 * LocalApplicationData\Quadavex.LiveArc.
 */
using log4net;
using Quadavex.LiveArc.Shared.Framework;
using Quadavex.LiveArc.Shared.Import;
using Quadavex.LiveArc.Shared.Utilities;
using Quadavex.LiveArc.Update.Framework;
using Quadavex.LiveArc.Update.MVVMFramework;
using Quadavex.LiveArc.Update.SmartGun;
using Quadavex.LiveArc.Update.States;
using Quadavex.LiveArc.Utilities;
using ServiceStack.Text;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Quadavex.LiveArc.Update
{
  public class MainWindowViewModel : ViewModel
  {
    private static readonly ILog _log = LogManager.GetLogger(typeof(MainWindowViewModel));
    private SerialTest _serialTest;

    /// <summary>
    /// States receive this view model through the machine and switch steps by calling SetState.
    /// </summary>
    public StateMachine<MainWindowViewModel> StateMachine { get; set; }
    public bool IsTestMode = false;
    /// <summary>
    /// Default target; UseDefaultLocation resets to this value, while ChooseInstallLocation
    /// replaces it with a chosen folder plus a trailing separator.
    /// </summary>
    public string InstallDirectory = Path.Combine(@"C:\", "Quadavex LiveArc");
    /// <summary>
    /// These are plain public fields, so unlike the properties below, changing them does not notify
    /// bound views.
    /// </summary>
    public string LiveArcPath;
    public string LiveArcExecutable;
    public string ParameterFile = string.Empty;
    public string AppDataPath = string.Empty;
    public string PreviousVersion = string.Empty;

    public bool HasBaseKey, HasStickKey, HasInstructcorKey, AppDataExists, IsUpgradingFromV2;
   

    private string _message;

    /// <summary>
    /// The string passed to RaisePropertyChangedEvent must match the property name, or bound views
    /// will not refresh; the same holds for every property below.
    /// </summary>
    public string Message
    {
      get { return _message; }
      set
      {
        _message = value;
        RaisePropertyChangedEvent("Message");
      }
    }

    private bool _englishOptionSelected;
    /// <summary>
    /// CheckForCulture sets only one of the two language flags to true and never clears the other
    /// one.
    /// </summary>
    public bool EnglishOptionSelected
    {
      get { return _englishOptionSelected; }
      set
      {
        _englishOptionSelected = value;
        RaisePropertyChangedEvent("EnglishOptionSelected");
      }
    }

    private bool _spanishOptionSelected;
    public bool SpanishOptionSelected
    {
      get { return _spanishOptionSelected; }
      set
      {
        _spanishOptionSelected = value;
        RaisePropertyChangedEvent("SpanishOptionSelected");
      }
    }

    private string _firmwareUpgradeStatus;
    public string FirmwareUpgradeStatus
    {
      get { return _firmwareUpgradeStatus; }
      set
      {
        _firmwareUpgradeStatus = value;
        RaisePropertyChangedEvent("FirmwareUpgradeStatus");
      }
    }

    private bool _isFirmwareUpgradeStatusVisible;
    public bool IsFirmwareUpgradeStatusVisible
    {
      get { return _isFirmwareUpgradeStatusVisible; }
      set
      {
        _isFirmwareUpgradeStatusVisible = value;
        RaisePropertyChangedEvent("IsFirmwareUpgradeStatusVisible");
      }
    }

    private bool _isFirstInstructorInstall;
    public bool IsFirstInstructorInstall
    {
      get { return _isFirstInstructorInstall; }
      set
      {
        _isFirstInstructorInstall = value;
        RaisePropertyChangedEvent("IsFirstInstructorInstall");
      }
    }

    private bool _isProgressVisible;
    public bool IsProgressVisible
    {
      get { return _isProgressVisible; }
      set
      {
        _isProgressVisible = value;
        RaisePropertyChangedEvent("IsProgressVisible");
      }
    }

    /// <summary>
    /// The constructor sets up no state; nothing runs until OnLoaded is called.
    /// </summary>
    public MainWindowViewModel()
    {
      _log.Debug(LogFormatter.Header1("Starting Application Update Process"));
      StateMachine = new StateMachine<MainWindowViewModel>(this);

      // Lets the assembly loader also probe the Quadavex.LiveArc subfolder of the base directory,
      // where the update payload sits.
      AppDomain.CurrentDomain.AppendPrivatePath("Quadavex.LiveArc/");
      // Unhandled exceptions in this domain show their details in a message box through
      // CurrentDomain_UnhandledException.
      AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
    }

    public void OnLoaded()
    {
      // Must be called after construction, because the state machine has no current state until
      // this call.
      StateMachine.SetState(new InitializeState());
    }

		/// <summary>
		/// Each read of the property returns a new DelegateCommand. After the SQL Server Compact
		/// check, it moves to InstallNewState whether or not the redistributable was installed.
		/// </summary>
		public ICommand UseDefaultLocation
		{
			get
			{
				return new DelegateCommand(() =>
				{
					InstallDirectory = Path.Combine(@"C:\", "Quadavex LiveArc");

					bool isSqlCeInstalled = RedistHelper.IsSqlCeInstalled();
					// When the prerequisite is missing, the user sees the prerequisite message
					// first, and then the installer runs.
					if (!isSqlCeInstalled)
					{
						MessageBox.Show(ResourceManager.GetString("SqlCompactPreReq"));
						RedistHelper.InstallSqlCe();
					}
					isSqlCeInstalled = RedistHelper.IsSqlCeInstalled();

					StateMachine.SetState(new InstallNewState());
				});
			}
		}

		/// <summary>
		/// Cancel or an empty selection leaves the state unchanged. A folder that fails the write
		/// probe shows a message and also keeps the current state.
		/// </summary>
		public ICommand ChooseInstallLocation
  	{
  		get
  		{
  			return new DelegateCommand(() =>
  			{
  				using (var dialog = new System.Windows.Forms.FolderBrowserDialog())
  				{
  					if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
  					{
  						return;
  					}

  					if (!string.IsNullOrEmpty(dialog.SelectedPath))
  					{
  						bool canWrite = IsDirectoryWritable(dialog.SelectedPath);
  						if (canWrite)
  						{
  							// Example: "D:\Apps" becomes "D:\Apps\Quadavex LiveArc\".
  							this.InstallDirectory = dialog.SelectedPath + "\\Quadavex LiveArc\\";
  							StateMachine.SetState(new InstallNewState());
  						}
  						else
  						{
  							MessageBox.Show(ResourceManager.GetString("ChooseAnotherLocationText"));
  						}
  					}
  				}
  			});
  		}
  	}

    /// <summary>
    /// Passes "en-US", which SetCulture turns into the dictionary name "Strings.en-US.xaml".
    /// </summary>
    public ICommand SetCultureToEnglish
    {
			get
			{
				return new DelegateCommand(() =>
				{
					SetCulture("en-US");
				});
			}
		}

    /// <summary>
    /// Passes "es-US", which becomes "Strings.es-US.xaml", or falls back to "Strings.xaml" if that
    /// dictionary is absent.
    /// </summary>
    public ICommand SetCultureToSpanish
    {
			get
			{
				return new DelegateCommand(() =>
				{
					SetCulture("es-US");
				});
			}
		}

    /// <summary>
    /// LiveArcPath must be set before this is called, because it is both the copy target and the
    /// base of the shortcut's target path.
    /// </summary>
    public async Task UpdateLiveArc()
    {
      string updateLocation = AppDomain.CurrentDomain.BaseDirectory + @"Quadavex.LiveArc\";
      _log.Debug("Update main LiveArc application at: " + updateLocation);

      Message = ResourceManager.GetString("UpdatingApplicationText");
      IsFirmwareUpgradeStatusVisible = false;
      // The short await lets the dispatcher render the new message before the synchronous copy
      // blocks the UI thread.
      await Task.Delay(10);

      _log.Debug("Copy the new version from update location to app location");
      IOUtility.DirectoryCopy(updateLocation, LiveArcPath, true);

      _log.Debug("Generate shortcut from serial application");
      //C:\Quadavex LiveArc\DevicesAPI\SerialApplication.exe
      string serialTestApplicationExe = Path.Combine(LiveArcPath, "DevicesAPI", "SerialApplication.exe");

      // Uses the Windows Script Host COM object to write a .lnk file into
      // LocalApplicationData\Quadavex.LiveArc. The shortcut points at
      // DevicesAPI\SerialApplication.exe and uses that folder as its working directory.
      IWshRuntimeLibrary.WshShell shell = new IWshRuntimeLibrary.WshShell();
      string shortcutAddress = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"Quadavex.LiveArc\SerialApplication.lnk");
      IWshRuntimeLibrary.IWshShortcut shortcut = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(shortcutAddress);        
      shortcut.TargetPath = serialTestApplicationExe;
      shortcut.WorkingDirectory = Path.Combine(LiveArcPath, "DevicesAPI");
      shortcut.Save();
    }

    /// <summary>
    /// Starts the given executable elevated through shell execute with the "runas" verb. Once a
    /// launch is recorded in installingMotive, later calls return true without starting it again.
    /// </summary>
    private bool TryUpdateMotive(string motiveUpdateExe)
    {
      bool result = false;

      if (installingMotive)
        return true;

      Process process = new Process();
      process.StartInfo.FileName = motiveUpdateExe;
      process.StartInfo.Arguments = @"/S /V/passive";
      process.StartInfo.UseShellExecute = true;
      process.StartInfo.Verb = @"runas";

      try
      {
        process.Start();
      }
      catch (System.ComponentModel.Win32Exception ex)
      {
        // Win32 error 1223 means the operation was cancelled, as when the user declines the
        // elevation prompt; the method then asks the user to choose Yes and returns false. Any
        // other Win32Exception is caught, and the method still records the launch and returns
        // true.
        if (ex.NativeErrorCode == 1223)
        {
          MessageBox.Show(ResourceManager.GetString("SelectYesText"));
          return result;
        }
      }
      installingMotive = true;
      result = true;
      return result;
    }

    /// <summary>
    /// Set only by TryUpdateMotive and never reset in this class.
    /// </summary>
    bool installingMotive = false;

    /// <summary>
    /// Works in two phases. First it calls StartTest once a second until connectionStatus reads
    /// "Connected". Then it restarts the test, waits 1.5 s and starts the upgrade, polling every
    /// second until upgradeInfo reads "ProgrammingComplete" or an error is flagged.
    /// </summary>
    private async Task UpdateGunFirmware()
    {
      bool error = false;

      Message = ResourceManager.GetString("ConnectSmartGunText");
      while (_serialTest.connectionStatus != "Connected")
      {        
        _serialTest.StartTest();
        await Task.Delay(1000);
      }

      Message = ResourceManager.GetString("UpdatingSmartGunText");
      await Task.Delay(10);
      _serialTest.StartTest();
      await Task.Delay(1500);
      _serialTest.UpgradeFirmware(false);

      while (_serialTest.upgradeInfo != "ProgrammingComplete" && !error)
      {
        await Task.Delay(1000);   // Add a 1 second delay between SCL status message polling.

        // A handler is subscribed on each pass. Any status other than SGCL_STATUS_OK raised
        // through the library's ConnectionStatus event sets error, which ends the loop at its next
        // check.
        SmartGunCommunicationsLibrary.ConnectionStatus += delegate(SmartGunCommunicationsLibrary.SmartGunCommunicationsLibraryStatus_t status)
        {
          if (status != SmartGunCommunicationsLibrary.SmartGunCommunicationsLibraryStatus_t.SGCL_STATUS_OK)
          {
            error = true;
          }
        };

        // A disconnect gets a 10-second grace period and counts as an error only if it is still
        // reported after that wait.
        if (_serialTest.connectionStatus == "Disconnected")
        {
          await Task.Delay(10000);
          if (_serialTest.connectionStatus == "Disconnected")
            error = true;
        }

        if (_serialTest.upgradeInfo == "PostUpgradeResetFailed")
        {
          error = true;
        }
      }

      // On error the user is told why. Answering OK stops the test and runs the whole procedure
      // again recursively; any other answer falls through without a retry.
      if (error)
      {
        if (_serialTest.upgradeInfo == "PostUpgradeResetFailed")
        {
          if (MessageBox.Show(ResourceManager.GetString("GunConnectionResetDetailsText"), ResourceManager.GetString("GunConnectionResetText")) == MessageBoxResult.OK)
          {
            _serialTest.StopTest();
            await UpdateGunFirmware();
          }
        }
        else
        {
          if (MessageBox.Show(ResourceManager.GetString("GunConnectionLostDetailsText"), ResourceManager.GetString("GunConnectionLostText")) == MessageBoxResult.OK)
          {
            _serialTest.StopTest();
            await UpdateGunFirmware();
          }
        }
      }
      // This also runs after a recursive retry returns, so StopTest can be called more than once.
      _serialTest.StopTest();
      await Task.Delay(500);
    }

    /// <summary>
    /// These three checks only test whether a file exists under
    /// LocalApplicationData\Quadavex.LiveArc\keys; they do not read the key contents.
    /// </summary>
    public bool BaseKeyExists()
    {
      string baseKeyPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"Quadavex.LiveArc\keys\baseKey.key");
      return File.Exists(baseKeyPath);
    }

    public bool StickKeyExists()
    {
      string stickKeyPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"Quadavex.LiveArc\keys\stickKey.key");
      return File.Exists(stickKeyPath);
    }

    public bool InstructorKeyExists()
    {
      string instructorKeyPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"Quadavex.LiveArc\keys\InstructorMachineKey.key");
      return File.Exists(instructorKeyPath);
    }

    public bool CheckForAppData()
    {
      string appDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"Quadavex.LiveArc");
      return Directory.Exists(appDataPath);
    }

    /// <summary>
    /// Finds the merged dictionary loaded from "ResourceDictionaries/Resources.xaml"; First throws
    /// if it is missing. It then searches that dictionary's nested dictionaries for the requested
    /// culture file. Example: "es-US" looks for "Strings.es-US.xaml" and falls back to
    /// "Strings.xaml".
    /// </summary>
    public void SetCulture(string culture)
    {
      var allergicResourceDictionary = Application.Current.Resources.MergedDictionaries.First(dictionary => dictionary.Source != null && dictionary.Source.OriginalString == "ResourceDictionaries/Resources.xaml");
      var otherAllergicResourceDictionary = new List<ResourceDictionary>();

      if (allergicResourceDictionary != null)
      {
        otherAllergicResourceDictionary.AddRange(allergicResourceDictionary.MergedDictionaries);
      }

      string requestedCulture;
      requestedCulture = string.Format("Strings.{0}.xaml", culture);
      allergicResourceDictionary = otherAllergicResourceDictionary.Find(d => d.Source.OriginalString == requestedCulture);
      if (allergicResourceDictionary == null)
      {
        requestedCulture = "Strings.xaml";
        allergicResourceDictionary = otherAllergicResourceDictionary.Find(d => d.Source.OriginalString == requestedCulture);
      }
      if (allergicResourceDictionary != null)
      {
        // Removing and re-adding places the found dictionary last among the application's merged
        // dictionaries, and WPF resolves duplicate keys from the last one added, so its strings
        // take effect.
        Application.Current.Resources.MergedDictionaries.Remove(allergicResourceDictionary);
        Application.Current.Resources.MergedDictionaries.Add(allergicResourceDictionary);
      }
    }

    /// <summary>
    /// Reads the config as a flat JSON object of string pairs and applies its "CurrentCulture"
    /// value. Any value other than "en-US" marks the Spanish option. A missing file or key falls
    /// back to en-US.
    /// </summary>
    public void CheckForCulture()
    {      
      string configFile = GetConfigFile();
      if (configFile != null)
      {
        Dictionary<string, string> config = null;

        using (StreamReader sw = new StreamReader(configFile))
        {
          config = JsonSerializer.DeserializeFromReader<Dictionary<string, string>>(sw);
        }
       
        if (config != null && config.ContainsKey("CurrentCulture"))
        {
          var culture = config["CurrentCulture"];
          
          SetCulture(culture);

          if (culture == "en-US")
            EnglishOptionSelected = true;
          else
            SpanishOptionSelected = true;
        }
        else
        {
          SetCulture("en-US");
          EnglishOptionSelected = true;
        }
      }
      else
      {
        SetCulture("en-US");
        EnglishOptionSelected = true;
      }
    }

    /// <summary>
    /// Returns the full path to Config\ConfigSettings.txt only when the file exists, otherwise
    /// null, which CheckForCulture treats as "use defaults".
    /// </summary>
    public string GetConfigFile()
    {
      string appData = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"Quadavex.LiveArc");
      appData = Path.Combine(appData, "Config");
      string configFile = Path.Combine(appData, "ConfigSettings.txt");

      return File.Exists(configFile) ? configFile : null;
    }

    /// <summary>
    /// Probes access by creating a randomly named file with a one-byte buffer and DeleteOnClose, so
    /// nothing is left behind. Any exception, such as a missing folder or denied access, yields
    /// false.
    /// </summary>
    public bool IsDirectoryWritable(string dirPath)
    {
      try
      {
        using (FileStream fs = File.Create(
          Path.Combine(dirPath,
          Path.GetRandomFileName()), 1,
          FileOptions.DeleteOnClose)) { }
        return true;
      }
      catch { return false; }
    }

    public void ExitBecauseAlreadyInstalled()
    {
      MessageBox.Show(ResourceManager.GetString("LiveArcAlreadyInstalledText"));
      // Shuts down the whole WPF application after the user dismisses the message.
      Application.Current.Shutdown();
    }

    /// <summary>
    /// Assumes ExceptionObject is an Exception. The report covers the outer exception, the direct
    /// inner one if present, and the base exception.
    /// </summary>
    private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
    {
      System.Exception ex = (System.Exception)e.ExceptionObject;
      StringBuilder sb = new StringBuilder();
      sb.AppendLine(string.Empty);
      sb.AppendLine("AN UNEXPECTED ERROR HAS OCCURED");
      sb.AppendLine("EXCEPTION MESSAGE IS:");
      sb.AppendLine(ex.Message);
      sb.AppendLine("STACK TRACE:");
      sb.AppendLine(string.IsNullOrWhiteSpace(ex.StackTrace) ? "none" : ex.StackTrace);

      if (ex.InnerException != null)
      {
        sb.AppendLine(string.Empty);
        sb.AppendLine("INNER EXCEPTION IS:");
        sb.AppendLine(ex.InnerException.Message);
        sb.AppendLine(string.Empty);
        sb.AppendLine("INNER STACK TRACE:");
        sb.AppendLine(string.IsNullOrWhiteSpace(ex.InnerException.StackTrace) ? "none" : ex.InnerException.StackTrace);
      }

      // GetBaseException returns the innermost exception, or the exception itself when there is no
      // inner one, so this section is always written and can repeat the outer details.
      if (ex.GetBaseException() != null)
      {
        sb.AppendLine("BASE EXCEPTION MESSAGE IS:");
        sb.AppendLine(ex.GetBaseException().Message);
        sb.AppendLine("BASE EXCEPTION STACK TRACE:");
        sb.AppendLine(string.IsNullOrWhiteSpace(ex.GetBaseException().StackTrace) ? "none" : ex.GetBaseException().StackTrace);
      }

      MessageBox.Show(sb.ToString());
    }
  }
}
