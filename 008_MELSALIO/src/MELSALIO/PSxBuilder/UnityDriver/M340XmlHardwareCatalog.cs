using System.IO;
using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.Utilities;

namespace MELSALIO.PSxBuilder.UnityDriver
{
   /// <summary>
    /// Class M340XmlHardwareCatalog
    /// This is a singleton class :
    /// The first instance is guaranted by a private static member.
    /// Next call to constructor does not modify the static instance.
    /// This class provides one HardwareCatalogModel object, Root.
    /// </summary>
    public class M340XmlHardwareCatalog
    {
        /// <summary>
        /// M340XmlHardwareCatalog object instance 
        /// </summary>
        static M340XmlHardwareCatalog _Instance;

        private HardwareCatalogModel _root;

        private IEnvironment _environment = ApplicationContext.Environment;         

        #region Constructors
        /// <summary>
        /// constructor of the class 
        /// </summary>
        private M340XmlHardwareCatalog()
        {
            // The file name is resolved under the application resources path; HardwareCatalogModel
            // loads it once, on the first GetInstance call.
            string hardwareCatalogFile = Path.Combine(_environment.ResourcesPath, "Sizer_PrivateHWCat_M340.xml");

            this._root = new HardwareCatalogModel(hardwareCatalogFile);
        }

        /// <summary>
        /// Return M340XmlHardwareCatalog unique instance.
        /// In first call, it builds this instance.
        /// </summary>
        public static M340XmlHardwareCatalog GetInstance()
        {
            if (M340XmlHardwareCatalog._Instance == null)
            {
                // Lazy creation with no lock, so it is not thread safe; the catalog file is parsed
                // only on the first call.
                M340XmlHardwareCatalog._Instance = new M340XmlHardwareCatalog();
            }

            return M340XmlHardwareCatalog._Instance;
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
