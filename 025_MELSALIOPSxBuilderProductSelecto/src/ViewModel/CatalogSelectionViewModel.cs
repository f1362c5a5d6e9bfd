/*
 * Lists the catalogs of the current catalog family as CatalogModel items sorted by name. Running
 * the load command stores the chosen catalog's name on the shared ProductSelectorManager and asks
 * it to show the selector. The list is filled on construction and rebuilt by RefreshCatalogList,
 * which ProductSelectorViewModel calls on each entry to catalog selection.
 */
using System.Linq;
using System.Collections.Generic;
using MELSALIO.Common.Interface.Event;
using MELSALIO.Common.Interface.EventArgs;
using MELSALIO.Common.ProductCatalog.Catalog;
using MELSALIO.Common.Utilities;
using MELSALIO.Common.Utilities.EventArgs;
using MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens.Helper;
using MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens.Model;
using MELSALIO.PSxBuilder.Resources;
using MELSALIO.PSxBuilder.Utilities;
using System;

namespace MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens.ViewModel {
  public class CatalogSelectionViewModel : ViewModelBase {

    // Creation of the Go to profile edition event
    private readonly Event _goToProfileEditionEvent = new Event {
      Type = EventType.Action,
      ModuleName = Constants.ProductSelector_MODULE_NAME,
      Family = "GoTo",
      EventArgs = new ScreenChangedEventArgs { ScreenName = ProductSelectorViewModel.PROFILE_EDITION_SCREEN }
    };

    #region Commands
    private CommandHelper<Object> _loadCatalogCommand;
    #endregion

    #region Fields
    private List<CatalogModel> _catalogList;
    #endregion

    public CatalogSelectionViewModel() {
      RefreshCatalogList();
    }

    #region Properties
    public List<CatalogModel> CatalogList {
      get { return _catalogList; }
      set {
        _catalogList = value;
        OnPropertyChanged("CatalogList");
      }
    }
      #endregion

      #region Commands Implementation

    public CommandHelper<Object> LoadCatalogCommand {
      // Created lazily on first access and reused afterwards.
      get { return _loadCatalogCommand ?? (_loadCatalogCommand = new CommandHelper<Object>(ExecuteLoadCatalogCommand)); }
    }


    #endregion

      /// <summary>
      /// Clears and gets all catalogs of the current catalog family.
      /// </summary>
    public void RefreshCatalogList() {
      // A fresh list is assigned and then filled in place, and adding to a List raises no
      // notification. The final sorted reassignment is what updates bindings; for example, names
      // "B" and "A" end up as A, B.
      CatalogList=new List<CatalogModel>();      
      var catalogNames = CatalogManager.Instance.GetCatalogNames(ProductSelectorManager.Instance.CurrentCatalogFamily);
      foreach (var catalogName in catalogNames) {      
              CatalogList.Add(
              new CatalogModel {
                Name = catalogName
              });
      }
      CatalogList = CatalogList.OrderBy(c => c.Name).ToList();
    }
    /// <summary>
    /// The command parameter must be a CatalogModel, otherwise the cast throws.
    /// </summary>
    private void ExecuteLoadCatalogCommand(object param) {
      var catalogModel = (CatalogModel)param;
      ProductSelectorManager.Instance.CurrentCatalogName = catalogModel.Name;
      ProductSelectorManager.Instance.ShowSelector();
    }
  }
}
