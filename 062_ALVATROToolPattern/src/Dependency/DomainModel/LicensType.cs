/*
 * Lists two values, Standard and Licensed.
 */
namespace ALVATRO.ToolPattern.Dependency.DomainModel
{
    public enum LicensType
    {
        Standard,
        Licensed
    }
}
