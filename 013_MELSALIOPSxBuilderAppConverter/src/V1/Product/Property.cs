/*
 * Holds one named product property as strings and flags, each a plain get/set over a private
 * field. DisplayName alone computes its result, choosing between the French and English
 * translations from the current thread's culture.
 */
using System;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;
using System.Xml.Serialization;
using System.Threading;
using System.Globalization;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Product
{
    public class Property : ScopedObjectBase, IProperty
    {

        #region IProperty Members
        private string _name;
        private string _category;
        private string _value;
        private string _unit;
        private string _unite;
        private bool _isDefined;
        private bool _includedWhenRequired;
        private bool _isCriteria;
        private bool _isImplicit;
        private string _fallbackValue;
        private string _type;
        private string _translation_EN;
        private string _translation_FR;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Category
        {
            get { return _category; }
            set { _category = value; }
        }

        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// Unit and Unite use different fields and are never copied into each other, so a value set
        /// on one is not seen through the other.
        /// </summary>
        public string Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }

        public string Unite
        {
            get { return _unite; }
            set { _unite = value; }
        }

        public bool IsDefined
        {
            get { return _isDefined; }
            set { _isDefined = value; }
        }

        public bool IncludedWhenRequired
        {
            get { return _includedWhenRequired; }
            set { _includedWhenRequired = value; }
        }

        public bool IsCriteria
        {
            get { return _isCriteria; }
            set { _isCriteria = value; }
        }

        public bool IsImplicit
        {
            get { return _isImplicit; }
            set { _isImplicit = value; }
        }

        public string FallbackValue
        {
            get { return _fallbackValue; }
            set { _fallbackValue = value; }
        }

        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public string Translation_EN
        {
            get { return _translation_EN; }
            set { _translation_EN = value; }
        }

        public string Translation_FR
        {
            get { return _translation_FR; }
            set { _translation_FR = value; }
        }


        public string DisplayName
        {
            get
            {
                // This reads the thread's CurrentCulture, the formatting culture, not
                // CurrentUICulture. A thread with a French UI culture but another formatting
                // culture therefore still gets English.
                CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;

                // Any French culture matches: fr-FR and fr-CA both give "fr", while every other
                // language, such as de-DE, falls to the English text. There is no fallback between
                // the two, so an unset translation yields null.
                switch (currentCulture.TwoLetterISOLanguageName)
                {
                    case "fr":
                        return Translation_FR;

                    default:
                        return Translation_EN;
                }
            }
            // The setter discards any assigned value, so DisplayName always reflects the
            // translations and culture at the moment it is read.
            set { }
        }

        #endregion
    }
}
