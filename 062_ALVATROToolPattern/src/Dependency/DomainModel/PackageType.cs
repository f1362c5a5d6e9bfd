/*
 * Lists two package kinds, Install and Update.
 */
namespace ALVATRO.ToolPattern.Dependency.DomainModel
{
    public enum PackageType
    {
        Install,
        Update
    }
}
