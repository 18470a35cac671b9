using System;

namespace Melbelor.ZAF.Base.Service
{
	/// <summary>
	/// Enumeration that describes the different morphological shapes.
	/// </summary>
	[Serializable]
  public enum ShapeType
  {
    /// <summary>
    /// Undefined is returned by default and yields no shape in GenerateShapeFromMeasurement.
    /// </summary>
    Undefined,
    Rectangle,
    Ellipse,
    ClosedPolyline,
    OpenPolyline,
    Line,
    Circle
  }
}
