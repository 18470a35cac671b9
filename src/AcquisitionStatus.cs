using System;

namespace Melbelor.ZAF.Base.Service
{
	/// <summary>
	/// This enumeration defines the acquisition statuses. 
	/// </summary>
	[Serializable]
	public enum AcquisitionStatus
	{
		/// <summary>
		/// The status has not been set yet.
		/// </summary>
		Undefined,
		/// <summary>
		/// No measurements have been acquired yet.
		/// </summary>
		NotAcquired,
		/// <summary>
		/// Some measurements have been acquired. 
		/// </summary>
		PartiallyAcquired,
		/// <summary>
		/// All measurements have been acquired. 
		/// </summary>
		Acquired,
		/// <summary>
		/// No subjects have been defined. 
		/// </summary>
		NoSubjectsDefined,
		/// <summary>
		/// No measurements have been defined. 
		/// </summary>
		NoMeasurementsDefined,
		/// <summary>
		/// A video error. 
		/// </summary>
		VideoErrorMissingFrames,
	}
}
