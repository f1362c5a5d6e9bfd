/*
 * Base for pricing models: subclasses implement Convert to build the model from a file path, and
 * the class keeps a hash string of the underlying file that callers set and read. Load and Save
 * return false unless a subclass overrides them.
 */
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V1.ControlUnit;
using MELSALIO.PSxBuilder.AppConverter.V1.Discount;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Accessory;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Module;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Option;
using MELSALIO.PSxBuilder.AppConverter.V1.Product;
using MELSALIO.PSxBuilder.AppConverter.V1.Product.Accessory;
using MELSALIO.PSxBuilder.AppConverter.V1.Product.Module;
using MELSALIO.PSxBuilder.AppConverter.V1.Product.Option;
using MELSALIO.PSxBuilder.AppConverter.V1.Utilities.BaseClasses;
using MELSALIO.PSxBuilder.AppConverter.V1.Utilities.Helpers;
using System;
using System.Data.OleDb;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant;



namespace MELSALIO.PSxBuilder.AppConverter.V1.Utilities.PriceManagement
{
    /// <summary>
    /// Definition of pricing model objects
    /// </summary>
    public abstract partial class PricingModelBase : Interface.Model.IModel
    {
        private string _UnderlyingFileHash;

        /// <summary>
        /// Returns whether conversion succeeded; each concrete model supplies its own.
        /// </summary>
        public abstract bool Convert(string excelFilePath);

        #region IPricingModel Member

        /// <inheritdoc/>
        public virtual string UnderlyingFileHash
        {
            get
            {
                return _UnderlyingFileHash;
            }
            set
            {
                // Stored as given without checking; virtual, so subclasses can change how it is
                // kept.
                _UnderlyingFileHash = value;
            }
        }
        #endregion IPricingModel Member

        #region IModel Members

        /// <inheritdoc cref="IModel.Load" />
        public virtual bool Load(string fileName)
        {
            // The default ignores fileName and reports failure without touching the file.
            return false;
        }

        /// <inheritdoc cref="IModel.Save" />
        public virtual bool Save(string fileName)
        {

            // Likewise reports failure and writes nothing.
            return false;
        }

        #endregion IModel Members
    }
}
