namespace Melbelor.ZAF.Base.Service
{
	/// <summary>
	/// Join the same types of constants together in a type-safe enum.
	/// </summary>
	public enum ZAFFile
	{
		/// <summary>Name of the application log in the local application data folder.</summary>
		ApplicationLog,
		/// <summary>Name of the experiment templates file in the application settings folder.</summary>
		ExperimentTemplates		
	}
}
