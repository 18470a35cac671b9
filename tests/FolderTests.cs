/*
 * Checks the paths the folder utilities build. Application data, log and settings lie under the
 * common application data folder, and the experiment, backup and export folders lie under the
 * shared documents folder read from the registry. The two files lie under the log and settings
 * folders. The static constructor points the registry at a fresh temp location and writes the
 * shared documents value before any test runs, and the test that deletes the key writes it back
 * afterwards.
 */
namespace Melbelor.ZAF.Base.Service.Tests {
    using System;
    using System.IO;
    using Microsoft.Win32;
    using Melbelor.ZAF.Text;
    using Xunit;

    public class FolderTests {
        private const string ShellFoldersKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders";
        /// <summary>
        /// A random path under temp, so the assertions can tell the value written to the registry
        /// apart from any real documents folder.
        /// </summary>
        private static readonly string SharedDocuments = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "Documents");

        // The host's part: Windows holds the shared documents folder in its registry; under Mono
        // this test process writes it to a registry of its own.
        static FolderTests() {
            // Mono reads this variable for where to keep its registry; it has to be set before the
            // first registry access so the test's keys go to a location of their own.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
            WriteSharedDocumentsValue();
        }

        private static void WriteSharedDocumentsValue() {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ShellFoldersKey)) {
                key.SetValue("Common Documents", SharedDocuments);
            }
        }

        [Fact]
        public void FoldersAndFilesLieUnderTheCommonFolders() {
            string strApplicationData = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), NZCTxtStrings.FolderApplicationData);
            string strLog = Path.Combine(strApplicationData, NZCTxtStrings.FolderApplicationLog);
            string strSettings = Path.Combine(strApplicationData, NZCTxtStrings.FolderApplicationSettings);

            Assert.Equal(strApplicationData, NZCBaseSFolderUtils.GetFolderPath(ZAFFolder.ApplicationData));
            Assert.Equal(strLog, NZCBaseSFolderUtils.GetFolderPath(ZAFFolder.ApplicationLog));
            Assert.Equal(strSettings, NZCBaseSFolderUtils.GetFolderPath(ZAFFolder.ApplicationSettings));
            Assert.Equal(Path.Combine(SharedDocuments, NZCTxtStrings.FolderDefaultExperiment), NZCBaseSFolderUtils.GetFolderPath(ZAFFolder.DefaultExperiment));
            Assert.Equal(Path.Combine(SharedDocuments, NZCTxtStrings.FolderDefaultExperimentBackups), NZCBaseSFolderUtils.GetFolderPath(ZAFFolder.DefaultExperimentBackups));
            Assert.Equal(Path.Combine(SharedDocuments, NZCTxtStrings.FolderDefaultExport), NZCBaseSFolderUtils.GetFolderPath(ZAFFolder.DefaultExport));
            Assert.Equal(Path.Combine(strLog, NZCTxtStrings.FileNameApplicationLog), NZCBaseSFolderUtils.GetFilePath(ZAFFile.ApplicationLog));
            Assert.Equal(Path.Combine(strSettings, NZCTxtStrings.FileNameExperimentTemplates), NZCBaseSFolderUtils.GetFilePath(ZAFFile.ExperimentTemplates));
        }

        [Fact]
        public void SharedDocumentsFoldersNeedTheShellFoldersKey() {
            // Removes the whole key so the shared documents lookup finds nothing, while the
            // application data folder still resolves; the finally block restores the key for the
            // other test.
            Registry.LocalMachine.DeleteSubKeyTree(ShellFoldersKey);
            try {
                Assert.Throws<NullReferenceException>(() => NZCBaseSFolderUtils.GetFolderPath(ZAFFolder.DefaultExport));
                Assert.NotEqual(String.Empty, NZCBaseSFolderUtils.GetFolderPath(ZAFFolder.ApplicationData));
            }
            finally {
                WriteSharedDocumentsValue();
            }
        }
    }
}
