/*
 * Runs firmware upgrades against the simulated gun and router box and checks the status events,
 * the commands received and the flash contents. Hex builds Intel hex text in memory, with an
 * extended address record, data records and an end record. Statuses records the events under a
 * lock because upgrades run on other tasks. WaitForStatus polls that list until a status appears
 * or the time limit passes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using CommonEventData.EventData;
using Quadavex.LiveArc.DevicesAPI;
using RouterNetwork;
using Xunit;
using Status = Quadavex.LiveArc.DevicesAPI.FirmwareManager.FirmwareUpgradeStatus;

namespace DevicesAPI.Tests
{
    public class FirmwareTests : DeviceTest
    {
        /// <summary>
        /// An Intel hex file holding data at address, 16 bytes a record.
        /// </summary>
        static StreamReader Hex(uint address, byte[] data)
        {
            // Record type 4 carries the upper 16 bits of the address. For 0x08020000 its data is
            // 08 02, and the whole line is ":020000040802F0".
            var text = new StringBuilder(Record(0, 4, new[] { (byte)(address >> 24), (byte)(address >> 16) }));
            for (int i = 0; i < data.Length; i += 16)
                text.Append(Record((ushort)(address + i), 0, data.Skip(i).Take(16).ToArray()));
            text.Append(Record(0, 1, new byte[0]));
            return new StreamReader(new MemoryStream(Encoding.ASCII.GetBytes(text.ToString())));
        }

        static string Record(ushort address, byte type, byte[] data)
        {
            var bytes = new[] { (byte)data.Length, (byte)(address >> 8), (byte)address, type }.Concat(data).ToList();
            // The checksum is the low byte of the negated sum of all the record's bytes. For 04 00
            // 00 00 01 02 03 04 the sum is 14, and -14 as a byte is 0xF2.
            bytes.Add((byte)-bytes.Sum(b => b));
            return ":" + Convert.ToHexString(bytes.ToArray()) + "\n";
        }

        static List<Status> Statuses(FirmwareManager firmware)
        {
            var statuses = new List<Status>();
            firmware.UpgradeStatus += (sender, status, info) => { lock (statuses) statuses.Add(status); };
            return statuses;
        }

        static void WaitForStatus(List<Status> statuses, Status status, int timeout)
        {
            Until(() => { lock (statuses) return statuses.Contains(status); }, status.ToString(), timeout);
        }

        List<GenericEventIDs> FirmwareCommands(SimulatedDevice device)
        {
            // Keeps, in the order received, the IDs at or above FirmwareVersionID, which the
            // assertions treat as the firmware commands.
            return device.Received.Select(r => r.ID).Where(id => id >= GenericEventIDs.FirmwareVersionID).ToList();
        }

        [Fact]
        public async Task VersionReadsAndABadFileSendNothing()
        {
            var firmware = Manager.SmartStingerManager.FirmwareManager;
            Stinger.FirmwareRevision = 9;
            Stinger.HardwareRevision = 2;
            Stinger.ImageType = FirmwareImageType_t.FirmwareImageTypeBootloader;
            Assert.Equal(("9", "2", FirmwareImageType_t.FirmwareImageTypeBootloader), (firmware.GetFirmwareVersion(), firmware.GetHardwareVersion(), firmware.GetApplicationType()));

            var statuses = Statuses(firmware);
            Stinger.ClearReceived();
            var file = Hex(0x08020000, new byte[] { 1, 2, 3, 4 });
            // Changes only the checksum of the one data record (F2 to F3), so the file fails to
            // parse while the data itself is unchanged.
            string corrupted = file.ReadToEnd().Replace(":0400000001020304F2", ":0400000001020304F3");
            await firmware.UpgradeFirmware(new StreamReader(new MemoryStream(Encoding.ASCII.GetBytes(corrupted))), false);

            Assert.Equal(new[] { Status.InputFileReadFailed }, statuses);
            Assert.Empty(Stinger.Received);
        }

        /// <summary>
        /// The built-in waits make each run last 20 to 40 s, so the gun's upgrade runs beside the
        /// router box's refused and cancelled ones.
        /// </summary>
        [Fact]
        public async Task UpgradeProgramsTheFlashWhileRefusedAndCancelledUpgradesLeaveItAlone()
        {
            var image = new byte[300];
            // A fixed seed makes the 300 bytes the same on every run.
            new Random(7).NextBytes(image);
            var gunStatuses = Statuses(Manager.SmartGunManager.FirmwareManager);
            var stingerFirmware = Manager.SmartStingerManager.FirmwareManager;
            var stingerStatuses = Statuses(stingerFirmware);
            // A second handler cancels the router box's upgrade at its first ProgrammingAddress
            // status.
            stingerFirmware.UpgradeStatus += (sender, status, info) =>
            {
                if (status == Status.ProgrammingAddress)
                    stingerFirmware.Cancel();
            };
            Stinger.ImageType = FirmwareImageType_t.FirmwareImageTypeBootloader;
            Stinger.IsApplicationValid = false;

            var gunUpgrade = Manager.SmartGunManager.FirmwareManager.UpgradeFirmware(Hex(0x08020000, image), false);
            var stingerRuns = Task.Run(async () =>
            {
                await stingerFirmware.UpgradeFirmware(Hex(0x08000000, image), true);
                WaitForStatus(stingerStatuses, Status.ResetComplete, 25000);
                // The pause lets late statuses arrive before the list is cleared; without it they
                // would be counted in the next run.
                Thread.Sleep(2500);
                lock (stingerStatuses)
                {
                    Assert.Contains(Status.ProgrammingStartAppRunningVerifyFailed, stingerStatuses);
                    stingerStatuses.Clear();
                }
                Assert.DoesNotContain(Stinger.Received, r => r.ID == GenericEventIDs.FlashProgramEraseDataID || r.ID == GenericEventIDs.FlashProgramDataID);

                await stingerFirmware.UpgradeFirmware(Hex(0x08020000, image), false);
                WaitForStatus(stingerStatuses, Status.ResetComplete, 25000);
                Thread.Sleep(2500);
            });

            await gunUpgrade;
            Assert.Contains(Status.ProgrammingComplete, gunStatuses);
            Assert.Equal(image.Concat(Enumerable.Repeat((byte)0xFF, 100)), Gun.ReadFlash(0x08020000, 400));
            Assert.Equal(FirmwareImageType_t.FirmwareImageTypeApplication, Gun.ImageType);
            var program = GenericEventIDs.FlashProgramDataID;
            var erase = GenericEventIDs.FlashProgramEraseDataID;
            // 300 bytes are written in three program commands: 124, 124 and 52 bytes.
            Assert.Equal(new[] { GenericEventIDs.InvalidateAppImageID, GenericEventIDs.ResetCommandID, erase, program, program, program, erase, erase, GenericEventIDs.ResetCommandID },
                FirmwareCommands(Gun));

            await stingerRuns;
            // The list was cleared after the first run, so it holds only the cancelled run's
            // statuses.
            Assert.DoesNotContain(Status.ProgrammingComplete, stingerStatuses);
            // Cancelled at its first block, which is the only one written.
            Assert.Single(Stinger.Received, r => r.ID == program);
            // The one block written is 124 bytes; the remaining 176 of the 300 bytes read as
            // erased, 0xFF.
            Assert.Equal(image.Take(124).Concat(Enumerable.Repeat((byte)0xFF, 176)), Stinger.ReadFlash(0x08020000, 300));
        }
    }
}
