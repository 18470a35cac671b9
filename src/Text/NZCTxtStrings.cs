/*
 * String constants for the application's folder and file names, which the folder tests join under
 * the common application data and shared documents folders, plus texts used for subjects.
 */
namespace Melbelor.ZAF.Text
{
	/// <summary>
	/// The texts that the base service shows or uses in file system names.
	/// </summary>
	public static class NZCTxtStrings
	{
		#region Public constants

		public const string FolderApplicationData = "ZAF";
		public const string FolderApplicationLog = "Log";
		public const string FolderApplicationSettings = "Settings";
		public const string FolderDefaultExperiment = "ZAF Experiments";
		public const string FolderDefaultExperimentBackups = "ZAF Experiment Backups";
		public const string FolderDefaultExport = "ZAF Export";
		public const string FileNameApplicationLog = "ZAF.log";
		public const string FileNameExperimentTemplates = "ExperimentTemplates.dat";
		/// <summary>
		/// Subjects return this for a variable index that holds no value, as the trial tests check.
		/// </summary>
		public const string ValueUndefined = "";
		public const string SubjectNamePrefix = "Subject ";
		public const string Subject = "Subject";

		#endregion
	}
}
