/*
 * User options kept as a data model: default price and discount file paths, a Unity-use flag, and
 * the accessory profile both as an object and as a serialized string.
 */
using V1Model = MELSALIO.PSxBuilder.AppConverter.V1.Interface.Model;
using V1Product = MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Internal
{
    public interface IOptions
      : V1Model.IDataModel
    {
        string PricesDefaultFilePath { get; set; }

        string DiscountsDefaultFilePath { get; set; }

        bool IsUnityUsed { get; set; }

        string AccessoryProfileSerialized { get; set; }
        
        V1Product.IProfile AccessoryProfile { get; set; }
    }
}
