namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface
{
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model.Project;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant;

/// <summary>
/// The project data model, made up of project information, the plant and a bill of material.
/// </summary>
public interface IProject : IDataModel
{

    /// <summary>
    /// Gets or sets the project information.
    /// </summary>
    /// <value>The project information.</value>
    IProjectInformation ProjectInformation { get; set; }

    /// <summary>
    /// Gets or sets the plant.
    /// </summary>
    /// <value>The plant.</value>
    IPlant Plant { get; set; }

    /// <summary>
    /// Gets or sets the bill of material.
    /// </summary>
    /// <value>The bill of material.</value>
    IBillOfMaterial BillOfMaterial { get; set; }

}
}
