namespace MELSALIO.PSxBuilder.Interface.Product
{
    /// <summary>
    /// Any package, whatever the type of its object.
    /// </summary>
    public interface IPackage
    {
    }
}
