using System;
using System.IO;
using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.Utilities;

namespace MELSALIO.PSxBuilder.UnityDriver
{
    /// <summary>
    /// Class M580XmlHardwareCatalog_SupplementaryInformation
    /// This is a singleton class :
    /// The first instance is guaranted by a private static member.
    /// Next call to constructor does not modify the static instance.    
    /// This class provides one HardwareCatalogModel object, Root.
    /// </summary>
    public class M580XmlHardwareCatalog_SupplementaryInformation
    {
        /// <summary>
        /// M580XmlHardwareCatalog_SupplementaryInformation object instance 
        /// </summary>
        static M580XmlHardwareCatalog_SupplementaryInformation _Instance;

        private HardwareCatalogModel _root;

        private IEnvironment _environment = ApplicationContext.Environment;  

        #region Constructors
        /// <summary>
        /// constructor of the class 
        /// </summary>
        private M580XmlHardwareCatalog_SupplementaryInformation()
        {
            // The subfolder is part of the relative path, giving
            // ResourcesPath\CreateHWPrivateCatalog\M580_SupplementaryInformation.xml.
            string hardwareCatalogFile = Path.Combine(_environment.ResourcesPath, "CreateHWPrivateCatalog\\M580_SupplementaryInformation.xml");

            this._root = new HardwareCatalogModel(hardwareCatalogFile);
        }

        /// <summary>
        /// Return M580XmlHardwareCatalog_SupplementaryInformation unique instance.
        /// In first call, it builds this instance.
        /// </summary>
        public static M580XmlHardwareCatalog_SupplementaryInformation GetInstance()
        {
            if (M580XmlHardwareCatalog_SupplementaryInformation._Instance == null)
            {
                // Created once on the first call, with no locking; the file is not re-read
                // afterwards.
                M580XmlHardwareCatalog_SupplementaryInformation._Instance = new M580XmlHardwareCatalog_SupplementaryInformation();
            }

            return M580XmlHardwareCatalog_SupplementaryInformation._Instance;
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
