/*
 * Data model that adds a dynamic property list by forwarding every IDynamicPropertyList member to
 * a private DynamicPropertyList instance. Lookups, existence checks, typed reads and DisplayOrder
 * all go through that one proxy, which is created per instance and never replaced.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.Model
{
    public class DataModelBaseWithDynamicPropertyList : DataModelBase, IDynamicPropertyList
    {
        private readonly IDynamicPropertyList _dynamicPropertyListProxy;

        /// <summary>
        /// The proxy is created first because the PropertyList setter writes through it; it is then
        /// given a new empty list.
        /// </summary>
        public DataModelBaseWithDynamicPropertyList()
        {
            _dynamicPropertyListProxy = new DynamicPropertyList();
            PropertyList = new List<IPropertyUsage>();
        }

        /// <summary>
        /// Not serialized through this property; reads and writes go straight to the proxy's list.
        /// </summary>
        [XmlIgnore]
        public List<IPropertyUsage> PropertyList
        {
            get => _dynamicPropertyListProxy.PropertyList;
            set => _dynamicPropertyListProxy.PropertyList = value;
        }

        /// <summary>
        /// Each lookup member below returns exactly what the proxy returns for the same name.
        /// </summary>
        public string GetPropertyValue(string propertyName)
        {
            return _dynamicPropertyListProxy.GetPropertyValue(propertyName);
        }

        public TType GetPropertyValue<TType>(string propertyName)
        {
            return _dynamicPropertyListProxy.GetPropertyValue<TType>(propertyName);
        }

        public bool TryGetPropertyValue(string propertyName, out string value)
        {
            return _dynamicPropertyListProxy.TryGetPropertyValue(propertyName, out value);
        }

        public bool HasProperty(string propertyName)
        {
            return _dynamicPropertyListProxy.HasProperty(propertyName);
        }

        public IPropertyUsage GetDynamicProperty(string propertyName)
        {
            return _dynamicPropertyListProxy.GetDynamicProperty(propertyName);
        }

        /// <summary>
        /// DisplayOrder is stored in the proxy as well, not in this class.
        /// </summary>
        public int DisplayOrder
        {
            get => _dynamicPropertyListProxy.DisplayOrder;
            set => _dynamicPropertyListProxy.DisplayOrder = value;
        }
    }
}
