/*
 * Category has no members of its own, so all its behaviour comes from DynamicPropertyList.
 */
using System.Xml.Serialization;

using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.Model;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;


namespace MELSALIO.PSxBuilder.AppConverter.V2.Product
{
    public class Category : DynamicPropertyList
    {
    }
}
