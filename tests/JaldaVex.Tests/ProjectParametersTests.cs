using System;
using System.IO;
using System.Text;
using ALVATRO.Framework.Parameters.DomainModel;
using JaldaVex.Utility.Infrastructure;
using Xunit;

namespace JaldaVex.Tests
{
    public class ProjectParametersTests : IDisposable
    {
        /// <summary>
        /// A fresh folder for each test instance keeps tests from reading each other's storage
        /// file.
        /// </summary>
        private readonly string directory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public void Dispose()
        {
            if (Directory.Exists(this.directory))
            {
                // Recursive, so the storage file and anything else the provider wrote go too.
                Directory.Delete(this.directory, true);
            }
        }

        [Fact]
        public void ValueStoredThroughTheProjectProviderIsReadBackFromItsStorageFile()
        {
            var parameter = new Parameter("http://vendor.example/parameters/project/windows", typeof(string), string.Empty);
            var scope = new JaldaVex.Utility.Infrastructure.ProjectScope("Project");
            var owner = new ValueId("project-1");

            // The writing provider is disposed before a second one opens, so the value read back
            // must come from the file and not from memory.
            using (var provider = new MyFileParametersProvider(this.directory, "ParametersStorage.xml"))
            {
                provider.SetValue(new Value { Parameter = parameter, Scope = scope, ValueId = owner, SerializedValue = Encoding.UTF8.GetBytes("Plant;Report") });
            }

            using (var provider = new MyFileParametersProvider(this.directory, "ParametersStorage.xml"))
            {
                Value value = provider.GetValue(parameter, scope, owner);
                Assert.Equal("Plant;Report", Encoding.UTF8.GetString(value.SerializedValue));
                // The value is keyed by its owner as well: the same parameter and scope for
                // another owner give null.
                Assert.Null(provider.GetValue(parameter, scope, new ValueId("project-2")));
            }
        }
    }
}
