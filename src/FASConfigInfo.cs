/*
 * Holds two daily clean durations, one per well and one for the clean swab, defaulting to 60 and
 * 180.
 */
namespace BeldeVel
{
    public class FASConfigInfo
    {
        public int DailyClean_Duration_PerWell { get; set; }

        public int DailyClean_Duration_CleanSwab { get; set; }

        public FASConfigInfo()
        {
            this.DailyClean_Duration_PerWell = 60;
            this.DailyClean_Duration_CleanSwab = 180;
        }
    }
}
