/*
 * Lets a NotifyBaseClass subclass raise a change notification from a lambda such as x => x.Name
 * instead of a string. The member name is read from the expression body and passed to
 * NotifyPropertyChanged(string).
 */
using System.Linq.Expressions;
using IxtaDex.Models;

namespace IxtaDex
{
    public static class PropertyChangedBaseEx
    {
        public static void NotifyPropertyChanged<T, TProperty>(
            this T propertyChangedBase, Expression<System.Func<T, TProperty>> expression)
            where T : NotifyBaseClass
        {
            // Get the expression body as a MemberExpression
            var body = expression.Body as MemberExpression;
            // A body that is not a plain member access, such as a method call, fails this check
            // and throws.
            if (body != null)
            {
                // Get the name of the property
                string propertyName = body.Member.Name;
                propertyChangedBase.NotifyPropertyChanged(propertyName);
            }
            else
            {
                throw new System.ArgumentException("Expression must be a member access.", "expression");
            }
        }
    }
}
