using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace brameTec
{
    public class BitmapRegion
    {
        //Call this function and pass to it the control and the Bitmap object.
        public static void CreateControlRegion(Control control, Bitmap bitmap)
        {
            // Does nothing if either argument is null.
            if (control == null || bitmap == null) return;

            //resize control to show entire bitmap
            control.Width = bitmap.Width;
            control.Height = bitmap.Height;

            //You can update the cursor property of the control to a hand, consistent with most control buttons
            control.Cursor = Cursors.Hand;

            //Update the background image property of the control
            control.BackgroundImage = bitmap;

            //Code to get and set the actual region of control
            // The size is set first, because the region is built in bitmap pixels from the
            // top-left corner.
            control.Region = new Region(CalculateControlGraphicsPath(bitmap));
        }

        /// <summary>
        /// Builds the shape of the opaque pixels as one-pixel-high rectangles, one for each run on
        /// a row.
        /// </summary>
        private static GraphicsPath CalculateControlGraphicsPath(Bitmap bitmap)
        {
            GraphicsPath graphicsPath = new GraphicsPath();

            // The top-left pixel's colour counts as transparent everywhere. If that pixel is part
            // of the picture, matching pixels elsewhere are cut out too.
            Color colorTransparent = bitmap.GetPixel(0, 0);
            int colOpaquePixel = 0;
            for (int row = 0; row < bitmap.Height; row++)
            {
                colOpaquePixel = 0;
                for (int col = 0; col < bitmap.Width; col++)
                {
                    if (bitmap.GetPixel(col, row) != colorTransparent)
                    {
                        colOpaquePixel = col;
                        int colNext = col;

                        // Finds where the run ends: at the next transparent pixel or at the right
                        // edge.
                        for (colNext = colOpaquePixel; colNext < bitmap.Width; colNext++)
                        {
                            if (bitmap.GetPixel(colNext, row) == colorTransparent)
                            {
                                break;
                            }
                        }
                        // E.g. a row T O O T gives a rectangle at x 1, width 2.
                        graphicsPath.AddRectangle(new Rectangle(colOpaquePixel, row, colNext - colOpaquePixel, 1));
                        // Skips the run. The loop's increment then also passes colNext, which is
                        // transparent or past the edge.
                        col = colNext;
                    }
                }
            }
            return graphicsPath;
        }
    }
}
