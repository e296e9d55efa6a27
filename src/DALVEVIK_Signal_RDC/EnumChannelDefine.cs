/*
 * Names the instrument's signal sources: the two scatter channels, the fluorescence channels FL1
 * to FL12 in order and without gaps (IsFluorescence tests the range FL1 to FL12), then the width
 * and time sources that UpdateListSignal gives to its last two signals.
 */
namespace DALVEVIK_Signal_RDC
{
    public enum EnumChannelDefine
    {
        FSC,
        SSC,
        FL1,
        FL2,
        FL3,
        FL4,
        FL5,
        FL6,
        FL7,
        FL8,
        FL9,
        FL10,
        FL11,
        FL12,
        HWIDTH,
        TIME,
    }
}
