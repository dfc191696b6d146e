/*
 * Checks NetworkCommunications against the simulated RouterBox for one associated smart gun. It
 * covers connection state and the gun's callbacks, how errors are reported, the power board GPIO
 * flags, and events that are sent, read and pushed. RouterBox is used only through static calls,
 * so its state belongs to the whole process. The assembly attribute below turns off parallel runs,
 * so one test cannot reset or connect the box while another is using it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonEventData.EventData;
using ConnectionStatusManager;
using ConnectionStatusManager.EventHandlers;
using ConnectionStatusManager.EventSenders;
using RouterNetwork;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ConnectionStatusManager.Tests
{
    public class RouterLinkTests
    {
        readonly NetworkCommunications _link = new NetworkCommunications();
        DeviceConnection _gun = new DeviceConnection(DEVICE_ID.DEVICE_ID_SPOOLUARC_SMARTGUN);

        /// <summary>
        /// Resetting the static box before associating the gun lets each test start on a box
        /// without the GPIO, error or event state left by the test before.
        /// </summary>
        public RouterLinkTests()
        {
            RouterBox.Reset();
            _link.AssociateDevice(ref _gun);
        }

        /// <summary>
        /// Blocks for at most five seconds for an event that may be raised on another thread. It
        /// fails with "event not raised" rather than hanging, and returns the value the handler
        /// set.
        /// </summary>
        static T Wait<T>(TaskCompletionSource<T> source)
        {
            Assert.True(source.Task.Wait(5000), "event not raised");
            return source.Task.Result;
        }

        [Fact]
        public void ConnectAndDisconnectReachEachAssociatedDevice()
        {
            var connected = new TaskCompletionSource<bool>();
            var disconnected = new TaskCompletionSource<bool>();
            // The handlers record IsConnected as it is at the moment the event is raised, so the
            // test proves the gun's state had already changed before its callback ran.
            // TrySetResult keeps a second raise from throwing.
            _gun.OnConnected += () => connected.TrySetResult(_gun.IsConnected);
            _gun.OnDisconnected += () => disconnected.TrySetResult(_gun.IsConnected);

            _link.Connect();
            Assert.True(_link.IsConnected);
            Assert.True(Wait(connected));

            _link.Disconnect();
            Assert.False(_link.IsConnected);
            Assert.False(Wait(disconnected));
        }

        [Fact]
        public void OnlyDisconnectErrorClearsIsConnected()
        {
            var errors = new List<ErrorEnum>();
            _link.OnError += errors.Add;
            _link.Connect();

            // A timeout is reported through OnError but leaves the link connected. Only
            // ERROR_DISCONNECT_FIRST clears IsConnected, and both errors reach the handler in the
            // order they were raised.
            RouterBox.RaiseError(ErrorEnum.CommandTimeout);
            Assert.True(_link.IsConnected);
            RouterBox.RaiseError(ErrorEnum.ERROR_DISCONNECT_FIRST);
            Assert.False(_link.IsConnected);
            Assert.Equal(new[] { ErrorEnum.CommandTimeout, ErrorEnum.ERROR_DISCONNECT_FIRST }, errors);
            _link.Disconnect();
        }

        [Fact]
        public void PowerBoardGPIOsAreReadOnConnectAndSetThroughTheBoard()
        {
            // Set before Connect, so the four flags checked below can only come from the read that
            // Connect does: power and arm true, cover and ground left false.
            RouterBox.SetPowerBoardGPIO(PowerBoardGPIOIDs.GPIO_POWER_BUTTON_IS_PRESSED, true);
            RouterBox.SetPowerBoardGPIO(PowerBoardGPIOIDs.GPIO_ARM_CURRENT_IS_DETECTED, true);
            _link.Connect();
            Assert.Equal(new[] { false, true, false, true },
                new[] { _link.IsScreenCoverClosed, _link.IsPowerButtonPressed, _link.IsGroundCurrentDetected, _link.IsArmCurrentDetected });

            var changes = new List<string>();
            _link.ScreenCoverClosedStatusChanged += s => changes.Add("cover " + s);
            _link.PowerButtonPressedStatusChanged += s => changes.Add("power " + s);
            _link.GroundCurrentDetectedStatusChanged += s => changes.Add("ground " + s);
            _link.ArmCurrentDetectedStatusChanged += s => changes.Add("arm " + s);
            // Each setter flips its own flag and raises its own changed event with the new value,
            // in call order.
            _link.SetScreenCoverStatusToClosed(true);
            _link.SetPowerButtonPressedStatusToPressed(false);
            _link.SetGroundCurrentDetectedStatusToDetected(true);
            _link.SetArmCurrentDetectedStatusToDetected(false);

            Assert.Equal(new[] { "cover True", "power False", "ground True", "arm False" }, changes);
            Assert.Equal(new[] { true, false, true, false },
                new[] { _link.IsScreenCoverClosed, _link.IsPowerButtonPressed, _link.IsGroundCurrentDetected, _link.IsArmCurrentDetected });
            // The ground flag was written to the box's GPIO, not only kept in the link.
            Assert.True(RouterBox.GetPowerBoardGPIO(PowerBoardGPIOIDs.GPIO_GROUND_WIRE_CURRENT_IS_DETECTED));
            _link.Disconnect();
        }

        [Fact]
        public void EventsAreSentReadAndPushedPerDeviceAndID()
        {
            // Each sender and handler is bound to the gun and one event ID. The log and trigger
            // handlers use IDs other than the two that are sent.
            var languageSender = new NetworkEventSender<LanguagesNetworkEventData>(_gun, GenericEventIDs.GENERIC_COMM_EVENT_ID_LANGUAGE_SELECT_UPDATE_FROM_PC);
            var languageHandler = new NetworkEventHandler<LanguagesNetworkEventData>(_gun, GenericEventIDs.GENERIC_COMM_EVENT_ID_LANGUAGE_SELECT_UPDATE_FROM_PC);
            var rawSender = new RawNetworkEventSender(_gun, GenericEventIDs.GENERIC_COMM_EVENT_ID_PC_WELD_PASS_INFO);
            var logHandler = new NetworkEventHandler<DebugEventLogNetworkEventData>(_gun, GenericEventIDs.GENERIC_COMM_EVENT_DEBUG_EVENT_LOG_REQ_FROM_PC);
            var triggerHandler = new NetworkEventHandler<TriggerStatusNetworkEventData>(_gun, GenericEventIDs.GENERIC_COMM_EVENT_ID_PC_TRIGGER_UPDATE);
            var pushed = new TaskCompletionSource<TriggerStatus_t>();
            triggerHandler.OnUpdatedEventData += d => pushed.TrySetResult(d.TriggerStatus);
            _link.Connect();

            languageSender.Send(new LanguagesNetworkEventData { Language = (Languages_t)7 });
            rawSender.Send(new byte[] { 3, 1, 0, 1 });
            // LastReceived shows what the simulated gun got for each ID, so both sends arrived
            // whole. Read on the language ID then gets the same value back from the gun.
            Assert.Equal((Languages_t)7, RouterBox.SmartGun.LastReceived<LanguagesNetworkEventData>(GenericEventIDs.GENERIC_COMM_EVENT_ID_LANGUAGE_SELECT_UPDATE_FROM_PC).Language);
            Assert.Equal(new byte[] { 3, 1, 0, 1 }, RouterBox.SmartGun.LastReceived(GenericEventIDs.GENERIC_COMM_EVENT_ID_PC_WELD_PASS_INFO));
            Assert.Equal((Languages_t)7, languageHandler.Read(LanguagesNetworkEventData.Size).Language);

            // A read with a request: the entry at index 1 of the gun's log is the raw send.
            var entry = logHandler.Read(DebugEventLogNetworkEventData.Size, new DebugEventLogNetworkEventData { Data = new byte[8], Index = 1 });
            // Besides its index, the entry carries the raw send's event ID and 3, the first byte
            // that was sent.
            Assert.Equal(new object[] { (byte)1, (byte)GenericEventIDs.GENERIC_COMM_EVENT_ID_PC_WELD_PASS_INFO, (ushort)4, (byte)3 },
                new object[] { entry.Index, entry.Id, entry.Line, entry.Data[0] });

            // A push from the gun, not a read, raises the trigger handler's OnUpdatedEventData, so
            // the test waits for it.
            RouterBox.SmartGun.Push(GenericEventIDs.GENERIC_COMM_EVENT_ID_PC_TRIGGER_UPDATE, new TriggerStatusNetworkEventData { TriggerStatus = TriggerStatus_t.TRIGGER_STATUS_PULLED });
            Assert.Equal(TriggerStatus_t.TRIGGER_STATUS_PULLED, Wait(pushed));
            _link.Disconnect();
        }

        [Fact]
        public void ReplyShorterThanTheTypeIsRejected()
        {
            // The calibration handler and a languages sender share this ID, so the gun's stored
            // data for it is a languages payload. Reading that payload as the calibration type,
            // which the test name says is longer, throws ArgumentException.
            var id = GenericEventIDs.GENERIC_COMM_EVENT_ARC_CHARACT_CALIB_FROM_PC;
            var handler = new NetworkEventHandler<SmartgunArcCharacteristicsCalibrationNetworkEventData>(_gun, id);
            _link.Connect();
            new NetworkEventSender<LanguagesNetworkEventData>(_gun, id).Send(new LanguagesNetworkEventData());

            Assert.Throws<ArgumentException>(() => handler.Read(SmartgunArcCharacteristicsCalibrationNetworkEventData.Size));
            _link.Disconnect();
        }
    }
}
