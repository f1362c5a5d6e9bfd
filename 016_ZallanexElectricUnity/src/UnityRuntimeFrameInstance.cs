using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using OEMFDTContainer.Runtime;
using OEMFDTContainer.Runtime.Callbacks;
using Zallanex.Electric.Unity.Properties;

namespace Zallanex.Electric.Unity
{
    /// <summary>
    /// Wraps one runtime frame for COM clients; the frame is built in the constructor and released
    /// on dispose, after which it is null and other calls fail.
    /// </summary>
    internal class UnityRuntimeFrameInstance : IUnityRuntimeFrameInstance, IUnityRuntimeFrameWrapper, IDisposable
    {
        public OEMFDTContainer.Runtime.RuntimeFrame m_runtimeFrame;

        private const string cs_runtimeConfigFileName = "RuntimeFrame.dll.config";
        private const string cs_runtimeframe_schema_path = "/configuration/appSettings/directorypaths/add[@key=\"FDTXMLSchemas\"]";
        private const string cs_default_relative_fdtschema_path = "\\FDT XML Schemas";
        private const string cs_default_relative_catalog_file = "\\DTMCatalog\\DTMCatalog.xml";

        //path of the runtime frame configuration file, the paths inside it can be customized
        private string m_runtimeConfigFilePath;

        /// <summary>
        /// Order matters: the config path must be resolved and checked before it is loaded and
        /// customized, and the frame receives the customized XML text, not the file path.
        /// </summary>
        public UnityRuntimeFrameInstance(string xmlConfigurationPath, string strDtmSchemaPath)
        {
            InitializeRuntimeFrameConfigFile(xmlConfigurationPath);
            string strInstalledConfigFile = LoadAndCustomizeRuntimeFrameConfigFile(strDtmSchemaPath);
            m_runtimeFrame = new RuntimeFrame(strInstalledConfigFile);
        }                

        /// <summary>
        /// internal dispose 
        /// </summary>
        /// <param name="bforce"></param>
        private void Dispose(bool bforce)
        {                      
            // Guard makes repeated Dispose calls harmless; the frame is released only once.
            if (m_runtimeFrame != null)
            {
                m_runtimeFrame.DisposeRequest(bforce);
                m_runtimeFrame = null;
            }            
        }

        /// <summary>
        /// Default Runtime Frame configuration file has to be in the same directory as the interface dll. 
        /// The runtime frame configuration file is read as a backup configration
        /// </summary>
        /// <param name="xmlConfigurationPath">If this input parameter is not null, then the configuration will use it as its pathname; otherwise, it use the defaultdirectory, means the directory that contains the executable file.</param>
        private void InitializeRuntimeFrameConfigFile(string xmlConfigurationPath)
        {
            string strDir = xmlConfigurationPath;
            if (strDir == null)
            {
                strDir = Path.GetDirectoryName(Application.ExecutablePath);
            }
            m_runtimeConfigFilePath = new StringBuilder(strDir).Append(Path.DirectorySeparatorChar)
                                                               .Append(cs_runtimeConfigFileName).ToString();
            // Fails early with a file-not-found error rather than letting the XML load fail later
            // with a less specific message.
            if (!File.Exists(m_runtimeConfigFilePath))
            {
                throw new FileNotFoundException(
                    string.Format(Resources.Err_Standard_File_Not_Found,
                        m_runtimeConfigFilePath));
            }
        }

        /// <summary>
        /// Loads the 'RuntimeFrame.dll.config' file into an internal stream and customizes the paths for runtime frame 
        /// Dtm catalog and schema files.
        /// </summary>
        /// <param name="strDtmSchemaPath">schema path</param>
        /// <returns>The customized configuration as an XML string</returns>
        private string LoadAndCustomizeRuntimeFrameConfigFile(string strDtmSchemaPath)
        {
            XmlDocument xmlDoc = new XmlDocument();                       
            xmlDoc.Load(m_runtimeConfigFilePath);
            if (xmlDoc == null)
            {
                throw new ApplicationException(Resources.Err_RuntimeConfig_File_Load);
            }
            // Expects exactly the appSettings entry keyed FDTXMLSchemas; a missing entry or
            // missing value attribute stops construction.
            XmlNode node = xmlDoc.SelectSingleNode(cs_runtimeframe_schema_path);
            if (node == null)
            {
                throw new ApplicationException(string.Format(Resources.Err_XML_Invalide_Content, m_runtimeConfigFilePath, cs_runtimeframe_schema_path));
            }
            XmlAttribute attribute = node.Attributes["value"];
            if (attribute == null)
            {
                throw new ArgumentNullException( string.Format(Resources.Err_XML_Invalide_Content, m_runtimeConfigFilePath, cs_runtimeframe_schema_path));
            }
            attribute.Value = DtmCatalogSchemaPathManagement(attribute.Value, strDtmSchemaPath);
            
            return  xmlDoc.OuterXml;
        }

        /// <summary>
        /// manage schema path validity
        /// </summary>
        /// <param name="path">scemapath value has to be build </param>
        /// <param name="strDefaultDtmSchemaPath">the path to be used by default</param>
        /// <returns></returns>
        private string DtmCatalogSchemaPathManagement(string path, string strDefaultDtmSchemaPath)
        {            
            string reLocatedPath = path;
            
            do
            {              
                // default argument can contain a value
                if (Directory.Exists(strDefaultDtmSchemaPath))
                {
                    reLocatedPath = strDefaultDtmSchemaPath;
                    continue;
                }

                //default schema path already controlled during the load of the file ! do not test the validity again
                if (Directory.Exists(path))
                {
                    continue;
                }
                
                //if it's not rooted, that's means probably a relativ path
                 if (!Path.IsPathRooted(path))
                 {
                     // Leading dots are removed so ".\FDT XML Schemas" becomes "\FDT XML Schemas"
                     // and is appended to the assembly folder, e.g. "C:\App" + "\FDT XML Schemas".
                     char[] character = {'.'};
                     //tries the relativ path from assembly location
                     path = path.TrimStart(character);
                     reLocatedPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + path;
                     if (Directory.Exists(reLocatedPath))
                     {
                         continue;
                     }
                  }

                //tries the local schemaPath
                reLocatedPath = new StringBuilder(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location))
                    .Append(cs_default_relative_fdtschema_path).Append(Path.DirectorySeparatorChar).ToString();
                //verify if the given path is correct ! and throw an exception
                if (!Directory.Exists(reLocatedPath))
                {
                    throw new ApplicationException(string.Format(Resources.Err_DtmXmlSchema_Default_Directory, 
                        reLocatedPath));
                }

                //return local
                return reLocatedPath;                            

            } while (false);                        

            return reLocatedPath;
        }        

        #region IUnityRuntimeFrameWrapper Members
        
        /// <summary>
        /// The bforce argument is ignored; disposal through this interface is always forced.
        /// </summary>
        void IUnityRuntimeFrameWrapper.Dispose(bool  bforce) {            
            Dispose(true);            
        }

        void IUnityRuntimeFrameWrapper.Start(IUnityEnvironmentInterface environment, IUnityUserInformationInstance userInfo,IUnitytLogEventListenerInterface logEventListener) {            
            // The casts assume the arguments are the concrete types that also implement the
            // runtime frame's interfaces; any other implementation throws InvalidCastException
            // here.
            m_runtimeFrame.Start((IEnvironment)environment, (UserInformation)userInfo, (ILogEventListener)logEventListener);
        }

        /// <summary>
        /// Any failure, including an unknown access mode or a cast failure, is rethrown as
        /// ApplicationException with the original as inner exception.
        /// </summary>
        IUnityDtmCatalogWrapper IUnityRuntimeFrameWrapper.GetDtmCatalog(UnityDataAccessModeEnum requestedAccessMode, IUnityUserInformationInstance userInfo,IUnitytLogEventListenerInterface logEventListener)
        {
            StringBuilder strBld;
            try
            {                
                DataAccessModeEnum fdtAccessMode = ConvertUnityDataAccessModeEnum(requestedAccessMode);
                IDTMCatalog dtmCatalog = m_runtimeFrame.GetDTMCatalog(fdtAccessMode, (UserInformation)userInfo, (ILogEventListener)logEventListener);
                return new UnityDtmCatalogObject(dtmCatalog);
            }
            catch (Exception e)
            {
                strBld = new StringBuilder();
                strBld.AppendLine(Resources.Err_Get_Dtm_Catalog_Failed);
                strBld.Append(e.Message);
                throw new ApplicationException(strBld.ToString(), e);
            }
        }
        #endregion

        void IDisposable.Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Convert IUnity Data Access Mode type enum to Runtime Frame Data Access Mode type
        /// </summary>
        /// <param name="enumType">The unity enum type to convert</param>
        /// <returns> Runtime Frame enum type</returns>
        private DataAccessModeEnum ConvertUnityDataAccessModeEnum(UnityDataAccessModeEnum enumType)
        {
            switch (enumType)
            {
                case UnityDataAccessModeEnum.exclusive:
                    return DataAccessModeEnum.Exclusive;

                case UnityDataAccessModeEnum.read:
                    return DataAccessModeEnum.Read;

                case UnityDataAccessModeEnum.readwrite:
                    return DataAccessModeEnum.ReadWrite;

                default:
                    throw new ApplicationException(string.Format(Resources.Err_Invalid_Data_Access_Mode_Type_Enum, enumType));
            }
        }
    }
}
