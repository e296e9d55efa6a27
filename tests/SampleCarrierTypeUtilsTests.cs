/*
 * Job 13: sample carrier types to and from their long and short names.
 */
using System;
using System.Linq;
using BeldeVel;
using Xunit;

namespace BeldeVel.Tests
{
    public class SampleCarrierTypeUtilsTests
    {
        [Fact]
        public void EveryCarrierTypeRoundTripsThroughBothNames()
        {
            // None and End mark the ends of the enum and are not carrier types, which leaves five
            // real types.
            EnumSampleCarrierType[] types = Enum.GetValues(typeof(EnumSampleCarrierType)).Cast<EnumSampleCarrierType>()
                .Where(t => t != EnumSampleCarrierType.None && t != EnumSampleCarrierType.End).ToArray();
            Assert.Equal(5, types.Length);
            foreach (EnumSampleCarrierType type in types)
            {
                // Each type goes to its long name and back, and to its short name and back.
                Assert.Equal(type, SampleCarrierTypeUtils.StringToSampleCarrierType(SampleCarrierTypeUtils.SampleCarrierTypeToString(type)));
                Assert.Equal(type, SampleCarrierTypeUtils.GetTypeByShotName(SampleCarrierTypeUtils.GetShotName(type)));
            }
            Assert.Equal("96-well V-bottom", SampleCarrierTypeUtils.SampleCarrierTypeToString(EnumSampleCarrierType.Plate_Well_96_V));
            Assert.Equal("384flat", SampleCarrierTypeUtils.GetShotName(EnumSampleCarrierType.Plate_Well_384));
        }

        [Fact]
        public void NoneEndAndUnknownTextMapToNothing()
        {
            Assert.Equal("", SampleCarrierTypeUtils.SampleCarrierTypeToString(EnumSampleCarrierType.None));
            Assert.Equal("", SampleCarrierTypeUtils.SampleCarrierTypeToString(EnumSampleCarrierType.End));
            Assert.Equal("", SampleCarrierTypeUtils.GetShotName(EnumSampleCarrierType.End));
            // The long-name lookup is case-sensitive: this text differs from "96-well V-bottom"
            // only in case and still gives None. A null text also gives None.
            Assert.Equal(EnumSampleCarrierType.None, SampleCarrierTypeUtils.StringToSampleCarrierType("96-Well V-Bottom"));
            Assert.Equal(EnumSampleCarrierType.None, SampleCarrierTypeUtils.StringToSampleCarrierType(null));
            Assert.Equal(EnumSampleCarrierType.None, SampleCarrierTypeUtils.GetTypeByShotName("V Bottom"));
            // The short-name lookup does not accept a long name. "Carousel" is the short name of
            // the 32-position rack carousel.
            Assert.Equal(EnumSampleCarrierType.None, SampleCarrierTypeUtils.GetTypeByShotName("96-well V-bottom"));
            Assert.Equal(EnumSampleCarrierType.Plate_Rack_32_Carousel, SampleCarrierTypeUtils.GetTypeByShotName("Carousel"));
        }
    }
}
