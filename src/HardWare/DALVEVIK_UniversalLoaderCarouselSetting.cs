/*
 * Extends the loader settings with carousel positions, lift and probe steps, and hole numbers.
 * System values are the base ones plus BarCodePosition_Hole and CarouselSingleTube_Hole. Customer
 * values are the remaining positions and steps, and Copy takes both sets. HoleCount and
 * ReadBarcode_RotateSpeed are copied by none of the three methods, so a clone keeps its defaults
 * for those.
 */
using System;
using System.Runtime.Serialization;
using System.Text;

namespace BeldeVel.HardWare
{
    [Serializable]
    public class DALVEVIK_UniversalLoaderCarouselSetting : DALVEVIK_UniversalLoaderSetting
    {
        #region Members
        /// <summary>
        /// These three fields are not serialized. OnDeserialized below restores 32, 1 and 24, so
        /// values set at run time are lost across a save and load.
        /// </summary>
        [NonSerialized]
        private int m_holeCount = 32;
        [NonSerialized]
        private int m_readBarcode_RotateSpeed = 1;

        [NonSerialized]
        private int m_carouselSingleTube_Hole = 24;
        #endregion

        #region Serialize / Deserialize
        [OnDeserialized]
        public void OnDeserialized(StreamingContext context)
        {
            m_holeCount = 32;
            m_readBarcode_RotateSpeed = 1;
            m_carouselSingleTube_Hole = 24;
        }
        #endregion

        #region Properties
        public int CarouselSingleTube_Hole
        {
            get { return m_carouselSingleTube_Hole; }
            set { m_carouselSingleTube_Hole = value; }
        }

        public int HoleCount
        {
            get { return m_holeCount; }
            set { m_holeCount = value; }
        }

        public int ReadBarcode_RotateSpeed
        {
            get { return m_readBarcode_RotateSpeed; }
            set { m_readBarcode_RotateSpeed = value; }
        }

        public int BarCodePosition_Hole { get; set; }

        /// <summary>
        /// Computed as the tube barcode position plus a quarter of CircleStep, using integer
        /// division. With CircleStep 1320 and BarCodePosition_Tube 100 this gives 100 + 330 = 430,
        /// and CircleStep 1322 also adds 330.
        /// </summary>
        public int TubeExist_Position
        {
            get
            {
                return (this.BarCodePosition_Tube + this.CircleStep / 4);
            }
        }

        public int OriginalPosition_X { get; set; }
        public int BarCodePosition_Carousel { get; set; }
        public int BarCodePosition_Tube { get; set; }
        public int ReadBarcode_TubeLiftingStep { get; set; }
        public int Sampling_TubeLiftingStep { get; set; }
        public int Sampling_ProbeFallStep { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// This is an overload, not an override: called through a base-typed reference it resolves
        /// to the base Copy, and the carousel fields are skipped. base.Copy takes the shared
        /// fields.
        /// </summary>
        public void Copy(DALVEVIK_UniversalLoaderCarouselSetting setting)
        {
            if (setting == null)
            {
                return;
            }

            base.Copy(setting);

            this.OriginalPosition_X = setting.OriginalPosition_X;
            this.BarCodePosition_Carousel = setting.BarCodePosition_Carousel;
            this.BarCodePosition_Hole = setting.BarCodePosition_Hole;
            this.BarCodePosition_Tube = setting.BarCodePosition_Tube;
            this.ReadBarcode_TubeLiftingStep = setting.ReadBarcode_TubeLiftingStep;
            this.Sampling_TubeLiftingStep = setting.Sampling_TubeLiftingStep;
            this.Sampling_ProbeFallStep = setting.Sampling_ProbeFallStep;

            this.CarouselSingleTube_Hole = setting.CarouselSingleTube_Hole;
        }

        /// <summary>
        /// Starts from the base result, so a change in either layer makes the whole call return
        /// true. Null returns false without touching anything.
        /// </summary>
        public bool CopySystemSetting(DALVEVIK_UniversalLoaderCarouselSetting setting)
        {
            if (setting == null)
            {
                return false;
            }

            bool changed = base.CopySystemSetting(setting);

            if (this.BarCodePosition_Hole != setting.BarCodePosition_Hole)
            {
                this.BarCodePosition_Hole = setting.BarCodePosition_Hole;
                changed = true;
            }

            if (CarouselSingleTube_Hole != setting.CarouselSingleTube_Hole)
            {
                CarouselSingleTube_Hole = setting.CarouselSingleTube_Hole;
                changed = true;
            }

            return changed;
        }

        /// <summary>
        /// Copies the customer-adjustable positions and steps without reporting changes.
        /// BarCodePosition_Hole and CarouselSingleTube_Hole are left to CopySystemSetting.
        /// </summary>
        public void CopyCustomerSetting(DALVEVIK_UniversalLoaderCarouselSetting other)
        {
            if (other == null)
                return;

            this.OriginalPosition_X = other.OriginalPosition_X;
            this.BarCodePosition_Carousel = other.BarCodePosition_Carousel;

            this.BarCodePosition_Tube = other.BarCodePosition_Tube;
            this.ReadBarcode_TubeLiftingStep = other.ReadBarcode_TubeLiftingStep;
            this.Sampling_TubeLiftingStep = other.Sampling_TubeLiftingStep;
            this.Sampling_ProbeFallStep = other.Sampling_ProbeFallStep;
        }

        /// <summary>
        /// Resolves to the carousel Copy overload because the variable is typed as the derived
        /// class.
        /// </summary>
        public override DALVEVIK_UniversalLoaderSetting Clone()
        {
            DALVEVIK_UniversalLoaderCarouselSetting setting = new DALVEVIK_UniversalLoaderCarouselSetting();
            setting.Copy(this);
            return setting;
        }

        /// <summary>
        /// The base lines come first. Base ToString already ends with a newline, so AppendLine
        /// leaves a blank line between the sections.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine(base.ToString());
            sb.AppendLine("Original Position X:" + this.OriginalPosition_X);
            sb.AppendLine("Carousel Barcode Position:" + this.BarCodePosition_Carousel);
            sb.AppendLine("Hole Barcode Position:" + this.BarCodePosition_Hole);
            sb.AppendLine("Tube Barcode Position:" + this.BarCodePosition_Tube);
            sb.AppendLine("Tube Z for barcode:" + this.ReadBarcode_TubeLiftingStep);
            sb.AppendLine("Tube Z for sampling:" + this.Sampling_TubeLiftingStep);
            sb.AppendLine("Probe Z for sampling:" + this.Sampling_ProbeFallStep);
            sb.AppendLine("Hole No. for single mode:" + this.CarouselSingleTube_Hole);
            return sb.ToString();
        }
        #endregion
    }
}
