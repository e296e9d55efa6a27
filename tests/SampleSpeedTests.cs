/*
 * Job 18: sample speed to device value through the five calibration points, and the check that
 * both sequences rise.
 */
using System.Linq;
using BeldeVel.HardWare;
using Xunit;

namespace BeldeVel.Tests
{
    public class SampleSpeedTests
    {
        [Fact]
        public void SpeedIsInterpolatedThroughTheFivePoints()
        {
            DALVEVIK_SampleSpeed speed = new DALVEVIK_SampleSpeed();

            // Speeds between calibration points are interpolated in a straight line. 45 lies
            // halfway between 30 and 60 and gives 3024, halfway between 2048 and 4000. 360 gives
            // 36000, halfway between 12000 and 60000.
            Assert.Equal(
                new[] { 2048, 3024, 4000, 6000, 8000, 10000, 12000, 36000, 60000 },
                new[] { 30, 45, 60, 75, 90, 105, 120, 360, 600 }.Select(speed.GetSpeedValue));
        }

        [Fact]
        public void SpeedsOutsideMinAndMaxAreExtrapolated()
        {
            DALVEVIK_SampleSpeed speed = new DALVEVIK_SampleSpeed();
            // Outside the points, the end segments are extended. Below 30 the slope is 1952/30 per
            // unit, so 0 gives 2048 − 1952 = 96. Above 120 it is 100 per unit, so 1080 gives 12000
            // + 960 × 100 = 108000.
            Assert.Equal(96, speed.GetSpeedValue(0));
            Assert.Equal(108000, speed.GetSpeedValue(1080));

            speed.SpeedMin = 60;
            Assert.Equal(2048, speed.GetSpeedValue(50));
        }

        [Fact]
        public void CheckDataRejectsAFallingSequence()
        {
            DALVEVIK_SampleSpeed speed = new DALVEVIK_SampleSpeed();
            Assert.True(speed.CheckData());

            // Equal neighbours at the ends of the sequences (SpeedMin with SpeedSlow, ValueMax
            // with ValueFast) are still accepted.
            speed.SpeedMin = speed.SpeedSlow;
            speed.ValueMax = speed.ValueFast;
            Assert.True(speed.CheckData());

            // A value of 3000 for ValueMedium breaks the rising order and is rejected. So is 90
            // for SpeedFast below.
            speed.ValueMedium = 3000;
            Assert.False(speed.CheckData());

            speed = new DALVEVIK_SampleSpeed { SpeedFast = 90 };
            Assert.False(speed.CheckData());
        }
    }
}
