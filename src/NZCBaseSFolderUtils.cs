/*
 * Builds the paths of the application's standard folders and files without creating anything on
 * disk. The application data folder sits in the machine-wide common application data folder, and
 * the log and settings folders are found by recursing for that path. The experiment, backup and
 * export folders sit in the shared documents folder, which is read from the registry. File paths
 * join one of these folders with a file name from the text resources, and any enum value without a
 * case gives an empty string.
 */
namespace Melbelor.ZAF.Base.Service {
    using System;
    using System.IO;
    using Microsoft.Win32;
    using Melbelor.ZAF.Text;

    public static class NZCBaseSFolderUtils {
        public static string GetFolderPath(ZAFFolder eFolder) {
            string strFolderPath = String.Empty;
            switch (eFolder) {
            case ZAFFolder.ApplicationData:
                strFolderPath = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                    NZCTxtStrings.FolderApplicationData);
                break;

            case ZAFFolder.ApplicationLog:
                strFolderPath = Path.Combine(
                    GetFolderPath(ZAFFolder.ApplicationData),
                    NZCTxtStrings.FolderApplicationLog);
                break;

            case ZAFFolder.ApplicationSettings:
                strFolderPath = Path.Combine(
                    GetFolderPath(ZAFFolder.ApplicationData),
                    NZCTxtStrings.FolderApplicationSettings);
                break;

            case ZAFFolder.DefaultExperiment:
                strFolderPath = Path.Combine(
                    GetSharedDocumentsFolderPath(),
                    NZCTxtStrings.FolderDefaultExperiment);
                break;

            case ZAFFolder.DefaultExperimentBackups:
                strFolderPath = Path.Combine(
                    GetSharedDocumentsFolderPath(),
                    NZCTxtStrings.FolderDefaultExperimentBackups);
                break;

            case ZAFFolder.DefaultExport:
                strFolderPath = Path.Combine(
                    GetSharedDocumentsFolderPath(),
                    NZCTxtStrings.FolderDefaultExport);
                break;
            }

            return strFolderPath;
        }

        /// <summary>
        /// Each file sits inside a folder from GetFolderPath; for example, the log file is the
        /// application data path, then the log folder name, then the log file name.
        /// </summary>
        public static string GetFilePath(ZAFFile eFile) {
            string strFilePath = String.Empty;
            switch (eFile) {
            case ZAFFile.ApplicationLog:
                strFilePath = Path.Combine(
                    GetFolderPath(ZAFFolder.ApplicationLog),
                    NZCTxtStrings.FileNameApplicationLog);
                break;

            case ZAFFile.ExperimentTemplates:
                strFilePath = Path.Combine(
                    GetFolderPath(ZAFFolder.ApplicationSettings),
                    NZCTxtStrings.FileNameExperimentTemplates);
                break;
            }
            return strFilePath;
        }

        private static string GetSharedDocumentsFolderPath() {
            // Reads the Common Documents value of the Explorer Shell Folders key under
            // HKEY_LOCAL_MACHINE; Registry.GetValue takes the key's full name and returns the
            // empty-string default when that value is missing.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders")) {
                return Registry.GetValue(
                    key.Name,
                    "Common Documents",
                    string.Empty).ToString();
            }
        }
    }
}
