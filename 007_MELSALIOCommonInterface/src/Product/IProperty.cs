/*
 * Read-only description of a property: name, display name, unit, fallback value, type, and English
 * and French translations.
 */
using System;

namespace MELSALIO.Common.Interface.Product
{
    public interface IProperty
    {
        string Name { get; }
        string DisplayName { get; }

        string Unit { get; }
        string FallbackValue { get; }
        string Type { get; }
        string Translation_EN { get; }
        string Translation_FR { get; }
    }
}
