namespace Melbelor.ZAF.Base.Service
{
	/// <summary>
	/// The current state of the module action.
	/// </summary>
	public enum ActionState
	{
		/// <summary>
		/// No shape interaction is in progress. This is the resting state between the others.
		/// </summary>
		Idle,
		/// <summary>
		/// The application is in the process of drawing a new shape.
		/// </summary>
		DrawingNewShape,
		/// <summary>
		/// The application is moving an existing shape.
		/// </summary>
		MovingExistingShape,
		/// <summary>
		/// The user is modifying an existing shape.
		/// </summary>
		ModifyingExistingShape
	}
}
