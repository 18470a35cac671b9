using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Melbelor.ZAF.Base.Service
{
  /// <summary>
  /// Subclass of NZCBaseSShapeBase representing a closed polyline-shaped shape.
  /// </summary>
  public class NZCBaseSShapeClosedPolyline : NZCBaseSShapeBase
  {
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="strLabel">label</param>
    /// <param name="location">initial point</param>
    public NZCBaseSShapeClosedPolyline(string strLabel, Point location) :
      base(ShapeType.ClosedPolyline, strLabel)
    {
      // Drawing starts with one vertex; MouseUp adds the following ones.
      m_lstResizeHandles.Add(new NZCBaseSShapeResizeHandle(location, Cursors.SizeAll));
      m_pointCurrentMouseLocation = location;
      m_graphicsPath = new GraphicsPath();
    } //constructor


    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="strLabel">label</param>
    /// <param name="rocPoints">array of points describing the closed polyline shape</param>
    public NZCBaseSShapeClosedPolyline(string strLabel, ReadOnlyCollection<Point> rocPoints) :
      base(ShapeType.ClosedPolyline, strLabel)
    {
      foreach (Point point in rocPoints)
      {
        m_lstResizeHandles.Add(new NZCBaseSShapeResizeHandle(point, Cursors.SizeAll));
      } //foreach
      m_graphicsPath = new GraphicsPath();
      // The path must be built before the bounds are derived for hit tests to work at once; both
      // need three or more points to be meaningful.
      UpdateGraphicsPath();
      UpdateRectangle();
    } //constructor


    /// <summary>
    /// Paints the shape on the window's surface.
    /// </summary>
    /// <param name="e">PaintEventArgs from Paint event handler</param>
    /// <param name="pen">pen</param>
    /// <param name="brush">brush</param>
    /// <param name="bIsSelected">indicates whether or not the shape is selected</param>
    /// <param name="fctConvertPointToDisplayPoint">conversion function: image point to display point</param>
    public override void OnPaint(PaintEventArgs e, Pen pen, Brush brush, bool bIsSelected, PointConversionFunction fctConvertPointToDisplayPoint)
    {
      Point previousVertex = Point.Empty;
      foreach (NZCBaseSShapeResizeHandle resizeHandle in m_lstResizeHandles)
      {
        Point currentVertex = resizeHandle.Location;
        // The first vertex has no previous vertex, so no segment is drawn into it.
        if (resizeHandle != m_lstResizeHandles[0])
        {
          e.Graphics.DrawLine(pen, fctConvertPointToDisplayPoint.Invoke(previousVertex), fctConvertPointToDisplayPoint.Invoke(currentVertex));
        } //if
        previousVertex = currentVertex;
        if (bIsSelected)
        {
          resizeHandle.OnPaint(e, fctConvertPointToDisplayPoint);
        } //if
      } //foreach
      if (State == ActionState.DrawingNewShape)
      {
        // While drawing, a rubber-band segment runs from the last vertex to the mouse and, from
        // three vertices on, back to the first to preview the closure.
        e.Graphics.DrawLine(pen, fctConvertPointToDisplayPoint.Invoke(previousVertex), fctConvertPointToDisplayPoint.Invoke(m_pointCurrentMouseLocation));
        if (m_lstResizeHandles.Count > 2)
        {
          e.Graphics.DrawLine(pen, fctConvertPointToDisplayPoint.Invoke(m_pointCurrentMouseLocation), fctConvertPointToDisplayPoint.Invoke(m_lstResizeHandles[0].Location));
        } //if
      }
      else if (m_lstResizeHandles.Count > 2)
      {
        // Closing edge between last and first vertex, drawn only once the polygon has at least
        // three vertices.
        e.Graphics.DrawLine(pen, fctConvertPointToDisplayPoint.Invoke(m_lstResizeHandles[0].Location), fctConvertPointToDisplayPoint.Invoke(m_lstResizeHandles[m_lstResizeHandles.Count - 1].Location));
      }
      if (bIsSelected)
      {
        foreach (NZCBaseSShapeResizeHandle resizeHandle in m_lstResizeHandles)
        {
          resizeHandle.OnPaint(e, fctConvertPointToDisplayPoint);
        } //foreach
      } //if
      if (!string.IsNullOrEmpty(Label))
      {
        SizeF sizeLabel = e.Graphics.MeasureString(Label, Control.DefaultFont);
        // Label centred on the bounds in image coordinates before conversion to display
        // coordinates.
        Point pointLabelLocation = new Point(m_rectShapeBounds.X + m_rectShapeBounds.Width / 2 - Convert.ToInt32(sizeLabel.Width / 2), m_rectShapeBounds.Y + m_rectShapeBounds.Height / 2 - Convert.ToInt32(sizeLabel.Height / 2));
        e.Graphics.DrawString(Label, Control.DefaultFont, brush, fctConvertPointToDisplayPoint.Invoke(pointLabelLocation));
      } //if
    } //OnPaint


    /// <summary>
    /// Tests if the shape is valid.
    /// </summary>
    /// <returns>bool: true if the shape is valid, false otherwise</returns>
    public override bool IsValid()
    {
      // At least three vertices are needed to enclose an area.
      return (m_lstResizeHandles.Count > 2);
    } //IsValid


    /// <summary>
    /// Tests if the point is inside the shape.
    /// </summary>
    /// <param name="location">point</param>
    /// <returns>bool: true if the shape encompasses the point, false otherwise</returns>
    public override bool HitTest(Point location)
    {
      bool bHitTest = false;
      if (m_lstResizeHandles.Count >= 2)
      {
        // The path stays empty below three vertices, so a two-point shape is never hit.
        bHitTest = m_graphicsPath.IsVisible(location);
      } //if
      return bHitTest;
    } //HitTest


    /// <summary>
    /// Tests if the point is onto a resize handle of the shape.
    /// </summary>
    /// <param name="location">point</param>
    /// <returns>NZCBaseSShapeResizeHandle: resize handle under the point; can be null</returns>
    public override NZCBaseSShapeResizeHandle HitTestResizeHandle(Point location)
    {
      foreach (NZCBaseSShapeResizeHandle resizeHandle in m_lstResizeHandles)
      {
        if (resizeHandle.HitTest(location))
        {
          return resizeHandle;
        } //if
      } //foreach
      return null;
    } //HitTestResizeHandle


    /// <summary>
    /// Starts a new action for the shape: drawing a new shape.
    /// </summary>
    public override void StartDrawingNewShapeAction()
    {
      State = ActionState.DrawingNewShape;
    } //StartDrawingNewShapeAction


    /// <summary>
    /// Starts a new action for the shape: moving an existing shape.
    /// </summary>
    /// <param name="location">initial mouse location</param>
    public override void StartMovingShapeAction(Point location)
    {
      State = ActionState.MovingExistingShape;
      m_pointPreviousMouseLocation = location;
    } //StartMovingShapeAction


    /// <summary>
    /// Starts a new action for the shape: modifying an existing shape.
    /// </summary>
    /// <param name="resizeHandle">resize handle to be manipulated by the user</param>
    public override void StartModifyingShapeAction(NZCBaseSShapeResizeHandle resizeHandle)
    {
      State = ActionState.ModifyingExistingShape;
      m_activeResizeHandle = resizeHandle;
    } //StartModifyingShapeAction


    /// <summary>
    /// Updates the current action with the new mouse location.
    /// </summary>
    /// <param name="location">new mouse location</param>
    /// <param name="iImageWidth">image width</param>
    /// <param name="iImageHeight">image height</param>
    public override void UpdateLocation(Point location, int iImageWidth, int iImageHeight)
    {
      if (State == ActionState.DrawingNewShape)
      {
        // While drawing, only the rubber-band end is updated; the vertex list changes on MouseUp.
        m_pointCurrentMouseLocation = ValidateLocation(location, iImageWidth, iImageHeight);
      }
      else if (State == ActionState.ModifyingExistingShape)
      {
        // The path and bounds are not rebuilt here; StopAction refreshes them when the drag ends.
        m_activeResizeHandle.Location = ValidateLocation(location, iImageWidth, iImageHeight);
      }
      else if (State == ActionState.MovingExistingShape)
      {
        // Offset is relative to the last accepted mouse position, not to the start of the drag.
        Size offset = new Size(location.X - m_pointPreviousMouseLocation.X, location.Y - m_pointPreviousMouseLocation.Y);
        Size maxOffset = new Size(0, 0);
        if (IsOffsetValid(offset, iImageWidth, iImageHeight, ref maxOffset))
        {
          ApplyOffset(offset);
          m_pointPreviousMouseLocation = location;
        }
        else
        {
          // The shape is pushed flush against the border and the reference point advances only by
          // what was applied, so the shape keeps its distance from the cursor until the cursor
          // comes back.
          ApplyOffset(maxOffset);
          if (maxOffset.Width != 0)
          {
            m_pointPreviousMouseLocation.X += maxOffset.Width;
          } //if
          if (maxOffset.Height != 0)
          {
            m_pointPreviousMouseLocation.Y += maxOffset.Height;
          } //if
        } //if..else
      } //if..else
    } //UpdateLocation


    /// <summary>
    /// Translates the shape according to the offset parameter.
    /// </summary>
    /// <param name="offset">horizontal and vertical shifts</param>
    public override void ApplyOffset(Size offset)
    {
      foreach (NZCBaseSShapeResizeHandle resizeHandle in m_lstResizeHandles)
      {
        resizeHandle.Location = Point.Add(resizeHandle.Location, offset);
      } //foreach
      UpdateGraphicsPath();
      UpdateRectangle();
    } //ApplyOffset


    /// <summary>
    /// Should be called when the mouse changes state from down to up.
    /// </summary>
    /// <param name="location">current mouse location</param>
    public override void MouseUp(Point location)
    {
      base.MouseUp(location);
      if (State == ActionState.DrawingNewShape)
      {
        // The vertex is the rubber-band end, which UpdateLocation has clamped to the image.
        location = m_pointCurrentMouseLocation;
        bool bIsNewPoint = true;
        if (m_lstResizeHandles.Count > 0)
        {
          // A release on the last vertex's handle is taken as a repeat, which keeps a double-click
          // from adding a duplicate vertex.
          if (m_lstResizeHandles[m_lstResizeHandles.Count - 1].HitTest(location))
          {
            bIsNewPoint = false;
          } //if
        } //if
        if (bIsNewPoint)
        {
          m_lstResizeHandles.Add(new NZCBaseSShapeResizeHandle(location, Cursors.SizeAll));
        } //if
      } //if
    } //MouseUp


    /// <summary>
    /// Should be called when the user double-clicks.
    /// </summary>
    /// <param name="e">MouseEventArgs from MouseDoubleClick event</param>
    public override void MouseDoubleClick(MouseEventArgs e)
    {
      base.MouseDoubleClick(e);
      if (State == ActionState.DrawingNewShape)
      {
        StopAction();
      } //if
    } //MouseDoubleClick


    /// <summary>
    /// Stops any ongoing action.
    /// </summary>
    public override void StopAction()
    {
      State = ActionState.Idle;
      m_activeResizeHandle = null;
      // Path and bounds are rebuilt here because drawing and handle drags change vertices without
      // refreshing them.
      UpdateGraphicsPath();
      UpdateRectangle();
    } //StopAction


    /// <summary>
    /// Generates the mask image corresponding to the shape.
    /// </summary>
    /// <returns>mask image</returns>
    public override Bitmap GenerateMask()
    {
      // The bounds' width and height run from the first to the last vertex pixel, so the mask is
      // one pixel larger on each axis to hold the last ones.
      Bitmap bitmapMask = new Bitmap(m_rectShapeBounds.Width + 1, m_rectShapeBounds.Height + 1);
      GraphicsPath graphicsPath = new GraphicsPath();
      if (m_lstResizeHandles.Count > 2)
      {
        List<Point> lstPoints = new List<Point>();
        foreach (NZCBaseSShapeResizeHandle resizeHandle in m_lstResizeHandles)
        {
          // Vertices are shifted by the bounds' origin so the polygon lands in mask coordinates.
          // Example: vertex (50,30) with bounds at (40,20) goes to (10,10).
          lstPoints.Add(new Point(resizeHandle.Location.X - m_rectShapeBounds.X, resizeHandle.Location.Y - m_rectShapeBounds.Y));
        } //foreach
        // With fewer than three vertices the path stays empty and the mask is all white.
        graphicsPath.AddPolygon(lstPoints.ToArray());
      } //if
      using (Graphics gfx = Graphics.FromImage(bitmapMask))
      {
        gfx.Clear(Color.White);
        gfx.FillPath(Brushes.Black, graphicsPath);
      } //using
      graphicsPath.Dispose();
      return bitmapMask;
    } //GenerateMask


    /// <summary>
    /// Creates a deep copy of the shape.
    /// </summary>
    /// <returns>NZCBaseSShapeBase: clone of the shape</returns>
    public override NZCBaseSShapeBase Clone()
    {
      // The copy gets an empty label and the same vertex positions with fresh handles.
      return new NZCBaseSShapeClosedPolyline(string.Empty, ShapePoints);
    } //Clone


    //private methods

    /// <summary>
    /// Updates the graphics path containing the actual shape.
    /// </summary>
    private void UpdateGraphicsPath()
    {
      m_graphicsPath.Reset();
      if (m_lstResizeHandles.Count > 2)
      {
        List<Point> lstPoints = new List<Point>();
        foreach (NZCBaseSShapeResizeHandle resizeHandle in m_lstResizeHandles)
        {
          lstPoints.Add(resizeHandle.Location);
        } //foreach
        m_graphicsPath.AddPolygon(lstPoints.ToArray());
      } //if
    } //UpdateGraphicsPath


    /// <summary>
    /// Updates the bounding rectangle encompassing the shape.
    /// </summary>
    private void UpdateRectangle()
    {
      // Starting from the extreme values means an empty handle list would give an overflowing
      // width; the constructors always add at least one point except for an empty collection.
      int minX = int.MaxValue;
      int minY = int.MaxValue;
      int maxX = int.MinValue;
      int maxY = int.MinValue;
      foreach (NZCBaseSShapeResizeHandle resizeHandle in m_lstResizeHandles)
      {
        minX = Math.Min(minX, resizeHandle.Location.X);
        maxX = Math.Max(maxX, resizeHandle.Location.X);
        minY = Math.Min(minY, resizeHandle.Location.Y);
        maxY = Math.Max(maxY, resizeHandle.Location.Y);
      } //foreach
      // Width is max-min, without +1; GenerateMask adds the last pixel on each axis.
      m_rectShapeBounds = new Rectangle(minX, minY, maxX - minX, maxY - minY);
    } //UpdateRectangle


    //private fields

    private GraphicsPath m_graphicsPath;
    private Point m_pointPreviousMouseLocation;
    private Point m_pointCurrentMouseLocation;
    private NZCBaseSShapeResizeHandle m_activeResizeHandle;
  } //NZCBaseSShapeClosedPolyline
} //Melbelor.ZAF.Base.Service
