/*
 * Static range limits for the _A and _H device values and for the software maxima. 2^24 - 1 is
 * 16777215 and 2^20 - 1 is 1048575, and all minima are 0.
 */
using System;

namespace BeldeVel
{
    public class CytometerRangeDevice
    {
        public CytometerRangeDevice() { }

        public static int RangeDeviceMax_A = Convert.ToInt32(Math.Pow(2.0, 24.0)) - 1;
        public static int RangeDeviceMin_A = 0;

        public static int RangeDeviceMax_H = Convert.ToInt32(Math.Pow(2.0, 20.0)) - 1;
        public static int RangeDeviceMin_H = 0;

        public static int RangeSoftWareMax_A = Convert.ToInt32(Math.Pow(2.0, 24.0)) - 1;
        public static int RangeSoftWareMax_H = Convert.ToInt32(Math.Pow(2.0, 24.0)) - 1;
    }
}
