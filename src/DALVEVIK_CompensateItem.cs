/*
 * One compensation entry of a fluorescence: a coefficient tied to the gain, filter, WDM_ID and
 * fluorescence it applies to.
 */
namespace BeldeVel
{
    [System.Serializable]
    public class DALVEVIK_CompensateItem
    {
        public float Compensate { get; set; }
        public int Gain { get; set; }
        public string Filter { get; set; }
        public EnumWDM_ID WDM_ID { get; set; }
        public string Fluorescence { get; set; }

        public DALVEVIK_CompensateItem()
        {
            Compensate = 0;
            Gain = 0;
            Filter = string.Empty;
            WDM_ID = EnumWDM_ID.None;
            Fluorescence = string.Empty;
        }

        /// <summary>
        /// Compares field by field, with exact float equality on Compensate and ordinal string
        /// equality. The argument must not be null, because its properties are read directly.
        /// </summary>
        public bool IsEqual(DALVEVIK_CompensateItem compensateItem)
        {
            if (this.Compensate != compensateItem.Compensate)
                return false;
            if (this.Gain != compensateItem.Gain)
                return false;
            if (this.Filter != compensateItem.Filter)
                return false;
            if (this.WDM_ID != compensateItem.WDM_ID)
                return false;
            if (this.Fluorescence != compensateItem.Fluorescence)
                return false;
            return true;
        }
    }
}
