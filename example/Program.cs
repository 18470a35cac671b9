namespace Melbelor.ZAF.Base.Service.Example {
    using System;
    using System.Drawing;

    /// <summary>
    /// Draws an ellipse on a 640x480 image the way an image control does on mouse down, move and
    /// up, then prints its bounds and how many pixels its mask holds.
    /// </summary>
    public static class Program {
        public static void Main() {
            NZCBaseSShapeEllipse ellipse = new NZCBaseSShapeEllipse("Head", new Rectangle(100, 80, 0, 0));
            ellipse.StartDrawingNewShapeAction();
            ellipse.UpdateLocation(new Point(180, 120), 640, 480);
            ellipse.UpdateLocation(new Point(300, 200), 640, 480);
            ellipse.StopAction();

            int iInside = 0;
            using (Bitmap mask = ellipse.GenerateMask()) {
                for (int x = 0; x < mask.Width; x++) {
                    for (int y = 0; y < mask.Height; y++) {
                        if (mask.GetPixel(x, y).ToArgb() == Color.Black.ToArgb()) {
                            iInside++;
                        }
                    }
                }
            }
            Console.WriteLine("Bounds: " + ellipse.ShapeBounds);
            Console.WriteLine("Mask pixels inside: " + iInside);
        }
    }
}
