/*
 * Runs the realtime camera layer against the replay source. One test loads a project and an extra
 * trackables file, then streams replayed frames through Camera.Instance's Update event and checks
 * their timing, bodies and tracking. The other reads a recorded capture file straight into
 * MocapFrames. The expected positions have the opposite z sign to the values written in the input
 * lines.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NPTrackingToolsReplay;
using Quadavex.LiveArc.Realtime.Cameras;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Realtime.Tests
{
    /// <summary>
    /// Replay and Camera.Instance are shared across the whole process, which is why the assembly
    /// turns off parallel test runs.
    /// </summary>
    public class CameraTests
    {
        [Fact]
        public void CameraStreamsTheReplayedFramesOfItsProjectsTrackables()
        {
            string project = Path.GetTempFileName(), trackables = Path.GetTempFileName();
            File.WriteAllLines(project, new[] { "rigidbody,Clamp,7", "camera,1,4,3,200,15,0" });
            File.WriteAllLines(trackables, new[] { "rigidbody,Smartgun_Left,2" });
            // Replay is cleared first so that no frames from an earlier run are left at the front
            // of the stream.
            Replay.Clear();
            // The gun is seen from the third frame on; frame times are 8 ms apart.
            for (int i = 1; i <= 12; i++)
                Replay.Push($"frame,{i},{i * 0.008},{(i < 3 ? 1 : 2)},7,10,20,-30,0,0,0,1,0,0,0,2,1,2,3,0,0,0,1,90,0,0");

            Camera camera = Camera.Instance;
            camera.LoadProjectFile(project);
            camera.AddTrackablesFile(trackables);
            Assert.Equal(3, camera.GetExposure(1));
            var frames = new List<MocapFrame>();
            // The handler and the polling check both lock the list, because batches may arrive
            // while Until is reading its count.
            camera.Update += batch => { lock (frames) frames.AddRange(batch); };
            camera.Start();
            Helpers.Until(() => { lock (frames) return frames.Count >= 8; }, "frames");
            camera.Stop();

            MocapFrame first = frames[0], last = frames[7];
            Assert.Equal(0, first.NormalizedTimeStamp);
            // Times count from the first streamed frame: the eighth frame is at 0.064 s and the
            // first at 0.008 s, so the difference is 56 ms.
            Assert.Equal(56, last.NormalizedTimeStamp);
            Assert.Equal(new[] { "Clamp", "Smartgun_Left" }, last.RigidBodyList.Select(b => b.Name));
            Assert.Equal(new[] { 7, 2 }, last.RigidBodyList.Select(b => b.Id));
            Assert.False(first.RigidBodyList[1].Tracked);
            Assert.True(last.RigidBodyList[1].Tracked);
            RigidBodyAssert.At(last.RigidBodyList[0], 10, 20, 30);
            RigidBodyAssert.At(last.RigidBodyList[1], 1, 2, -3);
            Assert.Equal(90, last.RigidBodyList[1].Yaw);
        }

        [Fact]
        public void RecordedCaptureReadsEveryFrameWithItsBodiesAndMarkers()
        {
            string path = Path.GetTempFileName();
            File.WriteAllLines(path, new[]
            {
                "rigidbody,Clamp,0",
                "rigidbody,Smartgun_Left,1",
                "rigidbody,Smartgun_Top,4",
                "frame,5,0.25,2,0,10,20,-30,0,0,0,1,0,0,0,1,1,2,3,0,0,0,1,90,0,0",
                "rigidbody,Smartgun_Left,5,0,1,0,2,1,0,0,0,1,0",
                "frame,6,0.258,1,4,4,5,6,0,0,0,1,0,0,0"
            });

            IList<MocapFrame> frames = MotiveCapture.GetMocapFramesFromFile(path);

            // Frame times in seconds become whole milliseconds: 0.25 gives 250 and 0.258 gives
            // 258.
            Assert.Equal(new[] { 250L, 258L }, frames.Select(f => f.NormalizedTimeStamp));
            Assert.Equal(new[] { "Clamp", "Smartgun_Left" }, frames[0].RigidBodyList.Select(b => b.Name));
            Assert.Equal(new[] { 0, 1 }, frames[0].RigidBodyList.Select(b => b.Index));
            // The rigidbody line after frame 5 is expected to give Smartgun_Left its two markers,
            // while Clamp gets none.
            Assert.Equal(2, frames[0].RigidBodyList[1].Markers.Count);
            Assert.Empty(frames[0].RigidBodyList[0].Markers);
            RigidBodyAssert.At(frames[1].RigidBodyList[0], 4, 5, -6);
            // Frame 6 lists one body with id 4, and the name comes from the Smartgun_Top
            // declaration.
            Assert.Equal("Smartgun_Top", frames[1].RigidBodyList[0].Name);
        }
    }
}
