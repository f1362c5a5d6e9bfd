/*
 * Abstract base for plant items that hold a profile. Assigning a different, non-null profile
 * raises an "Update" action event for the product catalog module, carrying the new profile.
 */
using System;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Event;
using MELSALIO.PSxBuilder.AppConverter.V2.Resources;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Event;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.EventArgs;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Product
{
    public abstract class PlantProfileBase : Item
    {
        #region Member Data

        private IProfile _profile;

        #endregion

        #region CTOR
        
        public PlantProfileBase()
        {
            // Empty
        }

        #endregion

        #region Properties

        /// <summary>
        /// XmlIgnore keeps the profile out of serialized XML, so it has to be assigned again after
        /// deserialization.
        /// </summary>
        [XmlIgnore]
        public IProfile Profile
        {
            get { return _profile; }
            set
            {
                // Null values and the current instance are ignored, so assigning either raises no
                // event, and this setter can never set the profile back to null.
                if (value == null || ReferenceEquals(value, _profile)) return;
                _profile = value;

                ApplicationContext.EventManager.Raise(new Event(
                    EventType.Action,
                    "Update",
                    new ModelEventArgs(_profile),
                    Constants.ProductCatalog_MODULE_NAME));
            }
        }

        #endregion
    }
}
