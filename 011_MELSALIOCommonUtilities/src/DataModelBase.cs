/*
 * Defines the base data written to component files. It carries a FileHash attribute and a Version
 * attribute, and the version text is parsed into a System.Version. The subclass adds a dynamic
 * property list by passing every member to an internal DynamicPropertyList instance. Those members
 * are marked XmlIgnore, so the XML contains only the hash and version attributes from this code.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using MELSALIO.Common.Interface.Model;
using MELSALIO.Common.Interface.Product;

namespace MELSALIO.Common.Utilities
{
    public class DataModelBase : IDataModel
    {
        /// <summary>
        /// The local file version is the minimum independant Component software version needed to understand the file.
        /// </summary>
        public static readonly System.Version DefaulVersion = new System.Version("1.0");
        /// <summary>
        /// Starts at DefaulVersion, so Version reads "1.0" until a non-blank value is assigned.
        /// </summary>
        private System.Version _version = DefaulVersion;

        /// <summary>
        /// XmlSerializer leaves out a member whose value equals its DefaultValue, so a null hash
        /// writes no FileHash attribute.
        /// </summary>
        [XmlAttribute]
        [DefaultValue(null)]
        public string FileHash { get; set; }

        [XmlAttribute]
        public string Version
        {
            get { return _version.ToString(); }
            set
            {
                // Null, empty or whitespace input is ignored and the previous version is kept, so
                // a file without the attribute still reads as "1.0".
                if (!string.IsNullOrWhiteSpace(value))
                {
                    // System.Version needs at least major.minor, so "2.3" gives Major 2 and Minor
                    // 3, while "2" or "abc" throws out of the setter.
                    _version = new System.Version(value);
                }
            }
        }
    }

    public class DataModelBaseWithDynamicPropertyList : DataModelBase, IDynamicPropertyList
    {
        /// <summary>
        /// Receives every IDynamicPropertyList call made on this object; it is created once and
        /// never replaced.
        /// </summary>
        private readonly IDynamicPropertyList _dynamicPropertyListProxy;

        public DataModelBaseWithDynamicPropertyList()
        {
            _dynamicPropertyListProxy = new DynamicPropertyList();
            // Replaces the proxy's list with a new empty list, so PropertyList is an empty list
            // before anything is added.
            PropertyList = new System.Collections.Generic.List<IPropertyUsage>();
        }

        #region IDynamicPropertyList Implemenetation

        [XmlIgnore]
        public System.Collections.Generic.List<IPropertyUsage> PropertyList
        {
            get
            {
                return _dynamicPropertyListProxy.PropertyList;
            }
            set
            {
                _dynamicPropertyListProxy.PropertyList = value;
            }
        }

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
        /// Excluded from XML like PropertyList, so it is not kept in saved files.
        /// </summary>
        [XmlIgnore]
        public int DisplayOrder
        {
            get
            {
                return _dynamicPropertyListProxy.DisplayOrder;
            }
            set
            {
                _dynamicPropertyListProxy.DisplayOrder = value;
            }
        }

        #endregion
    }
}
