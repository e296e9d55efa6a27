/*
 * Associates a WDMName and a filter with the gain recommended for them.
 */
namespace BeldeVel
{
    [System.Serializable]
    public class DALVEVIK_RecommendedChannelGainInfo
    {
        public string WDMName { get; set; }
        public string Filter { get; set; }
        public int Gain { get; set; }
    }
}
