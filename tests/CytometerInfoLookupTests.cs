/*
 * Job 5: looking up channels and signals of a configuration by channel name, dye name, AD and
 * channel ID, and what a miss gives.
 */
using BeldeVel;
using DALVEVIK_Signal_RDC;
using Xunit;

namespace BeldeVel.Tests
{
    public class CytometerInfoLookupTests
    {
        [Fact]
        public void FindsChannelAndSignalsByNameDyeAndAd()
        {
            CytometerInfo info = TestData.NewInfo();
            CytometerChannel fl1 = info.ListChannels[2];
            // Label is set before UpdateListSignal. AnalyzeSignalName later returns it as the
            // label of FL1.
            fl1.Label = "CD4";
            info.UpdateListSignal(false);

            // Channel lookup ignores case and matches either the channel name ("fl1") or one of
            // its dye names ("fitc").
            Assert.Same(fl1, info.FindChannel("fl1"));
            Assert.Same(fl1, info.FindChannel("fitc"));
            Assert.Equal(2, info.FindChannelIndex("FITC"));
            // The AD ID of a channel also leads back to that same channel object.
            Assert.Same(fl1, info.FindChannelByADID(fl1.AD_ID));

            // FindSignal takes a channel or dye name in any case plus the signal type, and returns
            // the signal of that channel.
            SignalInfo area = info.FindSignal("Fitc", EnumChannelSignalType.ChannelArea);
            Assert.Equal(EnumChannelDefine.FL1, area.ChannelID);
            Assert.Equal(EnumChannelSignalType.ChannelArea, area.ChannelSignalType);
            // 5 is the position of FL1's area signal in the ListSignal that UpdateListSignal
            // built.
            Assert.Equal(5, info.FindSignalIndex("FL1", EnumChannelSignalType.ChannelArea));
            Assert.Equal(area, info.FindSignalByADID(fl1.AD_ID, EnumChannelSignalType.ChannelArea));
            // A signal leads back to its channel, and through that channel to the channel's AD and
            // DA IDs.
            Assert.Same(fl1, info.FindChannel(area));
            Assert.Equal(fl1.AD_ID, info.FindADID(area));
            Assert.Equal(fl1.DA_ID, info.FindDAID(area));

            string name = "", label = "";
            // Both ref arguments are overwritten: name gets the channel name and label gets the
            // Label set above.
            info.AnalyzeSignalName(EnumChannelDefine.FL1, ref name, ref label);
            Assert.Equal("FL1", name);
            Assert.Equal("CD4", label);
        }

        [Fact]
        public void FirstChannelWhoseNameOrDyeMatchesWins()
        {
            // first is named FL1 and carries the dye PE, and second is named "pe". One search text
            // therefore matches a dye of one channel and the name of another.
            CytometerChannel first = TestData.NewChannel(EnumChannelDefine.FL1, "FL1", "PE");
            CytometerChannel second = TestData.NewChannel(EnumChannelDefine.FL2, "pe");
            CytometerChannel noDyes = TestData.NewChannel(EnumChannelDefine.FL3, "FL3");
            // A channel whose dye list is null is searched by its name alone.
            noDyes.FluorescenceNames = null;
            CytometerInfo info = TestData.NewInfo(first, second, noDyes);

            // "PE" matches both first and second. The search runs in list order and stops at the
            // first hit, so first and index 0 win.
            Assert.Same(first, info.FindChannel("PE"));
            Assert.Equal(0, info.FindChannelIndex("PE"));
            // The null dye list of the third channel does not stop the search, and its name still
            // matches "fl3" regardless of case.
            Assert.Same(noDyes, info.FindChannel("fl3"));
            Assert.Equal(2, info.FindChannelIndex("fl3"));
        }

        [Fact]
        public void MissesAndWidthOrTimeSignalsGiveNothing()
        {
            CytometerInfo info = TestData.NewInfo();
            info.UpdateListSignal(false);
            // The last two entries of ListSignal are used as the width and time signals. Neither
            // belongs to a channel.
            SignalInfo width = info.ListSignal[info.ListSignal.Count - 2];
            SignalInfo time = info.ListSignal[info.ListSignal.Count - 1];

            // A miss gives null when the lookup returns a channel and -1 when it returns an index
            // or an ID.
            Assert.Null(info.FindChannel("APC"));
            Assert.Equal(-1, info.FindChannelIndex("APC"));
            Assert.Null(info.FindChannelByADID(99));
            Assert.Null(info.FindChannel(width));
            Assert.Equal(-1, info.FindADID(width));
            Assert.Equal(-1, info.FindDAID(time));
            // FindSignal returns a default SignalInfo instead of null. It does so both for an
            // unknown name and for a signal type that the channel lacks, here width for FSC.
            Assert.Equal(new SignalInfo(), info.FindSignal("APC", EnumChannelSignalType.ChannelHeight));
            Assert.Equal(new SignalInfo(), info.FindSignal("FSC", EnumChannelSignalType.ChannelWidth));
            // FindSignalIndex gives -1 for a signal type the channel lacks, here time for FSC.
            Assert.Equal(-1, info.FindSignalIndex("FSC", EnumChannelSignalType.ChannelTime));
            Assert.Equal(new SignalInfo(), info.FindSignalByADID(99, EnumChannelSignalType.ChannelHeight));

            // Both ref arguments start with values that must survive. For a channel ID absent from
            // the configuration, AnalyzeSignalName leaves both untouched.
            string name = "kept", label = "kept too";
            info.AnalyzeSignalName(EnumChannelDefine.FL12, ref name, ref label);
            Assert.Equal("kept", name);
            Assert.Equal("kept too", label);
        }
    }
}
