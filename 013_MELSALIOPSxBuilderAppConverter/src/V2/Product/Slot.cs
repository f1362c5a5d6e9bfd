using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Product
{
    /// <summary>
    /// Generic Slot Implementation
    /// </summary>
    public class Slot : ISlot
    {
        #region ISlot Members
        
        /// <summary>
        /// Gets or sets Position
        /// </summary>
        public int Position
        {
            // Position is stored as given; no range or uniqueness check against the rack's slot
            // count is made here.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets Supports Bus X
        /// </summary>
        public bool SupportsBusX
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets Supports Ethernet
        /// </summary>
        public bool SupportsEthernet
        {
            get;
            set;
        }
        

        /// <summary>
        /// Gets or sets the associated Module 
        /// </summary>
        [XmlIgnore]
        public IModulePackage AssociatedModule
        {
            // Excluded from XML so a saved slot keeps only its traits; the module placed in it
            // must be reattached after loading.
            get;
            set;
        }

        #endregion
    }
}
