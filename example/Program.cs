/*
 * Example: sets up a cytometer configuration the way the instrument program does, lets the
 * library repair its trigger and width and build its signal list, and prints what it computed.
 */
using System;
using System.Collections.Generic;
using BeldeVel;
using BeldeVel.HardWare;
using DALVEVIK_Signal_RDC;

namespace BeldeVel.Example
{
    /// <summary>
    /// Builds a four-channel configuration, asks the library to repair its trigger and width names
    /// and build the signal list, prints the results, then shows an area threshold turned into the
    /// height threshold the channel applies.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Sets both scalings to 1 and copies the params array into a new dye list, so a call with
        /// no dyes gives an empty list rather than null.
        /// </summary>
        private static CytometerChannel NewChannel(EnumChannelDefine id, string name, int adId, bool inUse, params string[] dyes)
        {
            CytometerChannel channel = new CytometerChannel();
            channel.Channel = new Channel { ChannelID = id, ChannelName = name };
            channel.AD_ID = adId;
            channel.HeightScaling = 1f;
            channel.AreaScaling = 1f;
            channel.UseFluorescence = inUse;
            channel.FluorescenceNames = new List<string>(dyes);
            return channel;
        }

        private static void Main()
        {
            CytometerInfo info = new CytometerInfo();
            info.ListChannels.Add(NewChannel(EnumChannelDefine.FSC, "FSC", 0, true));
            info.ListChannels.Add(NewChannel(EnumChannelDefine.SSC, "SSC", 1, true));
            info.ListChannels.Add(NewChannel(EnumChannelDefine.FL1, "FL1", 2, true, "FITC", "GFP"));
            info.ListChannels.Add(NewChannel(EnumChannelDefine.FL2, "FL2", 3, false, "PE"));
            // Index 2 is FL1, the third channel added, so the label goes to the channel carrying
            // FITC and GFP.
            info.ListChannels[2].Label = "CD4";

            CytometerTriggerLogic trigger = new CytometerTriggerLogic();
            // The trigger is given by dye names and a lower-case channel name rather than by
            // channel names, which is the input UpdateTriggerLogicAndWidth is there to repair.
            trigger.PrimaryChannelName = "GFP";
            trigger.TriggerLogic = EnumTriggerLogicDefine.And;
            trigger.SecondChannelName = "fsc";
            info.CytometerTriggerLogic = trigger;
            info.WidthChannelName = "FITC";

            // Repair runs before the list is built, since the list names its width signal after
            // WidthChannelName (the tests expect names such as "FITC-Width").
            info.UpdateTriggerLogicAndWidth();
            info.UpdateListSignal(false);

            // Read back from info so the printout shows the trigger as info holds it after repair,
            // whether it was changed in place or replaced.
            trigger = info.CytometerTriggerLogic;
            Console.WriteLine("Trigger: " + trigger.PrimaryChannelName + " " + trigger.TriggerLogic + " " + trigger.SecondChannelName);
            Console.WriteLine("Width: " + info.WidthChannelName);
            foreach (SignalInfo signal in info.ListSignal)
            {
                // A signal with no SignalName of its own is printed under its channel's name.
                string name = string.IsNullOrEmpty(signal.SignalName) ? signal.ChannelName : signal.SignalName;
                Console.WriteLine("Signal: " + name + " " + signal.ChannelSignalType + " " + signal.Label);
            }

            // Looked up by a dye name; FITC is one of FL1's dyes, so this is FL1 with AD_ID 2.
            CytometerChannel fl1 = info.FindChannel("FITC");
            // The ratio table is process-wide and keyed by AD index, not by channel object.
            DALVEVIK_AreaHeightRatioConfig.SetRatio(fl1.AD_ID, 4f);
            fl1.UseHeightThreshold = false;
            // With the height threshold off, the user value is an area threshold; ratio 4 turns
            // 1000 into a height threshold of 1000 / 4 = 250, as the channel tests expect for the
            // same numbers.
            fl1.RingsongThresHold_User = 1000;
            Console.WriteLine("FL1 area threshold " + fl1.RingsongThresHold_User + " at ratio "
                + DALVEVIK_AreaHeightRatioConfig.GetRatio(fl1.AD_ID) + " gives height threshold " + fl1.RingsongThresHold_Real);
        }
    }
}
