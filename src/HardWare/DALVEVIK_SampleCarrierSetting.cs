/*
 * Holds one sample carrier's placement settings: its type and use flag, mixing and sampling
 * heights, sampling shift, time limit, and one DALVEVIK_WellSetting for each of the four corner
 * tubes. Serialization hooks stamp a version number on save. On load they fill in values that
 * older saved data lacks, so IsEqual and the Copy methods find four corner settings on any loaded
 * object. IsEqual compares every setting. Copy overwrites all of them, Copy_Info keeps this
 * carrier's own type and use flag, and Copy_WellSetting touches only the four corners. All three
 * Copy methods return false and change nothing when given null.
 */
using BeldeVel.HardWare;
using System;
using System.Runtime.Serialization;

namespace BeldeVel.HardWare
{
    [Serializable]
    public class DALVEVIK_SampleCarrierSetting
    {
        /// <summary>
        /// Written into m_Version just before each save, so any object saved by this code reads
        /// back with a nonzero version.
        /// </summary>
        const int CONST_Version = 1;
        /// <summary>
        /// Marked optional so data saved before this field existed still loads; such data leaves
        /// m_Version at 0, which InitializeWell treats as old data.
        /// </summary>
        [OptionalField(VersionAdded = 3)]
        private int m_Version;

        public bool Use { get; set; }

        public EnumSampleCarrierType SampleCarrierType { get; set; }

        public int MixingPosition_Z { get; set; }

        public int SamplingPosition_Z { get; set; }

        /// <summary>
        /// 最大使用时间，单位为秒，值为0时不能使用
        /// </summary>
        /// <remarks>
        /// 初始化为20
        /// </remarks>
        private int m_MaxExeculeSeconds = 20;
        /// <summary>
        /// 获取或设置最大使用时间，单位为秒，值为0时不能使用
        /// </summary>
        public int MaxExeculeSeconds
        {
            get { return m_MaxExeculeSeconds; }
            set { m_MaxExeculeSeconds = value; }
        }

        /// <summary>
        /// Old saved data that lacks this field loads it as 0, because deserialization does not run
        /// field initializers; InitializeWell puts back the default of 2 when the version is 0.
        /// </summary>
        [OptionalField(VersionAdded=3)]
        private int m_SamplingPositionShift = 2;
        /// <summary>
        /// 获取或设置走到吸样位的偏移量
        /// </summary>
        public int SamplingPositionShift
        {
            get { return m_SamplingPositionShift; }
            set { m_SamplingPositionShift = value; }
        }

        /// <summary>
        /// 获取或设置混匀铁架混匀高度与吸样高度之间的偏移量
        /// </summary>
        /// <remarks>
        /// 在确定的流程下，有$MixingPosition_Z = SamplingPosition_Z$
        /// 
        /// 由于要求保证兼容旧版本，此量作为单独增加量，在旧版本文件下读取时注意确定
        /// </remarks>
        [OptionalField(VersionAdded = 2)]
        private int m_MixingPosition_Offset;
        /// <summary>
        /// 获取或设置混匀铁架混匀高度与吸样高度之间的偏移量
        /// </summary>
        public int MixingPosition_Offset
        {
            get { return m_MixingPosition_Offset; }
            set { m_MixingPosition_Offset = value; }
        }

        /// <summary>
        /// 获取或设置左上角试管吸样设置
        /// </summary>
        [OptionalField(VersionAdded = 2)]
        private DALVEVIK_WellSetting m_TopLeft = new DALVEVIK_WellSetting();
        /// <summary>
        /// 获取或设置左上角试管吸样设置
        /// </summary>
        public DALVEVIK_WellSetting TopLeft
        {
            // Returns the stored object itself, so changes made through it change this carrier's
            // corner setting directly.
            get { return m_TopLeft; }
            set { m_TopLeft = value; }
        }

        /// <summary>
        /// 获取或设置右上角试管吸样设置
        /// </summary>
        [OptionalField(VersionAdded = 2)]
        private DALVEVIK_WellSetting m_TopRight = new DALVEVIK_WellSetting();
        /// <summary>
        /// 获取或设置右上角试管吸样设置
        /// </summary>
        public DALVEVIK_WellSetting TopRight
        {
            get { return m_TopRight; }
            set { m_TopRight = value; }
        }

        /// <summary>
        /// 获取或设置左下角试管吸样设置
        /// </summary>
        [OptionalField(VersionAdded = 2)]
        private DALVEVIK_WellSetting m_BottomLeft = new DALVEVIK_WellSetting();
        /// <summary>
        /// 获取或设置左下角试管吸样设置
        /// </summary>
        public DALVEVIK_WellSetting BottomLeft
        {
            get { return m_BottomLeft; }
            set { m_BottomLeft = value; }
        }

        /// <summary>
        /// 获取或设置右下角试管吸样设置
        /// </summary>
        [OptionalField(VersionAdded = 2)]
        private DALVEVIK_WellSetting m_BottomRight = new DALVEVIK_WellSetting();
        /// <summary>
        /// 获取或设置右下角试管吸样设置
        /// </summary>
        public DALVEVIK_WellSetting BottomRight
        {
            get { return m_BottomRight; }
            set { m_BottomRight = value; }
        }

        /// <summary>
        /// Runs just before this object is written, so the saved stream carries CONST_Version
        /// however the object was built or loaded.
        /// </summary>
        [OnSerializing]
        void UpdateVersion(StreamingContext c)
        {
            m_Version = CONST_Version;
        }

        /// <summary>
        /// Runs after all fields are read back. Deserialization runs no constructor or field
        /// initializer, so fields missing from older saved data come back as 0 or null and are
        /// repaired here.
        /// </summary>
        [OnDeserialized]
        void InitializeWell(StreamingContext c)
        {
            // Version 0 means the data predates m_Version, so the sampling shift gets its default
            // of 2 instead of the 0 it loaded with.
            if (m_Version == 0)
            {
                m_SamplingPositionShift = 2;
            }

            //若试管铁架为旧版本读取的，直接使用旧的参数
            if (m_TopLeft == null)
            {
                // A null TopLeft marks data saved before the corner settings existed, and the
                // offset is then derived from the two old heights, e.g. SamplingPosition_Z 500 and
                // MixingPosition_Z 480 give 20. Data that already has TopLeft keeps its saved
                // offset.
                m_MixingPosition_Offset = SamplingPosition_Z - MixingPosition_Z;

                m_TopLeft = new DALVEVIK_WellSetting();
                // Each missing corner starts at the carrier-wide sampling height, so old data
                // samples every tube at the height it used before.
                m_TopLeft.SamplingPosition_Z = SamplingPosition_Z;
            }
            // Each corner is checked on its own, so a stream carrying only some of them still ends
            // with all four set.
            if (m_TopRight == null)
            {
                m_TopRight = new DALVEVIK_WellSetting();
                m_TopRight.SamplingPosition_Z = SamplingPosition_Z;
            }
            if (m_BottomLeft == null)
            {
                m_BottomLeft = new DALVEVIK_WellSetting();
                m_BottomLeft.SamplingPosition_Z = SamplingPosition_Z;
            }
            if (m_BottomRight == null)
            {
                m_BottomRight = new DALVEVIK_WellSetting();
                m_BottomRight.SamplingPosition_Z = SamplingPosition_Z;
            }
        }

        /// <summary>
        /// 构造函数，初始化新参数
        /// </summary>
        public DALVEVIK_SampleCarrierSetting()
        {
            // Marks new objects as current; UpdateVersion sets the same value again before any
            // save.
            m_Version = CONST_Version;
        }

        /// <summary>
        /// 比较函数，用于准确的比较新增的参数
        /// </summary>
        public bool IsEqual(DALVEVIK_SampleCarrierSetting sampleCarrierSetting)
        {
            //用基础参数来判定是否相等
            if (this.Use != sampleCarrierSetting.Use)
                return false;
            // The checks stop at the first difference. Unlike the Copy methods, IsEqual has no
            // null guard, so a null argument throws on the Use check above.
            if (this.SampleCarrierType != sampleCarrierSetting.SampleCarrierType)
                return false;
            if (this.MixingPosition_Z != sampleCarrierSetting.MixingPosition_Z)
                return false;

            if (this.SamplingPositionShift != sampleCarrierSetting.SamplingPositionShift)
                return false;

            if (this.SamplingPosition_Z != sampleCarrierSetting.SamplingPosition_Z)
                return false;
            if (this.MaxExeculeSeconds != sampleCarrierSetting.MaxExeculeSeconds)
                return false;

            // Reads the other object's private field directly, which is allowed within the same
            // class and gives the same value as its MixingPosition_Offset property.
            if (this.MixingPosition_Offset != sampleCarrierSetting.m_MixingPosition_Offset)
                return false;

            // Corner comparison is left to DALVEVIK_WellSetting.IsEqual. The corners are non-null
            // after construction or loading unless a caller has assigned null through the corner
            // properties.
            if (!this.TopLeft.IsEqual(sampleCarrierSetting.TopLeft))
                return false;
            if (!this.TopRight.IsEqual(sampleCarrierSetting.TopRight))
                return false;
            if (!this.BottomLeft.IsEqual(sampleCarrierSetting.BottomLeft))
                return false;
            if (!this.BottomRight.IsEqual(sampleCarrierSetting.BottomRight))
                return false;


            return true;
        }

        /// <summary>
        /// 复制函数，用于复制所有参数
        /// </summary>
        public bool Copy(DALVEVIK_SampleCarrierSetting sampleCarrierSetting)
        {
            // Returns false on null before touching anything, so a failed call leaves this carrier
            // unchanged.
            if (sampleCarrierSetting == null)
                return false;

            //基础参数复制
            this.Use = sampleCarrierSetting.Use;
            this.SampleCarrierType = sampleCarrierSetting.SampleCarrierType;
            this.MixingPosition_Z = sampleCarrierSetting.MixingPosition_Z;

            this.SamplingPositionShift = sampleCarrierSetting.SamplingPositionShift;

            this.SamplingPosition_Z = sampleCarrierSetting.SamplingPosition_Z;
            this.MaxExeculeSeconds = sampleCarrierSetting.MaxExeculeSeconds;

            this.MixingPosition_Offset = sampleCarrierSetting.MixingPosition_Offset;

            // Copies into this carrier's existing corner objects instead of taking the source's
            // references, so this method never makes two carriers share a corner instance.
            this.TopLeft.Copy(sampleCarrierSetting.TopLeft);
            this.TopRight.Copy(sampleCarrierSetting.TopRight);
            this.BottomLeft.Copy(sampleCarrierSetting.BottomLeft);
            this.BottomRight.Copy(sampleCarrierSetting.BottomRight);


            return true;
        }

        /// <summary>
        /// 复制相关信息,除开固有的参数,如类型、是否使用等
        /// </summary>
        public bool Copy_Info(DALVEVIK_SampleCarrierSetting sampleCarrierSetting)
        {
            // Works like Copy except that Use and SampleCarrierType keep their current values, so
            // the carrier keeps its type and use flag while taking positions and timing from the
            // other.
            if (sampleCarrierSetting == null)
                return false;

            //基础参数复制
            this.MixingPosition_Z = sampleCarrierSetting.MixingPosition_Z;

            this.SamplingPositionShift = sampleCarrierSetting.SamplingPositionShift;

            this.SamplingPosition_Z = sampleCarrierSetting.SamplingPosition_Z;
            this.MaxExeculeSeconds = sampleCarrierSetting.MaxExeculeSeconds;

            this.MixingPosition_Offset = sampleCarrierSetting.MixingPosition_Offset;

            this.TopLeft.Copy(sampleCarrierSetting.TopLeft);
            this.TopRight.Copy(sampleCarrierSetting.TopRight);
            this.BottomLeft.Copy(sampleCarrierSetting.BottomLeft);
            this.BottomRight.Copy(sampleCarrierSetting.BottomRight);


            return true;
        }

        /// <summary>
        /// 仅复制孔位信息
        /// </summary>
        public bool Copy_WellSetting(DALVEVIK_SampleCarrierSetting sampleCarrierSetting)
        {
            if (sampleCarrierSetting == null)
                return false;

            // Only the four corner settings change; heights, shift, offset and time limit stay as
            // they were.
            this.TopLeft.Copy(sampleCarrierSetting.TopLeft);
            this.TopRight.Copy(sampleCarrierSetting.TopRight);
            this.BottomLeft.Copy(sampleCarrierSetting.BottomLeft);
            this.BottomRight.Copy(sampleCarrierSetting.BottomRight);


            return true;
        }
    }
}
