using System.Collections.Concurrent;

namespace DevOperate
{
    /// <summary>
    /// APP配置文件的读取
    /// </summary>
    public class AppCfgHelper
    {
        /// <summary>
        /// 等级验证
        /// </summary>
        /// <param name="userLevel"></param>
        /// <returns></returns>
        public static bool UserLevelVerify(Enum_UserLevel userLevel) => UserLevelVerify(CSysMess.CfigParam.UserLevel, userLevel);

        /// <summary>
        /// 等级验证
        /// </summary>
        /// <param name="userLevel"></param>
        /// <returns></returns>
        public static bool UserLevelVerify(Enum_UserLevel userLevel, Enum_UserLevel verifyLevel) => userLevel >= verifyLevel;

        /// <summary>
        /// 语言变换
        /// </summary>
        /// <param name="language"></param>
        /// <returns></returns>
        public static string LanguageArrayConver(string language) => LanguageConver(language);

        /// <summary>
        /// cn-zh保持不变，其它全部转为en-us
        /// </summary>
        /// <param name="language"></param>
        /// <returns></returns>
        public static string LanguageConver(string language) => string.Equals(language, "cn-zh", System.StringComparison.OrdinalIgnoreCase) ? language : "en-us";
    }
}
