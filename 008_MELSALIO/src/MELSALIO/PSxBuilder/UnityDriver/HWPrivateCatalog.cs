using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Resources;

namespace MELSALIO.PSxBuilder.UnityDriver
{
    public class HWPrivateCatalog
    {
        /// <summary>
        /// Constant given by {CPUInfos.CPUFamily] value.
        /// Return the CPUFamily of CPU
        /// </summary>
        private const string FAMILY_M580 = "M580";
        /// <summary>
        /// The M340 family is identified by this family name string, not by "M340".
        /// </summary>
        private const string FAMILY_M340 = "Micro Basic";

        /// <summary>
        /// Private member Sigleton
        /// </summary>
        static HWPrivateCatalog _Instance = null;
        
        /// <summary>
        /// Private members
        /// </summary>
        private M340XmlHardwareCatalog _M340HWPrivateCat;
        private M580XmlHardwareCatalog _M580HWPrivateCat;
        private HardwareCatalogModel _currentHWPrivateCat;
        private static readonly ILogger log = ApplicationContext.Logger;

        /// <summary>
        /// Both catalogs are loaded eagerly, and M580 is the default current catalog until a family
        /// is set.
        /// </summary>
        public HWPrivateCatalog()
        {
            this._M340HWPrivateCat = M340XmlHardwareCatalog.GetInstance();
            this._M580HWPrivateCat = M580XmlHardwareCatalog.GetInstance();

            this._currentHWPrivateCat = this._M580HWPrivateCat.Root;
        }

        /// <summary>
        /// Return instance of HWPrivateCatalog
        /// </summary>
        public static HWPrivateCatalog GetInstance()
        {
            // Lazy singleton with no locking; two threads calling at the same time could each
            // create an instance.
            if (HWPrivateCatalog._Instance == null)
            {
                HWPrivateCatalog._Instance = new HWPrivateCatalog();
            }

            return HWPrivateCatalog._Instance;
        }
        public HardwareCatalogModel M580HWPrivateCat
        {
            get
            {
                return this._M580HWPrivateCat.Root;
            }
        }

        /// <summary>
        /// Set the current hw private catalog model
        /// </summary>
        public HardwareCatalogModel currentHWPrivateCat
        {
            get
            {
                return _currentHWPrivateCat;
            }
            set
            {
                _currentHWPrivateCat = value;
            }
        }

        /// <summary>
        /// This method sets the Device catalog from the cpufamily.
        /// </summary>
        /// <param name="CPUFamily"></param>
        public void SetCPUFamily(string CPUFamily)
        {
            switch (CPUFamily)
            {
                case FAMILY_M580:
                    _currentHWPrivateCat = this._M580HWPrivateCat.Root;
                    break;
                case FAMILY_M340:
                    _currentHWPrivateCat = this._M340HWPrivateCat.Root;
                    break;
                default:
                    // An unknown family sets the current catalog to null, so callers must handle a
                    // null result.
                    _currentHWPrivateCat = null;
                    break;
            }
        }

        /// <summary>
        /// This method sets the suitable HW private catalog from a CPU reference.
        /// </summary>
        /// <param name="reference"></param>
        public HardwareCatalogModel  SetSuitableCatalogFromCPUReference(string reference)
        {
            Device dev = new Device();
            try
            {
                // Any reference the M580 catalog does not recognise, including one whose lookup
                // throws, falls back to M340 rather than null.
                if (this._M580HWPrivateCat.Root.GetCPUInfo(reference, dev))
                {
                    SetCPUFamily(HWPrivateCatalog.FAMILY_M580);
                }
                else
                {
                    SetCPUFamily(HWPrivateCatalog.FAMILY_M340);
                }
            }
            catch
            {
                SetCPUFamily(HWPrivateCatalog.FAMILY_M340);
            }

            return _currentHWPrivateCat;
            
        }
    }
}
