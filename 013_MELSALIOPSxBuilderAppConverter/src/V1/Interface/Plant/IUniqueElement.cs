/*
 * Gives drops, islands, racks and segments a settable integer Id.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant
{
    public interface IUniqueElement
    {
        int Id { get; set; }
    }
}
