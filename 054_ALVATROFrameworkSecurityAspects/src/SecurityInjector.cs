/*
 * Emits IL that builds an EtsPermissionEntity array from values fixed at weave time and passes it
 * to the bound Demand method.
 */
using PostSharp.Sdk.CodeModel;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Aspects;
using ALVATRO.ToolPattern.Security.Entities;

namespace ALVATRO.Framework.Security.Aspects
{
    /// <summary>
    /// SecurityInjector
    /// </summary>
    public class SecurityInjector
    {
        /// <summary>
        /// method definition "Demand".
        /// </summary>
        internal IMethod Demand { get; set; }

        /// <summary>
        /// Reference to the EtsPermissionEntity (string, int, int) constructor, assigned by the
        /// task together with Demand.
        /// </summary>
        internal IMethod Ctor { get; set; }

        internal void WeaveDemand(InstructionWriter writer, EtsPermissionEntity[] etsPermissionCollection)
        {
            Requires.NotNull(writer, "writer");
            Requires.NotNull(etsPermissionCollection, "etsPermissionCollection");

            // For element i, the callback pushes the name, permission id and value in constructor
            // order, and newobj then builds the entity; two entries give an array of length 2
            // named ~etsPermissions.
            Injector.WeaveArray(
                writer,
                "~etsPermissions",
                etsPermissionCollection.Length,
                i =>
                    {
                        writer.EmitInstructionString(OpCodeNumber.Ldstr, etsPermissionCollection[i].EtsName);
                        writer.EmitInstructionInt32(OpCodeNumber.Ldc_I4, etsPermissionCollection[i].PermissionId);
                        writer.EmitInstructionInt32(OpCodeNumber.Ldc_I4, etsPermissionCollection[i].PermissionValue);
                        writer.EmitInstructionMethod(OpCodeNumber.Newobj, Ctor);
                    });

            // Emits the call.
            writer.EmitInstructionMethod(OpCodeNumber.Call, Demand);
        }
    }
}
