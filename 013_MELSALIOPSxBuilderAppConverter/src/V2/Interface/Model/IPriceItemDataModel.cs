/*
 * One price entry; ListPrice is held as a string, while LocalizedListPrice is a read-only double
 * beside it.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model
{
    public interface IPriceItemDataModel
    {
        string Ref { get; set; }
        string Designation { get; set; }
        string LongDescription { get; set; }
        string Code { get; set; }
        string ListPrice { get; set; }
        double LocalizedListPrice { get; }
    }
}
