/*
 * Describes one entry of the acquisition setting catalog. The creation date is kept as text, and a
 * DateTime view is exposed over it. AcqSettingCreateDate_DateTime parses and formats that text
 * with the invariant culture, so the value round-trips whatever the machine locale.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace BeldeVel
{
    [System.Serializable]
    public class DALVEVIK_AcqSettingCatalogIndexor
    {
        public string AcqSettingID { get; set; }
        public string AcqSettingName { get; set; }
        public string AcqSettingFileName { get; set; }
        public string AcqSettingCreateDate { get; set; }
        public long AcqSettingTimeStamp { get; set; }
        public string DetectorConfiguration { get; set; }

        [DefaultValue(false)]
        public bool CustomStore { get; set; }

        public DateTime AcqSettingCreateDate_DateTime
        {
            get
            {
                // Empty, null or unparseable text all yield DateTime.MinValue, because TryParse
                // leaves MinValue in the out value when it fails.
                DateTime finalValue = DateTime.MinValue;
                if (!String.IsNullOrEmpty(this.AcqSettingCreateDate))
                {
                    DateTime.TryParse(this.AcqSettingCreateDate, CultureInfo.InvariantCulture, DateTimeStyles.None, out finalValue);
                }
                return finalValue;
            }
            set
            {
                // MinValue maps back to an empty string, mirroring the getter, so an unset date
                // survives a round trip.
                if (value == DateTime.MinValue)
                {
                    this.AcqSettingCreateDate = string.Empty;
                }
                else
                {
                    this.AcqSettingCreateDate = value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                }
            }
        }

        public DALVEVIK_AcqSettingCatalogIndexor()
        {
        }
    }
}
