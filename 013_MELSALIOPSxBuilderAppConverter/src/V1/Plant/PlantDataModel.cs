/*
 * Describes a plant for XmlSerializer under a Plant root: a name, the names of its control network
 * and software configuration profiles, and a list of control unit file entries. The live network,
 * configuration, control units and property list are marked XmlIgnore and are not written. The
 * file entries go through SerializedControlUnitManifests, which converts between the interface
 * list and a concrete array. The constructor creates a default network and configuration, and
 * their setters ignore null, so both stay non-null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Internal;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V1.Utilities;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Model;
using MELSALIO.PSxBuilder.AppConverter.V1.ControlUnit;
using MELSALIO.PSxBuilder.AppConverter.V1.Profile;
using System.Xml;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Plant
{
    [XmlRoot("Plant")]
    public class PlantDataModel : IPlant, IScopedObject, IDataModel
    {
        #region IncludedProfiles
        private String _ControlNetworkProfileName;
        private String _SoftwareConfigurationProfileName;
        #endregion

        private List<IControlUnit> _controlUnits = new List<IControlUnit>();
        private List<IControlUnitFileInfo> _controlUnitManifests = new List<IControlUnitFileInfo>();

        private ISoftwareConfiguration _SoftwareConfiguration = null;
        private IControlNetwork _ControlNetwork = null;

        public PlantDataModel()
        {
            _SoftwareConfiguration = new ControlUnit.SoftwareConfiguration();
            _ControlNetwork = new ControlUnit.ControlNetwork();
        }

        /// <summary>
        /// With no Xml attribute, XmlSerializer writes FileHash and Version as child elements.
        /// </summary>
        public string FileHash
        {
            get
            {
                return this.fileHash;
            }

            set
            {
                this.fileHash = value;
            }
        }

        public string Version
        {
            get
            {
                return this.version;
            }

            set
            {
                this.version = value;
            }
        }

        #region IPlant Implementation

        
        private string name;
        [XmlElement]
        public String Name
        {
            get { return name; }
            set { name = value;}
        }

        [XmlIgnore]
        public IControlNetwork ControlNetwork
        {
            get
            {
                return _ControlNetwork;
            }
            set
            {
                // A null value is ignored, so the constructor's default network is kept; the same
                // rule holds for SoftwareConfiguration.
                if (value != null) _ControlNetwork = value;
            }
        }

        [XmlElement]
        public String ControlNetworkProfileName
        {
            get
            {
                return _ControlNetworkProfileName;
            }
            set
            {
                _ControlNetworkProfileName = value;
            }
        }

        [XmlIgnore]
        public ISoftwareConfiguration SoftwareConfiguration
        {
            get
            {
                return _SoftwareConfiguration;
            }
            set
            {
                if (value != null) _SoftwareConfiguration = value;
            }
        }

        [XmlElement]
        public String SoftwareConfigurationProfileName
        {
            get
            {
                return _SoftwareConfigurationProfileName;
            }
            set
            {
                _SoftwareConfigurationProfileName = value;
            }
        }

        /// <summary>
        /// Getter only and ignored by XmlSerializer, so control units are neither read from nor
        /// written to the file; callers fill this list in place.
        /// </summary>
        [XmlIgnore]
        public List<IControlUnit> ControlUnits
        {
            get
            {
                return _controlUnits;
            }
        }

        [XmlIgnore]
        public List<IControlUnitFileInfo> ControlUnitManifests
        {
            get
            {
                return _controlUnitManifests;
            }

            // Accepts any list, including null; SerializedControlUnitManifests enumerates this
            // list when the plant is written.
            set
            {
                _controlUnitManifests = value;
            }
        }
        
        private string fileHash;

        private string version;

        [XmlArray("ControlUnits")]
        public ControlUnitFileInfoDataModel[] SerializedControlUnitManifests {
            get
            {  
                // Cast throws InvalidCastException if any entry is an IControlUnitFileInfo other
                // than ControlUnitFileInfoDataModel, so only that type can be saved. For example,
                // two data model entries give a two-element ControlUnits array.
                return _controlUnitManifests.Cast<ControlUnitFileInfoDataModel>().ToArray();
            }
            set
            {
                // A missing array yields an empty list. Otherwise the entries are copied into a
                // new list, so the array passed in is not kept.
                if (value == null)
                    _controlUnitManifests = new List<IControlUnitFileInfo>();
                else
                    _controlUnitManifests = new List<IControlUnitFileInfo>(value);
            }
        }

        #endregion
        /// <summary>
        /// Not initialized here, so PropertyList is null until assigned.
        /// </summary>
        List<IProperty> propertyList;
        [XmlIgnore]
        public List<IProperty> PropertyList { get => this.propertyList; set => this.propertyList = value; }

        public String GetPropertyValue(String propertyName)
        {
           
            return null;
        }

        public TType GetPropertyValue<TType>(String propertyName)
        {
            
            return default(TType);
        }
    }
}
