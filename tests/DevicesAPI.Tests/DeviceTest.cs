/*
 * Base for the device tests. Each test gets a freshly reset simulated router box and a
 * CommunicationManager connected to it, and waits until both the gun and the router box report a
 * connection. Handlers record event names into a shared list under a lock. WaitFor then polls that
 * list until every expected name is present, so tests check events by name rather than by arrival
 * order.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using CommonEventData.EventData;
using Quadavex.LiveArc.DevicesAPI;
using RouterNetwork;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DevicesAPI.Tests
{
    /// <summary>
    /// Connects a CommunicationManager, as the programs create it, to the simulated router box.
    /// Events arrive on pool threads and are recorded in Events.
    /// </summary>
    public abstract class DeviceTest : IDisposable
    {
        protected readonly CommunicationManager Manager = new CommunicationManager();
        protected readonly List<string> Events = new List<string>();
        protected SimulatedDevice Gun { get { return RouterBox.SmartGun; } }
        protected SimulatedDevice Stinger { get { return RouterBox.SmartStinger; } }

        protected DeviceTest(Action<SimulatedDevice, SimulatedDevice> beforeConnect = null)
        {
            // RouterBox is static and shared between tests, so each test resets it first; this is
            // why parallel test runs are disabled for the assembly.
            RouterBox.Reset();
            // Lets a subclass set up the simulated devices before the manager initializes and
            // connects to them.
            beforeConnect?.Invoke(Gun, Stinger);
            Manager.InitializeDevices();
            // Handlers are attached before Connect so the connection events cannot be missed.
            Manager.SmartGunManager.Connected += () => Record("gun connected");
            Manager.SmartStingerManager.RouterBoxConnected += () => Record("router box connected");
            Manager.Connect();
            WaitFor("gun connected", "router box connected");
        }

        public void Dispose()
        {
            Manager.Disconnect();
        }

        protected void Record(string e)
        {
            lock (Events) Events.Add(e);
        }

        protected void WaitFor(params string[] events)
        {
            // Order and duplicates are ignored: the check passes once each name has been recorded
            // at least once.
            Until(() => { lock (Events) return Array.TrueForAll(events, Events.Contains); }, string.Join(", ", events));
        }

        protected static void Until(Func<bool> condition, string what, int timeout = 5000)
        {
            var clock = Stopwatch.StartNew();
            while (!condition())
            {
                // Polls every 10 ms and fails the test once timeout milliseconds pass; a condition
                // that is already true returns at once without sleeping.
                Assert.True(clock.ElapsedMilliseconds < timeout, "timed out waiting for " + what);
                Thread.Sleep(10);
            }
        }

        protected static T Last<T>(SimulatedDevice device, GenericEventIDs eventID) where T : class
        {
            return device.LastReceived<T>(eventID);
        }
    }
}
