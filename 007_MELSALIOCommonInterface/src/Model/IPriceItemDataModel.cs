/*
 * One price entry. Its list price is stored as text, and LocalizedListPrice gives a read-only
 * number beside it.
 */
namespace MELSALIO.Common.Interface.Model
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
