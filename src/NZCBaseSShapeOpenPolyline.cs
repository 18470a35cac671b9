/*
 * Implements a polyline shape drawn with the mouse, whose vertices are resize handles. While
 * drawing, each mouse-up adds a vertex at the clamped rubber-band end, and a double-click ends
 * drawing. UpdateLocation moves the rubber-band end, one grabbed vertex or the whole shape,
 * depending on the state set by the Start methods. After each change the cached path used for hit
 * testing and the bounds used for the label and the mask are rebuilt. Both the path and the mask
 * hold a polygon only once there are more than two vertices.
 */
namespace Melbelor.ZAF.Base.Service {
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    public class NZCBaseSShapeOpenPolyline : NZCBaseSShapeBase {
        /// <summary>
        /// A closed polygon through the vertices, rebuilt by UpdateGraphicsPath and used for
        /// outline hit testing; it is empty with two or fewer vertices.
        /// </summary>
        private GraphicsPath m_graphicsPath;
        /// <summary>
        /// The mouse position last applied while moving, so each UpdateLocation shifts the shape
        /// only by the difference since then.
        /// </summary>
        private Point m_pointPreviousMouseLocation;
        /// <summary>
        /// The rubber-band end while drawing: it is painted as the end of the trailing segment and
        /// becomes the next vertex on mouse-up.
        /// </summary>
        private Point m_pointCurrentMouseLocation;
        /// <summary>
        /// The vertex being dragged, from StartModifyingShapeAction until StopAction clears it.
        /// </summary>
        private NZCBaseSShapeResizeHandle m_activeResizeHandle;

        private AdjustableArrowCap m_arrowCap = new AdjustableArrowCap(4, 4);
        /// <summary>
        /// Its 3-pixel width gives the outline hit test a margin around the lines.
        /// </summary>
        private Pen m_penHitTest = new Pen(Brushes.Black, 3);

        public NZCBaseSShapeOpenPolyline(string strLabel, Point location) :
            base(ShapeType.OpenPolyline, strLabel) {
            // Starts with one vertex at the press point, which is also the rubber-band end, so the
            // trailing segment has zero length until the mouse moves.
            m_lstResizeHandles.Add(new NZCBaseSShapeResizeHandle(location, Cursors.SizeAll));
            m_pointCurrentMouseLocation = location;

            m_graphicsPath = new GraphicsPath();
            UpdateGraphicsPath();
            UpdateRectangle();
        }

        public NZCBaseSShapeOpenPolyline(string strLabel, ReadOnlyCollection<Point> rocPoints) :
            base(ShapeType.OpenPolyline, strLabel) {
            // Builds the shape from stored points, as Clone does; the points are not clamped here.
            foreach (Point point in rocPoints) {
                m_lstResizeHandles.Add(new NZCBaseSShapeResizeHandle(point, Cursors.SizeAll));
            }

            m_graphicsPath = new GraphicsPath();
            UpdateGraphicsPath();
            UpdateRectangle();
        }

        public override void OnPaint(PaintEventArgs e, Pen pen, Brush brush, bool bIsSelected, PointConversionFunction fctConvertPointToDisplayPoint) {
            Point pointPreviousLocation = Point.Empty;
            foreach (NZCBaseSShapeResizeHandle resizeHandle in m_lstResizeHandles) {
                Point pointCurrentLocation = resizeHandle.Location;

                // The first vertex has no previous vertex, so no segment is drawn into it.
                if (resizeHandle != m_lstResizeHandles[0]) {
                    e.Graphics.DrawLine(pen, fctConvertPointToDisplayPoint(pointPreviousLocation), fctConvertPointToDisplayPoint(pointCurrentLocation));
                }
                pointPreviousLocation = pointCurrentLocation;
            }
            // While drawing, adds the rubber-band segment from the last vertex to the mouse.
            if (State == ActionState.DrawingNewShape) {
                e.Graphics.DrawLine(pen, fctConvertPointToDisplayPoint(pointPreviousLocation), fctConvertPointToDisplayPoint(m_pointCurrentMouseLocation));
            }

            if (bIsSelected) {
                foreach (NZCBaseSShapeResizeHandle resizeHandle in m_lstResizeHandles) {
                    resizeHandle.OnPaint(e, fctConvertPointToDisplayPoint);
                }
            }

            if (!String.IsNullOrEmpty(Label)) {
                SizeF szFontSize = e.Graphics.MeasureString(Label, Control.DefaultFont);
                // Centres the label on the bounds in image coordinates before converting it:
                // bounds at X 10 with width 40 and text 20 wide put the label at X 20.
                Point pointLabel = new Point(
                    m_rectShapeBounds.X + m_rectShapeBounds.Width / 2 - Convert.ToInt32(szFontSize.Width / 2.0f),
                    m_rectShapeBounds.Y + m_rectShapeBounds.Height / 2 - Convert.ToInt32(szFontSize.Height / 2.0f));
                e.Graphics.DrawString(Label, Control.DefaultFont, brush, fctConvertPointToDisplayPoint(pointLabel));
            }

        }

        public override bool IsValid() {
            // Requires at least three vertices, the same count that the path and the mask need to
            // hold a polygon.
            return m_lstResizeHandles.Count > 2;
        }

        public override bool HitTest(Point location) {
            // Hits only near the outline drawn with the wide pen, which includes the closing edge
            // from the last vertex back to the first.
            return m_graphicsPath.IsOutlineVisible(location, m_penHitTest);
        }

        public override NZCBaseSShapeResizeHandle HitTestResizeHandle(Point location) {
            // Handles are tested in vertex order, so where handles overlap the earlier vertex
            // wins.
            foreach (NZCBaseSShapeResizeHandle resizeHandle in m_lstResizeHandles) {
                if (resizeHandle.HitTest(location)) {
                    return resizeHandle;
                }
            }
            return null;
        }

        public override void StartDrawingNewShapeAction() {
            State = ActionState.DrawingNewShape;
        }

        public override void StartMovingShapeAction(Point location) {
            State = ActionState.MovingExistingShape;
            m_pointPreviousMouseLocation = location;
        }

        public override void StartModifyingShapeAction(NZCBaseSShapeResizeHandle resizeHandle) {
            State = ActionState.ModifyingExistingShape;
            m_activeResizeHandle = resizeHandle;
        }

        public override void UpdateLocation(Point location, int iImageWidth, int iImageHeight) {
            if (State == ActionState.DrawingNewShape) {
                // Only the rubber-band end moves; no vertex is added until mouse-up.
                m_pointCurrentMouseLocation = ValidateLocation(location, iImageWidth, iImageHeight);
                UpdateGraphicsPath();
                UpdateRectangle();
            }
            else if (State == ActionState.ModifyingExistingShape) {
                m_activeResizeHandle.Location = ValidateLocation(location, iImageWidth, iImageHeight);

                UpdateGraphicsPath();
                UpdateRectangle();
            }
            else if (State == ActionState.MovingExistingShape) {
                // The offset since the last applied position: a move from (10,10) to (15,8) gives
                // (5,-2).
                Size szOffset = new Size(location.X - m_pointPreviousMouseLocation.X, location.Y - m_pointPreviousMouseLocation.Y);
                Size szApplicableOffset = new Size(0, 0);
                // If IsOffsetValid rejects the full offset, the offset it returns through the ref
                // argument is applied instead, and the stored position advances only by that
                // amount.
                if (IsOffsetValid(szOffset, iImageWidth, iImageHeight, ref szApplicableOffset)) {
                    ApplyOffset(szOffset);
                    m_pointPreviousMouseLocation = location;
                }
                else {
                    ApplyOffset(szApplicableOffset);
                    if (szApplicableOffset.Width != 0) {
                        m_pointPreviousMouseLocation.X += szApplicableOffset.Width;
                    }
                    if (szApplicableOffset.Height != 0) {
                        m_pointPreviousMouseLocation.Y += szApplicableOffset.Height;
                    }
                }
            }
        }

        public override void ApplyOffset(Size offset) {
            foreach (NZCBaseSShapeResizeHandle resizeHandle in m_lstResizeHandles) {
                // Shifts every vertex by the same offset, then rebuilds the path and the bounds
                // from them.
                resizeHandle.Location = Point.Add(resizeHandle.Location, offset);
            }

            UpdateGraphicsPath();
            UpdateRectangle();
        }

        public override void MouseUp(Point location) {
            base.MouseUp(location);

            if (State == ActionState.DrawingNewShape) {
                // The vertex is the rubber-band end, which UpdateLocation has clamped to the image.
                location = m_pointCurrentMouseLocation;
                // A vertex is skipped when it falls inside the last vertex's handle, which is
                // wider than an exact equality check.
                bool bAddPoint = true;
                if ((m_lstResizeHandles.Count > 0) && (m_lstResizeHandles[m_lstResizeHandles.Count - 1].HitTest(location))) {
                    // Prevent two subsequent equal points
                    bAddPoint = false;
                }

                if (bAddPoint) {
                    m_lstResizeHandles.Add(new NZCBaseSShapeResizeHandle(location, Cursors.SizeAll));
                }
            }
        }

        public override void MouseDoubleClick(MouseEventArgs e) {
            base.MouseDoubleClick(e);
            if (State == ActionState.DrawingNewShape) {
                // StopAction also rebuilds the path and the bounds from the vertices added so far.
                StopAction();
            }
        }

        public override void StopAction() {
            State = ActionState.Idle;
            // A later drag needs a new StartModifyingShapeAction to pick a handle again.
            m_activeResizeHandle = null;

            UpdateGraphicsPath();
            UpdateRectangle();
        }

        public override Bitmap GenerateMask() {
            // The bounds' width and height run from the first to the last vertex pixel, so the mask
            // is one pixel larger on each axis to hold the last ones.
            Bitmap bmpMask = new Bitmap(m_rectShapeBounds.Width + 1, m_rectShapeBounds.Height + 1);

            GraphicsPath graphicsPath = new GraphicsPath();
            // With two or fewer vertices the path stays empty, so the mask comes out all white.
            if (m_lstResizeHandles.Count > 2) {
                List<Point> lstShapePoints = new List<Point>();
                foreach (NZCBaseSShapeResizeHandle resizeHandle in m_lstResizeHandles) {
                    // Moves vertices into mask coordinates by the bounds' origin: vertex (30,40)
                    // with bounds at (10,20) lands at (20,20).
                    lstShapePoints.Add(new Point(resizeHandle.Location.X - m_rectShapeBounds.X, resizeHandle.Location.Y - m_rectShapeBounds.Y));
                }
                graphicsPath.AddPolygon(lstShapePoints.ToArray());
            }

            using (Graphics graphics = Graphics.FromImage(bmpMask)) {
                // White marks the background and black the polygon, filled as closed from the last
                // vertex back to the first.
                graphics.Clear(Color.White);
                graphics.FillPath(Brushes.Black, graphicsPath);
            }
            graphicsPath.Dispose();

            return bmpMask;
        }

        public override NZCBaseSShapeBase Clone() {
            // The copy gets an empty label and its vertices from ShapePoints; no action state or
            // rubber-band data carries over.
            return new NZCBaseSShapeOpenPolyline(String.Empty, ShapePoints);
        }

        private void UpdateGraphicsPath() {
            m_graphicsPath.Reset();
            if (m_lstResizeHandles.Count > 2) {
                List<Point> lstShapePoints = new List<Point>();
                foreach (NZCBaseSShapeResizeHandle resizeHandle in m_lstResizeHandles) {
                    lstShapePoints.Add(resizeHandle.Location);
                }
                m_graphicsPath.AddPolygon(lstShapePoints.ToArray());
            }
        }

        private void UpdateRectangle() {
            // Starting from the extreme int values lets the first vertex set all four limits.
            int iMinX = Int32.MaxValue;
            int iMinY = Int32.MaxValue;
            int iMaxX = Int32.MinValue;
            int iMaxY = Int32.MinValue;
            foreach (NZCBaseSShapeResizeHandle resizeHandle in m_lstResizeHandles) {
                iMinX = Math.Min(iMinX, resizeHandle.Location.X);
                iMaxX = Math.Max(iMaxX, resizeHandle.Location.X);
                iMinY = Math.Min(iMinY, resizeHandle.Location.Y);
                iMaxY = Math.Max(iMaxY, resizeHandle.Location.Y);
            }
            // Width and height are max minus min: X from 10 to 50 gives X 10 and width 40, one
            // less than the 41 pixel columns spanned.
            m_rectShapeBounds = new Rectangle(iMinX, iMinY, iMaxX - iMinX, iMaxY - iMinY);
        }
    }
}
