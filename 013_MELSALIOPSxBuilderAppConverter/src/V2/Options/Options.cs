/*
 * Holds the converter's options as an XML-serializable record: default price and discount file
 * paths, a Unity flag, an accessory profile, an author, and file hash and version attributes. The
 * interface-typed members are hidden from the serializer and exposed through companion properties.
 * The profile is written as its name and looked up again through ProfileManager on read, and the
 * author goes through its concrete IdentityCard type.
 */
using System;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.ProjectInfo;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model.Project;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Helper;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Manager;
using MELSALIO.PSxBuilder.AppConverter.V2.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Manager.Enum;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Options
{
    [Serializable]
    [XmlRoot]
    public class Options : IOptions, IDataModel
    {

        #region Construction

        public Options() : base()
        {
            // The default profile set here stays in place when the AccessoryProfile element is
            // absent or empty on read.
            AccessoryProfile = new MELSALIO.PSxBuilder.AppConverter.V2.Profile.Profile();
        
        }

        #endregion

        #region Accessors

        public string PricesDefaultFilePath { get; set; }
        public string DiscountsDefaultFilePath { get; set; }

        public bool IsUnityUsed { get; set; }

        [XmlElement("AccessoryProfile")]
        public string AccessoryProfileSerialized
        {
            get
            {
                if (AccessoryProfile != null)
                    return AccessoryProfile.Name;
                return null;
            }
            set
            {
                // Only a non-empty name triggers a lookup, made with the "PACAccessories" argument
                // across all writable profile locations.
                if (!string.IsNullOrEmpty(value))
                    AccessoryProfile = ProfileManager.Instance.GetProfile(value, "PACAccessories", false, ProfileLocationEnum.ALL_WRITABLE_LOCATIONS);
            }
        }

        [XmlIgnore]
        public IProfile AccessoryProfile { get; set; }

        #endregion

        #region IDataModel Members

        [XmlAttribute]
        public string FileHash { get; set; }

        [XmlAttribute]
        public string Version { get; set; }

        #endregion


        #region Accessors

        [XmlIgnore]
        public IIdentityCard Author { get; set; }

        [XmlElement("Author")]
        public IdentityCard SerializedAuthor { 
            get { 
              // The cast throws for any IIdentityCard that is not an IdentityCard, so only that
              // type, or null, can be serialized.
              return (IdentityCard) Author ; 
            } 
            set {
                Author = value; 
            }
        }
        #endregion
    }
}
