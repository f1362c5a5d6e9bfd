namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product
{
    /// <summary>
    /// Sub-profile with its quantity in a profile.
    /// </summary>
    public interface ISubProfilePackage : IPackage<ISubProfile>
    {
    }
}
