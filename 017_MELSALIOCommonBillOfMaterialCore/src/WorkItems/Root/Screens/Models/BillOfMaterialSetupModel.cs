using System.Xml.Serialization;
using ALVATRO.ToolPattern.Presentation.Data;
using MELSALIO.Common.Utilities;
using MELSALIO.Common.Interface;
using MELSALIO.Common.Interface.Model;
using MELSALIO.Common.Resources.BillOfMaterial;

namespace MELSALIO.Common.BillOfMaterial.Core.WorkItems.Root.Screens.Models
{
    /// <summary>
    ///     Bill of Material setup model
    /// </summary>
    public class BillOfMaterialSetupModel : ModelBase<BillOfMaterialSetupDataModel>
    {
        #region Public static readonly members
        /// <summary>
        ///     Default setup data
        /// </summary>
        public static readonly BillOfMaterialSetupDataModel Default = new BillOfMaterialSetupDataModel()
        {
                IsItemListUpdated = true,
                ArePriceHidden = false
        };
        #endregion

        #region Constructor

        /// <summary>
        ///     Default constructor
        /// </summary>
        public BillOfMaterialSetupModel()
        {
            (this as IModel<BillOfMaterialSetupDataModel>).Data = new BillOfMaterialSetupDataModel()
            {
                    IsItemListUpdated = Default.IsItemListUpdated,
                    ArePriceHidden = Default.ArePriceHidden
            };
        }

        #endregion

        /// <summary>
        ///     default file name
        /// </summary>
        public override string DefaultFileName
        {
            // Every setup model uses the file name from Constants.SETUP_FILE_NAME. New models
            // start from a copy of the static Default data, with item list updates on and prices shown.
            get { return Constants.SETUP_FILE_NAME; }
        }
        
    }
}
