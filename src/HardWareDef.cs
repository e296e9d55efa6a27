/*
 * Names the instrument's hardware parts and actions: laser, detector and WDM slots, laser status
 * and layout types, instrument models, filter kinds, operation commands and control error codes.
 */
namespace BeldeVel
{
    //Laser ID
    public enum EnumLaser_ID
    {
        /// <summary>
        /// The first laser is pinned to 0 so Laser_COUNT works out to 6, the number of slots; None
        /// at -1 lies outside that range.
        /// </summary>
        None = -1,
        Laser_1 = 0,
        Laser_2,
        Laser_3,
        Laser_4,
        Laser_5,
        Laser_6,
        Laser_COUNT,
    }

    //PD ID
    public enum EnumPD_ID
    {
        /// <summary>
        /// Same numbering as EnumLaser_ID: PD_1 is 0 and PD_COUNT is 6.
        /// </summary>
        None = -1,
        PD_1 = 0,
        PD_2,
        PD_3,
        PD_4,
        PD_5,
        PD_6,
        PD_COUNT,
    }

    //WDM ID
    public enum EnumWDM_ID
    {
        /// <summary>
        /// Numbered like EnumLaser_ID, so WDM_COUNT is 6.
        /// </summary>
        None = -1,
        WDM_1 = 0,
        WDM_2,
        WDM_3,
        WDM_4,
        WDM_5,
        WDM_6,
        WDM_COUNT,
    }

    public enum EnumLaserPowerStatus
    {
        Normal,
        Warning,
        Error
    }

    //仪器型号定义
    public enum CytometerType
    {
        DALVEVIK_Cytometer_8000,
        DALVEVIK_Cytometer_4Laser,
        DALVEVIK_Cytometer_6Laser
    }

    //激光器类型定义
    public enum EnumLaserType
    {
        Type_Independent_PD,

        Type_Integrated_PD,

        Type_355,

        /// <summary>
        /// COUNT equals 3, the number of members above it, so members added after it are not
        /// counted.
        /// </summary>
        COUNT,

        Type_
    }

    //WDM 通道类型
    public enum EnumWDM_Type
    {
        Single_Port = 0,
        Dual_Port = 1,
    }

    //滤光片类型
    public enum EnumFilterType
    {
        LongPass,   //长波通
        BandPass,   //带通滤光片
        ShortPass,  //短波通
    }


    public enum EnumLaser_DeploymentType
    {
        Type_3Lasers,
        Type_4Lasers,
        Type_6Lasers,
        Type_,
    }

    //操作类型
    public enum EnumOperateType
    {
        /// <summary>
        /// Only the first four values are fixed; Initialize takes 4 and each later member one more,
        /// so inserting a member renumbers all that follow.
        /// </summary>
        None = 0,
        Connect = 1,
        PowerOff = 2,
        PowerOn = 3,
        Initialize,
        Run,
        Stop,
        Prime,
        Exit,
        Clean,
        StandBy,
        Load,   //装载样品
        DeepClean,  //深度清洗
        ResetSampler,//采样器复位

        FlowSpeedCalibrate_Start,//流速校准
        FlowSpeedCalibrate_Stop,

        DailyClean_Start,  //日常维护
        DailyClean_Stop,

        SystemStartup_Start,//开机清洗
        SystemStartup_Stop,

        CleanSwab_Start,  //清洁试管
        CleanSwab_Stop,

        FluidicModuleSelfChecking,//流路自检
        FAS_Load,  //荧光架进出架
        FAS_Eject,

        FAS_MoveX,  //荧光架移动
        FAS_MoveY,
        FAS_MoveZ,

        FAS_ResetX, //荧光架复位
        FAS_ResetY,
        FAS_ResetZ,
        FAS_Reset,  
 
        FAS_SelfInspection, //自检
    }

    //控制错误类型
    public enum EnumCytCtrlError
    {
        None = 0,
        Read = 1,
        Write = 2,
        Check = 3,
        CRC = 4,
        DisConnect = 5,
    }
}
