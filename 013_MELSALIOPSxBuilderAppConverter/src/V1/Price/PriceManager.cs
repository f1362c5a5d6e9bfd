/*
 * Loads a price list from XML into a Price object whose Item rows each carry a reference,
 * designation, list price text and code, and indexes the rows by reference for lookups. Load
 * deserializes the file and rebuilds the case-insensitive map. FindPriceFromReference and
 * FindDescriptionFromReference read only that map, so they return null until a Load succeeds. Save
 * writes the current collection back as indented XML.
 */
using MELSALIO.PSxBuilder.AppConverter.V1.Resources;
using MELSALIO.PSxBuilder.AppConverter.V1.Utilities.BaseClasses;
using MELSALIO.PSxBuilder.AppConverter.V1.Utilities.PriceManagement;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Xml;
using System.Xml.Serialization;




namespace MELSALIO.PSxBuilder.AppConverter.V1.Price
{
    /// <summary>
    /// Price
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class Price : DataModelBase
    {

        /// <exclude/>
        private string fileOriginalPathField;

        /// <exclude/>
        private PriceItem[] itemsField;


        /// <summary>
        /// No XML attribute is applied, so XmlSerializer writes this as a child element of the
        /// root, alongside the Item elements.
        /// </summary>
        public string FileOriginalPath
        {
            get
            {
                return this.fileOriginalPathField;
            }
            set
            {
                this.fileOriginalPathField = value;
            }
        }


        /// <summary>
        /// Each Item child element of the root becomes one entry, in document order, and this array
        /// is what the lookup map is built from.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Item")]
        public PriceItem[] Items
        {
            get
            {
                return this.itemsField;
            }
            set
            {
                this.itemsField = value;
            }
        }
    }

    /// <summary>
    /// One price list row; every serialized value, including the price, is an XML attribute held as
    /// text.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class PriceItem
    {

        /// <exclude/>
        private string refField;

        /// <exclude/>
        private string designationField;

        /// <exclude/>
        private string _strPrice;

        /// <exclude/>
        private double _price = 0;

        /// <exclude/>
        private string codeField;
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Ref
        {
            get
            {
                return this.refField;
            }
            set
            {
                this.refField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Designation
        {
            get
            {
                return this.designationField;
            }
            set
            {
                this.designationField = value;
            }
        }

        /// <summary>
        /// Read-only, so XmlSerializer neither reads nor writes it; its backing value starts at
        /// zero.
        /// </summary>
        public double LocalizedListPrice
        {
            get
            {
                return this._price;
            }
        }

        /// <summary>
        /// The price is kept exactly as written in the file; no parsing to a number happens here.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ListPrice
        {
            get
            {
                return this._strPrice;
            }
            set
            {
                this._strPrice = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Code
        {
            get
            {
                return this.codeField;
            }
            set
            {
                this.codeField = value;
            }
        }

       
    }





    /// <summary>
    /// Definition of a price list
    /// </summary>
    public class PriceListModel : PricingModelBase
    {
        #region Fields

        /// <summary>
        /// Price list file extension.
        /// </summary>
        public const string PRICE_LIST_EXTENSION = "xml";

        /// <summary>
        /// Excel price list sheet name.
        /// </summary>
        public const string EXCEL_PRICE_LIST_SHEET_NAME = "PriceList";

        /// <summary>
        /// Excel price list starting location (header).
        /// </summary>
        public const string EXCEL_PRICE_HEADER_START_LOCATION = "A1";

        /// <summary>
        /// Excel required column count.
        /// </summary>
        public const int EXCEL_COLUMN_EXPECTED_COUNT = 4;

        /// <summary>
        /// Deserialized root, null until Load succeeds and reset to null at the start of every
        /// Load.
        /// </summary>
        Price _priceCollection;

        /// <summary>
        /// Items indexed by Ref lowercased with ToLowerInvariant, so lookups ignore case: an item
        /// with Ref 'ABC' and a query 'abc' both use the key 'abc'.
        /// </summary>
        Dictionary<string, PriceItem> _pricesMap = new Dictionary<string, PriceItem>();
        #endregion

        #region Properties

        /// <summary>
        /// Passes through to the loaded collection, so reading or writing it before a successful
        /// Load dereferences a null field and throws.
        /// </summary>
        public override string UnderlyingFileHash
        {
            get
            {
                return this._priceCollection.FileHash;
            }
            set
            {
                this._priceCollection.FileHash = value;
            }
        }

        /// <summary>
        /// Find the Data model
        /// </summary>
        public Price Data
        {
            get
            {
                return this._priceCollection;
            }
            private set
            {
                Debug.Assert(value != null);

                this._priceCollection = value;

                // The map is rebuilt rather than patched, so it never holds items from a previous
                // collection.
                if (this._pricesMap == null)
                    this._pricesMap = new Dictionary<string, PriceItem>();
                else
                    this._pricesMap.Clear();

                foreach (var p in this._priceCollection.Items)
                {
                    // On a repeated Ref the first item keeps the key and later ones are skipped
                    // silently, unlike Load, which logs each duplicate.
                    if (this._pricesMap.ContainsKey(p.Ref.ToLowerInvariant()))
                        continue;  // founded twice
                    this._pricesMap.Add(p.Ref.ToLowerInvariant(), p);
                }
            }
        }
        #endregion

        #region Methods


        /// <summary>
        /// Load a price list
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public override bool Load(string fileName)
        {
            // Both fields are cleared first, so if the file cannot be read the model holds no list
            // and lookups return null rather than stale prices.
            if (this._priceCollection != null)
            {
                this._priceCollection = null;
                this._pricesMap = null;
            }


            try
            {
                var serializer = new XmlSerializer(typeof(Price));
                using (XmlReader xmlReader = XmlReader.Create(fileName))
                {
                    this._priceCollection = (Price)serializer.Deserialize(xmlReader);
                }

                this._pricesMap = null;
                if (this._priceCollection != null)
                {
                    this._pricesMap = new Dictionary<string, PriceItem>();

                    foreach (var p in this._priceCollection.Items)
                    {
                        try
                        {
                            // Dictionary.Add throws on a repeated key; the catch keeps the first
                            // item, logs the duplicate and continues, so the load still returns
                            // true.
                            this._pricesMap.Add(p.Ref.ToLowerInvariant(), p);
                        }
                        catch
                        {
                            ApplicationContext.Logger.Error($"Price of '{p.Ref}' was duplicated in '{Path.GetFileName(fileName)}'.");
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                // Any failure to open or deserialize the file lands here; only the exception
                // message is logged and false is returned.
                ApplicationContext.Logger.Error(ex.Message);
                
            }

            return false;
        }
        /// <summary>
        /// Save a price list
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public override bool Save(string path = null)
        {
            // With no path given, the list is written under the current project folder with a
            // fixed file name.
            if (path == null)
                path = Path.Combine(ApplicationContext.Environment.ProjectFolder, Constants.BillOfMaterial_PRICE_XML);

            // Save the current price list
            try
            {
                var serializer = new XmlSerializer(typeof(Price));
                // Indented output makes the saved file readable; disposing the writer flushes it
                // before true is returned.
                using (XmlWriter xmlWriter = XmlWriter.Create(path, new XmlWriterSettings { Indent = true }))
                {
                    serializer.Serialize(xmlWriter, this._priceCollection);
                }
                return true;
            }
            catch
            {
                ApplicationContext.Logger.Error("Error while saving price list '{0}'", true, path);
            }

            return false;
        }

        /// <summary>
        /// Find a price from a reference.
        /// </summary>
        /// <param name="reference">Reference to find.</param>
        /// <returns>Corresponding price item.</returns>
        public PriceItem FindPriceFromReference(string reference)
        {
            try
            {
                // An empty or unloaded map returns null before the reference is touched.
                if (_pricesMap == null || _pricesMap.Count == 0)
                    return null;

                PriceItem price = null;
                // The query is lowercased the same way as the keys; a null reference throws inside
                // the try and also yields null.
                return _pricesMap.TryGetValue(reference.ToLowerInvariant(), out price) ? price : null;
            }
            catch
            {
            }

            return null;

        }

        /// <summary>
        /// Find a description from a reference.
        /// </summary>
        /// <param name="reference">Reference to find.</param>
        /// <returns>Corresponding reference.</returns>
        public string FindDescriptionFromReference(string reference)
        {
            PriceItem price = FindPriceFromReference(reference);

            // Null means either that the reference is unknown or that its item has no designation;
            // callers cannot tell these apart.
            if (price != null)
                return price.Designation;

            return null;
        }
        #endregion
    }
}
