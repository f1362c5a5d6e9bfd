using ALVATRO.ToolPattern.ComponentModel;

namespace ALVATRO.ToolPattern.Presentation.ViewModels
{
    /// <summary>
    /// This class is the base implementation for a presentation model extender.
    /// </summary>
    public abstract class ExtensionBase : IExtension<ViewModel>
    {
        /// <summary>
        /// Called once when the extension is added to a view model's collection.
        /// </summary>
        public abstract void Attach(ViewModel owner);

        public virtual void Detach(ViewModel owner)
        {
            // Extensions that do not override Detach cannot be removed.
            throw ExceptionBuilder.NotSupported();
        }
    }
}
