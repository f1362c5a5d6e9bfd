/*
 * Groups a project's information, plant and bill of material in one data model, each replaceable
 * through its setter.
 */
using MELSALIO.Common.Interface.Model;
using MELSALIO.Common.Interface.Project;
using MELSALIO.PSxBuilder.Interface.Plant;

namespace MELSALIO.PSxBuilder.Interface
{
    public interface IProject : IDataModel
    {
        IProjectInformation ProjectInformation { get; set; }
        IPlant Plant { get; set; }
        IBillOfMaterial BillOfMaterial { get; set; }
    }
}
