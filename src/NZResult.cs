namespace Melbelor.ZAF.Base.Service
{
	/// <summary>
	/// Enumeration that is used to validate user input in dialog boxes.
	/// </summary>
	public enum NZResult
	{
		/// <summary>
		/// Undefined means no validation has been done yet.
		/// </summary>
		Undefined,
    OK,
		InvalidArgument,
		ErrorDuringProcessing,
		ErrorCreatingFile,
	}
}
