/*
 * Provides a panel that paints each non-null cable in the shared Global.oCable array in black with
 * anti-aliasing. Its three mouse handlers are attached but empty.
 */
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing;

namespace brameTec
{
    public class FastPanel : Panel
    {
        #region Class Constructor and Destructor
        public FastPanel() : base()
        {
            InitializeComponent();
            // UserPaint and AllPaintingInWmPaint must both be on for the DoubleBuffer style to
            // take effect, which keeps the cables from flickering on redraw.
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

        }
        #endregion

        #region Overridden methods
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
        {
            pe.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            // Empty slots are skipped, so cables can occupy any index below Global.MAX_CABLE.
            for (int x = 0; x < Global.MAX_CABLE; x++)
            {
                if (Global.oCable[x] != null)
                {
                    Global.oCable[x].DrawCable(pe.Graphics, Color.Black);
                }
            }
            // The base call runs after the cables are drawn, so any Paint event subscribers draw
            // on top of them.
            base.OnPaint(pe);
        }
        #endregion

        private void InitializeComponent()
        {
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(FastPanel_MouseMove);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(FastPanel_MouseDown);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(FastPanel_MouseUp);
        } 

        #region Event handling
        private void FastPanel_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
        }
        private void FastPanel_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
        }
        private void FastPanel_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
        }
        #endregion
        
    }


    
}
