/*
 * Calibrates one laser. Digital drive values in DigitalValues map to currents in HighFrequency_mA
 * and LowFrequency_mA, and interpolation converts in either direction. GetHighFrequency and
 * GetLowFrequency build the list of selectable currents: a 16-entry table is doubled to 32, and
 * the list is cut at the maximum current. UpdateHighValueByCurrent and UpdateLowValueByCurrent
 * snap a requested current to that list and store the matching digital value. GetRealPower turns a
 * raw power reading into real power, and GetLaserPowerStatus classifies the Power reading. The
 * current tables are indexed alongside m_DigitalValues, so they must be at least as long.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace BeldeVel.HardWare
{
    [Serializable]
    public class DALVEVIK_Laser
    {
        /// <summary>
        /// Max current of hardware equipment 
        /// </summary>
        private const float CONST_FLOAT_MaxCurrent = 250f;

        /// <summary>
        /// GetFrequency_Interpolation expands a table only when it has exactly this many entries
        /// (16).
        /// </summary>
        private const int CONST_INT_32RanksCount = 16;

        /// <summary>
        /// The default table runs from 0 to 240 in steps of 16. The constructor and OnDeserialized
        /// assign this array by reference, so writing one element through DigitalValues changes it
        /// for every laser sharing it.
        /// </summary>
        [NonSerialized]
		public static int[] DigitalValues_16Ranks = { 0, 16, 32, 48, 64, 80, 96, 112, 128, 144, 160, 176, 192, 208, 224, 240 };
        
        private int[] m_DigitalValues;

		/// <summary>
		/// Holds the latest power reading that GetLaserPowerStatus checks. It is not serialized, so
		/// it is 0 after loading.
		/// </summary>
		[NonSerialized]
		private int m_Power;

		/// <summary>
		/// Thresholds read by GetLaserPowerStatus and compared by IsEqual.
		/// </summary>
		public int StandardPower = 50;
		public int ErrorPower = 5;
		public float LowPercentOfStadnardPower = 0.2f;
		public float HighPercentOfStadnardPower = 0.2f;

        #region Public Properties

		public int[] DigitalValues
		{
			get { return m_DigitalValues; }
			set { m_DigitalValues = value; }
		}

        public EnumLaser_ID ID { get; set; }

        public String Name { get; set; }

        public Boolean Use { get; set; }

        public Boolean On { get; set; }

        public int BoardNo { get; set; }

        public Int32 SerialNo { get; set; }

        public EnumPD_ID PD { get; set; }

        public Int32 FrequencyMax_mA { get; set; }

        public Single[] HighFrequency_mA { get; set; }

        public Single[] LowFrequency_mA { get; set; }

        public EnumLaserType LaserType { get; set; }
        public int PDGain { get; set; }

        public int QCPowerRange_From { get; set; }

        public int QCPowerRange_To { get; set; }

		/// <summary>
		/// The constructor resets both fields to 0, so new lasers start at 0. Deserialized lasers
		/// take their stored values.
		/// </summary>
		private int m_nHighValue = 112;
		private int m_nLowValue = 7;

		private float m_fPowerScale = 1.0f;

		public int Power
		{
			get { return m_Power; }
			set { m_Power = value; }
		}

		private float m_powerModifier = 1.0f;
		public float PowerModifier
		{
			get { return m_powerModifier; }
			set { m_powerModifier = value; }
		}

		public int HighValue
		{
			get { return m_nHighValue; }
			set { m_nHighValue = value; }
		}

		public int LowValue
		{
			get { return m_nLowValue; }
			set { m_nLowValue = value; }
		}

		public float MaxHighCurrent { get; set; }

		public float MaxLowCurrent { get; set; }

		/// <summary>
		/// True only for a 251-entry table; a null DigitalValues throws.
		/// </summary>
		public bool Is251RanksCurrent
		{
			get { return DigitalValues.GetLength(0) == 251; }
		}

		public float PowerScale
		{
			get { return m_fPowerScale; }
			set { m_fPowerScale = value; }
		}

		public float PowerIntercept { get; set; }

		private int m_stabilizationMilliseconds = 2000;
		public int StabilizationMilliseconds
		{
			get { return m_stabilizationMilliseconds; }
			set { m_stabilizationMilliseconds = value; }
		}

        #endregion

		/// <summary>
		/// Deserialization does not run the constructor, so missing fields arrive as 0 or null and
		/// are replaced here. A missing digital table also resets both maximum currents to 250.
		/// PDGain defaults to 8 here, against 1 in the constructor.
		/// </summary>
		[OnDeserialized]
		public void OnDeserialized( StreamingContext context )
		{
			if ( m_fPowerScale == 0 )
			{
                m_fPowerScale = 1.0f;
			}

			if(m_powerModifier == 0)
			{
				m_powerModifier = 1;
			}

			if(m_DigitalValues == null)
			{
				m_DigitalValues = DigitalValues_16Ranks;
				MaxHighCurrent = CONST_FLOAT_MaxCurrent;
				MaxLowCurrent = CONST_FLOAT_MaxCurrent;
			}

			if(m_stabilizationMilliseconds == 0)
			{
				m_stabilizationMilliseconds = 2000;
			}

            if (PDGain == 0)
                PDGain = 8;
		}

        public DALVEVIK_Laser()
        {
            m_DigitalValues = DigitalValues_16Ranks;
            HighFrequency_mA = new Single[m_DigitalValues.GetLength(0)];
            LowFrequency_mA = new Single[m_DigitalValues.GetLength(0)];
            BoardNo = 1;
            SerialNo = 0;
            FrequencyMax_mA = 130;
			
			m_nHighValue = 0;
			m_nLowValue = 0;
			MaxHighCurrent = CONST_FLOAT_MaxCurrent;
			MaxLowCurrent = CONST_FLOAT_MaxCurrent;

            LaserType = EnumLaserType.Type_Independent_PD;
            PDGain = 1;
            On = true;
        }

		/// <summary>
		/// When the laser is off, the status is always Normal. With the defaults (standard 50,
		/// error 5, low 0.2), a reading of 3 gives Error, 30 gives Warning because it is below 40,
		/// and 45 gives Normal.
		/// </summary>
		public EnumLaserPowerStatus GetLaserPowerStatus(bool bLaserOn)
		{
			EnumLaserPowerStatus ret = EnumLaserPowerStatus.Normal;
			if (bLaserOn)
			{
				if (Power < ErrorPower)
				{
					ret = EnumLaserPowerStatus.Error;
				}
				else if (Power < StandardPower * (1 - LowPercentOfStadnardPower))
				{
					ret = EnumLaserPowerStatus.Warning;
				}
			}
			return ret;
		}

		/// <summary>
		/// Doubles a 16-entry table to 32 entries. Entries 0 to 14 each emit themselves followed by
		/// the midpoint to the next entry. The last entry emits itself and then half a step beyond
		/// it. For example, if the last two entries are 200 and 220, positions 30 and 31 become 220
		/// and 230, and every value is rounded to two decimals. Tables of any other length are
		/// returned as the same array.
		/// </summary>
		private float[] GetFrequency_Interpolation( float[] Frequency )
		{
			int nCount = Frequency.GetLength(0);
			if ( nCount != CONST_INT_32RanksCount ) /* Not an interpolation(32Ranks count) */
			{
				return Frequency;
			}

			float[] fValues = new float[nCount * 2];

			float fBegin = 0.0f;
			float fEnd = 0.0f;
			float fStep = 0.0f;
			int nRankIdx = 2;

			for ( int i = 0 ; i < nCount ; i++ )
			{
				if ( i < nCount - 1 )
				{
					fBegin = Frequency[ i ];
					fEnd = Frequency[ i + 1 ];
					fStep = (fEnd - fBegin) / nRankIdx;
					for ( int j = 0 ; j < nRankIdx ; j++ )
					{
						fValues[ i * nRankIdx + j ] = (float)Math.Round( fBegin + fStep * j , 2 );
					}
				}
				else
				{
					fBegin = Frequency[ i - 1 ];
					fEnd = Frequency[ i ];
					fStep = (fEnd - fBegin) / nRankIdx;
					for ( int j = 0 ; j < nRankIdx ; j++ )
					{
						fValues[ i * nRankIdx + j ] = (float)Math.Round( fEnd + fStep * j , 2 );
					}
				}
			}

			return fValues;
		}

		public float[] GetHighFrequency()
        {
            float[] fFrequencys = GetFrequency_Interpolation(HighFrequency_mA);

            return CutArrayRange( fFrequencys , MaxHighCurrent );
		}

        public float[] GetLowFrequency()
        {
            float[] fFrequencys = GetFrequency_Interpolation(LowFrequency_mA);

            return CutArrayRange( fFrequencys , MaxLowCurrent );
        }

        /// <summary>
        /// Stops at the first value above max and drops everything after it, which assumes the
        /// values ascend. For example, [10, 20, 300, 40] with a max of 250 gives [10, 20].
        /// </summary>
        private float[] CutArrayRange( float[] datas , float max )
        {
            List<float> listValues = new List<float>(datas.GetLength(0));

            foreach ( float f in datas )
            {
                if ( f > max )
                {
                    break;
                }
                listValues.Add( f );
            }
            return listValues.ToArray();
        }
        
        /// <summary>Reads the current corresponding to a certain highvalue.</summary>
        /// <param name="nHighValue">High value [0-255].</param>
        /// <returns>Current in mA.</returns>
        public float GetHighValue_mA(int nHighValue) 
		{
			// Out-of-range inputs give 0. A value found in the digital table returns its current
			// directly; any other value is interpolated.
			if ( nHighValue < 0 || nHighValue > 255 )
			{
				return 0.0f;
			}
			int nLength = m_DigitalValues.GetLength(0);
			for ( int i = 0 ; i < nLength ; i++ )
			{
				if ( m_DigitalValues[ i ] == nHighValue )
				{
					return HighFrequency_mA[ i ];
				}
			}
			return GetValue_mA_Interpolation( nHighValue , m_DigitalValues , HighFrequency_mA );
		}
		
		/// <summary>Reads the current corresponding to a certain low value.</summary>
		/// <param name="nLowValue">Low value [0-255].</param>
		/// <returns>Current in mA.</returns>
		public float GetLowValue_mA(int nLowValue)
		{
			if ( nLowValue < 0 || nLowValue > 255 )
			{
				return 0.0f;
			}

			int nLength = m_DigitalValues.GetLength(0);
			for ( int i = 0 ; i < nLength ; i++ )
			{
				if ( m_DigitalValues[ i ] == nLowValue )
				{
					return LowFrequency_mA[ i ];
				}
			}
			return GetValue_mA_Interpolation( nLowValue , m_DigitalValues , LowFrequency_mA );
		}
		
		/// <summary>
		/// Converts a digital value to a current. Values below the first entry get the first
		/// current. Values strictly inside the table use the bracketing pair, which assumes
		/// DigitalValues ascends. For example, 40 lies between 32 (10 mA) and 48 (20 mA), so it
		/// gives 10 + 8 * 10 / 16 = 15 mA.
		/// </summary>
		private float GetValue_mA_Interpolation( int nValue , int[] DigitalValues , float[] Frequency_mA )
		{
			float fcurrentValue = 0.0f;
			int nFrom = 0;
			int nTo = 0;
			float fLow = 0.0f;
			float fHigh = 0.0f;

			int nLength = DigitalValues.GetLength( 0 );

			if ( nValue < DigitalValues[ 0 ] )
			{
				return Frequency_mA[ 0 ];
			}

			if ( nValue > DigitalValues[ 0 ] && nValue < DigitalValues[ nLength - 1 ] )
			{
				for ( int i = 0 ; i < nLength ; i++ )
				{
					if ( DigitalValues[ i ] > nValue )
					{
						nFrom = DigitalValues[ i - 1 ];
						fLow = Frequency_mA[ i - 1 ];
						nTo = DigitalValues[ i ];
						fHigh = Frequency_mA[ i ];
						break;
					}
				}
			}
			else
			{
				// Values at or past the last entry extend the line through the last two entries,
				// so the table needs at least two entries.
				nFrom = DigitalValues[ nLength - 2 ];
				fLow = Frequency_mA[ nLength - 2 ];
				nTo = DigitalValues[ nLength - 1 ];
				fHigh = Frequency_mA[ nLength - 1 ];
			}

			// A zero-width segment returns the lower current instead of dividing by zero.
			if ( nTo - nFrom != 0 )
			{
				fcurrentValue = fLow + ( ( nValue - nFrom ) * ( fHigh - fLow ) ) / ( nTo - nFrom );
			}
			else
			{
				fcurrentValue = fLow;
			}

			return fcurrentValue;
		}
		
		/// <summary>Reads the high-value corresponding to a certain current.</summary>
		/// <param name="fHighValue_mA">Current in mA.</param>
		/// <returns>High value [0-255].</returns>
		public int GetHighValue(float fHighValue_mA)
		{
			// The current must equal a table entry exactly as a float to match; anything else is
			// interpolated.
			int nLength = m_DigitalValues.GetLength( 0 );
			for ( int i = 0 ; i < nLength ; i++ )
			{
				if ( HighFrequency_mA[ i ] == fHighValue_mA )
				{
					return m_DigitalValues[ i ];
				}
			}
			return GetValue_Interpolation( fHighValue_mA , m_DigitalValues , HighFrequency_mA );
		}
		
		/// <summary>Reads the low-value corresponding to a certain current.</summary>
		/// <param name="fLowValue_mA">Current in mA.</param>
		/// <returns>Low value [0-255].</returns>
		public int GetLowValue(float fLowValue_mA)
		{
			int nLength = m_DigitalValues.GetLength( 0 );
			for ( int i = 0 ; i < nLength ; i++ )
			{
				if ( LowFrequency_mA[ i ] == fLowValue_mA )
				{
					return m_DigitalValues[ i ];
				}
			}
			return GetValue_Interpolation( fLowValue_mA , m_DigitalValues , LowFrequency_mA );
		}
		
		/// <summary>
		/// Inverse of GetValue_mA_Interpolation. It maps a current to a digital value and assumes
		/// the current table ascends.
		/// </summary>
		private int GetValue_Interpolation( float fFrequency_mA , int[] DigitalValues , float[] Frequency_mA )
		{
			int nValue = 0;
			int nFrom = 0;
			int nTo = 0;
			float fLow = 0.0f;
			float fHigh = 0.0f;

			int nLength = DigitalValues.GetLength( 0 );

			if ( fFrequency_mA < Frequency_mA[ 0 ] )
			{
				return DigitalValues[ 0 ];
			}

			if ( fFrequency_mA > Frequency_mA[ 0 ] && fFrequency_mA < Frequency_mA[ nLength - 1 ] )
			{
				for ( int i = 0 ; i < nLength ; i++ )
				{
					if ( Frequency_mA[ i ] > fFrequency_mA )
					{
						nFrom = DigitalValues[ i - 1 ];
						fLow = Frequency_mA[ i - 1 ];
						nTo = DigitalValues[ i ];
						fHigh = Frequency_mA[ i ];
						break;
					}
				}
			}
			else
			{
				nFrom = DigitalValues[ nLength - 2 ];
				fLow = Frequency_mA[ nLength - 2 ];
				nTo = DigitalValues[ nLength - 1 ];
				fHigh = Frequency_mA[ nLength - 1 ];
			}

			// A segment with no digital step or no current step returns the lower digital value.
			if ( nTo - nFrom != 0 && fHigh - fLow != 0 )
			{
				// For example, 15 mA between 32 (10 mA) and 48 (20 mA) gives 32 + 16 * 5 / 10 =
				// 40. The & 0xFC then clears the low two bits, so 43 becomes 40. Values above 255
				// are first held at 255, so 260 becomes 252. Exact table matches skip this mask.
				nValue = (int)( nFrom + ( nTo - nFrom ) * ( fFrequency_mA - fLow ) / ( fHigh - fLow ) );
				nValue = Math.Min( nValue , 0xFF ) & 0XFC; 
			}
			else
			{
				nValue = nFrom;
			}

			return nValue;
		}

		/// <summary>
		/// Calculate the actual power of the laser
		/// </summary>
		public float GetRealPower(int nPower)
		{
			// For example, nPower 100 with scale 0.5, intercept -2 and modifier 1 gives 48.00. The
			// result is rounded to two decimals with banker's rounding, and a negative result
			// becomes 0.
			double fRealPower = (nPower * PowerScale + PowerIntercept) * m_powerModifier;
			float fRet = (float)Math.Round(fRealPower, 2, MidpointRounding.ToEven);
			if (fRet < 0)
			{
				fRet = 0;
			}
			return fRet;
		}

		/// <summary>Returns the first digital value above the passed-in current, or the max low current.</summary>
		public int GetHigherLowCurrent(int current)
		{
			// With the default table and a max of 250, current 50 gives 64. Current 240 finds no
			// larger entry, so it falls back to the max, 250.
			int higherlimit = (int)MaxLowCurrent;
			foreach (int i in m_DigitalValues)
			{
                if (i > MaxLowCurrent)
                {
                    break;
                }
				if (i > current)
				{
					higherlimit = i;
					break;
				}
			}
			return higherlimit;
		}

		/// <summary>Returns the last digital value below the passed-in current, or the first digital value.</summary>
		public int GetLowerLowCurrent(int current)
		{
			// Returns the last entry strictly below current. Current 50 gives 48 and current 64
			// gives 48. Current 0 keeps the first entry, 0.
			int lowerlimit = m_DigitalValues[0];
			foreach (int i in m_DigitalValues)
			{
				if (i < current)
				{
					lowerlimit = i;
				}
				else
				{
					break;
				}
			}
			return lowerlimit;
		}

		/// <summary>
		/// Midpoints added by the doubling are not in HighFrequency_mA, so they go through
		/// interpolation and the 0xFC mask.
		/// </summary>
		public void UpdateHighValueByCurrent(float current)
		{
			float[] HighDatas = GetHighFrequency();

			float fvalue = GetNearestValue( HighDatas , current );

			HighValue = GetHighValue( fvalue );
		}


		public void UpdateLowValueByCurrent(float current)
		{
			float[] LowDatas = GetLowFrequency();

			float fvalue = GetNearestValue( LowDatas , current );

			LowValue = GetLowValue( fvalue );

		}

		/// <summary>
		/// Ties keep the first closest value because the comparison is strict. An empty array
		/// returns 0.
		/// </summary>
		private float GetNearestValue( float[] datas , float value )
		{
			float fPreValue = float.MaxValue;

			float fRetValue = 0.0f;

			float fError;
			foreach ( float fData in datas )
			{
				fError = Math.Abs( fData - value );
				if ( fError < fPreValue )
				{
					fPreValue = fError;
					fRetValue = fData;
				}
			}

			return fRetValue;
		}

        /// <summary>
        /// Compares identity, board, the current tables, the power thresholds, the scale and the
        /// intercept. On, PD, LaserType, PDGain, DigitalValues, the high and low values, the max
        /// currents and the modifier are not compared.
        /// </summary>
        public bool IsEqual( DALVEVIK_Laser laser )
        {
            if ( ID != laser.ID )
            {
                return false;
            }

            if ( !String.Equals( Name , laser.Name , StringComparison.Ordinal ) )
            {
                return false;
            }

            if ( Use != laser.Use )
            {
                return false;
            }

            if ( BoardNo != laser.BoardNo )
            {
                return false;
            }

            if ( SerialNo != laser.SerialNo )
            {
                return false;
            }

            if ( FrequencyMax_mA != laser.FrequencyMax_mA )
            {
                return false;
            }

            if ( HighFrequency_mA.Length != laser.HighFrequency_mA.Length )
            {
                return false;
            }
            for ( int i = 0 ; i < HighFrequency_mA.Length ; i++ )
            {
                if ( HighFrequency_mA[ i ] != laser.HighFrequency_mA[ i ] )
                {
                    return false;
                }
            }

            if ( LowFrequency_mA.Length != laser.LowFrequency_mA.Length )
            {
                return false;
            }
            for ( int i = 0 ; i < LowFrequency_mA.Length ; i++ )
            {
                if ( LowFrequency_mA[ i ] != laser.LowFrequency_mA[ i ] )
                {
                    return false;
                }
            }

			if ( StandardPower != laser.StandardPower )
				return false;
			if ( ErrorPower != laser.ErrorPower )
				return false;
			if ( LowPercentOfStadnardPower != laser.LowPercentOfStadnardPower )
				return false;
			if ( HighPercentOfStadnardPower != laser.HighPercentOfStadnardPower )
				return false;

			if (m_fPowerScale != laser.m_fPowerScale )
				return false;

			if (PowerIntercept != laser.PowerIntercept )
				return false;

			return true;
        }
    }
}
