/*
 * Jobs 1 to 3: the threshold a channel actually applies, copying a channel, and loading channel
 * data saved before UseFluorescence was stored. The threshold tests read the process-wide ratio
 * table, so the class sits in its collection.
 */
using System;
using System.Reflection;
using BeldeVel;
using BeldeVel.HardWare;
using DALVEVIK_Signal_RDC;
using Xunit;

namespace BeldeVel.Tests
{
    /// <summary>
    /// These tests write to the static ratio table, so they share its collection.
    /// </summary>
    [Collection("AreaHeightRatioConfig")]
    public class CytometerChannelTests
    {
        [Fact]
        public void AppliedThresholdFollowsTheTriggerMode()
        {
            CytometerChannel channel = TestData.NewChannel(EnumChannelDefine.FL1, "FL1");
            channel.AD_ID = 21;
            DALVEVIK_AreaHeightRatioConfig.SetRatio(21, 4f);

            // Setting RingsongThresHold turns the height threshold on, and the applied value is
            // the setting itself.
            channel.RingsongThresHold = 1000;
            Assert.True(channel.UseHeightThreshold);
            Assert.Equal(1000, channel.RingsongThresHold_Real);

            channel.UseHeightThreshold = false;
            // With the height threshold off, the applied value is the area threshold divided by
            // the ratio: 1000 / 4 = 250.
            Assert.Equal(250, channel.RingsongThresHold_Real);
        }

        [Fact]
        public void AreaThresholdIsClampedToOneAndTheScaledHeightRange()
        {
            CytometerChannel channel = TestData.NewChannel(EnumChannelDefine.FL1, "FL1");
            channel.AD_ID = 22;
            channel.HeightScaling = 0.001f;
            DALVEVIK_AreaHeightRatioConfig.SetRatio(22, 4f);

            // Setting the user threshold here leaves the height threshold off; 3 / 4 = 0.75 is
            // raised to 1.
            channel.RingsongThresHold_User = 3;
            Assert.False(channel.UseHeightThreshold);
            Assert.Equal(1, channel.RingsongThresHold_Real);

            // 100000 / 4 = 25000 is capped at 1048, the limit that HeightScaling 0.001 leads to.
            channel.RingsongThresHold_User = 100000;
            Assert.Equal(1048, channel.RingsongThresHold_Real);
        }

        [Fact]
        public void CopyTakesEverySettingButTheGainTableAndKeepsItsOwnNameList()
        {
            CytometerChannel source = TestData.NewChannel(EnumChannelDefine.FL3, "FL3", "APC");
            source.RingsongThresHold = 300;
            source.DownThresHold = 20;
            source.Delay = 1.5f;
            source.Delta = 2;
            source.RTHUse = true;
            source.DTHUse = true;
            source.RisingTriggerThreshold = 40;
            source.DownTriggerThreshold = 30;
            source.Gain = 600;
            source.Label = "CD3";
            source.HeightScaling = 2f;
            source.AreaScaling = 3f;
            source.HAutoFluo = 4f;
            source.AAutoFluo = 5f;
            source.HAvalanche = 6f;
            source.APDGain = new DALVEVIK_APDGain();
            // The private flag is set so the reflection comparison below covers a non-default
            // value.
            TestData.SetPrivate(source, "IsFluorescenceChannel", true);

            CytometerChannel copy = new CytometerChannel(source);

            // Every public and non-public instance property must match, except the dye list, which
            // is checked separately.
            foreach (PropertyInfo property in typeof(CytometerChannel).GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (property.Name != "FluorescenceNames")
                {
                    Assert.Equal(property.GetValue(source), property.GetValue(copy));
                }
            }
            // The Channel object is shared with the source, not copied.
            Assert.Same(source.Channel, copy.Channel);
            Assert.Null(copy.APDGain);
            Assert.Equal(new[] { "APC" }, copy.FluorescenceNames);
            // The copy has its own dye list, so adding to it leaves the source unchanged.
            copy.FluorescenceNames.Add("Cy5");
            Assert.Equal(new[] { "APC" }, source.FluorescenceNames);

            // With a null dye list on the source, the copy gets an empty list, and the source's
            // list is expected to be empty afterwards as well.
            source.FluorescenceNames = null;
            Assert.Empty(new CytometerChannel(source).FluorescenceNames);
            Assert.Empty(source.FluorescenceNames);
        }

        [Fact]
        public void OnlyFl1ToFl12AreFluorescence()
        {
            Assert.True(TestData.NewChannel(EnumChannelDefine.FL1, "FL1").IsFluorescence());
            Assert.True(TestData.NewChannel(EnumChannelDefine.FL12, "FL12").IsFluorescence());
            Assert.False(TestData.NewChannel(EnumChannelDefine.FSC, "FSC").IsFluorescence());
            Assert.False(TestData.NewChannel(EnumChannelDefine.SSC, "SSC").IsFluorescence());
            // A channel with no Channel set throws on this check.
            Assert.Throws<NullReferenceException>(() => new CytometerChannel().IsFluorescence());
        }

        [Fact]
        public void OlderDataTakesUseFluorescenceFromItsFluorescenceFlag()
        {
            CytometerChannel old = TestData.NewChannel(EnumChannelDefine.FL1, "FL1");
            old.UseFluorescence = false;
            TestData.SetPrivate(old, "IsFluorescenceChannel", true);
            // The copy is taken before Version is set to 0, so it keeps the current version and is
            // loaded as current data.
            CytometerChannel current = new CytometerChannel(old);
            TestData.SetPrivate(old, "Version", 0);

            // Data marked as version 0 takes UseFluorescence from the stored fluorescence flag, so
            // false becomes true.
            CytometerChannel loaded = TestData.RoundTrip(old);
            Assert.True(loaded.UseFluorescence);
            Assert.False(TestData.RoundTrip(current).UseFluorescence);

            // Once loaded, the data saves as current, so a false UseFluorescence then survives the
            // round trip.
            loaded.UseFluorescence = false;
            Assert.False(TestData.RoundTrip(loaded).UseFluorescence);
        }
    }
}
