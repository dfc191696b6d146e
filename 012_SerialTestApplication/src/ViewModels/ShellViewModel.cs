/*
 * Hosts nine child screens in a Caliburn.Micro conductor that keeps one screen active, and
 * switches between them from a menu whose buttons are highlighted by swapping two application
 * styles. When its view loads, it initializes devices through Devices.CommunicationManager,
 * subscribes to error events and per-device connect/disconnect events, and then connects.
 * Deactivating the shell disconnects. The event handlers write status text and connected flags
 * that the view binds to, and they do nothing while the shell is inactive. ToggleConnection and
 * OnError keep the connect button text matched to the network connection state, and timeout or
 * cancel errors force a full disconnect.
 */
using System.Threading;
using System.Threading.Tasks;
using System;
using System.Linq;
using Quadavex.LiveArc.DevicesAPI;
using ConnectionStatusManager;
using System.Windows;
using Caliburn.Micro;
using CommonEventData.EventData;

namespace SerialTestApplication.ViewModels
{
    /// <summary>
    /// Start up view model for the webarc headend project
    /// </summary>
    public class ShellViewModel : Conductor<IScreen>.Collection.OneActive
    {
        #region PrivateMembers
       

        /// <summary>
        /// The nine child view models are built once in the constructor and added to Items;
        /// MenuItemSelected reaches each screen only through these fields.
        /// </summary>
        private PowerDistributionBoardViewModel _powerDistributionBoardViewModel;

        private SmartGunViewModel _smartGunViewModel;

        private SmartGunArcCharacteristicsViewModel _smartGunArcCharacteristicsViewModel;

        private SmartGunDiagnosticsViewModel _smartGunDiagnosticsViewModel;

        private SmartGunGuidesViewModel _smartGunGuidesViewModel;

        private SmartGunGeneralViewModel _smartGunGeneralViewModel;

        private SmartStingerViewModel _smartStingerViewModel;

        private SmartStingerArcCharacteristicsViewModel _smartStingerArcCharacteristicsViewModel;

        private FirmwareUpdateViewModel _firmwareUpdateViewModel;

        /// <summary>
        /// Button caption, always recomputed as _disconnectText or _connectText from
        /// NetworkCommunications.IsConnected after a connection change, so it names the action a
        /// click will take.
        /// </summary>
        private string _connectionActionText;

        /// <summary>
        /// Mirrors NetworkCommunications.IsConnected; refreshed in OnViewLoaded, after Connect in
        /// ToggleConnection, and after the forced disconnect in OnError.
        /// </summary>
        private bool _isConnected;

        /// <summary>
        /// Set together with _errorText by OnError; both are cleared by ClearError at the start of
        /// every ToggleConnection.
        /// </summary>
        private bool _isError;

        private string _errorText;

        /// <summary>
        /// The four status strings each hold _connectedText or _disconnectedText; OnActivateAsync
        /// resets all four to disconnected, and the device event handlers flip them individually.
        /// </summary>
        private string _smartGunConnectionStatus;

        private string _routerBoxConnectionStatus;

        private string _smartStingerConnectionStatus;

        private string _TIGConnectionStatus;


        /// <summary>
        /// Each menu style holds either _menuButtonSelectedStyle or _menuButtonUnselectedStyle;
        /// MenuItemSelected resets all nine and then selects at most one.
        /// </summary>
        private Style _powerDistributionBoardMenuItemStyle;

        private Style _smartGunMenuItemStyle;

        private Style _smartGunArcCharacteristicsMenuItemStyle;

        private Style _smartGunDiagnosticsMenuItemStyle;

        private Style _smartGunGuidesMenuItemStyle;

        private Style _smartGunGeneralMenuItemStyle;

        private Style _smartStingerMenuItemStyle;

        private Style _smartStingerArcCharacteristicsMenuItemStyle;

        private Style _firmwareUpdateMenuItemStyle;

        /// <summary>
        /// Looked up from application resources during field initialization, so both keys must
        /// already be defined when the shell is constructed; a key that is not found yields a null
        /// style, which the view then receives.
        /// </summary>
        private Style _menuButtonSelectedStyle = (Style)Application.Current.Resources["MenuButtonSelected"];

        private Style _menuButtonUnselectedStyle = (Style)Application.Current.Resources["MenuButtonUnselected"];



        /// <summary>
        /// Shared display strings: the first two are used for device status text and the last two
        /// for the connection button caption.
        /// </summary>
        private string _connectedText = "Connected";

        private string _disconnectedText = "Disconnected";

        private string _connectText = "Connect";

        private string _disconnectText = "Disconnect";

        /// <summary>
        /// Connected handlers read the manager's own flag rather than assuming true, while
        /// disconnected handlers set these flags to false directly.
        /// </summary>
        private bool _isSmartGunConnected;

        private bool _isRouterBoxConnected;

        private bool _isSmartStingerConnected;

        private bool _isTIGConnected;

        private IScreen _selectedScreen;
        #endregion

        #region public properties


        /// <summary>
        /// Every setter in this region stores the value and raises change notification
        /// unconditionally, even when the new value equals the old one.
        /// </summary>
        public string ConnectionActionText
        {
            get { return _connectionActionText; }
            set 
            {
                _connectionActionText = value;
                NotifyOfPropertyChange(()=>ConnectionActionText);
            }
        }

        public bool IsConnected
        {
            get { return _isConnected; }
            set 
            {
                _isConnected = value;
                NotifyOfPropertyChange(() => IsConnected);
            }
        }

        public bool IsError
        {
            get { return _isError; }
            set 
            {
                _isError = value;
                NotifyOfPropertyChange(() => IsError);
            }
        }

        public string ErrorText
        {
            get { return _errorText; }
            set 
            {
                _errorText = value;
                NotifyOfPropertyChange(() => ErrorText);
            }
        }


        public string SmartGunConnectionStatus
        {
            get { return _smartGunConnectionStatus; }
            set 
            {
                _smartGunConnectionStatus = value;
                NotifyOfPropertyChange(() => SmartGunConnectionStatus);
            }
        }

        public string RouterBoxConnectionStatus
        {
            get { return _routerBoxConnectionStatus; }
            set 
            {
                _routerBoxConnectionStatus = value;
                NotifyOfPropertyChange(() => RouterBoxConnectionStatus);
            }
        }


        public string SmartStingerConnectionStatus
        {
            get { return _smartStingerConnectionStatus; }
            set 
            {
                _smartStingerConnectionStatus = value;
                NotifyOfPropertyChange(() => SmartStingerConnectionStatus);
            }
        }


        public string TIGConnectionStatus
        {
            get { return _TIGConnectionStatus; }
            set 
            {
                _TIGConnectionStatus = value;
                NotifyOfPropertyChange(() => TIGConnectionStatus);
            }
        }


        public Style PowerDistributionBoardMenuItemStyle
        {
            get { return _powerDistributionBoardMenuItemStyle; }
            set 
            {
                _powerDistributionBoardMenuItemStyle = value;
                NotifyOfPropertyChange(() => PowerDistributionBoardMenuItemStyle);
            }
        }

        public Style SmartGunMenuItemStyle
        {
            get { return _smartGunMenuItemStyle; }
            set 
            {
                _smartGunMenuItemStyle = value;
                NotifyOfPropertyChange(() => SmartGunMenuItemStyle);
            }
        }

        public Style SmartGunArcCharacteristicsMenuItemStyle
        {
            get { return _smartGunArcCharacteristicsMenuItemStyle; }
            set 
            {
                _smartGunArcCharacteristicsMenuItemStyle = value;
                NotifyOfPropertyChange(() => SmartGunArcCharacteristicsMenuItemStyle);
            }
        }

        public Style SmartGunDiagnosticsMenuItemStyle
        {
            get { return _smartGunDiagnosticsMenuItemStyle; }
            set 
            {
                _smartGunDiagnosticsMenuItemStyle = value;
                NotifyOfPropertyChange(() => SmartGunDiagnosticsMenuItemStyle);
            }
        }

        public Style SmartGunGuidesMenuItemStyle
        {
            get { return _smartGunGuidesMenuItemStyle; }
            set 
            {
                _smartGunGuidesMenuItemStyle = value;
                NotifyOfPropertyChange(() => SmartGunGuidesMenuItemStyle);
            }
        }

        public Style SmartGunGeneralMenuItemStyle
        {
            get { return _smartGunGeneralMenuItemStyle; }
            set 
            {
                _smartGunGeneralMenuItemStyle = value;
                NotifyOfPropertyChange(() => SmartGunGeneralMenuItemStyle);
            }
        }

        public Style SmartStingerMenuItemStyle
        {
            get { return _smartStingerMenuItemStyle; }
            set 
            {
                _smartStingerMenuItemStyle = value;
                NotifyOfPropertyChange(() => SmartStingerMenuItemStyle);
            }
        }

        public Style SmartStingerArcCharacteristicsMenuItemStyle
        {
            get { return _smartStingerArcCharacteristicsMenuItemStyle; }
            set 
            {
                _smartStingerArcCharacteristicsMenuItemStyle = value;
                NotifyOfPropertyChange(() => SmartStingerArcCharacteristicsMenuItemStyle);
            }
        }

        public Style FirmwareUpdateMenuItemStyle
        {
            get { return _firmwareUpdateMenuItemStyle; }
            set 
            {
                _firmwareUpdateMenuItemStyle = value;
                NotifyOfPropertyChange(() => FirmwareUpdateMenuItemStyle);
            }
        }

        public bool IsSmartGunConnected
        {
            get { return _isSmartGunConnected; }
            set 
            { 
                _isSmartGunConnected = value;
                NotifyOfPropertyChange(() => IsSmartGunConnected);
            }
        }


        public bool IsRouterBoxConnected
        {
            get { return _isRouterBoxConnected; }
            set 
            { 
                _isRouterBoxConnected = value;
                NotifyOfPropertyChange(() => IsRouterBoxConnected);
            }
        }

        public bool IsSmartStingerConnected
        {
            get { return _isSmartStingerConnected; }
            set 
            { 
                _isSmartStingerConnected = value;
                NotifyOfPropertyChange(() => IsSmartStingerConnected);
            }
        }

        public bool IsTIGConnected
        {
            get { return _isTIGConnected; }
            set 
            { 
                _isTIGConnected = value;
                NotifyOfPropertyChange(() => IsTIGConnected);
            }
        }

        public IScreen SelectedScreen
        {
            get { return _selectedScreen; }
            set 
            { 
                _selectedScreen = value;
                NotifyOfPropertyChange(() => SelectedScreen);
            }
        }

        #endregion

        /// <summary>
        /// Adds all nine screens to Items in menu order but activates none; DisplayName stays empty
        /// until a menu item is chosen.
        /// </summary>
        public ShellViewModel()
        {
            _powerDistributionBoardViewModel = new PowerDistributionBoardViewModel();
            _smartGunViewModel = new SmartGunViewModel();
            _smartGunArcCharacteristicsViewModel = new SmartGunArcCharacteristicsViewModel();
            _smartGunDiagnosticsViewModel = new SmartGunDiagnosticsViewModel();
            _smartGunGuidesViewModel = new SmartGunGuidesViewModel();
            _smartGunGeneralViewModel = new SmartGunGeneralViewModel();
            _smartStingerViewModel = new SmartStingerViewModel();
            _smartStingerArcCharacteristicsViewModel = new SmartStingerArcCharacteristicsViewModel();
            _firmwareUpdateViewModel = new FirmwareUpdateViewModel();

            Items.Add(_powerDistributionBoardViewModel);
            Items.Add(_smartGunViewModel);
            Items.Add(_smartGunArcCharacteristicsViewModel);
            Items.Add(_smartGunDiagnosticsViewModel);
            Items.Add(_smartGunGuidesViewModel);
            Items.Add(_smartGunGeneralViewModel);
            Items.Add(_smartStingerViewModel);
            Items.Add(_smartStingerArcCharacteristicsViewModel);
            Items.Add(_firmwareUpdateViewModel);


            DisplayName = string.Empty;


            
        }

        /// <summary>
        /// Runs on every activation, so the caption and all four device statuses return to their
        /// disconnected defaults. Events that arrive while inactive are dropped, so a status stays
        /// "Disconnected" until the next connect event after reactivation.
        /// </summary>
        protected override async Task OnActivateAsync(CancellationToken cancellationToken)
        {
            await base.OnActivateAsync(cancellationToken);
            ConnectionActionText = _connectText;
            RouterBoxConnectionStatus = _disconnectedText;
            SmartGunConnectionStatus = _disconnectedText;
            SmartStingerConnectionStatus = _disconnectedText;
            TIGConnectionStatus = _disconnectedText;
        }

        /// <summary>
        /// Disconnects on every deactivation, not only on close, after the base conductor has
        /// finished deactivating.
        /// </summary>
        protected override async Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
        {
            await base.OnDeactivateAsync(close, cancellationToken);
            Devices.CommunicationManager.Disconnect();
        }

        /// <summary>
        /// Order matters: devices are initialized first, handlers are hooked next so they are
        /// attached before Connect raises any device events, and connection state is read only
        /// after Connect returns. MenuItemSelected("") matches no case, so it only sets every menu
        /// button to unselected and activates no screen.
        /// </summary>
        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);
            Devices.CommunicationManager.InitializeDevices();
            HookEvents();
            Devices.CommunicationManager.Connect();
            IsConnected = Devices.CommunicationManager.NetworkCommunications.IsConnected;
            ConnectionActionText = Devices.CommunicationManager.NetworkCommunications.IsConnected
                ? _disconnectText
                : _connectText;
            MenuItemSelected("");
        }

        /// <summary>
        /// Decides from the live NetworkCommunications.IsConnected rather than the IsConnected
        /// property, and clears any shown error first so an old message does not outlast a new
        /// attempt. The caption is re-read afterwards; if Connect leaves the network disconnected,
        /// the caption stays "Connect".
        /// </summary>
        public void ToggleConnection()
        {
            ClearError();
            if (Devices.CommunicationManager.NetworkCommunications.IsConnected)
            {
                Devices.CommunicationManager.Disconnect();
            }
            else
            {
                Devices.CommunicationManager.Connect();
                IsConnected = Devices.CommunicationManager.NetworkCommunications.IsConnected;
            }
            ConnectionActionText = Devices.CommunicationManager.NetworkCommunications.IsConnected
                ? _disconnectText
                : _connectText;
        }

        /// <summary>
        /// Called with a menu item name that must match one of the case labels exactly. First, all
        /// nine styles are reset to unselected. For example, "SmartGunGuidesMenuItem" then marks
        /// the guides button selected, activates _smartGunGuidesViewModel, and copies its
        /// DisplayName into the shell's. An unmatched string leaves every button unselected and
        /// keeps the current screen and DisplayName.
        /// </summary>
        public void MenuItemSelected(string item)
        {
            PowerDistributionBoardMenuItemStyle = _menuButtonUnselectedStyle;
            SmartGunMenuItemStyle = _menuButtonUnselectedStyle;
            SmartGunArcCharacteristicsMenuItemStyle = _menuButtonUnselectedStyle;
            SmartGunDiagnosticsMenuItemStyle = _menuButtonUnselectedStyle;
            SmartGunGuidesMenuItemStyle = _menuButtonUnselectedStyle;
            SmartGunGeneralMenuItemStyle = _menuButtonUnselectedStyle;
            SmartStingerMenuItemStyle = _menuButtonUnselectedStyle;
            SmartStingerArcCharacteristicsMenuItemStyle = _menuButtonUnselectedStyle;
            FirmwareUpdateMenuItemStyle = _menuButtonUnselectedStyle;
            
            switch (item)
            {
                case "PowerDistributionBoardMenuItem":
                    PowerDistributionBoardMenuItemStyle = _menuButtonSelectedStyle;
                    ShowScreen(_powerDistributionBoardViewModel);
                    DisplayName = _powerDistributionBoardViewModel.DisplayName;
                    break;
                case "SmartGunMenuItem":
                    SmartGunMenuItemStyle = _menuButtonSelectedStyle;
                    ShowScreen(_smartGunViewModel);
                    DisplayName = _smartGunViewModel.DisplayName;
                    break;
                case "SmartGunArcCharacteristicsMenuItem":
                    SmartGunArcCharacteristicsMenuItemStyle = _menuButtonSelectedStyle;
                    ShowScreen(_smartGunArcCharacteristicsViewModel);
                    DisplayName = _smartGunArcCharacteristicsViewModel.DisplayName;
                    break;
                case "SmartGunDiagnosticsMenuItem":
                    SmartGunDiagnosticsMenuItemStyle = _menuButtonSelectedStyle;
                    ShowScreen(_smartGunDiagnosticsViewModel);
                    DisplayName = _smartGunDiagnosticsViewModel.DisplayName;
                    break;
                case "SmartGunGuidesMenuItem":
                    SmartGunGuidesMenuItemStyle = _menuButtonSelectedStyle;
                    ShowScreen(_smartGunGuidesViewModel);
                    DisplayName = _smartGunGuidesViewModel.DisplayName;
                    break;
                case "SmartGunGeneralMenuItem":
                    SmartGunGeneralMenuItemStyle = _menuButtonSelectedStyle;
                    ShowScreen(_smartGunGeneralViewModel);
                    DisplayName = _smartGunGeneralViewModel.DisplayName;
                    break;
                case "SmartStingerMenuItem":
                    SmartStingerMenuItemStyle = _menuButtonSelectedStyle;
                    ShowScreen(_smartStingerViewModel);
                    DisplayName = _smartStingerViewModel.DisplayName;
                    break;
                case "SmartStingerArcCharacteristicsMenuItem":
                    SmartStingerArcCharacteristicsMenuItemStyle = _menuButtonSelectedStyle;
                    ShowScreen(_smartStingerArcCharacteristicsViewModel);
                    DisplayName = _smartStingerArcCharacteristicsViewModel.DisplayName;
                    break;
                case "FirmwareUpdateMenuItem":
                    FirmwareUpdateMenuItemStyle = _menuButtonSelectedStyle;
                    ShowScreen(_firmwareUpdateViewModel);
                    DisplayName = _firmwareUpdateViewModel.DisplayName;
                    break;
                
            }
        }

        /// <summary>
        /// Attaches the error handler and eight device connect/disconnect handlers; no handler is
        /// detached in this class, so each one starts with an IsActive check that makes it a no-op
        /// while the shell is inactive.
        /// </summary>
        private void HookEvents()
        {
            Devices.CommunicationManager.OnError += OnError;
            Devices.CommunicationManager.SmartGunManager.Connected += OnSmartGunConnected;
            Devices.CommunicationManager.SmartGunManager.Disconnected += OnSmartGunDisconnected;
            Devices.CommunicationManager.SmartStingerManager.RouterBoxConnected += OnRouterBoxConnected;
            Devices.CommunicationManager.SmartStingerManager.RouterBoxDisconnected += OnRouterBoxDisconnected;
            Devices.CommunicationManager.SmartStingerManager.SmartStingerConnected += OnSmartStingerConnected;
            Devices.CommunicationManager.SmartStingerManager.SmartStingerDisconnected += OnSmartStingerDisconnected;
            Devices.CommunicationManager.SmartStingerManager.TIGConnected += OnTIGConnected;
            Devices.CommunicationManager.SmartStingerManager.TIGDisconnected += OnTIGDisconnected;
        }

        /// <summary>
        /// Re-adds the screen if it is no longer in Items, then activates it; with one active item,
        /// the conductor deactivates the previously active screen. The returned activation task is
        /// not awaited here.
        /// </summary>
        private void ShowScreen(IScreen screen)
        {
            if (!Items.Contains(screen))
            {
                Items.Add(screen);
            }
            ActivateItemAsync(screen);
        }

        /// <summary>
        /// Hides the error indicator and empties its text; called before each connect/disconnect
        /// attempt.
        /// </summary>
        private void ClearError()
        {
            IsError = false;
            ErrorText = string.Empty;
        }

        #region Communication events

        /// <summary>
        /// Shows the error's enum name. Only CommandTimeout and Cancelled also disconnect: they
        /// reset all four device statuses and then re-read the network state, so IsConnected and
        /// the caption reflect what Disconnect actually left. Other error values change only the
        /// error display.
        /// </summary>
        private void OnError(ErrorEnum error)
        {
            if(!IsActive)
                return;

            IsError = true;
            ErrorText = error.ToString();

            if (error == ErrorEnum.CommandTimeout || error == ErrorEnum.Cancelled)
            {
                Devices.CommunicationManager.Disconnect();
                ConnectionActionText = _connectText;
                RouterBoxConnectionStatus = _disconnectedText;
                SmartGunConnectionStatus = _disconnectedText;
                SmartStingerConnectionStatus = _disconnectedText;
                TIGConnectionStatus = _disconnectedText;
                IsConnected = Devices.CommunicationManager.NetworkCommunications.IsConnected;
                ConnectionActionText = Devices.CommunicationManager.NetworkCommunications.IsConnected
                    ? _disconnectText
                    : _connectText;
            }
        }

        /// <summary>
        /// Besides marking the smart gun, this handler also recomputes the connection caption from
        /// network state, which none of the other device handlers do.
        /// </summary>
        private void OnSmartGunConnected()
        {
            if(!IsActive)
                return;

            SmartGunConnectionStatus = _connectedText;
            IsSmartGunConnected = Devices.CommunicationManager.SmartGunManager.IsConnected;
            ConnectionActionText = Devices.CommunicationManager.NetworkCommunications.IsConnected
                ? _disconnectText
                : _connectText;
        }

        /// <summary>
        /// Sets the flag straight to false instead of querying SmartGunManager.
        /// </summary>
        private void OnSmartGunDisconnected()
        {
            if (!IsActive)
                return;

            SmartGunConnectionStatus = _disconnectedText;
            IsSmartGunConnected = false;
        }

        /// <summary>
        /// Status text becomes "Connected", but the flag comes from
        /// SmartStingerManager.IsRouterBoxConnected, so the two can differ if the manager reports
        /// false.
        /// </summary>
        private void OnRouterBoxConnected()
        {
            if (!IsActive)
                return;

            RouterBoxConnectionStatus = _connectedText;
            IsRouterBoxConnected = Devices.CommunicationManager.SmartStingerManager.IsRouterBoxConnected;
        }

        /// <summary>
        /// Router box disconnect clears both status text and flag without consulting the manager.
        /// </summary>
        private void OnRouterBoxDisconnected()
        {
            if (!IsActive)
                return;

            RouterBoxConnectionStatus = _disconnectedText;
            IsRouterBoxConnected = false;
        }

        /// <summary>
        /// As with the router box, the flag is taken from
        /// SmartStingerManager.IsSmartStingerConnected while the text is set to "Connected"
        /// unconditionally.
        /// </summary>
        private void OnSmartStingerConnected()
        {
            if (!IsActive)
                return;

            SmartStingerConnectionStatus = _connectedText;
            IsSmartStingerConnected = Devices.CommunicationManager.SmartStingerManager.IsSmartStingerConnected;

        }        

        /// <summary>
        /// Clears the smart stinger status and flag without consulting the manager.
        /// </summary>
        private void OnSmartStingerDisconnected()
        {
            if (!IsActive)
                return;

            SmartStingerConnectionStatus = _disconnectedText;    
            IsSmartStingerConnected = false;
        }

        /// <summary>
        /// TIG connect events also come from SmartStingerManager; the flag is read from its
        /// IsTIGConnected.
        /// </summary>
        private void OnTIGConnected()
        {
            if (!IsActive)
                return;

            TIGConnectionStatus = _connectedText;
            IsTIGConnected = Devices.CommunicationManager.SmartStingerManager.IsTIGConnected;
        }

        /// <summary>
        /// Clears the TIG status and flag directly; like the other handlers, it is skipped entirely
        /// while the shell is inactive.
        /// </summary>
        private void OnTIGDisconnected()
        {
            if (!IsActive)
                return;

            TIGConnectionStatus = _disconnectedText;
            IsTIGConnected = false;
        }

        #endregion
    }
}
