using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Interface.Plant;
using System;

namespace MELSALIO.PSxBuilder.ProductCatalog.Plant
{
	/// <summary>
	/// Object implementing the Module Pool.
	/// </summary>
	public class ModulePoolDataModel : DynamicPropertyList, IModulePool
    {
        public ModulePoolDataModel()
        {  
            _ModulePackageListDataModel = new List<IModulePackage>();
        }

        #region Properties

        /// <summary>
        /// Shared by both list properties; the serialized view is a converted copy, so adding to it
        /// does not change the pool.
        /// </summary>
        private List<IModulePackage> _ModulePackageListDataModel;  
		/// <summary>
        /// Gets or sets the list of module packages
		/// </summary>
		[XmlIgnore]
        public List<IModulePackage> ModulePackageList
        {
            get { return _ModulePackageListDataModel; }
            set { _ModulePackageListDataModel = value; }
        }

        
		/// <summary>
        /// Gets or sets the list of serialized module packages
        /// </summary>
		[XmlElement( "ModulePackage" )]
        public List<ModulePackageDataModel> SerializedModulePackageListDataModel
        {
            // Throws when an entry is not a ModulePackageDataModel, since XmlSerializer needs the
            // concrete type.
            get { return _ModulePackageListDataModel.Cast<ModulePackageDataModel>().ToList(); }
            set { _ModulePackageListDataModel = value.Cast<IModulePackage>().ToList(); }
        }

        /// <summary>
        /// Name of the module pool
        /// </summary>
		[XmlIgnore]
		public string Name
        {
            get;
            set;
        }

		#endregion Properties
    }
}
