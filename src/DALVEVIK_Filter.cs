/*
 * Describes an optical filter by type, wavelength and pass value. Name is derived rather than
 * stored, e.g. WaveLength 530 and PassValue 30 give "530/30".
 */
using System;

namespace BeldeVel
{
    [Serializable]
    public class DALVEVIK_Filter
    {
        public string Name
        {
            get { return this.WaveLength.ToString() + @"/" + this.PassValue.ToString(); }
        }

        public EnumFilterType FilterType { get; set; }
        public int WaveLength { get; set; }
        public int PassValue { get; set; }

        public DALVEVIK_Filter()
        {
            FilterType = EnumFilterType.LongPass;
            WaveLength = 0;
            PassValue = 0;
        }

        public bool IsEqual(DALVEVIK_Filter filter)
        {
            // Name is built from WaveLength and PassValue, so this check fails only when one of
            // those differs. FilterType is the only other independent field.
            if (!string.Equals(this.Name, filter.Name, StringComparison.Ordinal))
            {
                return false;
            }
            if (this.FilterType != filter.FilterType)
            {
                return false;
            }
            if (this.WaveLength != filter.WaveLength)
            {
                return false;
            }
            if (this.PassValue != filter.PassValue)
            {
                return false;
            }
            return true;
        }
    }
}
