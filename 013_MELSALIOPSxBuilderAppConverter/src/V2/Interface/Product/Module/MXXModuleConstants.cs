/*
 * Text markers for module references: prefixes for local and remote areas, a reference separator,
 * a version separator and a version tag.
 */
using System;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product.Module
{
    public  sealed class MXXModuleConstants
    {
        public const string REFERENCE_FOR_LOCAL_AREA = "Local:";
        public const string REFERENCE_FOR_REMOTE_AREA = "Remote:";
        public const char REFERENCE_SEPARATOR = ';';
        public const char VERSION_SEPARATOR = '|';
        public const string VERSION_TAG = "Version:";
    }

}
