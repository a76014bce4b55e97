namespace Mconsole.Commom
{
    /// <summary>
    /// Commands the console offers by name: the output gain menu's entries (its delay, EQ and
    /// dynamics).
    /// </summary>
    public static class AppData
    {
        public static AppCommand CommOuGainDelay { get; } = new AppCommand("Delay");
        public static AppCommand CommOuGainEQ { get; } = new AppCommand("EQ");
        public static AppCommand CommOuGainDynamic { get; } = new AppCommand("Dynamic");
    }

    /// <summary>A command the console offers, by its text.</summary>
    public class AppCommand
    {
        public AppCommand(string commString)
        {
            CommString = commString;
        }

        public string CommString { get; }
    }
}
