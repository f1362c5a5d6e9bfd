/*
 * Holds project information shared in one Settings XML file: version, region, project overview,
 * price and discount file references with their hashes, three identity cards, sticky notes, links
 * and the UnityUsed string. Interface-typed properties are marked XmlIgnore and mirrored by
 * concrete-typed Serialized properties that XmlSerializer reads and writes, so loading goes
 * through those setters. The culture is stored as its English name in Region and resolved back
 * against the installed cultures. The smaller classes below give the XML shape of contacts,
 * addresses, project overview, identity cards, links and notes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.Common.Interface.Model;
using MELSALIO.Common.Interface.Project;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Interface.Manager.Enum;
using MELSALIO.PSxBuilder.ProductCatalog.Core;

namespace MELSALIO.PSxBuilder.ConfigurationBuilder.DataModel
{
    /// <summary>
    /// Settings is a data container without behavior which is responsible of saving/loading 
    /// resources from and to a file. Those resources are all independent data categories which
    /// happen to share a common xml file in which they can be deserialized to and from.
    /// </summary> 
    [Serializable]
    [XmlType(AnonymousType = true)]
    [XmlRoot("Settings", Namespace = "", IsNullable=false)]
    public class Settings : IProjectInformation, IDataModel
    {
        #region fields

        /// <summary>
        /// Fallback English name used when a loaded Region matches no installed culture.
        /// </summary>
        public const String DEFAULT_REGION = "French (France)";
        /// <summary>
        /// Read once per process and shared by all instances; Region looks names up here.
        /// </summary>
        static readonly IEnumerable<CultureInfo> _cultures = CultureInfo.GetCultures(CultureTypes.InstalledWin32Cultures);

        private List<INote> _notes = new List<INote>();
        private List<ILink> _links = new List<ILink>();
        private CultureInfo _culture;

        #endregion

        #region constructors

        ///
        /// <summary>
        ///  Creates a Default getInstance of Settings.
        /// </summary>
        /// 
        public Settings()
        {
            // Each card starts non-null, so the card elements are written even for a new, unfilled
            // Settings.
            this.Customer = new IdentityCard();
            this.SystemIntegrator = new IdentityCard();
            this.DocumentOwner = new IdentityCard();
        }


        #endregion

        [XmlAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Version { get; set; }

        [XmlIgnore]
        public CultureInfo Culture 
        { 
            get
            {
                return _culture;
            }
            set 
            {
                // Setting Culture directly accepts any culture, including one outside the
                // installed list, and Region then reports its English name.
                _culture = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Region
        {
            get
            {
                // _culture starts null, so Region can be read only after Culture or Region has
                // been set; otherwise this throws NullReferenceException.
                return _culture.EnglishName;
            }
            set
            {
                // The lookup order is the exact English name, then DEFAULT_REGION, then the
                // current culture, so _culture is not left null here. For example "German
                // (Germany)" selects that culture if it is installed, while an unknown name falls
                // back to French (France). SingleOrDefault throws InvalidOperationException if two
                // installed cultures share a name.
                _culture = _cultures.SingleOrDefault(candidate => candidate.EnglishName == value);                                             
                if (_culture == null)
                {
                    _culture = _cultures.SingleOrDefault(candidate => candidate.EnglishName == DEFAULT_REGION);
                    if (_culture == null)
                    {
                        _culture = CultureInfo.CurrentCulture;
                    }
                }
            }
        }


        [XmlIgnore]
        public IProjectOverview Project { set; get; }

        [XmlElement("Project", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ProjectOverview SerializedProject
        {
            get
            {
                // Returns null when Project is not a ProjectOverview, and XmlSerializer then
                // leaves the Project element out.
                return Project as ProjectOverview;
            }
            set
            {
                this.Project = value;
            }
        }
        
        [XmlElement("Prices", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public String Prices { get; set; }

        [XmlElement("PricesHash", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public String PricesHash { get; set; }

        [XmlElement("Discounts", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public String Discounts { get; set; }

        [XmlElement("DiscountsHash", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public String DiscountsHash { get; set; }

        [XmlIgnore]
        public IIdentityCard Customer { get; set;  }

        [XmlElement("Customer", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public IdentityCard SerializedCustomer
        {
            get
            {
                // Returns null for any IIdentityCard that is not an IdentityCard, and the Customer
                // element is then not written; SystemIntegrator and DocumentOwner follow the same
                // rule.
                return Customer as IdentityCard;
            }
            set
            {
                this.Customer = value;
            }
        }


        [XmlIgnore]
        public IIdentityCard SystemIntegrator { get; set; }

        [XmlElement("SystemIntegrator", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public IdentityCard SerializedSystemIntegrator
        {
            get
            {
                return SystemIntegrator as IdentityCard;
            }
            set
            {
                this.SystemIntegrator = value;
            }
        }

        [XmlIgnore]
        public IIdentityCard DocumentOwner { get; set; }

        [XmlElement("DocumentOwner", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public IdentityCard SerializedDocumentOwner
        {
            get
            {
                return DocumentOwner as IdentityCard;
            }
            set
            {
                this.DocumentOwner = value;
            }
        }

        [XmlIgnore]
        public List<INote> StickyNotes
        {
            get 
            {
                return _notes;
            }
            // Null is stored as given here, while SerializedStickyNotes needs a list whose entries
            // are all Note, since Cast throws otherwise.
            set
            {
                _notes = value;
            }
        }


        [XmlArray(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [XmlArrayItem("Note", typeof(Note), Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Note[] SerializedStickyNotes
        {
            get 
            {
                return _notes.Cast<Note>().ToArray();
            }

            set
            {
                // Null becomes an empty list; otherwise the loaded notes are copied into a new
                // list.
                if (value == null)
                {
                    _notes = new List<INote>();
                }
                else
                {
                    _notes = new List<INote>(value.Cast<INote>());
                }
            }
        }


        [XmlIgnore]
        public List<ILink> Links
        {
            get
            {
                return _links;
            }
            set
            {
                _links = value;
            }
        }

        [XmlArray(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [XmlArrayItem("Link", typeof(Link), Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public Link[] SerializedLinks
        {
            get 
            {
                // Each link must be a Link, otherwise Cast throws InvalidCastException during
                // saving.
                return _links.Cast<Link>().ToArray();
            }
            set
            {
                if (value == null)
                {
                    _links = new List<ILink>();
                }
                else
                {
                    _links = new List<ILink>(value.Cast<ILink>());
                }
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string UnityUsed { get; set; }

        /// <summary>
        /// Reads always return null and writes are discarded, so no FileHash element is written and
        /// any in a loaded file is dropped.
        /// </summary>
        public string FileHash
        {
            get { return null; }
            set { }
        }
    }


    /// <summary>
    /// Contact details for an identity card: Email, Telephone and Fax are child elements, and the
    /// address is saved through SerializedAddress.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class ContactInformation : IContactInformation
    {
        #region Properties

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Email { get; set; }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Telephone { get; set; }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Fax { get; set; }
        
        [XmlIgnore]
        public IAddress Address { get; set; }

        /// <summary>
        /// Returns null when Address is another IAddress type, so the Address element is then
        /// omitted.
        /// </summary>
        [XmlElement("Address", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Address SerializedAddress
        {
            get { return this.Address as Address; }
            set
            {
                this.Address = value;
            }
        }

        #endregion
    }

    [Serializable]
    [XmlType(AnonymousType = true)]
    public class Address : IAddress
    {
        #region Properties

        /// <summary>
        /// Attribute names follow the property names exactly, so the XML uses lowercase street,
        /// code and country next to a capitalized Town.
        /// </summary>
        [XmlAttribute]
        public string street { get; set; }

        [XmlAttribute]
        public string Town { get; set; }

        [XmlAttribute]
        public string code { get; set; }

        [XmlAttribute]
        public string country { get; set; }

        #endregion
    }

    [Serializable]
    [XmlType(AnonymousType = true)]
    public class ImageInformation
    {
        #region Properties

        [XmlAttribute]
        public string Url { get; set; }

        #endregion
    }

    [Serializable]
    [XmlType(AnonymousType = true)]
    public class ProjectOverview : IProjectOverview
    {
        [XmlAttribute]
        public string Name { get; set; }

        /// <summary>
        /// Description is written as the element's text content, with Name as an attribute.
        /// </summary>
        [XmlText]
        public string Description { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true)]
    public class IdentityCard : IIdentityCard
    {
        #region Properties

        [XmlIgnore]
        public IContactInformation Contact { get; set; }

        /// <summary>
        /// Contact is stored as a lowercase contact element and Name as a lowercase name attribute;
        /// only a ContactInformation instance is written.
        /// </summary>
        [XmlElement("contact")]
        public ContactInformation SerializedContact
        {
            get
            {
                return Contact as ContactInformation;
            }
            set
            {
                this.Contact = value;
            }
        }

        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("Company")]
        public string Company { get; set; }

        [XmlAttribute("Organization")]
        public string Organization { get; set; }

        #endregion
    }

    [Serializable]
    [XmlType(AnonymousType = true)]
    public class Link : ILink
    {
        #region Properties

        /// <summary>
        /// Each link is written as a Link item carrying only this Url attribute.
        /// </summary>
        [XmlAttribute]
        public string Url { get; set; }

        #endregion
    }

    [Serializable]
    [XmlType(AnonymousType = true)]
    public class Note : INote
    {
        #region Properties

        /// <summary>
        /// The note text is the element content of each Note item.
        /// </summary>
        [XmlText]
        public string Value { get; set; }

        #endregion
    }
}
