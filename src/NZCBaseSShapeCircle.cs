using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;


namespace Melbelor.ZAF.Base.Service
{
  /// <summary>
  /// The class representing a circle-shaped shape.
  /// </summary>
  public class NZCBaseSShapeCircle : NZCBaseSShapeRectangle
  {
    /// <summary>
    /// Dashed black pen passed to the base painter while selected, so the bounding rectangle reads
    /// as a guide rather than as part of the circle.
    /// </summary>
    private Pen m_penBlackDashed;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="strLabel">label</param>
    /// <param name="rectangle">rectangle that represents the shape</param>
    public NZCBaseSShapeCircle(string strLabel, Rectangle rectangle) :
      base(strLabel, rectangle, true)
    {
      this.ShapeType = ShapeType.Circle;
      m_penBlackDashed = new Pen(Color.Black);
      m_penBlackDashed.DashStyle = DashStyle.Dash;
    } //constructor


    /// <summary>
    /// Paints the shape on the window's surface.
    /// </summary>
    /// <param name="pe">PaintEventArgs from Paint event handler</param>
    /// <param name="pen">pen</param>
    /// <param name="brush">brush</param>
    /// <param name="bIsSelected">indicates whether or not the shape is selected</param>
    /// <param name="fctConvertPointToDisplayPoint">conversion function: image point to display point</param>
    public override void OnPaint(PaintEventArgs pe, Pen pen, Brush brush, bool bIsSelected, PointConversionFunction fctConvertPointToDisplayPoint)
    {
      // The ellipse is drawn first so the selection frame and handles painted by the base class
      // sit on top of it.
      pe.Graphics.DrawEllipse(pen, NZCBaseSUtils.ConvertRectangleToDisplayRectangle(m_rectShapeBounds, fctConvertPointToDisplayPoint));
      if (bIsSelected)
      {
        // When selected the label is left to the base painter; only the unselected branch below
        // draws it here.
        base.OnPaint(pe, m_penBlackDashed, brush, bIsSelected, fctConvertPointToDisplayPoint);
      }
      else
      {
        if (!string.IsNullOrEmpty(Label))
        {
          SizeF sizeLabel = pe.Graphics.MeasureString(Label, Control.DefaultFont);
          // Label is centred on the bounds in image coordinates and only then converted, so it
          // follows zoom and pan. Example: bounds at (10,20) of size 100x40 with a 30x12 label
          // gives (45,34).
          Point pointLabelLocation = new Point(m_rectShapeBounds.X + m_rectShapeBounds.Width / 2 - Convert.ToInt32(sizeLabel.Width / 2), m_rectShapeBounds.Y + m_rectShapeBounds.Height / 2 - Convert.ToInt32(sizeLabel.Height / 2));
          pe.Graphics.DrawString(Label, Control.DefaultFont, brush, fctConvertPointToDisplayPoint.Invoke(pointLabelLocation));
        } //if
      } //if..else
    } //OnPaint


    /// <summary>
    /// Generates the mask image corresponding to the shape.
    /// </summary>
    /// <returns>mask image</returns>
    public override Bitmap GenerateMask()
    {
      // Mask has exactly the bounds' size, so its pixel (0,0) corresponds to the bounds' top-left
      // corner; a zero width or height makes the Bitmap constructor throw.
      Bitmap bitmapMask = new Bitmap(m_rectShapeBounds.Width, m_rectShapeBounds.Height);
      using (Graphics gfx = Graphics.FromImage(bitmapMask))
      {
        gfx.Clear(Color.White);
        // Black marks the inside, white the outside.
        gfx.FillEllipse(Brushes.Black, new Rectangle(0, 0, m_rectShapeBounds.Width, m_rectShapeBounds.Height));
      } //using
      return bitmapMask;
    } //GenerateMask


    /// <summary>
    /// Creates a deep copy of the shape.
    /// </summary>
    /// <returns>NZCBaseSShapeBase: clone of the shape</returns>
    public override NZCBaseSShapeBase Clone()
    {
      // The copy gets an empty label and only the bounds; tag and state are not carried over.
      return new NZCBaseSShapeCircle(string.Empty, ShapeBounds);
    } //Clone
  } //NZCBaseSShapeCircle
} //Melbelor.ZAF.Base.Service
