using Melbelor.ZAF.Text;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace Melbelor.ZAF.Base.Service
{
  /// <summary>
  /// Base class for any shape in a closed contour image.
  /// </summary>
  public abstract class NZCBaseSShapeBase
  {
    /// <summary>
    /// Gets and sets the shape type.
    /// </summary>
    public ShapeType ShapeType
    {
      get
      {
        return m_eShapeType;
      } //get
      set
      {
        m_eShapeType = value;
      } //set
    } //ShapeType


    /// <summary>
    /// Gets the points defining the shape.
    /// </summary>
    public ReadOnlyCollection<Point> ShapePoints
    {
      get
      {
        // A fresh list is built on every call, so the returned collection is a snapshot and does
        // not follow later moves.
        List<Point> lstPoints = new List<Point>();
        foreach (NZCBaseSShapeResizeHandle resizeHandle in m_lstResizeHandles)
        {
          lstPoints.Add(resizeHandle.Location);
        } //foreach
        return lstPoints.AsReadOnly();
      } //get
    } //ShapePoints


    /// <summary>
    /// Gets the bounding rectangle encompassing the shape.
    /// </summary>
    public Rectangle ShapeBounds
    {
      get
      {
        return m_rectShapeBounds;
      } //get
    } //ShapeBounds


    /// <summary>
    /// Gets and sets the shape's label.
    /// </summary>
    public string Label
    {
      get
      {
        return m_strLabel;
      } //get
      set
      {
        m_strLabel = value;
      } //set
    } //Label


    /// <summary>
    /// Gets and sets the current action state of the shape.
    /// </summary>
    public ActionState State
    {
      get
      {
        return m_eActionState;
      } //get
      set
      {
        m_eActionState = value;
      } //set
    } //State


    /// <summary>
    /// Gets and sets an object for custom use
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
    /// Constructor
    /// </summary>
    /// <param name="eShapeType">shape type</param>
    /// <param name="strLabel">label</param>
    public NZCBaseSShapeBase(ShapeType eShapeType, string strLabel)
    {
      m_lstResizeHandles = new List<NZCBaseSShapeResizeHandle>();
      m_eShapeType = eShapeType;
      m_strLabel = strLabel;
      m_eActionState = ActionState.Idle;
    } //constructor


    /// <summary>
    /// Paints the shape on the window's surface.
    /// </summary>
    /// <param name="pe">PaintEventArgs from Paint event handler</param>
    /// <param name="pen">pen</param>
    /// <param name="brush">brush</param>
    /// <param name="bIsSelected">indicates whether or not the shape is selected</param>
    /// <param name="fctConvertPointToDisplayPoint">conversion function: image point to display point</param>
    public abstract void OnPaint(PaintEventArgs pe, Pen pen, Brush brush, bool bIsSelected, PointConversionFunction fctConvertPointToDisplayPoint);


    /// <summary>
    /// Tests if the shape is valid.
    /// </summary>
    /// <returns>bool: true if the shape is valid, false otherwise</returns>
    public abstract bool IsValid();


    /// <summary>
    /// Tests if the point is inside the shape.
    /// </summary>
    /// <param name="location">point</param>
    /// <returns>bool: true if the shape encompasses the point, false otherwise</returns>
    public abstract bool HitTest(Point location);


    /// <summary>
    /// Tests if the point is onto a resize handle of the shape.
    /// </summary>
    /// <param name="location">point</param>
    /// <returns>NZCBaseSShapeResizeHandle: resize handle under the point; can be null</returns>
    public abstract NZCBaseSShapeResizeHandle HitTestResizeHandle(Point location);


    /// <summary>
    /// Starts a new action for the shape: drawing a new shape.
    /// </summary>
    public abstract void StartDrawingNewShapeAction();


    /// <summary>
    /// Starts a new action for the shape: moving an existing shape.
    /// </summary>
    /// <param name="location">initial mouse location</param>
    public abstract void StartMovingShapeAction(Point location);


    /// <summary>
    /// Starts a new action for the shape: modifying an existing shape.
    /// </summary>
    /// <param name="resizeHandle">resize handle to be manipulated by the user</param>
    public abstract void StartModifyingShapeAction(NZCBaseSShapeResizeHandle resizeHandle);


    /// <summary>
    /// Stops any ongoing action.
    /// </summary>
    public abstract void StopAction();


    /// <summary>
    /// Updates the current action with the new mouse location.
    /// </summary>
    /// <param name="location">new mouse location</param>
    /// <param name="iImageWidth">image width</param>
    /// <param name="iImageHeight">image height</param>
    public abstract void UpdateLocation(Point location, int iImageWidth, int iImageHeight);


    /// <summary>
    /// Translates the shape according to the offset parameter.
    /// </summary>
    /// <param name="offset">horizontal and vertical shifts</param>
    public abstract void ApplyOffset(Size offset);


    /// <summary>
    /// Generates the mask image corresponding to the shape.
    /// </summary>
    /// <returns>mask image</returns>
    public abstract Bitmap GenerateMask();


    /// <summary>
    /// Creates a deep copy of the shape.
    /// </summary>
    /// <returns>NZCBaseSShapeBase: clone of the shape</returns>
    public abstract NZCBaseSShapeBase Clone();


    /// <summary>
    /// Should be called when the mouse changes state from down to up.
    /// </summary>
    /// <param name="location">current mouse location</param>
    public virtual void MouseUp(Point location)
    {
    } //MouseUp


    /// <summary>
    /// Should be called when the user clicks in the window holding the shape.
    /// </summary>
    /// <param name="e">MouseEventArgs from MouseClick event</param>
    public virtual void MouseClick(MouseEventArgs e)
    {
    } //MouseClick


    /// <summary>
    /// Should be called when the user double-clicks.
    /// </summary>
    /// <param name="e">MouseEventArgs from MouseDoubleClick event</param>
    public virtual void MouseDoubleClick(MouseEventArgs e)
    {
    } //MouseDoubleClick


    /// <summary>
    /// Restricts the mouse location to the image borders.
    /// </summary>
    /// <param name="location">location</param>
    /// <param name="iImageWidth">image width</param>
    /// <param name="iImageHeight">image height</param>
    /// <returns>Point: validated location</returns>
    public Point ValidateLocation(Point location, int iImageWidth, int iImageHeight)
    {
      // Clamps to the last valid pixel, width-1 and height-1. Example: (-5, 900) on a 640x480
      // image gives (0, 479).
      Point validatedLocation = new Point();
      validatedLocation.X = Math.Max(location.X, 0);
      validatedLocation.X = Math.Min(validatedLocation.X, iImageWidth - 1);
      validatedLocation.Y = Math.Max(location.Y, 0);
      validatedLocation.Y = Math.Min(validatedLocation.Y, iImageHeight - 1);
      return validatedLocation;
    } //ValidateLocation


    /// <summary>
    /// Checks whether the provided offset will not make the shape exceed the image limits.
    /// </summary>
    /// <param name="offset">offset - parameter that will be used to translate the shape</param>
    /// <param name="iImageWidth">image width</param>
    /// <param name="iImageHeight">image height</param>
    /// <param name="maxOffset">valid offset if the provided offset makes the shape go beyond the image limits; ignored otherwise</param>
    /// <returns>bool: true if the shape won't exceed the image limits, false otherwise</returns>
    public bool IsOffsetValid(Size offset, int iImageWidth, int iImageHeight, ref Size maxOffset)
    {
      // Only the first axis that fails is reported; the else-if chain leaves the other component
      // of maxOffset untouched, so a diagonal overshoot is corrected one axis per call.
      bool bIsOffsetValid = true;
      if (m_rectShapeBounds.X + offset.Width < 0)
      {
        bIsOffsetValid = false;
        // Shift that brings the left edge exactly to 0. Example: X=3 and offset -10 give a maximum
        // of -3.
        maxOffset.Width = 0 - m_rectShapeBounds.X;
      }
      else if (m_rectShapeBounds.Right + offset.Width >= iImageWidth)
      {
        bIsOffsetValid = false;
        // Right is X+Width, so the right edge is held at width-1. Example: Right=630 on a 640-wide
        // image allows at most +9.
        maxOffset.Width = iImageWidth - 1 - m_rectShapeBounds.Right;
      }
      else if (m_rectShapeBounds.Top + offset.Height < 0)
      {
        bIsOffsetValid = false;
        maxOffset.Height = 0 - m_rectShapeBounds.Top;
      }
      else if (m_rectShapeBounds.Bottom + offset.Height >= iImageHeight)
      {
        bIsOffsetValid = false;
        maxOffset.Height = iImageHeight - 1 - m_rectShapeBounds.Bottom;
      } //if..else
      return bIsOffsetValid;
    } //IsOffsetValid


    //protected fields

    protected List<NZCBaseSShapeResizeHandle> m_lstResizeHandles;
    /// <summary>
    /// Subclasses must keep this in step with their handles; painting, masks, labels and offset
    /// checks all read it.
    /// </summary>
    protected Rectangle m_rectShapeBounds;


    //private fields

    private ShapeType m_eShapeType;
    private string m_strLabel;
    private ActionState m_eActionState;
    private object m_tag;
  } //NZCBaseSShapeBase
} //Melbelor.ZAF.Base.Service
