/*
 * Loads and saves a control unit configuration for the legacy AutoConfiguration screens, holding
 * the result in its own `Data` property. Load picks an importer by file type: xlsx workbooks go to
 * ImportXLSX and anything else goes to the ControlUnitConfigurationSerializer. Save stamps version
 * "03.00" before serializing. Errors in both paths are logged and reported as false rather than
 * thrown.
 */
using System;
using System.Windows;
using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.Interface.EventArgs;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration;
using MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration;
using MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration.Helper;
using MELSALIO.PSxBuilder.Resources;
using MELSALIO.PSxBuilder.UnityDriver;
using MELSALIO.PSxBuilder.Utilities;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.Model
{
    public class AutoConfigurationOldModelV3 : AutoConfigurationOldModel
    {
        public const string GENERATE_MODULE_REF = "Generate module ref = \"{0}\"";

        public AutoConfigurationOldModelV3(string EventManagerName) : base(EventManagerName)
        {
        }

        /// <summary>
        /// A call with only a name binds to the first constructor, because C# prefers the overload
        /// that needs no optional parameters.
        /// </summary>
        public AutoConfigurationOldModelV3(string EventManagerName, ControlUnitConfigurationModel controlUnit = null) : base(EventManagerName)
        {
            Data = controlUnit;
        }

        public ControlUnitConfigurationModel Data { get; set; }

        ///<summary>
        ///Load the source file
        ///</summary>
        public override bool Load(string fileName)
        {
            if (Data != null)
            {
                // `Data` is cleared first, so a failed or throwing load leaves it null rather than
                // holding the previous configuration.
                Data = null;
            }
            try
            {
                if (CompareTools.IsXlsxFile(fileName))
                {
                    Data = ImportXLSX.ImportXlsxFile(fileName);
                }
                else
                {
                    var serializer = new ControlUnitConfigurationSerializer();
                    Data = serializer.Deserialize(fileName);
                }
                // Success means some model was produced; a null result from either importer counts
                // as failure.
                return (Data != null);
            }
            catch (Exception e)
            {
                // Only the exception message is logged and the method falls through to return
                // false.
                ApplicationContext.Logger.Error($"{e.Message}");
            }

            return false;
        }

        public override bool Save(string fileName)
        {
            // With no `Data` nothing is written and the method still reports true.
            if (Data != null)
            {
                try
                {
                    // The version stamp is written onto `Data` itself, so it stays changed in
                    // memory even if serialization then fails.
                    Data.Version = "03.00";
                    var serializer = new ControlUnitConfigurationSerializer();
                    serializer.Serialize(Data, fileName);
                }
                catch (Exception e)
                {
                    ApplicationContext.Logger.Error($"{e.Message}");
                    return false;
                }
            }
            return true;
        }

        public ControlUnitConfigurationModel Convert_V2ToV3(AutoConfigurationV2 modelV2)
        {
            // The converter requires a ref flag, but its value is discarded here.
            bool IsUpdated = false;
            return ControlUnitConfigurationConverters.Convert_AutoConfigurationLoadedFile_V2ToV3(modelV2, ref IsUpdated);
        }

        public override bool Generate(string fileName)
        {
            return true;
        }
    }
}
