/*
 * Describes how one WDM channel maps to a channel name, a filter and fluorescence names. A live
 * WDMChannel reference is attached at run time. IsValid and IsUsed classify a relation from its
 * name, filter and fluorescence list, and IsEqual compares the persisted fields only.
 */
using BeldeVel.HardWare;
using System.Collections.Generic;

namespace BeldeVel
{
    [System.Serializable]
    public class DALVEVIK_WDMChannelReleation
    {
        public int ChannelID { get; set; }
        public int HID { get; set; }
        public string ChannelName { get; set; }
        public string Filter { get; set; }
        public List<string> ListFluorescenceName { get; set; }
        public EnumWDM_ID WDM_ID { get; set; }

        /// <summary>
        /// Not serialized, so it is null after deserialization and must be reattached. IsEqual
        /// ignores it.
        /// </summary>
        [System.NonSerialized]
        private DALVEVIK_WDMChannel m_WDMChannel;

        /// <summary>
        /// Shows the channel name, falling back to the first fluorescence name, or empty when
        /// neither exists.
        /// </summary>
        public override string ToString()
        {
            if (!string.IsNullOrEmpty(ChannelName))
            {
                return ChannelName;
            }
            else
            {
                return FluorescenceName;
            }
        }

        public DALVEVIK_WDMChannel WDMChannel
        {
            get { return m_WDMChannel; }
            set { m_WDMChannel = value; }
        }

        public string FluorescenceName
        {
            get
            {
                // Only the first entry is exposed, even when several fluorescences are listed.
                if (ListFluorescenceName.Count > 0)
                {
                    return ListFluorescenceName[0];
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public DALVEVIK_WDMChannelReleation()
        {
            WDM_ID = EnumWDM_ID.None;
            ChannelID = 0;
            ChannelName = string.Empty;
            Filter = string.Empty;
            ListFluorescenceName = new List<string>();
        }

        /// <summary>
        /// A relation is valid when it is named, or has fluorescences plus a filter, or is wholly
        /// empty with no name, fluorescence or filter. A relation with fluorescences but no filter,
        /// or with a filter alone, is invalid.
        /// </summary>
        public bool IsValid()
        {
            if (
                (!string.IsNullOrEmpty(ChannelName)) ||
                ((ListFluorescenceName.Count > 0) && !string.IsNullOrEmpty(Filter)) ||
                (ListFluorescenceName.Count == 0 && string.IsNullOrEmpty(ChannelName) && string.IsNullOrEmpty(Filter))
            )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Uses the same tests as the first two valid cases, so an entirely empty relation is valid
        /// but not used.
        /// </summary>
        public bool IsUsed()
        {
            if ((!string.IsNullOrEmpty(ChannelName)) || ((ListFluorescenceName.Count > 0) && !string.IsNullOrEmpty(Filter)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Fluorescence names are compared in order, so the same names in another order are
        /// unequal.
        /// </summary>
        public bool IsEqual(DALVEVIK_WDMChannelReleation wdmChannelRelation)
        {
            if (this.ChannelID != wdmChannelRelation.ChannelID)
            {
                return false;
            }

            if (this.HID != wdmChannelRelation.HID)
            {
                return false;
            }

            if (!string.Equals(this.ChannelName, wdmChannelRelation.ChannelName, System.StringComparison.Ordinal))
            {
                return false;
            }

            if (this.Filter != wdmChannelRelation.Filter)
            {
                return false;
            }

            if (this.WDM_ID != wdmChannelRelation.WDM_ID)
            {
                return false;
            }

            if (this.ListFluorescenceName.Count != wdmChannelRelation.ListFluorescenceName.Count)
            {
                return false;
            }
            for (int i = 0; i < this.ListFluorescenceName.Count; ++i)
            {
                if (!string.Equals(this.ListFluorescenceName[i], wdmChannelRelation.ListFluorescenceName[i], System.StringComparison.Ordinal))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
