namespace MELSALIO.PSxBuilder.Interface.Product
{
    /// <summary>
    /// Shared by IItemPackage and IUserFilter.
    /// </summary>
    public interface IItemFamily
    {
        string Family { get; set; }
    }
}
