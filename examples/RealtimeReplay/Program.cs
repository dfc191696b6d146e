// Example: replays a recorded capture (the format MotiveCapture reads) through the camera
// stand-in (stubs/NPTrackingTools) into a MIG table-weld coordinator, with the smart gun on the
// simulated router box (stubs/RouterNetwork). The recording's heading lines are loaded as the
// camera's trackables; the calibration below is the one the recording was made with: a fillet
// joint from (0, 0, -1000) to (200, 0, -1000) mm, table facing +y, the gun's top side seen.
// The gun's arc is on at 22 V and 150 A. Prints the technique values, volts and amps of each item
// the coordinator hands on, then the scores and the result (arc check on) after Stop().
using System;
using System.Threading;
using NPTrackingToolsReplay;
using Quadavex.LiveArc.Mathematics;
using Quadavex.LiveArc.Realtime.Algorithms;
using Quadavex.LiveArc.Realtime.Cameras;
using Quadavex.LiveArc.Shared.Devices;
using RouterNetwork;

class Program
{
    static void Main(string[] args)
    {
        var connected = new CountdownEvent(2);
        CommunicationManager.Instance.InitializeDevices();
        CommunicationManager.SmartGunManager.Connected += () => connected.Signal();
        CommunicationManager.SmartStingerManager.RouterBoxConnected += () => connected.Signal();
        CommunicationManager.Instance.Connect();
        connected.Wait(5000);

        Camera.Instance.LoadTrackablesFile(args[0]);
        var torchAxis = Vector3.Normalize(new Vector3((float)Math.Tan(Math.PI / 18), -1, -1));
        var weld = new TableWeldAlgorithmCoordinator(8)
        {
            CalibrationPointA = new Vector3(0, 0, -1000), CalibrationPointB = new Vector3(200, 0, -1000),
            CalibrationToolAxis = new Vector3(0, -1, -1), WorkSurfaceNormalVector = new Vector3(0, 1, 0),
            TopTorchAxisVector = torchAxis, SideVectorForTopRigidBody = new Vector3(0, 0, 1),
            TopLEDVectorForTopRigidBody = new Vector3(0, 0, 1), LeftLEDVectorForTopRigidBody = new Vector3(1, 0, 0), RightLEDVectorForTopRigidBody = new Vector3(-1, 0, 0),
            TopAngleThreshold = 0.5f, AngleHysteresisFactor = 0.1f,
            AmountOfTimeAllowedToAcquireTracking = 200, AmountOfTimeAfterLossTrackingBeforeTryingOtherSide = 100,
            WorkAngleRollingAverageWindowSize = 100, TravelAngleRollingAverageWindowSize = 100,
            CtwdRollingAverageWindowSize = 100, CtwdRollingAverageStage2WindowSize = 100,
            AimRollingAverageWindowSize = 100, AimRollingAverageStage2WindowSize = 100,
            TravelSpeedRollingAverageWindowSize = 200, TravelSpeedRollingAverageStage2WindowSize = 200, UpDownTravelSpeedRollingAverageWindowSize = 200,
            DistanceAlongWeldTimedRollingDeltaWindowSize = 200, DistanceAlongWeldTimedRollingAverageWindowSize = 50,
            VoltsRollingAverageWindowSize = 200, AmpsRollingAverageWindowSize = 200, NumberOfItemsToUseWhenResettingAveragers = 5,
            WorkAngleLowerLimit = 35, WorkAngleTarget = 45, WorkAngleUpperLimit = 55,
            TravelAngleLowerLimit = 0, TravelAngleTarget = 10, TravelAngleUpperLimit = 20,
            CTWDLowerLimit = 9, CTWDTarget = 12, CTWDUpperLimit = 15, AimLowerLimit = -3, AimTarget = 0, AimUpperLimit = 3,
            TravelSpeedLowerLimit = 250, TravelSpeedTarget = 300, TravelSpeedUpperLimit = 350,
            VoltsLowerLimit = 0, VoltsTarget = 20, VoltsUpperLimit = 40, AmpsLowerLimit = 0, AmpsTarget = 150, AmpsUpperLimit = 300,
            PreScorePaddingValue = 3, PostScorePaddingValue = 1, IsActiveMode = true
        };
        weld.WeldTypeConventionHandler = new FilletWeldTypeConventionHandler(weld);

        // The coordinator hands on each item through Updated, as to the program's weld screen.
        weld.Updated += item => Console.WriteLine("{0,5} ms  tracking {1,-5}  work {2,6:f1}  travel {3,6:f1}  CTWD {4,5:f1}  aim {5,5:f1}  speed {6,6:f1}  along weld {7,6:f2}  {8,4:f1} V {9,5:f1} A",
            item.ElapsedTime, item.IsTracking, item.WorkAngle, item.TravelAngle, item.CTWD, item.Aim, item.TravelSpeed, item.DistanceAlongWeld, item.Volts, item.Amps);
        weld.Start();
        // The welder strikes the arc: the simulated gun measures 22 V and 150 A.
        RouterBox.SmartGun.ArcVoltage = 22;
        RouterBox.SmartGun.ArcCurrent = 150;
        weld.StartArcCharacteristicsStream();
        while (!weld.ArcCharacteristicsStreamer.IsPrimed)
            Thread.Sleep(10);
        Replay.Load(args[0]);
        while (!Replay.IsDrained)
            Thread.Sleep(10);
        weld.Stop();
        weld.StopArcCharacteristicsStream();

        AlgorithmItems items = weld.AlgorithmItems;
        items.CalculateAverageParameterValues("mm", "mm", "mmPerMin");
        items.CalculateTestResults(70, 3, 80, true, true);
        Console.WriteLine("Scores: work {0}, travel {1}, CTWD {2}, aim {3}, speed {4}, total {5}",
            items.WorkAngleScore, items.TravelAngleScore, items.CTWDScore, items.AimScore, items.TravelSpeedScore, items.TotalScore);
        Console.WriteLine("Averages: work {0:f1}, travel {1:f1}, CTWD {2:f1} mm, aim {3:f1} mm, speed {4:f0} mm/min; length {5:f1} mm, tracked {6:f0}%: {7}",
            items.WorkAngleAverage, items.TravelAngleAverage, items.CTWDAverage, items.AimAverage, items.TravelSpeedAverage, items.TestLength, items.TrackedPercent, items.TestResult);

        CommunicationManager.Instance.Disconnect();
    }
}
