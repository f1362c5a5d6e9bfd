using System;
using System.Xml;
using System.Xml.Serialization;
using System.Linq;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Win32;

using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Model;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Internal;
using MELSALIO.PSxBuilder.AppConverter.V1.Utilities;
using MELSALIO.PSxBuilder.AppConverter.V1.Utilities.PriceManagement;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Discount
{
    public class DiscountListModel : PricingModelBase
    {
        // CONSTANTS
        public const string DISCOUNT_LIST_EXTENSION = "xml";

        public const string EXCEL_DISCOUNT_LIST_SHEET_NAME = "Discount";
        public const string EXCEL_DISCOUNT_HEADER_START_LOCATION = "A1";
        
        public const int EXCEL_COLUMN_EXPECTED_COUNT = 2;

        // PROPERTIES
        
        // Discount List data 
        private DiscountList discountList;
        public DiscountList Data 
        { 
            get
            {
                return this.discountList;
            }
            private set
            {
                this.discountList = value;
            }
        }

        // We return this value if we don't have any discount.
        // We put 1000 instead of 0 as 0 is an unheard-of value.
        private double NO_DISCOUNT = 1000;

        public DiscountListModel()
        {
            
        }

        #region PricingModelBase implementation

        public override string UnderlyingFileHash
        {
            get
            {
                return Data.FileHash;
            }
            set
            {
                Data.FileHash = value;
            }
        }

        /// <summary>
        /// Any earlier list is dropped first, so a failed load leaves Data null and never a stale
        /// list; any exception only yields false.
        /// </summary>
        public override bool Load(string fileName)
        {
            if (Data != null)
            {
                Data = null;
            }

            bool result = false;

            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(DiscountList));
                using (XmlReader reader = XmlReader.Create(fileName))
                {
                    Data = (DiscountList)serializer.Deserialize(reader);
                }

                result = true;
            }
            catch
            {
            }

            return result;
        }

        /// <summary>
        /// Writes indented XML. Any exception, a null Data included, is swallowed and reported as
        /// false.
        /// </summary>
        public override bool Save(string fileName)
        {
            bool result = false;

            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(DiscountList));
                XmlWriterSettings xws = new XmlWriterSettings();
                xws.Indent = true;
                using (XmlWriter writer = XmlWriter.Create(fileName, xws))
                {
                    serializer.Serialize(writer, Data);
                }

                result = true;
            }
            catch
            {
            }

            return result;
        }

        #endregion

        #region Discount management methods

        // Find the discount rate for the given code 
        // This may return NO_DISCOUNT
        public double FindDiscountRate(string code)
        {
            if (Data != null && Data.Discounts != null && Data.Discounts.Length > 0)
            {
                try
                {
                    double discountRate = 0.0;
                    Discount d = Match(code);

                    if (d != null)
                    {
                        discountRate = d.DiscountRate;
                    }

                    return discountRate;
                }
                catch
                {
                    return NO_DISCOUNT;
                }
            }
            else return NO_DISCOUNT;
        }

        /// <summary>
        /// Matches a discount in the list after authorizing lightly variations of the provided code.
        /// </summary>
        /// <param name="code">The product code for which to retrieve the discount.</param>
        /// <returns>The discount for this product code (null if none exists).</returns>
        private Discount Match(string code)
        {
            Discount foundDiscount = null;

            if (!String.IsNullOrEmpty(code))
            {
                // The code is lowered with the current culture, but entry codes with the invariant
                // culture.
                string tomatch = code.ToLower();
                var candidates = Data.Discounts.AsEnumerable();

                // While we have not matched and we have remaining string, match...
                while (!String.IsNullOrEmpty(tomatch) && foundDiscount == null)
                {
                    foundDiscount = candidates.FirstOrDefault(d =>
                        // the discount's code must be exactly this string at the beginning...
                       d.Code.Length >= tomatch.Length
                       && d.Code.ToLowerInvariant().Substring(0, tomatch.Length) == tomatch
                       // ... and the remaining values must be all 0...
                       && !anyRemainingCharacter.IsMatch(d.Code.ToLowerInvariant().Substring(tomatch.Length)));

                    // ... the remaining code without the last character is the new reference.
                    tomatch = tomatch.Substring(0, tomatch.Length - 1);
                }
            }

            return foundDiscount;
        }

        // Character or digit regex to search for in the remaining part of the code.
        private static Regex anyRemainingCharacter = new Regex("[a-z1-9]+");

        #endregion
    }
}
