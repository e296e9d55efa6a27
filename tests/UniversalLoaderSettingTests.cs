/*
 * Job 20: universal loader settings (base, carousel and plate): copying, the system and customer
 * copies, cloning, their text form, and the unsaved values restored on load.
 */
using System.Drawing;
using BeldeVel;
using BeldeVel.HardWare;
using Xunit;

namespace BeldeVel.Tests
{
    /// <summary>
    /// The tests compare the values that survive each operation against the distinct values the
    /// builders below set.
    /// </summary>
    public class UniversalLoaderSettingTests
    {
        /// <summary>
        /// Every field gets its own value, so the tests can tell which settings survive copying,
        /// cloning or loading.
        /// </summary>
        private static DALVEVIK_UniversalLoaderCarouselSetting Carousel()
        {
            return new DALVEVIK_UniversalLoaderCarouselSetting
            {
                SampleCarrierType = EnumSampleCarrierType.Plate_Rack_32_Carousel,
                Use = true,
                MaxExecuteMilliSeconds = 30000,
                CircleStep = 1322,
                MoveToBayStatus_X = 5,
                MoveToBayStatus_Position = 6,
                HoleCount = 16,
                ReadBarcode_RotateSpeed = 3,
                CarouselSingleTube_Hole = 12,
                BarCodePosition_Hole = 11,
                OriginalPosition_X = 21,
                BarCodePosition_Carousel = 22,
                BarCodePosition_Tube = 100,
                ReadBarcode_TubeLiftingStep = 24,
                Sampling_TubeLiftingStep = 25,
                Sampling_ProbeFallStep = 26,
            };
        }

        private static DALVEVIK_UniversalLoaderPlateSetting Plate()
        {
            DALVEVIK_UniversalLoaderPlateSetting plate = new DALVEVIK_UniversalLoaderPlateSetting
            {
                SampleCarrierType = EnumSampleCarrierType.Plate_Well_384,
                Use = true,
                CircleStep = 1000,
                Center = new Point(3, 4),
                CarouselXPos = 8,
                CarouselBarcodePos = 9,
            };
            // The corner values are set after construction, through the TopLeft and BottomRight
            // members the new plate already holds.
            plate.TopLeft.X = 1;
            plate.BottomRight.SamplingPosition_Z = 2;
            return plate;
        }

        [Fact]
        public void CloneKeepsTheDerivedTypeAndItsSettings()
        {
            // Clone is called through the base type, yet it is expected to return the carousel
            // type.
            DALVEVIK_UniversalLoaderSetting clone = ((DALVEVIK_UniversalLoaderSetting)Carousel()).Clone();

            DALVEVIK_UniversalLoaderCarouselSetting carousel = Assert.IsType<DALVEVIK_UniversalLoaderCarouselSetting>(clone);
            Assert.Equal(new[] { 30000, 1322, 12, 11, 21, 22, 100, 24, 25, 26 }, new[] {
                carousel.MaxExecuteMilliSeconds, carousel.CircleStep, carousel.CarouselSingleTube_Hole, carousel.BarCodePosition_Hole,
                carousel.OriginalPosition_X, carousel.BarCodePosition_Carousel, carousel.BarCodePosition_Tube,
                carousel.ReadBarcode_TubeLiftingStep, carousel.Sampling_TubeLiftingStep, carousel.Sampling_ProbeFallStep });
            Assert.True(carousel.Use);
            Assert.Equal(EnumSampleCarrierType.Plate_Rack_32_Carousel, carousel.SampleCarrierType);
            // The values 5, 6, 16 and 3 come back as 0, 0, 32 and 1, so the clone does not carry
            // these four settings.
            Assert.Equal(new[] { 0, 0, 32, 1 }, new[] { carousel.MoveToBayStatus_X, carousel.MoveToBayStatus_Position, carousel.HoleCount, carousel.ReadBarcode_RotateSpeed });
            // TubeExist_Position is never set by the builder, yet the clone reports 430.
            Assert.Equal(430, carousel.TubeExist_Position);

            DALVEVIK_UniversalLoaderPlateSetting source = Plate();
            DALVEVIK_UniversalLoaderPlateSetting plate = Assert.IsType<DALVEVIK_UniversalLoaderPlateSetting>(source.Clone());
            Assert.Equal(new Point(3, 4), plate.Center);
            Assert.Equal(new[] { 1000, 8, 9, 1, 2 }, new[] { plate.CircleStep, plate.CarouselXPos, plate.CarouselBarcodePos, plate.TopLeft.X, plate.BottomRight.SamplingPosition_Z });
            // The clone holds its own TopLeft instance rather than the source's.
            Assert.NotSame(source.TopLeft, plate.TopLeft);

            DALVEVIK_UniversalLoaderSetting plain = new DALVEVIK_UniversalLoaderSetting();
            // Copying a plate into a base setting keeps the base type on Clone but carries the
            // shared values, such as the carrier type.
            plain.Copy(source);
            Assert.IsType<DALVEVIK_UniversalLoaderSetting>(plain.Clone());
            Assert.Equal(EnumSampleCarrierType.Plate_Well_384, plain.Clone().SampleCarrierType);
            // Copying from null leaves the earlier values in place; CircleStep is still 1000.
            plain.Copy(null);
            Assert.Equal(1000, plain.CircleStep);
        }

        [Fact]
        public void SystemCopiesReportAChangeAndCustomerCopiesMoveTheRest()
        {
            DALVEVIK_UniversalLoaderCarouselSetting carousel = new DALVEVIK_UniversalLoaderCarouselSetting();
            // A copy that changes nothing returns false, and so does a null source. A source that
            // differs returns true and takes its values over.
            Assert.False(carousel.CopySystemSetting(new DALVEVIK_UniversalLoaderCarouselSetting()));
            Assert.False(carousel.CopySystemSetting((DALVEVIK_UniversalLoaderCarouselSetting)null));
            Assert.True(carousel.CopySystemSetting(new DALVEVIK_UniversalLoaderCarouselSetting { BarCodePosition_Hole = 4 }));
            Assert.Equal(4, carousel.BarCodePosition_Hole);

            DALVEVIK_UniversalLoaderSetting plain = new DALVEVIK_UniversalLoaderSetting();
            Assert.True(plain.CopySystemSetting(new DALVEVIK_UniversalLoaderSetting { MaxExecuteMilliSeconds = 1 }));
            Assert.Equal(1, plain.MaxExecuteMilliSeconds);
            // CircleStep stays 1320 on the new setting after the system copy.
            Assert.Equal(1320, plain.CircleStep);

            carousel.CopyCustomerSetting(Carousel());
            // The customer copy takes 21, 100 and 26 from the source. BarCodePosition_Hole stays 4
            // from the earlier system copy, and CarouselSingleTube_Hole and CircleStep do not take
            // the source's 12 and 1322.
            Assert.Equal(new[] { 21, 100, 26, 4, 24, 1320 }, new[] {
                carousel.OriginalPosition_X, carousel.BarCodePosition_Tube, carousel.Sampling_ProbeFallStep,
                carousel.BarCodePosition_Hole, carousel.CarouselSingleTube_Hole, carousel.CircleStep });

            DALVEVIK_UniversalLoaderPlateSetting plate = new DALVEVIK_UniversalLoaderPlateSetting();
            plate.CopyCustomerSetting(Plate());
            Assert.Equal(new[] { 1, 2 }, new[] { plate.TopLeft.X, plate.BottomRight.SamplingPosition_Z });
            // The customer copy moves the corners but not Center; only the system copy below sets
            // Center, and repeating it with equal values reports no change.
            Assert.Equal(Point.Empty, plate.Center);
            Assert.True(plate.CopySystemSetting(Plate()));
            Assert.Equal(new Point(3, 4), plate.Center);
            Assert.False(plate.CopySystemSetting(Plate()));
        }

        [Fact]
        public void TextListsEverySettingBaseFirst()
        {
            // Empty entries are kept, so the blank lines that end each section show up in the
            // array.
            string[] lines = Carousel().ToString().Split(new[] { System.Environment.NewLine }, System.StringSplitOptions.None);

            // The base lines come first, then a blank line, then the carousel lines, with a
            // trailing empty entry after the last newline. HoleCount and the rotate speed do not
            // appear in the text.
            Assert.Equal(new[] {
                "Carrier Type:Plate_Rack_32_Carousel", "In Use:True", "Max executing (ms):30000", "Circle steps:1322",
                "Move to bay X:5", "Move to bay position:6", "", "Original Position X:21", "Carousel Barcode Position:22",
                "Hole Barcode Position:11", "Tube Barcode Position:100", "Tube Z for barcode:24", "Tube Z for sampling:25",
                "Probe Z for sampling:26", "Hole No. for single mode:12", "" }, lines);
            // The center is written in Point's own text form.
            Assert.Contains("Center:" + new Point(3, 4), Plate().ToString());
        }

        [Fact]
        public void LoadRestoresTheUnsavedDefaults()
        {
            // After loading, MaxExecuteMilliSeconds, CircleStep, the move-to-bay values,
            // HoleCount, the rotate speed and CarouselSingleTube_Hole read back as 20000, 1320, 0,
            // 0, 32, 1 and 24. Use and the hole and tube barcode positions keep their saved
            // values.
            DALVEVIK_UniversalLoaderCarouselSetting carousel = TestData.RoundTrip(Carousel());
            Assert.Equal(new[] { 20000, 1320, 0, 0, 32, 1, 24, 11, 100 }, new[] {
                carousel.MaxExecuteMilliSeconds, carousel.CircleStep, carousel.MoveToBayStatus_X, carousel.MoveToBayStatus_Position,
                carousel.HoleCount, carousel.ReadBarcode_RotateSpeed, carousel.CarouselSingleTube_Hole,
                carousel.BarCodePosition_Hole, carousel.BarCodePosition_Tube });
            Assert.True(carousel.Use);

            DALVEVIK_UniversalLoaderPlateSetting plate = TestData.RoundTrip(Plate());
            // The plate's CircleStep and carousel positions read back as 1320, 0 and 0, while the
            // corners, Center and carrier type keep their saved values.
            Assert.Equal(new[] { 1320, 0, 0, 1, 2 }, new[] { plate.CircleStep, plate.CarouselXPos, plate.CarouselBarcodePos, plate.TopLeft.X, plate.BottomRight.SamplingPosition_Z });
            Assert.Equal(new Point(3, 4), plate.Center);
            Assert.Equal(EnumSampleCarrierType.Plate_Well_384, plate.SampleCarrierType);
        }
    }
}
