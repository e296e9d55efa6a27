/*
 * Tells whether a laser and a PD share a sequence number by comparing the integer values of their
 * enums.
 */
namespace BeldeVel
{
    public class DALVEVIK_LaserPD_Utility
    {
        public static bool IsSameSequenceNo(EnumLaser_ID laserID, EnumPD_ID pdID)
        {
            int laserSequenceNo = (int)laserID;
            int pdSequenceNo = (int)pdID;

            return laserSequenceNo == pdSequenceNo;
        }
    }
}
