namespace ALVATRO.ToolPattern.Localization
{
    using System.ComponentModel;

    /// <summary>
    /// Defines functionality for a localizable data object either as <see langword="string"/> or <see cref="object" />.
    /// </summary>
    public interface ILocalizedData : INotifyPropertyChanged
    {
        /// <summary>Gets the localized data.</summary>
        /// <value>The data which can be either string or object with whom this instance of class is associated.</value>
        /// <remarks>This exposed property is bindable for WPF property. The binding is controlled by <see cref="ILocalizationProvider"/>.</remarks>
        object Data { get; }
    }
}
