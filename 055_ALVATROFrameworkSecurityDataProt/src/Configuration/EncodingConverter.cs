using System.ComponentModel;
using System.Configuration;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text;
using ALVATRO.ToolPattern;

namespace ALVATRO.Framework.Security.DataProtection.Configuration
{
    /// <summary>
    /// Custom configuration converter for <see cref="Encoding"/>
    /// </summary>
    public class EncodingConverter : ConfigurationConverterBase
    {
        /// <summary>
        /// Determines whether this instance [can convert to] the specified CTX.
        /// </summary>
        /// <param name="ctx">The CTX.</param>
        /// <param name="type">The type.</param>
        /// <returns>
        ///   <c>True</c> if this instance [can convert to] the specified CTX; otherwise, <c>false</c>.
        /// </returns>
        public override bool CanConvertTo(ITypeDescriptorContext ctx, System.Type type)
        {
            // Only string is supported in either direction; a null type fails this precondition
            // instead of returning false.
            Requires.NotNull(type, "type");
            return type == typeof(string);
        }

        /// <summary>
        /// Determines whether this instance [can convert from] the specified CTX.
        /// </summary>
        /// <param name="ctx">The CTX.</param>
        /// <param name="type">The type.</param>
        /// <returns>
        ///   <c>True</c> if this instance [can convert from] the specified CTX; otherwise, <c>false</c>.
        /// </returns>
        public override bool CanConvertFrom(ITypeDescriptorContext ctx, System.Type type)
        {
            Requires.NotNull(type, "type");

            return type == typeof(string);
        }

        /// <summary>
        /// Converts to.
        /// </summary>
        /// <param name="ctx">The CTX.</param>
        /// <param name="ci">The CI.</param>
        /// <param name="value">The value.</param>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Reliability", "CA2001:AvoidCallingProblematicMethods", MessageId = "System.Type.InvokeMember(System.String,System.Reflection.BindingFlags,System.Reflection.Binder,System.Object,System.Object[])", Justification = "It will not be called with null values.")]
        public override object ConvertTo(ITypeDescriptorContext ctx, CultureInfo ci, object value, System.Type type)
        {
            Requires.NotNull(value, "value");
            // Stores the assembly-qualified name of the value's runtime type, so ConvertFrom can
            // later load that same Encoding class by name.
            return value.GetType().AssemblyQualifiedName;
        }

        /// <summary>
        /// Converts from.
        /// </summary>
        /// <param name="ctx">The CTX.</param>
        /// <param name="ci">The ci.</param>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Security", "CA2301:EmbeddableTypesMustNotContainMembersWithArraysOrStringsThatAreNotMarkedNonSerialized", Justification = "This config element cannot be set to binary serializable.")]
        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "System.TypeFactory.ForceResolveType(System.String)", Justification = "This convertor is mainly used for configuration")]
        [SuppressMessage("Microsoft.Globalization", "CA1304:SpecifyCultureInfo", MessageId = "System.Object.ToString", Justification = "This convertor is mainly used for configuration")]
        public override object ConvertFrom(ITypeDescriptorContext ctx, CultureInfo ci, object data)
        {
            Requires.NotNull(data, "data");
            // The stored string must be a type name that Type.GetType can resolve and that has a
            // public parameterless constructor. If the name does not resolve, GetType returns null
            // and CreateInstance throws. The created instance is what the encodingConverter
            // property returns.
            return System.Activator.CreateInstance(System.Type.GetType(data.ToString()));
        }
    }
}
