/*
 * Static gain and detector limits: user gain up to 3000, normal gain 1 to 1500, detector 0 to
 * 4095.
 */
namespace BeldeVel
{
    public class DALVEVIK_GainDefine
    {
        public DALVEVIK_GainDefine() { }

        public static int GainMaxUser = 3000;
        public static int GainMax = 1500;
        public static int GainMin = 1;
        public static int DetectorMax = 4095;
        public static int DetectorMin = 0;
    }
}
