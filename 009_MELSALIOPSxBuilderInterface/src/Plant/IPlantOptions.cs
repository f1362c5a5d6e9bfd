namespace MELSALIO.PSxBuilder.Interface.Plant
{
    /// <summary>
    /// This interface is used to describe option that may be used when loading a plant
    /// </summary>
    public interface IPlantOptions
    {
        /// <summary>
        /// Indicates if project profiles must be imported into user workspace.
        /// </summary>
        bool ImportProjectProfilesInUserWorkspace { get; set; }
    }
}
