/*
 * Exposes a read-write visibility flag that implementing types can share.
 */
namespace MELSALIO.PSxBuilder.Interface.AutoConfiguration
{
    public interface IVisibility
    {
        bool IsVisible { get; set; }
    }
}
