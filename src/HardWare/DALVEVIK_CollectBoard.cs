/*
 * Holds one acquisition board's ID, name and in-use flag. IsEqual compares all three, names by
 * ordinal comparison, and returns false at the first difference.
 */
using System;

namespace BeldeVel.HardWare
{
    [Serializable]
    public class DALVEVIK_CollectBoard
    {
        public DALVEVIK_CollectBoard()
        {
            
        }
        #region Public Properties

        public int ID { get; set; }

        public String Name { get; set; }

        public Boolean Use { get; set; }

        #endregion

        /// <summary>
        /// A null argument throws rather than returning false.
        /// </summary>
        public bool IsEqual( DALVEVIK_CollectBoard collectBoard )
        {
            if (ID != collectBoard.ID)
            {
                return false;
            }

            if (!String.Equals( Name , collectBoard.Name , StringComparison.Ordinal ))
            {
                return false;
            }

            if (Use != collectBoard.Use)
            {
                return false;
            }
            return true;
        }
    }
}
