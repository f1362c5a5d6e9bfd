using System;

namespace ALVATRO.ToolPattern.Data
{
    /// <summary>
    /// Defines a unit of work.
    /// </summary>
    public interface IUnitOfWork
    {
        /// <summary>
        /// Occurs before a commit has begun.
        /// </summary>
        event EventHandler BeforeCommit;

        /// <summary>
        /// Occurs when a commit is done.
        /// </summary>
        event EventHandler AfterCommit;

        /// <summary>
        /// Commits the unit of work to what ever form of storage is used.
        /// </summary>
        void Commit();

        /// <summary>
        /// Rolls the unit of work back to the last commit.
        /// </summary>
        void Rollback();
    }
}
