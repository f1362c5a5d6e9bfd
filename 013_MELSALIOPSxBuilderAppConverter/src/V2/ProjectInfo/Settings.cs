/*
 * Defines the XML shape of a project settings file: a Settings root plus small types for the
 * project overview, identity cards, contact data, addresses, links and notes. Each interface-typed
 * property has a Serialized* twin of the concrete type, and XmlSerializer reads and writes only
 * that twin. On write the twin uses an as-cast, so an implementation of another type comes out as
 * null and is left out of the file. The region is stored as a culture's English name and mapped
 * back to a CultureInfo from the installed Win32 cultures, with fallbacks when nothing matches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;

using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model.Project;

namespace MELSALIO.PSxBuilder.AppConverter.V2.ProjectInfo
{
    /// <summary>
    /// Project settings object
    /// </summary>
    [Serializable, XmlRoot(ElementName = @"Settings", Namespace = @"", IsNullable = false), XmlType(AnonymousType = true)]
    public class Settings : IProjectInformation
    {
        #region constants

        /// <summary>
        /// English culture name used by the Region setter when the stored name matches no installed
        /// culture.
        /// </summary>
        public const string DEFAULT_REGION = "French (France)";

        #endregion

        #region member declaration
        /// <summary>
        /// Read once, when the type is initialized; Region looks up cultures only in this set.
        /// </summary>
        private static readonly IEnumerable<CultureInfo> _cultures = CultureInfo.GetCultures(CultureTypes.InstalledWin32Cultures);
        /// <summary>
        /// Culture or Region must be assigned before Region is read, because the Region getter
        /// dereferences this field.
        /// </summary>
        private CultureInfo _culture;

        #region interface IProjectInformation declarations

        [XmlAttribute(Form = XmlSchemaForm.Unqualified)]
        public string Version { get; set; }

        [XmlIgnore]
        public CultureInfo Culture
        {
            get
            {
                return _culture;
            }
            set { Debug.Assert(value != null); _culture = value; }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string Region
        {
            get
            {
                Debug.Assert(_culture != null);
                return _culture.EnglishName;
            }
            // Every value, null included, ends with a non-null culture. The setter tries an exact
            // English-name match among installed cultures first, then DEFAULT_REGION, and finally
            // the thread's current culture. SingleOrDefault throws if two installed cultures share
            // the matched English name.
            set
            {
                //Update culture
                _culture = _cultures.SingleOrDefault(candidate => candidate.EnglishName == value);

                //Set default culture if not found
                if (_culture == null)
                {
                    _culture = _cultures.SingleOrDefault(candidate => candidate.EnglishName == DEFAULT_REGION);
                    // At least default
                    if (_culture == null)
                        _culture = CultureInfo.CurrentCulture;
                }
            }
        }

        [XmlIgnore]
        public IProjectOverview Project { get; set; }

        [XmlElement("Project", Form = XmlSchemaForm.Unqualified)]
        public ProjectOverview SerializedProject
        {
            get
            {
                // The as-cast gives null when Project is another IProjectOverview implementation,
                // and a null element is omitted from the XML.
                return this.Project as ProjectOverview;
            }
            set
            {
                this.Project = value;
            }
        }

        /// <summary>
        /// Prices and Discounts are plain strings stored next to their hash strings; this class
        /// neither computes nor compares the hashes.
        /// </summary>
        [XmlElement("Prices", Form = XmlSchemaForm.Unqualified)]
        public string Prices { get; set; }

        [XmlElement("PricesHash", Form = XmlSchemaForm.Unqualified)]
        public string PricesHash { get; set; }

        [XmlElement("Discounts", Form = XmlSchemaForm.Unqualified)]
        public string Discounts { get; set; }

        [XmlElement("DiscountsHash", Form = XmlSchemaForm.Unqualified)]
        public string DiscountsHash { get; set; }

        [XmlIgnore]
        public IIdentityCard Customer { get; set; }

        /// <summary>
        /// Customer, SystemIntegrator and DocumentOwner follow the same pattern as Project, each
        /// written as an IdentityCard element.
        /// </summary>
        [XmlElement("Customer", Form = XmlSchemaForm.Unqualified)]
        public IdentityCard SerializedCustomer
        {
            get
            {
                return this.Customer as IdentityCard;
            }
            set
            {
                this.Customer =value;
            }
        }

        [XmlIgnore]
        public IIdentityCard SystemIntegrator { get; set; }

        [XmlElement("SystemIntegrator", Form = XmlSchemaForm.Unqualified)]
        public IdentityCard SerializedSystemIntegrator
        {
            get
            {
                return this.SystemIntegrator as IdentityCard;
            }
            set
            {
                this.SystemIntegrator = value;
            }
        }

        [XmlIgnore]
        public IIdentityCard DocumentOwner { get; set; }

        [XmlElement("DocumentOwner", Form = XmlSchemaForm.Unqualified)]
        public IdentityCard SerializedDocumentOwner
        {
            get
            {
                return this.DocumentOwner as IdentityCard;
            }
            set
            {
                this.DocumentOwner = value;
            }
        }

        private List<INote> _notes = new List<INote>();
        [XmlIgnore]
        public List<INote> StickyNotes
        {
            get { return _notes; }
            set { _notes = value; }
        }

        [XmlArrayItem("Note", typeof(Note), Form = XmlSchemaForm.Unqualified)]
        [XmlArray(Form = XmlSchemaForm.Unqualified)]
        public Note[] SerializedStickyNotes
        {
            // Cast throws if any note is not a Note, so only Note instances can be saved.
            get { return _notes.Cast<Note>().ToArray(); }
            set
            {
                // A missing array gives an empty list rather than null, so StickyNotes stays
                // usable after reading a file without notes.
                if (value == null)
                    _notes = new List<INote>();
                else
                    _notes = new List<INote>(value.Cast<INote>());
            }
        }

        private List<ILink> _links = new List<ILink>();
        [XmlIgnore]
        public List<ILink> Links
        {
            get { return _links; }
            set { _links = value; }
        }

        [XmlArray(Form = XmlSchemaForm.Unqualified)]
        [XmlArrayItem("Link", typeof(Link), Form = XmlSchemaForm.Unqualified, IsNullable = false)]
        public Link[] SerializedLinks
        {
            get { return _links.Cast<Link>().ToArray(); }
            set
            {
                // As with the notes, a null array gives an empty list; otherwise a new list is
                // built from the array's elements.
                if (value == null)
                    _links = new List<ILink>();
                else
                    _links = new List<ILink>(value.Cast<ILink>());
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string UnityUsed { get; set; }

        /// <summary>
        /// No hash is kept for settings: the getter returns null whatever was assigned, and a null
        /// string is not written to the XML.
        /// </summary>
        public string FileHash
        {
            get { return null; }
            set { }
        }

        #endregion

        #endregion

        #region constructor(s)

        public Settings()
        {

        }

        #endregion
    }

    #region interface IContactInformation declarations

    /// <summary>
    /// Contact block of an identity card. Address uses the same interface and concrete pair as the
    /// Settings properties.
    /// </summary>
    [Serializable, XmlType(AnonymousType = true)]
    public class ContactInformation : IContactInformation
    {
        #region member declaration

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string Email { get; set; }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string Telephone { get; set; }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string Fax { get; set; }

        [XmlIgnore]
        public IAddress Address { get; set; }
        #region C# serializer helper

        [XmlElement("Address", Form = XmlSchemaForm.Unqualified)]
        public Address SerializedAddress
        {
            get
            {
                return this.Address as Address;
            }
            set
            {
                this.Address = value;
            }
        }
        #endregion

        #endregion
    }

    #endregion
    #region interface IAddress declarations

    [Serializable, XmlType(AnonymousType = true)]
    public class Address : IAddress
    {
        #region member declaration

        /// <summary>
        /// Attribute names come from the property names as written, so the XML uses street, Town,
        /// code and country with this mixed casing. Renaming a property changes the file format.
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

    #endregion
    #region interface IImageInformation declarations

    /// <summary>
    /// Carries only an image URL as an attribute and implements no interface.
    /// </summary>
    [Serializable, XmlType(AnonymousType = true)]
    public class ImageInformation
    {
        #region member declaration

        [XmlAttribute]
        public string Url { get; set; }

        #endregion

    }
    #endregion
    #region interface IProjectOverview declarations

    [Serializable, XmlType(AnonymousType = true)]
    public class ProjectOverview : IProjectOverview
    {
        #region member declaration

        [XmlAttribute]
        public string Name { get; set; }

        /// <summary>
        /// The description is the element's text content, with Name as an attribute on the same
        /// element.
        /// </summary>
        [XmlText]
        public string Description { get; set; }

        #endregion

    }

    #endregion
    #region interface IIdentityCard declarations

    [Serializable, XmlType(AnonymousType = true)]
    public class IdentityCard : IIdentityCard
    {
        #region member declaration

        [XmlIgnore]
        public IContactInformation Contact { get; set; }

        /// <summary>
        /// Names here are set explicitly with mixed casing (contact, name, Company, Organization),
        /// and files must use these exact spellings.
        /// </summary>
        [XmlElement("contact")]
        public ContactInformation SerializedContact
        {
            get
            {
                return this.Contact as ContactInformation;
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
    #endregion
    #region interface ILink declarations

    [Serializable, XmlType(AnonymousType = true)]
    public class Link : ILink
    {
        #region member declaration

        /// <summary>
        /// Written as a Url attribute on each Link element, which SerializedLinks declares as not
        /// nullable.
        /// </summary>
        [XmlAttribute]
        public string Url { get; set; }

        #endregion

    }
    #endregion
    #region interface INote declarations

    [Serializable, XmlType(AnonymousType = true)]
    public class Note : INote
    {
        #region member declaration
        /// <summary>
        /// Each note is written as a Note element whose text content is this value.
        /// </summary>
        [XmlText]
        public string Value { get; set; }

        #endregion

    }
    #endregion
}
