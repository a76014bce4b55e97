namespace Mconsole.Common
{
    /// <summary>
    /// Names under which WindowBehaviours registers its attached properties; each is the name of
    /// the property's Get/Set accessors, so XAML and bindings find the registered property.
    /// </summary>
    internal static class WindowBehaviourNames
    {
        public const string Close = "Close";
        public const string Min = "Min";
        public const string Max = "Max";
        public const string MaxRestore = "MaxRestore";
    }
}
