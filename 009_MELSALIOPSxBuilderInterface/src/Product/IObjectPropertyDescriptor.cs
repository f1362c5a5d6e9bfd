/*
 * Describes one property by name, CLR type, unit, fallback value and display name, and flags
 * whether it acts as a criterion; every member is get-only.
 */
using System;
using MELSALIO.Common.Interface.Product;
using System.Windows.Markup;

namespace MELSALIO.PSxBuilder.Interface.Product
{
    public interface IObjectPropertyDescriptor : IDynamicPropertyList
    {
        string Name { get; }
        Type Type { get; }
        bool IsCriteria { get; }
        string Unit { get; }
        object FallbackValue { get; }
        string DisplayName { get; }
    }
}
