/*
 * Holds a profile that is stored as XML. It has a few scalar attributes, a list of master user
 * filters, and a tree of item packages kept under one root package that is never serialized
 * itself. Code works with the interface-typed collections, while the Serialized* properties cast
 * them to the concrete UserFilter and ItemPackage types for XmlSerializer and, on read, feed them
 * back through the same list and AddPackage. Setting CatalogName looks the catalog up through
 * CatalogManager and takes CatalogFamily from it. Clone copies the scalars, shares the filter
 * instances and deep-clones each package through its own Clone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using MELSALIO.PSxBuilder.AppConverter.V2.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Catalog.RuleEngine;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.EventArgs;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Resources;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.Model;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Profile
{
    [XmlType("Profile")]
    public class Profile : CatalogIdentifierBase, IProfile
    {
        #region member declarations

        /// <summary>
        /// Replaced as a whole when SerializedMasterFilters is assigned, but emptied in place by
        /// Clear.
        /// </summary>
        private List<IUserFilter> _masterFilters = new List<IUserFilter>();
        /// <summary>
        /// Only the children of this container reach the XML, through SerializedItems; Clear and
        /// RemoveEmptyReference act on the whole tree below it.
        /// </summary>
        private IItemPackage _rootPackage = new ItemPackage();

        #region public properties

        #region from interface

        #region from IDataModel

        [XmlAttribute]
        public string FileHash
        { get; set; }

        [XmlAttribute]
        public virtual string Version
        { get; set; }

        [XmlIgnore]
        public virtual string Name
        { get; set; }

        [XmlAttribute]
        public bool IsReadOnly
        { get; set; }

        #endregion

        #region from ICatalogIdentifier

        [XmlAttribute]
        public override string CatalogName
        {
            get { return base.CatalogName; }
            set
            {
                base.CatalogName = value;
                // A null name is stored without lookup and CatalogFamily keeps its previous value.
                // An unknown name is still stored: an error is logged and the family again stays
                // unchanged.
                if (value != null)
                {
                    ICatalog newCatalog = CatalogManager.Instance.GetCatalog(value);
                    if (newCatalog == null)
                        ApplicationContext.Logger.Error(string.Format(@"Catalog '{0}' does not exist.", CatalogName));
                    else
                        CatalogFamily = newCatalog.Family;
                }
            }
        }

        [XmlAttribute]
        public override string CatalogFamily
        {
            get { return base.CatalogFamily; }
            set { base.CatalogFamily = value; }
        }

        #endregion

        #endregion

        #region from others

        #region serialization purpose

        /// <summary>
        /// Allow serialize MasterFilter list.
        /// </summary>
        [XmlIgnore]
        public IEnumerable<IUserFilter> MasterFilters
        {
            get { return _masterFilters; }
        }

        /// <summary>
        /// Allow serialize MasterFilter list.
        /// </summary>
        [XmlArray("MasterFilters")]
        public UserFilter[] SerializedMasterFilters
        {
            // Cast throws InvalidCastException if any filter is not a UserFilter, so every filter
            // added must be of that concrete type for the profile to be saved.
            get { return MasterFilters.Cast<UserFilter>().ToArray(); }
            set
            {
                // A null array leaves the current filters in place; any other array replaces the
                // whole list.
                if (value == null)
                    return;

                _masterFilters = value.Cast<IUserFilter>().ToList();
            }
        }

        /// <summary>
        /// Allow serialize packages/references tree.
        /// </summary>
        [XmlIgnore]
        public IEnumerable<IItemPackage> Items
        {
            get { return _rootPackage.Items; }
        }

        /// <summary>
        /// Allow serialize profile item references tree.
        /// </summary>
        [XmlElement]
        [XmlElement(typeof(ItemPackage))]
        public object[] SerializedItems
        {
            get
            {
                return Items.ToArray();
            }
            set
            {
                // Unlike the master filters setter, this appends packages to whatever the root
                // already holds instead of replacing them. Each element must implement
                // IItemPackage or the cast throws.
                if (value == null)
                    return;

                foreach (IItemPackage itemPackage in value.Cast<IItemPackage>())
                    AddPackage(itemPackage);
            }
        }

        #endregion

        #endregion

        #endregion

        #endregion

        #region constructor(s)

        /// <summary>
        /// Default constructor
        /// </summary>
        public Profile()
        {
            Name = "New profile";
            Version = Constants.XML_VERSION_02_00;
        }

        #endregion

        #region from interface

        #region from IProfile

        public void AddPackage(IItemPackage package)
        {
            _rootPackage.AddPackage(package);
        }

        public void RemovePackage(IItemPackage package)
        {
            _rootPackage.RemovePackage(package);
        }

        public void Clear()
        {
            _rootPackage.Clear();
            _masterFilters.Clear();
        }

        public void AddMasterFilter(IUserFilter filter)
        {
            _masterFilters.Add(filter);
        }

        public void RemoveMasterFilter(IUserFilter filter)
        {
            _masterFilters.Remove(filter);
        }

        #endregion

        #region from ICloneable

        public object Clone()
        {
            // CatalogFamily is assigned before CatalogName, so when the catalog is found, the
            // CatalogName setter overwrites the copied family with the catalog's own family.
            Profile clone = new Profile
            {
                Name = Name,
                FileHash = FileHash,
                Version = Version,
                CatalogFamily = CatalogFamily,
                CatalogName = CatalogName,
                IsReadOnly = IsReadOnly
            };
            // Filters are added by reference, so the clone and the original share the same filter
            // objects, while each package below gets its own copy.
            foreach (IUserFilter filter in MasterFilters)
                clone.AddMasterFilter(filter);

            foreach (var item in Items)
                clone.AddPackage((IItemPackage)item.Clone());

            return clone;
        }

        #endregion

        #endregion

        #region from others

        public void RemoveEmptyReference()
        {
            _rootPackage.RemoveEmptyReference();
        }

        #endregion
    }
}
