/*
 * Jobs 16, 17 and 22: a laser's current calibration (selectable currents, digital value to mA and
 * back), its power reading and status, the defaults restored on load, and pairing it with its PD.
 */
using System.Linq;
using BeldeVel;
using BeldeVel.HardWare;
using Xunit;

namespace BeldeVel.Tests
{
    public class LaserTests
    {
        /// <summary>The default 16-step digital table at 0, 10 ... 150 mA high and 0, 5 ... 75 mA low.</summary>
        private static DALVEVIK_Laser Calibrated()
        {
            DALVEVIK_Laser laser = new DALVEVIK_Laser();
            // The tables hold 16 entries each: index i holds i × 10 mA for high and i × 5 mA for
            // low.
            laser.HighFrequency_mA = Enumerable.Range(0, 16).Select(i => i * 10f).ToArray();
            laser.LowFrequency_mA = Enumerable.Range(0, 16).Select(i => i * 5f).ToArray();
            return laser;
        }

        [Fact]
        public void CurrentIsSnappedToTheSelectableListAndStoredAsDigitalValue()
        {
            DALVEVIK_Laser laser = Calibrated();
            laser.MaxHighCurrent = 100f;
            laser.MaxLowCurrent = 50f;

            // The 16-entry table gives selectable currents 5 mA apart. Without a limit they run
            // from 0 to 155, 32 values in all. With MaxHighCurrent at 100 the list stops at 100,
            // which leaves 21 values.
            Assert.Equal(Enumerable.Range(0, 21).Select(i => i * 5f), laser.GetHighFrequency());
            Assert.Equal(new[] { 145f, 150f, 155f }, Calibrated().GetHighFrequency().Skip(29));

            // 27 mA is placed on the 25 mA point and stored as digital value 40, which
            // GetHighValue_mA turns back into 25 in the next test.
            laser.UpdateHighValueByCurrent(27f);
            Assert.Equal(40, laser.HighValue);
            // 1000 mA is held to MaxLowCurrent 50. That is index 10 of the low table, stored as
            // digital value 160 (10 × 16).
            laser.UpdateLowValueByCurrent(1000f);
            Assert.Equal(160, laser.LowValue);
        }

        [Fact]
        public void DigitalValueAndCurrentConvertBothWays()
        {
            DALVEVIK_Laser laser = Calibrated();

            // Digital values run 16 per table index: 16 is index 1 (10 mA). 40 lies halfway
            // between indexes 2 and 3 and gives 25 mA. 250 runs on past index 15 (240, 150 mA) at
            // the last step's slope: 150 + 10 × 10/16 = 156.25.
            Assert.Equal(10f, laser.GetHighValue_mA(16));
            Assert.Equal(25f, laser.GetHighValue_mA(40));
            Assert.Equal(12.5f, laser.GetLowValue_mA(40));
            Assert.Equal(156.25f, laser.GetHighValue_mA(250));
            // A digital value below 0, or 256, gives 0 mA.
            Assert.Equal(0f, laser.GetHighValue_mA(-1));
            Assert.Equal(0f, laser.GetLowValue_mA(256));

            // The reverse runs the same table: 20 mA gives 32 (2 × 16), 12.5 mA low gives 40, and
            // 155 mA gives 248 (15.5 × 16). 26 mA comes back as 40, the value for 25 mA.
            Assert.Equal(32, laser.GetHighValue(20f));
            Assert.Equal(40, laser.GetHighValue(26f));
            Assert.Equal(40, laser.GetLowValue(12.5f));
            Assert.Equal(248, laser.GetHighValue(155f));
            // A negative current gives 0.
            Assert.Equal(0, laser.GetLowValue(-5f));
            // A laser with no table set gives a different value for the same current, so the
            // conversion depends on the table held by the laser.
            Assert.Equal(224, new DALVEVIK_Laser().GetHighValue(10f));
        }

        [Fact]
        public void OtherTableSizesAreNotDoubled()
        {
            DALVEVIK_Laser laser = new DALVEVIK_Laser { HighFrequency_mA = new[] { 10f, 20f, 300f, 40f } };

            // A table that is not 16 entries long gets no midpoints between its values. Only 10
            // and 20 of this table are offered.
            Assert.Equal(new[] { 10f, 20f }, laser.GetHighFrequency());
        }

        [Fact]
        public void LowCurrentStepsUpAndDownTheDigitalTable()
        {
            DALVEVIK_Laser laser = new DALVEVIK_Laser();

            // Stepping moves between digital values: from 50, up gives 64 and down gives 48. From
            // 64, down also gives 48. From 240, up gives 250.
            Assert.Equal(64, laser.GetHigherLowCurrent(50));
            Assert.Equal(250, laser.GetHigherLowCurrent(240));
            Assert.Equal(48, laser.GetLowerLowCurrent(50));
            Assert.Equal(48, laser.GetLowerLowCurrent(64));
            // At 0 a step down stays at 0.
            Assert.Equal(0, laser.GetLowerLowCurrent(0));
            laser.MaxLowCurrent = 100f;
            // With MaxLowCurrent at 100, a step up from 100 stays at 100.
            Assert.Equal(100, laser.GetHigherLowCurrent(100));
        }

        [Fact]
        public void RealPowerIsScaledShiftedModifiedAndRounded()
        {
            DALVEVIK_Laser laser = new DALVEVIK_Laser { PowerScale = 0.5f, PowerIntercept = -2f };
            // The reading is multiplied by PowerScale, then PowerIntercept is added: 100 × 0.5 − 2
            // = 48.
            Assert.Equal(48f, laser.GetRealPower(100));

            laser.PowerModifier = 2f;
            // PowerModifier multiplies the result: 48 × 2 = 96.
            Assert.Equal(96f, laser.GetRealPower(100));

            laser.PowerModifier = 1f;
            laser.PowerScale = 1f / 3f;
            laser.PowerIntercept = 0f;
            // 100/3 gives 33.333…, which is rounded to two decimals as 33.33.
            Assert.Equal(33.33f, laser.GetRealPower(100));

            laser.PowerIntercept = -200f;
            // 100/3 − 200 is negative, and the result is held at 0.
            Assert.Equal(0f, laser.GetRealPower(100));
        }

        [Fact]
        public void PowerStatusIsErrorWarningOrNormalWhileOn()
        {
            DALVEVIK_Laser laser = new DALVEVIK_Laser { Power = 3 };
            // The argument says whether the laser is on. A low power of 3 is Error while on, but
            // the status is Normal while off.
            Assert.Equal(EnumLaserPowerStatus.Error, laser.GetLaserPowerStatus(true));
            Assert.Equal(EnumLaserPowerStatus.Normal, laser.GetLaserPowerStatus(false));
            laser.Power = 39;
            Assert.Equal(EnumLaserPowerStatus.Warning, laser.GetLaserPowerStatus(true));
            laser.Power = 45;
            Assert.Equal(EnumLaserPowerStatus.Normal, laser.GetLaserPowerStatus(true));
        }

        [Fact]
        public void LoadRestoresDefaultsOfMissingValues()
        {
            // Zero or null values that saved data can lack are set here, so the load step must
            // fill in their defaults.
            DALVEVIK_Laser laser = new DALVEVIK_Laser
            {
                PowerScale = 0f,
                PowerModifier = 0f,
                DigitalValues = null,
                StabilizationMilliseconds = 0,
                PDGain = 0,
                MaxHighCurrent = 100f,
                MaxLowCurrent = 100f,
                Power = 40,
            };

            DALVEVIK_Laser loaded = TestData.RoundTrip(laser);

            // After loading, PowerScale and PowerModifier are 1. Both maximum currents are 250
            // even though 100 was saved, because DigitalValues was missing.
            Assert.Equal(new[] { 1f, 1f, 250f, 250f }, new[] { loaded.PowerScale, loaded.PowerModifier, loaded.MaxHighCurrent, loaded.MaxLowCurrent });
            // The missing table is replaced by the shared static DigitalValues_16Ranks instance
            // itself.
            Assert.Same(DALVEVIK_Laser.DigitalValues_16Ranks, loaded.DigitalValues);
            // StabilizationMilliseconds becomes 2000 and PDGain becomes 8. Power is not kept
            // across save and load, so 40 comes back as 0.
            Assert.Equal(new[] { 2000, 8, 0 }, new[] { loaded.StabilizationMilliseconds, loaded.PDGain, loaded.Power });

            laser.DigitalValues = new[] { 0, 128 };
            laser.PDGain = 3;
            loaded = TestData.RoundTrip(laser);
            // Once DigitalValues and PDGain are saved, the table, the maximum current of 100 and
            // PDGain 3 all come back as saved.
            Assert.Equal(new[] { 0, 128 }, loaded.DigitalValues);
            Assert.Equal(100f, loaded.MaxHighCurrent);
            Assert.Equal(3, loaded.PDGain);
        }

        [Fact]
        public void LaserAndPdPairBySlot()
        {
            // A laser and a PD pair when they carry the same number, as Laser_2 and PD_2 do.
            Assert.True(DALVEVIK_LaserPD_Utility.IsSameSequenceNo(EnumLaser_ID.Laser_2, EnumPD_ID.PD_2));
            Assert.False(DALVEVIK_LaserPD_Utility.IsSameSequenceNo(EnumLaser_ID.Laser_2, EnumPD_ID.PD_3));
        }
    }
}
