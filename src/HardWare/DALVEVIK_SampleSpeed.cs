/*
 * Pairs sample speeds (Min, Slow, Medium, Fast, Max) with device values. GetSpeedValue maps any
 * speed to a value by piecewise-linear interpolation through those five points and extrapolates
 * outside them. CheckData confirms both sequences ascend. The Clean pair is stored and compared
 * but takes no part in the interpolation.
 */
using System;

namespace BeldeVel.HardWare
{
	[Serializable]
	public class DALVEVIK_SampleSpeed
	{
		#region Public Properties
		private int m_SpeedMin;
		public int SpeedClean
		{
			get { return m_SpeedClean; }
			set { m_SpeedClean = value; }
		}

		private int m_SpeedSlow;
		public int SpeedSlow
		{
			get { return m_SpeedSlow; }
			set { m_SpeedSlow = value; }
		}
		private int m_SpeedMedium;
		public int SpeedMedium
		{
			get { return m_SpeedMedium; }
			set { m_SpeedMedium = value; }
		}
		private int m_SpeedFast;
		public int SpeedFast
		{
			get { return m_SpeedFast; }
			set { m_SpeedFast = value; }
		}

		private int m_SpeedMax;
		public int SpeedMax
		{
			get { return m_SpeedMax; }
			set { m_SpeedMax = value; }
		}

		public int SpeedMin
		{
			get { return m_SpeedMin; }
			set { m_SpeedMin = value; }
		}

		/// <summary>
		/// This field and m_ValueClean are declared apart from their properties; their defaults
		/// come from the constructor.
		/// </summary>
		private int m_SpeedClean;

		private int m_ValueMin;
		public int ValueClean
		{
			get { return m_ValueClean; }
			set { m_ValueClean = value; }
		}
		private int m_ValueSlow;
		public int ValueSlow
		{
			get { return m_ValueSlow; }
			set { m_ValueSlow = value; }
		}

		private int m_ValueMedium;
		public int ValueMedium
		{
			get { return m_ValueMedium; }
			set { m_ValueMedium = value; }
		}

		private int m_ValueFast;
		public int ValueFast
		{
			get { return m_ValueFast; }
			set { m_ValueFast = value; }
		}

		private int m_ValueMax;
		public int ValueMax
		{
			get { return m_ValueMax; }
			set { m_ValueMax = value; }
		}

		public int ValueMin
		{
			get { return m_ValueMin; }
			set { m_ValueMin = value; }
		}

		private int m_ValueClean;

        #endregion

		/// <summary>
		/// The default points are 30→2048, 60→4000, 90→8000, 120→12000 and 600→60000, with the
		/// Clean pair at 400→50000.
		/// </summary>
		public DALVEVIK_SampleSpeed()
		{
			 m_SpeedMin=30;
             m_SpeedSlow=60;
             m_SpeedMedium=90;
             m_SpeedFast=120;
             m_SpeedMax=600;
             m_SpeedClean=400;
             m_ValueMin=2048;
             m_ValueSlow=4000;
             m_ValueMedium=8000;
             m_ValueFast=12000;
             m_ValueMax=60000;
             m_ValueClean= 50000;
        }

		/// <summary>
		/// Slow, Medium and Fast must rise strictly. Min may equal Slow and Max may equal Fast.
		/// </summary>
		public bool CheckData()
		{
			if ( m_ValueMax < m_ValueFast )
				return false;
			if ( m_ValueFast <= m_ValueMedium )
				return false;
			if ( m_ValueMedium <= m_ValueSlow )
				return false;
			if ( m_ValueSlow < m_ValueMin )
				return false;
			if ( m_SpeedMax < m_SpeedFast )
				return false;
			if ( m_SpeedFast <= m_SpeedMedium )
				return false;
			if ( m_SpeedMedium <= m_SpeedSlow )
				return false;
			if ( m_SpeedSlow < m_SpeedMin )
				return false;

			return true;
		}

		/// <summary>
		/// Exact Fast, Medium and Slow speeds return their stored values without interpolating.
		/// </summary>
		public int GetSpeedValue( int nSpeed )
		{
			if ( nSpeed == m_SpeedFast )
				return m_ValueFast;

			if ( nSpeed == m_SpeedMedium )
				return m_ValueMedium;

			if ( nSpeed == m_SpeedSlow )
				return m_ValueSlow;

			// With the defaults, speed 45 gives a ratio of 15/30 = 0.5, so 2048 + 1952 * 0.5 =
			// 3024. A speed below Min gives a negative ratio, so speed 0 gives 96.
			if ( nSpeed < m_SpeedSlow )
			{
				float nFrom = nSpeed - m_SpeedMin;
				float nTo = m_SpeedSlow - m_SpeedMin;
				float fRatio = 0.0f;
				// nTo is zero when Min equals Slow, which CheckData allows. The ratio then stays 0
				// and the result is ValueMin.
				if ( nTo != 0 )
				{
					fRatio = nFrom / nTo;
				}

				float fValue = m_ValueMin + ( ( m_ValueSlow - m_ValueMin ) * fRatio );
				return (int)fValue;
			}
			else if ( nSpeed < m_SpeedMedium )
			{
				// With the defaults, speed 75 gives 4000 + 4000 * 0.5 = 6000.
				float nFrom = nSpeed - m_SpeedSlow;
				float nTo = m_SpeedMedium - m_SpeedSlow;
				float fRatio = 0.0f;
				if ( nTo != 0 )
				{
					fRatio = nFrom / nTo;
				}

				float fValue = m_ValueSlow + ( ( m_ValueMedium - m_ValueSlow ) * fRatio );
				return (int)fValue;
			}
			else if ( nSpeed < m_SpeedFast )
			{
				float nFrom = nSpeed - m_SpeedMedium;
				float nTo = m_SpeedFast - m_SpeedMedium;
				float fRatio = 0.0f;
				if ( nTo != 0 )
				{
					fRatio = nFrom / nTo;
				}

				float fValue = m_ValueMedium + ( ( m_ValueFast - m_ValueMedium ) * fRatio );
				return (int)fValue;
			}
			else
			{
				// With the defaults, speed 360 gives a ratio of 240/480 = 0.5, so 12000 + 48000 *
				// 0.5 = 36000. Speeds past Max extrapolate above ValueMax.
				float nFrom = nSpeed - m_SpeedFast;
				float nTo = m_SpeedMax - m_SpeedFast;
				float fRatio = 0.0f;
				if ( nTo != 0 )
				{
					fRatio = nFrom / nTo;
				}

				float fValue = m_ValueFast + ( ( m_ValueMax - m_ValueFast ) * fRatio );
				return (int)fValue;
			}
		}

        /// <summary>
        /// Compares all twelve stored fields, Clean included, and returns false at the first
        /// difference.
        /// </summary>
        public bool IsEqual(DALVEVIK_SampleSpeed sampleSpeed)
        {
            if (m_SpeedMin != sampleSpeed.m_SpeedMin)
            {
                return false;
            }
            if (m_SpeedSlow != sampleSpeed.m_SpeedSlow)
            {
                return false;
            }
            if (m_SpeedMedium != sampleSpeed.m_SpeedMedium)
            {
                return false;
            }
            if (m_SpeedFast != sampleSpeed.m_SpeedFast)
            {
                return false;
            }
            if (m_SpeedMax != sampleSpeed.m_SpeedMax)
            {
                return false;
            }
            if (m_SpeedClean != sampleSpeed.m_SpeedClean)
            {
                return false;
            }
            if (m_ValueMin != sampleSpeed.m_ValueMin)
            {
                return false;
            }
            if (m_ValueSlow != sampleSpeed.m_ValueSlow)
            {
                return false;
            }
            if (m_ValueMedium != sampleSpeed.m_ValueMedium)
            {
                return false;
            }
            if (m_ValueFast != sampleSpeed.m_ValueFast)
            {
                return false;
            }
            if(m_ValueMax != sampleSpeed.m_ValueMax)
            {
                return false;
            }
            if (m_ValueClean != sampleSpeed.m_ValueClean)
            {
                return false;
            }


            return true;
        }
	}
}
