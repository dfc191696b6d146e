using Quadavex.LiveArc.Mathematics;
using Quadavex.LiveArc.ServiceModels.Models;
using Quadavex.LiveArc.ServiceModels.Stick.Models;
using ServiceStack.Text;
using Xunit;

namespace ServiceModels.Tests
{
    public class JsonTests
    {
        [Fact]
        public void SettingsWithVectorsKeepTheirValuesThroughJson()
        {
            var optimizations = new TrackingOptimizations();
            optimizations.TrackingOptimization3F.LeftContactTipOffset = new Vector3(0.1f, -2.5f, 1e-7f);
            var stinger = new SmartStingerSideCalibration { RightVector = new Vector3(1, 2, 3) };
            var gun = new SmartGunCalibration { LeftContactTipPosition = new Vector3C(-0.001098889f, 5, 6) };

            var optimizationsBack = JsonSerializer.DeserializeFromString<TrackingOptimizations>(JsonSerializer.SerializeToString(optimizations));
            var stingerBack = JsonSerializer.DeserializeFromString<SmartStingerSideCalibration>(JsonSerializer.SerializeToString(stinger));
            var gunBack = JsonSerializer.DeserializeFromString<SmartGunCalibration>(JsonSerializer.SerializeToString(gun));

            Assert.Equal(new Vector3(0.1f, -2.5f, 1e-7f), optimizationsBack.TrackingOptimization3F.LeftContactTipOffset);
            Assert.Equal(new Vector3(1, 2, 3), stingerBack.RightVector);
            Assert.Equal(new Vector3(-0.001098889f, 5, 6), gunBack.LeftContactTipPosition.ToVector3());
            Assert.Equal(Vector3.Zero, gunBack.TopContactTipPosition.ToVector3());
        }
    }
}
