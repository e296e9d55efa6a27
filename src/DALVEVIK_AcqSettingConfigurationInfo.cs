/*
 * Holds the detector gains and trigger thresholds of one acquisition setting. Gains live in
 * ListChannelNameGain as name/gain pairs. The three lookup methods each scan that list in order
 * with a case-insensitive name match, so the first entry wins when names repeat.
 */
using System;
using System.Collections.Generic;

namespace BeldeVel
{
    [System.Serializable]
    public class DALVEVIK_AcqSettingConfigurationInfo
    {
        /// <summary>
        /// Nothing here keeps names unique, so duplicates are allowed, but lookups only ever see
        /// the first one.
        /// </summary>
        public List<DALVEVIK_ChannelNameGainInfo> ListChannelNameGain { get; set; }

        public CytometerTriggerLogic TriggerLogic { get; set; }
        public int PrimaryManuThreshold { get; set; }
        public int PrimaryAutoThreshold { get; set; }
        public bool PrimaryManuThresholdUseHeight { get; set; }
        public int SecondaryManuThreshold { get; set; }
        public int SecondaryAutoThreshold { get; set; }
        public bool SecondaryManuThresholdUseHeight { get; set; }
        public string WidthChannelName { get; set; }

        public DALVEVIK_AcqSettingConfigurationInfo()
        {
            ListChannelNameGain = new List<DALVEVIK_ChannelNameGainInfo>();
            // An empty trigger logic: no channel names, logic None and manual thresholds.
            TriggerLogic = new CytometerTriggerLogic();
            PrimaryManuThreshold = 0;
            PrimaryAutoThreshold = 0;
            SecondaryManuThreshold = 0;
            SecondaryAutoThreshold = 0;
            WidthChannelName = string.Empty;
        }

        /// <summary>
        /// Returns false with gain set to 0 when no channel matches, so a stored gain of 0 can only
        /// be told apart by the return value. For example, with the pair ("FSC", 200), asking for
        /// "fsc" yields true and 200.
        /// </summary>
        public bool GetGainByChannelName(string channelName, out int gain)
        {
            gain = 0;
            foreach (var channelNameGain in ListChannelNameGain)
            {
                if (string.Equals(channelNameGain.ChannelName, channelName, StringComparison.OrdinalIgnoreCase))
                {
                    gain = channelNameGain.Gain;
                    return true;
                }
            }
            return false;
        }

        public bool IsChannelExist(string channelName)
        {
            foreach (var channelNameGain in ListChannelNameGain)
            {
                if (string.Equals(channelNameGain.ChannelName, channelName, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        public DALVEVIK_ChannelNameGainInfo FindChannelNameGainInfo(string channelName)
        {
            foreach (var channelNameGain in ListChannelNameGain)
            {
                if (string.Equals(channelNameGain.ChannelName, channelName, StringComparison.OrdinalIgnoreCase))
                {
                    return channelNameGain;
                }
            }
            return null;
        }
    }
}
