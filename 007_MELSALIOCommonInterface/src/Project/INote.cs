/*
 * A note that holds one string value.
 */
namespace MELSALIO.Common.Interface.Project
{
    public interface INote
    {
        string Value { get; set; }
    }
}
