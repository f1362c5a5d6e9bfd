using System;
using System.IO;
using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.Utilities;

namespace MELSALIO.PSxBuilder.UnityDriver
{
    /// <summary>
    /// Class M580XmlHardwareCatalog
    /// This is a singleton class :
    /// The first instance is guaranted by a private static member.
    /// Next call to constructor does not modify the static instance.
    /// This class provides one HardwareCatalogModel object, Root.
    /// </summary>
    public class M580XmlHardwareCatalog
    {
        /// <summary>
        /// M580XmlHardwareCatalog object instance 
        /// </summary>
        static M580XmlHardwareCatalog _Instance;

        private HardwareCatalogModel _root;       

        private IEnvironment _environment = ApplicationContext.Environment;         

        #region Constructors
        /// <summary>
        /// constructor of the class 
        /// </summary>
        private M580XmlHardwareCatalog()
        {
            // The catalog comes from the resources path; HWPrivateCatalog also uses this model to
            // recognise M580 CPU references.
            string hardwareCatalogFile = Path.Combine(_environment.ResourcesPath,"Sizer_PrivateHWCat_M580.xml");

            this._root = new HardwareCatalogModel(hardwareCatalogFile);
        }

        /// <summary>
        /// Return M580XmlHardwareCatalog unique instance.
        /// In first call, it builds this instance.
        /// </summary>
        public static M580XmlHardwareCatalog GetInstance()
        {
            if (M580XmlHardwareCatalog._Instance == null)
            {
                 // Lazy creation with no lock; concurrent first calls could each build an instance
                 // and each parse the file.
                 M580XmlHardwareCatalog._Instance = new M580XmlHardwareCatalog();
            }

            return M580XmlHardwareCatalog._Instance;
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
