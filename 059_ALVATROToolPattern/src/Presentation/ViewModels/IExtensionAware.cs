using ALVATRO.ToolPattern.ComponentModel;

namespace ALVATRO.ToolPattern.Presentation.ViewModels
{
    /// <summary>
    /// Declares that a view model uses the extension <typeparamref name="TExtension"/>:
    /// <see cref="ViewModel"/> resolves and attaches one when it is initialized.
    /// </summary>
    public interface IExtensionAware<TExtension> : IExtensibleObject<ViewModel>
        where TExtension : IExtension<ViewModel>
    {
    }
}
