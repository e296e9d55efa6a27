/*
 * Describes one detector channel of a wavelength-division module: its AD, DA and channel indices,
 * the owning module's ID, height and area scaling, delay, delta, use flag, name, autofluorescence
 * levels and avalanche height. Three static helpers hand channel-name checks and SSC name building
 * to DALVEVIK_CytometerConstStringDefine, so the naming rules are kept in one place. IsEqual
 * compares every property.
 */
using BeldeVel.HardWare;
using System;

namespace BeldeVel.HardWare
{
    /// <summary>
    /// 波分通道
    /// </summary>
    [Serializable]
    public class DALVEVIK_WDMChannel
    {
        /// <summary>
        /// 波分通道默认构造函数
        /// </summary>
        public DALVEVIK_WDMChannel()
        {
        }

        /// <summary>
        /// AD 索引
        /// </summary>
        public int ADID { get; set; }

        /// <summary>
        /// 通道索引
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// 波分索引
        /// </summary>
        public EnumWDM_ID WDM_ID { get; set; }

        /// <summary>
        /// DA 索引
        /// </summary>
        public int DAID { get; set; }

        /// <summary>
        /// 高度缩放
        /// </summary>
        public float HScaling { get; set; }

        /// <summary>
        /// 面积缩放
        /// </summary>
        public float AScaling { get; set; }

        /// <summary>
        /// 延迟设置
        /// </summary>
        /// <remarks>
        /// 延迟值没有单位
        /// </remarks>
        public float Delay { get; set; }

        /// <summary>
        /// delta设置，用于校正AD
        /// </summary>
        /// <remarks>
        /// delta没有单位
        /// </remarks>
        public int Delta { get; set; }

        /// <summary>
        /// 通道使用状态
        /// </summary>
        public bool Use { get; set; }

        /// <summary>
        /// 读取或设置通道名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 读取或设置自荧光高度
        /// </summary>
        public float HAutoFluo { get; set; }

        /// <summary>
        /// 读取或设置自荧光面积
        /// </summary>
        public float AAutoFluo { get; set; }

        /// <summary>
        /// 读取或设置对应APD雪崩高度
        /// </summary>
        public float HAvalanche { get; set; }

        /// <summary>
        /// 判断是否为荧光通道
        /// </summary>
        public static bool IsFluorescenceChannelName(string name)
        {
            // Passes the name through unchanged, so this check and the one in
            // DALVEVIK_CytometerConstStringDefine always agree.
            return DALVEVIK_CytometerConstStringDefine.IsFluorescenceChannelName(name);
        }
        /// <summary>
        /// 判断是否为侧向散射光通道
        /// </summary>
        public static bool IsSSCChannelName(string name)
        {
            return DALVEVIK_CytometerConstStringDefine.IsSSCChannelName(name);
        }
        /// <summary>
        /// 构造侧向散射光通道
        /// </summary>
        public static string ConstrucSSCName(string wdmName)
        {
            return DALVEVIK_CytometerConstStringDefine.ConstrucSSCName(wdmName);
        }

        /// <summary>
        /// Every property is compared, and the checks stop at the first difference; a null argument
        /// throws on the first one.
        /// </summary>
        public bool IsEqual(DALVEVIK_WDMChannel wdmChannel)
        {
            //用基础参数来判定是否相等
            if (this.ADID != wdmChannel.ADID)
                return false;
            if (this.ID != wdmChannel.ID)
                return false;
            if (this.WDM_ID != wdmChannel.WDM_ID)
                return false;
            if (this.DAID != wdmChannel.DAID)
                return false;
            // Float values are compared exactly, so scalings that differ only by rounding count as
            // different. A NaN equals nothing, not even itself, so a channel holding one is
            // unequal to its own copy.
            if (this.HScaling != wdmChannel.HScaling)
                return false;
            if (this.AScaling != wdmChannel.AScaling)
                return false;
            if (this.Delay != wdmChannel.Delay)
                return false;
            if (this.Delta != wdmChannel.Delta)
                return false;
            if (this.Use != wdmChannel.Use)
                return false;
            // Ordinal comparison is case-sensitive and treats two null names as equal.
            if (!string.Equals(this.Name, wdmChannel.Name, StringComparison.Ordinal))
                return false;
            if (this.HAutoFluo != wdmChannel.HAutoFluo)
                return false;
            if (this.AAutoFluo != wdmChannel.AAutoFluo)
                return false;
            // HAvalanche is the last property checked; a property added to the class is ignored by
            // this comparison until a check for it is added here.
            if (this.HAvalanche != wdmChannel.HAvalanche)
                return false;

            return true;
        }
    }
}
