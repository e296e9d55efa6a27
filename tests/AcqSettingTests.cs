/*
 * Job 11: an acquisition setting catalog entry's create date as text and as DateTime, and the
 * gain look-ups of an acquisition setting.
 */
using System;
using System.Globalization;
using BeldeVel;
using Xunit;

namespace BeldeVel.Tests
{
    public class AcqSettingTests
    {
        [Fact]
        public void CreateDateTextAndDateTimeAgreeWhateverTheCulture()
        {
            // The culture is saved and restored in finally so later tests in the same thread do
            // not run under the Finnish culture.
            CultureInfo before = CultureInfo.CurrentCulture;
            try
            {
                // Its time separator is ".", so only the invariant culture gives "05:06:07".
                CultureInfo.CurrentCulture = new CultureInfo("fi-FI");
                DALVEVIK_AcqSettingCatalogIndexor entry = new DALVEVIK_AcqSettingCatalogIndexor();

                entry.AcqSettingCreateDate_DateTime = new DateTime(2026, 3, 4, 5, 6, 7);
                // Written as year-month-day with a 24-hour time, independent of the current
                // culture.
                Assert.Equal("2026-03-04 05:06:07", entry.AcqSettingCreateDate);

                // Setting the text parses it back into the DateTime property.
                entry.AcqSettingCreateDate = "2025-12-31 23:59:58";
                Assert.Equal(new DateTime(2025, 12, 31, 23, 59, 58), entry.AcqSettingCreateDate_DateTime);
            }
            finally
            {
                CultureInfo.CurrentCulture = before;
            }
        }

        [Fact]
        public void MinValueStandsForNoDate()
        {
            DALVEVIK_AcqSettingCatalogIndexor entry = new DALVEVIK_AcqSettingCatalogIndexor();
            entry.AcqSettingCreateDate_DateTime = DateTime.MinValue;
            // DateTime.MinValue is written as an empty string and read back as MinValue.
            Assert.Equal("", entry.AcqSettingCreateDate);
            Assert.Equal(DateTime.MinValue, entry.AcqSettingCreateDate_DateTime);

            // Text that does not parse also reads back as MinValue rather than throwing.
            entry.AcqSettingCreateDate = "not a date";
            Assert.Equal(DateTime.MinValue, entry.AcqSettingCreateDate_DateTime);
        }

        [Fact]
        public void GainIsFoundByNameIgnoringCaseFirstEntryWinning()
        {
            DALVEVIK_AcqSettingConfigurationInfo setting = new DALVEVIK_AcqSettingConfigurationInfo();
            // The two entries differ only in case, so a case-blind lookup matches both; the
            // assertions below expect the first, gain 200.
            setting.ListChannelNameGain.Add(new DALVEVIK_ChannelNameGainInfo { ChannelName = "FSC", Gain = 200 });
            setting.ListChannelNameGain.Add(new DALVEVIK_ChannelNameGainInfo { ChannelName = "fsc", Gain = 300 });

            int gain;
            Assert.True(setting.GetGainByChannelName("Fsc", out gain));
            Assert.Equal(200, gain);
            Assert.True(setting.IsChannelExist("FSC"));
            Assert.Same(setting.ListChannelNameGain[0], setting.FindChannelNameGainInfo("fSC"));

            // A failed lookup returns false and sets the out value to 0.
            Assert.False(setting.GetGainByChannelName("SSC", out gain));
            Assert.Equal(0, gain);
            Assert.False(setting.IsChannelExist("SSC"));
            // FindChannelNameGainInfo gives null on no match, and on a match the stored object
            // itself.
            Assert.Null(setting.FindChannelNameGainInfo("SSC"));
        }
    }
}
