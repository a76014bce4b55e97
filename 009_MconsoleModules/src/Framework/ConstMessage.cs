namespace Mconsole.Modules.Framework
{
    public static class ConstMessage
    {
        /// <summary>
        /// A tile asks for its panel.
        /// </summary>
        public const string MsgViewPop = "MsgViewPop";
    }
}
