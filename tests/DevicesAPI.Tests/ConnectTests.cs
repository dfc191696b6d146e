/*
 * Checks what the DevicesAPI manager does when it connects to and disconnects from the simulated
 * router box. It covers the states it reads from the gun and stinger, the idle commands it sends
 * back, and how errors and disconnects reach the gun and stinger managers.
 */
using CommonEventData.EventData;
using RouterNetwork;
using Xunit;

namespace DevicesAPI.Tests
{
    public class ConnectTests : DeviceTest
    {
        /// <summary>
        /// The setup lambda gets the simulated gun and stinger. The box GPIOs and pushed states it
        /// sets are what the first test expects the manager to have read.
        /// </summary>
        public ConnectTests() : base((gun, stinger) =>
        {
            RouterBox.SetPowerBoardGPIO(PowerBoardGPIOIDs.GPIO_POWER_BUTTON_IS_PRESSED, true);
            RouterBox.SetPowerBoardGPIO(PowerBoardGPIOIDs.GPIO_GROUND_WIRE_CURRENT_IS_DETECTED, true);
            gun.Push(GenericEventIDs.GENERIC_COMM_EVENT_ID_OPERATING_MODE_UPDATE_FROM_PC, new SmartGunOperatingModeChangedNetworkEventData { Mode = OperatingMode_t.OPERATING_MODE_LIVE_ARC });
            gun.Push(GenericEventIDs.GENERIC_COMM_EVENT_ID_PC_TRIGGER_UPDATE, new TriggerStatusNetworkEventData { TriggerStatus = TriggerStatus_t.TRIGGER_STATUS_PULLED });
            stinger.Push(GenericEventIDs.GENERIC_EVENT_ID_STICK_ROUTER_BOX_STATUS, new StickRouterBoxStatusData { IsWeldStingerConnected = true });
            stinger.Push(GenericEventIDs.GENERIC_EVENT_ID_CONTACTOR_FAILURE_STATUS, new ContactorFailureStatusNetworkEventData { ContactorFailureStatus = ContactorFailureStatus_t.CONTACTOR_FAILURE_OCCURRED });
        })
        {
        }

        [Fact]
        public void ConnectReadsTheDevicesAndSetsTheRouterBoxIdle()
        {
            var gun = Manager.SmartGunManager;
            var stinger = Manager.SmartStingerManager;
            Assert.True(gun.IsConnected && gun.IsLiveArcMode && gun.IsTriggerPulled);
            Assert.True(stinger.IsRouterBoxConnected && stinger.IsSmartStingerConnected && !stinger.IsTIGConnected);
            // The contactor failure pushed in setup makes the contactor state invalid.
            Assert.False(stinger.IsContactorStateValid);
            // No cover GPIO was set, so the cover reads as not closed, which the manager reports
            // as opened. Only power and ground were set, so arm is false.
            Assert.Equal(new[] { true, true, true, false },
                new[] { Manager.IsScreenCoverOpened, Manager.IsPowerButtonPressed, Manager.IsGroundCurrentDetected, Manager.IsArmCurrentDetected });

            // Last gives the last event of a type that a simulated device received for an ID.
            // After connecting, the manager told the stinger the gun's mode is off and the
            // contactor and IR LED are off, even though the gun reported live arc mode.
            Assert.Equal(OperatingMode_t.OPERATING_MODE_OFF, Last<SmartGunOperatingModeChangedNetworkEventData>(Stinger, GenericEventIDs.GENERIC_EVENT_ID_SMART_GUN_OPERATING_MODE).Mode);
            Assert.Equal(ContactorStatus_t.CONTACTOR_OFF, Last<ContactorStatusNetworkEventData>(Stinger, GenericEventIDs.GENERIC_EVENT_ID_CONTACTOR_STATUS).ContactorStatus);
            Assert.Equal(IRLEDState_t.IRLED_OFF, Last<IRLEDNetworkEventData>(Stinger, GenericEventIDs.GENERIC_EVENT_ID_IRLED).IRLEDState);
        }

        [Fact]
        public void ErrorsAndDisconnectReachTheManagers()
        {
            var errors = new System.Collections.Generic.List<ErrorEnum>();
            Manager.OnError += errors.Add;
            Manager.SmartGunManager.Disconnected += () => Record("gun disconnected");
            Manager.SmartStingerManager.RouterBoxDisconnected += () => Record("router box disconnected");
            Manager.SmartStingerManager.SmartStingerDisconnected += () => Record("stinger disconnected");

            // A timeout from the box is passed on to Manager.OnError exactly once.
            RouterBox.RaiseError(ErrorEnum.CommandTimeout);
            Assert.Equal(new[] { ErrorEnum.CommandTimeout }, errors);

            Manager.Disconnect();
            // Each of the three disconnected events is recorded by its own handler, and WaitFor
            // takes all three records.
            WaitFor("gun disconnected", "router box disconnected", "stinger disconnected");
            // Afterwards both the link and the gun manager report that they are disconnected.
            Assert.False(Manager.NetworkCommunications.IsConnected || Manager.SmartGunManager.IsConnected);
            // Finalize puts the gun's LEDs in their disconnected state and stops streaming.
            Assert.Equal(IRLEDState_t.IRLED_STATE_OFF_DISCONNECTED, Last<IRLEDNetworkEventData>(Gun, GenericEventIDs.GENERIC_COMM_EVENT_ID_PC_IRLED).IRLEDState);
            Assert.False(Last<SmartGunArcCharacteristicsEnabledNetworkEventData>(Gun, GenericEventIDs.GENERIC_COMM_EVENT_IS_ARC_CHARACT_FROM_PC).IsArcCharacteristicsEnabled);
        }
    }
}
