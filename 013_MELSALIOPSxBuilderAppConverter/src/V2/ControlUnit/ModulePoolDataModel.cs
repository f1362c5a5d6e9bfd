using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.Model;

namespace MELSALIO.PSxBuilder.AppConverter.V2.ControlUnit
{
    public class ModulePoolDataModel : DynamicPropertyList, IModulePool
    {
        private List<IModulePackage> _ModulePackageListDataModel;
        private string _name;

        /// <summary>
        /// Starts with an empty package list, so a new pool contributes nothing to island
        /// statistics.
        /// </summary>
        public ModulePoolDataModel() {
            _ModulePackageListDataModel = new List<IModulePackage>();
        }

        #region Element Lists
        [XmlIgnore]
        public List<IModulePackage> ModulePackageList { get => _ModulePackageListDataModel; set => _ModulePackageListDataModel = value; }

        /// <summary>
        /// The serializer copy casts each package to ModulePackageDataModel; any other
        /// IModulePackage implementation makes serialization throw.
        /// </summary>
        [XmlElement("ModulePackage")]
        public List<ModulePackageDataModel> SerializedModulePackageListDataModel { get => _ModulePackageListDataModel.Cast<ModulePackageDataModel>().ToList(); set => _ModulePackageListDataModel = value.Cast<IModulePackage>().ToList(); }
        #endregion
        
        #region Specific attributes - Getters / Setters
        /// <summary>
        /// The pool name is not written to XML and comes back null after deserialization.
        /// </summary>
        [XmlIgnore]
        public string Name
        {
            get => _name;
            set => _name = value;
        }
        #endregion
    }
}
