/*
 * Job 19: a sample carrier's settings: what each copy method moves, comparing two carriers, and
 * the values filled in when older saved data lacks them.
 */
using BeldeVel;
using BeldeVel.HardWare;
using Xunit;

namespace BeldeVel.Tests
{
    public class SampleCarrierSettingTests
    {
        /// <summary>
        /// Every setting is taken from z: mixing height z − 20, sampling height z, and the
        /// bottom-right corner at z + 1. The top-left corner sits at (1, 2). Each compared setting
        /// therefore differs from a new carrier.
        /// </summary>
        private static DALVEVIK_SampleCarrierSetting Carrier(int z)
        {
            DALVEVIK_SampleCarrierSetting carrier = new DALVEVIK_SampleCarrierSetting
            {
                Use = true,
                SampleCarrierType = EnumSampleCarrierType.Plate_Well_96_U,
                MixingPosition_Z = z - 20,
                SamplingPosition_Z = z,
                SamplingPositionShift = 5,
                MaxExeculeSeconds = 30,
                MixingPosition_Offset = 7,
            };
            carrier.TopLeft.Location = new System.Drawing.Point(1, 2);
            carrier.BottomRight.SamplingPosition_Z = z + 1;
            return carrier;
        }

        [Fact]
        public void CopyMovesEverySettingIntoItsOwnCorners()
        {
            DALVEVIK_SampleCarrierSetting source = Carrier(500);
            DALVEVIK_SampleCarrierSetting target = new DALVEVIK_SampleCarrierSetting();
            // The target's corner object is kept here to check that Copy fills it in place.
            DALVEVIK_WellSetting topLeft = target.TopLeft;

            Assert.True(target.Copy(source));

            Assert.True(target.IsEqual(source));
            Assert.Same(topLeft, target.TopLeft);
            // After the copy, changing the source's corner breaks equality, so the target's
            // corners are not the source's objects.
            source.TopLeft.X = 9;
            Assert.False(target.IsEqual(source));
        }

        [Fact]
        public void CopyInfoAndCopyWellSettingMoveOnlyWhatTheyName()
        {
            DALVEVIK_SampleCarrierSetting source = Carrier(500);
            DALVEVIK_SampleCarrierSetting target = new DALVEVIK_SampleCarrierSetting();

            // Copy_WellSetting moves only the corner settings. The carrier's own
            // SamplingPosition_Z stays at 0.
            Assert.True(target.Copy_WellSetting(source));
            Assert.True(target.TopLeft.IsEqual(source.TopLeft) && target.BottomRight.IsEqual(source.BottomRight));
            Assert.Equal(0, target.SamplingPosition_Z);

            // Copy_Info moves the remaining settings but not Use or SampleCarrierType. The carrier
            // counts as equal only after those two are set by hand.
            Assert.True(target.Copy_Info(source));
            Assert.False(target.Use);
            Assert.Equal(EnumSampleCarrierType.None, target.SampleCarrierType);
            target.Use = true;
            target.SampleCarrierType = EnumSampleCarrierType.Plate_Well_96_U;
            Assert.True(target.IsEqual(source));

            // Each copy method returns false for null and leaves the target as it was.
            Assert.False(target.Copy(null));
            Assert.False(target.Copy_Info(null));
            Assert.False(target.Copy_WellSetting(null));
            Assert.True(target.IsEqual(source));
        }

        [Fact]
        public void IsEqualComparesEachSetting()
        {
            DALVEVIK_SampleCarrierSetting source = Carrier(500);
            DALVEVIK_SampleCarrierSetting other = Carrier(500);
            Assert.True(other.IsEqual(source));

            // Each of these settings is changed alone on a fresh carrier, and each change breaks
            // equality.
            other.SamplingPositionShift = 6;
            Assert.False(other.IsEqual(source));
            other = Carrier(500);
            other.MixingPosition_Offset = 8;
            Assert.False(other.IsEqual(source));
            other = Carrier(500);
            other.MaxExeculeSeconds = 31;
            Assert.False(other.IsEqual(source));
            other = Carrier(500);
            other.BottomRight.SamplingPosition_Z = 0;
            Assert.False(other.IsEqual(source));
        }

        [Fact]
        public void OlderDataGetsTheDefaultShiftAndCornersAtTheSamplingHeight()
        {
            DALVEVIK_SampleCarrierSetting carrier = Carrier(500);
            // A full save and load keeps a carrier equal to itself.
            Assert.True(TestData.RoundTrip(carrier).IsEqual(carrier));

            // Leaving out these fields reproduces older saved data. The shift then loads as 2 and
            // the mixing offset as 20. Every corner is placed at (0, 0) at the carrier's own
            // sampling height of 500.
            DALVEVIK_SampleCarrierSetting loaded = TestData.RoundTripWithout(carrier, "m_Version", "m_SamplingPositionShift",
                "m_MixingPosition_Offset", "m_TopLeft", "m_TopRight", "m_BottomLeft", "m_BottomRight");

            Assert.Equal(2, loaded.SamplingPositionShift);
            Assert.Equal(20, loaded.MixingPosition_Offset);
            foreach (DALVEVIK_WellSetting corner in new[] { loaded.TopLeft, loaded.TopRight, loaded.BottomLeft, loaded.BottomRight })
            {
                Assert.Equal(new[] { 0, 0, 500 }, new[] { corner.X, corner.Y, corner.SamplingPosition_Z });
            }
        }
    }
}
