using System.Runtime.CompilerServices;
using System.Windows.Input;
using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.Utilities;
using MELSALIO.PSxBuilder.Utilities.Services;


namespace MELSALIO.PSxBuilder.Configuration.Core.WorkItems.Root.Screens.ViewModel
{
    /// <summary>
    /// Base for configuration view models. ConfBuilder is static, so every instance shares one
    /// builder.
    /// </summary>
    public abstract class ConfigurationViewModelBase : GenericViewModel<object>
    {
        /// <summary>
        /// Represents the PSxBuilder configuration. It's the main access to metier object.
        /// </summary>
        protected static readonly IConfigurationBuilder ConfBuilder = PSxBuilder.ConfigurationBuilder.ConfigurationBuilder.Instance;

        /// <summary>
        /// Provide access to the C#Net-Framework platform services.
        /// </summary>
        protected IEnvironment _env = MELSALIO.Common.Utilities.ApplicationContext.Environment;


        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationViewModelBase"/> class.
        /// </summary>
        /// <param name="parentViewModel">parent ViewModel</param>
        public ConfigurationViewModelBase(object parentViewModel = null)
        {
            // The abstract steps run inside this constructor, before any derived constructor body.
            // Init must come first, because the later steps use what it sets.
            this.Init(parentViewModel);
            this.InitPlantView();
            this.InitControlUnitConfiguration();
        }

        /// <summary>
        /// Called when [navigation requested].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="argument">The argument.</param>
        protected virtual void OnNavigationRequested(object sender, NavigationRequestedEventArgs argument)
        {
            // The target name is passed to Navigate unchanged. An empty or null name is not
            // filtered here.
            this.Navigate(argument.TargetViewModelName);
        }

        /// <summary>
        /// Gets the navigate command.
        /// </summary>
        public ICommand NavigateCommand
        {
            get
            {
                // A new command is created on every read. Bindings that compare instances will see
                // a different object each time.
                return new GenericRelayCommand<string>(Navigate, CanNavigate);
            }
        }

        /// <summary>
        /// Navigates the specified view model name.
        /// </summary>
        /// <param name="viewModelName">Name of the view model.</param>
        public virtual void Navigate(string viewModelName)
        {
            // do nothing
        }

        /// <summary>
        /// Determines whether this instance can navigate the specified view model name.
        /// </summary>
        /// <param name="viewModelName">Name of the view model.</param>
        /// <returns></returns>
        public virtual bool CanNavigate(string viewModelName)
        {
            // Every target is accepted. Subclasses may override this to restrict navigation.
            return true;
        }

        #region Protected Methods
        /// <summary>
        /// Initializes the specified parent view model.
        /// </summary>
        /// <param name="parentViewModel">The parent view model.</param>
        protected abstract void Init(object parentViewModel = null);

        /// <summary>
        /// Initializes the plant view.
        /// </summary>
        protected abstract void InitPlantView();

        /// <summary>
        /// Initializes the control unit configuration.
        /// </summary>
        protected abstract void InitControlUnitConfiguration();
        #endregion
    }
}
