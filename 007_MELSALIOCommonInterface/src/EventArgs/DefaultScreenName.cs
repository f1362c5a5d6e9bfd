/*
 * String names of the two default screens, Home and Exit.
 */
using System;

namespace MELSALIO.Common.Interface.EventArgs
{
    public static class DefaultScreenName
    {
        public const string HOME = @"Home";

        public const string EXIT = @"Exit";
    }
}
