/*
 * Keeps one shared progress indicator state, made of a label and a visible flag, and raises
 * Changed whenever the label is set or the visibility flips. Callers reach it through Instance,
 * which creates the single object on first access. Show and Hide notify only when the flag
 * actually changes.
 */
using System;
using MELSALIO.PSxBuilder.Interface.Events;
using MELSALIO.PSxBuilder.Interface.Services;
using MELSALIO.PSxBuilder.Resources;

namespace MELSALIO.PSxBuilder.Utilities
{
    public class ProgressService : IProgressService
    {
        private bool _isVisible;
        private static ProgressService __instance;

        public static ProgressService Instance
        {
            get
            {
                return __instance == null ? __instance = new ProgressService() : __instance;
            }
        }

        private string _mainLabel = Translations_EN.LOADING;

        private ProgressService()
        {
            
        }

        #region Implementation of IProgressService

        public event EventHandler<IProgressServiceChangedArgument> Changed;

        public string Label
        {
            get { return _mainLabel; }
            set
            {
                // Setting Label notifies every time, even when the text is unchanged, and passes
                // the current visibility rather than changing it.
                _mainLabel = value;
                if (Changed != null)
                    Changed(this, new ProgressServiceChangedArgument(_isVisible));
            }
        }

        /// <summary>
        /// Description raises no event, so listeners see a new value only at the next Label, Show
        /// or Hide notification.
        /// </summary>
        public string Description { get; set; }

        public bool IsVisible
        {
            get { return _isVisible; }
        }

        public void Show()
        {
            if(!_isVisible)
            {
                _isVisible = true;
                if (Changed != null)
                    Changed(this, new ProgressServiceChangedArgument(true));
            }
        }

        public void Hide()
        {
            if (_isVisible)
            {
                _isVisible = false;
                if (Changed != null)
                    Changed(this, new ProgressServiceChangedArgument(false));
            }
        }

        #endregion
    }
}
