/*
 * Turns a lambda such as () => Name into the string "Name" by reading the member that its body
 * accesses. Each check before that throws an argument exception.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace MELSALIO.Common.Utilities
{
    /// <summary>
    /// Reads a property name from a lambda of the form () => PropertyName, for type-checked
    /// property change notifications.
    /// </summary>
    public static class PropertySupport
    {
        public static string ExtractPropertyName<T>(Expression<Func<T>> propertyExpression)
        {
            if (propertyExpression == null)
            {
                throw new ArgumentNullException(nameof(propertyExpression));
            }

            // Only the outermost member is read, so () => Owner.Name gives "Name".
            MemberExpression memberExpression = propertyExpression.Body as MemberExpression;
            if (memberExpression == null)
            {
                throw new ArgumentException("The expression is not a member access expression.", nameof(propertyExpression));
            }

            PropertyInfo property = memberExpression.Member as PropertyInfo;
            if (property == null)
            {
                throw new ArgumentException("The member access expression does not access a property.", nameof(propertyExpression));
            }

            // GetGetMethod(true) also returns a non-public getter, so the static test covers
            // private getters too.
            MethodInfo getMethod = property.GetGetMethod(true);
            if (getMethod.IsStatic)
            {
                throw new ArgumentException("The referenced property is a static property.", nameof(propertyExpression));
            }

            return memberExpression.Member.Name;
        }
    }
}
