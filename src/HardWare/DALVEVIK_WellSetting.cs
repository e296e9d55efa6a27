/*
 * Stores a well's position as X and Y offsets from the measuring point plus the measuring Z
 * coordinate, with helpers to compare and copy all three.
 */
using System;
using System.Drawing;

namespace BeldeVel.HardWare
{
    [Serializable]
    public class DALVEVIK_WellSetting
    {
        // 相对测量位置的X坐标：X = 孔的X坐标 - 测量位置X坐标
        public int X { get; set; }

        // 相对测量位置的Y坐标：Y = 孔的Y坐标 - 测量位置Y坐标
        public int Y { get; set; }

        /// <summary>
        /// Builds a new Point on each read, so changing the returned value leaves X and Y
        /// untouched; assign the whole Point to move the well.
        /// </summary>
        public Point Location
        {
            get { return new Point(X, Y); }
            set
            {
                X = value.X;
                Y = value.Y;
            }
        }

        // 测量位置的Z坐标
        public int SamplingPosition_Z { get; set; }


        public bool IsEqual(DALVEVIK_WellSetting wellSetting)
        {
            if (this.X != wellSetting.X) { return false; }
            if (this.Y != wellSetting.Y) { return false; }
            if (this.SamplingPosition_Z != wellSetting.SamplingPosition_Z) { return false; }
            return true;
        }

        public bool Copy(DALVEVIK_WellSetting wellSetting)
        {
            this.X = wellSetting.X;
            this.Y = wellSetting.Y;
            this.SamplingPosition_Z = wellSetting.SamplingPosition_Z;
            return true;
        }
    }
}
