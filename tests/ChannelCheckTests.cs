/*
 * Job 9: checking a tube's channels against the instrument's: every channel present, dyes on the
 * same channel, no instrument channel claimed twice, and the stricter sameness checks.
 */
using System.Collections.Generic;
using BeldeVel;
using DALVEVIK_Signal_RDC;
using Xunit;

namespace BeldeVel.Tests
{
    public class ChannelCheckTests
    {
        [Fact]
        public void TubeOfTheInstrumentsOwnChannelsPassesEveryCheck()
        {
            // As the assertions rely on, the default instrument has FSC, SSC, FL1 carrying FITC
            // and FL2 carrying PE, at indices 0 to 3.
            CytometerInfo instrument = TestData.NewInfo();
            CytometerInfo tube = new CytometerInfo(instrument);
            // The tube's FITC channel is matched to FL1 through the dye, so a tube that uses only
            // some instrument channels still passes.
            CytometerInfo part = TestData.NewInfo(TestData.NewChannel(EnumChannelDefine.FSC, "FSC"), TestData.NewChannel(EnumChannelDefine.FL1, "FITC"));

            Assert.True(instrument.IsContainAllChannelsOfCytometer(tube));
            Assert.True(instrument.IsContainAllChannelsOfCytometer(part));
            Assert.True(instrument.IsSameAllChannelsOfCytometer(tube));
            Assert.True(instrument.IsSameDetectorConfiguration(tube));
            // Names are compared ignoring case and order, but the count must match, as the last
            // test shows.
            Assert.True(instrument.CheckSameChannelNames(new List<string> { "ssc", "FSC", "fl2", "FL1" }));
        }

        [Fact]
        public void ContainFailsOnAMissingChannelADyeElsewhereOrTwoClaims()
        {
            CytometerInfo instrument = TestData.NewInfo();
            CytometerChannel unused = TestData.NewChannel(EnumChannelDefine.FL3, "FL3");
            // A channel not in use is left out of the check, so FL3 passes only while switched
            // off.
            unused.UseFluorescence = false;

            Assert.True(instrument.IsContainAllChannelsOfCytometer(TestData.NewInfo(unused)));
            Assert.False(instrument.IsContainAllChannelsOfCytometer(TestData.NewInfo(TestData.NewChannel(EnumChannelDefine.FL3, "FL3"))));
            // "X1 SSC" is not a plain side-scatter name, so it has no match on this instrument.
            Assert.False(instrument.IsContainAllChannelsOfCytometer(TestData.NewInfo(TestData.NewChannel(EnumChannelDefine.SSC, "X1 SSC"))));
            // Dyes that lie on two different instrument channels (FITC on FL1, PE on FL2) fail the
            // check.
            Assert.False(instrument.IsContainAllChannelsOfCytometer(TestData.NewInfo(TestData.NewChannel(EnumChannelDefine.FL1, "FL1", "FITC", "PE"))));
            // FL1 is claimed twice, once by name and once through the dye fitc, which fails.
            Assert.False(instrument.IsContainAllChannelsOfCytometer(TestData.NewInfo(TestData.NewChannel(EnumChannelDefine.FL1, "FL1"), TestData.NewChannel(EnumChannelDefine.FL4, "fitc"))));
        }

        [Fact]
        public void ContainWithListsReportsEveryProblem()
        {
            CytometerInfo instrument = TestData.NewInfo();
            CytometerChannel missingScatter = TestData.NewChannel(EnumChannelDefine.SSC, "X1 SSC");
            CytometerChannel missing = TestData.NewChannel(EnumChannelDefine.FL3, "FL3");
            CytometerChannel split = TestData.NewChannel(EnumChannelDefine.FL1, "FL1", "FITC", "PE");
            CytometerChannel fl2 = TestData.NewChannel(EnumChannelDefine.FL2, "FL2");
            CytometerChannel pe = TestData.NewChannel(EnumChannelDefine.FL4, "PE");
            CytometerInfo tube = TestData.NewInfo(missingScatter, missing, split, fl2, pe);

            List<CytometerChannel> notFixed;
            Dictionary<CytometerChannel, List<CytometerChannel>> sysToTube, tubeToSys;
            // This overload keeps going after a failure and collects every problem in the three
            // outputs.
            Assert.False(instrument.IsContainAllChannelsOfCytometer(tube, out notFixed, out sysToTube, out tubeToSys));

            // Tube channels with no instrument match, in tube order.
            Assert.Equal(new[] { missingScatter, missing }, notFixed);
            Assert.Equal(new[] { split }, tubeToSys.Keys);
            // Maps a tube channel whose dyes lead to more than one instrument channel to all of
            // them.
            Assert.Equal(new[] { instrument.ListChannels[2], instrument.ListChannels[3] }, tubeToSys[split]);
            Assert.Equal(new[] { instrument.ListChannels[3] }, sysToTube.Keys);
            // Maps an instrument channel to every tube channel that claims it: fl2 by name and pe
            // through its dye.
            Assert.Equal(new[] { fl2, pe }, sysToTube[instrument.ListChannels[3]]);

            // On success all three outputs are empty collections, not null; the dye match ignores
            // case.
            Assert.True(instrument.IsContainAllChannelsOfCytometer(TestData.NewInfo(TestData.NewChannel(EnumChannelDefine.FL1, "FL1", "fitc")),
                out notFixed, out sysToTube, out tubeToSys));
            Assert.Empty(notFixed);
            Assert.Empty(sysToTube);
            Assert.Empty(tubeToSys);
        }

        [Fact]
        public void SameChecksCompareCountsNamesUseAndDyeSets()
        {
            CytometerInfo instrument = TestData.NewInfo();
            instrument.ListChannels[2].FluorescenceNames.Add("GFP");
            CytometerInfo tube = new CytometerInfo(instrument);
            // Dye sets match ignoring case and order, and two null lists also count as the same.
            tube.ListChannels[2].FluorescenceNames = new List<string> { "gfp", "Fitc" };
            Assert.True(instrument.IsSameAllChannelsOfCytometer(tube));
            Assert.True(instrument.IsSameDetectorConfiguration(tube));
            instrument.ListChannels[0].FluorescenceNames = null;
            tube.ListChannels[0].FluorescenceNames = null;
            Assert.True(instrument.IsSameAllChannelsOfCytometer(tube));

            // Switching a channel off breaks IsSameAllChannelsOfCytometer but not
            // IsSameDetectorConfiguration, which ignores use.
            tube.ListChannels[3].UseFluorescence = false;
            Assert.False(instrument.IsSameAllChannelsOfCytometer(tube));
            Assert.True(instrument.IsSameDetectorConfiguration(tube));

            // A different dye breaks the detector check, and IsSameAll still fails after use is
            // restored.
            tube.ListChannels[2].FluorescenceNames[0] = "YFP";
            Assert.False(instrument.IsSameDetectorConfiguration(tube));
            tube.ListChannels[3].UseFluorescence = true;
            Assert.False(instrument.IsSameAllChannelsOfCytometer(tube));

            tube = new CytometerInfo(instrument);
            // Same name with a different ID fails the detector check.
            tube.ListChannels[1].Channel = new Channel { ChannelID = EnumChannelDefine.FL5, ChannelName = "SSC" };
            Assert.False(instrument.IsSameDetectorConfiguration(tube));

            // Unequal channel counts fail both checks; a null configuration fails too.
            tube.ListChannels.RemoveAt(1);
            Assert.False(instrument.IsSameAllChannelsOfCytometer(tube));
            Assert.False(instrument.IsSameDetectorConfiguration(tube));
            Assert.False(instrument.IsSameAllChannelsOfCytometer(null));

            // With the count restored, an unmatched name still fails both checks.
            tube.ListChannels.Add(TestData.NewChannel(EnumChannelDefine.SSC, "X1 SSC"));
            Assert.False(instrument.IsSameAllChannelsOfCytometer(tube));
            Assert.False(instrument.IsSameDetectorConfiguration(tube));
            Assert.False(instrument.CheckSameChannelNames(new List<string> { "FSC", "X1 SSC", "FL1", "FL2" }));
            Assert.False(instrument.CheckSameChannelNames(new List<string> { "FSC", "SSC", "FL1" }));
        }
    }
}
