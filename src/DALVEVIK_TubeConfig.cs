/*
 * Names a tube layout and lists the channels it carries, by ID and by name, in two separate lists.
 */
using System.Collections.Generic;

namespace BeldeVel
{
    [System.Serializable]
    public class DALVEVIK_TubeConfig
    {
        #region Properties

        public int ID { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Kept alongside ListChannelName, but nothing here forces the two lists to match in length
        /// or order.
        /// </summary>
        public List<int> ListChannelID { get; set; }
        public List<string> ListChannelName { get; set; }

        #endregion Properties

        #region Ctor

        public DALVEVIK_TubeConfig()
        {
            ID = 0;
            Name = string.Empty;
            ListChannelID = new List<int>();
            ListChannelName = new List<string>();
        }

        #endregion Ctor

        /// <summary>
        /// Compares the ID, the name ordinally, and both lists element by element in order, so
        /// [1,2] and [2,1] differ. Each list's length is checked against its counterpart before the
        /// loops index into it, so a length mismatch returns false before any indexing.
        /// </summary>
        public bool IsEqual(DALVEVIK_TubeConfig tubeConfig)
        {
            if (this.ID != tubeConfig.ID)
            {
                return false;
            }

            if (!string.Equals(this.Name, tubeConfig.Name, System.StringComparison.Ordinal))
            {
                return false;
            }

            if (this.ListChannelID.Count != tubeConfig.ListChannelID.Count || this.ListChannelName.Count != tubeConfig.ListChannelName.Count)
            {
                return false;
            }

            for (int i = 0; i < this.ListChannelID.Count; ++i)
            {
                if (this.ListChannelID[i] != tubeConfig.ListChannelID[i])
                {
                    return false;
                }
            }

            for (int i = 0; i < this.ListChannelName.Count; ++i)
            {
                if (!string.Equals(this.ListChannelName[i], tubeConfig.ListChannelName[i], System.StringComparison.Ordinal))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
