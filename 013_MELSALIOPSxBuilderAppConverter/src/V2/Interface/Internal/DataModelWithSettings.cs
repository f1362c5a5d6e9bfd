using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model;
using System;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Internal
{
    /// <summary>
    /// Holds a settings object that holds the rule of a bigger data object.
    /// The bigger data object is only necessary to bind an UI elements on the UI side.
    /// The engine side should only use the settings object. Storing the bigger object only because of binding is ununderstandable.
    /// </summary>
    public class DataModelWithSettings
    {
        private object _Settings;
        /// <summary>In 'readonly' mode, this is the setting object. In 'edition' mode, this is torturn into the bigger object (Data).</summary>
        public object Settings { get { return _Settings; } set { _Settings = value; } }

        private object _Data;
        /// <summary>Just here to give an object for a UI during edition.</summary>
        public object Data { get { return _Data; } set { _Data = value; } }

        private object _SettingsModel;
        public object SettingsModel { get { return _SettingsModel; } set { _SettingsModel = value; } }

        private object _DataModel;
        public object DataModel { get { return _DataModel; } set { _DataModel = value; } }

        private Type _SettingsType;
        /// <summary>Type of the setting (for model classes that are concrete).</summary>
        public Type SettingsType { get { return _SettingsType; } set { _SettingsType = value; } }

        private Type _DataType;
        /// <summary>Type of the data (for model classes that are concrete).</summary>
        public Type DataType { get { return _DataType; } set { _DataType = value; } }

        /// <summary>
        /// Records the data type even when the model is null. In that case Settings becomes null
        /// while SettingsType still holds the type, so the type can be known without any data.
        /// </summary>
        public void SetSettingsModel<Serializer>(IModel<Serializer> ser) where Serializer : class, IDataModel
        {
            this.SettingsType = typeof(Serializer);
            this.Settings = ser == null ? null : ser.Data;

            this.SettingsModel = ser;


        }
        /// <summary>
        /// Works like SetSettingsModel, but for the data used by the user interface during editing.
        /// </summary>
        public void SetDataModel<Serializer>(IModel<Serializer> ser) where Serializer : class, IDataModel
        {
            this.DataType = typeof(Serializer);
            this.Data = ser == null ? null : ser.Data;

            this.DataModel = ser;
        }


    }
}
