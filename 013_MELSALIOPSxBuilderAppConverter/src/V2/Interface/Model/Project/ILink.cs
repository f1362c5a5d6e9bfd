/*
 * Wraps one URL string; IProjectInformation keeps a list of these.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model.Project
{
    public interface ILink
    {
        string Url { get; set; }
    }
}
