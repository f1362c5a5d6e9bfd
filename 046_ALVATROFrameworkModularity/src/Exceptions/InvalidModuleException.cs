using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using ALVATRO.ToolPattern;

namespace ALVATRO.Framework.Modularity.Exceptions
{
    /// <summary>
    /// Carries the module name in ModuleName. The message is fixed text and does not include the
    /// name.
    /// </summary>
    [Serializable]
    public class InvalidModuleException : InvalidOperationException
    {
        public string ModuleName
        {
            get;
            private set;
        }

        public InvalidModuleException(string moduleName)
            : base(Messages.DuplicateName)
        {
            ModuleName = moduleName;
        }

        /// <summary>
        /// Restores ModuleName written by GetObjectData. The "ModuleName" key must match in both
        /// places.
        /// </summary>
        protected InvalidModuleException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            Requires.NotNull(info, "info");

            ModuleName = info.GetString("ModuleName");
        }

        /// <summary>
        /// Calls the base first so the standard exception fields are stored alongside ModuleName.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Requires.NotNull(info, "info");

            base.GetObjectData(info, context);

            info.AddValue("ModuleName", ModuleName);
        }
    }
}
