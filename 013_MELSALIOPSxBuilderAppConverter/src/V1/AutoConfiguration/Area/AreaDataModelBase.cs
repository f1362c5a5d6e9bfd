using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V1.AutoConfiguration.Category;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.MetaModel;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.PlantConfiguration;
using MELSALIO.PSxBuilder.AppConverter.V1.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V1.AutoConfiguration.Area
{
	/// <summary>
	/// The implementation of the interface IAreaConfiguration,  all specific area configuration data model classes 
	/// derive from this AreaDataModelBase class. 
	/// 
	/// It provides a common base that represents an area configuration data model, holds all the functions common 
	/// between different area configuration types.  
	/// </summary>
	[Serializable]
	public abstract class AreaDataModelBase : ScopedObjectBase, IAreaConfiguration
	{
		private IAreaMetaModel _areaDefinition;
		private string _description;
		private List<ICategoryGroupConfiguration> _groups = new List<ICategoryGroupConfiguration>();
		/// <summary>
		/// Built lazily by GetCategories and never cleared, so groups replaced later through
		/// SerializableCategoryGroups do not show up in it.
		/// </summary>
		private List<ICategoryConfiguration> _allCategories = null;

		/// <summary>
		/// Creates an AreaDataModel based on its area definition, which is essentially an area template.
		/// Such as a LocaAreaMetaModel instance, a DistributedAreaMetaModel instance, or a RemtoeAreaMetaModel instance.
		/// </summary>
		/// <param name="areaDefinition"></param>
		protected AreaDataModelBase(IAreaMetaModel areaDefinition)
		{
			_areaDefinition = areaDefinition;
			foreach (ICategoryGroupMetaModel groupDefinition in _areaDefinition.CategoryGroupDefinitions)
			{
				// Group definitions that do not support this area's interface type are left out,
				// so each area only gets the groups meant for its kind.
				if (!groupDefinition.SupportedAreaModelInterfaceTypes.Contains(areaDefinition.ModelInterfaceType))
				{
					continue;
				}

				_groups.Add(new CategoryGroupConfigurationDataModel(this, groupDefinition));
			}
			// Reset runs after all groups are added so every group starts from its default values.
			this.Reset();
		}

		/// <summary>
		/// Class constructor needed for serialization.
		/// </summary>
		protected AreaDataModelBase()
		{
		}

		/// <summary>
		/// Gets and sets the area's ID
		/// </summary>
		public int Id { get; set; }

		/// <summary>
		/// Gets and sets the area's IslandId
		/// </summary>
		public int IslandId { get; set; }

		/// <summary>
		/// Gets and sets the area's host control unit.
		/// </summary>
		[XmlIgnore()]
		public IControlUnitConfiguration ControlUnit { get; set; }

		/// <summary>
		/// The area description (meta data) that matches this area.
		/// </summary>
		[XmlIgnore()]
		public IAreaMetaModel AreaDefinition
		{
			get
			{
				return _areaDefinition;
			}
			protected set
			{
				_areaDefinition = value;
			}
		}

		/// <summary>
		/// Gets or sets the name of the area.
		/// </summary>
		[XmlIgnore()]
		public string Name
		{
			get
			{
				// Returns an empty string when the AreaName category or field is missing, or when
				// the value is not a string.
				try
				{
					return (string)this.GetCategory("AreaName").GetField("AreaName").GetValue();
				}
				catch
				{
					return string.Empty;
				}
			}
			set
			{
				// A missing AreaName category or field makes the setter do nothing, with no error.
				try
				{
					this.GetCategory("AreaName").GetField("AreaName").SetValue(value);
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Gets or sets the description of the area.
		/// </summary>
		[XmlIgnore()]
		public string Description
		{
			get
			{
				return _description;
			}
			set
			{
				_description = value;
			}
		}

		/// <summary>
		/// Gets all the area's category groups.
		/// </summary>
		[XmlIgnore()]
		public IEnumerable<ICategoryGroupConfiguration> CategoryGroups
		{
			get
			{
				return _groups;
			}
		}

		/// <summary>
		/// Gets and sets the count of digital channels used by all the fields in this area.
		/// </summary>
		[XmlIgnore()]
		public int DigitalChannelReserve
		{
			get;
			set;
		}

		/// <summary>
		/// Gets and sets the count of analogic channels used by all the fields in this area.
		/// </summary>
		[XmlIgnore()]
		public int AnalogicChannelReserve
		{
			get;
			set;
		}

		/// <summary>
		/// Gets all the field configured in this area.
		/// </summary>
		[XmlIgnore()]
		public IEnumerable<IAbstractField> Fields
		{
			get
			{
				// Builds a new list on each call, so callers get a snapshot and changing it leaves
				// the area alone.
				List<IAbstractField> result = new List<IAbstractField>();

				foreach (ICategoryGroupConfiguration categoryGroup in _groups)
				{
					foreach (ICategoryConfiguration category in categoryGroup.Categories)
					{
						result.AddRange(category.Fields);
					}
				}

				return result;
			}
		}

		/// <summary>
		/// Gets and/or sets all the area's category groups.
		/// </summary>
		[XmlElement("CategoryGroup")]
		public object[] SerializableCategoryGroups
		{
			get
			{
				// Exposed as object[] so the XML serializer can handle the concrete group types
				// behind the interface.
				return _groups.ToArray();
			}

			set
			{
				// Throws when the value holds something other than ICategoryGroupConfiguration, or
				// when value is null.
				_groups = new List<ICategoryGroupConfiguration>(value.Cast<ICategoryGroupConfiguration>());

				// Every loaded group is pointed back at this area, because the back reference is
				// not part of the XML.
				foreach (ICategoryGroupConfiguration group in _groups)
				{
					group.Area = this;
				}
			}
		}

		/// <summary>
		/// Gets a matching category group (by its key value) in this area.
		/// </summary>
		/// <param name="categoryGroupKey"></param>
		/// <returns></returns>
		public ICategoryGroupConfiguration GetCategoryGroup(string categoryGroupKey)
		{
			// Groups without a Definition are skipped; CompareTo is culture-sensitive, and a null
			// key would throw.
			ICategoryGroupConfiguration categoryGroup = _groups.Find(item => (item.Definition != null) && (item.Definition.Key.CompareTo(categoryGroupKey) == 0));

			if (categoryGroup == null)
			{
				// Uses Name, so the message shows an empty area name when AreaName cannot be read.
				throw new System.ArgumentException(System.String.Format("The key [{0}] does not match any category group in area [{1}].", categoryGroupKey, this.Name));
			}

			return categoryGroup;
		}

		/// <summary>
		/// Gets a matching category (by its key value) in this area.
		/// </summary>
		/// <param name="categoryKey"></param>
		/// <returns></returns>
		public ICategoryConfiguration GetCategory(string categoryKey)
		{
			foreach (ICategoryGroupConfiguration categoryGroup in _groups)
			{
				ICategoryConfiguration category = categoryGroup.Categories.FirstOrDefault(item => (item.Definition != null) && (item.Definition.Key.CompareTo(categoryKey) == 0));

				if (category != null)
				{
					return category;
				}
			}

			// Throws rather than returning null; use HasCategory first when the key may be
			// missing.
			throw new System.ArgumentException(System.String.Format("The key [{0}] does not match any category in this area.", categoryKey));
		}

		/// <summary>
		/// Determines if this area contains a matching category (by its key value);
		/// </summary>
		/// <param name="categoryKey"></param>
		/// <returns></returns>
		public bool HasCategory(string categoryKey)
		{
			foreach (ICategoryGroupConfiguration categoryGroup in _groups)
			{
				ICategoryConfiguration category = categoryGroup.Categories.FirstOrDefault(item => (item.Definition != null) && (item.Definition.Key.CompareTo(categoryKey) == 0));

				if (category != null)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Returns a list of all the categories configured in this area.
		/// </summary>
		/// <returns></returns>
		public IEnumerable<ICategoryConfiguration> GetCategories()
		{
			if (_allCategories == null)
			{
				_allCategories = new List<ICategoryConfiguration>();
				foreach (ICategoryGroupConfiguration group in _groups)
					_allCategories.AddRange(group.Categories);
			}
			return _allCategories;
		}

		/// <summary>
		/// Finds a matching field (via its full name, eg: "Category.Field") in this area.
		/// </summary>
		/// <param name="fullFieldName"></param>
		/// <param name="foundField"></param>
		/// <returns></returns>
		public bool TryFindField(System.String fullFieldName, out IAbstractField foundField)
		{
			foundField = null;

			// "Cat.Field" splits to 2 parts; "Cat..Field" also gives 2 because empty entries are
			// dropped, while "A.B.C" gives 3 and returns false.
			string[] ids = fullFieldName.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);

			if (ids.Length != 2)
			{
				return false;
			}

			// An unknown category returns false.
			if (!this.HasCategory(ids[0]))
			{
				return false;
			}

			return this.GetCategory(ids[0]).TryGetField(ids[1], out foundField);
		}

		/// <summary>
		/// Resets this area to its default state.
		/// </summary>
		public void Reset()
		{
			foreach (ICategoryGroupConfiguration group in _groups)
			{
				group.Reset();
			}
		}
	}
}
