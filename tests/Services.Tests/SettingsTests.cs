/*
 * Checks the settings services of the shared host. Each Save request writes its JSON object into a
 * named text file in the host's Config folder, and the matching Get reads the value back. Clearing
 * one side of a tracking optimisation must leave the other sides intact. The theory posts raw JSON
 * through Send, so each case fixes the request names, the body, the file name and the exact JSON
 * fragment expected in both the file and the Get reply.
 */
using System.IO;
using System.Net.Http;
using Quadavex.LiveArc.Mathematics;
using Quadavex.LiveArc.ServiceModels;
using Xunit;

namespace Services.Tests
{
    [Collection("Host")]
    public class SettingsTests
    {
        private readonly HostFixture _host;

        public SettingsTests(HostFixture host)
        {
            _host = host;
        }

        /// <summary>
        /// Each case is (save request, body, get request, file, fragment), and the fragment must be
        /// absent before the save. Vectors serialise as objects with X, Y and Z, with whole numbers
        /// written without a decimal point (2, not 2.0). Inside TrackingOptimizations, though, an
        /// offset is written as a comma-separated string such as '1.5,2,3'.
        /// </summary>
        [Theory]
        [InlineData("SaveCameraSettings", "{\"CameraSettings\":{\"TableExposure\":123}}", "GetCameraSettings", "CameraSettings.txt", "\"TableExposure\":123")]
        [InlineData("SaveClampCalibration", "{\"ClampCalibration\":{\"LeftClampLowYPosition\":12.5}}", "GetClampCalibration", "ClampCalibration.txt", "\"LeftClampLowYPosition\":12.5")]
        [InlineData("SaveConfigSettings", "{\"ConfigSettings\":{\"StickElectrodeMinimumLengthThreshold\":\"99\"}}", "GetConfigSettings", "ConfigSettings.txt", "\"StickElectrodeMinimumLengthThreshold\":\"99\"")]
        [InlineData("SaveFactoryCameraConfig", "{\"FactoryCameraConfig\":{\"LeftTableEdgeLength\":0.75}}", "GetFactoryCameraConfig", "TableEdgeLengths.txt", "\"LeftTableEdgeLength\":0.75")]
        [InlineData("SaveJointCalibrationToolDimensions", "{\"JointCalibrationToolDimensions\":{\"PointedTipDistance\":7.5}}", "GetJointCalibrationToolDimensions", "JointCalibrationToolDimensions.txt", "\"PointedTipDistance\":7.5")]
        [InlineData("SaveTorchAxisCalibrationToolDimensions", "{\"TorchAxisCalibrationToolDimensions\":{\"DistanceBetweenMarkers\":42.5}}", "GetTorchAxisCalibrationToolDimensions", "TorchAxisCalibrationToolDimensions.txt", "\"DistanceBetweenMarkers\":42.5")]
        [InlineData("SaveSmartgunCalibration", "{\"SmartgunCalibration\":{\"TopContactTipPosition\":{\"X\":1.5,\"Y\":2,\"Z\":3}}}", "GetSmartgunCalibration", "SmartGunCalibration.txt", "\"TopContactTipPosition\":{\"X\":1.5,\"Y\":2,\"Z\":3}")]
        [InlineData("SaveSmartStingerCalibration", "{\"SmartStingerCalibration\":{\"DistanceBetweenMarkerAndStickOrigin\":9.5}}", "GetSmartStingerCalibration", "SmartStingerCalibration.txt", "\"DistanceBetweenMarkerAndStickOrigin\":9.5")]
        [InlineData("SaveSystemSettings", "{\"SystemSettings\":{\"NetworkSavePath\":\"/srv/welds\"}}", "GetSystemSettings", "SystemSettings.txt", "\"NetworkSavePath\":\"/srv/welds\"")]
        [InlineData("SaveTableMarkerLocation", "{\"TableMarkerLocation\":{\"RearLeftMarkerPosition\":{\"X\":4.5,\"Y\":5,\"Z\":6}}}", "GetTableMarkerLocation", "TableMarkerLocation.txt", "\"RearLeftMarkerPosition\":{\"X\":4.5,\"Y\":5,\"Z\":6}")]
        [InlineData("SaveTableNormalOffset", "{\"TableNormalOffset\":{\"TableNormalOffsetVector\":{\"X\":0.5,\"Y\":1,\"Z\":2}}}", "GetTableNormalOffset", "TableNormalOffset.txt", "\"TableNormalOffsetVector\":{\"X\":0.5,\"Y\":1,\"Z\":2}")]
        [InlineData("SaveTrackingOptimizations", "{\"TrackingOptimizations\":{\"TrackingOptimization1G\":{\"TopContactTipOffset\":\"1.5,2,3\"}}}", "GetTrackingOptimizations", "TrackingOptimizations.txt", "\"TopContactTipOffset\":\"1.5,2,3\"")]
        public void ASavedSettingIsWrittenToItsFileAndReadBack(string save, string json, string get, string file, string saved)
        {
            // Checking the Get reply first shows the value is not already stored, so the later
            // Contains proves the save wrote it; Send<string> returns the raw body, so the
            // fragment is matched as text.
            Assert.DoesNotContain(saved, _host.Send<string>(HttpMethod.Get, "json/reply/" + get, null));
            _host.Send<string>(HttpMethod.Post, "json/reply/" + save, json);
            // The file is read straight from disk under the fixture's ConfigFolder, which lies
            // inside the temporary root the fixture owns.
            Assert.Contains(saved, File.ReadAllText(Path.Combine(_host.ConfigFolder, file)));
            // The same fragment in the Get reply ties the file on disk to what the service reads.
            Assert.Contains(saved, _host.Send<string>(HttpMethod.Get, "json/reply/" + get, null));
        }

        [Fact]
        public void ClearingATrackingOptimizationResetsOnlyThatSide()
        {
            // All three contact tip offsets of the 2F optimisation get distinct vectors, so each
            // side can be told apart after the clear. This test also writes
            // TrackingOptimizations.txt, but never with the theory's '1.5,2,3' fragment.
            var optimizations = new Quadavex.LiveArc.ServiceModels.Models.TrackingOptimizations();
            optimizations.TrackingOptimization2F.LeftContactTipOffset = new Vector3(1, 2, 3);
            optimizations.TrackingOptimization2F.TopContactTipOffset = new Vector3(4, 5, 6);
            optimizations.TrackingOptimization2F.RightContactTipOffset = new Vector3(7, 8, 9);
            Assert.True(_host.Post<SaveTrackingOptimizationsResponse>(new SaveTrackingOptimizations { TrackingOptimizations = optimizations }).Success);
            // 'LeftSide' is expected to reset only LeftContactTipOffset, to Vector3.Zero.
            Assert.True(_host.Post<ClearTrackingOptimizationResponse>(new ClearTrackingOptimization { Side = "LeftSide" }).Success);

            // Reading back through the service rather than the file checks the state that the
            // service reports after the clear.
            var read = _host.Get<TrackingOptimizationsResponse>(new GetTrackingOptimizations()).TrackingOptimizations.TrackingOptimization2F;
            Assert.Equal(Vector3.Zero, read.LeftContactTipOffset);
            Assert.Equal(new Vector3(4, 5, 6), read.TopContactTipOffset);
            Assert.Equal(new Vector3(7, 8, 9), read.RightContactTipOffset);
        }
    }
}
