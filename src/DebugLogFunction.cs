namespace Melbelor.ZAF.Base.Service
{
	/// <summary>
	/// Delegate that represents a debug log function that can be called in event handling functions.
	/// </summary>
	/// <param name="strMessage">The message that will be written to the log when an error occurs.</param>
	public delegate void DebugLogFunction(string strMessage);
}
