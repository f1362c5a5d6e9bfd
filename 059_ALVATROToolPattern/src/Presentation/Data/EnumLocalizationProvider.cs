using System;
using ALVATRO.ToolPattern.Localization;

namespace ALVATRO.ToolPattern.Presentation.Data
{
    /// <summary>
    /// Provides localized values for enumeration constants.
    /// </summary>
    /// <typeparam name="TEnum">Type of enumeration.</typeparam>
    public class EnumLocalizationProvider<TEnum> : IEnumTranslator<TEnum, ILocalizedData>
    {
        private readonly ILocalizationProvider localizationProvider;

        #region Properties
        // ----------------------------------------------------------------------

        /// <summary>
        /// Gets or sets the path to a resource string that represents the currently selected item.
        /// </summary>
        /// <value>Resource key.</value>
        public String ResourceKey { get; set; }
        #endregion

        #region Constructors
        // ----------------------------------------------------------------------

        /// <summary>
        /// Initializes a new instance of the <see cref="EnumLocalizationProvider&lt;TEnum&gt;"/>.
        /// </summary>
        /// <param name="localizationProvider">An <see cref="ILocalizationProvider"/> instance.</param>
        public EnumLocalizationProvider(ILocalizationProvider localizationProvider)
        {
            this.localizationProvider = localizationProvider;
        }
        #endregion

        #region IEnumTranslator<TEnum,ILocalizedData> Members
        // ----------------------------------------------------------------------

        /// <summary>
        /// Gets the localization data for the specified enumeration <paramref name="enumValue"/>.
        /// </summary>
        /// <param name="enumValue">Enumeration value.</param>
        /// <returns>Localization data for the specified enumeration value.</returns>
        public ILocalizedData GetValue(TEnum enumValue)
        {
            // The key is the enum type name plus the constant name, e.g. a Color.Red value gives
            // "Color_Red", looked up under ResourceKey.
            return this.localizationProvider.GetLocalizedData(ResourceKey, $"{typeof(TEnum).Name}_{enumValue}");
        }
        #endregion
    }
}
