using System.Drawing;

namespace Melbelor.ZAF.Base.Service
{
	/// <summary>
	/// Delegate that represents a function that converts a point in video coordinates to a point in display coordinates.
	/// </summary>
	/// <param name="point">The point with video coordinates.</param>
	/// <returns>The point with display coordinates.</returns>
  public delegate Point PointConversionFunction(Point point);
}
