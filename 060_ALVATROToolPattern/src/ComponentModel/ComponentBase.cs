/*
 * Runs a component's one-time set-up: Initialize calls the InitializeComponent override unless
 * IsInitialized is already set, and CheckInitialized lets members refuse use before set-up or
 * after disposal.
 */
namespace ALVATRO.ToolPattern.ComponentModel
{
    /// <summary>
    /// Base of the components that are initialised once after construction.
    /// </summary>
    public abstract class ComponentBase : DisposableBase, IInitializable
    {
        protected bool IsInitialized { get; private set; }

        public void Initialize()
        {
            this.CheckDisposed();
            if (!this.IsInitialized)
            {
                this.InitializeComponent();
                // The flag is set only after InitializeComponent returns, so an override that
                // throws leaves the component uninitialised and the next Initialize runs it again.
                this.IsInitialized = true;
            }
        }

        protected virtual void InitializeComponent()
        {
        }

        protected void CheckInitialized()
        {
            this.CheckDisposed();
            if (!this.IsInitialized)
            {
                throw ExceptionBuilder.InvalidOperation(Messages.ComponentNotInitialized, this.GetType().Name);
            }
        }
    }
}
