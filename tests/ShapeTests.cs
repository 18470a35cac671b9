/*
 * Drives each shape the way an image control would. An action starts with
 * StartDrawingNewShapeAction, with StartModifyingShapeAction given a handle from
 * HitTestResizeHandle, or with StartMovingShapeAction given a grab point. UpdateLocation then
 * takes each mouse position and the 100 by 100 image size, and StopAction ends the action, or
 * mouse up and double click do so for polylines. The tests then check bounds and points clamped to
 * the image, hit tests, black-on-white masks, painting with a red pen and a blue brush, clones,
 * building shapes from measurements and mapping to display coordinates.
 */
namespace Melbelor.ZAF.Base.Service.Tests {
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Xunit;

    public class ShapeTests {
        private const int ImageSize = 100;

        /// <summary>
        /// White background and an identity mapping, so painted pixels sit at shape coordinates.
        /// </summary>
        private static Bitmap Paint(NZCBaseSShapeBase shape, bool bIsSelected) {
            Bitmap bitmap = new Bitmap(ImageSize, ImageSize);
            using (Graphics graphics = Graphics.FromImage(bitmap)) {
                graphics.Clear(Color.White);
                shape.OnPaint(new PaintEventArgs(graphics, new Rectangle(0, 0, ImageSize, ImageSize)), Pens.Red, Brushes.Blue, bIsSelected, p => p);
            }
            return bitmap;
        }

        /// <summary>
        /// ARGB values are compared because Color equality also compares whether a color is named.
        /// </summary>
        private static bool IsColor(Bitmap bitmap, int x, int y, Color color) {
            return bitmap.GetPixel(x, y).ToArgb() == color.ToArgb();
        }

        private static int CountBlackPixels(Bitmap mask) {
            int iCount = 0;
            for (int x = 0; x < mask.Width; x++) {
                for (int y = 0; y < mask.Height; y++) {
                    if (IsColor(mask, x, y, Color.Black)) {
                        iCount++;
                    }
                }
            }
            return iCount;
        }

        /// <summary>
        /// A resize drag: find the handle under the start point, follow the end point, then return
        /// to idle.
        /// </summary>
        private static void Drag(NZCBaseSShapeBase shape, Point from, Point to) {
            shape.StartModifyingShapeAction(shape.HitTestResizeHandle(from));
            shape.UpdateLocation(to, ImageSize, ImageSize);
            shape.StopAction();
        }

        /// <summary>
        /// Each point is a move plus a mouse up, and a double click at the last point ends drawing;
        /// the tests pass the last point twice and expect it only once in the result.
        /// </summary>
        private static void AddVertices(NZCBaseSShapeBase shape, params Point[] points) {
            shape.StartDrawingNewShapeAction();
            foreach (Point point in points) {
                shape.UpdateLocation(point, ImageSize, ImageSize);
                shape.MouseUp(point);
            }
            shape.MouseDoubleClick(new MouseEventArgs(MouseButtons.Left, 2, points[points.Length - 1].X, points[points.Length - 1].Y, 0));
        }

        [Fact]
        public void Rectangle_IsDrawnMaskedClonedAndPainted() {
            NZCBaseSShapeRectangle rectangle = new NZCBaseSShapeRectangle("Head", new Rectangle(10, 10, 0, 0));
            rectangle.StartDrawingNewShapeAction();
            rectangle.UpdateLocation(new Point(50, 40), ImageSize, ImageSize);
            rectangle.StopAction();

            // From (10,10) to (50,40): width 40, height 30.
            Assert.Equal(new Rectangle(10, 10, 40, 30), rectangle.ShapeBounds);
            Assert.Equal(ActionState.Idle, rectangle.State);
            Assert.True(rectangle.IsValid());
            // The mask holds 40 x 30 = 1200 black pixels.
            Assert.Equal(40 * 30, CountBlackPixels(rectangle.GenerateMask()));
            NZCBaseSShapeBase clone = rectangle.Clone();
            Assert.Equal(rectangle.ShapeBounds, clone.ShapeBounds);
            Assert.Equal(String.Empty, clone.Label);
            Bitmap bitmap = Paint(rectangle, true);
            // Selected: the left edge at x 10 is red, (50,40) one past the corner is white, and
            // (48,38) just inside that corner is black.
            Assert.True(IsColor(bitmap, 10, 20, Color.Red));
            Assert.True(IsColor(bitmap, 50, 40, Color.White));
            Assert.True(IsColor(bitmap, 48, 38, Color.Black));
        }

        [Fact]
        public void Rectangle_DrawingIsClampedToTheImageAndTinyShapesAreInvalid() {
            NZCBaseSShapeRectangle rectangle = new NZCBaseSShapeRectangle(String.Empty, new Rectangle(10, 10, 0, 0));
            rectangle.StartDrawingNewShapeAction();
            rectangle.UpdateLocation(new Point(150, -20), ImageSize, ImageSize);
            // (150,-20) is clamped to (99,0), the last column and first row, so x runs 10 to 99
            // and y 0 to 10, with the start corner now at the bottom.
            Assert.Equal(new Rectangle(10, 0, 89, 10), rectangle.ShapeBounds);

            // (12,30) gives a 2 by 20 rectangle, which IsValid rejects.
            rectangle.UpdateLocation(new Point(12, 30), ImageSize, ImageSize);
            Assert.False(rectangle.IsValid());
        }

        [Fact]
        public void Rectangle_ResizesByCornerAndSideHandlesWithTheOppositePartFixed() {
            NZCBaseSShapeRectangle rectangle = new NZCBaseSShapeRectangle(String.Empty, new Rectangle(10, 10, 40, 30));
            // An inner point away from the edges hits no handle.
            Assert.Null(rectangle.HitTestResizeHandle(new Point(30, 30)));

            // Top-left handle: the corner (50,40) stays, so (0,5) gives 50 by 35.
            Drag(rectangle, new Point(11, 11), new Point(0, 5));
            Assert.Equal(new Rectangle(0, 5, 50, 35), rectangle.ShapeBounds);

            // Right-side handle: only the width changes, to 70; the y of 90 is ignored.
            Drag(rectangle, new Point(50, 22), new Point(70, 90));
            Assert.Equal(new Rectangle(0, 5, 70, 35), rectangle.ShapeBounds);

            // Bottom handle: only the height changes, to 60 - 5 = 55.
            Drag(rectangle, new Point(35, 40), new Point(0, 60));
            Assert.Equal(new Rectangle(0, 5, 70, 55), rectangle.ShapeBounds);

            // Left handle dragged past the fixed right edge at 70 to x 90: the rectangle flips to
            // x 70 to 90, width 20.
            Drag(rectangle, new Point(0, 32), new Point(90, 0));
            Assert.Equal(new Rectangle(70, 5, 20, 55), rectangle.ShapeBounds);
        }

        [Fact]
        public void Square_KeepsEqualSidesAndOnlyCornerHandles() {
            NZCBaseSShapeRectangle square = new NZCBaseSShapeRectangle(String.Empty, new Rectangle(10, 10, 0, 0), true);
            square.StartDrawingNewShapeAction();
            square.UpdateLocation(new Point(4, 20), ImageSize, ImageSize);
            square.StopAction();
            // Offsets (-6,10): the side is the larger one, 10, laid out towards the mouse, giving
            // x 0 to 10.
            Assert.Equal(new Rectangle(0, 10, 10, 10), square.ShapeBounds);

            // (5,10) is the middle of the top side; a square has no side handles.
            Assert.Null(square.HitTestResizeHandle(new Point(5, 10)));
            // Bottom-right corner to (30,25) with (0,10) fixed: offsets 30 and 15, so the side is
            // 30.
            Drag(square, new Point(10, 20), new Point(30, 25));
            Assert.Equal(new Rectangle(0, 10, 30, 30), square.ShapeBounds);
            Assert.True(((NZCBaseSShapeRectangle)square.Clone()).IsSquare);

            NZCBaseSShapeRectangle squareAtTheBorder = new NZCBaseSShapeRectangle(String.Empty, new Rectangle(85, 10, 0, 0), true);
            squareAtTheBorder.StartDrawingNewShapeAction();
            // The larger offset, 140, is cut to 14 so the square ends at column 99.
            squareAtTheBorder.UpdateLocation(new Point(90, 150), ImageSize, ImageSize);
            Assert.Equal(new Rectangle(85, 10, 14, 14), squareAtTheBorder.ShapeBounds);
        }

        [Fact]
        public void Rectangle_MoveIsPushedFlushAgainstTheBorder() {
            NZCBaseSShapeRectangle rectangle = new NZCBaseSShapeRectangle(String.Empty, new Rectangle(10, 10, 40, 30));
            // HitTest takes in the top-left corner but not (50,40), one past the bottom-right.
            Assert.True(rectangle.HitTest(new Point(10, 10)));
            Assert.False(rectangle.HitTest(new Point(50, 40)));

            // The offset from the grab point (20,20) is applied to the position the move started
            // from: (25,22) shifts (10,10) by (5,2).
            rectangle.StartMovingShapeAction(new Point(20, 20));
            rectangle.UpdateLocation(new Point(25, 22), ImageSize, ImageSize);
            Assert.Equal(new Rectangle(15, 12, 40, 30), rectangle.ShapeBounds);

            // Pushed flush to the right: x = 99 - 40 = 59, with y unchanged.
            rectangle.UpdateLocation(new Point(200, 22), ImageSize, ImageSize);
            Assert.Equal(new Rectangle(59, 12, 40, 30), rectangle.ShapeBounds);

            // (69,-50) is (49,-70) from the grab point, so y would be 10 - 70 and stops at 0.
            rectangle.UpdateLocation(new Point(69, -50), ImageSize, ImageSize);
            Assert.Equal(new Rectangle(59, 0, 40, 30), rectangle.ShapeBounds);

            // (0,0) is (-20,-20) from the grab point, so (10,10) would go to (-10,-10) and is
            // clamped to the top-left, putting the bottom-right handle at (40,30).
            rectangle.UpdateLocation(new Point(0, 0), ImageSize, ImageSize);
            Assert.Equal(new Rectangle(0, 0, 40, 30), rectangle.ShapeBounds);
            Assert.NotNull(rectangle.HitTestResizeHandle(new Point(40, 30)));
        }

        [Fact]
        public void EllipseAndCircle_AreDrawnLikeRectanglesAndMaskedInsideTheBounds() {
            NZCBaseSShapeEllipse ellipse = new NZCBaseSShapeEllipse(String.Empty, new Rectangle(10, 10, 0, 0));
            ellipse.StartDrawingNewShapeAction();
            ellipse.UpdateLocation(new Point(50, 40), ImageSize, ImageSize);
            ellipse.StopAction();
            Assert.Equal(new Rectangle(10, 10, 40, 30), ellipse.ShapeBounds);

            Bitmap mask = ellipse.GenerateMask();
            // Black at (20,15) inside the curve and white at (1,1), a corner pixel outside it.
            Assert.True(IsColor(mask, 20, 15, Color.Black));
            Assert.True(IsColor(mask, 1, 1, Color.White));
            Bitmap bitmap = Paint(ellipse, false);
            // Unselected: the outline at mid-height of the left edge is red, while the bounds
            // corner (11,11) stays white.
            Assert.True(IsColor(bitmap, 10, 25, Color.Red));
            Assert.True(IsColor(bitmap, 11, 11, Color.White));
            Assert.IsType<NZCBaseSShapeEllipse>(ellipse.Clone());

            NZCBaseSShapeCircle circle = new NZCBaseSShapeCircle(String.Empty, new Rectangle(10, 10, 0, 0));
            circle.StartDrawingNewShapeAction();
            circle.UpdateLocation(new Point(30, 60), ImageSize, ImageSize);
            // Offsets (20,50): the circle takes 50 for both sides.
            Assert.Equal(new Rectangle(10, 10, 50, 50), circle.ShapeBounds);
            Assert.True(IsColor(circle.GenerateMask(), 25, 25, Color.Black));
            Bitmap circleBitmap = Paint(circle, true);
            // Selected, (8,8), two pixels outside the top-left of the bounds, is black; the centre
            // (35,35) stays white, so nothing is filled.
            Assert.True(IsColor(circleBitmap, 8, 8, Color.Black));
            Assert.True(IsColor(circleBitmap, 35, 35, Color.White));
            Assert.True(IsColor(Paint(circle, false), 10, 35, Color.Red));
            Assert.IsType<NZCBaseSShapeCircle>(circle.Clone());
        }

        [Fact]
        public void Line_IsDrawnDraggedMovedHitAndPaintedButHasNoMask() {
            NZCBaseSShapeLine line = new NZCBaseSShapeLine(String.Empty, new Point(10, 10));
            line.StartDrawingNewShapeAction();
            line.UpdateLocation(new Point(150, 10), ImageSize, ImageSize);
            line.StopAction();
            // (150,10) is clamped to x 99.
            Assert.Equal(new[] { new Point(10, 10), new Point(99, 10) }, line.ShapePoints);
            // One pixel off the line hits; four pixels off does not.
            Assert.True(line.HitTest(new Point(50, 11)));
            Assert.False(line.HitTest(new Point(50, 14)));

            // (98,11) grabs the end point's handle; only that end moves, to (60,50).
            Drag(line, new Point(98, 11), new Point(60, 50));
            Assert.Equal(new Rectangle(10, 10, 50, 40), line.ShapeBounds);

            line.StartMovingShapeAction(new Point(20, 20));
            line.UpdateLocation(new Point(10, 10), ImageSize, ImageSize);
            // Both ends move by (-10,-10), the offset from the grab point.
            Assert.Equal(new[] { new Point(0, 0), new Point(50, 40) }, line.ShapePoints);

            // The line's midpoint (25,20) is blue, the brush color, not the red of the pen.
            Assert.True(IsColor(Paint(line, false), 25, 20, Color.Blue));
            Assert.Equal(line.ShapePoints, line.Clone().ShapePoints);
            Assert.Throws<NotSupportedException>(() => line.GenerateMask());
        }

        [Fact]
        public void OpenPolyline_AddsAVertexOnEachNewMouseUpAndEndsOnDoubleClick() {
            NZCBaseSShapeOpenPolyline polyline = new NZCBaseSShapeOpenPolyline(String.Empty, new Point(10, 10));
            // The first point equals the start and the last is repeated, so three vertices result.
            AddVertices(polyline, new Point(10, 10), new Point(50, 10), new Point(50, 50), new Point(50, 50));
            Assert.Equal(ActionState.Idle, polyline.State);
            Assert.Equal(new[] { new Point(10, 10), new Point(50, 10), new Point(50, 50) }, polyline.ShapePoints);
            Assert.True(polyline.IsValid());
            Assert.Equal(new Rectangle(10, 10, 40, 40), polyline.ShapeBounds);

            // Hits follow the segments: (30,11) lies next to the top one, while (45,20) between
            // them misses.
            Assert.True(polyline.HitTest(new Point(30, 11)));
            Assert.False(polyline.HitTest(new Point(45, 20)));
            Bitmap mask = polyline.GenerateMask();
            // The mask is still filled and relative to the bounds: (35,5) is image point (45,15)
            // inside the triangle, and (5,35) is (15,45) beyond the diagonal.
            Assert.True(IsColor(mask, 35, 5, Color.Black));
            Assert.True(IsColor(mask, 5, 35, Color.White));
            Assert.True(IsColor(Paint(polyline, false), 30, 10, Color.Red));
            Assert.Equal(polyline.ShapePoints, polyline.Clone().ShapePoints);

            Drag(polyline, new Point(51, 51), new Point(60, 150));
            // The dragged last vertex is clamped to y 99.
            Assert.Equal(new Point(60, 99), polyline.ShapePoints[2]);
            polyline.StartMovingShapeAction(new Point(0, 0));
            polyline.UpdateLocation(new Point(-20, 0), ImageSize, ImageSize);
            // The leftmost vertex at x 10 can only go to 0, so the move of -20 becomes -10.
            Assert.Equal(new Rectangle(0, 10, 50, 89), polyline.ShapeBounds);

            NZCBaseSShapeOpenPolyline flat = new NZCBaseSShapeOpenPolyline(String.Empty, new Point(10, 99));
            AddVertices(flat, new Point(50, 150), new Point(90, 99), new Point(90, 99));
            Assert.Equal(new[] { new Point(10, 99), new Point(50, 99), new Point(90, 99) }, flat.ShapePoints);
            // Bounds of 80 by 0 give a mask of 81 by 1, one pixel larger each way.
            Assert.Equal(new Size(81, 1), flat.GenerateMask().Size);
        }

        [Fact]
        public void ClosedPolyline_HitsItsInteriorAndMasksThePolygon() {
            NZCBaseSShapeClosedPolyline polygon = new NZCBaseSShapeClosedPolyline(String.Empty, new Point(10, 10));
            AddVertices(polygon, new Point(50, 10), new Point(50, 50), new Point(50, 50));
            Assert.Equal(3, polygon.ShapePoints.Count);
            Assert.True(polygon.IsValid());
            // Unlike the open polyline, the interior point (45,20) hits.
            Assert.True(polygon.HitTest(new Point(45, 20)));
            Assert.False(polygon.HitTest(new Point(20, 45)));

            Bitmap mask = polygon.GenerateMask();
            // One pixel larger than the 40 by 40 bounds each way.
            Assert.Equal(new Size(41, 41), mask.Size);
            Assert.True(IsColor(mask, 40, 20, Color.Black));
            Assert.True(IsColor(mask, 35, 5, Color.Black));
            Assert.True(IsColor(mask, 5, 35, Color.White));
            Bitmap bitmap = Paint(polygon, false);
            Assert.True(IsColor(bitmap, 30, 30, Color.Red));
            Assert.Equal(polygon.ShapePoints, polygon.Clone().ShapePoints);

            Drag(polygon, new Point(10, 10), new Point(10, 50));
            // Moving the first vertex to (10,50) brings (20,45) inside.
            Assert.True(polygon.HitTest(new Point(20, 45)));
            polygon.StartMovingShapeAction(new Point(0, 0));
            polygon.UpdateLocation(new Point(80, 0), ImageSize, ImageSize);
            // The move of 80 stops when the right edge reaches 99: x = 99 - 40 = 59.
            Assert.Equal(new Rectangle(59, 10, 40, 40), polygon.ShapeBounds);

            NZCBaseSShapeClosedPolyline outside = new NZCBaseSShapeClosedPolyline(String.Empty, new Point(10, 10));
            AddVertices(outside, new Point(50, 10), new Point(50, 150), new Point(50, 150));
            // A vertex placed at (50,150) is clamped to y 99.
            Assert.Equal(new[] { new Point(10, 10), new Point(50, 10), new Point(50, 99) }, outside.ShapePoints);
        }

        [Theory]
        [InlineData(ShapeType.Rectangle, typeof(NZCBaseSShapeRectangle))]
        [InlineData(ShapeType.Ellipse, typeof(NZCBaseSShapeEllipse))]
        [InlineData(ShapeType.Circle, typeof(NZCBaseSShapeCircle))]
        [InlineData(ShapeType.Line, typeof(NZCBaseSShapeLine))]
        [InlineData(ShapeType.OpenPolyline, typeof(NZCBaseSShapeOpenPolyline))]
        [InlineData(ShapeType.ClosedPolyline, typeof(NZCBaseSShapeClosedPolyline))]
        [InlineData(ShapeType.Undefined, null)]
        public void GenerateShapeFromMeasurement_GivesTheShapeOfTheMeasurement(ShapeType eShapeType, Type expectedType) {
            CallerMeasurement measurement = new CallerTrial().AddSubject().AddMeasurement("Head");
            measurement.ShapeType = eShapeType;
            measurement.ShapeBounds = new Rectangle(10, 10, 40, 40);
            // Bounds and points are set for every type; a line gets two points, the others three.
            measurement.ShapePoints.AddRange(new[] { new Point(10, 10), new Point(50, 50) });
            if (eShapeType != ShapeType.Line) {
                measurement.ShapePoints.Add(new Point(10, 50));
            }

            NZCBaseSShapeBase shape = NZCBaseSUtils.GenerateShapeFromMeasurement(measurement);

            if (expectedType == null) {
                Assert.Null(shape);
                return;
            }
            Assert.IsType(expectedType, shape);
            Assert.Equal(eShapeType, shape.ShapeType);
            // A fresh trial, so the label joins Subject 01 and the measurement name.
            Assert.Equal("Subject 01 / Head", shape.Label);
            Assert.Same(measurement, shape.Tag);
            Assert.Equal(measurement.ShapeBounds, shape.ShapeBounds);
            // Rectangle shapes are compared by bounds only.
            if (!(shape is NZCBaseSShapeRectangle)) {
                Assert.Equal(measurement.ShapePoints, shape.ShapePoints);
            }
        }

        [Fact]
        public void ConvertRectangleToDisplayRectangle_ConvertsTheOppositeCorners() {
            // (10,20) maps to (25,40) and the opposite corner (40,60) maps to (85,120), giving 60
            // by 80.
            Rectangle display = NZCBaseSUtils.ConvertRectangleToDisplayRectangle(new Rectangle(10, 20, 30, 40), p => new Point(2 * p.X + 5, 2 * p.Y));
            Assert.Equal(new Rectangle(25, 40, 60, 80), display);
        }
    }
}
