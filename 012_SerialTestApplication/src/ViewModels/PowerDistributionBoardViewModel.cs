/*
 * Shows four on/off states of a power distribution board as text and lets the user force each
 * state from the screen. On activation it subscribes to four change events on
 * Devices.CommunicationManager.NetworkCommunications and then reads the current flags once, so the
 * labels are correct from the start. Deactivation removes the same subscriptions. The Simulate
 * methods only push a true/false value through a setter and never touch the status properties, so
 * the labels change only when the matching change event arrives.
 */
using System.Threading;
using System.Threading.Tasks;
using Caliburn.Micro;
using ConnectionStatusManager;


namespace SerialTestApplication.ViewModels
{
  public class PowerDistributionBoardViewModel : Screen, IScreenTabItem
  {
    #region Fields
    /// <summary>
    /// Bound display text for the cover state. Set only through ScreenCoveredStatus, so the view is
    /// notified of every change.
    /// </summary>
    private string _screenCoveredStatus;

    private string _powerButtonStatus;

    private string _groundCurrentStatus;

    private string _armCurrentStatus;
    #endregion Fields

    #region Properties
    public string ScreenCoveredStatus
    {
      get
      {
        return _screenCoveredStatus;
      }

      set
      {
        _screenCoveredStatus = value;
        // Raised on every assignment, with no equality check, so a repeated event carrying the
        // same state still notifies the view.
        NotifyOfPropertyChange(() => ScreenCoveredStatus);
      }
    }

    public string PowerButtonStatus
    {
      get
      {
        return _powerButtonStatus;
      }

      set
      {
        _powerButtonStatus = value;
        NotifyOfPropertyChange(() => PowerButtonStatus);
      }
    }



    public string GroundCurrentStatus
    {
      get
      {
        return _groundCurrentStatus;
      }

      set
      {
        _groundCurrentStatus = value;
        NotifyOfPropertyChange(() => GroundCurrentStatus);
      }
    }



    public string ArmCurrentStatus
    {
      get
      {
        return _armCurrentStatus;
      }

      set
      {
        _armCurrentStatus = value;
        NotifyOfPropertyChange(() => ArmCurrentStatus);
      }
    }

    #endregion Properties

    #region Constructors
    public PowerDistributionBoardViewModel()
    {
      // Caliburn.Micro uses DisplayName as the title of this screen.
      DisplayName = "Power Distribution Board";
    }
    #endregion Constructors

    #region Event Handlers
    /// <summary>
    /// Runs on every activation. Subscribing before Initialize reads the flags means a change that
    /// lands between the two steps still reaches a handler instead of being missed.
    /// </summary>
    protected override async Task OnActivateAsync(CancellationToken cancellationToken)
    {
      await base.OnActivateAsync(cancellationToken);

      HookEvents();
      Initialize();
    }

    /// <summary>
    /// Unsubscribes on every deactivation, whether or not the screen is closing. Without this, the
    /// next activation would attach a second copy of each handler.
    /// </summary>
    protected override async Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
    {
      await base.OnDeactivateAsync(close, cancellationToken);

      UnHookEvents();
    }

    protected override void OnViewLoaded(object view)
    {
      base.OnViewLoaded(view);
    }

    /// <summary>
    /// Sends the new state only. ScreenCoveredStatus is updated later by
    /// NetworkCommunications_ScreenCoverClosedStatusChanged if the event is raised.
    /// </summary>
    public void SimulateCloseScreenCover()
    {
      Devices.CommunicationManager.NetworkCommunications.SetScreenCoverStatusToClosed(true);
    }


    public void SimulateOpenScreenCover()
    {
      Devices.CommunicationManager.NetworkCommunications.SetScreenCoverStatusToClosed(false);
    }


    public void SimulatePowerButtonPressed()
    {
      Devices.CommunicationManager.NetworkCommunications.SetPowerButtonPressedStatusToPressed(true);
    }


    public void SimulatePowerButtonNotPressed()
    {
      Devices.CommunicationManager.NetworkCommunications.SetPowerButtonPressedStatusToPressed(false);
    }


    public void SimulateGroundCurrentDetected()
    {
      Devices.CommunicationManager.NetworkCommunications.SetGroundCurrentDetectedStatusToDetected(true);
    }


    public void SimulateGroundCurrentNotDetected()
    {
      Devices.CommunicationManager.NetworkCommunications.SetGroundCurrentDetectedStatusToDetected(false);
    }


    public void SimulateArmCurrentDetected()
    {
      Devices.CommunicationManager.NetworkCommunications.SetArmCurrentDetectedStatusToDetected(true);
    }


    public void SimulateArmCurrentNotDetected()
    {
      Devices.CommunicationManager.NetworkCommunications.SetArmCurrentDetectedStatusToDetected(false);
    }

    #endregion Event Handlers

    #region Methods
    /// <summary>
    /// Must stay paired with UnHookEvents: each += here has a matching -= there, with the same
    /// handler method.
    /// </summary>
    private void HookEvents()
    {
      Devices.CommunicationManager.NetworkCommunications.ScreenCoverClosedStatusChanged += NetworkCommunications_ScreenCoverClosedStatusChanged;
      Devices.CommunicationManager.NetworkCommunications.PowerButtonPressedStatusChanged += NetworkCommunications_PowerButtonPressedStatusChanged;
      Devices.CommunicationManager.NetworkCommunications.GroundCurrentDetectedStatusChanged += NetworkCommunications_GroundCurrentDetectedStatusChanged;
      Devices.CommunicationManager.NetworkCommunications.ArmCurrentDetectedStatusChanged += NetworkCommunications_ArmCurrentDetectedStatusChanged;
    }



    private void UnHookEvents()
    {
      Devices.CommunicationManager.NetworkCommunications.ScreenCoverClosedStatusChanged -= NetworkCommunications_ScreenCoverClosedStatusChanged;
      Devices.CommunicationManager.NetworkCommunications.PowerButtonPressedStatusChanged -= NetworkCommunications_PowerButtonPressedStatusChanged;
      Devices.CommunicationManager.NetworkCommunications.GroundCurrentDetectedStatusChanged -= NetworkCommunications_GroundCurrentDetectedStatusChanged;
      Devices.CommunicationManager.NetworkCommunications.ArmCurrentDetectedStatusChanged -= NetworkCommunications_ArmCurrentDetectedStatusChanged;
    }



    /// <summary>
    /// Uses the same text mapping as the four handlers below, so changing a label means changing it
    /// in both places. For example, IsScreenCoverClosed true gives "Screen Closed".
    /// </summary>
    private void Initialize()
    {
      ScreenCoveredStatus = Devices.CommunicationManager.NetworkCommunications.IsScreenCoverClosed ? "Screen Closed" : "Screen Open";
      PowerButtonStatus = Devices.CommunicationManager.NetworkCommunications.IsPowerButtonPressed ? "Power Button Pressed" : "Power Button Not Pressed";
      GroundCurrentStatus = Devices.CommunicationManager.NetworkCommunications.IsGroundCurrentDetected ? "Ground Current Detected" : "Ground Current Not Detected";
      ArmCurrentStatus = Devices.CommunicationManager.NetworkCommunications.IsArmCurrentDetected ? "Arm Current Detected" : "Arm Current Not Detected";
    }


    /// <summary>
    /// Receives the new flag from the event. false maps to "Screen Open", true to "Screen Closed".
    /// </summary>
    private void NetworkCommunications_ScreenCoverClosedStatusChanged(bool status)
    {
      ScreenCoveredStatus = status ? "Screen Closed" : "Screen Open";
    }


    private void NetworkCommunications_PowerButtonPressedStatusChanged(bool status)
    {
      PowerButtonStatus = status ? "Power Button Pressed" : "Power Button Not Pressed";
    }


    private void NetworkCommunications_GroundCurrentDetectedStatusChanged(bool status)
    {
      GroundCurrentStatus = status ? "Ground Current Detected" : "Ground Current Not Detected";
    }


    private void NetworkCommunications_ArmCurrentDetectedStatusChanged(bool status)
    {
      ArmCurrentStatus = status ? "Arm Current Detected" : "Arm Current Not Detected";
    }

    #endregion Methods
  }
}
