namespace Quadavex.LiveArc.Update.States
{
    using log4net;
    using Quadavex.LiveArc.Shared;
    using Quadavex.LiveArc.Shared.Framework;
    using System;
    using System.Windows;

    /// <summary>
    /// Waits until the SmartGun, the router box, or both report a connection, then moves to the
    /// next state. On timeout it asks the user to retry or cancel. At least one check flag must be
    /// true, or Enter throws.
    /// </summary>
    public class CheckIfRouterBoxAndOrGunConnectedState : State<MainWindowViewModel>
    {
        private static readonly ILog _log = LogManager.GetLogger(typeof(CheckIfRouterBoxAndOrGunConnectedState));
        private System.Timers.Timer _timeOutTracker;
        private State<MainWindowViewModel> _nextState;
        private State<MainWindowViewModel> _cancelState;
        private bool _connectionTimeOut = false;
        private bool _checkingForRouterBoxConnection = false;
        private bool _checkingForSmartGunConnection = false;
        private bool _isSmartGunConnected = false;
        private bool _isRouterBoxConnected = false;
        private bool _isSmartGunOnly = false;
        /// <summary>
        /// Length of one connection attempt before the user is prompted: 10000 ms is 10 s. Each
        /// retry starts a new timer of this length.
        /// </summary>
        private Int32 _timeout = 10000; // ms

        /// <param name="checkForSmartGunConnection">If true then determine if smart gun is connected.</param>
        /// <param name="checkForRouterBoxConnection">If true then determine if router box is connected.</param>
        /// <param name="isSmartGunOnly">If SmartGun is connected to router box and router box connection
        /// is also being checked but smart gun connection is false, the message to the user will say
        /// use the SmartGun with a Router Box instead of use SmartGun.
        /// If isSmartGunOnly is true then the message to the user will say use with SmartGun if SmartGun
        /// connection is not being made - will not mention Router Box.  If isSmartGunOnly is false
        /// then the message to user tells them to make sure router box connected along with SmartGun.</param>
        public CheckIfRouterBoxAndOrGunConnectedState(bool initializeCommunicationManager,
            State<MainWindowViewModel> nextState, State<MainWindowViewModel> cancelState,
            bool checkForSmartGunConnection, bool checkForRouterBoxConnection, bool isSmartGunOnly = false)
        {
            _log.Debug("Enter CheckIfRouterBoxAndOrGunConnectedState Constructor...");

            _isSmartGunOnly = isSmartGunOnly;
            _nextState = nextState;
            _cancelState = cancelState;
            _checkingForRouterBoxConnection = checkForRouterBoxConnection;
            _checkingForSmartGunConnection = checkForSmartGunConnection;

            // InitializeDevices runs only when requested, and is skipped when Devices already
            // reports it is initialized.
            if (initializeCommunicationManager)
            {
                System.Diagnostics.Debug.WriteLine("CommunicationManager.InitializeDevices");
                if (!Devices.Initialized)
                {
                    Devices.CommunicationManager.InitializeDevices();
                }
            }
        }

        public override void Enter()
        {
            // Clear this line to remove any info left after a fail attempt prior to entering this state.
            Application.Current.Dispatcher.InvokeAsync(new Action(() =>
            {
                _stateManager.FirmwareUpgradeStatus = "";
            }));

            _stateManager.IsFirmwareUpgradeStatusVisible = true;

            // All three branches show the same message. The else branch throws before any handler
            // is attached or any timer is started.
            if (_checkingForRouterBoxConnection && _checkingForSmartGunConnection)
            {
                _log.Debug("Checking for both gun and router box connnection.");
                _stateManager.Message = Resource_Manager.ResourceManager.GetString("Connecting");
            }
            else if (_checkingForSmartGunConnection)
            {
                _log.Debug("Checking for gun connnection.");
                _stateManager.Message = Resource_Manager.ResourceManager.GetString("Connecting");
            }
            else if (_checkingForRouterBoxConnection)
            {
                _log.Debug("Checking router box connnection.");
                _stateManager.Message = Resource_Manager.ResourceManager.GetString("Connecting");
            }
            else
            {
                _log.Debug("This state requires either the SmartGun or RouterBox connection being " +
                    "checked. Booleans must be set accordingly");
                throw new ApplicationException("This state requires either the SmartGun or RouterBox connection being " +
                    "checked. Booleans must be set accordingly");
            }

            // These handlers are attached before Connect is called, so a connection reported
            // during Connect still reaches this state.
            Devices.CommunicationManager.OnError += CommunicationManager_OnError;
            Devices.CommunicationManager.SmartGunManager.Connected += SmartGunManager_Connected;
            Devices.CommunicationManager.SmartStingerManager.RouterBoxConnected += SmartStingerManager_RouterBoxConnected;

            if (!Devices.CommunicationManager.NetworkCommunications.IsConnected)
            {
                // System.Timers.Timer raises Elapsed on a thread-pool thread, and it repeats by
                // default. The handler stops the timer itself. It is started before Connect, so
                // Exit stops it even when a connection reported during Connect moves the state on.
                _timeOutTracker = new System.Timers.Timer(_timeout);
                _timeOutTracker.Elapsed += TimeOutTracker_Elapsed;
                _timeOutTracker.Start();
                Devices.CommunicationManager.Connect();
                // This state is expecting the Connect call to bubble up a Smart Gun connected and router box connected event
                // reporting back to this state.
            }
            else
            {
                // When the network is already connected, this uses the current flags instead of
                // waiting for events. HandlePotentialDeviceConnections starts its own timer if a
                // device is missing.
                _isRouterBoxConnected = Devices.CommunicationManager.SmartStingerManager.IsRouterBoxConnected;
                _isSmartGunConnected = Devices.CommunicationManager.SmartGunManager.IsConnected;
                HandlePotentialDeviceConnections();
                return;
            }
        }

        /// <summary>
        /// Detaches the handlers so a late connect event cannot change the state machine after this
        /// state is gone. Only the most recent timer is tracked here.
        /// </summary>
        public override void Exit()
        {
            Devices.CommunicationManager.SmartGunManager.Connected -= SmartGunManager_Connected;
            Devices.CommunicationManager.OnError -= CommunicationManager_OnError;
            Devices.CommunicationManager.SmartStingerManager.RouterBoxConnected -= SmartStingerManager_RouterBoxConnected;

            if (_timeOutTracker != null)
            {
                _timeOutTracker.Elapsed -= TimeOutTracker_Elapsed;
                _timeOutTracker.Stop();
            }

            _stateManager.IsFirmwareUpgradeStatusVisible = false;

            
        }

        /// <summary>
        /// The flag is recorded even after a timeout, so the retry after OK can see it. While timed
        /// out, this handler makes no transition and leaves the decision to the dialog path. In
        /// dual mode it moves on only if the router box was already seen.
        /// </summary>
        private void SmartGunManager_Connected()
        {
            _isSmartGunConnected = true;
            if (_connectionTimeOut)
                return;

            _log.Debug("SmartGun is connected.");
            if (_checkingForRouterBoxConnection && _checkingForSmartGunConnection)
            {
                if (_isRouterBoxConnected)
                {
                    _stateManager.StateMachine.SetState(_nextState);
                }
            }
            else if (_checkingForSmartGunConnection)
            {
                _stateManager.StateMachine.SetState(_nextState);
            }
        }

        /// <summary>
        /// Mirrors the SmartGun handler. In dual mode it moves on only if the gun was already seen.
        /// </summary>
        private void SmartStingerManager_RouterBoxConnected()
        {
            _isRouterBoxConnected = true;
            if (_connectionTimeOut)
                return;

            _log.Debug("Router box is connected.");
            if (_checkingForRouterBoxConnection && _checkingForSmartGunConnection)
            {
                if (_isSmartGunConnected)
                {
                    _stateManager.StateMachine.SetState(_nextState);
                }
            }
            else if (_checkingForRouterBoxConnection)
            {
                _stateManager.StateMachine.SetState(_nextState);
            }
        }

        /// <summary>
        /// Callback for the communication manager error.  Do not display a popup message for this; the error is only logged.
        /// </summary>
        /// <param name="error"></param>
        private void CommunicationManager_OnError(CommonEventData.EventData.ErrorEnum error)
        {
            _log.Debug("Unable to reconnect to the V3.x Gun during upgrade process." + Environment.NewLine + "Error: " + error.ToString());
        }

        /// <summary>
        /// If it took awhile, say more than 10 seconds to hit either the smartgun connected 
        /// or router box connected events - display dialog to instruct user to check
        /// connections.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TimeOutTracker_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            string messageText = string.Empty;
            string messageCaption = string.Empty;

            _connectionTimeOut = true;
            _timeOutTracker.Stop();
            _timeOutTracker.Elapsed -= TimeOutTracker_Elapsed;

            _log.Debug("10 seconds elapsed trying to connect...");

            // When neither device is connected, the router box text is shown.
            if (_checkingForRouterBoxConnection && _checkingForSmartGunConnection)
            {
                if ((!_isSmartGunConnected) && !_isRouterBoxConnected)
                {
                    _log.Debug("Neither SmartGun or router box connected.");
                    messageText = Resource_Manager.ResourceManager.GetString("RouterBoxNotConnectedText");
                    messageCaption = Resource_Manager.ResourceManager.GetString("ConnectRouterBoxToLiveArc");
                }
                else if(!_isSmartGunConnected)
                {
                    _log.Debug("SmartGun not connected");
                    messageText = Resource_Manager.ResourceManager.GetString("SmartGunNotConnectedToRouterBoxText");
                    messageCaption = Resource_Manager.ResourceManager.GetString("ConnectSmartGunToRouterBox");
                }
                else
                {
                    _log.Debug("Router box not connected");
                    messageText = Resource_Manager.ResourceManager.GetString("RouterBoxNotConnectedText");
                    messageCaption = Resource_Manager.ResourceManager.GetString("ConnectRouterBoxToLiveArc");
                }
            }
            else if (_checkingForSmartGunConnection)
            {
                // _isSmartGunOnly only changes the wording: whether the router box is mentioned.
                if (_isSmartGunOnly)
                {
                    _log.Debug("SmartGun not connected");
                    messageText = Resource_Manager.ResourceManager.GetString("SmartgunNotConnectedToLiveArc");
                    messageCaption = Resource_Manager.ResourceManager.GetString("ConnectSmartGunToLiveArc");
                }
                else
                {
                    _log.Debug("SmartGun not connected");
                    messageText = Resource_Manager.ResourceManager.GetString("SmartGunNotConnectedToRouterBoxText");
                    messageCaption = Resource_Manager.ResourceManager.GetString("ConnectSmartGunToRouterBox");
                }
            }
            else
            {
                _log.Debug("Router box not connected");
                messageText = Resource_Manager.ResourceManager.GetString("RouterBoxNotConnectedText");
                messageCaption = Resource_Manager.ResourceManager.GetString("ConnectRouterBoxToLiveArc");
            }

            _log.Debug("User shown message box regarding connection issue.");
            // MessageBox blocks this timer thread until the user answers. Closing the dialog
            // returns Cancel.
            MessageBoxResult result = MessageBox.Show(messageText, messageCaption, MessageBoxButton.OKCancel);

            // OK re-checks the flags gathered so far, including any that arrived while the dialog
            // was open.
            if (result == MessageBoxResult.OK)
            {
                _log.Debug("User chose to continue trying to connect. Possibly tried to fix connection issue.");
                HandlePotentialDeviceConnections();
            }
            else
            {
                _log.Debug("User chose to cancel update");
                _stateManager.StateMachine.SetState(_cancelState);
                return;
            }
        }

        /// <summary>
        /// Moves on if every required device is connected. Otherwise it starts a fresh attempt with
        /// a new timer; the previous timer was already stopped and detached.
        /// </summary>
        private void HandlePotentialDeviceConnections()
        {
            if (_checkingForRouterBoxConnection && _checkingForSmartGunConnection)
            {
                if (_isRouterBoxConnected && _isSmartGunConnected)
                {
                    _log.Debug("SmartGun and route box are connected.");
                    _stateManager.StateMachine.SetState(_nextState);
                }
                else
                {
                    // Cleared so that connect events can trigger the transition again during the
                    // new attempt.
                    _connectionTimeOut = false;
                    _timeOutTracker = new System.Timers.Timer(_timeout);
                    _timeOutTracker.Elapsed += TimeOutTracker_Elapsed;
                    _timeOutTracker.Start();
                }
            }
            else if (_checkingForSmartGunConnection)
            {
                if (_isSmartGunConnected)
                {
                    _log.Debug("SmartGun is connected.");
                    _stateManager.StateMachine.SetState(_nextState);
                }
                else
                {
                    _connectionTimeOut = false;
                    _timeOutTracker = new System.Timers.Timer(10000);
                    _timeOutTracker.Elapsed += TimeOutTracker_Elapsed;
                    _timeOutTracker.Start();
                }
            }
            else
            {
                if (_isRouterBoxConnected)
                {
                    _log.Debug("Router box is connected.");
                    _stateManager.StateMachine.SetState(_nextState);
                }
                else
                {
                    _connectionTimeOut = false;
                    _timeOutTracker = new System.Timers.Timer(_timeout);
                    _timeOutTracker.Elapsed += TimeOutTracker_Elapsed;
                    _timeOutTracker.Start();
                }
            }
        }
    }
}
