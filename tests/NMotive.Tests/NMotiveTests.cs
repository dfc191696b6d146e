/*
 * Tests the take loading, UID ordering, vector math, processing and export. Each test gets its own
 * temporary folder, because xUnit creates a new instance for every test and calls Dispose
 * afterwards. Takes are written as small text files in that folder, and RecordingProgress keeps
 * the last percent set so the tests can read it back.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace NMotive.Tests
{
    public class NMotiveTests : IDisposable
    {
        /// <summary>
        /// CreateTempSubdirectory makes a new folder with a unique name, so tests do not share
        /// files.
        /// </summary>
        readonly string mDir = Directory.CreateTempSubdirectory("nmotive").FullName;

        public void Dispose() => Directory.Delete(mDir, true);

        string TakeFile(string name, string text)
        {
            string path = Path.Combine(mDir, name);
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// Keeps only the percent and the increments; Start sets the count back to 0, and the float
        /// overload and the messages are ignored.
        /// </summary>
        class RecordingProgress : ProgressIndicator
        {
            uint mProgress;
            public override string Message => "";
            public override uint Progress => mProgress;
            public override void Start(string message, uint incrementCount) => mProgress = 0;
            public override void SetMessage(string message) { }
            public override void SetProgress(float progress) { }
            public override void SetProgress(uint percent) => mProgress = percent;
            public override void IncrementProgress() => mProgress++;
            public override void Finish() { }
        }

        [Fact]
        public unsafe void RunModesSetTheStartupSettingsAndTheLicenceIsRefused()
        {
            NMotiveRunMode.RunInEditMode();
            cCameraLibraryStartupSettings* settings = Module1.GetCameraLibraryStartupSettings();
            Assert.False(settings->startupFlag);
            Assert.Equal(cCameraLibraryStartupSettings.eUSBDevices.EUSBDevices_All, settings->usbDevices);
            NMotiveRunMode.RunInCameraMode();
            Assert.False(NMotiveUtils.IsLicensed);
        }

        [Fact]
        public void TakeOpensItsFileOrThrowsTheFileResultMessage()
        {
            using (Take take = new Take(TakeFile("Walk 01.tak", "1,2,3\n4,5,6\n")))
                Assert.Equal("Walk 01", take.Name);

            NMotiveException missing = Assert.Throws<NMotiveException>(() => new Take(Path.Combine(mDir, "none.tak")));
            Assert.StartsWith("File did not exist", missing.Message);
            NMotiveException bad = Assert.Throws<NMotiveException>(() => new Take(TakeFile("bad.tak", "1,x,3\n")));
            Assert.Equal("File contained unexpected contents.", bad.Message);
        }

        [Fact]
        public unsafe void UidComparison()
        {
            // &a needs an unmanaged type, so cUID is a struct and c is a separate copy with the
            // same high and low.
            Core.cUID a = new Core.cUID { high = 1, low = 5 }, b = new Core.cUID { high = 1, low = 7 }, c = a;
            UID ua = new UID(&a), ub = new UID(&b), uc = new UID(&c);
            // With equal high parts, the low parts 5 and 7 decide the order.
            Assert.True(ua < ub && ub > ua && ua <= ub && ua != ub);
            Assert.True(ua == uc && ua.Equals(uc) && ua.CompareTo(uc) == 0);
            Assert.Equal(1, ub.CompareTo(ua));
            // Comparing with null gives false instead of throwing.
            Assert.False(ua == null);
        }

        [Fact]
        public void VectorMath()
        {
            Vector3f x = new Vector3f(1, 0, 0), y = new Vector3f(0, 1, 0);
            Assert.Equal(new Vector3f(0, 0, 1), Vector3f.Cross(x, y));
            Assert.Equal(MathF.PI / 2, Vector3f.Angle(x, y), 5);
            Assert.Equal(new Vector3f(2, 3, 4), x + new Vector3f(1, 3, 4));
            Vector3d d = new Vector3d(3, 4, 0);
            // A 3-4-5 triangle gives the length 5; normalizing divides by it, giving 0.6 and 0.8.
            Assert.Equal(5, d.Length());
            d.Normalize();
            Assert.True(d.Equals(new Vector3d(0.6, 0.8, 0), 1e-12));
            Assert.Throws<NMotiveException>(() => Vector3d.Angle(d, new Vector3d()));
        }

        [Fact]
        public void TrajectorizerAndExporterRunOverTheTake()
        {
            using Take take = new Take(TakeFile("t.tak", "1,2,3\n4.5 5 6\n"));
            RecordingProgress progress = new RecordingProgress();
            using (Trajectorizer trajectorizer = new Trajectorizer(progress))
            {
                Result result = trajectorizer.Process(take);
                Assert.True(result.Success);
                Assert.Equal("Processed 2 frames of take t.", result.Message);
                Assert.Equal(1u, progress.Progress);
                // IsCancelled is set on the indicator the trajectorizer holds, so the next Process
                // reports failure instead of throwing.
                progress.IsCancelled = true;
                Assert.False(trajectorizer.Process(take).Success);
                // Disposed here and again by the using block.
                trajectorizer.Dispose();
            }

            string file = Path.Combine(mDir, "out.fbx");
            using FBXExporter exporter = new FBXExporter();
            Assert.True(exporter.Export(take, file, true).Success);
            Assert.Equal(new[] { "1,2,3", "4.5,5,6" }, File.ReadAllLines(file));
            // An existing file with the overwrite flag false, and a folder that does not exist,
            // both give an unsuccessful result rather than an exception.
            Assert.False(exporter.Export(take, file, false).Success);
            Assert.False(exporter.Export(take, Path.Combine(mDir, "none", "out.fbx"), true).Success);
        }
    }
}
