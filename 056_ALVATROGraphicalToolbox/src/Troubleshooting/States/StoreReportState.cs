using System;
using CommonServiceLocator;
using ALVATRO.GraphicalToolbox.Troubleshooting.Services;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Localization;

namespace ALVATRO.GraphicalToolbox.Troubleshooting.States
{
    /// <summary>
    /// Troubleshooting handling state definition.
    /// </summary>
    public class StoreReportState : TroubleshootingStateBase, IStoreReportState
    {
        #region Private members

        /// <summary>
        /// Injected through the constructor and never null after it runs; OnHandle writes the
        /// report through it.
        /// </summary>
        private IReportStorageManager storageManager;

        #endregion

        #region Public properties

        /// <summary>
        /// Gets if the state is the final state.
        /// </summary>
        public override bool IsFinalState
        {
            // Never final, so TroubleshootingContext.Execute keeps looping after this state has
            // handled the context.
            get { return false; }
        }

        /// <summary>
        /// Gets the state entering message.
        /// </summary>
        public override string StateEnteringMessage { get; protected set; }

        /// <summary>
        /// Gets or sets the state leaving success message.
        /// </summary>
        protected override string StateLeavingSuccessMessage { get; set; }

        /// <summary>
        /// Gets or sets the state leaving error message.
        /// </summary>
        protected override string StateLeavingErrorMessage { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="StoreReportState"/> class.
        /// </summary>
        /// <param name="serviceLocator">The service locator.</param>
        /// <param name="localizationProvider">The localization provider.</param>
        /// <param name="storageManager">The report storage manager.</param>
        /// <exception cref="ArgumentNullException">If <paramref name="serviceLocator"/> is null.</exception>
        /// <exception cref="ArgumentNullException">If <paramref name="localizationProvider"/> is null.</exception>
        /// <exception cref="ArgumentNullException">If <paramref name="storageManager"/> is null.</exception>
        public StoreReportState(IServiceLocator serviceLocator, ILocalizationProvider localizationProvider, IReportStorageManager storageManager)
            : base(serviceLocator, localizationProvider)
        {
            // Fails before anything is assigned, so a state built without a storage manager never
            // exists.
            Requires.NotNull(storageManager, "storageManager");

            this.storageManager = storageManager;
            // Shown when the state starts. The context reads it before calling Handle.
            StateEnteringMessage = LocalizationProvider.GetString(TroubleshootingResourcesKey, "StoringReport");
            StateLeavingSuccessMessage = LocalizationProvider.GetString(TroubleshootingResourcesKey, "StoringReport");
            // A separate key from the entering and success messages, so a failed save reads
            // differently to the user.
            StateLeavingErrorMessage = LocalizationProvider.GetString(TroubleshootingResourcesKey, "ErrorStoringReport");
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Handle method.
        /// </summary>
        /// <param name="context">The troubleshooting context.</param>
        protected override void OnHandle(ITroubleshootingContext context)
        {
            // The context creates the report on first read, so it is never null here. Exceptions
            // from Save are left to the base Handle.
            storageManager.Save(context.Report);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Gets the success state.
        /// </summary>
        /// <returns>The success state.</returns>
        protected override ITroubleshootingState GetSuccessState()
        {
            // The transition after a successful save is whatever GetFailureState returns.
            return GetFailureState();
        }

        #endregion
    }
}
