/*
 * Identifies a detector channel by its ID and its name. It is a class, so channels that are given
 * the same Channel share it, and a channel with none set has a null Channel.
 */
using System;

namespace DALVEVIK_Signal_RDC
{
    [Serializable]
    public class Channel
    {
        public EnumChannelDefine ChannelID { get; set; }

        public string ChannelName { get; set; }
    }
}
