/*
 * Job 14: turning a detector gain into a voltage, with and without a calibration table, and
 * rebuilding the scaled gains when a gain table is loaded.
 */
using BeldeVel.HardWare;
using Xunit;

namespace BeldeVel.Tests
{
    public class APDGainTests
    {
        /// <summary>Gains 100, 200, 300 at 300, 500, 900, loaded the way a saved table is.</summary>
        private static DALVEVIK_APDGain LoadedTable(float scaling)
        {
            DALVEVIK_APDGain gain = new DALVEVIK_APDGain { HopVoltage = 7, GainScaling = scaling };
            gain.ListGain.AddRange(new[] { 100, 200, 300 });
            gain.ListDetect.AddRange(new[] { 300, 500, 900 });
            // The round trip runs the load step, which builds ListGainScaling from ListGain times
            // GainScaling, so the table is only complete after it.
            return TestData.RoundTrip(gain);
        }

        private static int[] Result(APDGainInfo info)
        {
            // Packs the three results in one array so a single Assert.Equal checks them together.
            return new[] { info.Gain, info.Voltage, info.HopVoltage };
        }

        [Fact]
        public void TableGivesExactOrInterpolatedVoltage()
        {
            DALVEVIK_APDGain table = LoadedTable(1f);

            Assert.Equal(new[] { 200, 500, 7 }, Result(table.GetDetectorByGain(200, 0, false)));
            // 150 lies halfway between gains 100 and 200, so the voltage lies halfway between 300
            // and 500, at 400.
            Assert.Equal(new[] { 150, 400, 7 }, Result(table.GetDetectorByGain(150, 0, false)));
        }

        [Fact]
        public void TableEndsClampingAndTheFluorescenceFloor()
        {
            DALVEVIK_APDGain table = LoadedTable(1f);

            // Below the first gain the voltage is held at the first entry, 300, while the gain 50
            // is kept; a negative gain is raised to 1.
            Assert.Equal(new[] { 50, 300, 7 }, Result(table.GetDetectorByGain(50, 0, false)));
            Assert.Equal(new[] { 1, 300, 7 }, Result(table.GetDetectorByGain(-5, 0, false)));
            // Above the last gain both are clamped to the last entry, 300 and 900.
            Assert.Equal(new[] { 300, 900, 7 }, Result(table.GetDetectorByGain(1000, 0, false)));
            // With the flag set, 400 acts as a floor: gain 100 is reported as 400 and the voltage
            // is the top value 900; with the flag clear the 400 is ignored.
            Assert.Equal(new[] { 400, 900, 7 }, Result(table.GetDetectorByGain(100, 400, true)));
            Assert.Equal(new[] { 100, 300, 7 }, Result(table.GetDetectorByGain(100, 400, false)));
        }

        [Fact]
        public void WithoutATableVoltageIsLinearOverTheFixedRanges()
        {
            DALVEVIK_APDGain gain = new DALVEVIK_APDGain { HopVoltage = 7 };

            // With no table, 751 maps linearly from gains 1 to 1500 onto voltages 0 to 4095: (751
            // − 1) / 1499 × 4095 ≈ 2048.97, given as 2048; the hop voltage comes back 0 even
            // though 7 is set.
            Assert.Equal(new[] { 751, 2048, 0 }, Result(gain.GetDetectorByGain(751, 0, false)));
            Assert.Equal(new[] { 1, 0, 0 }, Result(gain.GetDetectorByGain(0, 0, false)));
            // Both the gain 5000 and the floor 2000 exceed the top gain, so the result is the top
            // of both ranges.
            Assert.Equal(new[] { 1500, 4095, 0 }, Result(gain.GetDetectorByGain(5000, 2000, true)));
            Assert.Equal(1, gain.GetMinDigitalGain());
            Assert.Equal(1500, gain.GetMaxDigitalGain());
        }

        [Fact]
        public void DigitalGainLimitsAreTheScaledTableEnds()
        {
            DALVEVIK_APDGain gain = new DALVEVIK_APDGain { GainScaling = 0.5f };
            gain.ListGain.AddRange(new[] { 249, 500, 749 });

            // The limits are the table ends times GainScaling: 249 × 0.5 = 124.5 and 749 × 0.5 =
            // 374.5 come out as 124 and 374.
            Assert.Equal(124, gain.GetMinDigitalGain());
            Assert.Equal(374, gain.GetMaxDigitalGain());
        }

        [Fact]
        public void LoadRebuildsScaledGainsAfterReplacingZeroDefaults()
        {
            Assert.Equal(new[] { 150f, 300f, 450f }, LoadedTable(1.5f).ListGainScaling);

            // A GainScaling of 0 is replaced by 1 when loaded, so the scaled gains equal the raw
            // ones.
            DALVEVIK_APDGain zero = LoadedTable(0f);
            Assert.Equal(new[] { 100f, 200f, 300f }, zero.ListGainScaling);
            Assert.Equal(1f, zero.GainScaling);

            DALVEVIK_APDGain unset = new DALVEVIK_APDGain { RecommendationGain = 0 };
            // A recommendation gain of 0 is likewise loaded as 1.
            Assert.Equal(1, TestData.RoundTrip(unset).RecommendationGain);
        }
    }
}
