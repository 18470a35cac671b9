/*
 * Implements an axis-aligned rectangle shape, optionally kept square, that is drawn, moved and
 * resized with the mouse. The bounds hold the geometry: every change rewrites them, then
 * UpdateResizeHandles rebuilds the handles from them. A Start method sets the state and, for
 * resizing, records which corner or edge must stay put; UpdateLocation then reshapes the bounds
 * around that part, or shifts them when moving. Squares get only the four corner handles, so only
 * corner resizing can reach them.
 */
namespace Melbelor.ZAF.Base.Service {
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public class NZCBaseSShapeRectangle : NZCBaseSShapeBase {
        /// <summary>
        /// Tags stored on the handles so StartModifyingShapeAction knows which handle was grabbed;
        /// corners and edge midpoints are numbered clockwise from top-left, and First and Last
        /// alias the ends of that range.
        /// </summary>
        internal enum ResizeHandleLocation {
            FirstLocation = 0,
            TopLeft = 0,
            TopMiddle = 1,
            TopRight = 2,
            RightMiddle = 3,
            BottomRight = 4,
            BottomMiddle = 5,
            BottomLeft = 6,
            LeftMiddle = 7,
            LastLocation = 7
        }

        /// <summary>
        /// Whether a resize keeps the opposite corner in place, as for corner handles and for
        /// drawing, or the opposite edge, as for the edge-middle handles.
        /// </summary>
        internal enum ResizingFixedPart {
            FixedCorner,
            FixedLine,
        }


        /// <summary>
        /// When set, drawing and corner resizing keep width and height equal, and no edge handles
        /// are created.
        /// </summary>
        private bool m_bSquare;
        private ResizingFixedPart m_eResizingFixedPart;
        /// <summary>
        /// The corner that stays in place while drawing or while a corner handle is dragged.
        /// </summary>
        private Point m_pointFixedCornerLocation;
        /// <summary>
        /// The ends of the edge that stays in place while an edge handle is dragged; equal X values
        /// mark a vertical edge.
        /// </summary>
        private Point m_pointFixedLinePoint1;
        private Point m_pointFixedLinePoint2;
        /// <summary>
        /// The mouse position last applied while moving, as offsets are taken from it.
        /// </summary>
        private Point m_pointPreviousMouseLocation;

        public NZCBaseSShapeRectangle(string strLabel, Rectangle rectangle, bool bSquare = false) :
            base(ShapeType.Rectangle, strLabel) {
            m_bSquare = bSquare;
            m_rectShapeBounds = rectangle;
            UpdateResizeHandles();
        }

        public bool IsSquare {
            get {
                return m_bSquare;
            }
            // Setting this does not rebuild the handles; they follow on the next change to the
            // bounds.
            set {
                m_bSquare = value;
            }
        }



        public override void OnPaint(PaintEventArgs pe, Pen pen, Brush brush, bool bIsSelected, PointConversionFunction fctConvertPointToDisplayPoint) {
            pe.Graphics.DrawRectangle(pen, NZCBaseSUtils.ConvertRectangleToDisplayRectangle(m_rectShapeBounds, fctConvertPointToDisplayPoint));

            if (!String.IsNullOrEmpty(Label)) {
                SizeF szFontSize = pe.Graphics.MeasureString(Label, Control.DefaultFont);
                // Centres the label on the bounds in image coordinates, then converts only its
                // anchor point for display.
                Point pointLabel = new Point(
                    m_rectShapeBounds.X + m_rectShapeBounds.Width / 2 - Convert.ToInt32(szFontSize.Width / 2.0f),
                    m_rectShapeBounds.Y + m_rectShapeBounds.Height / 2 - Convert.ToInt32(szFontSize.Height / 2.0f));
                pe.Graphics.DrawString(Label, Control.DefaultFont, brush, fctConvertPointToDisplayPoint(pointLabel));
            }

            if (bIsSelected) {
                foreach (NZCBaseSShapeResizeHandle resizeHandle in m_lstResizeHandles) {
                    resizeHandle.OnPaint(pe, fctConvertPointToDisplayPoint);
                }
            }
        }

        public override bool IsValid() {
            // Both sides must exceed 2 pixels, so a 3 by 2 drag is rejected.
            return ((m_rectShapeBounds.Width > 2) && (m_rectShapeBounds.Height > 2));
        }

        public override bool HitTest(Point location) {
            // Tests the whole interior; Rectangle.Contains leaves out the points on the right and
            // bottom edges.
            return m_rectShapeBounds.Contains(location);
        }

        public override NZCBaseSShapeResizeHandle HitTestResizeHandle(Point location) {
            // Returns the first handle that reports a hit; corners come first in the list.
            foreach (NZCBaseSShapeResizeHandle resizeHandle in m_lstResizeHandles) {
                if (resizeHandle.HitTest(location)) {
                    return resizeHandle;
                }
            }
            return null;
        }

        public override void StartDrawingNewShapeAction() {
            State = ActionState.DrawingNewShape;
            // The anchor is the bounds' current top-left, which stays in place while the mouse
            // sets the opposite corner.
            m_pointFixedCornerLocation = m_rectShapeBounds.Location;
        }

        public override void StartMovingShapeAction(Point location) {
            State = ActionState.MovingExistingShape;
            m_pointPreviousMouseLocation = location;
        }

        public override void StartModifyingShapeAction(NZCBaseSShapeResizeHandle resizeHandle) {
            State = ActionState.ModifyingExistingShape;
            // The Tag holds a ResizeHandleLocation set by UpdateResizeHandles. Each corner handle
            // keeps the diagonally opposite corner in place, and each edge handle keeps the
            // opposite edge: grabbing TopRight on bounds (10,20,30,40) anchors (10,60).
            ResizeHandleLocation eResizeHandleLocation = (ResizeHandleLocation)resizeHandle.Tag;
            if (eResizeHandleLocation == ResizeHandleLocation.TopLeft) {
                m_eResizingFixedPart = ResizingFixedPart.FixedCorner;
                m_pointFixedCornerLocation = new Point(m_rectShapeBounds.Right, m_rectShapeBounds.Bottom);
            }
            else if (eResizeHandleLocation == ResizeHandleLocation.TopRight) {
                m_eResizingFixedPart = ResizingFixedPart.FixedCorner;
                m_pointFixedCornerLocation = new Point(m_rectShapeBounds.X, m_rectShapeBounds.Bottom);
            }
            else if (eResizeHandleLocation == ResizeHandleLocation.BottomLeft) {
                m_eResizingFixedPart = ResizingFixedPart.FixedCorner;
                m_pointFixedCornerLocation = new Point(m_rectShapeBounds.Right, m_rectShapeBounds.Top);
            }
            else if (eResizeHandleLocation == ResizeHandleLocation.BottomRight) {
                m_eResizingFixedPart = ResizingFixedPart.FixedCorner;
                m_pointFixedCornerLocation = new Point(m_rectShapeBounds.X, m_rectShapeBounds.Top);
            }
            else if (eResizeHandleLocation == ResizeHandleLocation.TopMiddle) {
                m_eResizingFixedPart = ResizingFixedPart.FixedLine;
                m_pointFixedLinePoint1 = new Point(m_rectShapeBounds.X, m_rectShapeBounds.Bottom);
                m_pointFixedLinePoint2 = new Point(m_rectShapeBounds.Right, m_rectShapeBounds.Bottom);
            }
            else if (eResizeHandleLocation == ResizeHandleLocation.RightMiddle) {
                m_eResizingFixedPart = ResizingFixedPart.FixedLine;
                m_pointFixedLinePoint1 = new Point(m_rectShapeBounds.X, m_rectShapeBounds.Y);
                m_pointFixedLinePoint2 = new Point(m_rectShapeBounds.X, m_rectShapeBounds.Bottom);
            }
            else if (eResizeHandleLocation == ResizeHandleLocation.BottomMiddle) {
                m_eResizingFixedPart = ResizingFixedPart.FixedLine;
                m_pointFixedLinePoint1 = new Point(m_rectShapeBounds.X, m_rectShapeBounds.Y);
                m_pointFixedLinePoint2 = new Point(m_rectShapeBounds.Right, m_rectShapeBounds.Y);
            }
            else if (eResizeHandleLocation == ResizeHandleLocation.LeftMiddle) {
                m_eResizingFixedPart = ResizingFixedPart.FixedLine;
                m_pointFixedLinePoint1 = new Point(m_rectShapeBounds.Right, m_rectShapeBounds.Y);
                m_pointFixedLinePoint2 = new Point(m_rectShapeBounds.Right, m_rectShapeBounds.Bottom);
            }
        }

        public override void StopAction() {
            // No rebuild is needed, as every change has already refreshed the handles.
            State = ActionState.Idle;
        }

        public override void UpdateLocation(Point location, int iImageWidth, int iImageHeight) {
            if (State == ActionState.DrawingNewShape) {
                // Drawing reuses the corner resize, anchored at the corner set by
                // StartDrawingNewShapeAction.
                HandleResizeWithFixedCorner(ValidateLocation(location, iImageWidth, iImageHeight), iImageWidth, iImageHeight);
            }
            else if (State == ActionState.ModifyingExistingShape) {
                if (m_eResizingFixedPart == ResizingFixedPart.FixedCorner) {
                    HandleResizeWithFixedCorner(ValidateLocation(location, iImageWidth, iImageHeight), iImageWidth, iImageHeight);
                }
                else {
                    // The edge resize receives only the clamped point; the other axis comes from
                    // the edge that stays in place.
                    HandleResizeWithFixedLine(ValidateLocation(location, iImageWidth, iImageHeight));
                }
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
            // Shifts the bounds, then rebuilds the handles at their new places.
            m_rectShapeBounds.Offset(offset.Width, offset.Height);
            UpdateResizeHandles();
        }

        public override Bitmap GenerateMask() {
            // The mask has exactly the bounds' size and is filled all black, so the whole
            // rectangle is marked inside.
            Bitmap bmpMask = new Bitmap(m_rectShapeBounds.Width, m_rectShapeBounds.Height);
            using (Graphics graphics = Graphics.FromImage(bmpMask)) {
                graphics.Clear(Color.White);
                graphics.FillRectangle(Brushes.Black, new Rectangle(0, 0, m_rectShapeBounds.Width, m_rectShapeBounds.Height));
            }

            return bmpMask;
        }

        public override NZCBaseSShapeBase Clone() {
            // The copy keeps the bounds and the square setting, but not the label or any action in
            // progress.
            return new NZCBaseSShapeRectangle(String.Empty, ShapeBounds, IsSquare);
        }


        /// <summary>
        /// Rebuilds every handle from the bounds: bounds (0,0,10,6) put the corners at (0,0),
        /// (10,0), (0,6) and (10,6), TopMiddle at (5,0) and RightMiddle at (10,3).
        /// </summary>
        private void UpdateResizeHandles() {
            m_lstResizeHandles.Clear();
            // FirstLocation equals TopLeft, so StartModifyingShapeAction matches this handle as
            // TopLeft.
            m_lstResizeHandles.Add(new NZCBaseSShapeResizeHandle(new Point(m_rectShapeBounds.X, m_rectShapeBounds.Y), Cursors.SizeNWSE, ResizeHandleLocation.FirstLocation));
            m_lstResizeHandles.Add(new NZCBaseSShapeResizeHandle(new Point(m_rectShapeBounds.Right, m_rectShapeBounds.Y), Cursors.SizeNESW, ResizeHandleLocation.TopRight));
            m_lstResizeHandles.Add(new NZCBaseSShapeResizeHandle(new Point(m_rectShapeBounds.X, m_rectShapeBounds.Bottom), Cursors.SizeNESW, ResizeHandleLocation.BottomLeft));
            m_lstResizeHandles.Add(new NZCBaseSShapeResizeHandle(new Point(m_rectShapeBounds.Right, m_rectShapeBounds.Bottom), Cursors.SizeNWSE, ResizeHandleLocation.BottomRight));
            // Midpoints are added after the corners, so when the rectangle is small enough for
            // handles to overlap, HitTestResizeHandle picks a corner first.
            if (!m_bSquare) {
                m_lstResizeHandles.Add(new NZCBaseSShapeResizeHandle(new Point(m_rectShapeBounds.X + m_rectShapeBounds.Width / 2, m_rectShapeBounds.Y), Cursors.SizeNS, ResizeHandleLocation.TopMiddle));
                m_lstResizeHandles.Add(new NZCBaseSShapeResizeHandle(new Point(m_rectShapeBounds.Right, m_rectShapeBounds.Y + m_rectShapeBounds.Height / 2), Cursors.SizeWE, ResizeHandleLocation.RightMiddle));
                m_lstResizeHandles.Add(new NZCBaseSShapeResizeHandle(new Point(m_rectShapeBounds.X + m_rectShapeBounds.Width / 2, m_rectShapeBounds.Bottom), Cursors.SizeNS, ResizeHandleLocation.BottomMiddle));
                m_lstResizeHandles.Add(new NZCBaseSShapeResizeHandle(new Point(m_rectShapeBounds.X, m_rectShapeBounds.Y + m_rectShapeBounds.Height / 2), Cursors.SizeWE, ResizeHandleLocation.LeftMiddle));
            }
        }

        private void HandleResizeWithFixedCorner(Point location, int iImageWidth, int iImageHeight) {
            if (m_bSquare) {
                // The side is the larger of the two distances from the anchor: anchor (10,10) and
                // mouse (40,25) give 30.
                int iNewWidth = Math.Max(Math.Abs(m_pointFixedCornerLocation.X - location.X), Math.Abs(m_pointFixedCornerLocation.Y - location.Y));
                // The side is held to the room between the fixed corner and the image border on
                // the mouse's side of each axis, so the square stays inside the image.
                iNewWidth = Math.Min(iNewWidth, (location.X < m_pointFixedCornerLocation.X) ? m_pointFixedCornerLocation.X : iImageWidth - 1 - m_pointFixedCornerLocation.X);
                // In an image 100 pixels wide, an anchor at X 80 with the mouse to its right
                // leaves 19, so a side of 30 shrinks to 19.
                iNewWidth = Math.Min(iNewWidth, (location.Y < m_pointFixedCornerLocation.Y) ? m_pointFixedCornerLocation.Y : iImageHeight - 1 - m_pointFixedCornerLocation.Y);
                // The square grows from the anchor toward the mouse on each axis separately, so it
                // can open into any of the four quadrants.
                if (location.X < m_pointFixedCornerLocation.X) {
                    m_rectShapeBounds.X = m_pointFixedCornerLocation.X - iNewWidth;
                    m_rectShapeBounds.Width = m_pointFixedCornerLocation.X - m_rectShapeBounds.X;
                }
                else {
                    m_rectShapeBounds.X = m_pointFixedCornerLocation.X;
                    m_rectShapeBounds.Width = iNewWidth;
                }
                if (location.Y < m_pointFixedCornerLocation.Y) {
                    m_rectShapeBounds.Y = m_pointFixedCornerLocation.Y - iNewWidth;
                    m_rectShapeBounds.Height = iNewWidth;
                }
                else {
                    m_rectShapeBounds.Y = m_pointFixedCornerLocation.Y;
                    m_rectShapeBounds.Height = iNewWidth;
                }
            }
            else {
                // A free rectangle spans the anchor and the mouse point directly; UpdateLocation
                // has already clamped that point to the image.
                m_rectShapeBounds.X = Math.Min(m_pointFixedCornerLocation.X, location.X);
                m_rectShapeBounds.Y = Math.Min(m_pointFixedCornerLocation.Y, location.Y);
                m_rectShapeBounds.Width = Math.Abs(m_pointFixedCornerLocation.X - location.X);
                m_rectShapeBounds.Height = Math.Abs(m_pointFixedCornerLocation.Y - location.Y);
            }
            UpdateResizeHandles();
        }

        void HandleResizeWithFixedLine(Point location) {
            int iNewX, iNewY, iNewWidth, iNewHeight;
            // When both ends share an X value the fixed edge is vertical and only the horizontal
            // span follows the mouse; otherwise only the vertical span does. An edge at X 50 with
            // the mouse at X 20 gives X 20 and width 30.
            if (m_pointFixedLinePoint1.X == m_pointFixedLinePoint2.X) {
                // vertical line fixed
                iNewX = Math.Min(m_pointFixedLinePoint1.X, m_pointFixedLinePoint2.X);
                iNewX = Math.Min(location.X, iNewX);
                iNewY = Math.Min(m_pointFixedLinePoint1.Y, m_pointFixedLinePoint2.Y);
                iNewWidth = Math.Abs(location.X - m_pointFixedLinePoint1.X);
                iNewHeight = Math.Abs(m_pointFixedLinePoint1.Y - m_pointFixedLinePoint2.Y);
            }
            else {
                // horizontal line fixed
                iNewX = Math.Min(m_pointFixedLinePoint1.X, m_pointFixedLinePoint2.X);
                iNewY = Math.Min(m_pointFixedLinePoint1.Y, m_pointFixedLinePoint2.Y);
                iNewY = Math.Min(iNewY, location.Y);
                iNewWidth = Math.Abs(m_pointFixedLinePoint1.X - m_pointFixedLinePoint2.X);
                iNewHeight = Math.Abs(location.Y - m_pointFixedLinePoint1.Y);
            }
            // All four fields are rewritten, so the mouse may cross the fixed edge and the
            // rectangle turns over to that edge's other side.
            m_rectShapeBounds.X = iNewX;
            m_rectShapeBounds.Y = iNewY;
            m_rectShapeBounds.Width = iNewWidth;
            m_rectShapeBounds.Height = iNewHeight;

            UpdateResizeHandles();
        }
    }
}
