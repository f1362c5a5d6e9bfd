using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Xml.Serialization;
using MELSALIO.Common.Interface;
using ALVATRO.ToolPattern.Presentation.Data;
using MELSALIO.Common.Utilities;
using MELSALIO.Common.Interface.Model;

namespace MELSALIO.Common.BillOfMaterial.Core.WorkItems.Root.Screens.Models
{
    /// <summary>
    ///     Bill Of Material Setup Data
    /// </summary>
    public class BillOfMaterialSetupDataModel : DataModelBase, IBillOfMaterialSetup
    {
        #region Public constants
        /// <summary>
        /// Fallback region name. It only resolves if an installed culture has this EnglishName,
        /// otherwise Region falls back to the current culture.
        /// </summary>
        public const string DEFAULT_REGION = "French (France)";
        #endregion

        #region Private static readonly members
        /// <summary>
        ///     Cache cultures enumeration
        /// </summary>
        private static readonly IEnumerable<CultureInfo> __cultures;
        #endregion

        #region Private members
        private CultureInfo _culture;
        /// <summary>
        ///     All setting which are not referenced
        /// </summary>
        private Dictionary<string, CustomSetting> _customSettings = new Dictionary<string, CustomSetting>();
        #endregion

        #region Static constructor
        static BillOfMaterialSetupDataModel()
        {
            // Read once when the type is first used; Region only matches these installed Win32
            // cultures.
            __cultures = CultureInfo.GetCultures(CultureTypes.InstalledWin32Cultures);
        }
        #endregion

        /// <summary>
        ///     Default constructor
        /// </summary>
        public BillOfMaterialSetupDataModel()
        {
            // Goes through the Region setter, so Culture is set and not null right after
            // construction.
            Region = DEFAULT_REGION;
            IsItemListUpdated = true;
        }
        
        /// <summary>
        ///     Controls if the where to manipulate the list of products or not
        ///     by default will refresh the product list
        /// </summary>
        public bool IsItemListUpdated { get; set; }
        public string Environment { get;set; }
        public bool ArePriceHidden { get;set; }

        /// <summary>
        ///     Region (language col currency) information
        /// </summary>
        [XmlIgnore]
        public CultureInfo Culture
        {
            get { return _culture; }
            set { _culture = value; }
        }

        /// <summary>
        /// Serialized in place of Culture, which XmlSerializer ignores.
        /// </summary>
        [XmlElement]
        public string Region
        {
            get 
            { 
                // Returns the matched culture's EnglishName, so an unknown name set earlier reads
                // back as the fallback's name.
                return _culture.EnglishName;
            }
            // The match is exact and case-sensitive; SingleOrDefault throws if two installed
            // cultures share the name.
            set
            {
                //get the new culture from this value
                _culture = __cultures.SingleOrDefault
                (
                    candidate => candidate.EnglishName == value
                );

                // An unknown name falls back to DEFAULT_REGION, then to the current culture.
                if (_culture == null)
                {
                    _culture = __cultures.SingleOrDefault
                    (
                        candidate => candidate.EnglishName == DEFAULT_REGION
                    );

                    if (_culture == null)
                        _culture = CultureInfo.CurrentCulture;
                }
            }
        }
        /// <summary>
        ///     Array of all unknown keys present in XML file
        /// </summary>
        [XmlElement("CustomValue")]
        public CustomSetting[] CustomSettings
        {
            get
            {
                return _customSettings.Values.ToArray();
            }
            set
            {
                // Replaces every entry; a null array leaves the dictionary empty.
                _customSettings.Clear();
                if (value == null)
                    return;

                foreach (CustomSetting setting in value)
                {
                    // Add throws on a duplicate or null Key in the incoming array.
                    _customSettings.Add(setting.Key, setting);
                }
            }
        }

        /// <summary>
        ///     Get value for custom keys
        /// </summary>
        /// <param name="key">key</param>
        /// <returns>key's value or null if not found</returns>
        public string GetCustomValue(string key)
        {
            CustomSetting setting = null;
            // A null key throws ArgumentNullException.
            if (!_customSettings.TryGetValue(key, out setting))
                return null;

            return setting.Value;
        }
        /// <summary>
        ///     Add a new key-value pair
        /// </summary>
        /// <param name="key">key to set</param>
        /// <param name="value">string value</param>
        public void SetCustomValue(string key, string value)
        {
            CustomSetting setting = null;
            // A missing key creates its entry, so later CustomSettings reads include it.
            if (!_customSettings.TryGetValue(key, out setting))
            {
                setting = new CustomSetting
                {
                    Key = key
                };
                _customSettings.Add(key, setting);
            }
            setting.Value = value;  
        }
    }
}
