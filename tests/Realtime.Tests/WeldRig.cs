using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using ConnectionStatusManager;
using NPTrackingToolsReplay;
using Quadavex.LiveArc.Mathematics;
using Quadavex.LiveArc.Realtime.Cameras;
using Quadavex.LiveArc.Shared.Devices;
using RouterNetwork;

namespace Realtime.Tests
{
    /// <summary>
    /// A fillet joint along x from A (0, 0, -1000) to B (200, 0, -1000) in camera space, the table
    /// facing up (+y) and the wall facing +z; the torch is held at 45 degrees work angle and 10
    /// degrees travel angle with its tip 12 mm from the joint, and moves 5 mm/s (300 mm/min).
    /// </summary>
    static class WeldRig
    {
        public static readonly Vector3 A = new Vector3(0, 0, -1000), B = new Vector3(200, 0, -1000), Up = new Vector3(0, 1, 0);
        public static readonly Vector3 TorchAxis = Vector3.Normalize(new Vector3((float)Math.Tan(Math.PI / 18), -1, -1));

        public static Vector3 Tip(int frame)
        {
            return new Vector3(60 + 0.04f * frame, 0, -1000) - 12f * TorchAxis;
        }

        /// <summary>
        /// A frame line of a recording, 8 ms apart, with each body unrotated at its position.
        /// </summary>
        public static string Frame(int number, params (int Id, Vector3 Position)[] bodies)
        {
            return Frame(number, 0, bodies);
        }

        public static string Frame(int number, float yaw, params (int Id, Vector3 Position)[] bodies)
        {
            return string.Join(",", new[] { "frame", number.ToString(), (number * 0.008).ToString(CultureInfo.InvariantCulture), bodies.Length.ToString() }
                .Concat(bodies.Select(b => string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3},0,0,0,1,{4},0,0", b.Id, b.Position.X, b.Position.Y, -b.Position.Z, yaw))));
        }

        /// <summary>
        /// Powers the devices up afresh and connects the program's device connection to them.
        /// </summary>
        public static void Connect()
        {
            RouterBox.Reset();
            if (!CommunicationManager.Initialized)
                CommunicationManager.Instance.InitializeDevices();
            int connected = 0;
            DeviceConnection.ConnectionChangedEventHandler onConnected = () => Interlocked.Increment(ref connected);
            CommunicationManager.SmartGunManager.Connected += onConnected;
            CommunicationManager.SmartStingerManager.RouterBoxConnected += onConnected;
            CommunicationManager.Instance.Connect();
            Helpers.Until(() => connected == 2, "devices");
            CommunicationManager.SmartGunManager.Connected -= onConnected;
            CommunicationManager.SmartStingerManager.RouterBoxConnected -= onConnected;
        }

        /// <summary>
        /// The camera's trackables, in this order, with their index as id.
        /// </summary>
        public static void LoadTrackables(params string[] names)
        {
            string path = Path.GetTempFileName();
            File.WriteAllLines(path, names.Select((n, i) => "rigidbody," + n + "," + i));
            Camera.Instance.LoadTrackablesFile(path);
            Replay.Clear();
        }

        /// <summary>
        /// Welds as the program's screens do: starts, turns the arc stream on and waits until it is
        /// primed (the coordinator hands on no item before), replays the frames through the camera
        /// and stops once the camera is done with every frame.
        /// </summary>
        public static void Run(Action start, Action startArcStream, Func<bool> isPrimed, Action stop, IEnumerable<string> frames)
        {
            start();
            startArcStream();
            Helpers.Until(isPrimed, "the arc stream");
            foreach (string frame in frames)
                Replay.Push(frame);
            Helpers.Until(() => Replay.IsDrained, "the replay", 20000);
            stop();
        }
    }
}
