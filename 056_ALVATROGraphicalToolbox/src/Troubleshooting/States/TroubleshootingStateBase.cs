namespace ALVATRO.GraphicalToolbox.Troubleshooting.States
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using ALVATRO.GraphicalToolbox.Troubleshooting.Services;
    using ALVATRO.ToolPattern;
    using ALVATRO.ToolPattern.Localization;
    using CommonServiceLocator;

    /// <summary>
    /// A troubleshooting state that does its work in <see cref="OnHandle"/> and then moves the
    /// context on: to <see cref="GetSuccessState"/> when the work succeeded, to
    /// <see cref="GetFailureState"/> when it threw.
    /// </summary>
    public abstract class TroubleshootingStateBase : ITroubleshootingState
    {
        /// <summary>
        /// The resources the states' messages are read from.
        /// </summary>
        protected const string TroubleshootingResourcesKey = ResourceNames.ResourceKey;

        protected TroubleshootingStateBase(IServiceLocator serviceLocator, ILocalizationProvider localizationProvider)
        {
            Requires.NotNull(serviceLocator, "serviceLocator");
            Requires.NotNull(localizationProvider, "localizationProvider");

            ServiceLocator = serviceLocator;
            LocalizationProvider = localizationProvider;
        }

        public abstract bool IsFinalState { get; }

        public abstract string StateEnteringMessage { get; protected set; }

        protected abstract string StateLeavingSuccessMessage { get; set; }

        protected abstract string StateLeavingErrorMessage { get; set; }

        /// <summary>
        /// Gets the locator the states resolve their services from.
        /// </summary>
        protected IServiceLocator ServiceLocator { get; private set; }

        protected ILocalizationProvider LocalizationProvider { get; private set; }

        [SuppressMessage("Microsoft.Design", "CA1031", Justification = "A failed state is reported through its result.")]
        public OperationResult Handle(ITroubleshootingContext context)
        {
            Requires.NotNull(context, "context");

            try
            {
                OnHandle(context);
            }
            catch (Exception ex)
            {
                context.State = GetFailureState();
                return new OperationResult(OperationStatus.Failure, StateLeavingErrorMessage, string.Format("{0} {1}", StateLeavingErrorMessage, ex.Message));
            }

            context.State = GetSuccessState();
            return new OperationResult(OperationStatus.Success, StateLeavingSuccessMessage, null);
        }

        /// <summary>
        /// Does the work of the state.
        /// </summary>
        protected abstract void OnHandle(ITroubleshootingContext context);

        /// <summary>
        /// Gets the state that follows a successful <see cref="OnHandle"/>.
        /// </summary>
        protected abstract ITroubleshootingState GetSuccessState();

        /// <summary>
        /// Gets the state that follows a failed <see cref="OnHandle"/>: the run ends.
        /// </summary>
        protected virtual ITroubleshootingState GetFailureState()
        {
            return new FailureState();
        }
    }
}
