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
        // Packages added by the serializer to the list handed out by the serialized view.
        private List<ModulePackageDataModel> _PendingModulePackageList;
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
        public List<IModulePackage> ModulePackageList
        {
            get { if (_PendingModulePackageList != null) { _ModulePackageListDataModel.AddRange(_PendingModulePackageList); _PendingModulePackageList = null; } return _ModulePackageListDataModel; }
            set { _PendingModulePackageList = null; _ModulePackageListDataModel = value; }
        }

        /// <summary>
        /// The serializer copy casts each package to ModulePackageDataModel; any other
        /// IModulePackage implementation makes serialization throw. While empty, the copy is kept so
        /// that packages added to it are picked up.
        /// </summary>
        [XmlElement("ModulePackage")]
        public List<ModulePackageDataModel> SerializedModulePackageListDataModel
        {
            get { var list = ModulePackageList.Cast<ModulePackageDataModel>().ToList(); _PendingModulePackageList = list.Count == 0 ? list : null; return list; }
            set { _PendingModulePackageList = null; _ModulePackageListDataModel = value.Cast<IModulePackage>().ToList(); }
        }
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
