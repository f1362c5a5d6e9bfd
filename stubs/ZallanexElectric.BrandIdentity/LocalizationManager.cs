// Stand-in for ZallanexElectric.BrandIdentity.Common.Localization.LocalizationManager (the brand-identity library's
// string source, not served), written for this project: one shared manager whose bindings re-read their strings
// when told that the culture changed.
using System.ComponentModel;

namespace ZallanexElectric.BrandIdentity.Common.Localization
{
    public sealed class LocalizationManager : INotifyPropertyChanged
    {
        private static readonly LocalizationManager instance = new LocalizationManager();

        private LocalizationManager()
        {
        }

        public static LocalizationManager Instance
        {
            get { return instance; }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Has every binding to this manager read its value again (all properties changed).</summary>
        public void NotifyCultureChange()
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
        }
    }
}
