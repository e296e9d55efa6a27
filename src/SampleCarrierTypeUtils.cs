/*
 * Converts sample carrier types to and from two text forms, a long display name and a short name,
 * using fixed string tables. Each conversion is a switch over the enum or over exact string
 * matches, so the long and short pairs round-trip for every real carrier type. Unknown text,
 * including null or text in a different case, maps back to None, and None maps to an empty string.
 */
namespace BeldeVel
{
    public class SampleCarrierTypeUtils
    {
        private static readonly string CONST_PLATE_WELL_384 = "384-well flat bottom";

        private static readonly string CONST_PLATE_WELL_96_V = "96-well V-bottom";

        private static readonly string CONST_PLATE_WELL_96_U = "96-well U-bottom";

        private static readonly string CONST_PLATE_WELL_96_FLAT = "96-well flat-bottom";

        private static readonly string CONST_PLATE_RACK_32_CAROUSEL = "Carousel";

        /// <summary>
        /// Short names are kept separately from the long ones; for the carousel both forms are the
        /// same text, so either lookup accepts it.
        /// </summary>
        private static readonly string CONST_PLATE_WELL_384_SHORT = "384flat";

        private static readonly string CONST_PLATE_WELL_96_V_SHORT = "V bottom";

        private static readonly string CONST_PLATE_WELL_96_U_SHORT = "U bottom";

        private static readonly string CONST_PLATE_WELL_96_FLAT_SHORT = "flat bottom";

        private static readonly string CONST_PLATE_RACK_32_CAROUSEL_SHORT = "Carousel";

        /// <summary>
        /// Returns the long name; End and any value outside the listed members hit no case and
        /// return an empty string, the same as None.
        /// </summary>
        public static string SampleCarrierTypeToString(EnumSampleCarrierType type)
        {
            string result = string.Empty;

            switch (type)
            {
                case EnumSampleCarrierType.Plate_Well_384:
                    result = CONST_PLATE_WELL_384;
                    break;
                case EnumSampleCarrierType.Plate_Well_96_flat:
                    result = CONST_PLATE_WELL_96_FLAT;
                    break;
                case EnumSampleCarrierType.Plate_Well_96_V:
                    result = CONST_PLATE_WELL_96_V;
                    break;
                case EnumSampleCarrierType.Plate_Well_96_U:
                    result = CONST_PLATE_WELL_96_U;
                    break;
                case EnumSampleCarrierType.Plate_Rack_32_Carousel:
                    result = CONST_PLATE_RACK_32_CAROUSEL;
                    break;
                case EnumSampleCarrierType.None:
                    result = string.Empty;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Inverse of SampleCarrierTypeToString, e.g. 96-well V-bottom gives Plate_Well_96_V. The
        /// match is exact and case-sensitive, so 96-Well V-Bottom falls to default; a null str
        /// passes the var pattern but equals no constant, so it also yields None.
        /// </summary>
        public static EnumSampleCarrierType StringToSampleCarrierType(string str)
        {
            EnumSampleCarrierType result = EnumSampleCarrierType.None;

            // Each case compares with the string == operator, which compares the text rather than
            // the references.
            switch (str)
            {
                case var s when s == CONST_PLATE_WELL_384:
                    result = EnumSampleCarrierType.Plate_Well_384;
                    break;
                case var s when s == CONST_PLATE_WELL_96_FLAT:
                    result = EnumSampleCarrierType.Plate_Well_96_flat;
                    break;
                case var s when s == CONST_PLATE_WELL_96_V:
                    result = EnumSampleCarrierType.Plate_Well_96_V;
                    break;
                case var s when s == CONST_PLATE_WELL_96_U:
                    result = EnumSampleCarrierType.Plate_Well_96_U;
                    break;
                case var s when s == CONST_PLATE_RACK_32_CAROUSEL:
                    result = EnumSampleCarrierType.Plate_Rack_32_Carousel;
                    break;
                default:
                    result = EnumSampleCarrierType.None;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Same mapping as SampleCarrierTypeToString but to the short names, e.g. Plate_Well_384
        /// gives 384flat; End and unlisted values give an empty string.
        /// </summary>
        public static string GetShotName(EnumSampleCarrierType type)
        {
            string result = string.Empty;

            switch (type)
            {
                case EnumSampleCarrierType.Plate_Well_384:
                    result = CONST_PLATE_WELL_384_SHORT;
                    break;
                case EnumSampleCarrierType.Plate_Well_96_flat:
                    result = CONST_PLATE_WELL_96_FLAT_SHORT;
                    break;
                case EnumSampleCarrierType.Plate_Well_96_V:
                    result = CONST_PLATE_WELL_96_V_SHORT;
                    break;
                case EnumSampleCarrierType.Plate_Well_96_U:
                    result = CONST_PLATE_WELL_96_U_SHORT;
                    break;
                case EnumSampleCarrierType.Plate_Rack_32_Carousel:
                    result = CONST_PLATE_RACK_32_CAROUSEL_SHORT;
                    break;
                case EnumSampleCarrierType.None:
                    result = string.Empty;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Inverse of GetShotName with the same exact, case-sensitive matching; any text not in the
        /// short-name table returns None.
        /// </summary>
        public static EnumSampleCarrierType GetTypeByShotName(string str)
        {
            EnumSampleCarrierType result = EnumSampleCarrierType.None;

            switch (str)
            {
                case var s when s == CONST_PLATE_WELL_384_SHORT:
                    result = EnumSampleCarrierType.Plate_Well_384;
                    break;
                case var s when s == CONST_PLATE_WELL_96_FLAT_SHORT:
                    result = EnumSampleCarrierType.Plate_Well_96_flat;
                    break;
                case var s when s == CONST_PLATE_WELL_96_V_SHORT:
                    result = EnumSampleCarrierType.Plate_Well_96_V;
                    break;
                case var s when s == CONST_PLATE_WELL_96_U_SHORT:
                    result = EnumSampleCarrierType.Plate_Well_96_U;
                    break;
                // Carousel is also the long name, so passing the long carousel name here still
                // gives Plate_Rack_32_Carousel, while the other long names return None.
                case var s when s == CONST_PLATE_RACK_32_CAROUSEL_SHORT:
                    result = EnumSampleCarrierType.Plate_Rack_32_Carousel;
                    break;
                default:
                    result = EnumSampleCarrierType.None;
                    break;
            }

            return result;
        }
    }
}
