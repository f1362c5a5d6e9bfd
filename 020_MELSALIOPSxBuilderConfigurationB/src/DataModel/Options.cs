using System;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.Interface.Internal;
using MELSALIO.Common.Interface.Model;
using MELSALIO.PSxBuilder.Interface.Manager.Enum;
using MELSALIO.PSxBuilder.ProductCatalog.Core;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.Interface.Plant.Enum;
using MELSALIO.Common.Interface.Project;
using MELSALIO.PSxBuilder.ProductCatalog.Product;
using MELSALIO.Common.Utilities;

namespace MELSALIO.PSxBuilder.ConfigurationBuilder.DataModel
{
	#region Tool Options

	/// <summary>
	/// General preferences about the PSx Builder tool.
	/// This options are not related to any project but only to the tool.
	/// </summary> 
	[Serializable]
	[XmlRoot]
	public class Options : IOptions, IDataModel
	{
		/// <summary>
		/// A default Profile is set so the AccessoryProfile element has a name when saved.
		/// </summary>
		public Options()
		{
			this.AccessoryProfile = new Profile();
		}

		public string PricesDefaultFilePath { get; set; }
		public string DiscountsDefaultFilePath { get; set; }
		public bool IsUnityUsed { get; set; }

		[XmlElement("AccessoryProfile")]
		public string AccessoryProfileSerialized
		{
			get
			{
				// A null profile writes no AccessoryProfile element.
				return (AccessoryProfile != null) ? AccessoryProfile.Name : null;
			}
			set
			{
				// When the serialized property is null, we want the object to stay null.
				if (!String.IsNullOrEmpty(value))
				{
					// Empty or null values leave the constructor's default profile in place.
					AccessoryProfile = ProfileManager.Instance.GetProfile(value, "PACAccessories", false, ProfileLocationEnum.EMBEDDED_OR_USER);
				}
			}
		}

		[XmlIgnore]
		public IProfile AccessoryProfile { get; set; }

		[XmlAttribute]
		public string FileHash { get; set; }

		[XmlAttribute]
		public string Version { get; set; }

		[XmlIgnore]
		public IIdentityCard Author { get; set; }

		[XmlElement("Author")]
		public IdentityCard SerializedAuthor
		{
			// Throws InvalidCastException if Author is an IIdentityCard other than IdentityCard.
			get { return (IdentityCard)Author; }
			set { this.Author = value; }
		}
	}

	#endregion
}
