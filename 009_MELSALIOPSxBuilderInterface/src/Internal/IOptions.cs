/*
 * Project options data model: default price and discount file paths, an IsUnityUsed flag, the
 * author identity card, and an accessory profile held both as a string and as an IProfile.
 */
using MELSALIO.Common.Interface.Model;
using MELSALIO.Common.Interface.Project;
using MELSALIO.PSxBuilder.Interface.Product;

namespace MELSALIO.PSxBuilder.Interface.Internal
{
    /// <summary>
    /// Interface for the current project options
    /// </summary>
    public interface IOptions : IDataModel
    {
        string PricesDefaultFilePath { get; set; }
        string DiscountsDefaultFilePath { get; set; }
        bool IsUnityUsed { get; set; }
        string AccessoryProfileSerialized { get; set; }
        IProfile AccessoryProfile { get; set; }
        IIdentityCard Author { get; set; }
    }
}
