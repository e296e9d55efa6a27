/*
 * Declares shared enums for messages, threshold and trigger logic, sensitivity and sampling modes,
 * and plate and sample carrier types.
 */
namespace BeldeVel
{
    /// <summary>
    /// 消息级别
    /// </summary>
    public enum MessageLevel
    {
        Information,
        Warning,
        Error
    }

    public enum MessageAction
    {
        OK,
    }

    /// <summary>
    /// Threshold 类型
    /// </summary>
    public enum EnumThresholdTypeDefine
    {
        ManualThreshold,
        AutoThreshold,
    }

    /// <summary>
    /// None means no second channel takes part; CytometerTriggerLogic forces it whenever the second
    /// channel name is empty.
    /// </summary>
    public enum EnumTriggerLogicDefine
    {
        None,
        And,
        Or,
    }

    public enum EnumSensitivityMode
    {
        Standard, //标准模式
        High, //高灵敏度模式
    }

    public enum EnumSamplingMode
    {
        Manual,
        Semi_Automatic,
        Full_Automatic,
        Universal_Loader,//通用升降台
        Universal_Loader_Single,  //通用升降台 - 单管
        Universal_Loader_Carousel, //通用升降台 - carousel
        Universal_Loader_Plate,  //通用升降台 - plate
        Unknown,
    }

    public enum TubePlateType
    {
        None,
        Plate_Well_96_flat,
        TubeRack_24,
        End
    }

    /// <summary>
    /// Values are fixed at 0 to 5, and End, at 6, has no text in SampleCarrierTypeUtils.
    /// </summary>
    public enum EnumSampleCarrierType
    {
        None = 0,
        Plate_Well_96_flat = 1,
        Plate_Well_96_V = 2,
        Plate_Well_96_U = 3,
        Plate_Well_384 = 4,
        Plate_Rack_32_Carousel = 5,
        End,
    }
}
