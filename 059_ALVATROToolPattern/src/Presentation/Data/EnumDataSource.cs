using System;
using System.Collections.Generic;

namespace ALVATRO.ToolPattern.Presentation.Data
{
    /// <summary>
    /// Provides a way to retrieve values for enumeration's constants.
    /// </summary>
    /// <typeparam name="TEnum">Type of enumeration.</typeparam>
    /// <typeparam name="TValue">Type of value which retrieved through <see cref="IEnumTranslator&lt;TEnum, TValue&gt;"/>.</typeparam>
    public class EnumDataSource<TEnum, TValue>
    {
        private readonly IEnumTranslator<TEnum, TValue> valueProvider;
        private IEnumerable<KeyValuePair<TEnum, TValue>> _values;

        /// <summary>
        /// Gets the enumeration values and value representation pairs.
        /// </summary>
        public IEnumerable<KeyValuePair<TEnum, TValue>> Values
        {
            // The list is built once on first access and reused afterwards.
            get { return _values ?? (_values = ProvideValues()); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EnumDataSource&lt;TEnum, TValue&gt;"/> class.
        /// </summary>
        /// <param name="valueProvider">An <see cref="IEnumTranslator&lt;TEnum, TValue&gt;"/> instance.</param>
        public EnumDataSource(IEnumTranslator<TEnum, TValue> valueProvider)
        {
            Requires.NotNull(valueProvider, "valueProvider");

            this.valueProvider = valueProvider;
        }

        /// <summary>
        /// Provides the enumeration values as pairs of Value (TEnum) and representation.
        /// </summary>
        /// <returns>Enumeration values as pairs of Value (TEnum) and representation.</returns>
        protected virtual IEnumerable<KeyValuePair<TEnum, TValue>> ProvideValues()
        {
            List<KeyValuePair<TEnum, TValue>> result = new List<KeyValuePair<TEnum, TValue>>();

            // Enum.GetValues yields each defined constant, including duplicates sharing one
            // number, and throws if TEnum is not an enum.
            foreach (TEnum item in Enum.GetValues(typeof(TEnum)))
            {
                result.Add(new KeyValuePair<TEnum, TValue>(item, valueProvider.GetValue(item)));
            }

            return result;
        }
    }
}
