using System.Diagnostics;
using System.Linq;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.MetaModel;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.PlantConfiguration;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;

namespace MELSALIO.PSxBuilder.AppConverter.V1.AutoConfiguration
{
	/// <summary>
	/// Interacts with one instance of an ControlUnitConfigurationDataModel, which holds all areas.
	/// </summary>
	public class AutomaticConfigurationModel
	{
		/// <summary>
		/// The format to use for naming new clone area.
		/// </summary>
		public const string CLONED_AREA_PREFIX_FORMAT = " - Copy {0}";

		/// <summary>
		/// Creates a new control unit configuration data model.
		/// </summary>
		/// <param name="initialize"></param>
		/// <returns></returns>
		public ControlUnitConfigurationDataModel New(bool initialize = false)
		{
			return new ControlUnitConfigurationDataModel();
		}

		/// <summary>
		/// Copies a control unit configuration data model based on an existing one.
		/// </summary>
		/// <param name="source"></param>
		/// <returns></returns>
		public ControlUnitConfigurationDataModel Copy(IControlUnitConfiguration source)
		{
			Debug.Assert(!(source == null));

			ControlUnitConfigurationDataModel myNewConfiguration = new ControlUnitConfigurationDataModel();

			foreach (IAreaConfiguration area in source.Areas)
			{
				// Keeps each area's current name, since CopyConfigurationArea renames the copy to
				// the name it is given.
				myNewConfiguration.AddArea(this.CopyConfigurationArea(area, area.Name));
			}

			// CPU is assigned after the areas, as a reference and not a copy.
			myNewConfiguration.CPU = source.CPU;

			return myNewConfiguration;
		}

		/// <summary>
		/// Copies all the configurations in an source area to a new area.
		/// </summary>
		/// <param name="area"></param>
		/// <param name="newName"></param>
		/// <returns></returns>
		public IAreaConfiguration CopyConfigurationArea(IAreaConfiguration area, string newName)
		{
			// Create
			IAreaConfiguration newArea = area.AreaDefinition.CreateArea();

			// Copy ALL the propositions of each field.
			foreach (ICategoryGroupConfiguration categoryGroup in newArea.CategoryGroups)
			{
				// Walks the new area's layout, so a category or field missing from the source area
				// throws in GetCategory or GetField.
				foreach (ICategoryConfiguration category in categoryGroup.Categories)
				{
					ICategoryConfiguration sourceCategory = area.GetCategory(category.Key);

					foreach (IAbstractField field in category.Fields)
					{
						// Copy.
						IAbstractField sourceField = sourceCategory.GetField(field.Key);
						// Each value is read from a clone, so the new field does not share state
						// with the source field.
						IAbstractField fieldCopy = (IAbstractField)sourceField.Clone();

						// Paste.
						field.SetValue(fieldCopy.GetValue());
					}
				}
			}

			// The name is set last because the value copy would otherwise overwrite it with the
			// source AreaName.
			newArea.Name = newName;

			return newArea;
		}

		/// <summary>
		/// Loads a control unit configuration data model from an existing file.
		/// </summary>
		/// <param name="path"></param>
		/// <param name="loadedConfiguration"></param>
		/// <returns></returns>
		public bool Load(string path, out IControlUnitConfiguration loadedConfiguration)
		{
			try
			{
				ControlUnitConfigurationSerializer cucSerializer = new ControlUnitConfigurationSerializer();
				// Any failure, including a missing file, is logged and reported as false with a
				// null configuration.
				loadedConfiguration = cucSerializer.Deserialize(path);
			}
			catch
			{
				loadedConfiguration = null;
				ApplicationContext.Logger.Error("Unable to deserialize '{0}'.", true, path);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Saves a control unit configuration data model to a file.
		/// </summary>
		/// <param name="automaticConfiguration"></param>
		/// <param name="path"></param>
		/// <returns></returns>
		public bool Save(IControlUnitConfiguration automaticConfiguration, string path)
		{
			try
			{
				ControlUnitConfigurationSerializer cucSerializer = new ControlUnitConfigurationSerializer();
				cucSerializer.Serialize(automaticConfiguration, path);
			}
			catch
			{
				// The error is logged and false is returned; a failed save may leave a partial
				// file behind.
				ApplicationContext.Logger.Error("Unable to serialize '{0}'.", true, path);

				return false;
			}

			return true;
		}
	}
}
