using System;

namespace ALVATRO.ToolPattern.ExceptionHandling
{
    /// <summary>
    /// What an exception policy decided: rethrow the exception, throw another one, or go on.
    /// </summary>
    public sealed class HandlingResult
    {
        private HandlingResult(HandlingPostAction postAction, Exception exceptionToThrow)
        {
            this.PostAction = postAction;
            this.ExceptionToThrow = exceptionToThrow;
        }

        public HandlingPostAction PostAction { get; private set; }

        /// <summary>The exception to throw when <see cref="PostAction"/> is Throw.</summary>
        public Exception ExceptionToThrow { get; private set; }

        /// <summary>The policy did not handle the exception: it is rethrown.</summary>
        public static HandlingResult NotHandledResult()
        {
            return new HandlingResult(HandlingPostAction.Rethrow, null);
        }

        /// <summary>The policy handled the exception: execution goes on.</summary>
        public static HandlingResult HandledResult()
        {
            return new HandlingResult(HandlingPostAction.Handled, null);
        }

        /// <summary>The policy replaced the exception by another, which is thrown instead.</summary>
        public static HandlingResult RelayedResult(Exception exception)
        {
            Requires.NotNull(exception, "exception");
            return new HandlingResult(HandlingPostAction.Throw, exception);
        }
    }
}
