/*
 * Holds two event timing values in microseconds: the time per unit and the event clock cycle.
 * IsEqual compares them with exact float equality.
 */
using System;

namespace BeldeVel.HardWare
{
    [Serializable]
    public class DALVEVIK_EventTimeInfo
    {
        #region Public Properties

        public float TimePerUnit_us { get; set; }

        public float EventClockCycle_us { get; set; }

        #endregion

        /// <summary>
        /// New instances start at 20 µs per unit and a 0.16 µs clock cycle.
        /// </summary>
        public DALVEVIK_EventTimeInfo()
        {
            TimePerUnit_us = 20f;
            EventClockCycle_us = 0.16f;
        }

        public bool IsEqual( DALVEVIK_EventTimeInfo eventTimeInfo )
        {
            if (TimePerUnit_us != eventTimeInfo.TimePerUnit_us)
            {
                return false;
            }
            if (EventClockCycle_us != eventTimeInfo.EventClockCycle_us)
            {
                return false;
            }
            return true;
        }
    }
}
