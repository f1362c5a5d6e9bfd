/*
 * Stores bill-of-material display settings: a culture chosen by English region name, an
 * environment string, flags for item list updates and hidden prices, and a keyed set of custom
 * string values. The culture is serialized through Region rather than Culture, and Region resolves
 * names against the installed Win32 cultures, which are read once per process. Custom settings
 * live in a dictionary keyed by setting key and appear in XML as an array of CustomValue elements.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model.BillOfMaterial;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Resources;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.Model;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.AppConverter.V2.BillOfMaterial
{
    public class BillOfMaterialSetupDataModel : DataModelBase, IBillOfMaterialSetup
    {
        public const string DEFAULT_REGION = "French (France)";
        private static readonly IEnumerable<CultureInfo> __cultures = null;
        private Dictionary<string, CustomSetting> _customSettings = new Dictionary<string, CustomSetting>();

        private CultureInfo _culture;
        private bool _isItemListUpdated;
        private string _environment;
        private bool _arePriceHidden;

        static BillOfMaterialSetupDataModel()
        {
            // Read once when the type is first used; every Region assignment searches this list.
            __cultures = CultureInfo.GetCultures(CultureTypes.InstalledWin32Cultures);
        } 

        public BillOfMaterialSetupDataModel()
        {
            // Setting Region here ensures the culture is non-null before the Region getter asserts
            // on it.
            this.Region = DEFAULT_REGION;
            IsItemListUpdated = true;
        }

        public bool IsItemListUpdated { get => _isItemListUpdated; set => _isItemListUpdated = value; }

        public string Environment { get => _environment; set => _environment = value; }
        public bool ArePriceHidden { get => _arePriceHidden; set => _arePriceHidden = value; }

        [XmlIgnore]
        public CultureInfo Culture
        {
            get
            {
                return _culture;
            }

            set
            {
                Debug.Assert(value != null);
                _culture = value;
            }
        }

        [XmlElement]
        public string Region
        {
            get
            {
                Debug.Assert(_culture != null);
                return _culture.EnglishName;
            }

            set
            {
                // SingleOrDefault throws if two installed cultures share an English name. An
                // unknown name falls back to the default region and then to the current culture,
                // so the culture is never left null.
                var candidate = __cultures.SingleOrDefault(c => c.EnglishName== value);
                if(candidate == null)
                {
                    candidate = __cultures.SingleOrDefault(c => c.EnglishName == DEFAULT_REGION);
                    if (candidate == null) candidate = CultureInfo.CurrentCulture;
                }
                _culture = candidate;
            }
        }

        [XmlElement("CustomValue")]
        public CustomSetting[] CustomSettings
        {
            get
            {
                // Returns a new array each time; adding or removing entries in it does not change
                // the stored settings.
                return _customSettings.Values.ToArray();
            }

            set
            {
                _customSettings.Clear();
                if (value == null) return;
                // A duplicate Key in the assigned array makes Dictionary.Add throw, and only the
                // settings added before it are kept.
                foreach(var item in value) _customSettings.Add(item.Key, item);
            }
        }

        public string GetCustomValue(string key) 
        {
            CustomSetting result = null;
            // An unknown key returns null; a null key makes TryGetValue throw.
            if (!_customSettings.TryGetValue(key, out result)) return null;
            return result.Value;
        }
        public void SetCustomValue(string key, string value)
        {
            CustomSetting item = null;
            // Creates the entry on first use, then overwrites its value on every call.
            if(!_customSettings.TryGetValue(key, out item))
            {
                item = new CustomSetting() { Key = key };
                _customSettings.Add(key, item);
            }
            item.Value = value;
        }
    }
}
