/*
 * Builds the main window in code: a menu that picks the heuristic and diagonal moves and turns on
 * the debug window and distance display, a top bar with grid size fields and tool buttons, a
 * result label, and the GPanel filling the rest. Neu replaces the shared Data grid, and the tool
 * buttons only set GPanel.BnAction. Suchen and Schritt both begin in starteSuche, which reads
 * start and goal from the cells and calls dijkstra.startAction, and then step through schritt.
 * sucheLaeuft carries the search state from one Schritt click to the next, and Dijkstra reports
 * back through the three IClose methods.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DiskstraGitter
{
    /// <summary>
    /// Main window: makes the grid, chooses the tool for GPanel, runs the search with Dijkstra
    /// and shows its result and its log.
    /// </summary>
    public class MainForm : Form, IClose
    {
        private MenuStrip menuStrip;
        private ToolStripMenuItem mnSuche;
        private ToolStripMenuItem mnAStar;
        private ToolStripMenuItem mnManhattan;
        private ToolStripMenuItem mnEuklid;
        private ToolStripMenuItem mnChebyshev;
        private ToolStripMenuItem mnOctile;
        private ToolStripMenuItem mnDiagonal;
        private ToolStripMenuItem mnAnsicht;
        private ToolStripMenuItem mnDebug;
        private ToolStripMenuItem mnDistanz;
        private FlowLayoutPanel panelOben;
        private NumericUpDown numRows;
        private NumericUpDown numCols;
        private Label labelErg;
        private GPanel panelMitte;

        private Data data = Data.getInstance();
        private Dijkstra dijkstra;
        private DebugFrame debugFrame = null;
        /// <summary>
        /// True while a search begun by Schritt is under way; Neu, Suchen and Zurücksetzen each
        /// clear it so the next Schritt begins a fresh search.
        /// </summary>
        private bool sucheLaeuft = false;

        public MainForm()
        {
            InitializeComponent();
            // Dijkstra is handed this form as its IClose, so its debug lines and result come back
            // through insert2Debugframe and insert2labelErg.
            dijkstra = new Dijkstra(this);
        }

        /// <summary>
        /// CheckOnClick makes each entry toggle its own Checked flag, which the handlers and
        /// schritt read; nothing here unchecks the other heuristics, so several can be checked at
        /// once.
        /// </summary>
        private ToolStripMenuItem menuItem(string name, string text, bool isChecked)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(text);
            item.Name = name;
            item.CheckOnClick = true;
            item.Checked = isChecked;
            return item;
        }

        private void addButton(string name, string text, EventHandler click)
        {
            Button button = new Button();
            button.Name = name;
            button.Text = text;
            button.AutoSize = true;
            button.Click += click;
            panelOben.Controls.Add(button);
        }

        /// <summary>
        /// The size field accepts 1 to 200 and starts at 20, so Neu makes grids from 1 x 1 up to
        /// 200 x 200.
        /// </summary>
        private NumericUpDown addNumber(string name, string text)
        {
            Label label = new Label();
            label.Text = text;
            label.AutoSize = true;
            label.Anchor = AnchorStyles.Left;
            panelOben.Controls.Add(label);
            NumericUpDown num = new NumericUpDown();
            num.Name = name;
            num.Minimum = 1;
            num.Maximum = 200;
            num.Value = 20;
            num.Width = 60;
            panelOben.Controls.Add(num);
            return num;
        }

        /// <summary>
        /// Docking is laid out from the last added control back, so the menu strip takes the top
        /// edge, the tool bar sits under it, the label takes the bottom and panelMitte, added
        /// first, fills what is left; Manhattan starts checked and A* unchecked.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.mnAStar = menuItem("mnAStar", "A*", false);
            this.mnManhattan = menuItem("mnManhattan", "Manhattan", true);
            this.mnEuklid = menuItem("mnEuklid", "Euklid", false);
            this.mnChebyshev = menuItem("mnChebyshev", "Chebyshev", false);
            this.mnOctile = menuItem("mnOctile", "Octile", false);
            this.mnDiagonal = menuItem("mnDiagonal", "Diagonal", false);
            this.mnSuche = new ToolStripMenuItem("Suche");
            this.mnSuche.Name = "mnSuche";
            this.mnSuche.DropDownItems.AddRange(new ToolStripItem[] {
                this.mnAStar, new ToolStripSeparator(), this.mnManhattan, this.mnEuklid,
                this.mnChebyshev, this.mnOctile, new ToolStripSeparator(), this.mnDiagonal });
            this.mnDebug = menuItem("mnDebug", "Debug-Fenster", false);
            this.mnDebug.Click += new EventHandler(this.mnDebug_Click);
            this.mnDistanz = menuItem("mnDistanz", "Distanzen anzeigen", false);
            this.mnDistanz.Click += new EventHandler(this.mnDistanz_Click);
            this.mnAnsicht = new ToolStripMenuItem("Ansicht");
            this.mnAnsicht.Name = "mnAnsicht";
            this.mnAnsicht.DropDownItems.AddRange(new ToolStripItem[] { this.mnDebug, this.mnDistanz });
            this.menuStrip = new MenuStrip();
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Items.AddRange(new ToolStripItem[] { this.mnSuche, this.mnAnsicht });
            // 
            // panelOben
            // 
            this.panelOben = new FlowLayoutPanel();
            this.panelOben.Name = "panelOben";
            this.panelOben.Dock = DockStyle.Top;
            this.panelOben.AutoSize = true;
            this.numRows = addNumber("numRows", "Zeilen");
            this.numCols = addNumber("numCols", "Spalten");
            addButton("bnNeu", "Neu", this.bnNeu_Click);
            addButton("bnBarriere", "Barriere", (s, e) => panelMitte.BnAction = GPanel.Action.barriere);
            addButton("bnLoeschen", "Löschen", (s, e) => panelMitte.BnAction = GPanel.Action.delete);
            addButton("bnStart", "Start", (s, e) => panelMitte.BnAction = GPanel.Action.start);
            addButton("bnZiel", "Ziel", (s, e) => panelMitte.BnAction = GPanel.Action.target);
            addButton("bnKeine", "Keine", (s, e) => panelMitte.BnAction = GPanel.Action.none);
            addButton("bnSuchen", "Suchen", this.bnSuchen_Click);
            addButton("bnSchritt", "Schritt", this.bnSchritt_Click);
            addButton("bnZuruecksetzen", "Zurücksetzen", this.bnZuruecksetzen_Click);
            // 
            // labelErg
            // 
            this.labelErg = new Label();
            this.labelErg.Name = "labelErg";
            this.labelErg.Dock = DockStyle.Bottom;
            this.labelErg.Height = 24;
            // 
            // panelMitte
            // 
            this.panelMitte = new GPanel(Color.FromArgb(240, 240, 240), 10);
            this.panelMitte.Name = "panelMitte";
            this.panelMitte.Dock = DockStyle.Fill;
            // 
            // MainForm
            // 
            this.ClientSize = new Size(1000, 700);
            this.Controls.Add(this.panelMitte);
            this.Controls.Add(this.labelErg);
            this.Controls.Add(this.panelOben);
            this.Controls.Add(this.menuStrip);
            this.MainMenuStrip = this.menuStrip;
            this.Name = "MainForm";
            this.Text = "Kürzester Weg im Gitter";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void bnNeu_Click(object sender, EventArgs e)
        {
            // sucheLaeuft is reset so a Schritt sequence in progress does not carry on over the
            // new grid.
            data.neuesSpielfeld((int)numRows.Value, (int)numCols.Value);
            sucheLaeuft = false;
            panelMitte.Invalidate();
        }

        /// <summary>
        /// Clears the last search, sets the start and ziel flags from the cells' status, which
        /// setStatus never does, and starts a new search. False when there is nothing to search.
        /// </summary>
        private bool starteSuche()
        {
            // Data starts with a 0 x 0 array, so this holds until Neu has been pressed once.
            if (data.AnzRows == 0 || data.AnzCols == 0)
            {
                Basis.ErrorMsg("Es sind noch keine Daten vorhanden", "Suchen");
                return false;
            }
            dijkstra.clearPanelMitteForSave();
            // -1 means not found; if several cells carry the start or goal status, each gets its
            // flag, but the last one in row order supplies the coordinates.
            int rStart = -1, cStart = -1, rZiel = -1, cZiel = -1;
            for (int r = 0; r < data.AnzRows; r++)
            {
                for (int c = 0; c < data.AnzCols; c++)
                {
                    Knoten node = data.Spielfeld[r, c];
                    // Every cell's flags are rewritten, so a cell that lost its start or goal
                    // status since the last search also loses its flag.
                    node.start = node.getStatus() == Knoten.Status.start;
                    node.ziel = node.getStatus() == Knoten.Status.ziel;
                    if (node.start)
                    {
                        rStart = r;
                        cStart = c;
                    }
                    if (node.ziel)
                    {
                        rZiel = r;
                        cZiel = c;
                    }
                }
            }
            // Only the rows are tested, because each column is set together with its row.
            if (rStart < 0 || rZiel < 0)
            {
                Basis.ErrorMsg("Bitte einen Start und ein Ziel setzen", "Suchen");
                return false;
            }
            // The log is cleared only once a search really starts, so a failed attempt leaves the
            // previous log in place.
            if (debugFrame != null)
                debugFrame.clear();
            // The diagonal choice is fixed here at the start, while schritt reads the heuristic
            // items again on every step.
            dijkstra.startAction(rStart, cStart, rZiel, cZiel, mnDiagonal.Checked);
            return true;
        }

        private bool schritt()
        {
            // True once dijkstra reports that the search has ended.
            return dijkstra.action(mnAStar.Checked, mnManhattan.Checked, mnEuklid.Checked, mnChebyshev.Checked, mnOctile.Checked);
        }

        private void bnSuchen_Click(object sender, EventArgs e)
        {
            // Cleared first so that a following Schritt starts a new search rather than stepping
            // this finished one.
            sucheLaeuft = false;
            if (starteSuche())
                while (!schritt()) ;
            panelMitte.Invalidate();
        }

        private void bnSchritt_Click(object sender, EventArgs e)
        {
            // The first click only starts the search; each later click does one step, and the
            // click on which the search ends clears sucheLaeuft, so the next click starts over.
            if (!sucheLaeuft)
                sucheLaeuft = starteSuche();
            else if (schritt())
                sucheLaeuft = false;
            panelMitte.Invalidate();
        }

        private void bnZuruecksetzen_Click(object sender, EventArgs e)
        {
            dijkstra.clearPanelMitteForSave();
            sucheLaeuft = false;
            labelErg.Text = "";
            panelMitte.Invalidate();
        }

        private void mnDebug_Click(object sender, EventArgs e)
        {
            // CheckOnClick has already toggled Checked when this runs, so checked means open; a
            // window closed here reports back through closeDebugWindows, which drops the
            // reference.
            if (mnDebug.Checked)
            {
                debugFrame = new DebugFrame(this);
                debugFrame.Show();
            }
            else if (debugFrame != null)
                debugFrame.Close();
        }

        private void mnDistanz_Click(object sender, EventArgs e)
        {
            // DrawDistance is static on Knoten, so the setting applies to every cell at once.
            Knoten.DrawDistance = mnDistanz.Checked;
            panelMitte.Invalidate();
        }

        public void insert2Debugframe(string text)
        {
            // Lines are dropped while no debug window is open.
            if (debugFrame != null)
                debugFrame.add(text);
        }

        public void insert2labelErg(string text)
        {
            labelErg.Text = text;
        }

        public void closeDebugWindows()
        {
            // Reached also when the user closes the debug window directly, so the menu tick
            // follows the window.
            debugFrame = null;
            mnDebug.Checked = false;
        }
    }
}
