namespace Mconsole.Common
{
    /// <summary>
    /// Names under which WindowBehaviours registers its attached properties; each is the name of
    /// the property's Get/Set accessors, so XAML and bindings find the registered property.
    /// </summary>
    internal static class B1
    {
        public const string LM9 = "Close";
        public const string LM10 = "Min";
        public const string LM11 = "Max";
        public const string LM12 = "MaxRestore";
    }
}
