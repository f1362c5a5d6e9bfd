/*
 * Screen-level view model that binds the single-screen controller to its model. It also creates a
 * separate inner view model from the ViewModel namespace. The inner view model is created once in
 * the constructor and exposed read-only. Both classes have the same name, so the inner one is
 * always written with its ViewModel prefix.
 */
using System.Windows;
using MELSALIO.PSxBuilder.DeviceBusConfiguration.Core.WorkItems.Root.Screens.ViewModel;
using MELSALIO.PSxBuilder.Interface.Plant.Legacy;
using MELSALIO.PSxBuilder.Interface.Plant.Validation;
using MELSALIO.PSxBuilder.Utilities;
using ALVATRO.ToolPattern.Presentation;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.ConfigurationBuilder.Model;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.ProductCatalog.Core;
using ALVATRO.ToolPattern.Presentation.ScreenControllers;

namespace MELSALIO.PSxBuilder.DeviceBusConfiguration.Core.WorkItems.Root.Screens
{
    public class DeviceBusConfigurationViewModel : DefaultViewModel<DeviceBusConfigurationModel>
    {
        private ViewModel.DeviceBusConfigurationViewModel _DeviceBusConfigurationViewModel;

        #region ctor

        public DeviceBusConfigurationViewModel(SingleScreenController controller, DeviceBusConfigurationModel modelView)
            : base(controller, modelView)
        {            
            _DeviceBusConfigurationViewModel = new ViewModel.DeviceBusConfigurationViewModel();
        }        
        
        #endregion

        /// <summary>
        /// Returns the same instance on every read. The inner view model receives neither the
        /// controller nor the model.
        /// </summary>
        public ViewModel.DeviceBusConfigurationViewModel DeviceBusConfigurationViewModelInstance
        {
            get { return _DeviceBusConfigurationViewModel; }            
        }
    }
}
