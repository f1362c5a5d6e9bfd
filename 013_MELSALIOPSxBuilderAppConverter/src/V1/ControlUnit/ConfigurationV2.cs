/*
 * Root Configuration element of the older file layout: FileHash and Version attributes plus one
 * unqualified Global child that holds the type, the buses and the network bus list.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V1.ControlUnit
{
	#region

	using System;
	using System.Xml.Serialization;
	using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Model;
	using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.Legacy;

	#endregion

	[XmlType(AnonymousType = true)]
	[XmlRoot(ElementName = "Configuration", Namespace = "", IsNullable = false)]
	[Serializable]
	public class ConfigurationV2 : IDataModel
	{
		#region Properties
		[XmlAttribute]
		public string FileHash { get; set; }

		[XmlAttribute]
		public String Version { get; set; }

		[XmlElement("Global", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public Global GlobalNode { get; set; }

		#endregion
	}
}
