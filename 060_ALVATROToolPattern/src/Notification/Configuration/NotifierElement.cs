/*
 * Maps one notifier entry of the configuration file onto the notifier configuration contract. Type
 * is required and must implement INotifier; FactoryType is optional and must implement
 * INotifierFactory; both are converted from type-name text. The nested name-value entries are
 * copied into a NameValueCollection on the first read of ParametersCollection and that copy is
 * reused.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Configuration;
using ALVATRO.ToolPattern.Notification.Notifiers;

namespace ALVATRO.ToolPattern.Notification.Configuration
{
    /// <summary>
    /// Represents a information about notifier in configuration file.
    /// </summary>
    /// <seealso cref="NotifierElement"/>
    /// <seealso cref="NotifierElementsCollection"/>
    public class NotifierElement : ConfigurationElement, INotifierConfiguration 
    {
        public NotifierElement()
        {
            // A fresh Guid per element serves as the collection key in NotifierElementsCollection,
            // so two entries with the same type and category are still kept apart.
            Id = Guid.NewGuid ();
        }

        /// <summary>
        /// Gets the Id of element in configuration file.
        /// </summary>
        public Guid Id
        { get; private set; }

        #region Implementation of INotifierConfiguration

        private const string TypeParameterName = "type";
        

        /// <summary>
        /// Gets the notifier type.
        /// </summary>
        /// <value>The type of notifier.</value>
        [ConfigurationProperty (TypeParameterName, IsRequired = true),
        TypeConverter(typeof(TypeNameConverter)),
        SubclassTypeValidator(typeof(INotifier))]
        public Type Type
        {
          get
          {
            return (Type) base[TypeParameterName];
          }
          set
          {
            base[TypeParameterName] = value;
          }
        }

        private const string FactoryTypeParameterName = "factoryType";

        /// <summary>
        /// Gets the notifier factory type.
        /// </summary>
      [ConfigurationProperty (FactoryTypeParameterName, IsRequired = false), 
        TypeConverter(typeof(TypeNameConverter)),
        SubclassTypeValidator(typeof(INotifierFactory))]
        public Type FactoryType
        {
          get
          {
            // When this is null, NotificationConfigurator falls back to its standard factory.
            return (Type) base[FactoryTypeParameterName];
          }
          set
          {
            base[FactoryTypeParameterName] = value;
          }
        }

        private const string CategoryParameterName = "category";

        ///<summary>
        /// Gets the category of notifier element to distinquest it from the others with same name.
        ///</summary>
        [ConfigurationProperty (CategoryParameterName, IsRequired = false)]
        public string Category
        {
          get
          {
            // Handed to the notifier as its name; messages are then matched against it through
            // their notifier category header.
            return (string) base[CategoryParameterName];
          }
          set
          {
            base[CategoryParameterName] = value;
          }
        }

        private const string ConfigurationCollectionName = "notifierConfig";

        [ConfigurationProperty (ConfigurationCollectionName, IsRequired = false)]
        public System.Configuration.NameValueConfigurationCollection ConfigDetails
        {
          get
          {
            return (NameValueConfigurationCollection) base[ConfigurationCollectionName];
          }
          set
          {
            base[ConfigurationCollectionName] = value;
          }
        }

        private NameValueCollection parametersCollection;

        public NameValueCollection ParametersCollection
        {
          get
          {
            // The copy is made once, so changes to ConfigDetails after the first read are not
            // reflected.
            if (parametersCollection == null)
            {
              InitilizeParameterCollection();
            }

            return parametersCollection;
          }
        }

        private void InitilizeParameterCollection()
        {
          parametersCollection = new NameValueCollection ();

          foreach (NameValueConfigurationElement element in ConfigDetails)
          {
            // Each entry becomes one parameter, e.g. an entry named host with value mail gives
            // parameters[host] = mail, which the notifier reads in Initialize.
            parametersCollection.Add (element.Name, element.Value);
          }
        }
        #endregion
    }
}
