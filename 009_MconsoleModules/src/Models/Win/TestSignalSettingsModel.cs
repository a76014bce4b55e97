/*
 * A test signal settings type holding no members beyond an empty constructor.
 */
#nullable enable
using Prism.Mvvm;

namespace Mconsole.Modules.Models.Win
{
    /// <summary>
    /// 测试信号设置
    /// </summary>
    public class TestSignalSettingsModel
    {
        public TestSignalSettingsModel()
        {
        }
    }
}
