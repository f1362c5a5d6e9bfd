/*
 * Keeps a settings model and a data model side by side as untyped objects, along with their
 * unwrapped Data payloads and the generic type each was set with. Code that lacks the generic
 * arguments can still reach both.
 */
using MELSALIO.Common.Interface.Model;
using System;

namespace MELSALIO.PSxBuilder.Interface.Internal
{
    public class DataModelWithSettings
    {
        public Object Settings { get; set; }
        public Object Data { get; set; }
        public Object SettingsModel { get; set; }
        public Object DataModel { get; set; }
        public Type SettingsType { get; set; }
        public Type DataType { get; set; }

        public void SetSettingsModel<Serializer>(IModel<Serializer> ser) where Serializer : class, IDataModel
        {
            this.SettingsType = typeof(Serializer);
            // A null model leaves Settings null, but SettingsType still records the generic
            // argument, so the expected type is known even without data.
            this.Settings = (ser == null ? default(Serializer) : ser.Data);
            this.SettingsModel = ser;
        }

        public void SetDataModel<Serializer>(IModel<Serializer> ser) where Serializer : class, IDataModel
        {
            this.DataType = typeof(Serializer);
            this.Data = (ser == null ? default(Serializer) : ser.Data);
            this.DataModel = ser;
        }
    }
}
