using System;
using System.Diagnostics;
using System.Threading;
using Caliburn.Micro;
using CommonEventData.EventData;
using RouterNetwork;
using Xunit;
using SharedDevices = Quadavex.LiveArc.Shared.Devices.CommunicationManager;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SerialTestApplication.Tests
{
    /// <summary>
    /// Connects the program's one device connection to a freshly reset simulated router box, as the
    /// shell does when its view has loaded, and opens a screen as the shell's menu does (the screen
    /// is activated; afterwards it is closed and the connection dropped). Like the shell, it takes
    /// the devices as connected once their managers raise Connected, after their connect handlers
    /// have read the devices and set them idle; RouterBoxConnects counts those of the router box.
    /// </summary>
    public abstract class ScreenTest : IDisposable
    {
        private Screen _screen;
        private int _gunConnects;
        protected int RouterBoxConnects;
        protected SimulatedDevice Gun { get { return RouterBox.SmartGun; } }
        protected SimulatedDevice Stinger { get { return RouterBox.SmartStinger; } }

        protected ScreenTest()
        {
            RouterBox.Reset();
            SharedDevices.SmartGunManager.Connected += GunConnected;
            SharedDevices.SmartStingerManager.RouterBoxConnected += RouterBoxConnected;
            SharedDevices.Instance.Connect();
            Until(() => _gunConnects > 0 && RouterBoxConnects > 0, "the devices to connect");
        }

        private void GunConnected()
        {
            Interlocked.Increment(ref _gunConnects);
        }

        private void RouterBoxConnected()
        {
            Interlocked.Increment(ref RouterBoxConnects);
        }

        protected T Open<T>() where T : Screen, new()
        {
            var screen = new T();
            _screen = screen;
            ScreenExtensions.TryActivateAsync(screen).Wait();
            return screen;
        }

        public void Dispose()
        {
            if (_screen != null)
                ScreenExtensions.TryDeactivateAsync(_screen, true).Wait();
            SharedDevices.Instance.Disconnect();
            SharedDevices.SmartGunManager.Connected -= GunConnected;
            SharedDevices.SmartStingerManager.RouterBoxConnected -= RouterBoxConnected;
        }

        protected static void Until(Func<bool> condition, string what, int timeout = 5000)
        {
            var clock = Stopwatch.StartNew();
            while (!condition())
            {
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
