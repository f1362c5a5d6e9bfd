/*
 * Model holding a settable IProjectInformation, the type also carried by change-event payloads.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.ProjectInformation
{
    using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Model;

    public interface IProjectInformationModel : IModel
    {
        IProjectInformation DataModel { get; set; }
    }
}
