/*
 * Names the kinds of signal a list can carry: a channel's pulse height or area, the pulse width
 * and the event time.
 */
namespace DALVEVIK_Signal_RDC
{
    public enum EnumChannelSignalType
    {
        ChannelHeight,
        ChannelArea,
        ChannelWidth,
        ChannelTime,
    }
}
