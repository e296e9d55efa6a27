/*
 * Collects a fluorescence's autofluorescence value, its gain and its per-item compensation
 * entries, and compares two such sets.
 */
using System.Collections.Generic;

namespace BeldeVel
{
    [System.Serializable]
    public class DALVEVIK_FluorescenceCompensate
    {
        public float AutoFluorescence { get; set; }
        public int Gain { get; set; }
        public List<DALVEVIK_CompensateItem> ListCompensateItem { get; set; }

        public DALVEVIK_FluorescenceCompensate()
        {
            AutoFluorescence = 0;
            Gain = 0;
            ListCompensateItem = new List<DALVEVIK_CompensateItem>();
        }

        /// <summary>
        /// Uses exact float and int comparison, then compares the item lists pairwise by position.
        /// Two lists holding the same items in a different order are unequal. Counts are checked
        /// first, so the indexed loop never runs past the end of the other list.
        /// </summary>
        public bool IsEqual(DALVEVIK_FluorescenceCompensate fluorescenceCompensate)
        {
            if (this.AutoFluorescence != fluorescenceCompensate.AutoFluorescence)
                return false;

            if (this.Gain != fluorescenceCompensate.Gain)
                return false;

            if (this.ListCompensateItem.Count != fluorescenceCompensate.ListCompensateItem.Count)
                return false;

            for (int i = 0; i < this.ListCompensateItem.Count; i++)
            {
                if (!this.ListCompensateItem[i].IsEqual(fluorescenceCompensate.ListCompensateItem[i]))
                    return false;
            }

            return true;
        }
    }
}
