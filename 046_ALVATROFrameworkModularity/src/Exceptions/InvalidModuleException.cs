/*
 * Exception for a module that is not valid: the message is Messages.InvalidModule formatted with
 * the module name, which is also kept in ModuleName. GetObjectData writes the name under
 * "ModuleName" after the base data, and the protected constructor reads it back, so the name
 * survives serialization.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using ALVATRO.ToolPattern;

namespace ALVATRO.Framework.Modularity.Exceptions
{
    [Serializable]
    public class InvalidModuleException : InvalidOperationException
    {
        public string ModuleName
        {
            get;
            private set;
        }

        public InvalidModuleException(string moduleName)
            : base(string.Format(Messages.InvalidModule, moduleName))
        {
            ModuleName = moduleName;
        }

        protected InvalidModuleException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            Requires.NotNull(info, "info");

            ModuleName = info.GetString("ModuleName");
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Requires.NotNull(info, "info");

            base.GetObjectData(info, context);

            info.AddValue("ModuleName", ModuleName);
        }
    }
}
