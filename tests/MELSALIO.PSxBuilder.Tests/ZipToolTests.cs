/*
 * Tests that zip a workspace's project folder into an archive in the saved-applications folder and
 * unzip it back into a workspace. Each test calls CreateNewWorkspace on the shared environment
 * before writing files, so it starts from an empty project folder. The class belongs to the
 * "Environment" collection, so xUnit does not run it in parallel with the other tests that use the
 * same single workspace.
 */
using System.IO;
using MELSALIO.PSxBuilder.Utilities;
using Xunit;

namespace MELSALIO.PSxBuilder.Tests
{
    /// <summary>
    /// A project is saved as a zip of its working folder (ZipTool, the archiver named by the ZIP_EXE setting)
    /// and opened by unzipping it into a new workspace.
    /// </summary>
    [Collection("Environment")]
    public class ZipToolTests
    {
        /// <summary>
        /// The shared environment is created once for all tests; its saved-applications folder is a
        /// temporary folder, so the archives written there are never inside the project folder
        /// being zipped.
        /// </summary>
        private readonly BuilderEnvironment _env = TestBuilderEnvironment.Instance;

        [Fact]
        public void ProjectFolderZippedIsUnzippedIntoTheNewWorkspace()
        {
            this._env.CreateNewWorkspace();
            File.WriteAllText(Path.Combine(this._env.ProjectFolder, "Plant.xml"), "<Plant />");
            Directory.CreateDirectory(Path.Combine(this._env.ProjectFolder, "Control unit 1"));
            File.WriteAllText(Path.Combine(this._env.ProjectFolder, "Control unit 1", "Configuration.xml"), "<ControlUnit />");
            string archive = Path.Combine(this._env.SavedApplicationsDirectoryPath, "project.psx");

            // The source is the project folder followed by a separator and "*", so the archive
            // holds the folder's contents rather than the folder itself; that is why Plant.xml
            // comes back at the root of the project folder below.
            Assert.True(ZipTool.Zip(this._env.ProjectFolder + Path.DirectorySeparatorChar + "*", archive, true));
            Assert.True(File.Exists(archive));

            // A second new workspace has an empty project folder, as the next assertion checks, so
            // any file read afterwards can only have come from the archive.
            this._env.CreateNewWorkspace();
            Assert.Empty(Directory.GetFileSystemEntries(this._env.ProjectFolder));

            // No destination: the archive goes into the project folder of the current workspace.
            Assert.True(ZipTool.Unzip(archive, null, true));
            Assert.Equal("<Plant />", File.ReadAllText(Path.Combine(this._env.ProjectFolder, "Plant.xml")));
            Assert.Equal("<ControlUnit />", File.ReadAllText(Path.Combine(this._env.ProjectFolder, "Control unit 1", "Configuration.xml")));
        }

        [Fact]
        public void ZippingOverAProjectKeepsThePreviousOneAsBackup()
        {
            this._env.CreateNewWorkspace();
            string archive = Path.Combine(this._env.SavedApplicationsDirectoryPath, "saved-twice.psx");
            File.WriteAllText(Path.Combine(this._env.ProjectFolder, "first.xml"), "1");
            ZipTool.Zip(this._env.ProjectFolder + Path.DirectorySeparatorChar + "*", archive, true);
            File.Delete(Path.Combine(this._env.ProjectFolder, "first.xml"));
            File.WriteAllText(Path.Combine(this._env.ProjectFolder, "second.xml"), "2");

            // The second save writes to the same archive path, and the test expects the earlier
            // archive to be kept beside it with a ".bak" suffix.
            ZipTool.Zip(this._env.ProjectFolder + Path.DirectorySeparatorChar + "*", archive, true);

            string backup = archive + ".bak";
            Assert.True(File.Exists(backup));
            string restored = Directory.CreateDirectory(Path.Combine(this._env.TmpProjectFolder, "restored")).FullName;
            // Unzipping the backup into its own folder shows what it holds: first.xml, which was
            // deleted before the second save, but not second.xml.
            ZipTool.Unzip(backup, restored, true);
            Assert.True(File.Exists(Path.Combine(restored, "first.xml")));
            Assert.False(File.Exists(Path.Combine(restored, "second.xml")));
        }

        [Fact]
        public void MissingFolderOrArchiveIsRefused()
        {
            string missing = Path.Combine(this._env.TmpProjectFolder, "missing");

            // The folder is never created, so Zip and Unzip must both return false; the test also
            // fails if either call throws instead.
            Assert.False(ZipTool.Zip(missing + Path.DirectorySeparatorChar + "*", missing + ".psx", true));
            Assert.False(ZipTool.Unzip(missing + ".psx", this._env.ProjectFolder, true));
        }
    }
}
