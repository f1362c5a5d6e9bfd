/*
 * Field metadata: the interface a field model implements, full and short units, fallback value,
 * data query, a pattern string with its Regex, and a serialization flag.
 */
using System;
using System.Text.RegularExpressions;
using MELSALIO.Common.Interface.Product;

namespace MELSALIO.PSxBuilder.Interface.Catalog
{
    /// <summary>
    /// Interface holding meta-information of field
    /// </summary>
    public interface IFieldDefinition : IConfigurationItem
    {
        Type Interface { get; }
        string Unit { get; }
        string ShortUnit { get; }
        string FallbackValue { get; }
        string DataQuery { get; }
        string Pattern { get; }
        Regex Expression { get; }

        /// <summary>
        /// The association argument is optional and defaults to null.
        /// </summary>
        IFieldConfigurationModel Duplicate(IFieldAssociation association = null);

        bool IsSerialized { get; }

    }
}
