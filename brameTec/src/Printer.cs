/*
 * Prints the network drawing panel as one landscape page: a screen copy of the panel at (50,70)
 * under a title at (50,48). The constructor hooks the page handler and takes the panel's Graphics
 * once. Print shows "Printing", prints synchronously with no progress dialog, then shows "Ready".
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace brameTec
{
    public class Printer
    {
        private StatusBar stbMain;
        private FastPanel pnlMain;
        private Graphics gPanel;

        public Printer(StatusBar pStbMain, FastPanel pPnlMain)
        {
            printDoc.PrintPage += new PrintPageEventHandler(printDoc_PrintPage);
            stbMain = pStbMain;
            pnlMain = pPnlMain;
            gPanel = pnlMain.CreateGraphics();
        }

        public void Print()
        {
            stbMain.Text = "Printing";
            printDoc.PrintController = new StandardPrintController();
            printDoc.PrinterSettings.MaximumPage = 1;
            printDoc.DefaultPageSettings.Landscape = true;
            printDoc.Print();
            stbMain.Text = "Ready";
        }

        private void printDoc_PrintPage(object sender, PrintPageEventArgs e)
        {
            Font fontMain = new Font("Verdana", 8);
            Size sizePanel = pnlMain.Size;
            // The panel's pixels are copied through GDI BitBlt from its device context into a
            // bitmap of the panel's size, starting 3 rows down and trimming 5 columns and 3 rows
            // from the copied size.
            Image myimage = new Bitmap(sizePanel.Width, sizePanel.Height, gPanel);
            Graphics gImage = Graphics.FromImage(myimage);
            IntPtr hdc = gPanel.GetHdc();
            IntPtr hdc2 = gImage.GetHdc();
            BitBlt(hdc2, 0, 0, pnlMain.ClientRectangle.Width - 5, pnlMain.ClientRectangle.Height - 3, hdc, 0, 3, 0x00CC0020);
            // Both device contexts are released before the Graphics objects are used or disposed,
            // because GDI+ calls on a Graphics fail while its HDC is held.
            gPanel.ReleaseHdc(hdc);
            gImage.ReleaseHdc(hdc2);
            gImage.Dispose();
            e.Graphics.DrawImage(myimage, 50, 70);
            myimage.Dispose();
            e.Graphics.DrawString("iNetwork Simulator Network Schematic", fontMain, Brushes.Black, 50, 48);
            fontMain.Dispose();
        }

        [DllImport("gdi32.dll")]
        private static extern bool BitBlt(IntPtr hdcDest, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, int dwRop);

        private PrintDocument printDoc = new PrintDocument();
    }
}
