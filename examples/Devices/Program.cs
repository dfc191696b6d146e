// Example: the device stack (007 over 002 and 004) on the simulated router box of
// stubs/RouterNetwork. Connects, shows the connection events and a few readings, and upgrades the
// smart gun's firmware from the Intel hex file named on the command line (about 40 s).
using System;
using System.IO;
using System.Threading;
using Quadavex.LiveArc.DevicesAPI;
using RouterNetwork;

/// <summary>
/// Creates its own device connection rather than the program's shared one. It initialises the
/// devices, hooks console handlers to the connection events, connects, and waits for the gun and
/// router box before reading from them. With a file argument it then flashes the gun and shows the
/// first flash bytes, and finally disconnects.
/// </summary>
class Program
{
    static void Main(string[] args)
    {
        var manager = new CommunicationManager();
        ManualResetEventSlim gunUp = new ManualResetEventSlim(), boxUp = new ManualResetEventSlim();
        // Runs before the managers are read, since the firmware managers used below exist only
        // once the devices are initialised.
        manager.InitializeDevices();
        var gun = manager.SmartGunManager;
        var stinger = manager.SmartStingerManager;
        // Handlers are attached before Connect so that the first connection events are already
        // printed.
        gun.Connected += () => { Console.WriteLine("Smart gun connected"); gunUp.Set(); };
        gun.Disconnected += () => Console.WriteLine("Smart gun disconnected");
        stinger.RouterBoxConnected += () => { Console.WriteLine("Router box connected"); boxUp.Set(); };
        stinger.RouterBoxDisconnected += () => Console.WriteLine("Router box disconnected");
        stinger.SmartStingerDisconnected += () => Console.WriteLine("Smart stinger not plugged in");
        manager.OnError += e => Console.WriteLine("Error: " + e);

        manager.Connect();
        // The return value is ignored: if either device is not up within 5 s, the readings below
        // are still attempted.
        WaitHandle.WaitAll(new[] { gunUp.WaitHandle, boxUp.WaitHandle }, 5000);
        Console.WriteLine("Gun firmware {0}, hardware {1}, running {2}; trigger {3}, language {4}",
            gun.GetFirmwareVersion(), gun.GetHardwareVersion(), gun.GetApplicationType(), gun.GetTriggerStatus(), gun.GetLanguage());
        Console.WriteLine("Router box firmware {0}, running {1}", stinger.FirmwareManager.GetFirmwareVersion(), stinger.FirmwareManager.GetApplicationType());
        Console.WriteLine("Screen cover opened {0}, power button pressed {1}", manager.IsScreenCoverOpened, manager.IsPowerButtonPressed);

        if (args.Length > 0)
        {
            var done = new ManualResetEventSlim();
            gun.FirmwareManager.UpgradeStatus += (sender, status, info) =>
            {
                Console.WriteLine("Upgrade: {0} {1}", status, info);
                // Either of these two statuses ends the wait below, whether the upgrade succeeded
                // or not.
                if (status == FirmwareManager.FirmwareUpgradeStatus.ProgrammingComplete || status == FirmwareManager.FirmwareUpgradeStatus.InputFileReadFailed)
                    done.Set();
            };
            using (var file = new StreamReader(args[0]))
                gun.FirmwareManager.UpgradeFirmware(file, false).Wait();
            // Waits at most 90 s for a final status; after that the program carries on regardless.
            done.Wait(TimeSpan.FromSeconds(90));
            // Reads 16 bytes directly from the simulated gun's flash, bypassing the managers, to
            // show what was written.
            Console.WriteLine("Gun flash at 0x08020000: " + BitConverter.ToString(RouterBox.SmartGun.ReadFlash(0x08020000, 16)));
        }

        manager.Disconnect();
        // Keeps the process alive 200 ms after Disconnect so disconnection messages raised in that
        // time still print.
        Thread.Sleep(200);
    }
}
