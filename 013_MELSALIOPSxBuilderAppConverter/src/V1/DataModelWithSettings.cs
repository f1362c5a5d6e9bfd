/*
 * Holds a settings model and a data model, each kept three ways: the model object, its Data
 * payload and the serializer type. All are stored as object, with the Type recorded alongside.
 */
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Internal;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Model;
using MELSALIO.PSxBuilder.AppConverter.V1.Plant;
using MELSALIO.PSxBuilder.AppConverter.V1.Profile;
using System;

namespace MELSALIO.PSxBuilder.AppConverter.V1
{
    public class DataModelWithSettings
    {
        public object Settings { get; set; }

        public object Data { get; set; }

        public object SettingsModel { get; set; }

        public object DataModel { get; set; }

        public Type SettingsType { get; set; }
        
        public Type DataType { get; set; }

        public void SetSettingsModel<Serializer>(IModel<Serializer> ser) where Serializer: IDataModel
        {
            // The type comes from the generic argument, not from ser.Data, so a derived payload is
            // still recorded as Serializer. With a null model, Settings becomes
            // default(Serializer), which is null for class types; SetDataModel follows the same
            // rules.
            SettingsType = typeof(Serializer);
            Settings = ser == null?default(Serializer): ser.Data;
            SettingsModel = ser;
        }

        public void SetDataModel<Serializer>(IModel<Serializer> ser) where Serializer : IDataModel
        {
            DataType = typeof(Serializer);
            Data = ser == null ? default(Serializer) : ser.Data;
            DataModel = ser;
        }
    }
}
