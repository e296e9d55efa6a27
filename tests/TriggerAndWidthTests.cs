/*
 * Job 7: UpdateTriggerLogicAndWidth turns dye names into channel names and replaces a trigger or
 * width channel that cannot be used.
 */
using BeldeVel;
using DALVEVIK_Signal_RDC;
using Xunit;

namespace BeldeVel.Tests
{
    /// <summary>
    /// Each case builds a configuration, sets a trigger and a width channel, then checks what
    /// UpdateTriggerLogicAndWidth leaves behind.
    /// </summary>
    public class TriggerAndWidthTests
    {
        /// <summary>SSC first, so a fallback to "FSC" is not a fallback to the first channel.</summary>
        private static CytometerInfo Info(CytometerTriggerLogic trigger, string width)
        {
            // The channel order is SSC, FSC, FL1 (FITC), FL2 (PE) and FL3 (APC). Index 0 being SSC
            // is what the width fallback test relies on.
            CytometerInfo info = TestData.NewInfo(
                TestData.NewChannel(EnumChannelDefine.SSC, "SSC"),
                TestData.NewChannel(EnumChannelDefine.FSC, "FSC"),
                TestData.NewChannel(EnumChannelDefine.FL1, "FL1", "FITC"),
                TestData.NewChannel(EnumChannelDefine.FL2, "FL2", "PE"),
                TestData.NewChannel(EnumChannelDefine.FL3, "FL3", "APC"));
            // FL3 is switched off, so both "FL3" and its dye "APC" name an unusable channel.
            info.ListChannels[4].UseFluorescence = false;
            info.CytometerTriggerLogic = trigger;
            info.WidthChannelName = width;
            // The trigger and width must be assigned before this call, because it rewrites both in
            // place.
            info.UpdateTriggerLogicAndWidth();
            return info;
        }

        [Fact]
        public void DyeNamesBecomeTheirChannelNames()
        {
            // Dyes are matched without regard to case: "fitc" becomes FL1 and both "PE" and "pe"
            // become FL2.
            CytometerInfo info = Info(TestData.Trigger("fitc", EnumTriggerLogicDefine.And, "PE"), "pe");

            // The logic and the manual threshold types are expected to stay as given; only the
            // names change.
            Assert.Equal(TestData.Trigger("FL1", EnumTriggerLogicDefine.And, "FL2"), info.CytometerTriggerLogic);
            Assert.Equal("FL2", info.WidthChannelName);
        }

        [Fact]
        public void UnusablePrimaryOrSecondFallsBackToFscAlone()
        {
            // This is the expected replacement: FSC alone with automatic thresholds, an empty
            // second channel and no logic.
            CytometerTriggerLogic fallback = new CytometerTriggerLogic
            {
                PrimaryChannelName = "FSC",
                PrimaryChannelType = EnumThresholdTypeDefine.AutoThreshold,
                SecondChannelName = "",
                SecondChannelTpye = EnumThresholdTypeDefine.AutoThreshold,
                TriggerLogic = EnumTriggerLogicDefine.None,
            };

            // The first case has an unusable primary (APC), the second an unknown one (Cy7), and
            // the third an unusable second channel. Each resets the whole trigger, not just the
            // bad side.
            Assert.Equal(fallback, Info(TestData.Trigger("APC", EnumTriggerLogicDefine.And, "FL1"), "FL1").CytometerTriggerLogic);
            Assert.Equal(fallback, Info(TestData.Trigger("Cy7", EnumTriggerLogicDefine.None, ""), "FL1").CytometerTriggerLogic);
            Assert.Equal(fallback, Info(TestData.Trigger("FL1", EnumTriggerLogicDefine.Or, "APC"), "FL1").CytometerTriggerLogic);
        }

        [Fact]
        public void SameOrMissingSecondChannelLeavesThePrimaryAlone()
        {
            // The expected result keeps the primary with its manual threshold, while the second
            // channel becomes empty with an automatic threshold and the logic becomes None.
            CytometerTriggerLogic alone = TestData.Trigger("FL1", EnumTriggerLogicDefine.None, "");
            alone.SecondChannelTpye = EnumThresholdTypeDefine.AutoThreshold;

            // The second name "fitc" resolves to FL1, the same channel as the primary, so it is
            // dropped just like the empty second channel in the next case.
            Assert.Equal(alone, Info(TestData.Trigger("FL1", EnumTriggerLogicDefine.Or, "fitc"), "FL1").CytometerTriggerLogic);
            Assert.Equal(alone, Info(TestData.Trigger("FL1", EnumTriggerLogicDefine.And, ""), "FL1").CytometerTriggerLogic);
        }

        [Fact]
        public void UnusableOrMissingWidthFallsBackToTheFirstChannel()
        {
            CytometerTriggerLogic trigger = TestData.Trigger("FSC", EnumTriggerLogicDefine.None, "");

            // The width falls back to the first channel, SSC, for an unusable channel (APC), an
            // unknown name (Cy7) and null. It does not fall back to FSC.
            Assert.Equal("SSC", Info(trigger, "APC").WidthChannelName);
            Assert.Equal("SSC", Info(trigger, "Cy7").WidthChannelName);
            Assert.Equal("SSC", Info(trigger, null).WidthChannelName);
        }
    }
}
