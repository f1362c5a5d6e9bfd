namespace ALVATRO.ToolPattern.Security.Entities
{
    /// <summary>
    /// The details of a user as the security service returns them; no member of them is read on
    /// this side.
    /// </summary>
    public interface IUserEntity
    {
    }
}
