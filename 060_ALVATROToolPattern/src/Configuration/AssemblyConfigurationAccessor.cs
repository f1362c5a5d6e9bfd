using System.Reflection;

namespace ALVATRO.ToolPattern.Configuration
{
    /// <summary>
    /// Gives access to the configuration file of an assembly: the file named after the assembly
    /// with ".config" appended, beside it (for example ALVATRO.Framework.Printing.dll.config).
    /// Type names without an assembly met while reading it are looked up in that assembly.
    /// </summary>
    public class AssemblyConfigurationAccessor : FileConfigurationAccessor
    {
        private readonly Assembly assembly;

        public AssemblyConfigurationAccessor(Assembly assembly)
            : base(PathOf(assembly))
        {
            this.assembly = assembly;
        }

        protected override Assembly ProvideAssembly()
        {
            return assembly;
        }

        private static string PathOf(Assembly assembly)
        {
            Requires.NotNull(assembly, "assembly");

            return assembly.Location + ".config";
        }
    }
}
