/*
 * A project's name and description, held by IProjectInformation.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model.Project
{
    public interface IProjectOverview
    {
        string Name { get; set; }
        string Description { get; set; }
    }
}
