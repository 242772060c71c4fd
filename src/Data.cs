namespace DiskstraGitter
{
    /// <summary>
    /// Holds the grid shared by Dijkstra and GPanel, indexed [row, column]. It starts empty.
    /// </summary>
    public class Data
    {
        private static Data instance = null;
        private Knoten[,] spielfeld = new Knoten[0, 0];

        public static Data getInstance()
        {
            if (instance == null)
                instance = new Data();
            return instance;
        }

        public Knoten[,] Spielfeld
        {
            get { return spielfeld; }
        }

        public int AnzRows
        {
            get { return spielfeld.GetLength(0); }
        }

        public int AnzCols
        {
            get { return spielfeld.GetLength(1); }
        }

        /// <summary>
        /// Replaces the grid by a new one of empty cells.
        /// </summary>
        public void neuesSpielfeld(int rows, int cols)
        {
            spielfeld = new Knoten[rows, cols];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    spielfeld[r, c] = new Knoten(r, c);
        }
    }
}
