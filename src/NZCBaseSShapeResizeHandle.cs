using System.Drawing;
using System.Windows.Forms;

namespace Melbelor.ZAF.Base.Service
{
  /// <summary>
  /// This class represents a handle to resize a shape.
  /// </summary>
  public class NZCBaseSShapeResizeHandle
  {
    /// <summary>
    /// Location, the hit rectangle and the painted square must stay consistent; only the Location
    /// setter keeps m_rectangle in step.
    /// </summary>
    private Point m_location;
    private Cursor m_cursor;
    private Rectangle m_rectangle;
    private object m_tag;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="location">Location of the handle</param>
    /// <param name="cursor">Corresponding mouse cursor</param>
    /// <param name="tag">tag</param>
    public NZCBaseSShapeResizeHandle(Point location, Cursor cursor, object tag = null)
    {
      Location = location;
      m_cursor = cursor;
      m_tag = tag;
    } //constructor


    /// <summary>
    /// Gets and sets the location of the resize handle.
    /// </summary>
    public Point Location
    {
      get
      {
        return m_location;
      } //get
      set
      {
        m_location = value;
        // A 5x5 square centred on the point: offsets -2..+2. Example: location (10,10) covers x
        // and y from 8 to 12.
        m_rectangle = new Rectangle(m_location.X - 2,
                                    m_location.Y - 2,
                                    5,
                                    5);
      } //set
    } //Location


    /// <summary>
    /// Gets the corresponding mouse cursor.
    /// </summary>
    public Cursor Cursor
    {
      get
      {
        return m_cursor;
      } //get
    } //Cursor


    /// <summary>
    /// Gets and sets a tag.
    /// </summary>
    public object Tag
    {
      get
      {
        return m_tag;
      } //get
      set
      {
        m_tag = value;
      } //set
    } //Tag


    /// <summary>
    /// Tests if the location is inside the resize handle.
    /// </summary>
    /// <param name="location">point to test</param>
    /// <returns>bool: true if the resize handle contains the point, false otherwise</returns>
    public bool HitTest(Point location)
    {
      // Hit test uses image coordinates, while the painted square is built from display
      // coordinates, so the two agree only at a 1:1 display scale.
      return m_rectangle.Contains(location);
    } //HitTest


    /// <summary>
    /// Paints the resize handle on the window's surface.
    /// </summary>
    /// <param name="e">PaintEventArgs from Paint event handler</param>
    /// <param name="fctConvertPointToDisplayPoint">conversion function: image point to display point</param>
    public void OnPaint(PaintEventArgs e, PointConversionFunction fctConvertPointToDisplayPoint)
    {
      // Converted first and then sized, so the handle stays 5 display pixels wide at any zoom.
      Point point = fctConvertPointToDisplayPoint.Invoke(m_location);
      Rectangle rectangle = new Rectangle(point.X - 2,
                                          point.Y - 2,
                                          5,
                                          5);
      e.Graphics.FillRectangle(Brushes.White, rectangle);
      e.Graphics.DrawRectangle(Pens.Black, rectangle);
    } //OnPaint
  } //NZCBaseSShapeResizeHandle
} //Melbelor.ZAF.Base.Service
