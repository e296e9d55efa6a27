/*
 * Maps a requested detector gain to a detector voltage using a calibration table. The table is
 * held as parallel lists: ListGain holds raw gains, ListGainScaling holds those gains multiplied
 * by GainScaling, and ListDetect holds the voltage for each index. GetDetectorByGain clamps the
 * gain and then takes one of two paths. With an empty table it maps the gain linearly over the
 * fixed gain and detector ranges. Otherwise it returns an exact table match or interpolates
 * between neighbouring entries. ListGainScaling is not serialized, so OnDeserialized rebuilds it
 * after loading, once zero defaults are replaced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace BeldeVel.HardWare
{
    [Serializable]
    public class DALVEVIK_APDGain
    {
        /// <summary>
        /// Binary deserialization leaves this null until OnDeserialized rebuilds it. Nothing else
        /// in the class refills it when ListGain or GainScaling change after construction.
        /// </summary>
        [NonSerialized]
        private List<float> m_ListGainScaling;

        public DALVEVIK_APDGain()
        {
            HopVoltage = 0;
            RecommendationGain = 1;
            ListDetect = new List<int>();
            ListGain = new List<int>();
            GainScaling = 1.0f;

            m_ListGainScaling = new List<float>();
        }

        #region Public Properties
        
        public int ID { get; set; }

        public String Name { get; set; }

        public int HopVoltage { get; set; }

        public int RecommendationGain { get; set; }

        public List<Int32> ListDetect{ get; set; }

        public List<Int32> ListGain { get; set; }

        public List<Single> ListGainScaling
        {
            get { return m_ListGainScaling; }
            set { m_ListGainScaling = value; }
        }

        public float GainScaling { get; set; }

        [OnDeserialized]
        public void OnDeserialized( StreamingContext context )
        {
            // A zero in deserialized data is treated as unset and replaced with 1. This runs
            // before the rebuild below, so a zero scale cannot turn every scaled gain into 0.
            if ( RecommendationGain == 0 )
            {
                RecommendationGain = 1;
            }

            if ( GainScaling == 0 )
            {
                GainScaling = 1.0f;
            }

            // Each scaled entry is Gain * GainScaling. For example, a raw gain of 100 with a
            // scaling of 1.5 stores 150.
            if (m_ListGainScaling == null)
            {
                m_ListGainScaling = new List<float>();
                foreach (int gain in ListGain)
                {
                    m_ListGainScaling.Add(gain * GainScaling);
                }
            }
        }
        #endregion
        /// <summary>
        /// When bFluorencence is true and the clamped gain is below nGainDigital, the gain is
        /// raised to nGainDigital. The result carries the gain actually used, its voltage and a hop
        /// voltage.
        /// </summary>
        public APDGainInfo GetDetectorByGain( Int32 nGain , Int32 nGainDigital , Boolean bFluorencence )
        {
            
            // The lower clamp uses the fixed GainMin, not GetMinDigitalGain. The upper clamp uses
            // the last table entry when a table exists.
            if (nGain < DALVEVIK_GainDefine.GainMin)
            {
                nGain = DALVEVIK_GainDefine.GainMin;
            }
            if (nGain > GetMaxDigitalGain())
            {
                nGain = GetMaxDigitalGain();
            }
            // With no table, the voltage is the detector span times the gain's fraction of the
            // gain range, truncated to int, with HopVoltage 0. For example, a gain halfway through
            // the range gives half the span.
            if (ListGain.Count == 0)
            {
                double dDelta = DALVEVIK_GainDefine.DetectorMax - DALVEVIK_GainDefine.DetectorMin;
                double dOffset = nGain - DALVEVIK_GainDefine.GainMin;
                double dRate = dOffset / ( DALVEVIK_GainDefine.GainMax - DALVEVIK_GainDefine.GainMin );
                APDGainInfo gainInfo = new APDGainInfo();
                gainInfo.Gain = nGain;
                gainInfo.Voltage = (int)(dDelta * dRate);
                gainInfo.HopVoltage = 0;
                return gainInfo;
            }

            if (m_ListGainScaling == null)
            {
                throw new Exception("DALVEVIK_APDGain.ListGainScaling == null");
            }
            if (nGain < nGainDigital)
            {
                if (bFluorencence)
                    nGain = nGainDigital;
            }
            // The walk assumes ListGainScaling ascends and lines up with ListDetect by index. Both
            // must be at least as long as ListGain. A scaled gain within 0.01 of the request
            // counts as an exact match.
            for (int i = 0; i < ListGain.Count; i++)
            {
                if (Math.Abs(ListGainScaling[i] - nGain) < 0.01)
                {
                    APDGainInfo gainInfo = new APDGainInfo();
                    gainInfo.Gain = nGain;
                    gainInfo.Voltage = ListDetect[i];
                    gainInfo.HopVoltage = HopVoltage;
                    return gainInfo;
                }
                if (ListGainScaling[i] > nGain)
                {
                    // A gain below the first table entry gets the first voltage; it is not
                    // extrapolated.
                    if (i == 0)
                    {
                        APDGainInfo gainInfo = new APDGainInfo();
                        gainInfo.Gain = nGain;
                        gainInfo.Voltage = ListDetect[i];
                        gainInfo.HopVoltage = HopVoltage;
                        return gainInfo;
                    }
                    // Linear interpolation between entries i-1 and i. For example, scaled gains
                    // 100 and 200 with voltages 300 and 500 at gain 150 give rfrom 50, rto 100 and
                    // dvalue 200. The result is 300 + 0.5 * 200 = 400, truncated to int.
                    float rfrom = nGain - ListGainScaling[i - 1];
                    float rto = ListGainScaling[i] - ListGainScaling[i - 1];
                    float dvalue = ListDetect[i] - ListDetect[i - 1];
                    float ret = ListDetect[i-1] + (rfrom / rto) * dvalue;
                    {
                        APDGainInfo gainInfo = new APDGainInfo();
                        gainInfo.Gain = nGain;
                        gainInfo.Voltage = (int)ret;
                        gainInfo.HopVoltage = HopVoltage;
                        return gainInfo;
                    }
                }
            }
            {
                // A gain above every table entry gets the last voltage.
                APDGainInfo gainInfo = new APDGainInfo();
                gainInfo.Gain = nGain;
                gainInfo.Voltage = ListDetect[ListDetect.Count - 1];
                gainInfo.HopVoltage = HopVoltage;
                return gainInfo;
            }
        }


        /// <summary>
        /// Takes the last raw gain as the maximum, which assumes ListGain ascends. Math.Round uses
        /// banker's rounding, so 374.5 becomes 374.
        /// </summary>
        public int GetMaxDigitalGain()
        {
            int nGainMax = DALVEVIK_GainDefine.GainMax;
            if(ListGain.Count>0)
            {
                nGainMax = (int)Math.Round(ListGain[ListGain.Count - 1] * GainScaling);
            }
            return nGainMax;
        }

        /// <summary>
        /// Takes the first raw gain, scaled and rounded, or GainMin when the table is empty.
        /// </summary>
        public int GetMinDigitalGain()
        {
            int nGainMin = DALVEVIK_GainDefine.GainMin;
            if (ListGain.Count > 0)
            {
                nGainMin = (int)Math.Round(ListGain[0] * GainScaling);
            }
            return nGainMin;
        }
        
        /// <summary>
        /// Compares the stored settings in order and stops at the first difference. ListGainScaling
        /// is not compared, and a null argument throws.
        /// </summary>
        public bool IsEqual( DALVEVIK_APDGain apdGain )
        {
            if ( ID != apdGain.ID )
            {
                return false;
            }

            if ( !String.Equals( Name , apdGain.Name , StringComparison.Ordinal ) )
            {
                return false;
            }

            if ( HopVoltage != apdGain.HopVoltage )
            {
                return false;
            }

            if ( RecommendationGain != apdGain.RecommendationGain )
            {
                return false;
            }
            
            if ( ListDetect.Count != apdGain.ListDetect.Count )
            {
                return false;
            }
            else
            {
                for ( int i = 0 ; i < ListDetect.Count ; i++ )
                {
                    if ( ListDetect[ i ] != apdGain.ListDetect[ i ] )
                    {
                        return false;
                    }
                }
            }

            if ( ListGain.Count != apdGain.ListGain.Count )
            {
                return false;
            }
            else
            {
                for ( int i = 0 ; i < ListGain.Count ; i++ )
                {
                    if ( ListGain[ i ] != apdGain.ListGain[ i ] )
                    {
                        return false;
                    }
                }
            }

            if ( GainScaling != apdGain.GainScaling )
            {
                return false;
            }

            return true;
        }
    }
}
