/*
 * Holds a user profile: a catalog binding, version, read-only flag, a list of master filters and a
 * tree of item packages under one root ItemPackage. XmlSerializer works through the attribute
 * properties and the Serialized arrays, while other code reads MasterFilters and Items and edits
 * through the Add, Remove and Clear methods. Setting CatalogName looks the catalog up in
 * CatalogManager and copies its family, and Clone builds a new profile with the same settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using MELSALIO.Common.ProductCatalog.Catalog;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.Resources;

namespace MELSALIO.PSxBuilder.ProductCatalog.Product
{
    [XmlType("Profile")]
    public class Profile : CatalogIdentifierBase, IProfile
    {
        #region Fields
        private List<IUserFilter> _masterFilters = new List<IUserFilter>();
        /// <summary>
        /// Readonly root that owns every top-level package; Items, AddPackage, RemovePackage,
        /// Clear, RemoveEmptyReference and SortReferences all delegate to it.
        /// </summary>
        private readonly IItemPackage _rootPackage = new ItemPackage();
        #endregion

        #region Constructors
        /// <summary>
        /// Name is not serialized, so a profile read from XML keeps "New profile" until code sets
        /// it; Version is replaced when the XML carries the attribute.
        /// </summary>
        public Profile()
        {
            this.Name = "New profile";
            this.Version = Constants.XML_VERSION_02_00;
        }
        #endregion


        #region IProfile Members
        [XmlAttribute]
        public string FileHash { get; set; }

        [XmlAttribute]
        public virtual string Version { get; set; }

        [XmlIgnore]
        public virtual string Name { get; set; }

        [XmlAttribute]
        public bool IsReadOnly { get; set; }

        [XmlAttribute]
        public override string CatalogName
        {
            get
            {
                return base.CatalogName;
            }
            set
            {
                // The base value is stored before the lookup, so CatalogName keeps the new name
                // even when no catalog matches.
                base.CatalogName = value;
                if (value == null)
                    return;

                var catalog = CatalogManager.Instance.GetCatalog(value);
                if (catalog == null)
                {
                    ApplicationContext.Logger.Error
                        (string.Format("Catalog '{0}' does not exist.", CatalogName));
                    // On a missing catalog the error is logged and CatalogFamily keeps its
                    // previous value.
                    return;
                }
                this.CatalogFamily = catalog.Family;
            }
        }

        [XmlAttribute]
        public override string CatalogFamily
        {
            get
            {
                return base.CatalogFamily;
            }
            set
            {
                base.CatalogFamily = value;
            }
        }

        [XmlIgnore]
        public IEnumerable<IUserFilter> MasterFilters
        {
            get { return this._masterFilters; }
        }

        [XmlArray("MasterFilters")]
        public UserFilter[] SerializedMasterFilters 
        {
            // Casts each filter to the concrete UserFilter, so a filter of another IUserFilter
            // type makes serialization throw.
            get { return this.MasterFilters.Cast<UserFilter>().ToArray(); }
            set
            {
                if (value == null)
                    return;
                // Replaces the whole list, unlike SerializedItems, which appends.
                this._masterFilters = value.Cast<IUserFilter>().ToList();
            }
        }

        [XmlIgnore]
        public IEnumerable<IItemPackage> Items
        {
            get { return this._rootPackage.Items; }
        }

        [XmlElement]
        [XmlElement(typeof (ItemPackage))]
        public object[] SerializedItems
        {
            get { return Items.ToArray(); }
            set
            {
                if (value == null)
                    return;

                // Appends each package read from XML to the root, keeping any packages already
                // present.
                foreach (var item in value.Cast<IItemPackage>())
                {
                    AddPackage(item);
                }
            }
        }
        public void AddPackage(IItemPackage package)
        {
            this._rootPackage.AddPackage(package);
        }

        public void RemovePackage(IItemPackage package)
        {
            this._rootPackage.RemovePackage(package);
        }

        /// <summary>
        /// Suppresses all groups.
        /// </summary>
        public void Clear()
        {
            this._rootPackage.Clear();
            this._masterFilters.Clear();
        }

        /// <summary>
        /// Adds the master filter.
        /// </summary>
        /// <param name="filter">The filter.</param>
        public void AddMasterFilter(IUserFilter filter)
        {
            this._masterFilters.Add(filter);
        }

        /// <summary>
        /// Removes the master filter.
        /// </summary>
        /// <param name="filter">The filter.</param>
        public void RemoveMasterFilter(IUserFilter filter)
        {
            this._masterFilters.Remove(filter);
        }

        /// <summary>
        /// Gets a deep copy of this object.
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            var clone = new Profile();
            clone.Name = this.Name;
            clone.FileHash = this.FileHash;
            clone.Version = this.Version;
            clone.CatalogFamily = this.CatalogFamily;
            // CatalogName is set after CatalogFamily, so when the catalog is found its family
            // overwrites the copied one.
            clone.CatalogName = this.CatalogName;
            clone.IsReadOnly = this.IsReadOnly;

            // Master filters are shared with the original, while each item package is cloned
            // through its own Clone.
            foreach (var filter in this.MasterFilters)
                clone.AddMasterFilter(filter);
            foreach (var item in this.Items)
                clone.AddPackage((IItemPackage)item.Clone());

            return clone;
        }

        /// <summary>
        /// Removes the empty reference.
        /// </summary>
        public void RemoveEmptyReference()
        {
            this._rootPackage.RemoveEmptyReference();
        }

        public void SortReferences()
        {
            this._rootPackage.SortReferences();
        }
        #endregion
    }
}
