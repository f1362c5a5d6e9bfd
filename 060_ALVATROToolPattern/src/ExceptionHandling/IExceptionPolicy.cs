namespace ALVATRO.ToolPattern.ExceptionHandling
{
    using System;

    /// <summary>
    /// A contract for process hanlding of exceptions.
    /// </summary>
    public interface IExceptionPolicy
    {
        /// <summary>
        /// Processes the handling of specified exception.
        /// </summary>
        /// <param name="exception">The exception to handle.</param>
        /// <returns>The <see cref="HandlingResult"/> of handling the exception.</returns>
        HandlingResult Handle(Exception exception);
    }
}
