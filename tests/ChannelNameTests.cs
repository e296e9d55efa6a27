/*
 * Job 12: sorting channel names into forward scatter, side scatter and fluorescence, through
 * DALVEVIK_CytometerConstStringDefine and the DALVEVIK_WDMChannel statics that hand on to it.
 */
using BeldeVel;
using BeldeVel.HardWare;
using Xunit;

namespace BeldeVel.Tests
{
    public class ChannelNameTests
    {
        [Fact]
        public void ScatterNamesAreTold()
        {
            // FSC and plain SSC names match ignoring case, while a prefixed name such as "X1 SSC"
            // is not a plain SSC name.
            Assert.True(DALVEVIK_CytometerConstStringDefine.IsFSCChannelName("fsc"));
            Assert.True(DALVEVIK_CytometerConstStringDefine.IsPureSSCChannelName("Ssc"));
            Assert.False(DALVEVIK_CytometerConstStringDefine.IsPureSSCChannelName("X1 SSC"));
            Assert.True(DALVEVIK_WDMChannel.IsSSCChannelName("ssc"));
            Assert.True(DALVEVIK_WDMChannel.IsSSCChannelName(DALVEVIK_WDMChannel.ConstrucSSCName("X1")));
            // ConstrucSSCName joins the prefix, a space and "SSC"; the prefixed check wants
            // exactly that upper-case ending, so "X1 ssc" and "X1 SSC2" fail.
            Assert.Equal("X1 SSC", DALVEVIK_CytometerConstStringDefine.ConstrucSSCName("X1"));
            Assert.False(DALVEVIK_CytometerConstStringDefine.IsSSCChannelName("X1 ssc"));
            Assert.False(DALVEVIK_CytometerConstStringDefine.IsSSCChannelName("X1 SSC2"));
            // The temp form accepts leading spaces before the name.
            Assert.True(DALVEVIK_CytometerConstStringDefine.IsSSCTempChannelName("  ssc"));
        }

        [Fact]
        public void EverythingElseIsFluorescence()
        {
            Assert.False(DALVEVIK_WDMChannel.IsFluorescenceChannelName("FSC"));
            Assert.False(DALVEVIK_WDMChannel.IsFluorescenceChannelName("SSC"));
            // Names that are neither forward nor side scatter count as fluorescence; "Violet ssc"
            // does, because its lower-case ending is not taken as a side-scatter name.
            Assert.False(DALVEVIK_WDMChannel.IsFluorescenceChannelName("Violet SSC"));
            Assert.False(DALVEVIK_CytometerConstStringDefine.IsFluorescenceChannelName("  SSC"));
            Assert.True(DALVEVIK_CytometerConstStringDefine.IsFluorescenceChannelName("FL1"));
            Assert.True(DALVEVIK_CytometerConstStringDefine.IsFluorescenceChannelName("Violet ssc"));
        }
    }
}
