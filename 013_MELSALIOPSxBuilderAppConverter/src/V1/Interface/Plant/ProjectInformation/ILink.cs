/*
 * Wraps one URL string; IProjectInformation holds these in Links.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.ProjectInformation
{
    public interface ILink
    {
        string Url { get; set; }
    }
}
