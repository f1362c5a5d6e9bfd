/*
 * Wraps an IProjectInformation as the DataModel of an IOldModel.
 */
using MELSALIO.Common.Interface.Model;
using MELSALIO.Common.Interface.Project;

namespace MELSALIO.PSxBuilder.Interface.Plant.ProjectInformation
{
    public interface IProjectInformationModel : IOldModel
    {
        IProjectInformation DataModel { get; set; }

    }
}
