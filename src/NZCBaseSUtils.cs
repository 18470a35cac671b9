/*
 * Helpers that turn a shape measurement into a drawable shape object, and that map a rectangle
 * from video to display coordinates through a supplied point converter.
 */
using System.Collections.Generic;
using System.Drawing;
using Melbelor.ZAF.Base.Service.DataClasses_1;

namespace Melbelor.ZAF.Base.Service
{
	public static class NZCBaseSUtils
	{
		public static NZCBaseSShapeBase GenerateShapeFromMeasurement(NZCBaseSShapeMeasurementBase1 measurement)
		{
			// Stays null for ShapeType.Undefined or any unhandled value, so callers must check the
			// result. Line and polyline kinds take read-only point lists, while rectangle, ellipse
			// and circle take bounds.
			NZCBaseSShapeBase result = null;
			if (measurement.ShapeType == ShapeType.Line)
			{
				result = new NZCBaseSShapeLine(measurement.Label, measurement.ShapePoints.AsReadOnly());
			}
			else if (measurement.ShapeType == ShapeType.OpenPolyline)
			{
				result = new NZCBaseSShapeOpenPolyline(measurement.Label, measurement.ShapePoints.AsReadOnly());
			}
			else if (measurement.ShapeType == ShapeType.Rectangle)
			{
				result = new NZCBaseSShapeRectangle(measurement.Label, measurement.ShapeBounds, false);
			}
			else if (measurement.ShapeType == ShapeType.Ellipse)
			{
				result = new NZCBaseSShapeEllipse(measurement.Label, measurement.ShapeBounds);
			}
			else if (measurement.ShapeType == ShapeType.ClosedPolyline)
			{
				result = new NZCBaseSShapeClosedPolyline(measurement.Label, measurement.ShapePoints.AsReadOnly());
			}
			else if (measurement.ShapeType == ShapeType.Circle)
			{
				result = new NZCBaseSShapeCircle(measurement.Label, measurement.ShapeBounds);
			}

			if (result != null)
			{
				result.Label = measurement.Label;
				// The Tag links the drawn shape back to its measurement.
				result.Tag = measurement;
			}

			return result;
		}

		/// <summary>
		/// Converts only the top-left and bottom-right corners and rebuilds the size from their
		/// difference. Example: rectangle (10, 20) with size 30 by 40, under a converter that
		/// doubles coordinates, gives corners (20, 40) and (80, 120), so a size of 60 by 80.
		/// </summary>
		public static Rectangle ConvertRectangleToDisplayRectangle(Rectangle rect, PointConversionFunction fctConvertPointToDisplayPoint)
		{
			Point positionTopLeft = fctConvertPointToDisplayPoint(rect.Location);
			Point positionBottomRight = fctConvertPointToDisplayPoint(new Point(rect.Right, rect.Bottom));

			Rectangle rectResult = new Rectangle(positionTopLeft, new Size(positionBottomRight.X - positionTopLeft.X, positionBottomRight.Y - positionTopLeft.Y));

			return rectResult;
		}
	}
}
