/*
 * Defines the scatter channel names and sorts channel names into forward scatter, side scatter or
 * fluorescence. Anything not recognised as FSC, an SSC form or the temporary SSC name counts as
 * fluorescence. The SSC tests therefore decide which names reach fluorescence handling.
 */
using BeldeVel.HardWare;
using System;

namespace BeldeVel
{
    public class DALVEVIK_CytometerConstStringDefine
    {
        public const string CHANNEL_NAME_FSC = "FSC";
        public const string CHANNEL_NAME_SSC = "SSC";
        public const string CHANNEL_NAME_SSC_Temp = "  " + CHANNEL_NAME_SSC;
        public const string CHANNEL_NAME_SSC_END = " " + CHANNEL_NAME_SSC;

        public static bool IsFSCChannelName(string name)
        {
            if (string.Equals(name, CHANNEL_NAME_FSC, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            return false;
        }

        public static bool IsSSCChannelName(string name)
        {
            if (IsPureSSCChannelName(name))
            {
                return true;
            }

            // A name also counts as SSC when it ends with " SSC". This match is ordinal, so it is
            // case-sensitive, unlike the exact match. For "X1 SSC" the match is at 2, and 2 + 4
            // equals the length 6, so it is SSC. "  SSC" also passes this test. A null name throws
            // here.
            int indexOfSpace = name.LastIndexOf(CHANNEL_NAME_SSC_END, StringComparison.Ordinal);
            if (-1 != indexOfSpace)
            {
                if (indexOfSpace + CHANNEL_NAME_SSC_END.Length == name.Length)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool IsPureSSCChannelName(string name)
        {
            if (string.Equals(name, CHANNEL_NAME_SSC, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            return false;
        }

        public static bool IsSSCTempChannelName(string name)
        {
            if (string.Equals(name, CHANNEL_NAME_SSC_Temp, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            return false;
        }

        public static bool IsFluorescenceChannelName(string name)
        {
            if (IsFSCChannelName(name))
            {
                return false;
            }

            if (IsSSCChannelName(name))
            {
                return false;
            }

            if (IsSSCTempChannelName(name))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds the suffix form that IsSSCChannelName recognises, e.g. "X1" gives "X1 SSC".
        /// </summary>
        public static string ConstrucSSCName(string wdmName)
        {
            return wdmName + CHANNEL_NAME_SSC_END;
        }
    }
}
