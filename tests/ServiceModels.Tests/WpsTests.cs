/*
 * Checks the derived values of the MIG and stick procedure models, which classify a weld from
 * their string fields. For a MIG Wps, the position comes from whichever of Fillet or Groove is not
 * 'N/A', and the root opening, position and stock-image predicates follow. For a StickWps,
 * Position alone gives the weld location, and the test length is converted to millimetres from its
 * units.
 */
using Quadavex.LiveArc.ServiceModels;
using Quadavex.LiveArc.ServiceModels.Stick.Models;
using Xunit;

namespace ServiceModels.Tests
{
    public class WpsTests
    {
        [Fact]
        public void WireWpsRootOpeningAndPosition()
        {
            Assert.True(new Wps { RootOpening = "1/16" }.HasRootOpening());
            // A zero written as '0.0000' and the text 'N/A' both count as no root opening.
            Assert.False(new Wps { RootOpening = "0.0000" }.HasRootOpening());
            Assert.False(new Wps { RootOpening = "N/A" }.HasRootOpening());

            // Groove is 'N/A' here, so Position is taken from Fillet.
            var fillet = new Wps { Fillet = "3F", Groove = "N/A", WpsJointImageName = "T-Joint-WPS.png" };
            Assert.Equal("3F", fillet.Position);
            Assert.True(fillet.IsVertical());
            Assert.True(fillet.IsOutOfPosition());
            Assert.True(fillet.HasStockJointImage());
            var groove = new Wps { Fillet = "N/A", Groove = "1G", WpsJointImageName = "custom.png" };
            Assert.Equal("1G", groove.Position);
            // 1G is expected to be in position, while 2G and 3F are out of position.
            Assert.False(groove.IsOutOfPosition());
            Assert.False(groove.HasStockJointImage());
            Assert.True(new Wps { Fillet = "N/A", Groove = "2G" }.IsOutOfPosition());
            Assert.True(new Wps { Fillet = "4F", Groove = "N/A" }.IsOverhead());
        }

        [Fact]
        public void StickWpsLocationRootOpeningAndMinimumTestLength()
        {
            var wps = new StickWps { Position = "3G", RootOpening = "1/4", TestLength = "3.0", TestLengthUnits = "inch" };
            Assert.Equal("Vertical", wps.WeldLocation);
            Assert.True(wps.IsOutOfPosition());
            Assert.True(wps.HasRootOpening());
            // 3.0 inches × 25.4 = 76.2 mm, compared to 6 decimal places to allow for
            // floating-point error.
            Assert.Equal(76.2, wps.MinimumTestLengthInMM, 6);

            Assert.Equal(100, new StickWps { TestLength = "100", TestLengthUnits = "mm" }.MinimumTestLengthInMM);
            // With no TestLengthUnits the minimum length is 0 rather than any conversion of '3.0'.
            Assert.Equal(0.0, new StickWps { TestLength = "3.0" }.MinimumTestLengthInMM);
            Assert.Equal("Horizontal", new StickWps { Position = "2F" }.WeldLocation);
            Assert.False(new StickWps { Position = "2F" }.IsOutOfPosition());
            Assert.True(new StickWps { Position = "4F" }.IsOverhead());
            Assert.False(new StickWps { RootOpening = "0" }.HasRootOpening());
        }
    }
}
