/*
 * Extends the loader settings with a plate's center point, four corner well settings and two
 * carousel positions. System values are the base ones plus Center, and customer values are the
 * four corners. Copy takes both sets together with the carousel positions, and Clone routes
 * through that Copy.
 */
using System;
using System.Drawing;
using System.Text;

namespace BeldeVel.HardWare
{
    [Serializable]
    public class DALVEVIK_UniversalLoaderPlateSetting : DALVEVIK_UniversalLoaderSetting
    {
        #region Members
        /// <summary>
        /// Point is a value type, so assigning it copies the coordinates, and later edits to the
        /// source never leak in.
        /// </summary>
        private Point m_center = new Point(0, 0);

        /// <summary>
        /// Each corner gets its own instance at construction. The copy methods copy into these
        /// instances rather than replacing them, so the corner properties must not be null when a
        /// copy runs.
        /// </summary>
        private DALVEVIK_WellSetting m_topLeft = new DALVEVIK_WellSetting();
        private DALVEVIK_WellSetting m_topRight = new DALVEVIK_WellSetting();
        private DALVEVIK_WellSetting m_bottomLeft = new DALVEVIK_WellSetting();
        private DALVEVIK_WellSetting m_bottomRight = new DALVEVIK_WellSetting();

        /// <summary>
        /// Not serialized, and with no restore hook here, so both come back as 0 after
        /// deserialization.
        /// </summary>
        [NonSerialized]
        private int m_carouselXPos = 0;

        [NonSerialized]
        private int m_carouselBarcodePos = 0;
        #endregion

        #region Properties
        public int CarouselXPos
        {
            get { return m_carouselXPos; }
            set { m_carouselXPos = value; }
        }

        public int CarouselBarcodePos
        {
            get { return m_carouselBarcodePos; }
            set { m_carouselBarcodePos = value; }
        }

        public Point Center
        {
            get { return m_center; }
            set { m_center = value; }
        }

        public DALVEVIK_WellSetting TopLeft
        {
            get { return m_topLeft; }
            set { m_topLeft = value; }
        }

        public DALVEVIK_WellSetting TopRight
        {
            get { return m_topRight; }
            set { m_topRight = value; }
        }

        public DALVEVIK_WellSetting BottomLeft
        {
            get { return m_bottomLeft; }
            set { m_bottomLeft = value; }
        }

        public DALVEVIK_WellSetting BottomRight
        {
            get { return m_bottomRight; }
            set { m_bottomRight = value; }
        }
        #endregion

        #region Methods

        public void Copy(DALVEVIK_UniversalLoaderPlateSetting setting)
        {
            if (setting == null)
            {
                return;
            }

            // The base Copy takes the carrier type, the use flag and the system values.
            base.Copy(setting);

            this.m_center = setting.m_center;

            this.m_topLeft.Copy(setting.TopLeft);
            this.m_topRight.Copy(setting.TopRight);
            this.m_bottomLeft.Copy(setting.BottomLeft);
            this.m_bottomRight.Copy(setting.BottomRight);

            this.m_carouselXPos = setting.CarouselXPos;
            this.m_carouselBarcodePos = setting.CarouselBarcodePos;
        }

        public bool CopySystemSetting(DALVEVIK_UniversalLoaderPlateSetting setting)
        {
            if (setting == null)
            {
                return false;
            }

            bool changed = base.CopySystemSetting(setting);

            // Point equality compares X and Y, so only a real move of the center counts as a
            // change.
            if (this.m_center != setting.m_center)
            {
                this.m_center = setting.m_center;
                changed = true;
            }

            return changed;
        }

        public override DALVEVIK_UniversalLoaderSetting Clone()
        {
            DALVEVIK_UniversalLoaderPlateSetting setting = new DALVEVIK_UniversalLoaderPlateSetting();
            setting.Copy(this);
            return setting;
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine(base.ToString());
            sb.AppendLine("Center:" + this.m_center);

            // The corner text comes from DALVEVIK_WellSetting's own string form.
            sb.AppendLine("Top Left:" + this.m_topLeft);
            sb.AppendLine("Top Right:" + this.m_topRight);
            sb.AppendLine("Bottom Left:" + this.m_bottomLeft);
            sb.AppendLine("Bottom Right:" + this.m_bottomRight);

            return sb.ToString();
        }

        /// <summary>
        /// Touches only the corner wells and reports nothing. Center and the carousel positions are
        /// left alone.
        /// </summary>
        public void CopyCustomerSetting(DALVEVIK_UniversalLoaderPlateSetting other)
        {
            if (other == null)
                return;

            this.TopLeft.Copy(other.TopLeft);
            this.TopRight.Copy(other.TopRight);
            this.BottomLeft.Copy(other.BottomLeft);
            this.BottomRight.Copy(other.BottomRight);
        }
        #endregion
    }
}
