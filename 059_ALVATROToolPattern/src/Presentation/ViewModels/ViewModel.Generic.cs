using ALVATRO.ToolPattern.ComponentModel;
using ALVATRO.ToolPattern.Controllers;
using ALVATRO.ToolPattern.Presentation.Data;

namespace ALVATRO.ToolPattern.Presentation.ViewModels
{
    /// <summary>
    /// This class is used as base for typed presentation models.
    /// </summary>
    /// <typeparam name="TC">The type of controller.</typeparam>
    public abstract class ViewModel<TC> : ViewModel
        where TC : IController
    {
        /// <summary>
        /// Gets the controller.
        /// </summary>
        protected new TC Controller { get; private set; }

        /// <summary>
        /// Initializes a new instance of the ViewModel class.
        /// </summary>
        protected ViewModel(TC controller)
            : base(controller)
        {
            // Hides the base Controller with the typed one; both refer to the same instance.
            Controller = controller;
        }
    }

    /// <summary>
    /// This class is used as base for presentation models decorators.
    /// </summary>
    /// <typeparam name="TC">The type of controller.</typeparam>
    /// <typeparam name="TM">The type of Model.</typeparam>
    public abstract class ViewModel<TC, TM> : ViewModel<TC>
        where TC : IController
        where TM : ModelView
    {
        /// <summary>
        /// Gets the wrapped presentation model.
        /// </summary>
        public TM Model { get; protected set; }

        /// <summary>
        /// Initializes a new instance of the ViewModel class.
        /// </summary>
        protected ViewModel(TC controller, TM model)
            : base(controller)
        {
            // The model is stored after the base constructors run, so it is null during any work
            // done in those constructors.
            Model = model;
        }
    }
}
