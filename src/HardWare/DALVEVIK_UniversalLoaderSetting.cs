/*
 * Holds the sample loader settings shared by carousel and plate loaders. They split into system
 * values (the execution time limit and the circle step) and per-instance values (carrier type, use
 * flag and bay status). Copy transfers everything except the bay status. CopySystemSetting
 * transfers only the system values and reports whether any changed, and Clone builds a fresh
 * object through Copy. Subclasses overload Copy and CopySystemSetting and override Clone, so each
 * layer adds its own fields.
 */
using System;
using System.Runtime.Serialization;
using System.Text;

namespace BeldeVel.HardWare
{
    [Serializable]
    public class DALVEVIK_UniversalLoaderSetting
    {

        #region Members
        /// <summary>
        /// The four fields marked NonSerialized are not saved, and field initializers do not run
        /// during deserialization. OnDeserialized therefore restores the two system defaults, while
        /// the bay status fields come back as 0.
        /// </summary>
        [NonSerialized]
        private int m_maxExecuteMilliSeconds = 20000;

        [NonSerialized]
        private int m_circleStep = 1320;

        [NonSerialized]
        private int m_MoveToBayStatus_X = 0;
        [NonSerialized]
        private int m_MoveToBayStatus_Position = 0;
        private EnumSampleCarrierType m_sampleCarrierType;

        private bool m_use;

        #endregion

        #region Serialize / Deserialize
        /// <summary>
        /// Puts back 20000 and 1320 after a load, since those values are never read from the
        /// stream.
        /// </summary>
        [OnDeserialized]
        public void OnDeserialized(StreamingContext context)
        {
            m_maxExecuteMilliSeconds = 20000;
            m_circleStep = 1320;
        }
        #endregion

        #region Properties
        public int MaxExecuteMilliSeconds
        {
            get { return m_maxExecuteMilliSeconds; }
            set { m_maxExecuteMilliSeconds = value; }
        }

        public int CircleStep
        {
            get { return m_circleStep; }
            set { m_circleStep = value; }
        }

        public int MoveToBayStatus_X
        {
            get { return m_MoveToBayStatus_X; }
            set { m_MoveToBayStatus_X = value; }
        }

        public int MoveToBayStatus_Position
        {
            get { return m_MoveToBayStatus_Position; }
            set { m_MoveToBayStatus_Position = value; }
        }

        public EnumSampleCarrierType SampleCarrierType
        {
            get { return m_sampleCarrierType; }
            set { m_sampleCarrierType = value; }
        }

        public bool Use
        {
            get { return m_use; }
            set { m_use = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Null is ignored. The bay status fields are left as they were, so a clone starts with
        /// both at 0.
        /// </summary>
        public void Copy(DALVEVIK_UniversalLoaderSetting setting)
        {
            if (setting == null)
            {
                return;
            }

            this.m_sampleCarrierType = setting.SampleCarrierType;
            this.m_use = setting.Use;

            this.m_maxExecuteMilliSeconds = setting.MaxExecuteMilliSeconds;
            this.m_circleStep = setting.CircleStep;
        }

        /// <summary>
        /// Returns true if at least one system value differed, and assigns only the values that
        /// differ. For example, an equal circle step and a different time limit give true, with
        /// only the time limit assigned. Null gives false.
        /// </summary>
        public bool CopySystemSetting(DALVEVIK_UniversalLoaderSetting setting)
        {
            if (setting == null)
            {
                return false;
            }

            bool changed = false;

            if (this.m_maxExecuteMilliSeconds != setting.MaxExecuteMilliSeconds)
            {
                this.m_maxExecuteMilliSeconds = setting.MaxExecuteMilliSeconds;
                changed = true;
            }

            if (this.m_circleStep != setting.CircleStep)
            {
                this.m_circleStep = setting.CircleStep;
                changed = true;
            }

            return changed;
        }

        public virtual DALVEVIK_UniversalLoaderSetting Clone()
        {
            DALVEVIK_UniversalLoaderSetting setting = new DALVEVIK_UniversalLoaderSetting();
            setting.Copy(this);
            return setting;
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("Carrier Type:" + this.m_sampleCarrierType);
            sb.AppendLine("In Use:" + this.m_use);
            sb.AppendLine("Max executing (ms):" + this.m_maxExecuteMilliSeconds);
            sb.AppendLine("Circle steps:" + this.m_circleStep);

            sb.AppendLine("Move to bay X:" + this.m_MoveToBayStatus_X);
            sb.AppendLine("Move to bay position:" + this.m_MoveToBayStatus_Position);

            return sb.ToString();
        }
        #endregion
    }
}
