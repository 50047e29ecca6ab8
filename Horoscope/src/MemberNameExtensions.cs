/*
 * Turns a lambda such as x => x.Name into the member's name string, and ApplyPropertyName then
 * raises a change notification for that name on the NotifyBase instance.
 */
using System;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;

/// <summary>
/// Assorted useful extension methods are defined here.
/// </summary>
public static class MemberNameExtensions
{
    public static void ApplyPropertyName<T, TProperty>(this T b, Expression<Func<T, TProperty>> e) where T : NotifyBase
    {
        string p = GetMemberName(b, e);
        b.RaisePropertyChanged(p);
    }

    public static string GetMemberName<T, TProperty>(this T b, Expression<Func<T, TProperty>> e)
    {
        MemberExpression m = e.Body as MemberExpression;

        if (m == null)
        {
            // A conversion wrapper appears when the member's value is cast, e.g. an int property
            // boxed to object; its operand holds the member.
            UnaryExpression u = e.Body as UnaryExpression;
            if (u == null)
                throw new ArgumentException("The expression does not refer to a member.", "e");

            m = u.Operand as MemberExpression;

            if (m == null)
                throw new ArgumentException("The expression does not refer to a member.", "e");
        }

        // Only the last member's name is returned, so x => x.A.B yields "B".
        return m.Member.Name;
    }
}
