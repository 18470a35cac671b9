using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Melbelor.ZAF.Base.Service
{
  /// <summary>
  /// Subclass of NZCBaseSShapeBase representing a line-shaped shape.
  /// </summary>
  public class NZCBaseSShapeLine : NZCBaseSShapeBase
  {
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="strLabel">label</param>
    /// <param name="location">initial point</param>
    public NZCBaseSShapeLine(string strLabel, Point location) :
      base(ShapeType.Line, strLabel)
    {
      m_lstResizeHandles.Add(new NZCBaseSShapeResizeHandle(location, Cursors.SizeAll));
      // The second endpoint starts on the first and is kept as the active handle, so
      // UpdateLocation can drag it while drawing without StartModifyingShapeAction.
      m_activeResizeHandle = new NZCBaseSShapeResizeHandle(location, Cursors.SizeAll);
      m_lstResizeHandles.Add(m_activeResizeHandle);
      m_graphicsPath = new GraphicsPath();
      UpdateGraphicsPath();
      UpdateRectangle();
    } //constructor


    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="strLabel">label</param>
    /// <param name="rocPoints">array of points describing the line</param>
    public NZCBaseSShapeLine(string strLabel, ReadOnlyCollection<Point> rocPoints) :
      base(ShapeType.Line, strLabel)
    {
      foreach (Point point in rocPoints)
      {
        m_lstResizeHandles.Add(new NZCBaseSShapeResizeHandle(point, Cursors.SizeAll));
      } //foreach
      m_graphicsPath = new GraphicsPath();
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
      // The line is stroked with a pen built from the brush, with arrow caps at both ends; the pen
      // argument is not used here.
      using (Pen arrowedPen = new Pen(brush))
      {
        arrowedPen.CustomStartCap = m_arrowCap;
        arrowedPen.CustomEndCap = m_arrowCap;
        // Assumes exactly two points; a shape made from a shorter collection throws here.
        e.Graphics.DrawLine(arrowedPen, fctConvertPointToDisplayPoint.Invoke(m_lstResizeHandles[0].Location), fctConvertPointToDisplayPoint.Invoke(m_lstResizeHandles[1].Location));
      } //using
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
      // A zero-length line, where both ends coincide, is accepted as well.
      return true;
    } //IsValid


    /// <summary>
    /// Tests if the point is inside the shape.
    /// </summary>
    /// <param name="location">point</param>
    /// <returns>bool: true if the shape encompasses the point, false otherwise</returns>
    public override bool HitTest(Point location)
    {
      // Hit test uses a 3-pixel-wide pen so a click near the line counts, not only a click on its
      // exact pixels.
      return m_graphicsPath.IsOutlineVisible(location, m_penHitTest);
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
      if (State == ActionState.DrawingNewShape || State == ActionState.ModifyingExistingShape)
      {
        // Unlike the polygon, the path and bounds are refreshed on every move so hit tests follow
        // the drag.
        m_activeResizeHandle.Location = ValidateLocation(location, iImageWidth, iImageHeight);
        UpdateGraphicsPath();
        UpdateRectangle();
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
          // The line is pushed flush against the border and the reference point advances only by
          // what was applied, so the line keeps its distance from the cursor.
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
    /// Stops any ongoing action.
    /// </summary>
    public override void StopAction()
    {
      State = ActionState.Idle;
      m_activeResizeHandle = null;
      UpdateGraphicsPath();
      UpdateRectangle();
    } //StopAction


    /// <summary>
    /// Generates the mask image corresponding to the shape.
    /// </summary>
    /// <returns>mask image</returns>
    public override Bitmap GenerateMask()
    {
      // A line encloses no area, so it has no mask; callers must not ask a Line for one.
      throw new NotSupportedException();
    } //GenerateMask


    /// <summary>
    /// Creates a deep copy of the shape.
    /// </summary>
    /// <returns>NZCBaseSShapeBase: clone of the shape</returns>
    public override NZCBaseSShapeBase Clone()
    {
      // The copy gets an empty label and the same endpoints with fresh handles.
      return new NZCBaseSShapeLine(string.Empty, ShapePoints);
    } //Clone


    //private methods

    /// <summary>
    /// Updates the graphics path containing the actual shape.
    /// </summary>
    private void UpdateGraphicsPath()
    {
      m_graphicsPath.Reset();
      // The path is built only for exactly two points; otherwise it stays empty and never hits.
      if (m_lstResizeHandles.Count == 2)
      {
        m_graphicsPath.AddLine(m_lstResizeHandles[0].Location, m_lstResizeHandles[1].Location);
      } //if
    } //UpdateGraphicsPath


    /// <summary>
    /// Updates the bounding rectangle encompassing the shape.
    /// </summary>
    private void UpdateRectangle()
    {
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
      // Width and height are max-min, so a horizontal or vertical line gives a zero-height or
      // zero-width bounds.
      m_rectShapeBounds = new Rectangle(minX, minY, maxX - minX, maxY - minY);
    } //UpdateRectangle


    //private fields

    private GraphicsPath m_graphicsPath;
    private Point m_pointPreviousMouseLocation;
    private NZCBaseSShapeResizeHandle m_activeResizeHandle;
    private AdjustableArrowCap m_arrowCap = new AdjustableArrowCap(4, 4);
    /// <summary>
    /// 3-pixel pen used only for hit testing, never for drawing.
    /// </summary>
    private Pen m_penHitTest = new Pen(Brushes.Black, 3f);
  } //NZCBaseSShapeLine
} //Melbelor.ZAF.Base.Service
