/*
 * Records one link between two nodes, each given by a type string and an ID, together with its
 * on-screen end points. It draws the link as a straight line and hit-tests points against it. The
 * constructor fixes only the ID. Node ends and points are set afterwards. Both draw methods skip
 * drawing while ToPoint has a zero X or Y.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace brameTec
{
    public class Cable
    {
        private int cableID;
        private System.Drawing.Point fromPoint;
        private System.Drawing.Point toPoint;
        private string nodeFromType;
        private int nodeFromID;
        private string nodeToType;
        private int nodeToID;

        public Cable(int pID)
        {
            this.cableID = pID;
        }

        /// <summary>
        /// Stores the type and ID as given, with no check against existing nodes.
        /// </summary>
        public void SetNodeFrom(string pType, int pID)
        {
            this.nodeFromType = pType;
            this.nodeFromID = pID;
        }

        public void SetNodeTo(string pType, int pID)
        {
            this.nodeToType = pType;
            this.nodeToID = pID;
        }

        // Properties
        public string NodeFromType
        {
            get { return this.nodeFromType; }
        }

        public string NodeToType
        {
            get { return this.nodeToType; }
        }

        public int NodeFromID
        {
            get { return this.nodeFromID; }
        }

        public int NodeToID
        {
            get { return this.nodeToID; }
        }

        public int CableID
        {
            get { return this.cableID; }
        }

        public System.Drawing.Point FromPoint
        {
            get { return this.fromPoint; }
            set { this.fromPoint = value; }
        }

        public System.Drawing.Point ToPoint
        {
            get { return this.toPoint; }
            set { this.toPoint = value; }
        }

        public void DrawCable(Graphics g, Color c)
        {
            Pen p;

            // Draws only when both ToPoint.X and ToPoint.Y are nonzero, so an unset ToPoint of
            // (0,0) draws nothing. A point such as (0,50) is also skipped. The 4-pixel pen is
            // disposed after use.
            if (this.ToPoint.X != 0) { if (this.ToPoint.Y != 0) { p = new Pen(c, 4); g.DrawLine(p, this.FromPoint, this.ToPoint); p.Dispose(); } }
        }

        public void DrawCableFocus(Graphics g)
        {
            Pen p;

            // Uses the same nonzero test as DrawCable but draws a wider 8-pixel light-green line,
            // so it can mark the cable as selected.
            if (this.ToPoint.X != 0) { if (this.ToPoint.Y != 0) { p = new Pen(Color.LightGreen, 8); g.DrawLine(p, this.FromPoint, this.ToPoint); p.Dispose(); } }
        }

        public bool IsInLine(Point pnt)
        {
            // The pen width sets the hit tolerance: a point within about one pixel of the line
            // counts as on it.
            Pen p = new Pen(Color.Black, 2);

            GraphicsPath path = new GraphicsPath();
            path.AddLine(this.FromPoint, this.ToPoint);
            // IsOutlineVisible tests the line as the pen widens it; Mono's libgdiplus cannot Widen.
            bool inLine = path.IsOutlineVisible(pnt, p);

            p.Dispose();
            path.Dispose();

            if (inLine) { return true; } else return false;
        }

    }
}
