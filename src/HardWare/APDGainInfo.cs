/*
 * Groups a Gain with its Voltage and HopVoltage, all plain integers.
 */
namespace BeldeVel.HardWare
{
    public class APDGainInfo
    {
        public int Gain { get; set; }
        public int Voltage { get; set; }
        public int HopVoltage { get; set; }
    }
}
