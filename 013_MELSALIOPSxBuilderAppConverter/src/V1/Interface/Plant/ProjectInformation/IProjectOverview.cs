/*
 * Project name and description, held by IProjectInformation.Project.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.ProjectInformation
{
    public interface IProjectOverview
    {
        string Name { get; set; }
        string Description { get; set; }
    }
}
