/*
 * Names the module and the class an event belongs to.
 */
namespace MELSALIO.Common.Interface.Event
{
    public interface IEventLocation
    {
        string ModuleName { get; set; }
        string ClassName { get; set; }
    }
}
