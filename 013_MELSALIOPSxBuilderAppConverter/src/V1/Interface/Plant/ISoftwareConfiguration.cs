namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant
{
    using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Model;
    using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;
    /// <summary>
    /// Associated to a Software profile
    /// </summary>
    public interface ISoftwareConfiguration : IItemGroup
    {
        /// <summary>
        /// The software profile this configuration applies.
        /// </summary>
        IProfile Profile { get; set; }
    }
}
