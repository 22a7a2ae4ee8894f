namespace TalviVel.UI.Shared.Utility.Mapper
{
    using System;
    using System.Linq.Expressions;
    using System.Reflection;

    internal static class ReflectionHelper
    {
        /// <summary>
        /// Returns the member that an expression such as <c>x =&gt; x.Name</c> reads; a value-type
        /// member comes wrapped in a conversion to object, which is unwrapped.
        /// </summary>
        public static MemberInfo FindProperty<T>(Expression<Func<T, object>> expression)
        {
            var body = expression.Body;
            if (body is UnaryExpression unary && unary.NodeType == ExpressionType.Convert)
            {
                body = unary.Operand;
            }

            var member = body as MemberExpression;
            if (member == null)
            {
                throw new ArgumentException("Expression does not name a member: " + expression, nameof(expression));
            }

            return member.Member;
        }
    }
}
