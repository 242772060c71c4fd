/*
 * Represents one grid cell: its row y and column x, the search values written by the path search,
 * a Status that picks its fill colour, and paint to draw it. setStatus maps each status to one of
 * the shared static brushes. Start and goal toggle back to leer when set on a cell that already
 * has that status, and barrier does the same unless copy is true. Closed, open and path statuses
 * leave the colour of flagged start and goal cells unchanged. init and init2 reset the search
 * values between runs.
 */
using System.Windows.Forms;
using System.Drawing;

namespace DiskstraGitter
{
    public class Knoten
    {
        public enum Status
        {
            leer = 0,
            closedList = 1,
            openList = 2,
            path = 3,
            barierre = 4,
            start = 5,
            ziel = 6
        }
        public int y;
        public int x;

        private Status status = Status.leer;
        private static bool drawDistance = false;
        /// <summary>
        /// MaxValue means not reached since the last init; both action and paint test for it.
        /// </summary>
        public double distance2Ziel = double.MaxValue;
        public double g = double.MaxValue;
        public double f = double.MaxValue;
        public Knoten prev = null;
        public bool start = false;
        public bool ziel = false;

        public static bool DrawDistance
        {
            get { return drawDistance; }
            set { drawDistance = value; }
        }

        private static Font drawFont1 = new Font("Verdana", 8);
        private SolidBrush backcolor;
        private static SolidBrush drawBrushWhite = new SolidBrush(Color.FromArgb(240, 240, 240));
        private static SolidBrush drawBrushBlue = new SolidBrush(Color.Blue);
        private static SolidBrush drawBrushRed = new SolidBrush(Color.Red);
        private static SolidBrush drawBrushBlack = new SolidBrush(Color.Black);
        private static SolidBrush drawBrushCloseList = new SolidBrush(Color.PaleTurquoise);
        private static SolidBrush drawBrushOpenList = new SolidBrush(Color.FromArgb(182, 251, 182));
        private static SolidBrush drawBrushDarkGreen = new SolidBrush(Color.DarkGreen);

        /// <summary>
        /// r is stored as the row y and c as the column x.
        /// </summary>
        public Knoten(int r, int c)
        {
            y = r;
            x = c;
            backcolor = drawBrushWhite;
        }
            
        public void init()
        {
            distance2Ziel = double.MaxValue;
            g = double.MaxValue;
            f = double.MaxValue;
            prev = null;
            // Start, goal and barrier cells keep their status so that resetting the search does
            // not erase the board layout.
            if (!(start || ziel || status == Knoten.Status.barierre))
                setStatus(Status.leer);
        }

        public Status getStatus()
        {
            return status;
        }
        //---------------------------------------------
        public override string ToString()
        {
            // Column first, then row.
            return "(" + x + " / " + y + ")";
        }
        //---------------------------------------------
        public void setStatus(Status status, bool copy = false)
        {
            switch (status)
            {
                case Status.leer:
                    backcolor = drawBrushWhite;
                    this.status = status;
                    break;
                case Status.closedList:
                    if (!(start || ziel))
                        backcolor = drawBrushCloseList;
                    this.status = status;
                    break;
                case Status.openList:
                    if (!(start || ziel))
                        backcolor = drawBrushOpenList;
                    this.status = status;
                    break;
                case Status.path:
                    if (!(start || ziel))
                        backcolor = drawBrushBlue;
                    this.status = status;
                    break;
                case Status.barierre:
                    // Setting barrier on a barrier cell clears it unless copy is true, which
                    // forces barrier. Both branches drop the start and ziel flags.
                    if (  (this.status == Status.barierre) && (copy == false) )
                    {
                        backcolor = drawBrushWhite;
                        this.status = Status.leer;
                    }
                    else
                    {
                        backcolor = drawBrushBlack;
                        this.status = status;
                    }
                    start = false;
                    ziel = false;
                    break;
                case Status.start:
                    // A second call toggles the start off. This branch clears the ziel flag but
                    // does not set the start flag.
                    if (this.status == Status.start)
                    {
                        backcolor = drawBrushWhite;
                        this.status = Status.leer;
                    }
                    else
                    {
                        backcolor = drawBrushDarkGreen;
                        this.status = status;
                    }
                    ziel = false;
                    break;
                case Status.ziel:
                    if (this.status == Status.ziel)
                    {
                        backcolor = drawBrushWhite;
                        this.status = Status.leer;
                    }
                    else
                    {
                        backcolor = drawBrushRed;
                        this.status = status;
                    }
                    start = false;
                    break;
            }
        }
        //---------------------------------------------
        public void paint(Graphics g, int diffx, int diffy)
        {
            // Each cell takes diffx+1 pixels. For example, x=3 and diffx=20 give left edge
            // 3+1+60+1 = 65 and width 18, leaving a gap for grid lines.
            g.FillRectangle(backcolor, x + 1 + (x * diffx) + 1, y + 1 + (y * diffy) + 1, diffx-2, diffy-2 );
            if ((DrawDistance) && (distance2Ziel != double.MaxValue))
            {
                // White text on the dark start and path colours, black text on all other colours.
                if ((status == Status.start) || (status == Status.path))
                    g.DrawString(distance2Ziel.ToString("0.00"), drawFont1, drawBrushWhite, (x + 1 + (x * diffx) + 1), (y + 1 + (y * diffy) + 1));
                else
                    g.DrawString(distance2Ziel.ToString("0.00"), drawFont1, drawBrushBlack, (x + 1 + (x * diffx) + 1), (y + 1 + (y * diffy) + 1));
            }

        }

        /// <summary>
        /// Unlike init, this leaves f and the status unchanged.
        /// </summary>
        public void init2()
        {
            distance2Ziel = double.MaxValue;
            g = double.MaxValue;
            prev = null;
        }

    }
}
