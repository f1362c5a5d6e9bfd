using System;
using System.IO;
using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.Utilities;

namespace MELSALIO.PSxBuilder.UnityDriver
{
    /// <summary>
     /// Class M340XmlHardwareCatalog_SupplementaryInformation
     /// This is a singleton class :
     /// The first instance is guaranted by a private static member.
     /// Next call to constructor does not modify the static instance.
     /// This class provides one HardwareCatalogModel object, Root.
     /// </summary>
    public class M340XmlHardwareCatalog_SupplementaryInformation
    {
        /// <summary>
        /// M340XmlHardwareCatalog_SupplementaryInformation object instance 
        /// </summary>
        static M340XmlHardwareCatalog_SupplementaryInformation _Instance;
        
        private HardwareCatalogModel _root;

        private IEnvironment _environment = ApplicationContext.Environment;  

        #region Constructors
        /// <summary>
        /// constructor of the class 
        /// </summary>
        private M340XmlHardwareCatalog_SupplementaryInformation()
        {
            // The relative path includes a subfolder with a backslash separator, so Path.Combine
            // yields ResourcesPath\CreateHWPrivateCatalog\M340_SupplementaryInformation.xml.
            string hardwareCatalogFile = Path.Combine(_environment.ResourcesPath, "CreateHWPrivateCatalog\\M340_SupplementaryInformation.xml");

            this._root = new HardwareCatalogModel(hardwareCatalogFile);
        }

        /// <summary>
        /// Return M340XmlHardwareCatalog_SupplementaryInformation unique instance.
        /// In first call, it builds this instance.
        /// </summary>
        public static M340XmlHardwareCatalog_SupplementaryInformation GetInstance()
        {
            if (M340XmlHardwareCatalog_SupplementaryInformation._Instance == null)
            {
                // Built only once on the first call, without locking; later calls return the same
                // model even if the file changes.
                M340XmlHardwareCatalog_SupplementaryInformation._Instance = new M340XmlHardwareCatalog_SupplementaryInformation();
            }

            return M340XmlHardwareCatalog_SupplementaryInformation._Instance;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Return the HardwareCatalogModel object.
        /// </summary>
        public HardwareCatalogModel Root
        {
            get
            {
                return _root;
            }
        }
        #endregion
    }
}
