/*
 * Process-wide instrument identity, version numbers and dongle state, held in static mutable
 * fields with no synchronization. Every value stays at its empty, zero or false default, and
 * CytometerType stays at DALVEVIK_Cytometer_4Laser, until other code assigns it. Readers see
 * whatever was written last.
 */
namespace BeldeVel
{
    public class DALVEVIK_CytometerBaseInfo
    {
        public static string Name = string.Empty;
        public static string Model = string.Empty;
        public static string SerialNo = string.Empty;
        public static int DAQ_MajorVer = 0;
        public static int DAQ_MinorVer = 0;
        public static int DAQ_InnerVer = 0;
        public static int DAQ_CompileVer = 0;
        public static int DAQ_MinorBoardVer = 0;
        public static int DAQ_MinorBoardBVer = 0;
        public static int SPI_MajorVer = 0;
        public static int SPI_MinorVer = 0;
        public static int SPI_ThirdVer = 0;
        public static bool IsDongleExist = false;
        public static string DongleKey = string.Empty;
        public static CytometerType CytometerType = CytometerType.DALVEVIK_Cytometer_4Laser;
        public static int AutoLoader_MajorVer = 0;
        public static int AutoLoader_MinorVer = 0;
        public static int AutoLoader_InnerVer = 0;
    }
}
