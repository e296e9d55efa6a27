/*
 * Job 10: saving and loading a configuration with BinaryFormatter: dates, width name, sampling
 * mode and the trigger logic's second channel.
 */
using System;
using BeldeVel;
using Xunit;

namespace BeldeVel.Tests
{
    public class SaveLoadTests
    {
        [Fact]
        public void ConfigurationLoadsBackWithLocalDatesAndItsWidthFromTheTrigger()
        {
            // The date is made with local kind, to show how it is kept and how it comes back.
            DateTime made = new DateTime(2026, 5, 6, 7, 8, 9, DateTimeKind.Local);
            CytometerInfo info = TestData.NewInfo();
            info.ProductionDate = made;
            info.FirmwareBulidDate = made.AddDays(1);
            info.WidthChannelName = "";
            info.CytometerTriggerLogic = TestData.Trigger("SSC", EnumTriggerLogicDefine.And, "SSC");
            info.UsedSamplingMode = EnumSamplingMode.Universal_Loader_Plate;
            info.UpdateListSignal(false);

            CytometerInfo loaded = TestData.RoundTrip(info);

            // Setting ProductionDate stores it as UTC. Loading gives it back as local time for the
            // same moment.
            Assert.Equal(DateTimeKind.Utc, info.ProductionDate.Kind);
            Assert.Equal(made.ToUniversalTime(), info.ProductionDate);
            Assert.Equal(DateTimeKind.Local, loaded.ProductionDate.Kind);
            Assert.Equal(made, loaded.ProductionDate);
            Assert.Equal(made.AddDays(1), loaded.FirmwareBulidDate);
            // The empty width name is loaded as SSC, the first channel of the trigger.
            Assert.Equal("SSC", loaded.WidthChannelName);
            // The second trigger channel repeats the first (SSC and SSC), so loading clears it and
            // sets the logic to None.
            Assert.Equal(EnumTriggerLogicDefine.None, loaded.CytometerTriggerLogic.TriggerLogic);
            Assert.Equal("", loaded.CytometerTriggerLogic.SecondChannelName);
            Assert.Equal(EnumSamplingMode.Universal_Loader_Plate, loaded.UsedSamplingMode);
            // The signals are the same after loading, and dye lookup still finds FL1.
            Assert.Equal(TestData.Signals(info), TestData.Signals(loaded));
            Assert.Equal("FL1", loaded.FindChannel("FITC").Channel.ChannelName);
        }

        [Fact]
        public void DataWithoutSamplingModeLoadsItAsUnknown()
        {
            CytometerInfo info = TestData.NewInfo();
            info.UsedSamplingMode = EnumSamplingMode.Manual;

            // Data that lacks the sampling-mode field loads it as Unknown, even though Manual was
            // saved.
            Assert.Equal(EnumSamplingMode.Unknown, TestData.RoundTripWithout(info, "m_usedSamplingMode").UsedSamplingMode);
        }

        [Fact]
        public void TriggerLoadDropsAnEmptyOrRepeatedSecondChannel()
        {
            // A null second channel loads as "", and the logic then drops to None.
            CytometerTriggerLogic empty = TestData.RoundTrip(TestData.Trigger("FSC", EnumTriggerLogicDefine.Or, null));
            Assert.Equal("", empty.SecondChannelName);
            Assert.Equal(EnumTriggerLogicDefine.None, empty.TriggerLogic);

            // "fsc" differs from "FSC" only in case and is kept unchanged, so the check for a
            // repeated channel is case-sensitive.
            CytometerTriggerLogic otherCase = TestData.RoundTrip(TestData.Trigger("FSC", EnumTriggerLogicDefine.Or, "fsc"));
            Assert.Equal(TestData.Trigger("FSC", EnumTriggerLogicDefine.Or, "fsc"), otherCase);

            CytometerInfo info = TestData.NewInfo();
            info.WidthChannelName = "FL1";
            info.CytometerTriggerLogic = TestData.Trigger("FL1", EnumTriggerLogicDefine.And, "FL2");
            CytometerInfo loaded = TestData.RoundTrip(info);
            // A trigger with two different channels is kept as saved, and a width name that was
            // already set is not replaced.
            Assert.Equal(info.CytometerTriggerLogic, loaded.CytometerTriggerLogic);
            Assert.Equal("FL1", loaded.WidthChannelName);
        }
    }
}
