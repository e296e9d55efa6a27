/*
 * One entry of a configuration's signal list: the channel it comes from, its kind, its names and
 * label, and the device range of its values. It is a value type, so an edited copy has to be
 * written back into the list, and a new SignalInfo stands for "no signal".
 */
using System;

namespace DALVEVIK_Signal_RDC
{
    [Serializable]
    public struct SignalInfo
    {
        public EnumChannelDefine ChannelID;

        public string ChannelName;

        public string Label;

        public string SignalName;

        public EnumChannelSignalType ChannelSignalType;

        public int RangeDeviceMin;

        public int RangeDeviceMax;

        /// <summary>
        /// True for signals of FL1 to FL12, the same range as CytometerChannel.IsFluorescence.
        /// </summary>
        public bool IsFluorescenceChannel()
        {
            return (ChannelID >= EnumChannelDefine.FL1) && (ChannelID <= EnumChannelDefine.FL12);
        }
    }
}
