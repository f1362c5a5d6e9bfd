/*
 * Defines two XML-serializable containers: Profile, which names a catalog and its type and holds
 * sub-profile packages, and SubProfile, which holds product packages. Each keeps its data in an
 * interface-typed list marked XmlIgnore and exposes it to XmlSerializer through an object[]
 * property. XmlInclude registers the concrete class that the elements are read back as. The
 * catalog type is stored as its enum name through a string property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Catalog.Enum;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Profile
{
    [System.Serializable()]
    [System.Xml.Serialization.XmlRoot("Profile")]
    [XmlInclude(typeof(SubProfilePackage))]
    public class Profile : IProfile
    {
        /// <summary>
        /// The list is created here so XmlPackages can be read or cleared on a fresh instance;
        /// SubProfile has no such constructor, so its Packages starts null.
        /// </summary>
        public Profile()
        {
            SubProfiles = new List<ISubProfilePackage>();
        }

        private string _strName;

        private string _strCatalogName;

        private CatalogTypeEnum _iCatalogType;

        private List<ISubProfilePackage> _colSubProfiles;

        /// <summary>
        /// The flag is not marked XmlIgnore, so it is written and read back as an element; nothing
        /// in this file sets it.
        /// </summary>
        private bool _isDirty;

        public string Name
        {
            get
            {
                return _strName;
            }
            set
            {
                _strName = value;
            }
        }

        /// <summary>
        /// Name of the catalog.
        /// </summary>
        public string CatalogName
        {
            get
            {
                return _strCatalogName;
            }
            set
            {
                _strCatalogName = value;
            }
        }

        /// <summary>
        /// Type of the catalog.
        /// </summary>
        [XmlElement("CatalogType")]
        public string CatalogTypeSerialized
        {
            get
            {
                return CatalogType.ToString();
            }
            set
            {
                CatalogTypeEnum cat;

                // Matching ignores case; an unknown name or null leaves cat at the enum's zero
                // value instead of throwing.
                Enum.TryParse(value, true, out cat);

                CatalogType = cat;
            }
        }

        /// <summary>
        /// Type of the catalog.
        /// </summary>
        [XmlIgnore()]
        public CatalogTypeEnum CatalogType
        {
            get
            {
                return _iCatalogType;
            }
            set
            {
                _iCatalogType = value;
            }
        }

        /// <summary>
        /// Sous collection des configuration supportées.
        /// </summary>
        [System.Xml.Serialization.XmlElement("SubProfilePackage")]
        public object[] XmlPackages
        {
            get
            {
                // Returns a fresh array on each call, so changing its items does not touch
                // SubProfiles.
                return SubProfiles.ToArray();
            }
            set
            {
                // A non-null array replaces the list with a new one whose items must each
                // implement ISubProfilePackage, or Cast throws while ToList runs; null empties the
                // current list in place.
                if (value != null)
                    SubProfiles = value.Cast<ISubProfilePackage>().ToList();
                else
                    SubProfiles.Clear();
            }
        }

        [XmlIgnore()]
        public List<ISubProfilePackage> SubProfiles
        {
            get { return _colSubProfiles; }
            set { _colSubProfiles = value; }
        }

        public bool IsDirty
        {
            get { return _isDirty; }
            set { _isDirty = value; }
        }
    }

    [Serializable]
    [XmlRoot("SubProfile")]
    [XmlInclude(typeof(Product.ProductPackage))]
    public class SubProfile : ISubProfile
    {
        private List<IProductPackage> _usedComponents;

        [XmlElement("ProductPackage")]
        public object[] XmlPackages
        {
            get
            {
                // A null Packages list is written as no ProductPackage elements at all.
                return Packages == null ? new object[0] : Packages.ToArray();
            }
            set
            {
                // This setter has no null branch, so it needs a non-null array whose items all
                // implement IProductPackage.
                Packages = value.Cast<IProductPackage>().ToList();
            }
        }

        [XmlIgnore()]
        public List<IProductPackage> Packages
        {
            get { return _usedComponents; }
            set { _usedComponents = value; }
        }
    }
}
