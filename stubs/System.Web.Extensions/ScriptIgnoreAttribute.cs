// Stand-in for System.Web.Script.Serialization.ScriptIgnoreAttribute (a .NET Framework type):
// marks a member that script serialization leaves out.
using System;

namespace System.Web.Script.Serialization
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class ScriptIgnoreAttribute : Attribute
    {
    }
}
