/*
 * Job 4: copying a configuration, by the copy constructor (own channel objects) and by Copy
 * (shared channel objects), with the width name and time scale repaired on the way.
 */
using BeldeVel;
using Xunit;

namespace BeldeVel.Tests
{
    public class CytometerInfoCopyTests
    {
        /// <summary>
        /// Builds the configuration both copy tests start from: a serial number, a digital gain, a
        /// time scale of 0.2, a width channel named by the lowercase dye "pe" and an FSC-or-FL1
        /// trigger. UpdateListSignal(false) runs last and fills ListSignal, which the tests then
        /// compare between source and copy.
        /// </summary>
        private static CytometerInfo Source()
        {
            CytometerInfo source = TestData.NewInfo();
            source.SerialNO = "SN-7";
            source.DigitalGain = 12;
            source.TimeScale = 0.2f;
            source.WidthChannelName = "pe";
            source.CytometerTriggerLogic = TestData.Trigger("FSC", EnumTriggerLogicDefine.Or, "FL1");
            source.UpdateListSignal(false);
            return source;
        }

        [Fact]
        public void CopyConstructorGivesOwnChannelsAndNamesTheWidthChannel()
        {
            CytometerInfo source = Source();

            // The copy constructor builds a new configuration from the source.
            CytometerInfo copy = new CytometerInfo(source);

            Assert.Equal(4, copy.ListChannels.Count);
            // Index 2 is FL1. NotSame shows the constructor gave the copy a channel object of its
            // own instead of sharing the source's.
            Assert.NotSame(source.ListChannels[2], copy.ListChannels[2]);
            Assert.Equal("FL1", copy.ListChannels[2].Channel.ChannelName);
            Assert.Equal(source.ListSignal, copy.ListSignal);
            // The signal list has equal entries but is a different list object.
            Assert.NotSame(source.ListSignal, copy.ListSignal);
            // The width was given as the dye name "pe" in lower case, yet the copy stores the
            // channel name FL2. The name is therefore resolved through the channels while copying.
            Assert.Equal("FL2", copy.WidthChannelName);
            Assert.Equal(0.2f, copy.TimeScale);
            Assert.Equal("SN-7", copy.SerialNO);
            Assert.Equal(12, copy.DigitalGain);
            Assert.Equal(source.CytometerTriggerLogic, copy.CytometerTriggerLogic);
        }

        [Fact]
        public void CopySharesTheChannelObjectsIntoItsOwnLists()
        {
            CytometerInfo source = Source();
            // Copy fills an existing configuration, so the target starts out empty.
            CytometerInfo target = new CytometerInfo();
            // The target's channel list is kept here to prove that Copy fills this same list
            // object and does not put a new one in its place.
            var channels = target.ListChannels;

            target.Copy(source);

            Assert.Same(channels, target.ListChannels);
            // Unlike the constructor, Copy puts the source's own channel object into the target's
            // list.
            Assert.Same(source.ListChannels[2], target.ListChannels[2]);
            Assert.Equal(source.ListSignal, target.ListSignal);
            // Copy resolves the dye name to the channel name FL2 just as the constructor does.
            Assert.Equal("FL2", target.WidthChannelName);
            Assert.Equal(0.2f, target.TimeScale);
            Assert.Equal("SN-7", target.SerialNO);
        }

        [Fact]
        public void UnknownWidthIsKeptAndANonPositiveTimeScaleBecomesTheDefault()
        {
            CytometerInfo source = Source();
            // No channel carries the name or dye APC, and 0 is not accepted as a time scale.
            source.WidthChannelName = "APC";
            source.TimeScale = 0f;

            CytometerInfo copy = new CytometerInfo(source);
            // A width name that matches nothing is kept as it was given.
            Assert.Equal("APC", copy.WidthChannelName);
            // A time scale of 0 comes out as the default 0.16.
            Assert.Equal(0.16f, copy.TimeScale);

            source.TimeScale = -1f;
            // The target's 0.5 is overwritten, because Copy also replaces a negative scale (-1)
            // with the default 0.16 rather than keeping what the target had.
            copy.TimeScale = 0.5f;
            copy.Copy(source);
            Assert.Equal("APC", copy.WidthChannelName);
            Assert.Equal(0.16f, copy.TimeScale);
        }
    }
}
