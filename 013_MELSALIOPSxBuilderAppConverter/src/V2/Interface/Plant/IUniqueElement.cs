/*
 * Supplies a settable integer id to the elements that inherit it.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant
{
  public interface IUniqueElement
  {
    int Id { get; set; }
  }
}
