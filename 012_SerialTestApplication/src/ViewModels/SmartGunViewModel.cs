/*
 * Drives a test screen for a gun device through Devices.CommunicationManager.SmartGunManager. On
 * activation it switches on button, temperature and accelerometer reporting, then subscribes to
 * the matching events, whose handlers turn each event into display text. Deactivation switches
 * reporting off and removes the same subscriptions. The view can also request a one-off trigger
 * read, pick an IR LED state (sent to the device as soon as it is set) and load one of five
 * workflow steps. Nothing is read when the screen opens, so every reading label stays null until
 * its first event or request.
 */
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq.Expressions;
using Caliburn.Micro;
using CommonEventData.EventData;
using Quadavex.LiveArc.DevicesAPI.Utilities;
using Quadavex.LiveArc.DevicesAPI;
using ConnectionStatusManager.EventHandlers;

namespace SerialTestApplication.ViewModels
{
  public class SmartGunViewModel : Screen, IScreenTabItem
  {
    #region Fields
    private string _triggerStatus;

    private string _leftButtonStatus;

    private string _rightButtonStatus;

    /// <summary>
    /// Separate from _triggerStatus. It is filled only by ReadTriggerStatus on request, while
    /// _triggerStatus follows the pull and release events.
    /// </summary>
    private string _triggerReadStatus;

    /// <summary>
    /// Readings are stored as already formatted strings and stay null until the first update event
    /// arrives.
    /// </summary>
    private string _boardTemperatureValue;

    private string _accelerometerXValue;

    private string _accelerometerYValue;

    private string _accelerometerZValue;

    /// <summary>
    /// Starts at default(IRLEDState_t). That starting value is never sent to the device; only the
    /// SelectedIRLEDState setter sends a state.
    /// </summary>
    private IRLEDState_t _selectedIRLEDState;
    #endregion Fields

    #region Properties
    public string TriggerStatus
    {
      get
      {
        return _triggerStatus;
      }

      set
      {
        _triggerStatus = value;
        NotifyOfPropertyChange(() => TriggerStatus);
      }
    }


    public string LeftButtonStatus
    {
      get
      {
        return _leftButtonStatus;
      }

      set
      {
        _leftButtonStatus = value;
        NotifyOfPropertyChange(() => LeftButtonStatus);
      }
    }


    public string RightButtonStatus
    {
      get
      {
        return _rightButtonStatus;
      }

      set
      {
        _rightButtonStatus = value;
        NotifyOfPropertyChange(() => RightButtonStatus);
      }
    }


    public string TriggerReadStatus
    {
      get
      {
        return _triggerReadStatus;
      }

      set
      {
        _triggerReadStatus = value;
        NotifyOfPropertyChange(() => TriggerReadStatus);
      }
    }


    public string BoardTemperatureValue
    {
      get
      {
        return _boardTemperatureValue;
      }

      set
      {
        _boardTemperatureValue = value;
        NotifyOfPropertyChange(() => BoardTemperatureValue);
      }
    }


    public string AccelerometerXValue
    {
      get
      {
        return _accelerometerXValue;
      }

      set
      {
        _accelerometerXValue = value;
        NotifyOfPropertyChange(() => AccelerometerXValue);
      }
    }


    public string AccelerometerYValue
    {
      get
      {
        return _accelerometerYValue;
      }

      set
      {
        _accelerometerYValue = value;
        NotifyOfPropertyChange(() => AccelerometerYValue);
      }
    }


    public string AccelerometerZValue
    {
      get
      {
        return _accelerometerZValue;
      }

      set
      {
        _accelerometerZValue = value;
        NotifyOfPropertyChange(() => AccelerometerZValue);
      }
    }



    /// <summary>
    /// Item source for the LED choices, rebuilt from EnumUtility.GetEnum on every read.
    /// </summary>
    public IEnumerable<object> IRLEDStates
    {
      get
      {
        return EnumUtility.GetEnum<IRLEDState_t>();
      }
    }


    public IRLEDState_t SelectedIRLEDState
    {
      get
      {
        return _selectedIRLEDState;
      }

      // Sends to the device on every assignment, including re-selecting the same value. The field
      // and the notification are updated before the device call, so if that call throws, the view
      // still shows the new state.
      set
      {
        _selectedIRLEDState = value;
        NotifyOfPropertyChange(() => SelectedIRLEDState);

        Devices.CommunicationManager.SmartGunManager.SetIRLEDState(_selectedIRLEDState);
      }
    }

    #endregion Properties

    #region Constructors
    public SmartGunViewModel()
    {
      // Caliburn.Micro uses DisplayName as the title of this screen.
      DisplayName = "SmartGun - Production  Line";
    }
    #endregion Constructors

    #region Event Handlers
    /// <summary>
    /// Turns on device reporting and subscribes each time the screen becomes active. No current
    /// values are fetched here.
    /// </summary>
    protected override async Task OnActivateAsync(CancellationToken cancellationToken)
    {
      await base.OnActivateAsync(cancellationToken);

      HookEvents();
    }


    /// <summary>
    /// Turns reporting off and unsubscribes on every deactivation, so re-activation does not stack
    /// handlers.
    /// </summary>
    protected override async Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
    {
      await base.OnDeactivateAsync(close, cancellationToken);

      UnhookEvents();
    }


    protected override void OnViewLoaded(object view)
    {
      base.OnViewLoaded(view);
    }

    /// <summary>
    /// Polls the device once and shows the result's ToString. This does not change TriggerStatus,
    /// which only the events drive.
    /// </summary>
    public void ReadTriggerStatus()
    {
      TriggerReadStatus = Devices.CommunicationManager.SmartGunManager.GetTriggerStatus().ToString();
    }


    /// <summary>
    /// All five Load methods send the same WorkflowID_t.OFF_ON_X and differ only in the
    /// MIGWorkflowSteps_t step.
    /// </summary>
    public void LoadIdleScreen()
    {
      Devices.CommunicationManager.SmartGunManager.SetWorkflowAndStep(WorkflowID_t.OFF_ON_X, MIGWorkflowSteps_t.MAIN_DUMMY_STEP_IDLE_SCREEN_PREP);
    }

    public void LoadTackingScreen()
    {
      Devices.CommunicationManager.SmartGunManager.SetWorkflowAndStep(WorkflowID_t.OFF_ON_X, MIGWorkflowSteps_t.TACKING_DUMMY_QUESTION_SCREEN_PREP);
    }

    public void LoadRedScreen()
    {
      Devices.CommunicationManager.SmartGunManager.SetWorkflowAndStep(WorkflowID_t.OFF_ON_X, MIGWorkflowSteps_t.MAIN_DUMMY_ERROR_SCREEN_PREP);
    }

    public void LoadGreenScreen()
    {
      Devices.CommunicationManager.SmartGunManager.SetWorkflowAndStep(WorkflowID_t.OFF_ON_X, MIGWorkflowSteps_t.MAIN_DUMMY_INFO_SCREEN_10_SEC_PREP);
    }

    public void LoadBlueScreen()
    {
      Devices.CommunicationManager.SmartGunManager.SetWorkflowAndStep(WorkflowID_t.OFF_ON_X, MIGWorkflowSteps_t.MAIN_DUMMY_WARNING_STEP_RESET_ERROR_PREP);
    }
    #endregion Event Handlers

    #region Methods
    /// <summary>
    /// Reporting is enabled before the handlers are attached, so an update raised in between has no
    /// handler. The labels then wait for the next update.
    /// </summary>
    private void HookEvents()
    {
      Devices.CommunicationManager.SmartGunManager.EnableButtons(true);
      Devices.CommunicationManager.SmartGunManager.EnableTemperatureUpdates(true);
      Devices.CommunicationManager.SmartGunManager.EnableAccelerometerUpdates(true);

      Devices.CommunicationManager.SmartGunManager.TriggerPulled += SmartGunManager_TriggerPulled;
      Devices.CommunicationManager.SmartGunManager.TriggerReleased += SmartGunManager_TriggerReleased;

      Devices.CommunicationManager.SmartGunManager.TemeratureStatusUpdated += SmartGunManager_TemeratureStatusUpdated;
      Devices.CommunicationManager.SmartGunManager.AccelerometerStatusUpdated += SmartGunManager_AccelerometerStatusUpdated;

      Devices.CommunicationManager.SmartGunManager.RightButtonShortPress += SmartGunManager_RightButtonShortPress;
      Devices.CommunicationManager.SmartGunManager.LeftButtonShortPress += SmartGunManager_LeftButtonShortPress;
      Devices.CommunicationManager.SmartGunManager.RightButtonReleasedAfterShortPress += SmartGunManager_RightButtonReleasedAfterShortPress;
      Devices.CommunicationManager.SmartGunManager.LeftButtonReleasedAfterShortPress += SmartGunManager_LeftButtonReleasedAfterShortPress;
    }


    /// <summary>
    /// Reporting is disabled first while the handlers are still attached. This is the reverse order
    /// of HookEvents, and each -= mirrors a += there.
    /// </summary>
    private void UnhookEvents()
    {
      Devices.CommunicationManager.SmartGunManager.EnableButtons(false);
      Devices.CommunicationManager.SmartGunManager.EnableTemperatureUpdates(false);
      Devices.CommunicationManager.SmartGunManager.EnableAccelerometerUpdates(false);

      Devices.CommunicationManager.SmartGunManager.TriggerPulled -= SmartGunManager_TriggerPulled;
      Devices.CommunicationManager.SmartGunManager.TriggerReleased -= SmartGunManager_TriggerReleased;

      Devices.CommunicationManager.SmartGunManager.TemeratureStatusUpdated -= SmartGunManager_TemeratureStatusUpdated;
      Devices.CommunicationManager.SmartGunManager.AccelerometerStatusUpdated -= SmartGunManager_AccelerometerStatusUpdated;

      Devices.CommunicationManager.SmartGunManager.RightButtonShortPress -= SmartGunManager_RightButtonShortPress;
      Devices.CommunicationManager.SmartGunManager.LeftButtonShortPress -= SmartGunManager_LeftButtonShortPress;
      Devices.CommunicationManager.SmartGunManager.RightButtonReleasedAfterShortPress -= SmartGunManager_RightButtonReleasedAfterShortPress;
      Devices.CommunicationManager.SmartGunManager.LeftButtonReleasedAfterShortPress -= SmartGunManager_LeftButtonReleasedAfterShortPress;
    }


    /// <summary>
    /// Trigger events carry no data. The label is the enum name, PULLED or NOT_PULLED.
    /// </summary>
    private void SmartGunManager_TriggerPulled()
    {
      TriggerStatus = TriggerStatus_t.PULLED.ToString();
    }


    private void SmartGunManager_TriggerReleased()
    {
      TriggerStatus = TriggerStatus_t.NOT_PULLED.ToString();
    }


    /// <summary>
    /// Shows the value's default ToString, with no units or rounding added.
    /// </summary>
    private void SmartGunManager_TemeratureStatusUpdated(TemperatureStatusNetworkEventData data)
    {
      BoardTemperatureValue = data.Temperature.ToString();
    }


    /// <summary>
    /// One event updates all three axes. Each setter raises its own notification, so the view
    /// receives three notifications per event.
    /// </summary>
    private void SmartGunManager_AccelerometerStatusUpdated(AccelerometerStatusNetworkEventData data)
    {
      AccelerometerXValue = data.X.ToString();
      AccelerometerYValue = data.Y.ToString();
      AccelerometerZValue = data.Z.ToString();
    }


    /// <summary>
    /// Only the short-press and release-after-short-press events are subscribed, so the button
    /// labels switch only between "Pressed" and "Released" for those.
    /// </summary>
    private void SmartGunManager_RightButtonShortPress()
    {
      RightButtonStatus = "Pressed";
    }


    private void SmartGunManager_LeftButtonShortPress()
    {
      LeftButtonStatus = "Pressed";
    }


    private void SmartGunManager_RightButtonReleasedAfterShortPress()
    {
      RightButtonStatus = "Released";
    }


    private void SmartGunManager_LeftButtonReleasedAfterShortPress()
    {
      LeftButtonStatus = "Released";
    }
    #endregion Methods
  }
}
