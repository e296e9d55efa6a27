/*
 * Names the three groups of universal loader settings: base, carousel and plate.
 */
namespace BeldeVel.HardWare
{
    public enum EUniversalLoaderSettingType
    {
        BaseSetting,    //基础设置
        CarouselSetting, //carousel设置
        PlateSetting,   //板设置
    }
}
