/*
 * Holds an island configuration as a tree: an island owns segments, a segment owns modules and
 * accessories, and a module owns its own accessories. Each level keeps its children in an
 * interface-typed list for the rest of the program. It also exposes that list as a concrete-typed
 * array, which is what XmlSerializer reads and writes, because the interface lists are marked
 * XmlIgnore. Scalar values travel as XML attributes. Members marked XmlIgnore, such as selection
 * flags, keys and the resolved catalog module, exist only in memory and hold their default values
 * after a load.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V1.ControlUnit
{
	using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.Legacy;
	using System.Xml.Serialization;
	using System.Collections.Generic;
	using System.Linq;

	#region -IConf island-

	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
	public class Conf_Island : IConfIsland, ILocalizedItem
	{
		/// <summary>
		/// Must stay non-null for serialization, because SegmentSerialized calls Cast on it without
		/// a null check; the constructor and the SegmentSerialized setter both keep it non-null.
		/// </summary>
		private List<IConfSegment> _SegmentList;
		private string _areaName;
		private float _length;
		private int _nbModulesConfigured;
		private int _islandKey;

		public Conf_Island()
		{
			_SegmentList = new List<IConfSegment>();
		}

		[XmlIgnore]
		public List<IConfSegment> Segment
		{
			get { return _SegmentList; }
			set { _SegmentList = value; }
		}

		/// <summary>
		/// Serialization view of _SegmentList. The getter builds a fresh array on every call, so
		/// editing that array does not change the list, and Cast throws InvalidCastException if the
		/// list holds an IConfSegment that is not a Conf_Segment. The setter copies the incoming
		/// array into a new list and turns a null array (a file with no Segment elements) into an
		/// empty list.
		/// </summary>
		[XmlElement("Segment", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public Conf_Segment[] SegmentSerialized
		{
			get { return _SegmentList.Cast<Conf_Segment>().ToArray(); }
			set
			{
				if (value == null)
					_SegmentList = new List<IConfSegment>();
				else
					_SegmentList = new List<IConfSegment>(value.Cast<IConfSegment>());
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string AreaName { get { return _areaName; } set { _areaName = value; } }

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public float Length { get { return _length; } set { _length = value; } }

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int NbModulesConfigured { get { return _nbModulesConfigured; } set { _nbModulesConfigured = value; } }

		/// <summary>
		/// Not written to XML, so it reads 0 after deserialization until other code assigns it.
		/// </summary>
		[XmlIgnore]
		public int IslandKey { get { return _islandKey; } set { _islandKey = value; } }
	}

	#endregion

	#region -IConfSegment Class

	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
	public class Conf_Segment : IConfSegment
	{
		private List<IConfSTBModule> _ModuleList;
		private List<IConfAccessory> _AccessoryList;
		private bool _isSelected;
		private int _index;
		private float _length;
		private int _nbAuxPowerSupply;

		public Conf_Segment()
		{
			_ModuleList = new List<IConfSTBModule>();
			_AccessoryList = new List<IConfAccessory>();
		}

		[XmlIgnore]
		public bool IsSelected { get { return _isSelected; } set { _isSelected = value; } }

		[XmlIgnore]
		public List<IConfSTBModule> Module
		{
			get { return _ModuleList; }
			set { _ModuleList = value; }
		}

		/// <summary>
		/// Same array round trip as SegmentSerialized: every element of _ModuleList must be a
		/// Conf_STB_Module, and a missing set of Module elements gives an empty list.
		/// </summary>
		[XmlElement("Module", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public Conf_STB_Module[] ModuleSerialized
		{
			get { return _ModuleList.Cast<Conf_STB_Module>().ToArray(); }
			set
			{
				if (value == null)
					_ModuleList = new List<IConfSTBModule>();
				else
					_ModuleList = new List<IConfSTBModule>(value.Cast<IConfSTBModule>());
			}
		}

		[XmlIgnore]
		public List<IConfAccessory> Accessories
		{
			get { return _AccessoryList; }
			set { _AccessoryList = value; }
		}

		/// <summary>
		/// Accessory elements written directly under the segment; a null array becomes an empty
		/// list, and an item in _AccessoryList that is not a Conf_Accessory makes the getter throw.
		/// </summary>
		[XmlElement("Accessory", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public Conf_Accessory[] AccessoriesSerialized
		{
			get { return _AccessoryList.Cast<Conf_Accessory>().ToArray(); }
			set
			{
				if (value == null)
					_AccessoryList = new List<IConfAccessory>();
				else
					_AccessoryList = new List<IConfAccessory>(value.Cast<IConfAccessory>());
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int Index { get { return _index; } set { _index = value; } }

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public float Length { get { return _length; } set { _length = value; } }

		/// <summary>
		/// Not persisted, so it reads 0 after a load.
		/// </summary>
		[XmlIgnore]
		public int NbAuxPowerSupply { get { return _nbAuxPowerSupply; } set { _nbAuxPowerSupply = value; } }

	}

	#endregion

	#region -IConfSTBModule class-

	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
	public class Conf_STB_Module : IConfSTBModule, IItemWithConfAccessory
	{
		private List<IConfAccessory> _AccessoryList;
		private bool _isSelected;
		private string _pos;
		private string _ref;
		private string _description;
		private MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Module.ISTBModule _module;
		private string _ruggedizedReference;

		public Conf_STB_Module()
		{
			_AccessoryList = new List<IConfAccessory>();
		}

		[XmlIgnore]
		public bool IsSelected { get { return _isSelected; } set { _isSelected = value; } }

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string Pos { get { return _pos; } set { _pos = value; } }

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string Ref { get { return _ref; } set { _ref = value; } }

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string Description { get { return _description; } set { _description = value; } }

		[XmlIgnore]
		public List<IConfAccessory> Accessories
		{
			get { return _AccessoryList; }
			set { _AccessoryList = value; }
		}

		/// <summary>
		/// Accessories nested inside this module's own element; they are separate from the
		/// segment-level accessories above.
		/// </summary>
		[XmlElement("Accessory", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public Conf_Accessory[] AccessoriesSerialized
		{
			get { return _AccessoryList.Cast<Conf_Accessory>().ToArray(); }
			set
			{
				if (value == null)
					_AccessoryList = new List<IConfAccessory>();
				else
					_AccessoryList = new List<IConfAccessory>(value.Cast<IConfAccessory>());
			}
		}

		/// <summary>
		/// Catalog product matching Ref. It is never serialized, so after a load it is null until
		/// ConfigurationModelV3.UpdateModulesAfterLoad fills it in for modules on the distributed
		/// bus.
		/// </summary>
		[XmlIgnore]
		public MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Module.ISTBModule Module { get { return _module; } set { _module = value; } }

		/// <summary>
		/// Not persisted, so it is null after a load.
		/// </summary>
		[XmlIgnore]
		public string RuggedizedReference { get { return _ruggedizedReference; } set { _ruggedizedReference = value; } }

	}
	#endregion
}
