/*
 * Job 21: comparing hardware records. For each record, a change in a compared field makes IsEqual
 * false, and a change in a field that is not compared leaves it true.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using BeldeVel;
using BeldeVel.HardWare;
using Xunit;

namespace BeldeVel.Tests
{
    /// <summary>
    /// Each test hands ComparesOnly a factory, the record's IsEqual and its field changes. Every
    /// record's comparison rule is thus written as the fields that count and the fields that do
    /// not.
    /// </summary>
    public class HardwareRecordTests
    {
        /// <summary>Two records from make() are equal; each change in compared breaks that, each in ignored does not.</summary>
        private static void ComparesOnly<T>(Func<T> make, Func<T, T, bool> isEqual, Action<T>[] compared, params Action<T>[] ignored)
        {
            // Two fresh records must compare equal first. Without this, a later false result could
            // come from the factory rather than from the changed field.
            Assert.True(isEqual(make(), make()));
            foreach (Action<T> change in compared)
            {
                // Each change is made on a fresh record, so changes never pile up and a failure
                // points at one field. A compared change must move the field away from the
                // factory's value, or the assertion below fails.
                T changed = make();
                change(changed);
                Assert.False(isEqual(make(), changed));
            }
            foreach (Action<T> change in ignored)
            {
                T changed = make();
                change(changed);
                Assert.True(isEqual(make(), changed));
            }
        }

        [Fact]
        public void WdmAndItsChannelsCompareTheirStoredSettings()
        {
            // For a WDM, Name is compared with case, since "Blue" and "blue" differ.
            // AvailableChannelCount, Priority and Laser are left out of the comparison.
            ComparesOnly(() => new DALVEVIK_WDM { ID = EnumWDM_ID.WDM_2, Name = "Blue", Use = true, WDMType = EnumWDM_Type.Dual_Port },
                (a, b) => a.IsEqual(b),
                new Action<DALVEVIK_WDM>[] { w => w.ChannelCount = 2, w => w.ID = EnumWDM_ID.WDM_3, w => w.Name = "blue",
                    w => w.Use = false, w => w.ReferenceFSC = true, w => w.WDMType = EnumWDM_Type.Single_Port },
                w => w.AvailableChannelCount = 1, w => w.Priority = 4, w => w.Laser = EnumLaser_ID.Laser_5);

            // For a WDM channel, every listed setting counts and none is ignored, and the name is
            // again compared with case.
            ComparesOnly(() => new DALVEVIK_WDMChannel { Name = "FL1" }, (a, b) => a.IsEqual(b),
                new Action<DALVEVIK_WDMChannel>[] { c => c.ADID = 1, c => c.ID = 1, c => c.WDM_ID = EnumWDM_ID.WDM_2, c => c.DAID = 1,
                    c => c.HScaling = 1, c => c.AScaling = 1, c => c.Delay = 1, c => c.Delta = 1, c => c.Use = true,
                    c => c.Name = "fl1", c => c.HAutoFluo = 1, c => c.AAutoFluo = 1, c => c.HAvalanche = 1 });

            // A collect board compares its ID, its name (with case) and its Use flag.
            ComparesOnly(() => new DALVEVIK_CollectBoard { Name = "A" }, (a, b) => a.IsEqual(b),
                new Action<DALVEVIK_CollectBoard>[] { c => c.ID = 1, c => c.Name = "a", c => c.Use = true });

            // Event time info is equal only when both of its timing values match.
            ComparesOnly(() => new DALVEVIK_EventTimeInfo(), (a, b) => a.IsEqual(b),
                new Action<DALVEVIK_EventTimeInfo>[] { e => e.TimePerUnit_us = 21f, e => e.EventClockCycle_us = 0.2f });
        }

        [Fact]
        public void SamplerAndWellSettingsCompareEveryPosition()
        {
            // A sampler setting compares the plate type and both Z positions.
            ComparesOnly(() => new DALVEVIK_TubePlateSamplerSetting(), (a, b) => a.IsEqual(b),
                new Action<DALVEVIK_TubePlateSamplerSetting>[] { s => s.TubePlateType = TubePlateType.TubeRack_24,
                    s => s.MixingPosition_Z = 1, s => s.SamplingPosition_Z = 1 });

            // A well setting compares X, Y and its sampling height.
            ComparesOnly(() => new DALVEVIK_WellSetting(), (a, b) => a.IsEqual(b),
                new Action<DALVEVIK_WellSetting>[] { w => w.X = 1, w => w.Y = 1, w => w.SamplingPosition_Z = 1 });

            // Setting Location fills X and Y, which the assertion after Copy reads back.
            DALVEVIK_WellSetting well = new DALVEVIK_WellSetting { Location = new Point(3, 4), SamplingPosition_Z = 5 };
            DALVEVIK_WellSetting copy = new DALVEVIK_WellSetting();
            // Copy reports true when it takes over the values.
            Assert.True(copy.Copy(well));
            Assert.Equal(new[] { 3, 4, 5 }, new[] { copy.X, copy.Y, copy.SamplingPosition_Z });
            // Location returns a System.Drawing.Point, which is a struct. Changing the returned
            // copy leaves the well's own position at (3, 4).
            Point location = copy.Location;
            location.X = 9;
            Assert.Equal(new Point(3, 4), copy.Location);
        }

        [Fact]
        public void LaserAndGainTableCompareTheirCalibration()
        {
            // Changing one element of HighFrequency_mA breaks equality, so the arrays are compared
            // by their elements. On, PD, LaserType, PDGain, DigitalValues, the working high and
            // low values, the maximum currents and PowerModifier are ignored.
            ComparesOnly(() => new DALVEVIK_Laser { Name = "488" }, (a, b) => a.IsEqual(b),
                new Action<DALVEVIK_Laser>[] { l => l.ID = EnumLaser_ID.Laser_2, l => l.Name = "405", l => l.Use = true,
                    l => l.BoardNo = 2, l => l.SerialNo = 1, l => l.FrequencyMax_mA = 1, l => l.HighFrequency_mA[3] = 1,
                    l => l.LowFrequency_mA = new float[3], l => l.StandardPower = 1, l => l.ErrorPower = 1,
                    l => l.LowPercentOfStadnardPower = 1, l => l.HighPercentOfStadnardPower = 1, l => l.PowerScale = 2,
                    l => l.PowerIntercept = 1 },
                l => l.On = false, l => l.PD = EnumPD_ID.PD_2, l => l.LaserType = EnumLaserType.Type_355, l => l.PDGain = 2,
                l => l.DigitalValues = new int[3], l => l.HighValue = 1, l => l.LowValue = 1, l => l.MaxHighCurrent = 1,
                l => l.MaxLowCurrent = 1, l => l.PowerModifier = 2);

            // The gain table is built with two gains and two detect values, so that changing one
            // element and adding an element can each be tried.
            ComparesOnly(() =>
                {
                    DALVEVIK_APDGain gain = new DALVEVIK_APDGain { Name = "APD" };
                    // ListGain and ListDetect are compared element by element, and their lengths
                    // count too. ListGainScaling is ignored.
                    gain.ListGain.AddRange(new[] { 100, 200 });
                    gain.ListDetect.AddRange(new[] { 300, 500 });
                    return gain;
                },
                (a, b) => a.IsEqual(b),
                new Action<DALVEVIK_APDGain>[] { g => g.ID = 1, g => g.Name = "apd", g => g.HopVoltage = 1, g => g.RecommendationGain = 2,
                    g => g.ListDetect[1] = 1, g => g.ListDetect.Add(1), g => g.ListGain[0] = 1, g => g.ListGain.Add(1),
                    g => g.GainScaling = 2 },
                g => g.ListGainScaling.Add(1));
        }

        [Fact]
        public void FilterFluorescenceAndCompensationCompareInOrder()
        {
            // A filter compares its type, its wavelength and its pass width.
            ComparesOnly(() => new DALVEVIK_Filter { WaveLength = 530, PassValue = 30 }, (a, b) => a.IsEqual(b),
                new Action<DALVEVIK_Filter>[] { f => f.FilterType = EnumFilterType.BandPass, f => f.WaveLength = 531, f => f.PassValue = 31 });
            // The filter's Name is built from WaveLength and PassValue as "530/30".
            Assert.Equal("530/30", new DALVEVIK_Filter { WaveLength = 530, PassValue = 30 }.Name);

            Func<DALVEVIK_CompensateItem> item = () => new DALVEVIK_CompensateItem { Fluorescence = "FITC" };
            // A compensation item compares every listed field, with the fluorescence name compared
            // with case.
            ComparesOnly(item, (a, b) => a.IsEqual(b),
                new Action<DALVEVIK_CompensateItem>[] { i => i.Compensate = 0.1f, i => i.Gain = 1, i => i.Filter = "530/30",
                    i => i.WDM_ID = EnumWDM_ID.WDM_1, i => i.Fluorescence = "fitc" });

            Func<DALVEVIK_FluorescenceCompensate> compensate = () =>
            {
                DALVEVIK_FluorescenceCompensate c = new DALVEVIK_FluorescenceCompensate();
                c.ListCompensateItem.Add(item());
                c.ListCompensateItem.Add(new DALVEVIK_CompensateItem { Fluorescence = "PE" });
                return c;
            };
            // Reversing the two items breaks equality, so the item list is compared in order.
            // Removing one item shows that the count matters too.
            ComparesOnly(compensate, (a, b) => a.IsEqual(b),
                new Action<DALVEVIK_FluorescenceCompensate>[] { c => c.AutoFluorescence = 1, c => c.Gain = 1,
                    c => c.ListCompensateItem.Reverse(), c => c.ListCompensateItem.RemoveAt(1) });

            // A change inside the nested FluorescenceCompensate breaks equality, so a fluorescence
            // compares its compensation as well as its name and wavelength.
            ComparesOnly(() => new DALVEVIK_Fluorescence { Name = "FITC", FluorescenceCompensate = compensate() }, (a, b) => a.IsEqual(b),
                new Action<DALVEVIK_Fluorescence>[] { f => f.Name = "fitc", f => f.WaveLength = 520, f => f.FluorescenceCompensate.Gain = 1 });
        }

        [Fact]
        public void TubeConfigAndChannelRelationCompareTheirListsInOrder()
        {
            // Both lists of a tube config are compared in order and by length. Channel names are
            // compared with case.
            ComparesOnly(() => new DALVEVIK_TubeConfig { Name = "T", ListChannelID = new List<int> { 1, 2 }, ListChannelName = new List<string> { "FSC" } },
                (a, b) => a.IsEqual(b),
                new Action<DALVEVIK_TubeConfig>[] { t => t.ID = 1, t => t.Name = "t", t => t.ListChannelID.Reverse(),
                    t => t.ListChannelID.Add(3), t => t.ListChannelName[0] = "fsc", t => t.ListChannelName.Add("SSC") });

            // A channel relation compares its dye list in order. The WDMChannel object it holds is
            // not compared.
            ComparesOnly(() => new DALVEVIK_WDMChannelReleation { ChannelName = "FL1", ListFluorescenceName = new List<string> { "FITC", "GFP" } },
                (a, b) => a.IsEqual(b),
                new Action<DALVEVIK_WDMChannelReleation>[] { r => r.ChannelID = 1, r => r.HID = 1, r => r.ChannelName = "fl1",
                    r => r.Filter = "530/30", r => r.WDM_ID = EnumWDM_ID.WDM_1, r => r.ListFluorescenceName.Reverse(),
                    r => r.ListFluorescenceName.Add("YFP") },
                r => r.WDMChannel = new DALVEVIK_WDMChannel());
        }

        [Fact]
        public void ChannelRelationIsValidUsedAndShownByItsNames()
        {
            // Five relations cover every mix of channel name, filter and dyes.
            DALVEVIK_WDMChannelReleation empty = new DALVEVIK_WDMChannelReleation();
            DALVEVIK_WDMChannelReleation named = new DALVEVIK_WDMChannelReleation { ChannelName = "FL1" };
            DALVEVIK_WDMChannelReleation dyed = new DALVEVIK_WDMChannelReleation { Filter = "530/30", ListFluorescenceName = new List<string> { "FITC", "GFP" } };
            DALVEVIK_WDMChannelReleation noFilter = new DALVEVIK_WDMChannelReleation { ListFluorescenceName = new List<string> { "FITC" } };
            DALVEVIK_WDMChannelReleation filterOnly = new DALVEVIK_WDMChannelReleation { Filter = "530/30" };

            // IsValid holds when the filter and the dye list are both set or both absent. Dyes
            // without a filter, or a filter without dyes, are invalid.
            Assert.Equal(new[] { true, true, true, false, false }, new[] { empty.IsValid(), named.IsValid(), dyed.IsValid(), noFilter.IsValid(), filterOnly.IsValid() });
            // A relation counts as used when it has a channel name, or dyes together with a
            // filter. The empty relation and both invalid relations are unused.
            Assert.Equal(new[] { false, true, true, false, false }, new[] { empty.IsUsed(), named.IsUsed(), dyed.IsUsed(), noFilter.IsUsed(), filterOnly.IsUsed() });
            // ToString shows the channel name if there is one, otherwise the first dye, otherwise
            // "".
            Assert.Equal(new[] { "", "FL1", "FITC" }, new[] { empty.ToString(), named.ToString(), dyed.ToString() });
            // FluorescenceName is the first dye of the list, and "" when there are none.
            Assert.Equal("FITC", dyed.FluorescenceName);
            Assert.Equal("", named.FluorescenceName);
        }
    }
}
