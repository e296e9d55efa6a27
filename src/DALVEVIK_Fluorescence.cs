/*
 * Names a fluorescence and gives its wavelength along with the compensation data that goes with
 * it. A new instance always starts with an empty compensation object rather than null.
 */
using System;

namespace BeldeVel
{
    [System.Serializable]
    public class DALVEVIK_Fluorescence
    {
        #region Properties

        public string Name { get; set; }
        public int WaveLength { get; set; }
        public DALVEVIK_FluorescenceCompensate FluorescenceCompensate { get; set; }

        #endregion Properties

        #region Ctor

        public DALVEVIK_Fluorescence()
        {
            Name = string.Empty;
            WaveLength = 0;
            FluorescenceCompensate = new DALVEVIK_FluorescenceCompensate();
        }

        #endregion Ctor

        /// <summary>
        /// Compares the name ordinally and the wavelength, then delegates to
        /// FluorescenceCompensate.IsEqual, which walks the compensation items in order.
        /// </summary>
        public bool IsEqual(DALVEVIK_Fluorescence fluorescence)
        {
            if (!string.Equals(this.Name, fluorescence.Name, StringComparison.Ordinal))
            {
                return false;
            }

            if (this.WaveLength != fluorescence.WaveLength)
            {
                return false;
            }

            if (!this.FluorescenceCompensate.IsEqual(fluorescence.FluorescenceCompensate))
            {
                return false;
            }

            return true;
        }
    }
}
