/*
 * Holds a tube plate sampler's plate type and its mixing and sampling heights, and IsEqual
 * compares all three.
 */
using BeldeVel.HardWare;
using System;

namespace BeldeVel.HardWare
{
    [Serializable]
    public class DALVEVIK_TubePlateSamplerSetting
    {
        public TubePlateType TubePlateType { get; set; }

        public int MixingPosition_Z { get; set; }

        public int SamplingPosition_Z { get; set; }

        /// <summary>
        /// 比较函数，用于准确的比较新增的参数
        /// </summary>
        public bool IsEqual(DALVEVIK_TubePlateSamplerSetting tubePlateSamplerSetting)
        {
            //用基础参数来判定是否相等
            if (this.TubePlateType != tubePlateSamplerSetting.TubePlateType)
                return false;
            // A null argument throws on the first comparison; the three checks cover every setting
            // the class holds.
            if (this.MixingPosition_Z != tubePlateSamplerSetting.MixingPosition_Z)
                return false;
            if (this.SamplingPosition_Z != tubePlateSamplerSetting.SamplingPosition_Z)
                return false;

            return true;
        }
    }
}
