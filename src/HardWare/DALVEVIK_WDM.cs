/*
 * Describes one wavelength-division module: its ID, name, use flag, FSC reference flag, priority,
 * laser and type, plus how many detector channels it has. New modules start with six channels and
 * six spare channels. IsEqual decides whether two modules match.
 */
using BeldeVel.HardWare;
using System;

namespace BeldeVel.HardWare
{
    /// <summary>
    /// 波分模块
    /// </summary>
    /// <remarks>
    /// 对通道数量进行分离，这样每个WDM能够很好的约束其自身的Channel数量
    /// </remarks>
    [Serializable]
    public class DALVEVIK_WDM
    {
        /// <summary>
        /// Used only as the starting value in the constructor; nothing here stops a caller from
        /// setting ChannelCount or AvailableChannelCount higher.
        /// </summary>
        const int CONST_INT_MaxChannelCount = 6;//通道最大数量

        public DALVEVIK_WDM()
        {
            ChannelCount = CONST_INT_MaxChannelCount;
            AvailableChannelCount = CONST_INT_MaxChannelCount;
        }

        /// <summary>
        /// 波分通道数量
        /// </summary>        
        public int ChannelCount { get; set; }

        //备用通道数
        public int AvailableChannelCount { get; set; }

        /// <summary>
        /// 波分索引(唯一ID)
        /// </summary>
        public EnumWDM_ID ID { get; set; }

        /// <summary>
        /// 波分名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 波分使用
        /// </summary>
        public bool Use { get; set; }

        /// <summary>
        /// 是否为FSC参考通道
        /// </summary>
        /// <remarks>
        /// 将机械设置的FSC参考通道移到此处
        /// </remarks>
        public bool ReferenceFSC { get; set; }

        /// <summary>
        /// 波分优先级
        /// </summary>
        public int Priority { get; set; }

        /// <summary>
        /// 相对应LaserID
        /// </summary>
        public EnumLaser_ID Laser { get; set; }

        /// <summary>
        /// 波分类型
        /// </summary>
        /// <remarks>
        /// 增加判断是否WDM4BTest部分,当绑定测试时，ChannelCount被设置为1或2，真正代表测试数量
        /// Type赋值为WDM4BeadTestAll(ALL代表与绑定测试有关)
        /// </remarks>
        public EnumWDM_Type WDMType { get; set; }

        /// <summary>
        /// Compares channel count, ID, name, use flag, FSC reference and type.
        /// AvailableChannelCount, Priority and Laser are not compared, so modules that differ only
        /// in those count as equal. A null argument throws.
        /// </summary>
        public bool IsEqual(DALVEVIK_WDM wdm)
        {
            //用基础参数来判定是否相等
            if (this.ChannelCount != wdm.ChannelCount)
                return false;
            if (this.ID != wdm.ID)
                return false;
            // Ordinal comparison is case-sensitive and treats two null names as equal.
            if (!string.Equals(this.Name, wdm.Name, StringComparison.Ordinal))
                return false;
            if (this.Use != wdm.Use)
                return false;
            if (this.ReferenceFSC != wdm.ReferenceFSC)
                return false;
            if (this.WDMType != wdm.WDMType)
                return false;

            return true;
        }
    }
}
