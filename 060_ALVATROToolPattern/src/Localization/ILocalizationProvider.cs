namespace ALVATRO.ToolPattern.Localization
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    /// <summary>
    /// A contract of localized data provider.
    /// </summary>
    /// <seealso cref="ILocalizedData">ILocalizedData - Generic contract for localizable data contract.</seealso>
    public interface ILocalizationProvider
    {
        /// <summary>
        /// Gets or sets the culture.
        /// </summary>
        /// <value>The culture.</value>
        CultureInfo Culture { get; set; }

        /// <summary>
        /// Gets the supported cultures of names and resourceKeys.
        /// </summary>
        /// <value>The supported cultures.</value>
        IEnumerable<CultureInfo> SupportedCultures { get; }

        /// <summary>
        /// Occurs when <see cref="Culture"/> changed.
        /// </summary>
        event EventHandler CultureChanged;

        /// <summary>
        /// Gets the localized object.
        /// </summary>
        /// <param name="resourceKey">The resource key.</param>
        /// <param name="name">The name.</param>
        /// <returns>A localized object or string representation of key.name</returns>
        object GetObject(string resourceKey, string name);

        /// <summary>
        /// Overload. Gets the localized object represented by specified <paramref name="name"/> and <paramref name="culture"/>.
        /// </summary>
        /// <param name="resourceKey">The resource key.</param>
        /// <param name="name">The resource name.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>An object representing the resource.</returns>
        object GetObject(string resourceKey, string name, CultureInfo culture);

        /// <summary>
        /// Gets the localized string resource.
        /// </summary>
        /// <param name="resourceKey">The resource key.</param>
        /// <param name="name">The name.</param>
        /// <returns>Localized string.</returns>
        string GetString(string resourceKey, string name);

        /// <summary>
        /// Overload. Gets the strings representing the data identified by <paramref name="name"/> and <paramref name="resourceKey"/> and using <paramref name="culture"/> for locale.
        /// </summary>
        /// <param name="resourceKey">The resource key identifying the localizable data container.</param>
        /// <param name="name">The name.</param>
        /// <param name="culture">The culture to search for locale values.</param>
        /// <returns>A string resource value or <c>null</c> if it does not exist.</returns>
        string GetString(string resourceKey, string name, CultureInfo culture);

        /// <summary>
        /// Overload. Gets the localized data for specified name and resource key.
        /// </summary>
        /// <param name="resourceKey">The resource key.</param>
        /// <param name="name">The key.</param>
        /// <returns>An instance of <see cref="ILocalizedData"/> localized data container.</returns>
        ILocalizedData GetLocalizedData(string resourceKey, string name);

        /// <summary>
        /// Overload. Gets the localized data for specified resource key and name selector.
        /// </summary>
        /// <param name="resourceKey">The resource key.</param>
        /// <param name="nameSelector">The name selector.</param>
        /// <returns>An instance of <typeparam ref="ILocalizedData"/> localized data container.</returns>
        /// <overload>
        /// <para>Gets the localized data container.</para>
        /// <para>This method is to support polled localization invoked by <see cref="ILocalizedData.Data"/>.</para>
        /// <para>Both overloads provided for backward compatibility and use with data contracts.</para>
        /// </overload>
        ILocalizedData GetLocalizedData(string resourceKey, Func<string> nameSelector);

        /// <summary>
        /// Overload. Gets the localized data for specified name selector and resource key selector. 
        /// </summary>
        /// <param name="resourceKeySelector">The resource key selector.</param>
        /// <param name="nameSelector">The name selector.</param>
        /// <returns>
        /// An instance of <typeparam ref="ILocalizedData"/> localized data container.
        /// </returns>
        /// <overload>
        /// <para>Gets the localized data container.</para>
        /// <para>This method is to support polled localization invoked by <see cref="ILocalizedData.Data"/>.</para>
        /// <para>Both overloads provided for backward compatibility and use with data contracts.</para>
        /// </overload>
        ILocalizedData GetLocalizedData(Func<string> resourceKeySelector, Func<string> nameSelector);
    }
}
