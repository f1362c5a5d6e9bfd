/*
 * Kinds of change an item can have, Unchanged being zero.
 */
using System;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Enum
{
    public enum PossibleChangeEnum
    {
        Unchanged,
        Added,
        Removed,
        Modified
    }
}
