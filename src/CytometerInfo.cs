/*
 * Holds one cytometer's configuration: identity strings and dates, fluidics and tuning numbers, a
 * list of detector channels, the signal list derived from those channels, the trigger logic and
 * the channel used for pulse width. Nearly everything rests on looking up a channel by its channel
 * name or one of its dye names, ignoring case. Those lookups drive copying settings from another
 * instance, rebuilding signals, and repairing the trigger and width choices. After channels
 * change, the usual order is UpdateTriggerLogicAndWidth and then UpdateListSignal, because the
 * width signal's name is taken from WidthChannelName. Serialization callbacks turn the two dates
 * into UTC on write and back to local time on read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DALVEVIK_Signal_RDC;

namespace BeldeVel
{
    /// <summary>
    /// Marked Serializable for the runtime formatters. The NonSerialized fields (delay multiplier
    /// and sensitivity mode) are not written. The three callbacks near the end adjust the dates,
    /// the width channel and the sampling mode around reads and writes.
    /// </summary>
    [Serializable]
    public class CytometerInfo
    {
        /// <summary>
        /// Starts with empty strings, default dates, empty channel and signal lists and a digital
        /// gain of 10. A time scale of 0.16, WexAuto true and a delay multiplier of 1.5 come from
        /// field initializers, while the type, trigger logic and numeric tuning fields keep their
        /// type defaults. Because the new signal list has no area or height entries, a later
        /// UpdateListSignal() adds only the width and time signals.
        /// </summary>
        public CytometerInfo()
        {
            m_CytometerTypeName = "";
            m_CytometerVersion = "";
            m_SerialNO = "";
            m_Spec = "";
            m_Manufacturer = "";
            m_ProductionDate = new DateTime();
            m_FirmwareBulidVersion = "";
            m_FirmwareBulidDate = new DateTime();
            m_HardwareVersion = "";
            m_FPGAVersion = "";
            ListChannels = new List<CytometerChannel>();
            ListSignal = new List<SignalInfo>();
            m_WidthChannelName = "";
            m_DigitalGain = 10;
        }

        /// <summary>
        /// Copies another configuration field by field. Each channel is rebuilt through
        /// CytometerChannel's own constructor, so this instance gets its own channel objects, while
        /// signals are added just as the source holds them. Delay multiplier, sensitivity mode and
        /// used sampling mode are not copied and keep their initializer values: 1.5, the enum's
        /// zero value and Unknown.
        /// </summary>
        public CytometerInfo(CytometerInfo cytometerInfo)
        {
            m_cytometerType = cytometerInfo.CytometerType;

            m_ListChannels = new List<CytometerChannel>();
            m_ListSignal = new List<SignalInfo>();

            this.m_AWECO = cytometerInfo.AWECO;
            this.m_BIAS_TC = cytometerInfo.BIAS_TC;
            this.m_CytometerTypeName = cytometerInfo.CytometerTypeName;
            this.m_CytometerVersion = cytometerInfo.CytometerVersion;
            this.m_FirmwareBulidDate = cytometerInfo.FirmwareBulidDate;
            this.m_FirmwareBulidVersion = cytometerInfo.FirmwareBulidVersion;
            this.m_FluidicsSample = cytometerInfo.FluidicsSample;
            this.m_FluidicsSheath = cytometerInfo.FluidicsSheath;
            this.m_FPGAVersion = cytometerInfo.FPGAVersion;
            this.m_HardwareVersion = cytometerInfo.HardwareVersion;

            m_ListChannels.Clear();
            for (int i = 0; i < cytometerInfo.ListChannels.Count; i++)
            {
                m_ListChannels.Add(new CytometerChannel(cytometerInfo.ListChannels[i]));
            }

            m_ListSignal.Clear();
            for (int i = 0; i < cytometerInfo.ListSignal.Count; i++)
            {
                m_ListSignal.Add(cytometerInfo.ListSignal[i]);
            }

            this.m_Manufacturer = cytometerInfo.Manufacturer;
            this.m_ProductionDate = cytometerInfo.ProductionDate;
            this.m_SerialNO = cytometerInfo.SerialNO;
            this.m_Spec = cytometerInfo.Spec;
            this.m_WEF = cytometerInfo.WEF;
            this.m_WexAuto = cytometerInfo.WexAuto;
            this.m_CytometerTriggerLogic = cytometerInfo.CytometerTriggerLogic;

            // The lookup runs against the channels just copied into this instance. A width name
            // that is a dye name is replaced by the owning channel's name; for example, a width
            // name of "FITC" on a channel named "FL1" becomes "FL1". A name that matches nothing
            // is kept as given.
            CytometerChannel cytometerChannel = FindChannel(cytometerInfo.WidthChannelName);
            if (cytometerChannel != null)
            {
                m_WidthChannelName = cytometerChannel.Channel.ChannelName;
            }
            else
            {
                m_WidthChannelName = cytometerInfo.WidthChannelName;
            }

            m_DigitalGain = cytometerInfo.DigitalGain;

            // A source scale of 0 or below, or NaN, fails the test and gives 0.16, while a scale
            // of 0.2 is kept. The copy therefore never starts with a non-positive scale.
            if (cytometerInfo.TimeScale > 0)
                this.m_TimeScale = cytometerInfo.TimeScale;
            else
                this.m_TimeScale = TIME_SCALE_DEFAULT;
        }

        public int DigitalGain
        {
            get { return m_DigitalGain; }
            set { m_DigitalGain = value; }
        }

        /// <summary>
        /// The setter accepts any value, including 0 or negatives. Only the copy constructor and
        /// Copy replace a non-positive scale with 0.16.
        /// </summary>
        public float TimeScale
        {
            get { return m_TimeScale; }
            set { m_TimeScale = value; }
        }

        public CytometerType CytometerType
        {
            get
            {
                return m_cytometerType;
            }

            set
            {
                m_cytometerType = value;
            }
        }

        public string FPGAVersion
        {
            get
            {
                return m_FPGAVersion;
            }

            set
            {
                m_FPGAVersion = value;
            }
        }

        public string HardwareVersion
        {
            get
            {
                return m_HardwareVersion;
            }

            set
            {
                m_HardwareVersion = value;
            }
        }

        public DateTime FirmwareBulidDate
        {
            get
            {
                return m_FirmwareBulidDate;
            }

            set
            {
                m_FirmwareBulidDate = value;
            }
        }

        public string FirmwareBulidVersion
        {
            get
            {
                return m_FirmwareBulidVersion;
            }

            set
            {
                m_FirmwareBulidVersion = value;
            }
        }

        public DateTime ProductionDate
        {
            get
            {
                return m_ProductionDate;
            }

            set
            {
                m_ProductionDate = value;
            }
        }

        public string Manufacturer
        {
            get
            {
                return m_Manufacturer;
            }

            set
            {
                m_Manufacturer = value;
            }
        }

        public string Spec
        {
            get
            {
                return m_Spec;
            }

            set
            {
                m_Spec = value;
            }
        }

        public string SerialNO
        {
            get
            {
                return m_SerialNO;
            }

            set
            {
                m_SerialNO = value;
            }
        }

        public int FluidicsSheath
        {
            get
            {
                return m_FluidicsSheath;
            }

            set
            {
                if (m_FluidicsSheath != value)
                {
                    m_FluidicsSheath = value;
                }
            }
        }

        public int FluidicsSample
        {
            get
            {
                return m_FluidicsSample;
            }

            set
            {
                if (m_FluidicsSample != value)
                {
                    m_FluidicsSample = value;
                }
            }
        }

        public bool WexAuto
        {
            get
            {
                return m_WexAuto;
            }

            set
            {
                if (m_WexAuto != value)
                {
                    m_WexAuto = value;
                }
            }
        }

        public float WEF
        {
            get
            {
                return m_WEF;
            }

            set
            {
                if (m_WEF != value)
                {
                    m_WEF = value;
                }
            }
        }

        public int BIAS_TC
        {
            get
            {
                return m_BIAS_TC;
            }

            set
            {
                m_BIAS_TC = value;
            }
        }

        public int AWECO
        {
            get
            {
                return m_AWECO;
            }

            set
            {
                m_AWECO = value;
            }
        }

        public string CytometerTypeName
        {
            get
            {
                return m_CytometerTypeName;
            }

            set
            {
                m_CytometerTypeName = value;
            }
        }

        /// <summary>
        /// The setter replaces the list reference. Copy and the copy constructor later Clear and
        /// refill whatever list is held here, so a list assigned from another owner is shared with
        /// that owner and changes for both.
        /// </summary>
        public List<CytometerChannel> ListChannels
        {
            get
            {
                return m_ListChannels;
            }

            set
            {
                m_ListChannels = value;
            }
        }

        public string CytometerVersion
        {
            get
            {
                return m_CytometerVersion;
            }

            set
            {
                m_CytometerVersion = value;
            }
        }

        /// <summary>
        /// UpdateListSignal clears and refills this same list object, so a list assigned here is
        /// rewritten in place by the next rebuild.
        /// </summary>
        public List<SignalInfo> ListSignal
        {
            get
            {
                return m_ListSignal;
            }

            set
            {
                m_ListSignal = value;
            }
        }

        public CytometerTriggerLogic CytometerTriggerLogic
        {
            get
            {
                return m_CytometerTriggerLogic;
            }

            set
            {
                m_CytometerTriggerLogic = value;
            }
        }

        /// <summary>
        /// May hold a channel name or a dye name. The constructors, Copy, CopyWidthChannel and
        /// UpdateTriggerLogicAndWidth turn it into the owning channel's own name where they can.
        /// UpdateListSignal uses it verbatim as the width signal's prefix.
        /// </summary>
        public string WidthChannelName
        {
            get
            {
                return m_WidthChannelName;
            }

            set
            {
                m_WidthChannelName = value;
            }
        }

        /// <summary>
        /// Overwrites this instance with another's settings in place, keeping this instance's own
        /// list objects. Unlike the copy constructor, the channel objects themselves are shared
        /// with the source, so a gain or label changed through either instance is seen by both.
        /// Called with the instance itself, Clear empties the very list being read and both lists
        /// end up empty. Delay multiplier, sensitivity mode and used sampling mode are left as they
        /// were.
        /// </summary>
        public void Copy(CytometerInfo cytometerInfo)
        {
            m_cytometerType = cytometerInfo.CytometerType;
            this.m_AWECO = cytometerInfo.AWECO;
            this.m_BIAS_TC = cytometerInfo.BIAS_TC;
            this.m_CytometerTypeName = cytometerInfo.CytometerTypeName;
            this.m_CytometerVersion = cytometerInfo.CytometerVersion;
            this.m_FirmwareBulidDate = cytometerInfo.FirmwareBulidDate;
            this.m_FirmwareBulidVersion = cytometerInfo.FirmwareBulidVersion;
            this.m_FluidicsSample = cytometerInfo.FluidicsSample;
            this.m_FluidicsSheath = cytometerInfo.FluidicsSheath;
            this.m_FPGAVersion = cytometerInfo.FPGAVersion;
            this.m_HardwareVersion = cytometerInfo.HardwareVersion;

            m_ListChannels.Clear();
            for (int i = 0; i < cytometerInfo.ListChannels.Count; i++)
            {
                m_ListChannels.Add(cytometerInfo.ListChannels[i]);
            }

            m_ListSignal.Clear();
            for (int i = 0; i < cytometerInfo.ListSignal.Count; i++)
            {
                m_ListSignal.Add(cytometerInfo.ListSignal[i]);
            }

            this.m_Manufacturer = cytometerInfo.Manufacturer;
            this.m_ProductionDate = cytometerInfo.ProductionDate;
            this.m_SerialNO = cytometerInfo.SerialNO;
            this.Spec = cytometerInfo.Spec;
            this.m_WEF = cytometerInfo.WEF;
            this.m_WexAuto = cytometerInfo.WexAuto;
            this.m_CytometerTriggerLogic = cytometerInfo.CytometerTriggerLogic;

            // Runs after the channel list is refilled, so the width name resolves against the
            // source's channels now held here. A dye name becomes its channel's name, and an
            // unknown name is kept.
            CytometerChannel cytometerChannel = FindChannel(cytometerInfo.WidthChannelName);
            if (cytometerChannel != null)
            {
                m_WidthChannelName = cytometerChannel.Channel.ChannelName;
            }
            else
            {
                m_WidthChannelName = cytometerInfo.WidthChannelName;
            }

            m_DigitalGain = cytometerInfo.DigitalGain;

            if (cytometerInfo.TimeScale > 0)
                this.m_TimeScale = cytometerInfo.TimeScale;
            else
                this.m_TimeScale = TIME_SCALE_DEFAULT;
        }

        /// <summary>
        /// 通过SignalInfo查找适合的通道ID
        /// </summary>
        /// <param name="signal">信号</param>
        /// <returns>通道ID</returns>
        public int FindADID(SignalInfo signal)
        {
            // Only area and height signals resolve to a channel (see the SignalInfo overload of
            // FindChannel). Width and time signals, and signals whose channel name matches
            // nothing, all give -1.
            CytometerChannel channel = FindChannel(signal);
            if (channel != null)
            {
                return channel.AD_ID;
            }

            return -1;
        }

        /// <summary>
        /// 通过通道名称查找对应的SignalInfo中信号Width的通道ID
        /// </summary>
        /// <param name="signal">信号</param>
        /// <returns>通道ID</returns>
        public int FindDAID(SignalInfo signal)
        {
            // Uses the same resolution as FindADID but returns the channel's DA_ID. Width or time
            // signals and unknown names all give -1, so the result cannot tell these cases apart.
            CytometerChannel channel = FindChannel(signal);
            if (channel != null)
            {
                return channel.DA_ID;
            }

            return -1;
        }

        /// <summary>
        /// Maps a signal back to its detector channel through the signal's ChannelName, which may
        /// also match a dye name. Width and time signals never get a channel here and give null.
        /// </summary>
        public CytometerChannel FindChannel(SignalInfo signal)
        {
            if (signal.ChannelSignalType == EnumChannelSignalType.ChannelArea ||
                signal.ChannelSignalType == EnumChannelSignalType.ChannelHeight)
            {
                return FindChannel(signal.ChannelName);
            }

            return null;
        }

        /// <summary>
        /// 通过通道名称查找对应的通道参数
        /// </summary>
        /// <param name="strChannelName">通道名称</param>
        /// <returns>CytometerChannel</returns>
        public CytometerChannel FindChannel(string strChannelName)
        {
            // Scans channels in list order and returns the first hit. Within one channel, the
            // channel name is tested before its dye names, but an earlier channel's dye name wins
            // over a later channel's own name. For example, if the first channel lists "PE" as a
            // dye name and the second channel is named "pe", FindChannel("PE") returns the first
            // channel. A channel whose FluorescenceNames is null can be matched by its name only.
            foreach (CytometerChannel channel in ListChannels)
            {
                // 如果等于通道名直接返回
                if (string.Equals(channel.Channel.ChannelName, strChannelName,
                    StringComparison.OrdinalIgnoreCase))
                {
                    return channel;
                }

                // 如果等于通道的荧光名，同样返回
                if (channel.FluorescenceNames != null)
                {
                    foreach (string fluorescenceName in channel.FluorescenceNames)
                    {
                        if (string.Equals(fluorescenceName, strChannelName,
                            StringComparison.OrdinalIgnoreCase))
                        {
                            return channel;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Applies the same matching rules and order as FindChannel(string) but returns the list
        /// position, or -1. So whenever FindChannel(x) is not null,
        /// ListChannels[FindChannelIndex(x)] is that channel.
        /// </summary>
        public int FindChannelIndex(string strChannelName)
        {
            CytometerChannel channel = null;
            for (int i = 0; i < ListChannels.Count; i++)
            {
                channel = ListChannels[i];
                if (string.Equals(channel.Channel.ChannelName, strChannelName,
                    StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }

                if (channel.FluorescenceNames != null)
                {
                    foreach (string fluorescenceName in channel.FluorescenceNames)
                    {
                        if (string.Equals(fluorescenceName, strChannelName,
                            StringComparison.OrdinalIgnoreCase))
                        {
                            return i;
                        }
                    }
                }
            }

            return -1;
        }

        public int FindSignalIndex(string strChannelName, EnumChannelSignalType signalType)
        {
            // Resolves the name or dye name to a channel, then returns the first signal with that
            // channel's ChannelID and the requested kind. UpdateListSignal puts each channel's
            // height before its area. So, in an area-and-height list where no earlier channel was
            // skipped, the height signal of channel k sits at index 2k and its area at 2k+1.
            CytometerChannel channel = FindChannel(strChannelName);
            if (channel != null)
            {
                for (int i = 0; i < ListSignal.Count; i++)
                {
                    SignalInfo signal = ListSignal[i];
                    if (signal.ChannelID == channel.Channel.ChannelID && signal.ChannelSignalType == signalType)
                    {
                        return i;
                    }
                }
            }

            return -1;
        }

        public SignalInfo FindSignal(string strChannelName, EnumChannelSignalType signalType)
        {
            // Returns a newly constructed SignalInfo rather than null when the name matches no
            // channel or the channel has no signal of that kind. Callers must inspect the returned
            // fields to tell a miss from a hit.
            CytometerChannel cytometerCh = FindChannel(strChannelName);
            if (cytometerCh != null)
            {
                for (int i = 0; i < ListSignal.Count; i++)
                {
                    SignalInfo signal = ListSignal[i];
                    if (signal.ChannelID == cytometerCh.Channel.ChannelID && signal.ChannelSignalType == signalType)
                    {
                        return signal;
                    }
                }
            }

            return new SignalInfo();
        }

        public SignalInfo FindSignalByADID(int ADID, EnumChannelSignalType signalType)
        {
            // Works like FindSignal but chooses the channel by AD_ID, using the first channel with
            // that AD_ID. A miss again yields a new SignalInfo instead of null.
            CytometerChannel cytometerCh = FindChannelByADID(ADID);
            if (cytometerCh != null)
            {
                for (int i = 0; i < ListSignal.Count; i++)
                {
                    SignalInfo signal = ListSignal[i];
                    if (signal.ChannelID == cytometerCh.Channel.ChannelID && signal.ChannelSignalType == signalType)
                    {
                        return signal;
                    }
                }
            }


            return new SignalInfo();
        }

        public CytometerChannel FindChannelByADID(int ADID)
        {
            // Returns the first channel whose AD_ID equals the argument, or null. The -1 that
            // FindADID gives on a miss finds nothing here unless some channel really has AD_ID -1.
            foreach (CytometerChannel channel in ListChannels)
            {
                if (channel.AD_ID == ADID)
                {
                    return channel;
                }
            }

            return null;
        }
        /// <summary>
        /// Records which per-channel signal kinds the current signal list carries, so
        /// UpdateListSignal can rebuild with the same kinds. AreaAndHeight equals HeightOnly plus
        /// AreaOnly numerically, but the code compares the values only for equality.
        /// </summary>
        private enum ContainSignalType
        {
            None = 0,
            HeightOnly = 1,
            AreaOnly = 2,
            AreaAndHeight = 3,
        }


        /// <summary>
        /// Looks only at area and height entries and ignores width and time. A list with only
        /// height signals yields HeightOnly, and a list with only area signals yields AreaOnly. An
        /// empty list, or one holding only width and time, yields None.
        /// </summary>
        private ContainSignalType CheckContainSignalType(List<SignalInfo> listSignal)
        {
            bool containArea = false;
            bool containHeight = false;

            foreach (SignalInfo signalInfo in listSignal)
            {
                if (signalInfo.ChannelSignalType == EnumChannelSignalType.ChannelArea)
                {
                    containArea = true;
                }
                else if (signalInfo.ChannelSignalType == EnumChannelSignalType.ChannelHeight)
                {
                    containHeight = true;
                }
            }

            if (containArea && containHeight)
            {
                return ContainSignalType.AreaAndHeight;
            }
            else if (containHeight && !containArea)
            {
                return ContainSignalType.HeightOnly;
            }
            else if (!containHeight && containArea)
            {
                return ContainSignalType.AreaOnly;
            }
            else
            {
                return ContainSignalType.None;
            }
        }


        /// <summary>
        /// Rebuilds the signals while keeping whatever mix of area and height the list already has.
        /// On a list with no area or height entries, the mix is None and only width and time are
        /// produced. On a fresh instance, channel signals appear only through
        /// UpdateListSignal(false).
        /// </summary>
        public void UpdateListSignal()
        {
            UpdateListSignal(true);
        }
        /// <summary>
        /// 根据检测器信息更新列表信号
        /// </summary>
        public void UpdateListSignal(bool keepSignalType)
        {
            // With keepSignalType, the mix is read before the Clear below; read after it, the mix
            // would always be None. Passing false always yields both kinds for every usable
            // channel.
            ContainSignalType containSignalType = ContainSignalType.None;
            if (keepSignalType)
            {
                containSignalType = this.CheckContainSignalType(this.ListSignal);
            }
            else
            {
                // 目前仅记录数据时需要
                containSignalType = ContainSignalType.AreaAndHeight;
            }

            // Clears the list object in place, so anything holding a reference to ListSignal sees
            // the rebuilt contents.
            this.ListSignal.Clear();

            // The output order is fixed. Each channel in ListChannels order contributes its height
            // and then its area signal (subject to the mix), followed by one width and one time
            // signal at the end. With three channels in use and AreaAndHeight, the list is H0, A0,
            // H1, A1, H2, A2, Width, Time: eight entries.
            for (int i = 0; i < ListChannels.Count; i++)
            {
                CytometerChannel channel = ListChannels[i];

                SignalInfo signal = new SignalInfo();
                signal.ChannelID = channel.Channel.ChannelID;

                // Both branches set the same ChannelName and differ only in Label. A null or empty
                // channel label becomes string.Empty, so signals built here never carry a null
                // label.
                if(!string.IsNullOrEmpty(channel.Label))
                {
                    signal.ChannelName = channel.Channel.ChannelName;
                    signal.Label = channel.Label;
                }
                else
                {
                    signal.ChannelName = channel.Channel.ChannelName;
                    signal.Label = string.Empty;
                }
                 
                signal.ChannelSignalType = EnumChannelSignalType.ChannelHeight;

                // 根据检测器高度获取真实对应的下限
                signal.RangeDeviceMin = (int)(CytometerRangeDevice.RangeDeviceMin_H * channel.HeightScaling);
                signal.RangeDeviceMax = CytometerRangeDevice.RangeSoftWareMax_H;

                SignalInfo signalArea = new SignalInfo();
                signalArea.ChannelID = channel.Channel.ChannelID;

                if (!string.IsNullOrEmpty(channel.Label))
                {
                    signalArea.ChannelName = channel.Channel.ChannelName;
                    signalArea.Label = channel.Label;
                }
                else
                {
                    signalArea.ChannelName = channel.Channel.ChannelName;
                    signalArea.Label = string.Empty;
                }

                signalArea.ChannelSignalType = EnumChannelSignalType.ChannelArea;

                // 根据检测器面积获取真实对应的下限
                signalArea.RangeDeviceMin = (int)(CytometerRangeDevice.RangeDeviceMin_A / channel.AreaScaling);
                signalArea.RangeDeviceMax = CytometerRangeDevice.RangeSoftWareMax_A;

                // Both signals are built before this test, so a fluorescence channel that is not
                // in use contributes no entries. Non-fluorescence channels are always included.
                if (channel.IsFluorescence() && !channel.UseFluorescence)
                {
                    continue;
                }

                // With None, no channel entries are added at all, and only the width and time
                // signals below reach the list.
                if (containSignalType == ContainSignalType.AreaAndHeight)
                {
                    ListSignal.Add(signal);
                    ListSignal.Add(signalArea);
                }
                else if (containSignalType == ContainSignalType.HeightOnly)
                {
                    ListSignal.Add(signal);
                }
                else if(containSignalType == ContainSignalType.AreaOnly)
                {
                    ListSignal.Add(signalArea);
                }
            }

            SignalInfo width = new SignalInfo();
            // Width is a single signal, not one per channel. Its name is WidthChannelName plus
            // "-Width", for example "FSC-Width"; a null WidthChannelName gives just "-Width". The
            // range is fixed at 0 to 10000.
            width.ChannelID = EnumChannelDefine.HWIDTH;
            width.ChannelName = string.Empty;
            width.SignalName = WidthChannelName + "-Width";
            width.ChannelSignalType = EnumChannelSignalType.ChannelWidth;
            width.RangeDeviceMin = 0;
            width.RangeDeviceMax = 10000;
            ListSignal.Add(width);

            SignalInfo time = new SignalInfo();
            // Time always comes last, with a fixed range of 0 to 900000000 that does not depend on
            // TimeScale.
            time.ChannelID = EnumChannelDefine.TIME;
            time.ChannelName = string.Empty;
            time.SignalName = "Time";
            time.ChannelSignalType = EnumChannelSignalType.ChannelTime;
            time.RangeDeviceMin = 0;
            time.RangeDeviceMax = 900000000;
            ListSignal.Add(time);
        }

        /// <summary>
        /// Copies the current channel labels onto fluorescence signals without rebuilding, so
        /// signal order and ranges stay as they are. A signal is updated only when
        /// IsFluorescenceChannel is true and FindChannel returns its channel; all other signals
        /// keep their label.
        /// </summary>
        public void SynchronizeListSignal()
        {
            for (int i = 0; i < ListSignal.Count; i++)
            {
                SignalInfo signal = ListSignal[i];
                CytometerChannel cytometerCh = FindChannel(signal);
                if (signal.IsFluorescenceChannel() && cytometerCh != null)
                {
                    signal.Label = cytometerCh.Label;
                    // The changed signal is written back at the same index.
                    ListSignal[i] = signal;
                }
            }
        }

        /// <summary>
        /// Returns the channel for a name or dye name only when it can be used. Unknown names give
        /// null, a fluorescence channel counts only while UseFluorescence is set, and a
        /// non-fluorescence channel always counts.
        /// </summary>
        private CytometerChannel GetUsedChannel(string channelName)
        {
            CytometerChannel cytometerCh = FindChannel(channelName);
            if (cytometerCh == null)
            {
                return null;
            }

            if (cytometerCh.IsFluorescence())
            {
                if (cytometerCh.UseFluorescence)
                {
                    return cytometerCh;
                }
                else
                {
                    return null;
                }
            }

            return cytometerCh;
        }

        /// <summary>
        /// Makes the trigger logic and the width channel name channels that exist and are in use
        /// here, and turns dye names into channel names. The trigger logic is edited as a local
        /// value and assigned back through the property once all rules have run.
        /// </summary>
        public void UpdateTriggerLogicAndWidth()
        {
            // 记录是否非常规fsc通道
            bool isNonCommonFscChannel = false;

            CytometerTriggerLogic cytometerTrigger = this.CytometerTriggerLogic;

            // For the primary trigger, a usable match is normalised to the channel's own name.
            // Otherwise the first channel's name is taken and the fallback flag is raised. With no
            // channels at all, the name stays as it was and no flag is set.
            CytometerChannel cytometerChannelPrimary = GetUsedChannel(cytometerTrigger.PrimaryChannelName);
            if (cytometerChannelPrimary != null)
            {
                cytometerTrigger.PrimaryChannelName = cytometerChannelPrimary.Channel.ChannelName;
            }
            else if (ListChannels.Count > 0)
            {
                cytometerTrigger.PrimaryChannelName = ListChannels[0].Channel.ChannelName;
                isNonCommonFscChannel = true;
            }

            // The second channel is examined only when it is named and a logic is active. An
            // unusable second channel is dropped with auto threshold, and this also raises the
            // fallback flag.
            if (!string.IsNullOrEmpty(cytometerTrigger.SecondChannelName)
                && cytometerTrigger.TriggerLogic != EnumTriggerLogicDefine.None)
            {
                CytometerChannel cytometerChannelSecond = GetUsedChannel(cytometerTrigger.SecondChannelName);
                if (cytometerChannelSecond != null)
                {
                    cytometerTrigger.SecondChannelName = cytometerChannelSecond.Channel.ChannelName;
                }
                else
                {
                    cytometerTrigger.SecondChannelName = "";
                    cytometerTrigger.SecondChannelTpye = EnumThresholdTypeDefine.AutoThreshold;
                    isNonCommonFscChannel = true;
                }
            }

            // After normalisation, the primary and the second can name the same channel. For
            // example, a primary of "FL1" and a second of "FITC", where FITC is a dye of FL1, both
            // end as "FL1". A trigger on one channel twice is reduced to the primary alone. Two
            // empty names also compare equal here.
            if (string.Equals(cytometerTrigger.PrimaryChannelName, cytometerTrigger.SecondChannelName,
                StringComparison.OrdinalIgnoreCase))
            {
                cytometerTrigger.SecondChannelName = "";
                cytometerTrigger.TriggerLogic = EnumTriggerLogicDefine.None;
                cytometerTrigger.SecondChannelTpye = EnumThresholdTypeDefine.AutoThreshold;
            }

            // Any path that leaves no second channel forces logic None and auto threshold, so a
            // logic value never remains without a partner channel.
            if (string.IsNullOrEmpty(cytometerTrigger.SecondChannelName))
            {
                cytometerTrigger.TriggerLogic = EnumTriggerLogicDefine.None;
                cytometerTrigger.SecondChannelTpye = EnumThresholdTypeDefine.AutoThreshold;
            }

            // The fallback flag overrides everything above: the primary becomes "FSC" with auto
            // threshold, and the second trigger is cleared. The name is not looked up in
            // ListChannels, and it replaces the first-channel name chosen earlier.
            if (isNonCommonFscChannel)
            {
                cytometerTrigger.PrimaryChannelName = DALVEVIK_CytometerConstStringDefine.CHANNEL_NAME_FSC;
                cytometerTrigger.PrimaryChannelType = EnumThresholdTypeDefine.AutoThreshold;
                cytometerTrigger.SecondChannelName = string.Empty;
                cytometerTrigger.SecondChannelTpye = EnumThresholdTypeDefine.AutoThreshold;
                cytometerTrigger.TriggerLogic = EnumTriggerLogicDefine.None;
            }

            this.CytometerTriggerLogic = cytometerTrigger;

            // 宽度参数指定为超限值时，要使用其他可用通道替代
            if (this.WidthChannelName != null)
            {
                // Width follows the same pattern: a usable channel gives its own name, otherwise
                // the first channel's name is used. Unlike the trigger, it never falls back to
                // "FSC". An empty name normally finds no channel and so also takes the first
                // channel. With no channels, the name stays unchanged.
                CytometerChannel cytometerChannelWidth = GetUsedChannel(WidthChannelName);
                if (cytometerChannelWidth != null)
                {
                    WidthChannelName = cytometerChannelWidth.Channel.ChannelName;
                }
                else if (ListChannels.Count > 0)
                {
                    WidthChannelName = ListChannels[0].Channel.ChannelName;
                }
            }
            else if (ListChannels.Count > 0)
            {
                // A null width name goes straight to the first channel when one exists.
                WidthChannelName = ListChannels[0].Channel.ChannelName;
            }
        }

        public EnumSensitivityMode SensitivityMode
        {
            get
            {
                return m_SensitivityMode;
            }

            set
            {
                m_SensitivityMode = value;
            }
        }

        public float DelayMultiplier
        {
            get
            {
                return m_DelayMultiplier;
            }

            set
            {
                m_DelayMultiplier = value;
            }
        }


        /// <summary>
        /// 针对专家模式下进行使用SamplingMode的模式
        /// </summary>
        public EnumSamplingMode UsedSamplingMode
        {
            get { return m_usedSamplingMode; }
            set { m_usedSamplingMode = value; }
        }

        public void AnalyzeSignalName(EnumChannelDefine channelID, ref string strChannelName, ref string strLabel)
        {
            // Matches by ChannelID, not by name, and stops at the first channel with that ID. If
            // nothing matches, both ref arguments keep the values the caller passed in. The label
            // is copied as stored, so it may be null or empty.
            foreach (CytometerChannel cytometerChannel in ListChannels)
            {
                if (channelID == cytometerChannel.Channel.ChannelID)
                {
                    strChannelName = cytometerChannel.Channel.ChannelName;
                    strLabel = cytometerChannel.Label;
                    return;
                }
            }
        }

        /// <summary>
        /// 将设备的检测参数拷贝到本对象(设备缓存)
        /// </summary>
        public void SetDeviceParameters(CytometerInfo cytometerSys)
        {
            // Each of this instance's channel names is looked up in cytometerSys, where it may
            // also hit one of cytometerSys's dye names. Only delay, delta, the two scalings and
            // the two H values are copied. Channels with no match keep their own values, and
            // channels present only in cytometerSys are ignored. The signal ranges depend on the
            // scalings, so they change only after UpdateListSignal runs again.
            for (int i = 0; i < ListChannels.Count; i++)
            {
                CytometerChannel cytometerChannel = ListChannels[i];
                CytometerChannel cytometerChannelSys = cytometerSys.FindChannel(cytometerChannel.Channel.ChannelName);
                if (cytometerChannelSys != null)
                {
                    cytometerChannel.Delay = cytometerChannelSys.Delay;
                    cytometerChannel.Delta = cytometerChannelSys.Delta;
                    cytometerChannel.HeightScaling = cytometerChannelSys.HeightScaling;
                    cytometerChannel.AreaScaling = cytometerChannelSys.AreaScaling;
                    cytometerChannel.HAutoFluo = cytometerChannelSys.HAutoFluo;
                    cytometerChannel.HAvalanche = cytometerChannelSys.HAvalanche;
                }
            }
        }

        /// <summary>
        /// 将记录-0409文件最新版的参数拷贝到本对象(设备缓存)
        /// </summary>
        public void CopyCollectParameters(CytometerInfo cytometerSrc)
        {
            // Applies another configuration's acquisition settings to the matching channels here
            // and records which channels were matched. The order matters: channel settings first,
            // then unmatched channels are switched off, then trigger and width are repaired (which
            // depends on names and UseFluorescence), and last the signal list is rebuilt from the
            // final width name and flags.
            List<CytometerChannel> listCytometerChannel = new List<CytometerChannel>();
         
            for (int i = 0; i < cytometerSrc.ListChannels.Count; i++)
            {
                CytometerChannel cytometerChannelSrc = cytometerSrc.ListChannels[i];
                // Each source channel is matched by its channel name, which here may also hit a
                // dye name. Source channels with no counterpart are skipped.
                CytometerChannel cytometerChannel = FindChannel(cytometerChannelSrc.Channel.ChannelName);
                if (cytometerChannel != null)
                {
                    cytometerChannel.Gain = cytometerChannelSrc.Gain;

                    cytometerChannel.RTHUse = cytometerChannelSrc.RTHUse;
                    cytometerChannel.RingsongThresHold_User = cytometerChannelSrc.RingsongThresHold_User;
                    cytometerChannel.UseHeightThreshold = cytometerChannelSrc.UseHeightThreshold;
                    cytometerChannel.RisingTriggerThreshold = cytometerChannelSrc.RisingTriggerThreshold;

                    cytometerChannel.DTHUse = cytometerChannelSrc.DTHUse;
                    cytometerChannel.DownThresHold = cytometerChannelSrc.DownThresHold;
                    cytometerChannel.DownTriggerThreshold = cytometerChannelSrc.DownTriggerThreshold;

                    cytometerChannel.Label = cytometerChannelSrc.Label;
                    cytometerChannel.UseFluorescence = cytometerChannelSrc.UseFluorescence;// Set the fluorescent channel usage status

                    // The new Channel keeps this channel's ChannelID but takes the source's
                    // channel name, so a channel matched through a dye name is renamed. For
                    // example, a source channel "FITC" that matched the dye FITC of "FL1" turns
                    // FL1 into "FITC" with FL1's ID, and FindChannel("FL1") then finds it only if
                    // "FL1" is among its dye names.
                    Channel channel = new Channel();
                    channel.ChannelID = cytometerChannel.Channel.ChannelID;
                    channel.ChannelName = cytometerChannelSrc.Channel.ChannelName;
                    cytometerChannel.Channel = channel;

                    listCytometerChannel.Add(cytometerChannel);
                }
            }

            // Channels not matched by any source channel get UseFluorescence false. Fluorescence
            // channels among them then drop out of GetUsedChannel and out of the rebuilt signal
            // list. The list being searched holds the same objects taken from ListChannels.
            for (int i = 0; i < ListChannels.Count; i++)
            {
                CytometerChannel cytometerChannel = ListChannels[i];
                if (!listCytometerChannel.Contains(cytometerChannel))
                {
                    cytometerChannel.UseFluorescence = false;
                }
            }

            // The trigger logic and width name are taken exactly as the source has them, even if
            // they name channels or dyes that are unusable here. The call that follows repairs
            // them against this instance's channels.
            this.CytometerTriggerLogic = cytometerSrc.CytometerTriggerLogic;
            this.WidthChannelName = cytometerSrc.WidthChannelName;
            UpdateTriggerLogicAndWidth();
            // Keeps the existing area and height mix, so if the current list has no area or height
            // entries, only width and time are produced.
            UpdateListSignal();
        }

        public void CopyCollectParameters_NoLabel(CytometerInfo cytometerSrc)
        {
            // Follows the same flow as CopyCollectParameters but copies only gain and threshold
            // settings. Labels, UseFluorescence and channel names here are left alone: matched
            // channels keep their own UseFluorescence, while unmatched ones are still switched off
            // below.
            List<CytometerChannel> listCytometerChannel = new List<CytometerChannel>();

            for (int i = 0; i < cytometerSrc.ListChannels.Count; i++)
            {
                CytometerChannel cytometerChannelSrc = cytometerSrc.ListChannels[i];
                CytometerChannel cytometerChannel = FindChannel(cytometerChannelSrc.Channel.ChannelName);
                if (cytometerChannel != null)
                {
                    cytometerChannel.Gain = cytometerChannelSrc.Gain;

                    cytometerChannel.RTHUse = cytometerChannelSrc.RTHUse;
                    cytometerChannel.RingsongThresHold_User = cytometerChannelSrc.RingsongThresHold_User;
                    cytometerChannel.UseHeightThreshold = cytometerChannelSrc.UseHeightThreshold;
                    cytometerChannel.RisingTriggerThreshold = cytometerChannelSrc.RisingTriggerThreshold;

                    cytometerChannel.DTHUse = cytometerChannelSrc.DTHUse;
                    cytometerChannel.DownThresHold = cytometerChannelSrc.DownThresHold;
                    cytometerChannel.DownTriggerThreshold = cytometerChannelSrc.DownTriggerThreshold;

                    listCytometerChannel.Add(cytometerChannel);
                }
            }

            // Set the fluorescent channel usage status
            for (int i = 0; i < ListChannels.Count; i++)
            {
                CytometerChannel cytometerChannel = ListChannels[i];
                if (!listCytometerChannel.Contains(cytometerChannel))
                {
                    cytometerChannel.UseFluorescence = false;
                }
            }

            this.CytometerTriggerLogic = cytometerSrc.CytometerTriggerLogic;
            this.WidthChannelName = cytometerSrc.WidthChannelName;
            UpdateTriggerLogicAndWidth();
            UpdateListSignal();
        }

        /// <summary>
        /// Checks that every channel the tube configuration relies on exists here. A
        /// non-fluorescence tube channel must simply be found. A fluorescence channel counts only
        /// when in use, and then three things must hold: it must be found; each other dye name it
        /// lists must resolve here to the same channel or to nothing; and no two tube channels may
        /// resolve to one channel here. For example, tube channel FL1 with dyes FITC and GFP fails
        /// if FITC is on FL1 here but GFP is on FL2.
        /// </summary>
        public bool IsContainAllChannelsOfCytometer(CytometerInfo tubeCytInfo)
        {
            List<CytometerChannel> listChannel = new List<CytometerChannel>();

            foreach (CytometerChannel channelTubeInfo in tubeCytInfo.ListChannels)
            {
                CytometerChannel channelWork = FindChannel(channelTubeInfo.Channel.ChannelName);
                if (channelTubeInfo.IsFluorescence())
                {
                    if (channelTubeInfo.UseFluorescence)
                    {
                        if (channelWork == null)
                        {
                            return false;
                        }

                        foreach (string strName in channelTubeInfo.FluorescenceNames)
                        {
                            // This test compares names case-sensitively, unlike the overload
                            // below. A dye name that differs from the channel name only in case is
                            // therefore looked up, but it resolves to the same channel and passes.
                            if (channelTubeInfo.Channel.ChannelName != strName)
                            {
                                CytometerChannel channelWorkF = FindChannel(strName);
                                if (channelWorkF != null)
                                {
                                    if (channelWorkF != channelWork)
                                    {
                                        return false;
                                    }
                                }
                            }
                        }

                        // listChannel records the channels already claimed. A second in-use tube
                        // channel resolving to the same channel here returns false, for example
                        // tube channels FL1 and FITC when FITC is a dye of FL1 here.
                        if (!listChannel.Contains(channelWork))
                        {
                            listChannel.Add(channelWork);
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    if (channelWork == null)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Runs the same checks without stopping early and reports every problem. listNotFixed gets
        /// the tube channels with no counterpart. TubeToSys keeps tube channels whose names reach
        /// more than one channel here, and SysToTube keeps channels here claimed by more than one
        /// tube channel. The result is true only when all three are empty.
        /// </summary>
        public bool IsContainAllChannelsOfCytometer(CytometerInfo tubeCytInfo, out List<CytometerChannel> listNotFixed,
                       out Dictionary<CytometerChannel, List<CytometerChannel>> SysToTube,
                       out Dictionary<CytometerChannel, List<CytometerChannel>> TubeToSys)
        {
            listNotFixed = new List<CytometerChannel>();
            SysToTube = new Dictionary<CytometerChannel, List<CytometerChannel>>();
            TubeToSys = new Dictionary<CytometerChannel, List<CytometerChannel>>();

            CytometerChannel channelWork;
            foreach (CytometerChannel channelTubeInfo in tubeCytInfo.ListChannels)
            {
                channelWork = FindChannel(channelTubeInfo.Channel.ChannelName);
                if (channelTubeInfo.IsFluorescence())
                {
                    if (channelTubeInfo.UseFluorescence)
                    {
                        if (channelWork == null)
                        {
                            listNotFixed.Add(channelTubeInfo);
                        }
                        else
                        {
                            if (!TubeToSys.ContainsKey(channelTubeInfo))
                            {
                                TubeToSys[channelTubeInfo] = new List<CytometerChannel>();
                            }

                            if (!SysToTube.ContainsKey(channelWork))
                            {
                                SysToTube[channelWork] = new List<CytometerChannel>();
                            }

                            TubeToSys[channelTubeInfo].Add(channelWork);
                            SysToTube[channelWork].Add(channelTubeInfo);

                            foreach (string strName in channelTubeInfo.FluorescenceNames)
                            {
                                if (!string.Equals(channelTubeInfo.Channel.ChannelName, strName,
                                    StringComparison.OrdinalIgnoreCase))
                                {
                                    CytometerChannel channelWorkF = FindChannel(strName);
                                    if (channelWorkF != null)
                                    {
                                        if (channelWorkF != channelWork)
                                        {
                                            TubeToSys[channelTubeInfo].Add(channelWorkF);
                                        }
                                    }
                                }
                            }

                            // Each entry starts with its main match, so a count of one means all
                            // the tube channel's names point to a single channel, and the entry is
                            // dropped as settled. A dye name resolving to some other channel adds
                            // it and leaves the entry in place.
                            if (TubeToSys[channelTubeInfo].Count == 1)
                            {
                                TubeToSys.Remove(channelTubeInfo);
                            }
                        }
                    }
                }
                else
                {
                    if (channelWork == null)
                    {
                        listNotFixed.Add(channelTubeInfo);
                    }
                }
            }

            // Single-claim keys are gathered first and removed in a second loop, because a
            // Dictionary cannot be modified while it is being enumerated.
            List<CytometerChannel> listKey = new List<CytometerChannel>();
            foreach (var channelInfo in SysToTube)
            {
                if (channelInfo.Value.Count == 1)
                {
                    listKey.Add(channelInfo.Key);
                }
            }

            foreach (var channelInfo in listKey)
            {
                SysToTube.Remove(channelInfo);
            }

            return listNotFixed.Count == 0 && SysToTube.Count == 0 && TubeToSys.Count == 0;
        }

        /// <summary>
        /// This check is stricter than IsContainAllChannelsOfCytometer. Channel counts must match,
        /// and each tube channel must be found here. Fluorescence tube channels must agree on
        /// UseFluorescence, and every pair must list the same dye names regardless of order and
        /// case. Disabled fluorescence channels still take part.
        /// </summary>
        public bool IsSameAllChannelsOfCytometer(CytometerInfo tubeCytInfo)
        {
            if (tubeCytInfo == null)
            {
                return false;
            }

            if (tubeCytInfo.ListChannels.Count != ListChannels.Count)
            {
                return false;
            }

            foreach (CytometerChannel channelTubeInfo in tubeCytInfo.ListChannels)
            {
                CytometerChannel channelWork = FindChannel(channelTubeInfo.Channel.ChannelName);
                if (channelWork == null)
                {
                    return false;
                }

                if (channelTubeInfo.IsFluorescence())
                {
                    if (channelTubeInfo.UseFluorescence != channelWork.UseFluorescence)
                    {
                        return false;
                    }
                }

                // A null dye-name list counts as an empty one.
                List<string> namesTube = channelTubeInfo.FluorescenceNames ?? new List<string>();
                List<string> namesWork = channelWork.FluorescenceNames ?? new List<string>();
                if (namesTube.Count != namesWork.Count)
                {
                    return false;
                }

                // Dye names are compared by sorting both copies case-insensitively, joining them
                // with ";" and comparing ignoring case. {"PE", "fitc"} gives "fitc;PE;" and
                // {"FITC", "pe"} gives "FITC;pe;", which compare equal. Duplicates count, so {"A",
                // "A"} differs from {"A", "B"}.
                List<string> listNameTube = new List<string>(namesTube);
                listNameTube.Sort(CompareStringNoCase);
                List<string> listNameWork = new List<string>(namesWork);
                listNameWork.Sort(CompareStringNoCase);

                string strNameTube = string.Empty;
                foreach (var strName in listNameTube)
                {
                    strNameTube = strNameTube + strName + ";";
                }

                string strNameWork = string.Empty;
                foreach (var strName in listNameWork)
                {
                    strNameWork = strNameWork + strName + ";";
                }

                if (!string.Equals(strNameTube, strNameWork, StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Compares the given names with the channel names here, both lowercased, by count and
        /// membership only; dye names are not consulted. Duplicates are not detected, so ["FSC",
        /// "FSC"] against channels FSC and SSC returns true: both counts are 2 and FSC is present.
        /// </summary>
        public bool CheckSameChannelNames(List<string> listNames)
        {
            List<string> listChannelNameWork = new List<string>();
            foreach (CytometerChannel channelInfoWork in ListChannels)
            {
                listChannelNameWork.Add(channelInfoWork.Channel.ChannelName.ToLower());
            }

            List<string> listChannelNameUse = new List<string>();
            foreach (string strName in listNames)
            {
                listChannelNameUse.Add(strName.ToLower());
            }

            if (listChannelNameWork.Count != listChannelNameUse.Count)
            {
                return false;
            }

            foreach (string strName in listChannelNameUse)
            {
                if (!listChannelNameWork.Contains(strName))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Ordinal ignore-case ordering. It is used for sorting dye names, so the sort agrees with
        /// the OrdinalIgnoreCase comparison of the joined strings.
        /// </summary>
        private int CompareStringNoCase(string str1, string str2)
        {
            return string.Compare(str1, str2, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Converts the two dates to UTC before they are written, so OnDeserialized can turn them
        /// back into the reader's local time. The conversion changes this instance's own fields, so
        /// they still hold UTC after writing. ToUniversalTime treats a date of unspecified kind,
        /// such as new DateTime(), as local.
        /// </summary>
        [System.Runtime.Serialization.OnSerializingAttribute]
        public void OnSerializing(System.Runtime.Serialization.StreamingContext context)
        {
            m_ProductionDate = m_ProductionDate.ToUniversalTime();
            m_FirmwareBulidDate = m_FirmwareBulidDate.ToUniversalTime();
        }

        /// <summary>
        /// Runs after all fields are read. An empty width name is filled from the primary trigger
        /// channel, and the dates stored as UTC are turned back into local time.
        /// </summary>
        [System.Runtime.Serialization.OnDeserializedAttribute]
        public void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
        {
            if (string.IsNullOrEmpty(m_WidthChannelName))
            {
                m_WidthChannelName = this.CytometerTriggerLogic.PrimaryChannelName;
            }

            m_ProductionDate = m_ProductionDate.ToLocalTime();
            m_FirmwareBulidDate = m_FirmwareBulidDate.ToLocalTime();
        }

        /// <summary>
        /// Binary deserialization does not run field initializers, so the Unknown default for
        /// m_usedSamplingMode is set here before reading. A stream written without this
        /// OptionalField then leaves it Unknown instead of the enum's zero value.
        /// </summary>
        [System.Runtime.Serialization.OnDeserializing]
        void OnDeserializingMethod(System.Runtime.Serialization.StreamingContext context)
        {
            m_usedSamplingMode = EnumSamplingMode.Unknown;
        }

        /// <summary>
        /// 拷贝增量信息
        /// </summary>
        public void CopyGain(CytometerInfo info)
        {
            // Copies only Gain, matching each source channel's name against the channels and dye
            // names here. Channels with no match, on either side, are left alone.
            for (int i = 0; i < info.ListChannels.Count; i++)
            {
                CytometerChannel cytometerChannelSrc = info.ListChannels[i];

                CytometerChannel cytometerChannelDest = FindChannel(cytometerChannelSrc.Channel.ChannelName);
                if (cytometerChannelDest != null)
                {
                    cytometerChannelDest.Gain = cytometerChannelSrc.Gain;
                }
            }
        }

        /// <summary>
        /// Copies the rising and falling threshold settings for each matched channel, then takes
        /// the source's trigger logic unchanged. UpdateTriggerLogicAndWidth is not called, so dye
        /// names or unused channels in the logic stay as given until it runs.
        /// </summary>
        public void CopyThreshold(CytometerInfo info)
        {
            for (int i = 0; i < info.ListChannels.Count; i++)
            {
                CytometerChannel cytometerChannelSrc = info.ListChannels[i];

                CytometerChannel cytometerChannelDest = FindChannel(cytometerChannelSrc.Channel.ChannelName);
                if (cytometerChannelDest != null)
                {
                    cytometerChannelDest.RTHUse = cytometerChannelSrc.RTHUse;
                    cytometerChannelDest.RingsongThresHold_User = cytometerChannelSrc.RingsongThresHold_User;
                    cytometerChannelDest.UseHeightThreshold = cytometerChannelSrc.UseHeightThreshold;
                    cytometerChannelDest.RisingTriggerThreshold = cytometerChannelSrc.RisingTriggerThreshold;

                    cytometerChannelDest.DTHUse = cytometerChannelSrc.DTHUse;
                    cytometerChannelDest.DownThresHold = cytometerChannelSrc.DownThresHold;
                    cytometerChannelDest.DownTriggerThreshold = cytometerChannelSrc.DownTriggerThreshold;
                }
            }

            this.CytometerTriggerLogic = info.CytometerTriggerLogic;
        }

        /// <summary>
        /// Takes the source's width channel only when it resolves here, storing this instance's
        /// channel name. Unlike GetUsedChannel, it does not check UseFluorescence, and an unknown
        /// name leaves the current width untouched.
        /// </summary>
        public void CopyWidthChannel(CytometerInfo info)
        {
            CytometerChannel channel = FindChannel(info.WidthChannelName);
            if (channel != null)
            {
                WidthChannelName = channel.Channel.ChannelName;
            }
        }

        public void CopyDelay(CytometerInfo info)
        {
            // 检测器参数变更需求
            for (int i = 0; i < info.ListChannels.Count; i++)
            {
                CytometerChannel cytometerChannelSrc = info.ListChannels[i];

                CytometerChannel cytometerChannelDest = FindChannel(cytometerChannelSrc.Channel.ChannelName);
                if (cytometerChannelDest != null)
                {
                    cytometerChannelDest.Delay = cytometerChannelSrc.Delay;
                }
            }
        }

        /// <summary>
        /// 检查是否为相同检测器构型(检测器通道及荧光配置完全相同)
        /// </summary>
        public bool IsSameDetectorConfiguration(CytometerInfo info)
        {
            // Looks up each of this instance's channels in info, the opposite direction to
            // IsSameAllChannelsOfCytometer. Channel counts and fluorescence kind must match, and
            // so must the dye-name sets of fluorescence channels. UseFluorescence is not compared,
            // so two setups that differ only in which dyes are switched on count as the same.
            List<CytometerChannel> channels = this.ListChannels;
            List<CytometerChannel> comparedChannels = info.ListChannels;
            if (channels.Count != comparedChannels.Count)
            {
                return false;
            }

            foreach (var channel in channels)
            {
                var comparedChannel = info.FindChannel(channel.Channel.ChannelName);
                if (comparedChannel == null)
                {
                    return false;
                }

                if (channel.IsFluorescence() != comparedChannel.IsFluorescence())
                {
                    return false;
                }

                if (channel.IsFluorescence())
                {
                    if (comparedChannel.FluorescenceNames.Count != channel.FluorescenceNames.Count)
                    {
                        return false;
                    }

                    // Uses the same sorted, joined, case-insensitive comparison as
                    // IsSameAllChannelsOfCytometer, so {"PE", "fitc"} matches {"FITC", "pe"}.
                    List<string> comparedNames = new List<string>(comparedChannel.FluorescenceNames);
                    comparedNames.Sort(CompareStringNoCase);
                    List<string> orgNames = new List<string>(channel.FluorescenceNames);
                    orgNames.Sort(CompareStringNoCase);

                    string compareList = string.Empty;
                    foreach (var name in comparedNames)
                    {
                        compareList += name + ";";
                    }

                    string orgList = string.Empty;
                    foreach (var name in orgNames)
                    {
                        orgList += name + ";";
                    }

                    if (!string.Equals(compareList, orgList, StringComparison.OrdinalIgnoreCase))
                    {
                        return false;
                    }

                }
            }

            return true;
        }

        /// <summary>
        /// 时间转换系数默认值
        /// </summary>
        private const float TIME_SCALE_DEFAULT = 0.16f;
        /// <summary>
        /// 时间转换系数
        /// </summary>
        private float m_TimeScale = TIME_SCALE_DEFAULT;
        [NonSerializedAttribute]
        private float m_DelayMultiplier = 1.5f;
        private CytometerType m_cytometerType;
        /// <summary>
        /// 流动室的流量(物理流量)
        /// </summary>
        private int m_FluidicsSample;
        /// <summary>
        /// 鞘组流体的流量(物理流量)
        /// </summary>
        private int m_FluidicsSheath;
        private float m_WEF;
        private int m_BIAS_TC;
        private int m_AWECO;
        private string m_CytometerTypeName;
        private List<CytometerChannel> m_ListChannels;
        private string m_CytometerVersion;
        private List<SignalInfo> m_ListSignal;
        private string m_SerialNO;
        private string m_Spec;
        private string m_Manufacturer;
        private DateTime m_ProductionDate;
        private string m_FirmwareBulidVersion;
        private DateTime m_FirmwareBulidDate;
        private string m_HardwareVersion;
        private string m_FPGAVersion;
        /// <summary>
        /// 宽度计算所用的通道名
        /// </summary>
        private string m_WidthChannelName;
        private int m_DigitalGain;
        private bool m_WexAuto = true;

        private CytometerTriggerLogic m_CytometerTriggerLogic;
        /// <summary>
        /// Not serialized, so a deserialized instance holds the enum's zero value. Neither the copy
        /// constructor nor Copy transfers it.
        /// </summary>
        [NonSerializedAttribute]
        private EnumSensitivityMode m_SensitivityMode;
        /// <summary>
        /// 当WexAuto为非true的情况下则生效
        /// </summary>
        [System.Runtime.Serialization.OptionalField]
        private EnumSamplingMode m_usedSamplingMode = EnumSamplingMode.Unknown;
    }
}
