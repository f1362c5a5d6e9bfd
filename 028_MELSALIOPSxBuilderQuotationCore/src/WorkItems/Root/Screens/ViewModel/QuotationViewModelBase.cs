/*
 * Abstract base for quotation view models that fixes the initialization order and exposes a
 * navigate command. The command passes its target name to an overridable Navigate method.
 */
using System;
using System.Windows.Input;
using MELSALIO.Common.Utilities;
using MELSALIO.Common.Utilities.EventArgs;
using MELSALIO.PSxBuilder.Interface.Helpers;
using MELSALIO.PSxBuilder.Interface.Plant;
namespace MELSALIO.PSxBuilder.Quotation.Core.WorkItems.Root.Screens.ViewModel
{

    public abstract class QuotationViewModelBase : GenericViewModel<Object>
    {
        protected MELSALIO.Common.Interface.Application.IEnvironment _env = MELSALIO.Common.Utilities.ApplicationContext.Environment;
        public QuotationViewModelBase(object parentViewModel = null)
        {
            // Virtual calls from a constructor reach derived overrides before any derived
            // constructor body runs. Init must therefore set up whatever InitBillOfMaterialView
            // needs.
            this.Init(parentViewModel);
            this.InitBillOfMaterialView();
        }
        protected abstract void Init(Object parentViewModel = null);
        protected abstract void InitBillOfMaterialView();

        protected virtual void OnNavigationRequested(object sender, NavigationRequestedEventArgs argument)
        {
            this.Navigate(argument.TargetViewModelName);
        }


        #region commands
        public ICommand NavigateCommand
        {
            get
            {
                // A new command is built on every read. CanNavigate allows every target unless a
                // subclass overrides it.
                return new GenericRelayCommand<string>(this.Navigate, this.CanNavigate);
            }
        }

        public virtual void Navigate(string viewModelName)
        {

        }
        public virtual bool CanNavigate(string viewModelName)
        {
            return true;
        }
        #endregion commands


        #region protected fields
        /// <summary>
        /// Static, so every quotation view model shares the one ConfigurationBuilder instance.
        /// </summary>
        protected static readonly MELSALIO.PSxBuilder.Interface.Plant.IConfigurationBuilder Builder = MELSALIO.PSxBuilder.ConfigurationBuilder.ConfigurationBuilder.Instance;
        #endregion protected fields
    }
}
