/*
 * Drives the real MainForm the way a user would, through the size fields, button and menu
 * PerformClick and mouse events sent by Gui, and reads the results from the shared Data grid, the
 * cell statuses and labelErg. ProgramTests runs Program.Main itself and inspects and closes the
 * window from a timer tick inside its message loop. Each MainFormTests instance shows a new form
 * and closes it in Dispose, but Data is one shared instance, so every test that needs a grid
 * builds its own with neu or zeichne.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DiskstraGitter;
using Xunit;

namespace DiskstraGitter.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void StartOpensMainWindowWithEmptyGrid()
        {
            // Empties the shared grid so the window opens empty whatever an earlier test left.
            Data.getInstance().neuesSpielfeld(0, 0);
            Control panel = null;
            // Main blocks in Application.Run, so the checks run from a timer tick inside that
            // message loop, and main.Close lets Run and Main return.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                // Stopped first so the tick body runs only once.
                timer.Stop();
                Form main = Application.OpenForms.OfType<MainForm>().Single();
                panel = main.Controls.Find("panelMitte", true)[0];
                Gui.Paint(panel);
                main.Close();
            };
            timer.Start();
            // Program is internal and Main private, so both are reached by reflection.
            typeof(MainForm).Assembly.GetType("DiskstraGitter.Program")
                .GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            // panel stays null if the tick never ran, and the type check then fails.
            Assert.IsType<GPanel>(panel);
            Assert.Equal(DockStyle.Fill, panel.Dock);
            Assert.Equal(0, Data.getInstance().AnzRows);
        }
    }

    public class MainFormTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own form.
        /// </summary>
        MainForm form = new MainForm();
        Data data = Data.getInstance();
        GPanel panel;

        public MainFormTests()
        {
            // Shown so the buttons are visible; PerformClick does nothing on a button that cannot
            // be selected.
            form.Show();
            panel = (GPanel)find("panelMitte");
        }

        public void Dispose()
        {
            form.Close();
            // DrawDistance is static and outlives the form, so it is reset for the next test.
            Knoten.DrawDistance = false;
        }

        Control find(string name)
        {
            return form.Controls.Find(name, true)[0];
        }

        ToolStripMenuItem menu(string name)
        {
            // Looks only at the direct drop-down items of each top menu; Single fails if the name
            // is missing or found twice.
            return form.MainMenuStrip.Items.OfType<ToolStripMenuItem>()
                .SelectMany(m => m.DropDownItems.Find(name, false)).OfType<ToolStripMenuItem>().Single();
        }

        void click(string name)
        {
            ((Button)find(name)).PerformClick();
        }

        string labelErg
        {
            get { return find("labelErg").Text; }
        }

        int count(Knoten.Status status)
        {
            return Gui.Statuses().Count(s => s == status);
        }

        void neu(int rows, int cols)
        {
            ((NumericUpDown)find("numRows")).Value = rows;
            ((NumericUpDown)find("numCols")).Value = cols;
            // The fields are set before the click because bnNeu reads them when clicked.
            click("bnNeu");
        }

        /// <summary>
        /// 5 x 5 grid drawn with the tools: a wall in column 2 from row 0 to 3, start [2,0], goal [2,4].
        /// </summary>
        void zeichne()
        {
            neu(5, 5);
            click("bnBarriere");
            // Barrier tool on column 2, rows 0 to 3; row 4 stays open as the only way round.
            for (int r = 0; r < 4; r++)
                Gui.Click(panel, r, 2);
            click("bnStart");
            Gui.Click(panel, 2, 0);
            click("bnZiel");
            Gui.Click(panel, 2, 4);
            // Tool set back to none so later panel clicks change nothing until another tool is
            // chosen.
            click("bnKeine");
        }

        [Fact]
        public void NeuMakesGrid()
        {
            neu(4, 6);
            Assert.Equal(4, data.AnzRows);
            Assert.Equal(6, data.AnzCols);
            Assert.All(Gui.Statuses(), s => Assert.Equal(Knoten.Status.leer, s));
        }

        [Fact]
        public void ToolsEditGrid()
        {
            zeichne();
            Assert.Equal(4, count(Knoten.Status.barierre));
            Assert.Equal(Knoten.Status.start, data.Spielfeld[2, 0].getStatus());
            Assert.Equal(Knoten.Status.ziel, data.Spielfeld[2, 4].getStatus());
            // With the tool none a click leaves [1,1] empty; after Löschen a click clears the
            // barrier at [0,2].
            Gui.Click(panel, 1, 1);
            Assert.Equal(Knoten.Status.leer, data.Spielfeld[1, 1].getStatus());
            click("bnLoeschen");
            Gui.Click(panel, 0, 2);
            Assert.Equal(Knoten.Status.leer, data.Spielfeld[0, 2].getStatus());
        }

        [Fact]
        public void SuchenFindsPathWithMenuSettings()
        {
            zeichne();
            click("bnSuchen");
            // The detour [2,0], [3,0], [4,0] across row 4 to [4,4], [3,4], [2,4] is 8 unit moves
            // over 9 cells; without start and goal that leaves 7 path cells.
            Assert.StartsWith("Ergebnis:8", labelErg);
            Assert.Equal(7, count(Knoten.Status.path));
            int blindClosed = count(Knoten.Status.closedList);
            Assert.Equal(Knoten.Status.start, data.Spielfeld[2, 0].getStatus());

            // PerformClick toggles A* on while Manhattan stays checked; the guided search closes
            // fewer cells yet finds the same length 8.
            menu("mnAStar").PerformClick();
            click("bnSuchen");
            Assert.StartsWith("Ergebnis:8", labelErg);
            Assert.True(count(Knoten.Status.closedList) < blindClosed);

            // With diagonal moves the way round the wall's lower end is four diagonals, [3,1],
            // [4,2], [3,3], [2,4]: 4 * sqrt 2 = 5.656...
            menu("mnDiagonal").PerformClick();
            click("bnSuchen");
            Assert.StartsWith("Ergebnis:5.65", labelErg);
        }

        [Fact]
        public void SchrittStepsAndStartsAgainAfterEnd()
        {
            zeichne();
            click("bnSchritt");
            // The first Schritt only starts the search: the start cell is closed and nothing is
            // open yet.
            Assert.Equal(Knoten.Status.closedList, data.Spielfeld[2, 0].getStatus());
            Assert.Equal(0, count(Knoten.Status.openList));
            click("bnSchritt");
            // The second Schritt expands the start; without diagonals its free neighbours are
            // [1,0], [3,0] and [2,1], three cells.
            Assert.Equal(3, count(Knoten.Status.openList) + count(Knoten.Status.path));
            // Steps until the result line appears, failing after 100 clicks.
            for (int i = 0; labelErg == ""; i++)
            {
                Assert.True(i < 100, "the search does not end");
                click("bnSchritt");
            }
            Assert.StartsWith("Ergebnis:8", labelErg);
            Assert.Equal(7, count(Knoten.Status.path));
            // The click after the end starts a new search, which clears the old path and leaves
            // only the start closed.
            click("bnSchritt");
            Assert.Equal(0, count(Knoten.Status.path));
            Assert.Equal(1, count(Knoten.Status.closedList));
        }

        [Fact]
        public void DebugWindowOpensFillsAndCloses()
        {
            ToolStripMenuItem mnDebug = menu("mnDebug");
            zeichne();
            mnDebug.PerformClick();
            DebugFrame frame = Application.OpenForms.OfType<DebugFrame>().Single();
            click("bnSuchen");
            // Two searches, yet the log must hold exactly one "Startknoten", because each search
            // that starts clears the log first.
            click("bnSuchen");
            string text = frame.Controls.Find("editor", true)[0].Text;
            Assert.Contains("Ergebnis:", text);
            // Split gives one piece more than there are matches, so skipping the first leaves one
            // piece per match.
            Assert.Single(text.Split(new[] { "Startknoten" }, StringSplitOptions.None).Skip(1));

            // Closing the window itself unticks the menu; the next search has no window to write
            // to, then one toggle opens exactly one window and the next closes it.
            frame.Close();
            Assert.False(mnDebug.Checked);
            click("bnSuchen");
            mnDebug.PerformClick();
            Assert.Single(Application.OpenForms.OfType<DebugFrame>());
            mnDebug.PerformClick();
            Assert.Empty(Application.OpenForms.OfType<DebugFrame>());
        }

        [Fact]
        public void DistanzenSetsDrawDistance()
        {
            menu("mnDistanz").PerformClick();
            Assert.True(Knoten.DrawDistance);
            menu("mnDistanz").PerformClick();
            Assert.False(Knoten.DrawDistance);
        }

        [Fact]
        public void ZuruecksetzenKeepsStartGoalAndBarriers()
        {
            zeichne();
            for (int i = 0; i < 3; i++)
                click("bnSchritt");
            // After three steps and a reset, 25 cells minus 4 barriers, the start and the goal
            // leave 19 empty cells.
            click("bnZuruecksetzen");
            Assert.Equal(Knoten.Status.start, data.Spielfeld[2, 0].getStatus());
            Assert.Equal(4, count(Knoten.Status.barierre));
            Assert.Equal(19, count(Knoten.Status.leer));

            click("bnSuchen");
            // With the start tool, a click on the old start [2,0] toggles it off and [4,0] becomes
            // the new start; the reset after the search keeps this layout and empties the result
            // line.
            click("bnStart");
            Gui.Click(panel, 2, 0);
            Gui.Click(panel, 4, 0);
            click("bnSuchen");
            click("bnZuruecksetzen");
            Assert.Equal("", labelErg);
            Assert.Equal(Knoten.Status.leer, data.Spielfeld[2, 0].getStatus());
            Assert.Equal(Knoten.Status.start, data.Spielfeld[4, 0].getStatus());
            Assert.Equal(Knoten.Status.ziel, data.Spielfeld[2, 4].getStatus());
            Assert.Equal(19, count(Knoten.Status.leer));
        }

        [Fact]
        public void SuchenWithoutStartShowsError()
        {
            neu(5, 5);
            click("bnZiel");
            Gui.Click(panel, 2, 4);
            // No start is set, so Suchen must show a box titled Suchen, which CloseBoxes closes;
            // no search runs and no cell is closed.
            Assert.True(Gui.CloseBoxes("Suchen", () => click("bnSuchen")));
            Assert.Equal("", labelErg);
            Assert.Equal(0, count(Knoten.Status.closedList));
        }
    }
}
