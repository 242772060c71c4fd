/*
 * Runs a grid path search one step per call, so the grid can be shown between steps. startAction
 * resets every cell of the shared Data grid, puts the start into the closed list and picks the
 * neighbour offsets. Each action call then expands nodeActual, moves it to the closed list and
 * picks the open node with the smallest distance2Ziel as the next nodeActual. Cell statuses change
 * as the search runs so the grid shows its progress, and progress text goes to the IClose parent.
 * clearPanelMitteForSave later removes those search statuses while keeping start, goal and barrier
 * cells.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text;
namespace DiskstraGitter
{
    /// <summary>
    /// Step-wise shortest-path search on the shared grid from Data. Call startAction once, then
    /// action repeatedly until it returns true. Each step expands nodeActual. A node's f holds the
    /// path cost so far (1 per straight move, SQRT2 per diagonal move), g holds the heuristic, and
    /// distance2Ziel holds f + g.
    /// </summary>
    public class Dijkstra
    {
        /// <summary>
        /// Indexed [row, column], that is [y, x] of a Knoten.
        /// </summary>
        Knoten[,] spielfeld;
        /// <summary>
        /// Nodes that have been reached but not yet expanded; their distance2Ziel is no longer
        /// double.MaxValue.
        /// </summary>
        List<Knoten> openList = new List<Knoten>();
        List<Knoten> closeList = new List<Knoten>();
        Knoten nodeStart;
        Knoten nodeZiel;
        Knoten nodeActual;
        double SQRT2 = Math.Sqrt(2);
        /// <summary>
        /// Entry i of moveX and moveY together give the column and row offset of one neighbour.
        /// Both stay null until setShortCoords runs, so startAction must be called before action.
        /// </summary>
        int[] moveX = null;
        int[] moveY = null;
        IClose parent = null;
        Data data = null;
        /// <summary>
        /// Number of action calls since the last startAction, shown in the result texts.
        /// </summary>
        int count = 0;
        public int Count
        {
            get
            {
                return count;
            }
        }
        //---- Konstruktor ------------------------------------------------------
        public Dijkstra(IClose parent)
        {
            this.parent = parent;
            data = Data.getInstance();
        }
        //-----------------------------------------------------------------------
        public void startAction(int rStart, int cStart, int rZiel, int cZiel, bool allowDiagonal)
        {
            spielfeld = data.Spielfeld;                    // read Spielfeld               
            nodeStart = spielfeld[rStart, cStart];
            nodeZiel = spielfeld[rZiel, cZiel];
            // The goal flag is set before the init loop so that init keeps the goal's status
            // instead of resetting it to leer.
            nodeZiel.ziel = true;
            // alle Knoten im Spielfeld initialisieren
            for (int r = 0; r < data.AnzRows; r++)
                for (int c = 0; c < data.AnzCols; c++)
                    spielfeld[r, c].init();

            // Initialisieren der Algorithmus-Daten
            openList.Clear();
            closeList.Clear();

            closeList.Add(nodeStart);
            nodeStart.setStatus(Knoten.Status.closedList);
            nodeActual = nodeStart;

            // The costs are set after the init loop, which would otherwise reset them to MaxValue.
            // A distance2Ziel of 0 also marks the start as already reached.
            nodeStart.f = 0;
            nodeStart.g = 0;
            nodeStart.distance2Ziel = 0;
            setShortCoords(allowDiagonal);
            count = 0;
            // Column is printed before row, the same order as Knoten.ToString.
            parent.insert2Debugframe("\r\nStartknoten: (" + cStart + " / " + rStart + ")");
            parent.insert2Debugframe("Endknoten: (" + cZiel + " / " + rZiel + ")");
        }

        private double calcDistanz(bool mnAStar, bool mnManhattan, bool mnEuklid, bool mnChebyshev, bool mnOctile, Knoten node, Knoten nodeZiel)
        {
            double dx;
            double dy;
            double absdx;
            double absdy;

            // Without mnAStar the estimate is 0, so distance2Ziel equals the path cost alone.
            // Otherwise the first true flag wins, in the order Manhattan, Euclid, Chebyshev,
            // Octile, and with no flag set the estimate is also 0.
            if (!mnAStar)
                return 0; // für Blindsuche

            if (mnManhattan)
                return (Math.Abs(node.x - nodeZiel.x) +
                         Math.Abs(node.y - nodeZiel.y));

            if (mnEuklid)
            {
                dx = node.x - nodeZiel.x;
                dy = node.y - nodeZiel.y;
                return (Math.Sqrt(dx * dx + dy * dy));
            }

            if (mnChebyshev)
                return (Math.Max(Math.Abs(node.x - nodeZiel.x),
                                 Math.Abs(node.y - nodeZiel.y)));

            // Example with dx=3 and dy=1: octile gives 1*1.414+3-1 = 3.41, Manhattan 4, Euclid
            // 3.16 and Chebyshev 3.
            if (mnOctile)
            {
                absdx = Math.Abs(node.x - nodeZiel.x);
                absdy = Math.Abs(node.y - nodeZiel.y);
                return (Math.Min(absdx, absdy)
                     * SQRT2
                     + Math.Max(absdx, absdy)
                     - Math.Min(absdx, absdy));
            }
            return 0;
        }
        //-----------------------------------------------

        private bool isValid(int x, int y)  //Nachbarknoten
        {

            // x is the column and y the row. All four bound checks run before the array access, so
            // the index read below stays inside the grid.
            if (x < 0)
                return false;              // linker Rand

            if (y < 0)
                return false;              // oberer Rand

            if (x > data.AnzCols-1)
                return false;              // rechter Rand

            if (y > data.AnzRows -1)
                return false;              // unterer Rand

            Knoten node = data.Spielfeld[y, x];
            if (node.getStatus() == Knoten.Status.barierre)
                return false;

            return true;
        }
        //-----------------------------------------------   
        public bool action(bool mnAStar, bool mnManhattan, bool mnEuklid, bool mnChebyshev, bool mnOctile)
        {
            // Counted even for the call that ends the search.
            count++;

            int activeX = nodeActual.x;
            int activeY = nodeActual.y;
            int newX;                             //Nachbarknoten
            int newY;                             //Nachbarknoten
            Knoten node;

            for (int i = 0; i < moveX.Length; i++)
            {
                newX = activeX + moveX[i];
                newY = activeY + moveY[i];
                if (isValid(newX, newY))
                {
                    node = spielfeld[newY, newX];

                    // Closed nodes are skipped.
                    if (closeList.Contains(node))
                        continue;

                    // A straight move costs 1, a diagonal move SQRT2.
                    double f = nodeActual.f + ((moveX[i] != 0 && moveY[i] != 0) ? SQRT2 : 1);
                    // At the goal itself dx and dy are 0, so every metric gives g = 0 and the
                    // goal's distance2Ziel equals its path cost.
                    double g = calcDistanz(mnAStar, mnManhattan, mnEuklid, mnChebyshev, mnOctile, node, nodeZiel);

                    // MaxValue means the node has not been reached since startAction, so it is
                    // added to openList. A reached node here must be open because closed nodes
                    // were skipped, and it is updated only if f+g is strictly lower. For example,
                    // a cell first reached by two straight moves (f=2) is updated when a diagonal
                    // move reaches it with f=1.41.
                    if (node.distance2Ziel != double.MaxValue)
                    {
                        if (f + g < node.distance2Ziel)
                        {
                            parent.insert2Debugframe("f+g < node.distance2Zie: " + (f + g).ToString("0.00") + "  node:" + node);
                            node.f = f;
                            node.g = g;
                            node.distance2Ziel = f + g;
                            node.prev = nodeActual;
                        }
                    }
                    else
                    {
                        node.f = f;
                        node.g = g;
                        node.distance2Ziel = f + g;
                        openList.Add(node);
                        node.setStatus(Knoten.Status.openList);
                        parent.insert2Debugframe("node in openList: " + node + "     f:" + f.ToString("0.00") + "     g:" + g.ToString("0.00") + "     f+g:" + (f + g).ToString("0.00"));
                        node.prev = nodeActual;
                    }

                }
            }

            // On the first call nodeActual is the start, which was never in openList, so Remove
            // changes nothing.
            openList.Remove(nodeActual);
            closeList.Add(nodeActual);
            nodeActual.setStatus(Knoten.Status.closedList);

            // wenn die OpenList leer ist, wurde das Ziel nicht erreicht: es gibt keinen Weg.
            if (openList.Count == 0)
            {
                parent.insert2Debugframe("\r\n\r\nErgebnis: kein Weg     Anzahl der Läufe:" + count);
                // The start got closedList status in startAction, so its start status is set back
                // for display.
                nodeStart.setStatus(Knoten.Status.start);
                parent.insert2labelErg("Ergebnis: kein Weg     Anzahl Lauf:" + Count);
                return true;
            }

            // wir suchen den Knoten mit kleinesten f+g Wert aus der OpenList
            nodeActual = openList[0];
            // Linear scan with a strict comparison, so on equal values the earliest added node
            // wins. The order of the move offsets therefore decides ties.
            foreach (Knoten item in openList)
            {
                if (nodeActual.distance2Ziel > item.distance2Ziel)
                    nodeActual = item;
            }
            // The goal is only tested when it is selected, not when first reached, so later steps
            // can still lower its cost before then. Its printed distance2Ziel is the path cost
            // because its g is 0.
            if (nodeActual.Equals(nodeZiel))
            {
                drawRoute();
                parent.insert2labelErg("Ergebnis:" + nodeActual.distance2Ziel + "     Anzahl der Läufe:" + count);
                return true;
            }
            // Marks the node that the next action call will expand; that call gives it closedList
            // status.
            nodeActual.setStatus(Knoten.Status.path);
            parent.insert2Debugframe("\r\n\r\n closeList:\n");
            StringBuilder sb = new StringBuilder();
            sb.Append("[ ");
            foreach (Knoten item in closeList)
                sb.Append(item + ",");
            sb.Append(" ]");
            parent.insert2Debugframe("    " + sb.ToString());

            parent.insert2Debugframe("\r\n\r\n openList:\n");
            sb.Clear();
            sb.Append("[ ");
            foreach (Knoten item in openList)
                sb.Append(item + ",");
            sb.Append(" ]");
            parent.insert2Debugframe("    " + sb.ToString());

            parent.insert2Debugframe("\r\n nodeActual: Min Node aus openList:" + nodeActual);


            // false tells the caller to call action again.
            return false;

        }

        //-----------------------------------------------
        private void drawRoute()
        {
            List<Knoten> liste = new List<Knoten>();
            // Follows prev links, which action set to the node each cell was last improved from.
            // The null check ends the walk if a link is missing.
            Knoten temp = nodeZiel;
            // Walks prev back from the goal to the start.
            while (!(temp == nodeStart) && temp != null)
            {
                temp.setStatus(Knoten.Status.path);
                liste.Add(temp);
                temp = temp.prev;
            }
            // The loop stops before the start, so it is added here, and Reverse gives the order
            // start to goal.
            liste.Add(nodeStart);
            liste.Reverse();
            parent.insert2Debugframe("\r\nErgebnis:");
            StringBuilder sb = new StringBuilder();
            sb.Append("[ ");
            foreach (Knoten node in liste)
                sb.Append(node + ",");
            sb.Append(" ]");
            parent.insert2Debugframe("    " + sb.ToString());

            nodeStart.setStatus(Knoten.Status.start);
            // The loop gave the goal path status, so setStatus(ziel) colours it as goal instead of
            // toggling it back to leer.
            nodeZiel.setStatus(Knoten.Status.ziel);
        }
        //-------------------------------------------------
        /**
        * determine the offsets of the neighbours to visit from a parent position
        */
        public void setShortCoords(bool allowDiagonal)
        {
            // Eight neighbours in row-major order around the cell, with diagonals at indices 0, 2,
            // 5 and 7. Otherwise four neighbours: up, left, right, down. action adds neighbours in
            // this order, which decides ties in the minimum scan.
            if (allowDiagonal)
            {
               moveX = new int[8];
               moveX[0] = -1;
               moveX[1] = 0;
               moveX[2] = 1;
               moveX[3] = -1;
               moveX[4] = 1;
               moveX[5] = -1;
               moveX[6] = 0;
               moveX[7] = 1;

               moveY = new int[8];
               moveY[0] = -1;
               moveY[1] = -1;
               moveY[2] = -1;
               moveY[3] = 0;
               moveY[4] = 0;
               moveY[5] = 1;
               moveY[6] = 1;
               moveY[7] = 1;
            }
            else
            {
               moveX = new int[4];
               moveX[0] = 0;
               moveX[1] = -1;
               moveX[2] = 1;
               moveX[3] = 0;


               moveY = new int[4];
               moveY[0] = -1;
               moveY[1] = 0;
               moveY[2] = 0;
               moveY[3] = 1;
            }

        }//---------------------------------------------------------

        /// <summary>
        /// Turns closed, open and path cells back to leer, and restores closed cells that carry the
        /// start or ziel flag to that status. Barrier cells are left as they are.
        /// </summary>
        public void clearPanelMitteForSave()
        {
            Knoten node;
            for (int r = 0; r < data.AnzRows; r++)
            {
                for (int c = 0; c < data.AnzCols; c++)
                {
                    node = data.Spielfeld[r, c];

                    if (node.getStatus() == Knoten.Status.closedList)
                    {
                        if (node.start)
                        {
                            node.setStatus(Knoten.Status.start);
                        }
                        else if (node.ziel)
                        {
                            node.setStatus(Knoten.Status.ziel);
                        }
                        else
                        {
                            node.setStatus(Knoten.Status.leer);
                        }
                    }
                    if (node.getStatus() == Knoten.Status.openList)
                    {
                            node.setStatus(Knoten.Status.leer); 
                    }
                    if (node.getStatus() == Knoten.Status.path)
                    {
                            node.setStatus(Knoten.Status.leer); 
                    }
                }
            }
        }
    }
}
