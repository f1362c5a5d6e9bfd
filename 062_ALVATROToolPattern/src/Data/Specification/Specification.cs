using System;
using System.Linq.Expressions;

namespace ALVATRO.ToolPattern.Data.Specification
{
    /// <summary>
    /// A query criterion over entities of type <typeparamref name="T"/>, kept as an expression so
    /// that repositories can translate it (for example to SQL) or compile it.
    /// </summary>
    /// <typeparam name="T">The entity type.</typeparam>
    public class Specification<T>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Specification{T}"/> class.
        /// </summary>
        /// <param name="predicate">The criterion an entity must meet.</param>
        public Specification(Expression<Func<T, bool>> predicate)
        {
            this.Predicate = predicate;
        }

        /// <summary>
        /// Gets the criterion an entity must meet.
        /// </summary>
        public Expression<Func<T, bool>> Predicate { get; private set; }
    }
}
