/*
 * Job 8: taking settings from another configuration. Each method moves only the settings it
 * names, matching channels by channel or dye name.
 */
using BeldeVel;
using DALVEVIK_Signal_RDC;
using Xunit;

namespace BeldeVel.Tests
{
    public class CopySettingsTests
    {
        /// <summary>Gives a channel settings of its own, its gain and label taken from its ID.</summary>
        private static void GiveSettings(CytometerChannel channel)
        {
            // Gain and label come from the enum index, so FL5 gives 506 and "CD6", showing which
            // source channel a copied value came from.
            channel.Gain = 500 + (int)channel.Channel.ChannelID;
            channel.Label = "CD" + (int)channel.Channel.ChannelID;
            channel.RingsongThresHold = 700;
            channel.RTHUse = true;
            channel.DownThresHold = 80;
            channel.DTHUse = true;
            channel.RisingTriggerThreshold = 90;
            channel.DownTriggerThreshold = 60;
            channel.Delay = 2.5f;
            channel.Delta = 3;
            channel.HeightScaling = 1.5f;
            channel.AreaScaling = 2.5f;
            channel.HAutoFluo = 11f;
            channel.AAutoFluo = 12f;
            channel.HAvalanche = 13f;
        }

        /// <summary>FSC and a channel named after the FITC dye, with settings of their own.</summary>
        private static CytometerInfo Source()
        {
            CytometerChannel fsc = TestData.NewChannel(EnumChannelDefine.FSC, "FSC");
            // The source's FITC channel is FL5, so a target matches it through its dye, not
            // through the ID.
            CytometerChannel fitc = TestData.NewChannel(EnumChannelDefine.FL5, "FITC");
            GiveSettings(fsc);
            GiveSettings(fitc);
            CytometerInfo source = TestData.NewInfo(fsc, fitc);
            // The trigger names a dye in lower case, which the copy is expected to repair.
            source.CytometerTriggerLogic = TestData.Trigger("fitc", EnumTriggerLogicDefine.And, "FSC");
            source.WidthChannelName = "FITC";
            return source;
        }

        private static CytometerInfo Target()
        {
            CytometerInfo target = TestData.NewInfo();
            // The target's signal list is built first, so a rebuild after copying can be seen.
            target.UpdateListSignal(false);
            return target;
        }

        [Fact]
        public void CollectParametersTakeSettingsLabelsAndNamesThenRepairAndRebuild()
        {
            CytometerInfo target = Target();

            target.CopyCollectParameters(Source());

            CytometerChannel fl1 = target.ListChannels[2];
            // FL1 takes the source's name FITC but keeps its own ID.
            Assert.Equal("FITC", fl1.Channel.ChannelName);
            Assert.Equal(EnumChannelDefine.FL1, fl1.Channel.ChannelID);
            Assert.Equal(506, fl1.Gain);
            Assert.Equal("CD6", fl1.Label);
            // The copied threshold arrives as the user threshold with the height threshold on.
            Assert.Equal(700, fl1.RingsongThresHold_User);
            Assert.True(fl1.UseHeightThreshold && fl1.RTHUse && fl1.DTHUse);
            Assert.Equal(new[] { 80, 90, 60 }, new[] { fl1.DownThresHold, fl1.RisingTriggerThreshold, fl1.DownTriggerThreshold });
            // Delay is not among the collect parameters, so it stays 0.
            Assert.Equal(0f, fl1.Delay);
            Assert.Equal(0, target.ListChannels[1].Gain);
            // SSC and FL2 have no match in the source, so they get gain 0 and are switched off.
            Assert.False(target.ListChannels[1].UseFluorescence);
            Assert.False(target.ListChannels[3].UseFluorescence);
            Assert.Equal(TestData.Trigger("FITC", EnumTriggerLogicDefine.And, "FSC"), target.CytometerTriggerLogic);
            // The rebuilt list leaves out the FL2 channel that was switched off and names the
            // width signal after FITC.
            Assert.Equal("FSC.H FSC.A SSC.H SSC.A FITC.H FITC.A FITC-Width Time", TestData.Signals(target));
        }

        [Fact]
        public void CollectParametersWithoutLabelKeepLabelsNamesAndUse()
        {
            CytometerInfo target = Target();
            target.ListChannels[2].Label = "Own";

            // This variant keeps the target's channel names, labels and in-use flags while taking
            // gains and thresholds.
            target.CopyCollectParameters_NoLabel(Source());

            CytometerChannel fl1 = target.ListChannels[2];
            Assert.Equal("FL1", fl1.Channel.ChannelName);
            Assert.Equal("Own", fl1.Label);
            Assert.True(fl1.UseFluorescence);
            Assert.Equal(506, fl1.Gain);
            Assert.Equal(700, fl1.RingsongThresHold_User);
            Assert.False(target.ListChannels[3].UseFluorescence);
            // The trigger and width are rewritten from the source's dye names to the matching
            // target channel's name, FL1.
            Assert.Equal(TestData.Trigger("FL1", EnumTriggerLogicDefine.And, "FSC"), target.CytometerTriggerLogic);
            Assert.Equal("FL1", target.WidthChannelName);
            Assert.Equal("FSC.H FSC.A SSC.H SSC.A FL1.H FL1.A FL1-Width Time", TestData.Signals(target));
        }

        [Fact]
        public void DeviceParametersComeFromTheMatchingSystemChannel()
        {
            CytometerInfo system = Target();
            GiveSettings(system.ListChannels[2]);
            CytometerInfo tube = TestData.NewInfo(TestData.NewChannel(EnumChannelDefine.FSC, "FSC"), TestData.NewChannel(EnumChannelDefine.FL5, "FITC"));

            // The tube's FITC channel takes device values from the system channel carrying that
            // dye, FL1.
            tube.SetDeviceParameters(system);

            CytometerChannel fitc = tube.ListChannels[1];
            Assert.Equal(new[] { 2.5f, 1.5f, 2.5f, 11f, 13f }, new[] { fitc.Delay, fitc.HeightScaling, fitc.AreaScaling, fitc.HAutoFluo, fitc.HAvalanche });
            Assert.Equal(3, fitc.Delta);
            // AAutoFluo, gain and name are not device parameters here, so they keep their own
            // values.
            Assert.Equal(0f, fitc.AAutoFluo);
            Assert.Equal(0, fitc.Gain);
            Assert.Equal("FITC", fitc.Channel.ChannelName);
            Assert.Equal(1f, tube.ListChannels[0].HeightScaling);
        }

        [Fact]
        public void GainDelayThresholdAndWidthCopiesMoveOnlyTheirSetting()
        {
            CytometerInfo source = Source();
            CytometerInfo target = Target();
            CytometerChannel fl1 = target.ListChannels[2];

            // Each copy method moves only its own setting; gain arrives and delay stays 0.
            target.CopyGain(source);
            Assert.Equal(506, fl1.Gain);
            Assert.Equal(0f, fl1.Delay);

            target.CopyDelay(source);
            Assert.Equal(2.5f, fl1.Delay);
            Assert.Equal(0, fl1.RingsongThresHold_User);

            target.CopyThreshold(source);
            Assert.Equal(700, fl1.RingsongThresHold_User);
            Assert.True(fl1.UseHeightThreshold && fl1.RTHUse && fl1.DTHUse);
            Assert.Equal(new[] { 80, 90, 60 }, new[] { fl1.DownThresHold, fl1.RisingTriggerThreshold, fl1.DownTriggerThreshold });
            // CopyThreshold also takes the trigger logic, but not the label, scaling or width
            // channel.
            Assert.Equal(source.CytometerTriggerLogic, target.CytometerTriggerLogic);
            Assert.Equal("", fl1.Label);
            Assert.Equal(1f, fl1.HeightScaling);
            Assert.Equal("FSC", target.WidthChannelName);

            target.CopyWidthChannel(source);
            // The width is mapped from the source's FITC to the target channel carrying it, FL1.
            Assert.Equal("FL1", target.WidthChannelName);
            source.WidthChannelName = "APC";
            // A width channel with no match in the target leaves the current width unchanged.
            target.CopyWidthChannel(source);
            Assert.Equal("FL1", target.WidthChannelName);
        }
    }
}
