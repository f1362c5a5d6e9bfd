/*
 * Keeps a module pool's packages in one live interface-typed list and exposes it twice: as
 * ModulePackageList for code, and as a concrete-typed list under the ModulePackage XML element.
 * When the pool is empty, the serialized getter hands out a pending buffer. On the next read of
 * either list property, TakePendingSerializedPackages appends whatever was added to that buffer to
 * the live list. Either setter discards the buffer. For example, if the buffer receives two
 * packages, the next ModulePackageList read returns those two.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Module;
using MELSALIO.PSxBuilder.AppConverter.V1.Product;
using MELSALIO.PSxBuilder.AppConverter.V1.Utilities;
using MELSALIO.PSxBuilder.AppConverter.V1.Utilities.Helpers;



namespace MELSALIO.PSxBuilder.AppConverter.V1.ControlUnit
{
    public class ModulePoolDataModel : ScopedObjectBase, IModulePool
    {
        private List<IModulePackage> _ModulePackageListDataModel;

        /// <summary>
        /// Null except after the serialized getter ran on an empty pool; either setter resets it to
        /// null.
        /// </summary>
        private List<ModulePackageDataModel> _PendingSerializedModulePackageList;

        /// <summary>
        /// Constructor
        /// </summary>
        public ModulePoolDataModel()
        {
            _ModulePackageListDataModel = new List<IModulePackage>();
        }

        /// <summary>
        /// Gets or sets the module package list.
        /// </summary>
        /// <value>
        /// List of IModulePackage.
        /// </value>
        [XmlIgnore]
        public List<IModulePackage> ModulePackageList
        {
            get
            {
                TakePendingSerializedPackages();
                return _ModulePackageListDataModel;
            }
            set
            {
                _PendingSerializedModulePackageList = null;
                _ModulePackageListDataModel = value;
            }
        }

        /// <summary>
        /// Leaves a null or empty buffer in place; otherwise it appends the buffer once and drops
        /// it, so the same packages are never added twice.
        /// </summary>
        private void TakePendingSerializedPackages()
        {
            if (_PendingSerializedModulePackageList == null || _PendingSerializedModulePackageList.Count == 0)
                return;
            _ModulePackageListDataModel.AddRange(_PendingSerializedModulePackageList);
            _PendingSerializedModulePackageList = null;
        }

        /// <summary>
        /// Gets or sets the serialized module package list.
        /// </summary>
        /// <value>
        /// List of ModulePackageDataModel.
        /// </value>
        [XmlElement("ModulePackage")]
        public List<ModulePackageDataModel> SerializedModulePackageListDataModel
        {
            get
            {
                TakePendingSerializedPackages();
                if (_ModulePackageListDataModel.Count == 0)
                {
                    // Packages added to this list are taken into the pool on the next access.
                    _PendingSerializedModulePackageList = new List<ModulePackageDataModel>();
                    return _PendingSerializedModulePackageList;
                }
                // Returns a copy, so additions to it are lost when the pool is non-empty; any
                // package that is not a ModulePackageDataModel makes Cast throw.
                return _ModulePackageListDataModel.Cast<ModulePackageDataModel>().ToList();
            }
            set
            {
                _PendingSerializedModulePackageList = null;
                _ModulePackageListDataModel = (value.Cast<IModulePackage>()).ToList();
            }
        }

        /// <inheritdoc cref="IModulePool.Name" />
        [XmlIgnore]
        public string Name { get; set; }
    }
}
