using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DiskstraGitter;
using Xunit;

// Data and Knoten.DrawDistance are shared by all tests.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DiskstraGitter.Tests
{
    /// <summary>
    /// Raises a control's protected paint and mouse events as Windows Forms does.
    /// </summary>
    static class Gui
    {
        static void raise(Control control, string name, object args)
        {
            typeof(Control).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new[] { args });
        }

        public static void Paint(Control control)
        {
            using (Bitmap bitmap = new Bitmap(control.Width, control.Height))
            using (Graphics graphics = Graphics.FromImage(bitmap))
                Paint(control, graphics);
        }

        public static void Paint(Control control, Graphics graphics)
        {
            raise(control, "OnPaint", new PaintEventArgs(graphics, control.ClientRectangle));
        }

        /// <summary>
        /// Runs action and closes each message box titled title that it opens; true if one opened.
        /// </summary>
        public static bool CloseBoxes(string title, System.Action action)
        {
            bool shown = false;
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Text == title).ToList())
                {
                    shown = true;
                    box.Close();
                }
            };
            timer.Start();
            action();
            timer.Stop();
            return shown;
        }

        public static void Mouse(Control control, string name, int x, int y)
        {
            raise(control, name, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        }

        /// <summary>
        /// Paints the panel, then presses and releases the mouse in the middle of cell [row, col].
        /// </summary>
        public static void Click(Control panel, int row, int col)
        {
            Paint(panel);
            Data data = Data.getInstance();
            int diffx = (panel.Width - (data.AnzCols + 1)) / data.AnzCols;
            int diffy = (panel.Height - (data.AnzRows + 1)) / data.AnzRows;
            Mouse(panel, "OnMouseDown", col * (diffx + 1) + diffx / 2, row * (diffy + 1) + diffy / 2);
            Mouse(panel, "OnMouseUp", 0, 0);
        }

        public static Knoten.Status[] Statuses()
        {
            return Data.getInstance().Spielfeld.Cast<Knoten>().Select(k => k.getStatus()).ToArray();
        }
    }
}
