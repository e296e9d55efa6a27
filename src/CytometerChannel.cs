/*
 * Holds the acquisition settings of one cytometer channel: the Channel it stands for, AD and DA
 * indices, rising and falling thresholds with their use flags, trigger thresholds, gain, label,
 * scaling, autofluorescence, avalanche height and fluorescence names. RingsongThresHold_Real turns
 * the user threshold into the height threshold actually applied. In area mode it divides the
 * threshold by the AD's area-to-height ratio. The copy constructor duplicates every saved setting.
 * The deserialization hooks use a private Version to set UseFluorescence for data saved before
 * that property was stored separately.
 */
using System;
using System.Collections.Generic;
using BeldeVel.HardWare;
using System.Runtime.Serialization;
using DALVEVIK_Signal_RDC;

namespace BeldeVel
{
    [Serializable]
    public class CytometerChannel
    {
        private Channel m_Channel;
        private int m_AD_ID;
        private int m_DA_ID;

        private int m_DownThresHold;
        private float m_Delay;
        private int m_Delta;

        private bool m_RTHUse;
        private bool m_DTHUse;

        /// <summary>
        /// Excluded from saving, so it is null after loading, and the copy constructor does not
        /// take it over either; it has to be assigned again where it is needed.
        /// </summary>
        [NonSerialized]
        public DALVEVIK_APDGain APDGain;

        /// <summary>
        /// 获取或设置用于代替采集卡进行阈值触发的阈值限定，即是否使用高度触发方式
        /// </summary>
        public bool UseHeightThreshold { get; set; }

        /// <summary>
        /// 若UseHeightThreshold为false则为面积阈值设定，
        /// 否则作为代替采集卡进行阈值触发的高度阈值
        /// </summary>
        /// <remarks>
        /// RingsongThresHold
        /// </remarks>
        public int RingsongThresHold_User { get; set; }
        /// <summary>
        /// 上升阈值设定
        /// </summary>
        public int RingsongThresHold
        {
            // Reads the same stored value as RingsongThresHold_User.
            get { return this.RingsongThresHold_User; }
            set
            {
                // Setting the threshold through this property switches the channel to height
                // triggering; setting RingsongThresHold_User instead leaves the trigger mode
                // unchanged.
                UseHeightThreshold = true;
                this.RingsongThresHold_User = value;
            }
        }

        /// <summary>
        /// 获取用于代替采集卡进行阈值触发的实际阈值限定
        /// 当不使用高度触发方式时，该值为面积阈值折算后的实际高度阈值
        /// </summary>
        /// <remarks>
        /// RingsongThresHoldReal
        /// </remarks>
        public int RingsongThresHold_Real
        {
            get
            {
                // In height mode the user value is already a height and is returned as it is.
                if (this.UseHeightThreshold)
                {
                    return this.RingsongThresHold_User;
                }
                else
                {
                    //使用AD对应的面积高度比
                    int iMaxRangeDeviceValue = (int)(CytometerRangeDevice.RangeDeviceMax_H * this.HeightScaling);

                    // In area mode the area threshold is divided by the area-to-height ratio of
                    // this channel's AD and truncated by the int cast, so a user value of 1000 and
                    // a ratio of 4 give 250.
                    int iRingsongThresHoldRealTemp = (int)(this.RingsongThresHold_User / DALVEVIK_AreaHeightRatioConfig.GetRatio(AD_ID));

                    //修正值范围
                    if (iRingsongThresHoldRealTemp < 1)
                        iRingsongThresHoldRealTemp = 1;
                    else if (iRingsongThresHoldRealTemp > iMaxRangeDeviceValue)
                        iRingsongThresHoldRealTemp = iMaxRangeDeviceValue;

                    // Before this return, a value below 1 is raised to 1, and otherwise a value
                    // above the height range maximum times HeightScaling is lowered to it. With a
                    // maximum of 200, the example's 250 becomes 200, and a quotient of 0.4
                    // truncated to 0 becomes 1.
                    return iRingsongThresHoldRealTemp;
                }

            }
        }

        /// <summary>
        /// 增益
        /// </summary>
        public int Gain { get; set; }

        /// <summary>
        /// 通道名称
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// 高度缩放
        /// </summary>
        public float HeightScaling { get; set; }

        /// <summary>
        /// 面积缩放
        /// </summary>
        public float AreaScaling { get; set; }

        /// <summary>
        /// 自荧光高度
        /// </summary>
        public float HAutoFluo { get; set; }

        /// <summary>
        /// 自荧光面积
        /// </summary>
        public float AAutoFluo { get; set; }

        /// <summary>
        /// 对应APD雪崩高度
        /// </summary>
        public float HAvalanche { get; set; }

        public bool UseFluorescence { get; set; }

        /// <summary>
        /// 荧光名称
        /// </summary>
        public List<string> FluorescenceNames { get; set; }

        /// <summary>
        /// Private and set only by the copy constructor; its saved value is what older data uses to
        /// fill UseFluorescence.
        /// </summary>
        private bool IsFluorescenceChannel { get; set; }

        /// <summary>
        /// Saved with the object; it is 1 on every object this code builds and stays 0 only while
        /// loading data saved before it existed.
        /// </summary>
        private int Version { get; set; }

        [OnDeserializing]
        public void OnDeserializing(StreamingContext context)
        {
            // Preset to 0 before the fields are read. Data that carries Version overwrites it, so
            // a 0 that is still there afterwards marks older data.
            Version = 0;
        }

        [OnDeserialized]
        public void OnDeserialized(StreamingContext context)
        {
            // UseFluorescence已经有其它信息来源
            // 不再沿用默认构造时的默认值和反序列化时从客户设备读入的值。
            if (Version == 0)
            {
                // Older data takes UseFluorescence from its saved IsFluorescenceChannel and drops
                // whatever UseFluorescence value it carried. Setting Version to 1 means a later
                // save of this object loads as current.
                UseFluorescence = IsFluorescenceChannel;
                Version = 1;
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>        
        public CytometerChannel()
        {
            // FluorescenceNames stays null here; the copy constructor handles a null list.
            Label = "";

            Version = 1;
        }

        public CytometerChannel(CytometerChannel channel)
        {
            Version = 1;

            // The Channel value itself is assigned, not duplicated.
            m_Channel = channel.Channel;
            m_AD_ID = channel.AD_ID;

            m_DA_ID = channel.DA_ID;

            RingsongThresHold_User = channel.RingsongThresHold_User;

            UseHeightThreshold = channel.UseHeightThreshold;

            m_DownThresHold = channel.DownThresHold;

            m_Delay = channel.Delay;

            m_Delta = channel.Delta;

            m_RTHUse = channel.RTHUse;

            m_DTHUse = channel.DTHUse;

            m_RisingTriggerThreshold = channel.RisingTriggerThreshold;

            m_DownTriggerThreshold = channel.DownTriggerThreshold;

            Gain = channel.Gain;

            Label = channel.Label;

            IsFluorescenceChannel = channel.IsFluorescenceChannel;

            HeightScaling = channel.HeightScaling;

            AreaScaling = channel.AreaScaling;

            FluorescenceNames = new List<string>();

            // A null list on the source is replaced with an empty one, so this constructor changes
            // the source object as well.
            if (channel.FluorescenceNames == null)
            {
                channel.FluorescenceNames = new List<string>();
            }

            // The names go into a new list, so adding or removing names on either channel does not
            // affect the other.
            FluorescenceNames.AddRange(channel.FluorescenceNames);

            HAutoFluo = channel.HAutoFluo;

            AAutoFluo = channel.AAutoFluo;

            HAvalanche = channel.HAvalanche;

            // Version is set to 1 rather than copied, and APDGain is not copied at all.
            UseFluorescence = channel.UseFluorescence;
        }

        /// <summary>
        /// 高度阈值:用来做高度触发
        /// </summary>
        private int m_RisingTriggerThreshold;
        /// <summary>
        /// 高度阈值:用来做高度触发
        /// </summary>
        public int RisingTriggerThreshold
        {
            get { return m_RisingTriggerThreshold; }
            set { m_RisingTriggerThreshold = value; }
        }

        private int m_DownTriggerThreshold;

        public int DownTriggerThreshold
        {
            get { return m_DownTriggerThreshold; }
            set { m_DownTriggerThreshold = value; }
        }

        /// <summary>
        /// 下降阈值线设定
        /// </summary>
        public int DownThresHold
        {
            get { return m_DownThresHold; }
            set { m_DownThresHold = value; }
        }

        /// <summary>
        /// 延迟设定
        /// </summary>
        /// <remarks>
        /// delay没有单位
        /// </remarks>
        public float Delay
        {
            get { return m_Delay; }
            set { m_Delay = value; }
        }

        /// <summary>
        /// delta设置
        /// </summary>
        /// <remarks>
        /// delta没有单位
        /// </remarks>
        public int Delta
        {
            get { return m_Delta; }
            set { m_Delta = value; }
        }

        /// <summary>
        /// 通道对象
        /// </summary>        
        public Channel Channel
        {
            get { return m_Channel; }
            set { m_Channel = value; }
        }

        /// <summary>
        /// AD转换ID
        /// </summary>
        /// <remarks>
        /// AD_ID
        /// </remarks>
        public int AD_ID
        {
            get { return m_AD_ID; }
            set { m_AD_ID = value; }
        }

        /// <summary>
        /// DA转换ID
        /// </summary>
        public int DA_ID
        {
            get { return m_DA_ID; }
            set { m_DA_ID = value; }
        }

        /// <summary>
        /// 下降阈值是否选用
        /// </summary>
        /// <remarks>
        /// DTHUse
        /// </remarks>
        public bool DTHUse
        {
            get { return m_DTHUse; }
            set { m_DTHUse = value; }
        }

        /// <summary>
        /// 上升阈值是否选用
        /// </summary>
        public bool RTHUse
        {
            get { return m_RTHUse; }
            set { m_RTHUse = value; }
        }

        /// <summary>
        /// 判断是否为荧光通道
        /// </summary>
        /// <returns></returns>
        public bool IsFluorescence()
        {
            // Throws when Channel has not been set, as happens after the default constructor.
            EnumChannelDefine en = m_Channel.ChannelID;
            // Treats every value from FL1 through FL12 in the enum's numeric order as
            // fluorescence, so the result depends on those members keeping their positions.
            if ((en >= EnumChannelDefine.FL1) && (en <= EnumChannelDefine.FL12))
                return true;

            return false;
        }
    }
}
