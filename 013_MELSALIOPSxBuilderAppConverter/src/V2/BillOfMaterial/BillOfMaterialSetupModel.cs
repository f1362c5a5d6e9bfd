using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model.BillOfMaterial;
using MELSALIO.PSxBuilder.AppConverter.V2.Resources;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.Model;

namespace MELSALIO.PSxBuilder.AppConverter.V2.BillOfMaterial
{
    public class BillOfMaterialSetupModel : ModelBase<BillOfMaterialSetupDataModel>
    {
        /// <summary>
        /// One shared instance; every model built with the default constructor holds the same
        /// object, so changes through one are seen by all.
        /// </summary>
        public static readonly BillOfMaterialSetupDataModel Default = new BillOfMaterialSetupDataModel()
        {
            IsItemListUpdated = true,
            ArePriceHidden = false
        };

        public BillOfMaterialSetupModel() : base()
        {
            Data = Default;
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
