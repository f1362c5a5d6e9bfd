/*
 * Gives legacy drops and islands a settable AreaName.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.Legacy
{
    public interface ILocalizedItem
    {
        string AreaName { get; set; }
    }
}
