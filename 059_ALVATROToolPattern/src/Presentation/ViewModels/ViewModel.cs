using CommonServiceLocator;
using System;
using ALVATRO.ToolPattern.ComponentModel;
using ALVATRO.ToolPattern.Controllers;
using ALVATRO.ToolPattern.Presentation.Commands;
using ALVATRO.ToolPattern.Threading;
using ALVATRO.ToolPattern.Presentation.Contexts;

namespace ALVATRO.ToolPattern.Presentation.ViewModels
{
    /// <summary>
    /// This class is used as base for the presentation models.
    /// </summary>
    public abstract class ViewModel : PropertyChangedBase, IExtensibleObject<ViewModel>, IInitializable
    {
        /// <summary>
        /// Initialization states held in initialize: Created, then Initializing, then Initialized.
        /// </summary>
        private const long Created = 0;
        private const long Initializing = 1;
        private const long Initialized = 2;

        private object view;
        private ICommandRepository commands;
        private IUIContextRepository guiContexts;

        /// <summary>
        /// Guards Initialize so the sequence runs at most once even when called from several
        /// threads.
        /// </summary>
        private readonly Locked initialize = new Locked();
        private IServiceLocator serviceLocator;

        /// <summary>
        /// Gets or sets the commands exposed by the presentation model.
        /// </summary>
        public ICommandRepository Commands
        {
            get
            {
                // If the commands are not set, we create by default a new CommandRepository.
                return commands ?? (commands = new CommandRepository());
            }

            protected set
            {
                commands = value;
            }
        }

        /// <summary>
        /// Gets or sets the status bar contexts exposed by the presentation
        /// model.
        /// </summary>
        public IUIContextRepository UIContexts
        {
            get
            {
                // If the contexts are not set, we create by default a new UIContextRepository.
                return guiContexts ?? (guiContexts = new UIContextRepository());
            }

            protected set
            {
                guiContexts = value;
            }
        }

        /// <summary>
        ///  Gets the Extensions collection.
        /// </summary>
        public IExtensionCollection<ViewModel> Extensions { get; private set; }

        /// <summary>
        /// Gets or sets the view.
        /// </summary>
        public object View
        {
            get
            {
                return view;
            }
            set
            {
                view = value;
                // Raising View lets extensions such as the regions extension rebind to the new
                // view.
                OnPropertyChanged("View");
            }
        }

        /// <summary>
        /// Gets the controller.
        /// </summary>
        protected IController Controller { get; private set; }

        protected ViewModel(IController controller)
        {
            // Extensions exist before the null check, so the collection is ready even when the
            // controller check throws.
            Extensions = new ExtensionCollection<ViewModel>(this);
            this.Controller = controller;

            Requires.NotNull(controller, "controller");

            // The controller's work item is preferred; the global service locator is the fallback
            // when it has none.
            serviceLocator = controller.WorkItem ?? ServiceLocator.Current;
        }

        /// <summary>
        /// Ensures the view is initialized.
        /// </summary>
        public void Initialize()
        {
            // Only the caller that moves the state from Created to Initializing runs the sequence;
            // later or concurrent calls return at once.
            if (initialize.Switch(Initializing, Created))
            {
                this.OnInitializing();
                this.InitializeComponent();
                // Default extensions are attached before those declared through IExtensionAware,
                // so the latter can rely on the former.
                this.AttachDefaultExtensions();
                this.AttachExtensions();
                initialize.Switch(Initialized);
                // OnInitialized fires after the state is Initialized, so overrides see the model
                // as fully initialized.
                this.OnInitialized();
            }
        }

        protected virtual void InitializeComponent()
        { }

        private void AttachDefaultExtensions()
        {
            // An IExtensionFactory must be registered with the locator, or initialization fails
            // here.
            IExtensionFactory extensionFactory = serviceLocator.GetInstance<IExtensionFactory>();
            foreach (Type extensionType in extensionFactory.ExtensionTypes)
            {
                IExtension<ViewModel> extension = extensionFactory.CreateExtension(extensionType);
                Extensions.Add(extension);
            }
        }
        
        private void AttachExtension(Type extensionType)
        {
            var extension = (IExtension<ViewModel>) serviceLocator.GetInstance(extensionType);
            Extensions.Add(extension);
        }

        /// <summary>
        /// Attaches all concrete implementations of IExtensionAware&lt;T&gt;.
        /// </summary>
        protected virtual void AttachExtensions()
        {
            // Each IExtensionAware<T> the concrete type implements causes T to be resolved and
            // attached, for example IExtensionAware<IRegionsExtension> attaches the registered
            // IRegionsExtension.
            Type[] interfaces = GetType().GetInterfaces();
            Type definition = typeof (IExtensionAware<>);
            foreach (Type type in interfaces)
            {
                if (type.IsGenericType &&
                    definition.Equals(type.GetGenericTypeDefinition()))
                {
                    // The generic argument must be resolvable by the locator and implement
                    // IExtension<ViewModel>.
                    AttachExtension(type.GetGenericArguments()[0]);
                }
            }
        }

        /// <summary>
        /// Rasises when the view model is being initializing.
        /// </summary>
        protected virtual void OnInitializing()
        { }

        /// <summary>
        /// Raises when the view model is initialized.
        /// </summary>
        protected virtual void OnInitialized()
        { }
    }
}
