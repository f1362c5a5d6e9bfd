/*
 * Writes and reads a control unit configuration as XML with the root element "AutoConfiguration".
 * It uses XmlSerializer on ControlUnitConfigurationDataModel with the concrete area, category and
 * field classes registered as extra types, so that the object[] properties of the models can
 * round-trip their real types through xsi:type. Serialize passes errors on to the caller, while
 * Deserialize turns any failure into null. The model setters restore parent links during loading,
 * but the metamodel definitions and the CPU module are not in the XML and come back null.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

using MELSALIO.PSxBuilder.AppConverter.V1.AutoConfiguration;
using MELSALIO.PSxBuilder.AppConverter.V1.AutoConfiguration.Area;
using MELSALIO.PSxBuilder.AppConverter.V1.AutoConfiguration.Category;
using MELSALIO.PSxBuilder.AppConverter.V1.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.PlantConfiguration;

namespace MELSALIO.PSxBuilder.AppConverter.V1.AutoConfiguration
{
    public class ControlUnitConfigurationSerializer
    {
        public void Serialize(IControlUnitConfiguration controlUnit, string filePath)
        {
            // A serializer is built on each call with no attribute overrides and an empty default
            // namespace.
            XmlSerializer serializer = new XmlSerializer(
                typeof(ControlUnitConfigurationDataModel),
                null,
                ImplementedTypes,
                Root,
                String.Empty);

            // Exceptions are passed on to the caller; a failed save may still leave a
            // partly written file.
            try
            {
                // XmlWriter.Create creates the file, or overwrites an existing one; Indent makes
                // the output one element per line.
                using (XmlWriter writer = XmlWriter.Create(filePath, new XmlWriterSettings() { Indent = true }))
                {                    
                    // The runtime type of controlUnit must be ControlUnitConfigurationDataModel or
                    // one of the registered types, or XmlSerializer throws
                    // InvalidOperationException.
                    serializer.Serialize(writer, controlUnit);
                }
            }
            catch { throw; }
        }

        public ControlUnitConfigurationDataModel Deserialize(string filePath)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(
                    typeof(ControlUnitConfigurationDataModel),
                    null,
                    ImplementedTypes,
                    Root,
                    String.Empty);

                ControlUnitConfigurationDataModel controlUnitConfiguration = null;

                using (XmlReader reader = XmlReader.Create(filePath))
                {
                    // The "as" cast yields null if the deserialized object is of another type.
                    controlUnitConfiguration = (serializer.Deserialize(reader) as ControlUnitConfigurationDataModel);
                }
                return controlUnitConfiguration;
            }
            catch { }
            // Reached for a missing file, malformed XML or any serialization error, and the caller
            // sees only null in every one of these cases.
            return null;
        }

        #region Data
        /// <summary>
        /// Root used for Control unit data serialization
        /// </summary>
        private static readonly XmlRootAttribute Root = new XmlRootAttribute("AutoConfiguration");

        /// <summary>
        /// Serializing an instance of a concrete type that is not in this list throws
        /// InvalidOperationException.
        /// </summary>
        private static readonly Type[] ImplementedTypes = new Type[]{
                    // Area                    
                    typeof(LocalAreaConfigurationDataModel),
                    typeof(RemoteAreaConfigurationDataModel),
                    typeof(DistributedAreaConfigurationDataModel),
                    
                    // Category
                    typeof(CategoryGroupConfigurationDataModel),
                    typeof(CategoryConfigurationDataModel),
                                        
                    // Managed fields
                    typeof(Field.BooleanFieldDataModel),
                    typeof(IntegerFieldDataModel),
                    typeof(StringFieldDataModel),
                    typeof(LargeStringFieldDataModel),
                    typeof(ProductFieldDataModel),
                    typeof(ProductSelectionListFieldDataModel),
                    typeof(InterSegmentProductSelectionFieldDataModel),
                    typeof(ProductSelectionSegmentDataModel),
                    typeof(ProductCountListFieldDataModel),
                    typeof(ProductCountDataModel),
                    typeof(ChannelCountListPerSegmentFieldDataModel),
                    typeof(ProductCountSegmentDataModel)
                };
        #endregion
    }
}
