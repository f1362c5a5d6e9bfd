/*
 * Stores a DTM catalog XML in one file and hands itself to the FDT container runtime as both
 * database adapter and catalog record. The container gets the record through
 * IDBAdapter.GetDTMCatalogRecord. Save wraps the given catalog XML in a
 * DTMCatalogueFile/DTMCatalogue envelope and overwrites the file. Load reads the file back and
 * returns only the DTMCatalogDataset element. Project record requests throw NotSupportedException.
 * IDBRecord locking is one in-memory flag shared by Lock, Unlock and IDisposable.Dispose. Any
 * failure inside Load or Save is rethrown as ApplicationException with a localized header line.
 */
using System;
using OEMFDTContainer.Runtime;
using OEMFDTContainer.Runtime.Callbacks;
using System.Text;
using System.Xml;
using System.IO;
using System.Threading;
using Zallanex.Electric.Unity.Properties;

namespace Zallanex.Electric.Unity
{
    ///<summary>
    /// A very simple DBAdapter class only dealing, here, with DTMCatalog operations
    ///</summary>
    internal class UnityCatalogSimpleDBAdapter : IDBAdapter, IDTMCatalogRecord
    {
        #region Attributes
        #region Members
        /// <summary>
        /// The full name of the DTMCatalog file to load. 
        /// </summary>
        private string m_stringDTMCatalogFile;

        /// <summary>
        /// Lock flag for IDBRecord. Lock sets it, and Unlock and IDisposable.Dispose clear it. No
        /// owner is recorded, so any caller's Unlock clears it.
        /// </summary>
        private bool m_boolLocked = false;
        #endregion Members

        /// <summary>
        /// synchronization object to access database sequentially
        /// </summary>
        private Mutex m_syncMutex = new Mutex();

        #region Properties
        /// <summary>
        /// Events object returned by IDBRecord.Events; it is created once, in the constructor.
        /// </summary>
        protected OEMFDTContainer.Runtime.Callbacks.DBRecordEvents m_DBRecordEvents = null;
        #endregion

        /// <summary>
        /// cs_prefix and cs_prefix_dtmcatalogset are bound to these URIs only inside Load's namespace manager;
        /// the file must use the same URIs, whatever prefixes it has.
        /// </summary>
        private const string cs_prefix = "dtmcatalog";
        private const string cs_prefix_dtmcatalogset = "dtmcatalogset";
        /// <summary>
        /// Namespace Save gives the DTMCatalogueFile and DTMCatalogue envelope elements; Load binds
        /// it to cs_prefix.
        /// </summary>
        private const string cs_uri_dtmcatalogfile = "http://tempuri.org/XMLSchema.xsd";
        /// <summary>
        /// Namespace the DTMCatalogDataset element must carry for Load to find it. Save does not
        /// set it; it must come with the XML passed to Save.
        /// </summary>
        private const string cs_uri_dtmcatalog = "http://tempuri.org/DTMCatalogDataset.xsd";
        /// <summary>
        /// The leading // makes this a descendant search, so the dataset element is found at any
        /// depth, such as under DTMCatalogueFile/DTMCatalogue where Save nests it. The first match
        /// in document order wins.
        /// </summary>
        private const string cs_dtmcatalogdataset_tag_to_search = "//dtmcatalogset:DTMCatalogDataset";
        private const string cs_dtmcatalog_tag = "DTMCatalogue";
        /// <summary>
        /// Same name as the element. Save adds it to &lt;DTMCatalogue&gt; as an attribute with no
        /// namespace and an empty value.
        /// </summary>
        private const string cs_dtmcatalog_attribute = "DTMCatalogue";

        private string cs_dtmcatalogfile_tag = "DTMCatalogueFile";

        #endregion Attributes

        #region Constructors
        ///<summary>
        /// Creation constructor.
        ///</summary>
        ///<param name="dtmFilePath">The full name of the DTMCatalog file to load from.</param>
        public UnityCatalogSimpleDBAdapter(string dtmFilePath)
        {
            m_stringDTMCatalogFile = dtmFilePath;

            // The folder is created up front so Save's StreamWriter can open the file. The path
            // must include a directory part: for a bare file name, GetDirectoryName returns an
            // empty string, which Directory.CreateDirectory rejects.
            string dir = System.IO.Path.GetDirectoryName(m_stringDTMCatalogFile);
            if (!System.IO.Directory.Exists(dir))
            {
                System.IO.Directory.CreateDirectory(dir);
            }

            // When this interface will be expanded to deal with Project information read/write/lock and so on,
            // this object field will be initialized depending upon eventual projects locking.
            m_DBRecordEvents = new DBRecordEvents();
            if(m_DBRecordEvents == null)
            {
                throw new System.ApplicationException(string.Format(Resources.Err_Pointer_NULL, Resources.Err_Create_DB_Pointer));
            }
        }
        #endregion Constructors
    
        #region Methods
        #region IDisposable
        public virtual void Dispose()
        {
        }
        #endregion
        #endregion Methods

        #region ICallbackDataLayerCatalog membres
        IDTMCatalogRecord IDBAdapter.GetDTMCatalogRecord()
        {
            // Make the access thread safe.
            try
            {
                // The mutex is held only while this reference is returned; Load, Save and the lock
                // members take no lock of their own.
                m_syncMutex.WaitOne();
                return this;
            }
            finally
            {
                m_syncMutex.ReleaseMutex();
            }
        }
        #endregion

        #region ICallbackDataLayerProject membres

        // Obsolete for FDT 1.2
        IProjectRecord IDBAdapter.CreateNewProjectRecord(string projectName, UserInformation userInformation)
        {
            // This adapter serves only the catalog record; both project entry points throw.
            throw new NotSupportedException();
        }

        // Obsolete for FDT 1.2
        IProjectRecord IDBAdapter.GetProjectRecord(string projectName, UserInformation userInformation, DataAccessModeEnum dataAccessMode, out UserInformation[] competitiveUser)
        {
            throw new NotSupportedException();
        }
        #endregion

        #region IDTMCatalogRecord membres

        ///<summary>
        /// Load the catalog.
        ///</summary>
        ///<value>The DTMCatalog as Xml content.</value>
        string IDTMCatalogRecord.Load()
        {
            string xmlDTMCatalog;

            try
            {
                xmlDTMCatalog = "";
                XmlDocument xmlDTMCatalogExchange = new XmlDocument();
                // With no resolver, external DTDs or entities referenced by the file are not
                // fetched while it is parsed.
                xmlDTMCatalogExchange.XmlResolver = null;

                // A missing file is not an error. The empty string tells the caller no catalog is
                // stored yet, as before the first Save.
                if (!File.Exists(m_stringDTMCatalogFile))
                {
                    return xmlDTMCatalog;
                }
                xmlDTMCatalogExchange.Load(m_stringDTMCatalogFile);


                XmlNamespaceManager xmlNamespaceManager = new XmlNamespaceManager(xmlDTMCatalogExchange.NameTable);
                xmlNamespaceManager.AddNamespace(cs_prefix, cs_uri_dtmcatalogfile);
                xmlNamespaceManager.AddNamespace(cs_prefix_dtmcatalogset, cs_uri_dtmcatalog);
                // For a file written by Save, this finds the DTMCatalogDataset element nested in
                // DTMCatalogue, provided that element's namespace is cs_uri_dtmcatalog, whatever
                // prefix the file uses.
                XmlNode xmlNode = xmlDTMCatalogExchange.SelectSingleNode(cs_dtmcatalogdataset_tag_to_search, xmlNamespaceManager);
                if (xmlNode == null)
                {
                    // Thrown inside the try, so the catch below wraps it like any parse error.
                    // Every exception leaving Load is therefore an ApplicationException.
                    throw new System.ArgumentNullException(string.Format(Resources.Err_XML_Invalide_Content, m_stringDTMCatalogFile,
                                                    cs_dtmcatalogdataset_tag_to_search));
                }
                xmlDTMCatalog = xmlNode.OuterXml;
            }
            catch (Exception exception)
            {
                // The localized header comes first, then the original message on the next line;
                // the original exception is kept as InnerException.
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.AppendLine(Resources.Err_DTM_Catalog_Load);
                stringBuilder.Append(exception.Message);
                throw new System.ApplicationException(stringBuilder.ToString(), exception);
            }

            return xmlDTMCatalog;
        }

        ///<summary>
        /// Save the DTM Catalog
        ///</summary>
        ///<param name="xmlDTMCatalog">The DTMCatalog as Xml content.</param>
        void IDTMCatalogRecord.Save(string xmlDTMCatalog)
        {
            StreamWriter srw = null;
            try
            {
                XmlDocument root = new XmlDocument();
                
                // Add the <?xml version="1.0" encoding="UTF-8" standalone="yes"?> declaration to the DTMCatalog file
                XmlDeclaration xmldecl;
                xmldecl = root.CreateXmlDeclaration("1.0", "UTF-8", "yes");
                root.AppendChild(xmldecl);
                
                // Creates <DTMCatalogueFile> node
                XmlNode xmlDTMCatalogFile = root.CreateNode(XmlNodeType.Element, cs_dtmcatalogfile_tag, cs_uri_dtmcatalogfile);
                root.AppendChild(xmlDTMCatalogFile);
                // Create <DTMCatalogue> node
                XmlNode xmlDTMCatalogNode = root.CreateNode(XmlNodeType.Element, cs_dtmcatalog_tag, cs_uri_dtmcatalogfile);
                xmlDTMCatalogFile.AppendChild(xmlDTMCatalogNode);

                // Add DTMCatalogue attribute to <DTMCatalogue> node
                XmlAttribute xmlAttribute = root.CreateAttribute(cs_dtmcatalog_attribute);
                xmlDTMCatalogNode.Attributes.Append(xmlAttribute);

                // To add the content of any DTMCatalog in the <DTMCatalogue> tag
                XmlDocument xmlDTMCatalogExchange = new XmlDocument();
                xmlDTMCatalogExchange.XmlResolver = null;
                // Parsing happens before the file is opened, so malformed or empty input throws
                // here and the existing file is left as it was.
                xmlDTMCatalogExchange.LoadXml(xmlDTMCatalog);
                // A node from another document can't be appended directly, so ImportNode first
                // copies the caller's root element and all its descendants into root.
                XmlNode importNode = root.ImportNode(xmlDTMCatalogExchange.DocumentElement, true);
                xmlDTMCatalogNode.AppendChild(importNode);
                
                // StreamWriter(string) overwrites the file. By default it writes UTF-8 without a
                // byte order mark, which matches the declaration.
                srw = new StreamWriter(this.m_stringDTMCatalogFile);
                root.Save(srw);
            }
            catch (Exception exception)
            {
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.AppendLine(Resources.Err_DTM_Catalog_save);
                stringBuilder.Append(exception.Message);
                throw new System.ApplicationException(stringBuilder.ToString(), exception);
            }
            finally
            {
                // The file is closed whether or not saving succeeded; srw is still null when the
                // failure came before the file was opened.
                if(srw != null)
                {
                    srw.Close();
                }
            }
        }
        #endregion

        #region IDbRecord membres
        DBRecordEvents IDBRecord.Events
        {
            get { return m_DBRecordEvents; }
        }

        bool IDBRecord.IsLocked
        {
            get { return m_boolLocked; }
        }

        /// <summary>
        /// Returns false if the flag is already set. lockedByUser is always null, and
        /// userInformation is not stored.
        /// </summary>
        bool IDBRecord.Lock(UserInformation userInformation, out UserInformation lockedByUser)
        {
            lockedByUser = null;
            if(m_boolLocked)
            {
                return false;
            }

            m_boolLocked = true;
            return true;
        }

        void IDBRecord.TriggerDataChangedEvent(string changedData, string changeInfo)
        {
        }

        void IDBRecord.Unlock()
        {
            m_boolLocked = false;
        }
        #endregion

        #region IDisposable Membres

        /// <summary>
        /// Runs only through an IDisposable reference; a call on the class type runs the empty
        /// public Dispose instead. It clears a lock that was left set.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (m_boolLocked)
            {
                ((IDBRecord)this).Unlock();
            }
        }

        #endregion
    }
}
