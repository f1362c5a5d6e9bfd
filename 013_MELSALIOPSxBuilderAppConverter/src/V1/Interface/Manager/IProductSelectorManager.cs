/*
 * Declares the control surface of a product selector. Callers set arguments, a catalog by type and
 * name, a master request, settings given as a file path or as an object, and a profile, and can
 * fetch the current or default settings. Show opens the selector, and Close takes a profile, while
 * the Closed event hands an IProfile to subscribers.
 */
using System;

using CatalogEnum = MELSALIO.PSxBuilder.AppConverter.V1.Interface.Catalog.Enum;
using ManagerEnum = MELSALIO.PSxBuilder.AppConverter.V1.Interface.Manager.Enum;
using ProductModel = MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Manager
{
    public interface IProductSelectorManager
    {
        #region Event

        event EventHandler<ProductModel.IProfile> Closed;

        #endregion

        #region Methods SET

        void SetArgs(
              string[] args
        );

        void SetCatalog(
          MELSALIO.PSxBuilder.AppConverter.V1.Interface.Catalog.Enum.CatalogTypeEnum catalogType
          , string catalogName
        );

        void SetMasterRequest(
              string request
        );

        void SetSettings(
              string path
        );

        void SetSettings(
              IProductSelectorSettings model
        );

        IProductSelectorSettings GetSettings();
        IProductSelectorSettings GetDefaultSettings();

        /// <summary>
        /// Reports success as a bool; doNotLoad is false when the caller omits it.
        /// </summary>
        bool SetProfile(
              ProductModel.IProfile profile
            , bool doNotLoad = false
        );

        void SetCatalogType(
              CatalogEnum.CatalogTypeEnum type
        );

        void UnsetCatalog();

        #endregion

        #region Method

        void Close(
              ProductModel.IProfile profile
        );

        /// <summary>
        /// The nullable result allows a third outcome, null, beside true and false.
        /// </summary>
        bool? Show();

        #endregion
    }
}
