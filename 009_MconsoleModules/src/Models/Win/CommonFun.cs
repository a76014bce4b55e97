/*
 * Returns the last member name in a lambda, unwrapping one conversion node first: x => x.Gain
 * yields "Gain", and x => (object)x.Count yields "Count".
 */
using System;
using System.Linq.Expressions;

namespace Mconsole.Modules.Models.Win
{

    public class CommonFun
    {
        #region member
        public static string GetPropertyName<T, U>(Expression<Func<T, U>> expr)
        {
            var expre = expr.Body.NodeType == ExpressionType.MemberAccess ? expr.Body : ((UnaryExpression)expr.Body).Operand;
            var strs = expre.ToString().Split('.');
            var prop = strs[strs.Length - 1];//strExperssion: [propName] or [NoMatter.NoMatter...]

            return prop;
        }
        #endregion
    }
}
