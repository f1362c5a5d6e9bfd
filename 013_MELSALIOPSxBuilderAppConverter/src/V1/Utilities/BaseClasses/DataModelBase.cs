namespace MELSALIO.PSxBuilder.AppConverter.V1.Utilities.BaseClasses
{
	using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Model;
	using System;
	using System.Diagnostics;
	using System.Xml.Serialization;

	/// <summary>
	/// Base class for the model of each xml file (Plant, ControlNetwork, ...) of Clarifeye
	/// </summary>
	public class DataModelBase : IDataModel
	{
		/// <summary>
		/// File Hash.
		/// </summary>
		[XmlAttribute]
		public string FileHash { get; set; }

		[XmlAttribute]
		public string Version { get; set; }

		/// <summary>
		/// Load the xml file class known by its name.
		/// </summary>
		/// <param name="fileName">path to the file.</param>
		/// <param name="rootTagName">file type name.</param>
		/// <returns>IDataModelBase.</returns>
		public static DataModelBase LoadBase(string fileName, string rootTagName)
		{
			DataModelBase dataModelBase = null;
			try
			{
				// Reads only the shared attributes, FileHash and Version, under any root tag; this
				// allows a file's version to be checked before choosing the full model type.
				var xs = new XmlSerializer(typeof(DataModelBase), new XmlRootAttribute(rootTagName));
				using (var sr = System.Xml.XmlReader.Create(fileName))
				{
					dataModelBase = (DataModelBase)xs.Deserialize(sr);
				}
			}
			catch (Exception ex)
			{
				// Errors stop the debugger only in debug builds; the method returns null on any
				// failure.
				Debug.Fail(ex.Message);
			}
			return dataModelBase;
		}
	}
}
