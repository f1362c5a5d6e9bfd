/*
 * Holds one segment of an island: its modules and accessories, each kept in a list typed by
 * interface for code and mirrored as an array of concrete classes for XmlSerializer, which writes
 * them as repeated Module and Accessory elements. Index and Length are saved as attributes.
 * IsSelected and NbAuxPowerSupply are marked XmlIgnore and so return to their defaults after
 * reload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.Interface.Plant.Legacy;
using MELSALIO.PSxBuilder.Interface.Product.Module;

namespace MELSALIO.PSxBuilder.ConfigurationBuilder.DataModel
{
    /// <summary>
    /// V2
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class Conf_Segment : IConfSegment
    {
        #region Constructors

        public Conf_Segment()
        {
            // Both lists start empty, so the serialized getters can run on a new segment.
            _ModuleList = new List<IConfSTBModule>();
            _AccessoryList = new List<IConfAccessory>();
        }

        #endregion

        #region Properties
        [XmlIgnore]
        public bool IsSelected { get; set; }
        private List<IConfSTBModule> _ModuleList;

        [XmlIgnore]
        public List<IConfSTBModule> Module
        {
            get { return _ModuleList; }
            set
            {
                // Assign a list, not null: this setter stores the value as given, and
                // ModuleSerialized's Cast throws ArgumentNullException on a null source.
                _ModuleList = value;
            }

        }

        [XmlElement("Module", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Conf_STB_Module[] ModuleSerialized
        {
            get
            {
                // Every module must be a Conf_STB_Module, or Cast throws InvalidCastException
                // during saving.
                return _ModuleList.Cast<Conf_STB_Module>().ToArray();
            }

            set
            {
                // A null array is replaced by an empty list; a non-null one is copied into a new
                // list.
                if (value == null)
                {
                    _ModuleList = new List<IConfSTBModule>();
                }
                else
                {
                    _ModuleList = new List<IConfSTBModule>(value.Cast<IConfSTBModule>());
                }
            }
        }

        private List<IConfAccessory> _AccessoryList;

        [XmlIgnore]
        public List<IConfAccessory> Accessories
        {
            get { return _AccessoryList; }
            set
            {
                _AccessoryList = value;
            }
        }

        [XmlElement("Accessory", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Conf_Accessory[] AccessoriesSerialized
        {
            get
            {
                return _AccessoryList.Cast<Conf_Accessory>().ToArray();
            }

            set
            {
                if (value == null)
                {
                    _AccessoryList = new List<IConfAccessory>();
                }
                else
                {
                    _AccessoryList = new List<IConfAccessory>(value.Cast<IConfAccessory>());
                }
            }
        }


        /// <summary>
        /// Segment Number
        /// </summary>
        [XmlAttribute]
        public int Index { get; set; }

        /// <summary>
        /// Segment length
        /// </summary>
        [XmlAttribute]
        public float Length { get; set; }

        [XmlIgnore]
        public int NbAuxPowerSupply { get; set; }
        #endregion

    }
}
