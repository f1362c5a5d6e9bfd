/*
 * Defines two separator characters, ';' and '|', and three text prefixes for version and
 * local/remote reference strings. The class holds nothing but these constants.
 */
using System;

namespace MELSALIO.PSxBuilder.Interface.Product.Module
{
    public sealed class MXXModuleConstants
    {
        public const Char   REFERENCE_SEPARATOR         = ';';

        public const Char   VERSION_SEPARATOR           = '|';

        public const String VERSION_TAG                 = "Version:";

        public const String REFERENCE_FOR_LOCAL_AREA    = "Local:"; 

        public const String REFERENCE_FOR_REMOTE_AREA   = "Remote:";
    }
}
