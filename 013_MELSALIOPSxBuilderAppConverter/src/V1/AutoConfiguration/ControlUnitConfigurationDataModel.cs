/*
 * Forms the root of a control unit's auto-configuration: a CPU reference, the version, the file
 * hash, dirty and error flags, and the list of areas. Areas are added through AddArea, which
 * limits how many there are per area metamodel through CanAddArea and sets each area's ControlUnit
 * back link. On load, SerializableAreas replaces the list and restores those links. GetLocalArea
 * and GetRemoteAreas sort the areas by the interface they implement. Only the string CPUReference
 * is serialized; the CPU module object is XmlIgnore.
 */
#region AutoConfigurationModels

using System;
using System.Collections.Generic;
using System.Linq;

using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.MetaModel;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.PlantConfiguration;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Model;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Module;
using MELSALIO.PSxBuilder.AppConverter.V1.Product;

using IScopedObject = MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.IScopedObject;

#region AutoConfigurationModels.AutoConfiguration

namespace MELSALIO.PSxBuilder.AppConverter.V1.AutoConfiguration
{
    /// <summary>
    /// Control unit definition class
    /// </summary>
    [Serializable]
    public class ControlUnitConfigurationDataModel : ScopedObjectBase, IControlUnitConfiguration, IDataModel
    {
        private IMXXModule _centralProcessUnit = null;
        private string _CPUReference = null;
        private bool _isDirty = false;
        private bool _isErroneous = false;
        private List<IAreaConfiguration> _areas = new List<IAreaConfiguration>();
        private object _localAreaDetected = null;
        private string _FileHash = null;
        private string _Version = null;
        private bool _RequiresGeneration = false;

        public ControlUnitConfigurationDataModel()
        {
        }

        #region IControlUnit Members
        public string FileHash
        {
            get { return _FileHash; }
            set { _FileHash = value; }
        }
        [System.Xml.Serialization.XmlAttribute("Version")]
        public string Version
        {
            get { return _Version; }
            set { _Version = value; }
        }
        public bool RequiresGeneration
        {
            get { return _RequiresGeneration; }
            set { _RequiresGeneration = value; }
        }

        /// <summary>
        /// Checks whether another area instance can be added to the control unit or not, 
        /// based on the existing entries and on the maximum count of
        /// the areas objects instances allowed.
        /// </summary>
        /// <param name="areaType">Type of the area which is expected to be added</param>
        /// <returns>True if another area of the specified type can be added</returns>
        public bool CanAddArea(IAreaMetaModel areaType)
        {
            if (null == areaType)
                throw new ArgumentNullException("areaType");

            // Counts the areas already present that are instances of the metamodel's interface
            // type, so subtypes count too. For example, with MaximumCount 1 and one matching area
            // present, count is 1 and 1 < 1 is false.
            int count = _areas.Count(a => areaType.ModelInterfaceType.IsInstanceOfType(a));

            return (count < areaType.MaximumCount);
        }

        public void AddArea(IAreaConfiguration area)
        {
            if (null == area)
                throw new System.ArgumentNullException("area", "Cannot add a null area");

            // An area over the limit is dropped without an exception, so callers that need to know
            // must call CanAddArea first.
            if (this.CanAddArea(area.AreaDefinition))
            {
                area.ControlUnit = this;
                _areas.Add(area);
            }
        }

        public void RemoveArea(IAreaConfiguration area)
        {
            if (null == area)
                throw new System.ArgumentNullException("area", "Cannot remove a null area");

            // Remove takes out only the first matching entry; an area not in the list throws
            // ArgumentException.
            if (!_areas.Remove(area))
                throw new System.ArgumentException("area", "The specified area was not found in this control unit.");
        }

        public IAreaConfiguration GetLocalArea()
        {
            // Single throws InvalidOperationException when there is no local area or more than
            // one.
            return _areas.Single(a => (a is ILocalAreaConfiguration));
        }

        public IEnumerable<IAreaConfiguration> GetRemoteAreas()
        {
            // FindAll returns a new list, so changing it does not change the control unit's areas.
            return _areas.FindAll(a => (a is IRemoteAreaConfiguration));
        }

        [System.Xml.Serialization.XmlAttribute]
        public bool IsDirty
        {
            get { return _isDirty; }
            set
            {
                _isDirty = value;
                // Clearing the dirty flag also clears the error flag, while setting it to true
                // leaves IsErroneous unchanged. As a result, setting IsDirty to false after
                // IsErroneous to true loses the error.
                if (!_isDirty)
                    _isErroneous = false;
            }
        }

        [System.Xml.Serialization.XmlAttribute]
        public bool IsErroneous
        {
            get { return _isErroneous; }
            set { _isErroneous = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public IMXXModule CPU
        {
            get { return _centralProcessUnit; }
            set { _centralProcessUnit = value; }
        }

        /// <summary>
        /// Only this reference string is saved, as the attribute "CentralProcessUnit"; the CPU
        /// module object has to be resolved from it separately.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("CentralProcessUnit")]
        public string CPUReference
        {
            get { return _CPUReference; }
            set { _CPUReference = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public IEnumerable<IAreaConfiguration> Areas
        {
            get { return _areas; }
        }

        [System.Xml.Serialization.XmlElement("Local")]
        public object LocalArea
        {
            get
            {
                // Returns null unless a "Local" element was read, so the element is written back
                // only for a configuration that was loaded with it.
                return _localAreaDetected;
            }
            set
            {
                // Only records that a local area element was present
                if (value == null)
                    return;

                // The content of the element is discarded; a fresh placeholder object records only
                // that the element was there.
                _localAreaDetected = new object();
            }
        }

        [System.Xml.Serialization.XmlElement("Area")]
        public object[] SerializableAreas
        {
            get { return _areas.ToArray(); }
            set
            {
                // A null input leaves the existing areas in place.
                if (value == null)
                    return;

                // Replaces the list; an element that is not an IAreaConfiguration throws
                // InvalidCastException.
                _areas = new List<IAreaConfiguration>(value.Cast<IAreaConfiguration>());
                foreach (var currentArea in _areas)
                    currentArea.ControlUnit = this;
            }
        }
        #endregion
    };
}
#endregion
#endregion
