namespace Melbelor.ZAF.Base.Service
{
	/// <summary>
	/// Join the same types of constants together in a type-safe enum.
	/// </summary>
	public enum ZAFFolder
	{
		/// <summary>Absolute path of the application data folder.</summary>
		ApplicationData,
		/// <summary>Absolute path of the application log folder.</summary>
		ApplicationLog,
		/// <summary>Absolute path of the application settings folder.</summary>
		ApplicationSettings,
		/// <summary>Absolute path of the default experiment folder.</summary>
		DefaultExperiment,
		/// <summary>Absolute path of the default experiment backup folder.</summary>
		DefaultExperimentBackups,
		/// <summary>Absolute path of the default export folder (used when the user sets the results folder to "default").</summary>
		DefaultExport
	}
}
