/*
 * Empty type with no members; XmlSerializer uses Profile as its XML type name.
 */
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.ProductCatalog.Plant
{
    [XmlType("Profile")]
    public class ProfileFileInfo
    {
    }
}
