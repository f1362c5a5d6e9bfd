/*
 * Models project information for XML storage under a Settings root: a version attribute, a region,
 * a project overview, price and discount strings each with a hash string, three identity cards,
 * sticky notes, links and the Unity value used. Interface-typed members are marked XmlIgnore and
 * mirrored by Serialized* properties of the concrete classes defined here, so XmlSerializer writes
 * and rebuilds those concrete types. The culture itself is never written; Region stores its
 * English name and maps it back to an installed culture on read.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Globalization;
using System.Xml.Schema;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.ProjectInformation;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.AppConverter.V1.ProjectInfo
{
    [System.Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRoot("Settings", Namespace = "", IsNullable = false)]
    public class Settings : MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.ProjectInformation.IProjectInformation
    {
        /// <summary>
        /// This must equal a culture's EnglishName exactly to be found; it is used only as the
        /// first fallback when Region names no installed culture.
        /// </summary>
        public const string DEFAULT_REGION = "French (France)";
        /// <summary>
        /// The list is read once, when the type is first used. It comes from the machine, so the
        /// same Region text can resolve differently, or fall back, on another computer.
        /// </summary>
        static readonly IEnumerable<CultureInfo> _cultures = CultureInfo.GetCultures(CultureTypes.InstalledWin32Cultures);

        /// <summary>
        /// This is null until Culture or Region is set, and the Region getter dereferences it, so
        /// one of them must be assigned before the object is serialized; the asserts check this
        /// only in debug builds.
        /// </summary>
        CultureInfo _culture;
        /// <summary>
        /// Both lists start empty, so a document without the notes or links element reads back as
        /// empty lists rather than null.
        /// </summary>
        List<INote> _notes = new List<INote>();
        List<ILink> _links = new List<ILink>();

        private string version;

        private IProjectOverview project;

        private string prices;

        private string pricesHash;

        private string discount;

        private string discountHash;

        private IIdentityCard customer;

        private IIdentityCard systemIntegrator;

        private IIdentityCard documentOwner;

        private string unityUsed;

        [System.Xml.Serialization.XmlAttribute(Form = XmlSchemaForm.Unqualified)]
        public string Version
        {
            get
            {
                return version;
            }
            set
            {
                version = value;
            }
        }

        [XmlIgnore()]
        public CultureInfo Culture
        {
            get
            {
                return _culture;
            }
            set
            {
                Debug.Assert(value != null);
                _culture = value;
            }
        }

        [System.Xml.Serialization.XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string Region
        {
            get
            {
                Debug.Assert(_culture != null);
                // Writes the English name, for example "French (France)" for the French culture of
                // France, which is the form the setter searches for.
                return _culture.EnglishName; 
            }
            set
            {
                // The match on EnglishName is exact and case-sensitive; SingleOrDefault throws
                // InvalidOperationException if more than one installed culture has that name.
                _culture = _cultures.SingleOrDefault<CultureInfo>(candidate => candidate.EnglishName == value);
                // The fallback order is the named culture, then DEFAULT_REGION, then the current
                // culture. A value such as "Nowhere" is therefore replaced, and reading Region
                // back gives the fallback's name, not the stored text.
                if (_culture == null)
                {
                    _culture = _cultures.SingleOrDefault<CultureInfo>(candidate => candidate.EnglishName == DEFAULT_REGION);
                    if(_culture == null)
                        _culture = CultureInfo.CurrentCulture; // Default
                }
            }
        }

        [XmlIgnore()]
        public IProjectOverview Project
        {
            get
            {
                return project;
            }
            set
            {
                project = value;
            }
        }

        [System.Xml.Serialization.XmlElement("Project", Form = XmlSchemaForm.Unqualified)]
        public ProjectOverview SerializedProject
        {
            get
            {
                // The as-cast yields null for any IProjectOverview that is not a ProjectOverview,
                // and a null element is not written, so such a project is left out of the XML.
                return Project as ProjectOverview;
            }
            set
            {
                Project = value;
            }
        }

        /// <summary>
        /// Prices, Discounts and their hash strings are stored as given; nothing in this class
        /// computes a hash or compares it with its string.
        /// </summary>
        [System.Xml.Serialization.XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string Prices
        {
            get
            {
                return prices;
            }
            set
            {
                prices = value;
            }
        }

        [System.Xml.Serialization.XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string PricesHash
        {
            get
            {
                return pricesHash;
            }
            set
            {
                pricesHash = value;
            }
        }

        [System.Xml.Serialization.XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string Discounts
        {
            get
            {
                return discount;
            }
            set
            {
                discount = value;
            }
        }

        [System.Xml.Serialization.XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string DiscountsHash
        {
            get
            {
                return discountHash;
            }
            set
            {
                discountHash = value;
            }
        }

        [XmlIgnore()]
        public IIdentityCard Customer
        {
            get
            {
                return customer;
            }
            set
            {
                customer = value;
            }
        }

        /// <summary>
        /// Customer, SystemIntegrator and DocumentOwner each follow the Project pattern: only
        /// IdentityCard instances reach the XML, and other implementations come out as null.
        /// </summary>
        [System.Xml.Serialization.XmlElement("Customer", Form = XmlSchemaForm.Unqualified)]
        public IdentityCard SerializedCustomer
        {
            get
            {
                return Customer as IdentityCard;
            }
            set
            {
                Customer = value;
            }
        }

        [XmlIgnore()]
        public IIdentityCard SystemIntegrator
        {
            get
            {
                return systemIntegrator;
            }
            set
            {
                systemIntegrator = value;
            }
        }

        [System.Xml.Serialization.XmlElement("SystemIntegrator", Form = XmlSchemaForm.Unqualified)]
        public IdentityCard SerializedSystemIntegrator
        {
            get
            {
                return SystemIntegrator as IdentityCard;
            }
            set
            {
                SystemIntegrator = value;
            }
        }

        [XmlIgnore()]
        public IIdentityCard DocumentOwner
        {
            get
            {
                return documentOwner;
            }
            set
            {
                documentOwner = value;
            }
        }

        [System.Xml.Serialization.XmlElement("DocumentOwner", Form = XmlSchemaForm.Unqualified)]
        public IdentityCard SerializedDocumentOwner
        {
            get
            {
                return DocumentOwner as IdentityCard;
            }
            set
            {
                DocumentOwner = value;
            }
        }

        [XmlIgnore]
        public List<INote> StickyNotes
        {
            get
            {
                return _notes;
            }
            set
            {
                _notes = value;
            }
        }

        /// <summary>
        /// The wrapper element takes the property name SerializedStickyNotes, with one Note element
        /// per item, so renaming the property changes the XML.
        /// </summary>
        [System.Xml.Serialization.XmlArray(Form = XmlSchemaForm.Unqualified)]
        [XmlArrayItem("Note", typeof(Note), Form = XmlSchemaForm.Unqualified)]
        public Note[] SerializedStickyNotes
        {
            get
            {
                // Unlike the single-object properties, Cast throws InvalidCastException if the
                // list holds an INote that is not a Note, and this getter needs StickyNotes to be
                // non-null.
                return _notes.Cast<Note>().ToArray();
            }
            set
            {
                // Null becomes an empty list; otherwise the items are copied into a new list, so
                // later edits to the array do not reach StickyNotes.
                if (value == null)
                    _notes = new List<INote>();
                else
                    _notes = new List<INote>(value.Cast<INote>());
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

        /// <summary>
        /// The wrapper element is named SerializedLinks after the property, with one Link element
        /// per item; IsNullable false means null items are not written as nil elements.
        /// </summary>
        [System.Xml.Serialization.XmlArray(Form = XmlSchemaForm.Unqualified)]
        [XmlArrayItem("Link", typeof(Link), Form = XmlSchemaForm.Unqualified, IsNullable = false)]
        public Link[] SerializedLinks
        {
            get
            {
                // The same rules as for the notes apply: an ILink that is not a Link makes Cast
                // throw, and Links must be non-null when this getter runs.
                return _links.Cast<Link>().ToArray();
            }
            set
            {
                if (value == null)
                    _links = new List<ILink>();
                else
                    _links = new List<ILink>(value.Cast<ILink>());
            }
        }

        [System.Xml.Serialization.XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string UnityUsed
        {
            get
            {
                return unityUsed;
            }
            set
            {
                unityUsed = value;
            }
        }
    }

    [System.Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class ContactInformation : MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.ProjectInformation.IContactInformation
    {
        /// <summary>
        /// Email, telephone and fax are child elements; the address is kept through the interface
        /// and written only when it is an Address instance, as with Project.
        /// </summary>
        private string email;

        private string telephone;

        private string fax;

        private IAddress address;

        [System.Xml.Serialization.XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string Email
        {
            get
            {
                return email;
            }
            set
            {
                email = value;
            }
        }

        [System.Xml.Serialization.XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string Telephone
        {
            get
            {
                return telephone;
            }
            set
            {
                telephone = value;
            }
        }

        [System.Xml.Serialization.XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string Fax
        {
            get
            {
                return fax;
            }
            set
            {
                fax = value;
            }
        }

        [XmlIgnore()]
        public IAddress Address
        {
            get
            {
                return address;
            }
            set
            {
                address = value;
            }
        }

        [System.Xml.Serialization.XmlElement("Address", Form = XmlSchemaForm.Unqualified)]
        public Address SerializedAddress
        {
            get
            {
                return Address as Address;
            }
            set
            {
                Address = value;
            }
        }
    }

    [System.Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class Address : MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.ProjectInformation.IAddress
    {
        private string strStreet;

        private string strTown;

        private string strCode;

        private string strCountry;

        /// <summary>
        /// Address parts are XML attributes named exactly as the properties: street, code and
        /// country are lowercase and Town is capitalized. XML names are case-sensitive, so renaming
        /// any of them changes which attribute is read and written.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string street
        {
            get
            {
                return this.strStreet;
            }
            set
            {
                this.strStreet = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Town
        {
            get
            {
                return this.strTown;
            }
            set
            {
                this.strTown = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string code
        {
            get
            {
                return this.strCode;
            }
            set
            {
                this.strCode = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string country
        {
            get
            {
                return this.strCountry;
            }
            set
            {
                this.strCountry = value;
            }
        }
    }

    [System.Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class ImageInformation
    {
        private string imgUrl;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Url
        {
            get
            {
                return this.imgUrl;
            }
            set
            {
                this.imgUrl = value;
            }
        }
    }

    [System.Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class ProjectOverview : MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.ProjectInformation.IProjectOverview
    {
        private string name;

        private string description;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        /// <summary>
        /// Description is the element's text content while Name is an attribute, so a project
        /// becomes one element with a Name attribute and its description as text.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }
    }

    [System.Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class IdentityCard : MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.ProjectInformation.IIdentityCard
    {
        private IContactInformation contact;

        private string name;

        private string company;

        private string organization;

        [XmlIgnore()]
        public IContactInformation Contact
        {
            get
            {
                return contact;
            }
            set
            {
                contact = value;
            }
        }

        /// <summary>
        /// Element and attribute names are set explicitly and mixed in case: contact and name are
        /// lowercase, Company and Organization capitalized.
        /// </summary>
        [System.Xml.Serialization.XmlElement("contact")]
        public ContactInformation SerializedContact
        {
            get
            {
                return Contact as ContactInformation;
            }
            set
            {
                Contact = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute("name")]
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute("Company")]
        public string Company
        {
            get
            {
                return company;
            }
            set
            {
                company = value;
            }
        }

        [System.Xml.Serialization.XmlAttribute("Organization")]
        public string Organization
        {
            get
            {
                return organization;
            }
            set
            {
                organization = value;
            }
        }
    }

    [System.Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class Link : ILink
    {
        private string url;

        /// <summary>
        /// The link target is written as the Url attribute of each Link element.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        public string Url
        {
            get
            {
                return this.url;
            }
            set
            {
                this.url = value;
            }
        }
    }

    [System.Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class Note : INote
    {
        private string value;

        /// <summary>
        /// The note text is written as the Note element's content rather than as an attribute.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value
        {
            get
            {
                return this.value;
            }
            set
            {
                // The field shares its name with the setter's value keyword, so this.value is
                // needed to reach the field.
                this.value = value;
            }
        }
    }
}
