using System.ComponentModel;
using System.Configuration;

namespace ALVATRO.ToolPattern.Configuration
{
    /// <summary>
    /// Shared type converters for configuration properties. The converters keep no state, so one
    /// instance of each serves every property.
    /// </summary>
    public static class Converters
    {
        /// <summary>
        /// Removes leading and trailing white space from string values.
        /// </summary>
        public static readonly TypeConverter WhiteSpaceTrimString = new WhiteSpaceTrimStringConverter();

        /// <summary>
        /// Converts "true"/"false" (any case) to <see cref="bool"/> and back.
        /// </summary>
        public static readonly TypeConverter Boolean = new BooleanConverter();

        /// <summary>
        /// Converts a type name to its <see cref="System.Type"/> and back; an unknown type name
        /// throws.
        /// </summary>
        public static readonly TypeConverter TypeName = new TypeNameConverter();
    }
}
