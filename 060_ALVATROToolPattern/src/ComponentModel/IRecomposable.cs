namespace ALVATRO.ToolPattern.ComponentModel
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Defines functionality that indicates that observable provides recomposition manually.
    /// </summary>
    /// <typeparam name="T">Type of objects to enumerate. Generic contract allows contract variance. In case of <see cref="IRecomposable{Object}"/>, it can substitute IEnumerable of any type.</typeparam>
    public interface IRecomposable<T>
    {
        /// <summary>
        /// Gets the enumeration of current composed value set.
        /// </summary>
        /// <value>The enumeration of current value set.</value>
        IEnumerable<T> Values { get; }

        /// <summary>
        /// Occurs prior recomposition.
        /// </summary>
        event EventHandler<RecomposeEventArgs<T>> Recomposing;

        /// <summary>
        /// Occurs after successful recomposition.
        /// </summary>
        event EventHandler<RecomposeEventArgs<T>> Recomposed;
    }
}
