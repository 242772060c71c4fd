/*
 * Tests parts apart from the main window: GPanel editing a 10 x 10 grid by mouse, DebugFrame
 * telling its IClose that it closed, and the Basis registry helpers writing values and reading
 * them back. The GPanel tests share the Data grid, which each instance rebuilds with the barrier
 * tool set and the panel painted once.
 */
using System.Drawing;
using System.Linq;
using DiskstraGitter;
using Microsoft.Win32;
using Xunit;

namespace DiskstraGitter.Tests
{
    public class GPanelTests
    {
        Data data = Data.getInstance();
        /// <summary>
        /// With 10 columns, (101 - 11) / 10 = 9 pixels per cell, the same formula Gui.Click uses.
        /// </summary>
        GPanel panel = new GPanel(Color.White, 10) { Width = 101, Height = 101 };

        public GPanelTests()
        {
            // 10 x 10 cells of 9 pixels and a line: cell [r, c] spans 10 * c to 10 * c + 9.
            data.neuesSpielfeld(10, 10);
            // Barrier tool, so every cell pressed or dragged over turns into a barrier.
            panel.BnAction = GPanel.Action.barriere;
            // Painted before any mouse event, as Gui.Click also does.
            Gui.Paint(panel);
        }

        [Fact]
        public void PaintLeavesGraphicsToCaller()
        {
            using (Bitmap bitmap = new Bitmap(101, 101))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                Gui.Paint(panel, graphics);
                // Drawing on the caller's Graphics after the paint works only if OnPaint left it
                // undisposed.
                graphics.DrawLine(Pens.Black, 0, 0, 10, 10);
            }
        }

        [Fact]
        public void PressAndDragChangeCellsUntilMouseUp()
        {
            // (35, 15) lies in column 3, row 1; the drags add [1,4] and [2,5], and after mouse up
            // a move to (75, 75) changes nothing, leaving three barriers.
            Gui.Mouse(panel, "OnMouseDown", 35, 15);
            Assert.Equal(Knoten.Status.barierre, data.Spielfeld[1, 3].getStatus());
            Gui.Mouse(panel, "OnMouseMove", 45, 15);
            Gui.Mouse(panel, "OnMouseMove", 55, 25);
            Assert.Equal(Knoten.Status.barierre, data.Spielfeld[1, 4].getStatus());
            Assert.Equal(Knoten.Status.barierre, data.Spielfeld[2, 5].getStatus());
            Gui.Mouse(panel, "OnMouseUp", 55, 25);
            Gui.Mouse(panel, "OnMouseMove", 75, 75);
            Assert.Equal(3, Gui.Statuses().Count(s => s == Knoten.Status.barierre));
        }

        [Fact]
        public void PressOutsideGridChangesNothing()
        {
            // An x or a y of 105 lies past the 101-pixel grid, so neither press changes a cell.
            Gui.Mouse(panel, "OnMouseDown", 105, 15);
            Gui.Mouse(panel, "OnMouseDown", 15, 105);
            Assert.All(Gui.Statuses(), s => Assert.Equal(Knoten.Status.leer, s));
        }
    }

    public class DebugFrameTests : IClose
    {
        int closed = 0;
        void IClose.insert2Debugframe(string text) { }
        void IClose.insert2labelErg(string text) { }
        void IClose.closeDebugWindows() { closed++; }

        [Fact]
        public void ClosingTellsParent()
        {
            DebugFrame frame = new DebugFrame(this);
            frame.Show();
            frame.Close();
            // Closing the shown frame calls closeDebugWindows exactly once.
            Assert.Equal(1, closed);
        }
    }

    public class BasisTests
    {
        /// <summary>
        /// A test-only key under HKEY_CURRENT_USER, removed in finally whatever the outcome.
        /// </summary>
        const string Key = @"Software\DiskstraGitterTests";

        [Fact]
        public void ValuesReadBackAndMissingReadsDefault()
        {
            try
            {
                Assert.True(Basis.WriteRegString(Key, "s", "Gitter"));
                Assert.True(Basis.WriteRegInt(Key, "i", -7));
                bool written = false;
                // Any box titled this that the write opens is closed so the call can return;
                // whether one appears is not checked.
                Gui.CloseBoxes("Writing registry longU", () => written = Basis.WriteRegULong(Key, "u", 5000000000));
                Assert.True(written);
                Assert.True(Basis.WriteRegDouble(Key, "d", 2.5));
                Assert.True(Basis.WriteRegBool(Key, "b", true));
                Assert.True(Basis.WriteRegBool(Key, "f", false));
                Assert.Equal("Gitter", Basis.ReadRegString(Key, "s"));
                Assert.Equal(-7, Basis.ReadRegInt(Key, "i"));
                // 5000000000 is beyond the int range, so this checks the 64-bit values, read back
                // as ulong and as long.
                Assert.Equal(5000000000UL, Basis.ReadRegULong(Key, "u"));
                Assert.Equal(5000000000L, Basis.ReadRegLong(Key, "u"));
                Assert.Equal(2.5, Basis.ReadRegDouble(Key, "d"));
                Assert.True(Basis.ReadRegBool(Key, "b"));
                Assert.False(Basis.ReadRegBool(Key, "f"));

                // Missing values and missing keys read as an empty string, zero or false.
                Assert.Equal("", Basis.ReadRegString(Key, "x"));
                Assert.Equal(0, Basis.ReadRegInt(Key, "x"));
                Assert.False(Basis.ReadRegBool(Key, "x"));
                Assert.Equal("", Basis.ReadRegString(Key + @"\x", "s"));
                Assert.Equal(0L, Basis.ReadRegLong(Key + @"\x", "u"));
                Assert.Equal(0UL, Basis.ReadRegULong(Key + @"\x", "u"));
                Assert.Equal(0.0, Basis.ReadRegDouble(Key + @"\x", "d"));
            }
            finally
            {
                // With false, no exception is thrown if the key was never created.
                Registry.CurrentUser.DeleteSubKeyTree(Key, false);
            }
        }
    }
}
