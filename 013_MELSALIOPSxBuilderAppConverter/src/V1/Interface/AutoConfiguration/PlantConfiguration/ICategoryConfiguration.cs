/*
 * Declares one configured category inside a group: its metadata definition and key, the fields it
 * holds, and lookups that fetch a field, test whether one exists or read a field value typed as
 * the requested generic type. Group links back to the parent group, whose Categories list holds
 * these objects.
 */
using System.Collections.Generic;

using ConfigurationField = MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.Field;
using ConfigurationMetaModel = MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.MetaModel;
using ProductModel = MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.PlantConfiguration
{
    public interface ICategoryConfiguration
      : ProductModel.IScopedObject
    {
        #region Properties

        ConfigurationMetaModel.ICategoryMetaModel Definition { get; }

        string Key { get; }

        ICategoryGroupConfiguration Group { get; set; }

        IEnumerable<ConfigurationField.IAbstractField> Fields { get; }

        #endregion

        #region Methods

        ConfigurationField.IAbstractField GetField(
          string roleName
        );

        bool TryGetField(
          string roleName,
          out ConfigurationField.IAbstractField foundField
        );

        /// <summary>
        /// GetFieldValue and GetFieldValueOrDefault take a key, GetField and TryGetField take a
        /// role name, and ContainsField takes a field name.
        /// </summary>
        GenericType GetFieldValue<GenericType>(
          string key
        );

        GenericType GetFieldValueOrDefault<GenericType>(
          string key
        );

        bool ContainsField(
          string fieldName
        );

        /// <summary>
        /// Reset the configured information on all the configured fields.
        /// </summary>
        void Reset();

        #endregion
    }
}
