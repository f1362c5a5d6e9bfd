namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.Legacy
{
    /// <summary>
    /// The legacy object representing a module
    /// </summary>
    public interface IConfModule : IItemWithConfAccessory
    {
        /// <summary>
        /// Size kept as a string, as in the file.
        /// </summary>
        string Size { get; set; }
        /// <summary>
        /// Tells whether accessories were present for writing back.
        /// </summary>
        bool AccessoriesSpecified { get; }
    }
}
