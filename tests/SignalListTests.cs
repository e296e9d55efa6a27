/*
 * Job 6: building a configuration's signal list from its channels, keeping the height/area mix
 * it already had, and synchronising labels onto fluorescence signals.
 */
using System.Linq;
using BeldeVel;
using DALVEVIK_Signal_RDC;
using Xunit;

namespace BeldeVel.Tests
{
    /// <summary>
    /// Each test starts from TestData.NewInfo: FSC, SSC, FL1 and FL2, all in use, with the width
    /// signal on FSC. Signals are compared through TestData.Signals, which writes heights as ".H",
    /// areas as ".A" and other signals by their signal name.
    /// </summary>
    public class SignalListTests
    {
        [Fact]
        public void BuildsHeightAndAreaOfUsableChannelsThenWidthAndTime()
        {
            CytometerInfo info = TestData.NewInfo();
            // Turning off fluorescence on FL2 (index 3) is expected to drop both of its signals,
            // so FL2 is missing from the list checked below.
            info.ListChannels[3].UseFluorescence = false;
            // The FL1 label is checked on index 5, which is FL1.A in the expected order FSC.H,
            // FSC.A, SSC.H, SSC.A, FL1.H, FL1.A.
            info.ListChannels[2].Label = "CD4";
            // Moving the width channel to SSC is expected to rename the width signal to
            // "SSC-Width".
            info.WidthChannelName = "SSC";

            info.UpdateListSignal(false);

            Assert.Equal("FSC.H FSC.A SSC.H SSC.A FL1.H FL1.A SSC-Width Time", TestData.Signals(info));
            Assert.Equal("CD4", info.ListSignal[5].Label);
            Assert.Equal("", info.ListSignal[0].Label);
            Assert.Equal(EnumChannelDefine.HWIDTH, info.ListSignal[6].ChannelID);
            Assert.Equal(EnumChannelDefine.TIME, info.ListSignal[7].ChannelID);
        }

        [Fact]
        public void RebuildKeepsTheHeightOrAreaMix()
        {
            CytometerInfo info = TestData.NewInfo();
            // On a new configuration, the call with no argument yields only the width and time
            // signals, not a height or area per channel.
            info.UpdateListSignal();
            Assert.Equal("FSC-Width Time", TestData.Signals(info));

            info.UpdateListSignal(false);
            info.ListSignal.RemoveAll(s => s.ChannelSignalType == EnumChannelSignalType.ChannelArea);
            // Passing true after the areas were removed keeps the height-only mix instead of
            // adding the areas back.
            info.UpdateListSignal(true);
            Assert.Equal("FSC.H SSC.H FL1.H FL2.H FSC-Width Time", TestData.Signals(info));

            info.UpdateListSignal(false);
            info.ListSignal.RemoveAll(s => s.ChannelSignalType == EnumChannelSignalType.ChannelHeight);
            // The call with no argument keeps the area-only mix here, as true did above.
            info.UpdateListSignal();
            Assert.Equal("FSC.A SSC.A FL1.A FL2.A FSC-Width Time", TestData.Signals(info));
        }

        [Fact]
        public void SynchronizeCopiesLabelsOntoFluorescenceSignalsOnly()
        {
            CytometerInfo info = TestData.NewInfo();
            info.UpdateListSignal(false);
            info.ListChannels[0].Label = "Size";
            info.ListChannels[3].Label = "CD8";

            // The labels were changed after the list was built, so only this call can carry them
            // onto the existing signals.
            info.SynchronizeListSignal();

            Assert.Equal("FSC.H FSC.A SSC.H SSC.A FL1.H FL1.A FL2.H FL2.A FSC-Width Time", TestData.Signals(info));
            // FSC's "Size" label does not reach its signals, while both FL2 signals get "CD8". The
            // width and time signals keep a null label, not an empty one.
            Assert.Equal(new[] { "", "", "", "", "", "", "CD8", "CD8", null, null }, info.ListSignal.Select(s => s.Label));
        }
    }
}
