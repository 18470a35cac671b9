using System;

namespace Melbelor.ZAF.Base.Service
{
	/// <summary>
	/// This enumeration defines the measurement acquisition statuses. 
	/// </summary>
	[Serializable]
	public enum MeasurementAcquisitionStatus
	{
		/// <summary>
		/// No status has been assigned.
		/// </summary>
		Undefined,
		/// <summary>
		/// The measurement has not been aquired.
		/// </summary>
		NotAcquired,
		/// <summary>
		/// The measurement has been aquired.
		/// </summary>
		Acquired,
		/// <summary>
		/// There is a missing frames error in the associated video file. 
		/// </summary>
		VideoErrorMissingFrames,
		/// <summary>
		/// There was an error while calculating the parameter values.
		/// </summary>
		ErrorCalculatingParameters
	}
}
