/*
 * Two amplifier module functions; by declaration order RELAY_MODEL is 0 and MAIN_GAIN is 1.
 */
namespace Mconsole.Commom.Communication
{
    /// <summary>
    /// 功放模块功能（FrameOpr.UpdateAm、WebFrameBuild.ModuleMaps 按它选模块）
    /// </summary>
    public enum Enum_AM_FUN
    {
        RELAY_MODEL,
        MAIN_GAIN,
    }
}
