/*
 * Holds one catalog's settings as XML attributes on a DynamicPropertyList, so XmlSerializer reads
 * and writes each setting as an attribute of a single element. The constructor runs before any
 * attributes are applied, so unset booleans stay false except DisplaySubProfileQuantity.
 */
using System.Xml.Serialization;

using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.Model;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Catalog;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Catalog.Implementation
{
  public class CatalogConfiguration : DynamicPropertyList, ICatalogConfiguration
  {
    /// <summary>
    /// Constructor
    /// </summary>
    public CatalogConfiguration()
    {
      // Defaults to true, so the setting stays on when the XML omits this attribute.
      this.DisplaySubProfileQuantity = true;
    }

    #region ICatalogConfiguration

    [XmlAttribute()]
    public string Version { get; set; }

    [XmlAttribute()]
    public string Comment { get; set; }

    [XmlAttribute()]
    public string CatalogName { get; set; }

    [XmlAttribute()]
    public string CatalogFamily { get; set; }

    [XmlAttribute()]
    public bool DisplayNavigationBar { get; set; }

    [XmlAttribute()]
    public bool AllowNavigation { get; set; }

    [XmlAttribute()]
    public bool AllowMultipleProfile { get; set; }

    [XmlAttribute()]
    public string SelectorTitle { get; set; }

    [XmlAttribute()]
    public bool DisplayProfileQuantity { get; set; }

    [XmlAttribute()]
    public bool DisplaySubProfileQuantity { get; set; }

    [XmlAttribute()]
    public bool HideReference { get; set; }

    #endregion ICatalogConfiguration
  }
}
