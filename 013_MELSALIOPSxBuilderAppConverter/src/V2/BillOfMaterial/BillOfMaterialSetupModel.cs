using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model.BillOfMaterial;
using MELSALIO.PSxBuilder.AppConverter.V2.Resources;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.Model;

namespace MELSALIO.PSxBuilder.AppConverter.V2.BillOfMaterial
{
    public class BillOfMaterialSetupModel : ModelBase<BillOfMaterialSetupDataModel>
    {
        /// <summary>
        /// One shared instance of the default values; every model built with the default constructor
        /// holds its own copy of these values.
        /// </summary>
        public static readonly BillOfMaterialSetupDataModel Default = new BillOfMaterialSetupDataModel()
        {
            IsItemListUpdated = true,
            ArePriceHidden = false
        };

        public BillOfMaterialSetupModel() : base()
        {
            Data = new BillOfMaterialSetupDataModel()
            {
                IsItemListUpdated = Default.IsItemListUpdated,
                ArePriceHidden = Default.ArePriceHidden
            };
        }

        public override string DefaultFileName
        {
            get
            {
                return Constants.BOM_SETUP_FILE_NAME;
            }
        }
    }
}
