/*
 * Tests Dijkstra and Knoten without any window: the test class is its own IClose, keeping the last
 * result line and collecting the debug lines. suche builds the shared grid from a text picture,
 * sets the start flag as starteSuche would, then steps action until it returns true, failing after
 * 100 steps. The theories run the wall layout under each heuristic setting, and the facts cover an
 * open node reached again, an unreachable goal, and Knoten's status toggles and init.
 */
using System;
using System.Linq;
using DiskstraGitter;
using Xunit;

namespace DiskstraGitter.Tests
{
    public class SucheTests : IClose
    {
        string labelErg = "";
        string debug = "";
        /// <summary>
        /// Each line is stored with a newline so the whole log can be searched afterwards.
        /// </summary>
        void IClose.insert2Debugframe(string text) { debug += text + "\n"; }
        void IClose.insert2labelErg(string text) { labelErg = text; }
        void IClose.closeDebugWindows() { }

        Data data = Data.getInstance();

        /// <summary>
        /// 5 x 5 grid, start [2,0], goal [2,4], a wall in column 2 from row 0 to row 3.
        /// </summary>
        const string Mauer = "..#..|..#..|S.#.Z|..#..|.....";

        /// <summary>
        /// Builds the grid from rows split by '|' ('#' barrier, 'S' start, 'Z' goal) and searches.
        /// </summary>
        Dijkstra suche(string feld, bool diagonal, bool aStar, bool manhattan = false, bool euklid = false, bool chebyshev = false, bool octile = false)
        {
            string[] zeilen = feld.Split('|');
            // The first row sets the column count, so every row must be at least that long or the
            // lookup below goes out of range.
            data.neuesSpielfeld(zeilen.Length, zeilen[0].Length);
            int[] start = null, ziel = null;
            for (int r = 0; r < data.AnzRows; r++)
                for (int c = 0; c < data.AnzCols; c++)
                {
                    Knoten k = data.Spielfeld[r, c];
                    if (zeilen[r][c] == '#')
                        k.setStatus(Knoten.Status.barierre, true);
                    if (zeilen[r][c] == 'S')
                    {
                        k.setStatus(Knoten.Status.start);
                        // setStatus leaves the start flag alone, so it is set here as starteSuche
                        // does; the goal flag is not set.
                        k.start = true;
                        start = new[] { r, c };
                    }
                    if (zeilen[r][c] == 'Z')
                    {
                        k.setStatus(Knoten.Status.ziel);
                        ziel = new[] { r, c };
                    }
                }
            Dijkstra dijkstra = new Dijkstra(this);
            // start or ziel is still null if the picture has no S or Z, and this line then throws.
            dijkstra.startAction(start[0], start[1], ziel[0], ziel[1], diagonal);
            // Same stepping as Suchen, but bounded so a search that never ends fails the test.
            for (int i = 0; !dijkstra.action(aStar, manhattan, euklid, chebyshev, octile); i++)
                Assert.True(i < 100, "the search does not end");
            return dijkstra;
        }

        [Theory]
        [InlineData(false, false, false, false, false)]
        [InlineData(true, true, false, false, false)]
        [InlineData(true, false, true, false, false)]
        [InlineData(true, false, false, true, false)]
        [InlineData(true, false, false, false, true)]
        public void DetourAroundWallMarksPath(bool aStar, bool manhattan, bool euklid, bool chebyshev, bool octile)
        {
            // Plain Dijkstra and A* with each heuristic alone must all give the 8-step detour
            // through [4,2], the only gap in the wall.
            suche(Mauer, false, aStar, manhattan, euklid, chebyshev, octile);
            Assert.Equal(8, data.Spielfeld[2, 4].distance2Ziel);
            Assert.StartsWith("Ergebnis:8", labelErg);
            Assert.Equal(7, Gui.Statuses().Count(s => s == Knoten.Status.path));
            Assert.Equal(Knoten.Status.start, data.Spielfeld[2, 0].getStatus());
            Assert.Equal(Knoten.Status.ziel, data.Spielfeld[2, 4].getStatus());
            Assert.Equal(Knoten.Status.path, data.Spielfeld[4, 2].getStatus());
        }

        [Theory]
        [InlineData(false, false, false)]
        [InlineData(true, false, false)]
        [InlineData(false, true, false)]
        [InlineData(false, false, true)]
        public void DiagonalMovesCostSqrt2(bool euklid, bool chebyshev, bool octile)
        {
            // Row one runs without A*; the others turn A* on with one heuristic each.
            suche(Mauer, true, euklid || chebyshev || octile, false, euklid, chebyshev, octile);
            // Four diagonal moves past the wall's lower end: 4 * sqrt 2 = 5.6568..., compared to 9
            // decimal places.
            Assert.Equal(4 * Math.Sqrt(2), data.Spielfeld[2, 4].distance2Ziel, 9);
            Assert.StartsWith("Ergebnis:5.65", labelErg);
        }

        [Fact]
        public void OpenNodeReachedAgainStaysOpenForCheaperPath()
        {
            // Z at [3,4] is reached only along row 0 to [0,3], three steps, then diagonally
            // through [1,4] and [2,5], three diagonals: 3 + 3 * sqrt 2, about 7.243.
            suche("S...##|...#.#|.#.##.|##.#Z.", true, true, octile: true);
            Assert.Equal(3 + 3 * Math.Sqrt(2), data.Spielfeld[3, 4].distance2Ziel, 9);
        }

        [Fact]
        public void UnreachableGoalEndsWhenOpenListRunsDry()
        {
            // Column 2 is barred in every row, so even with diagonals the goal is out of reach:
            // its distance stays double.MaxValue, the result reads kein Weg, and no open or path
            // cell is left.
            suche("..#..|..#..|S.#.Z|..#..|..#..", true, true, true);
            Assert.Equal(double.MaxValue, data.Spielfeld[2, 4].distance2Ziel);
            Assert.StartsWith("Ergebnis: kein Weg", labelErg);
            Assert.DoesNotContain("(0 / 2),(4 / 2)", debug);
            Assert.Equal(Knoten.Status.start, data.Spielfeld[2, 0].getStatus());
            Assert.Equal(Knoten.Status.ziel, data.Spielfeld[2, 4].getStatus());
            Assert.Equal(0, Gui.Statuses().Count(s => s == Knoten.Status.openList || s == Knoten.Status.path));
        }

        [Fact]
        public void StartAndGoalToggleOffBarrierCopyStays()
        {
            // setStatus with start or ziel toggles: the second call with the same status returns
            // the cell to leer.
            Knoten k = new Knoten(0, 0);
            k.setStatus(Knoten.Status.start);
            Assert.Equal(Knoten.Status.start, k.getStatus());
            k.setStatus(Knoten.Status.start);
            Assert.Equal(Knoten.Status.leer, k.getStatus());
            k.setStatus(Knoten.Status.ziel);
            k.setStatus(Knoten.Status.ziel);
            Assert.Equal(Knoten.Status.leer, k.getStatus());

            // A barrier set with true clears both flags and survives a repeat; the one-argument
            // call then toggles it off.
            k.start = true;
            k.ziel = true;
            k.setStatus(Knoten.Status.barierre, true);
            k.setStatus(Knoten.Status.barierre, true);
            Assert.Equal(Knoten.Status.barierre, k.getStatus());
            Assert.False(k.start || k.ziel);
            k.setStatus(Knoten.Status.barierre);
            Assert.Equal(Knoten.Status.leer, k.getStatus());
        }

        [Fact]
        public void InitKeepsStartGoalAndBarrier()
        {
            Knoten start = new Knoten(0, 0) { start = true };
            Knoten ziel = new Knoten(0, 1) { ziel = true };
            Knoten barriere = new Knoten(0, 2);
            Knoten offen = new Knoten(0, 3);
            start.setStatus(Knoten.Status.start);
            ziel.setStatus(Knoten.Status.ziel);
            barriere.setStatus(Knoten.Status.barierre);
            offen.setStatus(Knoten.Status.openList);
            offen.distance2Ziel = 3;
            // init keeps start, goal and barrier status but empties the open cell and resets its
            // distance to double.MaxValue.
            foreach (Knoten k in new[] { start, ziel, barriere, offen })
                k.init();
            Assert.Equal(Knoten.Status.start, start.getStatus());
            Assert.Equal(Knoten.Status.ziel, ziel.getStatus());
            Assert.Equal(Knoten.Status.barierre, barriere.getStatus());
            Assert.Equal(Knoten.Status.leer, offen.getStatus());
            Assert.Equal(double.MaxValue, offen.distance2Ziel);
        }
    }
}
