/*
 * Pairs a channel name with its gain, looked up by ChannelName case-insensitively.
 */
namespace BeldeVel
{
    [System.Serializable]
    public class DALVEVIK_ChannelNameGainInfo
    {
        public string ChannelName { get; set; }
        public int Gain { get; set; }
    }
}
