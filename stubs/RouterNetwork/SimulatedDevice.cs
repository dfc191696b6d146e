// Stand-in for a device behind the router box: the smart gun, or the stick router box with its
// smart stinger. It keeps what the PC last sent under each event ID and answers reads with it,
// logs what it receives, streams calibrated arc samples, and models its flash and the image it
// runs (application or bootloader) for firmware upgrades.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using CommonEventData.EventData;

namespace RouterNetwork
{
    public class SimulatedDevice
    {
        public const uint FlashStart = 0x08000000;
        /// <summary>
        /// The application starts here; below it are the bootloader and configuration sectors.
        /// </summary>
        public const uint ApplicationStart = 0x08020000;
        public const int FlashSize = 0x80000;

        readonly object _lock = new object();
        readonly Dictionary<GenericEventIDs, byte[]> _state = new Dictionary<GenericEventIDs, byte[]>();
        readonly List<(GenericEventIDs ID, byte[] Data, uint TimeStamp_ms)> _received = new List<(GenericEventIDs, byte[], uint)>();
        readonly byte[] _flash = Enumerable.Repeat((byte)0xFF, FlashSize).ToArray();
        readonly Stopwatch _clock = Stopwatch.StartNew();
        readonly GenericEventIDs _arcEnabledID, _arcCalibrationID, _arcUpdateID, _debugEventLogID;
        readonly GenericEventIDs[] _echoedIDs;
        Timer _arcTimer;
        bool _isAttached = true;
        bool _isResetting;

        internal SimulatedDevice(DEVICE_ID deviceID, GenericEventIDs arcEnabledID, GenericEventIDs arcCalibrationID,
            GenericEventIDs arcUpdateID, GenericEventIDs debugEventLogID, params GenericEventIDs[] echoedIDs)
        {
            DeviceID = deviceID;
            _arcEnabledID = arcEnabledID;
            _arcCalibrationID = arcCalibrationID;
            _arcUpdateID = arcUpdateID;
            _debugEventLogID = debugEventLogID;
            _echoedIDs = echoedIDs;
            _state[arcCalibrationID] = Bytes(new SmartgunArcCharacteristicsCalibrationNetworkEventData
            {
                WeldVoltageCalibrationGain = 1,
                WeldCurrentCalibrationGain = 1
            });
        }

        public DEVICE_ID DeviceID { get; private set; }
        public uint FirmwareRevision { get; set; } = 1;
        public uint HardwareRevision { get; set; } = 1;
        public FirmwareImageType_t ImageType { get; set; } = FirmwareImageType_t.FirmwareImageTypeApplication;
        /// <summary>
        /// A reset starts the application only while it is valid; otherwise the bootloader runs.
        /// </summary>
        public bool IsApplicationValid { get; set; } = true;
        /// <summary>
        /// How long a reset keeps the device off the link, in ms.
        /// </summary>
        public int ResetTime { get; set; } = 500;
        /// <summary>
        /// Raw arc voltage and current the device measures, before its calibration.
        /// </summary>
        public float ArcVoltage { get; set; }
        public float ArcCurrent { get; set; }
        public int ArcSamplePeriod { get; set; } = 20;
        public bool IsStreaming { get { return _arcTimer != null; } }

        /// <summary>
        /// Plugged into the router box. Unplugging or plugging it in while the link is up is
        /// reported as a disconnect or connect.
        /// </summary>
        public bool IsAttached
        {
            get { return _isAttached; }
            set
            {
                bool wasOnline = IsOnline;
                _isAttached = value;
                if (wasOnline != IsOnline)
                    RouterBox.DeviceOnlineChanged(this, IsOnline);
            }
        }

        public bool IsOnline { get { return RouterBox.IsConnected && _isAttached && !_isResetting; } }

        /// <summary>
        /// Sends an event from the device to the PC; a later read of that ID answers with it.
        /// </summary>
        public void Push(GenericEventIDs eventID, byte[] data)
        {
            lock (_lock) _state[eventID] = data;
            RouterBox.Deliver(this, eventID, data);
        }

        public void Push<T>(GenericEventIDs eventID, T data) where T : class
        {
            Push(eventID, Bytes(data));
        }

        /// <summary>
        /// The payload the device last received under the ID, or null.
        /// </summary>
        public byte[] LastReceived(GenericEventIDs eventID)
        {
            lock (_lock) return _received.LastOrDefault(r => r.ID == eventID).Data;
        }

        public T LastReceived<T>(GenericEventIDs eventID) where T : class
        {
            byte[] data = LastReceived(eventID);
            return data == null ? null : Data<T>(data);
        }

        /// <summary>
        /// Every event the device received, oldest first.
        /// </summary>
        public List<(GenericEventIDs ID, byte[] Data, uint TimeStamp_ms)> Received
        {
            get { lock (_lock) return _received.ToList(); }
        }

        public void ClearReceived()
        {
            lock (_lock) _received.Clear();
        }

        public byte[] ReadFlash(uint address, int length)
        {
            lock (_lock) return _flash.Skip((int)(address - FlashStart)).Take(length).ToArray();
        }

        internal void Receive(GenericEventIDs eventID, byte[] data)
        {
            lock (_lock)
            {
                _received.Add((eventID, data, Now));
                switch (eventID)
                {
                    case GenericEventIDs.InvalidateAppImageID:
                        IsApplicationValid = false;
                        break;
                    case GenericEventIDs.FlashProgramEraseDataID:
                        Erase(Data<FlashProgramEraseData>(data).addressToErase);
                        break;
                    case GenericEventIDs.FlashProgramDataID:
                        Program(BitConverter.ToUInt32(data, 0), data.Skip(4).ToArray());
                        break;
                    case GenericEventIDs.ResetCommandID:
                        break;
                    default:
                        _state[eventID] = data;
                        break;
                }
            }

            if (eventID == GenericEventIDs.ResetCommandID)
                Reset();
            else if (eventID == _arcEnabledID)
            {
                if (data.Length > 0 && data[0] != 0)
                    StartStreaming();
                else
                    StopStreaming();
            }
            else if (_echoedIDs.Contains(eventID))
                Push(eventID, data);
        }

        internal byte[] Answer(GenericEventIDs eventID, int length, byte[] request)
        {
            if (eventID == GenericEventIDs.FirmwareVersionID)
                return Bytes(new FirmwareVersionEventData { revisionNumber = FirmwareRevision, hardwareRevisionNumber = HardwareRevision, type = ImageType });
            if (eventID == _debugEventLogID && request != null)
                return DebugEventLogEntry(Data<DebugEventLogNetworkEventData>(request).Index);
            lock (_lock)
                return _state.TryGetValue(eventID, out byte[] data) ? data : new byte[length];
        }

        /// <summary>
        /// The debug event log holds the received events: Id is the event ID, Line the payload
        /// length and Data its first 8 bytes. An index past the end gives an empty entry.
        /// </summary>
        byte[] DebugEventLogEntry(byte index)
        {
            var entry = new DebugEventLogNetworkEventData { Data = new byte[8], Index = index, UNID = (byte)DeviceID };
            lock (_lock)
            {
                if (index < _received.Count)
                {
                    var r = _received[index];
                    entry.TimeStamp_ms = r.TimeStamp_ms;
                    entry.Id = (byte)r.ID;
                    entry.Line = (ushort)r.Data.Length;
                    Array.Copy(r.Data, entry.Data, Math.Min(8, r.Data.Length));
                }
            }
            return Bytes(entry);
        }

        /// <summary>
        /// The running image cannot erase or program its own region.
        /// </summary>
        bool IsWritable(uint address)
        {
            bool isApplicationRegion = address >= ApplicationStart;
            return address >= FlashStart && address < FlashStart + FlashSize
                && isApplicationRegion == (ImageType == FirmwareImageType_t.FirmwareImageTypeBootloader);
        }

        void Erase(uint sectorStart)
        {
            if (!IsWritable(sectorStart))
                return;
            // 16 KB sectors up to 0x08010000, one of 64 KB, then 128 KB sectors.
            int size = sectorStart < 0x08010000 ? 0x4000 : sectorStart < ApplicationStart ? 0x10000 : 0x20000;
            Array.Fill(_flash, (byte)0xFF, (int)(sectorStart - FlashStart), size);
        }

        void Program(uint address, byte[] data)
        {
            if (!IsWritable(address) || !IsWritable(address + (uint)data.Length - 1))
                return;
            // Programming can only clear bits: a sector must be erased first.
            for (int i = 0; i < data.Length; i++)
                _flash[address - FlashStart + i] &= data[i];
            if (address >= ApplicationStart)
                IsApplicationValid = true;
        }

        /// <summary>
        /// The device drops off the link, then starts the application if it is valid, else the
        /// bootloader, and comes back.
        /// </summary>
        void Reset()
        {
            StopStreaming();
            _isResetting = true;
            RouterBox.DeviceOnlineChanged(this, false);
            Task.Delay(ResetTime).ContinueWith(t =>
            {
                ImageType = IsApplicationValid ? FirmwareImageType_t.FirmwareImageTypeApplication : FirmwareImageType_t.FirmwareImageTypeBootloader;
                _isResetting = false;
                if (IsOnline)
                    RouterBox.DeviceOnlineChanged(this, true);
            });
        }

        /// <summary>
        /// Each sample applies the stored calibration: value = raw * gain + offset.
        /// </summary>
        void StartStreaming()
        {
            lock (_lock)
            {
                if (_arcTimer != null)
                    return;
                _arcTimer = new Timer(o =>
                {
                    SmartgunArcCharacteristicsCalibrationNetworkEventData c;
                    lock (_lock) c = Data<SmartgunArcCharacteristicsCalibrationNetworkEventData>(_state[_arcCalibrationID]);
                    Push(_arcUpdateID, new SmartGunArcCharacteristicsUpdateNetworkEventData
                    {
                        WeldVoltage = ArcVoltage * c.WeldVoltageCalibrationGain + c.WeldVoltageCalibrationOffset,
                        WeldCurrent = ArcCurrent * c.WeldCurrentCalibrationGain + c.WeldCurrentCalibrationOffset,
                        TimeStamp_ms = Now
                    });
                }, null, ArcSamplePeriod, ArcSamplePeriod);
            }
        }

        internal void StopStreaming()
        {
            lock (_lock)
            {
                _arcTimer?.Dispose();
                _arcTimer = null;
            }
        }

        uint Now { get { return (uint)_clock.ElapsedMilliseconds; } }

        static byte[] Bytes<T>(T data) where T : class
        {
            byte[] bytes = new byte[Marshal.SizeOf(typeof(T))];
            GCHandle handle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
            try { Marshal.StructureToPtr(data, handle.AddrOfPinnedObject(), false); }
            finally { handle.Free(); }
            return bytes;
        }

        static T Data<T>(byte[] bytes) where T : class
        {
            byte[] copy = new byte[Math.Max(bytes.Length, Marshal.SizeOf(typeof(T)))];
            bytes.CopyTo(copy, 0);
            GCHandle handle = GCHandle.Alloc(copy, GCHandleType.Pinned);
            try { return (T)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(T)); }
            finally { handle.Free(); }
        }
    }
}
