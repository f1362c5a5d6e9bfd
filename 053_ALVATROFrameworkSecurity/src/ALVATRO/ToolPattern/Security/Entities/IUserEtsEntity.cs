namespace ALVATRO.ToolPattern.Security.Entities
{
    using System.Collections.Generic;

    /// <summary>
    /// A user with the secured elements given to it.
    /// </summary>
    public interface IUserEtsEntity
    {
        IUserEntity User { get; set; }

        ICollection<IEtsEntity> EtsCollection { get; }
    }
}
