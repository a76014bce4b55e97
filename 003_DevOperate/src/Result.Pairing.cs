using System.Collections.Generic;

namespace DevOperate
{
    /// <summary>
    /// The link results and the outcome keys of wireless microphone pairing, with the title and
    /// message the tip shows for each key.
    /// </summary>
    public partial class Result
    {
        /// <summary>与主机的连接已建立</summary>
        public const string socketSuccess = "socketSuccess";
        /// <summary>与主机的连接失败</summary>
        public const string socketError = "socketError";

        private static readonly Dictionary<string, string[]> pairingTexts = new Dictionary<string, string[]>
        {
            { "socketError", new[] { "连接失败", netInterfaceFail } },
            { "PairingFailed", new[] { "配对失败", "无线话筒配对失败" } },
            { "interfere", new[] { "存在干扰", "检测到干扰频点" } },
            { "success", new[] { "配对成功", "无线话筒配对完成" } },
            { "push", new[] { "配对中", "正在推送配对信息" } },
            { "nopush", new[] { "未推送", "配对信息未推送" } },
            { "time_out", new[] { "配对超时", getInterfaceFail } },
        };

        /// <summary>The tip's title for a pairing outcome key (the key itself when unknown).</summary>
        public static string GetName(string key) => pairingTexts.TryGetValue(key ?? string.Empty, out string[] text) ? text[0] : key;

        /// <summary>The tip's message for a pairing outcome key (the key itself when unknown).</summary>
        public static string GetMsg(string key) => pairingTexts.TryGetValue(key ?? string.Empty, out string[] text) ? text[1] : key;
    }
}
