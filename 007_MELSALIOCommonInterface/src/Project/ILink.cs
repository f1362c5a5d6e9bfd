/*
 * A link given by its URL string.
 */
namespace MELSALIO.Common.Interface.Project
{
    public interface ILink
    {
        string Url { get; set; }
    }
}
