/*
 * Draws an editable grid of nodes taken from the shared Data instance and lets the user change
 * node states with the mouse. It also provides a text window for debug output and static helpers
 * for message boxes and for typed settings under HKEY_CURRENT_USER. The panel reads AnzRows,
 * AnzCols and Spielfeld on every paint. Each paint recomputes the cell size that the mouse
 * handlers then use to turn pixel positions into row and column. The chosen tool arrives through
 * BnAction: a press applies it, moves keep applying it while the button is held, and release stops
 * it. Each change only invalidates the panel, so the grid is always redrawn from the data.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DiskstraGitter
{
	public class GPanel : Panel
	{
		private SolidBrush _drawBrushFont = new SolidBrush(Color.Black);
		private SolidBrush _drawBrushLine = new SolidBrush(Color.Yellow);
        private Pen penBlack = new Pen(Color.Black, 1f);
        private Pen penRed = new Pen(Color.Red, 1f);
        private Font _drawFont1 = null;
        private int _fontsize = 10;
        /// <summary>
        /// Cell width and height in pixels, set by panel_Paint and read by the mouse handlers; both
        /// stay 0 until the first paint with data, so a click before that maps pixel x straight to
        /// column x.
        /// </summary>
        private int diffx;
        private int diffy;
        /// <summary>
        /// Shared instance fetched in the constructor; the panel keeps no grid of its own and reads
        /// sizes and nodes from here on every paint and click.
        /// </summary>
        private Data data = null;
        /// <summary>
        /// Current tool; while it is none, presses and moves leave the grid unchanged.
        /// </summary>
        private Action bnAction = Action.none;
        /// <summary>
        /// True between MouseDown and MouseUp, so MouseMove changes cells only while a button is
        /// held.
        /// </summary>
        private bool mouseAction = false;

        /// <summary>
        /// Tools the user can pick; each one except none maps to one node status in the mouse
        /// handlers.
        /// </summary>
        public enum Action
        {
            none,
            barriere,
            delete,
            start,
            target
        }

        /// <summary>
        /// Write-only; the new tool takes effect on the next press or move and causes no repaint by
        /// itself.
        /// </summary>
        public Action BnAction
        {
            set
            {
                bnAction = value;
            }
        }

        /// <summary>
        /// Builds the font from fontsize, hooks the paint and mouse events and takes the shared
        /// Data instance; the data is first read when one of those events fires.
        /// </summary>
        public GPanel(Color color, int fontsize)
		{
			this.BackColor = Color.FromArgb(240, 240, 240);
			_fontsize = fontsize;
			initGrafik();
			// Der Event-Handler fuer ein "Paint"-Event wird eingerichtet
			this.Paint += new PaintEventHandler(panel_Paint);
			this.MouseDown += new MouseEventHandler(panel_MouseDown);
			this.MouseMove += new MouseEventHandler(panel_MouseMove);
			this.MouseUp += new MouseEventHandler(panel_MouseUp);
			data = Data.getInstance();
		}

		/// <summary>
		/// Releases the font and the two brushes when the panel is collected.
		/// </summary>
		~GPanel()
		{
			// Garbage Collection aufraeumen
			_drawFont1.Dispose();
			_drawBrushFont.Dispose();
			_drawBrushLine.Dispose();
		}

		/// <summary>
		/// Write-only; WinForms repaints the panel when BackColor changes.
		/// </summary>
		public Color bgColor
		{
			set
			{
				BackColor = value;
			}
		}

		/// <summary>
		/// Rebuilds the font at the new size and invalidates, so text drawn with it, such as the
		/// no-data message, is redrawn right away.
		/// </summary>
		public int fontSize
		{
			set
			{
				_fontsize = value;
				_drawFont1.Dispose();
				initGrafik();
				this.Invalidate();
			}
		}

        /*****************************************************************/
        /*  initGrafik                                                   */
        /*****************************************************************/
        /// <summary>
        /// Schriftart fuer die Ausgabe initialisieren
        /// </summary>
        private void initGrafik()
		{
			Graphics q = this.CreateGraphics();
			q.Dispose();
			// Releases any earlier font before replacing it, so repeated size changes do not keep
			// old fonts alive.
			if (_drawFont1 != null)
				_drawFont1.Dispose();
			_drawFont1 = new Font("Verdana", _fontsize);
		}

		/*****************************************************************/
		/*  Panel-Zeichenroutine                                         */
		/*****************************************************************/
		private void panel_Paint(object sender, PaintEventArgs e)
		{
			Graphics q = e.Graphics;
			// With no rows or columns only a message is drawn, which also keeps the divisions
			// below from dividing by zero.
			if (data.AnzCols == 0 || data.AnzRows == 0)
			{
				q.DrawString("Es sind noch keine Daten vorhanden", _drawFont1, _drawBrushFont, 10, 20);
			}
			else
			{
				// Each cell gets diffx pixels plus one for its border line. Example: Width 301
				// with 10 columns gives anzx 290, diffx 29 and breite 29*10+11 = 301; any
				// remainder of the integer division stays blank at the right edge.
				int anzx = this.Width - (data.AnzCols + 1);
				diffx = anzx / data.AnzCols;
				int breite = diffx * data.AnzCols + data.AnzCols + 1;
				// Same split vertically; hoehe is the height actually covered by the rows and
				// their lines, and the vertical lines are drawn only that far.
				int anzy = this.Height - (data.AnzRows + 1);
				diffy = anzy / data.AnzRows;
				int hoehe = diffy * data.AnzRows + data.AnzRows + 1;
				int i;
				// Linien-Raster zeichnen
				int x = 1;
				// AnzCols+1 vertical lines, one per cell border, at x = 1, 1+(diffx+1) and so on;
				// with diffx 29 that is 1, 31, 61, ... 301.
				for (i = 0; i <= data.AnzCols; i++)
				{
					q.DrawLine(penBlack, x, 0, x, hoehe);
					x += diffx + 1;
				}
				int y = 1;
				// AnzRows+1 horizontal lines, each spanning the grid width breite.
				for (i = 0; i <= data.AnzRows; i++)
				{
					q.DrawLine(penBlack, 0, y, breite, y);
					y += diffy + 1;
				}
				q.DrawLine(penRed, breite, 100, breite, 130);
				// Knoten zeichnen
				Knoten[,] feld = data.Spielfeld;
				// Each node paints itself, given the cell size; the array is indexed [row, col],
				// so rows come first.
				for (int row = 0; row < data.AnzRows; row++)
				{
					for (int col = 0; col < data.AnzCols; col++)
					{
						feld[row, col].paint(q, diffx, diffy);
					}
				}
			}
		}


		// Mausevents entgegennehmen
		private void panel_MouseDown(object sender, MouseEventArgs e)
		{
			// Marks the button as held for panel_MouseMove, whatever tool is selected.
			mouseAction = true;
			if (bnAction != Action.none)
			{
				// Pixel to cell using the same step as the grid lines; with diffx 29, e.X 45 gives
				// 45/30 = column 1. Points right of or below the grid give indices that fail the
				// range check and are ignored.
				int col = e.X / (diffx + 1);
				int row = e.Y / (diffy + 1);
				// Maus im Gitterbereich?
				if (col >= 0 && col < data.AnzCols && row >= 0 && row < data.AnzRows)
				{
					// Barrier and delete pass true as the second argument to setStatus, start and
					// target pass false; the panel only requests a repaint after each change.
					switch (bnAction)
					{
						case Action.barriere:
							data.Spielfeld[row, col].setStatus(Knoten.Status.barierre, true);
							this.Invalidate();
							break;
						case Action.delete:
							data.Spielfeld[row, col].setStatus(Knoten.Status.leer, true);
							this.Invalidate();
							break;
						case Action.start:
							data.Spielfeld[row, col].setStatus(Knoten.Status.start, false);
							this.Invalidate();
							break;
						case Action.target:
							data.Spielfeld[row, col].setStatus(Knoten.Status.ziel, false);
							this.Invalidate();
							break;
					}
				}
			}
		}

		/*****************************************************************/
		private void panel_MouseMove(object sender, MouseEventArgs e)
		{
			// Applies the same mapping and switch as panel_MouseDown on every move while the
			// button is held, so dragging sets each cell the pointer crosses, start and target
			// included.
			if (bnAction != Action.none && mouseAction)
			{
				int col = e.X / (diffx + 1);
				int row = e.Y / (diffy + 1);
				// Maus im Gitterbereich?
				if (col >= 0 && col < data.AnzCols && row >= 0 && row < data.AnzRows)
				{
					switch (bnAction)
					{
						case Action.barriere:
							data.Spielfeld[row, col].setStatus(Knoten.Status.barierre, true);
							this.Invalidate();
							break;
						case Action.delete:
							data.Spielfeld[row, col].setStatus(Knoten.Status.leer, true);
							this.Invalidate();
							break;
						case Action.start:
							data.Spielfeld[row, col].setStatus(Knoten.Status.start, false);
							this.Invalidate();
							break;
						case Action.target:
							data.Spielfeld[row, col].setStatus(Knoten.Status.ziel, false);
							this.Invalidate();
							break;
					}
				}
			}
		}

		/*****************************************************************/
		private void panel_MouseUp(object sender, MouseEventArgs e)
		{
			// Ends the drag; the tool stays selected for the next press.
			mouseAction = false;
		}
	}
	/// <summary>
	/// Tool window with a text box for log lines; it tells its IClose owner when it closes.
	/// </summary>
	public class DebugFrame : Form
	{
		private System.Windows.Forms.TextBox editor;
		#region debug-fenster
		/// <summary>
		/// Releases designer components, then the form itself.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout; DebugFrame_Load later replaces the box's position and size by docking
		/// it to fill the form.
		/// </summary>
		private void InitializeComponent()
		{
			this.editor = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// editor
			// 
			this.editor.Location = new System.Drawing.Point(81, 102);
			this.editor.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
			this.editor.Name = "editor";
			this.editor.Size = new System.Drawing.Size(180, 29);
			this.editor.TabIndex = 1;
			// 
			// DebugFrame
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(11F, 24F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(429, 276);
			this.Controls.Add(this.editor);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
			this.Name = "DebugFrame";
			this.Text = "DebugFrame";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DebugFrame_FormClosing);
			this.Load += new System.EventHandler(this.DebugFrame_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private System.ComponentModel.IContainer components = null;
		#endregion
		/// <summary>
		/// Owner told about closing; it is called without a null check, so it must be set by the
		/// time the form closes.
		/// </summary>
		private IClose parent = null;

		public DebugFrame(IClose parent)
		{
			InitializeComponent();
			// Merken der Parentunit
			this.parent = parent;
		}

		/// <summary>
		/// Runs before first display: turns the box into a scrolling, non-wrapping multi-line
		/// editor that fills the form and places the 400 by 400 window at 900,10.
		/// </summary>
		private void DebugFrame_Load(object sender, EventArgs e)
		{
			this.Text = "Debug-Fenster";
			editor.Multiline = true;
			editor.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Left = 900;
			this.Top = 10;
			this.Height = 400;
			this.Width = 400;
			editor.ScrollBars = ScrollBars.Both;
			editor.WordWrap = false;
		}

		public void clear()
		{
			editor.Text = "";
		}

		/// <summary>
		/// Appends the text plus CR LF, so each call yields one line; AppendText also moves the
		/// caret to the end.
		/// </summary>
		public void add(string text)
		{
			editor.AppendText(text + "\r\n");
		}

		/// <summary>
		/// Runs for every close, by user or code; the close itself is not cancelled.
		/// </summary>
		private void DebugFrame_FormClosing(object sender, FormClosingEventArgs e)
		{
			// zurueckmelden, daß das Debugfenster geschlossen wurde
			parent.closeDebugWindows();
		}
	}

	/// <summary>
	/// Static helpers. The readers return an empty string, 0 or false when the key or value is
	/// missing or reading fails, and show an error box only when an exception occurs. The writers
	/// create the key under HKEY_CURRENT_USER when needed and return true on success.
	/// </summary>
	public class Basis
	{
		/*****************************************************************/
		/*  readYesNoCancel Frage abschliessend                          */
		/*****************************************************************/
		/// <summary>
		/// Ja-Nein-Cancel Anfrage starten
		/// </summary>
		/// <param name="message">Frage</param>
		/// <param name="title">Titel</param>
		/// <returns>DialogResult.Yes, .No, .Cancel</returns>
		public static DialogResult readYesNoCancel(string message, string title)
		{
			// Returns the button the user chose; closing the box with its close button counts as
			// Cancel.
			return (MessageBox.Show(message, title, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question));
		}

		/*****************************************************************/
		/*  readYesNo                                                    */
		/*****************************************************************/
		/// <summary>
		/// Ja-Nein Anfrage starten
		/// </summary>
		/// <param name="message">Frage</param>
		/// <param name="title">Titel</param>
		/// <returns>true bei ja</returns>
		public static bool readYesNo(string message, string title)
		{
			// Any answer other than Yes yields false.
			return (MessageBox.Show(message, title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes);
		}


		/*****************************************************************/
		/*  ErrorMsg                                                     */
		/*****************************************************************/
		/// <summary>
		/// Fehlermeldung ausgeben
		/// </summary>
		/// <param name="text">Fehlertext</param>
		/// <param name="title">Titel</param>
		public static void ErrorMsg(string text, string title)
		{
			MessageBox.Show(text, title);
		}

		/*****************************************************************/
		/*  ReadRegString                                                */
		/*****************************************************************/
		/// <summary>
		/// Holt einen String aus der Registry
		/// </summary>
		/// <param name="root">RegistryRoot unter CurrentUser</param>
		/// <param name="KeyName">Schlüsselbezeichnung</param>
		/// <returns></returns>
		public static string ReadRegString(string root, string KeyName)
		{
			try
			{
				string wert;
				// OpenSubKey opens read-only; a missing key returns an empty string with no error
				// box.
				Microsoft.Win32.RegistryKey oKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(root);
				if (oKey == null)
				{
					return "";
				}
				if (oKey.GetValue(KeyName) == null)
					wert = "";
				else
				{
					// Any value kind is turned into text by ToString, so a DWORD 5 comes back as
					// "5".
					wert = oKey.GetValue(KeyName).ToString();
				}

				oKey.Close();
				return wert;
			}
			catch
			(Exception e)
			{
				Basis.ErrorMsg(e.ToString(), "Writing registry " + KeyName.ToUpper());
				return "";
			}
		}


		/*****************************************************************/
		/*  ReadRegLong                                                    */
		/*****************************************************************/
		/// <summary>
		/// Holt einen Long-Wert aus der Registry
		/// </summary>
		/// <param name="root">RegistryRoot unter CurrentUser</param>
		/// <param name="KeyName">Schlüsselbezeichnung</param>
		/// <returns></returns>
		public static long ReadRegLong(string root, string KeyName)
		{
			try
			{
				long wert;
				string h;
				Microsoft.Win32.RegistryKey oKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(root);
				if (oKey == null)
				{
					return 0;
				}
				if (oKey.GetValue(KeyName) == null)
					wert = 0;
				else
				{
					h = oKey.GetValue(KeyName).ToString();
					// The text is parsed as unsigned and then cast to long, so text such as "-1"
					// throws and ends in the catch with an error box and 0.
					wert = (long)Convert.ToUInt64(h);
				}

				oKey.Close();
				return wert;
			}
			catch
			(Exception e)
			{
				Basis.ErrorMsg(e.ToString(), "Reading registry long" + KeyName.ToUpper());
				return 0;
			}
		}

		/*****************************************************************/
		/*  ReadRegInt                                                    */
		/*****************************************************************/
		/// <summary>
		/// Holt einen Int-Wert aus der Registry
		/// </summary>
		/// <param name="root">RegistryRoot unter CurrentUser</param>
		/// <param name="KeyName">Schlüsselbezeichnung</param>
		/// <returns></returns>
		public static int ReadRegInt(string root, string KeyName)
		{
			try
			{
				int wert;
				string h;
				Microsoft.Win32.RegistryKey oKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(root);
				if (oKey == null)
				{
					return 0;
				}
				if (oKey.GetValue(KeyName) == null)
					wert = 0;
				else
				{
					h = oKey.GetValue(KeyName).ToString();
					// The text is parsed as int; a QWORD above int.MaxValue or non-numeric text
					// throws and yields 0 after the error box.
					wert = Convert.ToInt32(h);
				}

				oKey.Close();
				return wert;
			}
			catch
			(Exception e)
			{
				Basis.ErrorMsg(e.ToString(), "Reading registry int" + KeyName.ToUpper());
				return 0;
			}
		}


		/*****************************************************************/
		/*  ReadRegULong                                                    */
		/*****************************************************************/
		/// <summary>
		/// Holt einen ULong-Wert aus der Registry
		/// </summary>
		/// <param name="root">RegistryRoot unter CurrentUser</param>
		/// <param name="KeyName">Schlüsselbezeichnung</param>
		/// <returns></returns>
		public static UInt64 ReadRegULong(string root, string KeyName)
		{
			string h;
			UInt64 wert = 0;
			try
			{
				Microsoft.Win32.RegistryKey oKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(root);
				if (oKey == null)
				{
					return 0;
				}
				if (oKey.GetValue(KeyName) == null)
					wert = 0;
				else
				{
					h = oKey.GetValue(KeyName).ToString();
					// Reads back the QWORD stored by WriteRegULong through its text; a negative or
					// non-numeric value throws and yields 0.
					wert = Convert.ToUInt64(h);
				}

				oKey.Close();
				return wert;
			}
			catch
			(Exception e)
			{
				Basis.ErrorMsg(e.ToString(), "Reading registry double" + KeyName.ToUpper());
				return 0;
			}
		}

		/*****************************************************************/
		/*  ReadRegDouble                                                */
		/*****************************************************************/
		/// <summary>
		/// Holt einen Double-Wert aus der Registry
		/// </summary>
		/// <param name="root">RegistryRoot unter CurrentUser</param>
		/// <param name="KeyName">Schlüsselbezeichnung</param>
		/// <returns></returns>
		public static double ReadRegDouble(string root, string KeyName)
		{
			string h;
			double wert = 0.0;
			try
			{
				Microsoft.Win32.RegistryKey oKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(root);
				if (oKey == null)
				{
					return 0.0;
				}
				if (oKey.GetValue(KeyName) == null)
					wert = 0.0;
				else
				{
					h = oKey.GetValue(KeyName).ToString();
					// Parsed with the current culture, the same one Value.ToString() uses in
					// WriteRegDouble, so a value round-trips while the culture stays the same.
					wert = Convert.ToDouble(h);
				}

				oKey.Close();
				return wert;
			}
			catch
			(Exception e)
			{
				Basis.ErrorMsg(e.ToString(), "Reading registry double" + KeyName.ToUpper());
				return 0;
			}
		}


		/*****************************************************************/
		/*  WriteRegString                                                 */
		/*****************************************************************/
		/// <summary>
		/// Speichert einen String in der Registry
		/// </summary>
		/// <param name="root">RegistryRoot unter CurrentUser</param>
		/// <param name="KeyName">Schlüsselbezeichnung (string)</param>
		/// <param name="Value">Schlüsselwert (string)</param>
		public static bool WriteRegString(string root, string KeyName, string Value)
		{
			try
			{
				// CreateSubKey opens the key for writing and creates it, along with any missing
				// parent keys, if it does not exist.
				Microsoft.Win32.RegistryKey oKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(root);
				if (oKey == null)
				{
					return false;
				}
				// Stored as REG_SZ, replacing any earlier value of any kind under that name.
				oKey.SetValue(KeyName, Value, Microsoft.Win32.RegistryValueKind.String);

				oKey.Close();
				return true;
			}
			catch
			(Exception e)
			{
				Basis.ErrorMsg(e.ToString(), "Writing registry string" + KeyName.ToUpper());
				return false;
			}
		}

		/*****************************************************************/
		/*  WriteRegULong                                                   */
		/*****************************************************************/
		/// <summary>
		/// Speichert einen ULong-Wert in der Registry
		/// </summary>
		/// <param name="root">RegistryRoot unter CurrentUser</param>
		/// <param name="KeyName">Schlüsselbezeichnung (string)</param>
		/// <param name="Value">Schlüsselwert (ulong)</param>
		public static bool WriteRegULong(string root, string KeyName, UInt64 Value)
		{
			try
			{
				Microsoft.Win32.RegistryKey oKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(root);
				if (oKey == null)
				{
					return false;
				}
				// Stored as REG_QWORD; ReadRegULong and ReadRegLong read it back through its text.
				oKey.SetValue(KeyName, Value, Microsoft.Win32.RegistryValueKind.QWord);

				oKey.Close();
				return true;
			}
			catch
			(Exception e)
			{
				Basis.ErrorMsg(e.ToString(), "Writing registry long" + KeyName.ToUpper());
				return false;
			}
		}

		/*****************************************************************/
		/*  WriteRegInt                                                   */
		/*****************************************************************/
		/// <summary>
		/// Speichert einen Int-Wert in der Registry
		/// </summary>
		/// <param name="root">RegistryRoot unter CurrentUser</param>
		/// <param name="KeyName">Schlüsselbezeichnung (string)</param>
		/// <param name="Value">Schlüsselwert (int)</param>
		public static bool WriteRegInt(string root, string KeyName, int Value)
		{
			try
			{
				Microsoft.Win32.RegistryKey oKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(root);
				if (oKey == null)
				{
					return false;
				}
				// Stored as REG_DWORD, the kind ReadRegInt parses and ReadRegBool unboxes.
				oKey.SetValue(KeyName, Value, Microsoft.Win32.RegistryValueKind.DWord);

				oKey.Close();
				return true;
			}
			catch
			(Exception e)
			{
				Basis.ErrorMsg(e.ToString(), "Writing registry int" + KeyName.ToUpper());
				return false;
			}
		}

		/*****************************************************************/
		/*  WriteRegDouble                                                   */
		/*****************************************************************/
		/// <summary>
		/// Speichert einen Double-Wert in der Registry
		/// </summary>
		/// <param name="root">RegistryRoot unter CurrentUser</param>
		/// <param name="KeyName">Schlüsselbezeichnung (string)</param>
		/// <param name="Value">Schlüsselwert (double)</param>
		public static bool WriteRegDouble(string root, string KeyName, double Value)
		{
			try
			{
				Microsoft.Win32.RegistryKey oKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(root);
				if (oKey == null)
				{
					return false;
				}
				// The registry has no double kind, so the text from Value.ToString() is stored as
				// REG_SZ and parsed back by ReadRegDouble.
				oKey.SetValue(KeyName, Value.ToString(), Microsoft.Win32.RegistryValueKind.String);

				oKey.Close();
				return true;
			}
			catch
			(Exception e)
			{
				Basis.ErrorMsg(e.ToString(), "Writing registry double" + KeyName.ToUpper());
				return false;
			}
		}


		/*****************************************************************/
		/*  ReadRegBool                                                    */
		/*****************************************************************/
		/// <summary>
		/// Holt einen Bool-Wert aus der Registry
		/// </summary>
		/// <param name="root">RegistryRoot unter CurrentUser</param>
		/// <param name="KeyName">Schlüsselbezeichnung</param>
		/// <returns></returns>
		public static bool ReadRegBool(string root, string KeyName)
		{
			try
			{
				bool wert;
				Microsoft.Win32.RegistryKey oKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(root);
				if (oKey == null)
				{
					return false;
				}
				if (oKey.GetValue(KeyName) == null)
					wert = false;
				else
				{
					// Unboxes straight to int, so only a REG_DWORD works; a string value throws
					// InvalidCastException and lands in the catch. Only 1 counts as true; 0, 2 or
					// any other number gives false.
					int h = (int)oKey.GetValue(KeyName);
					wert = h == 1;
				}

				oKey.Close();
				return wert;
			}
			catch
			(Exception e)
			{
				Basis.ErrorMsg(e.ToString(), "Reading registry bool" + KeyName.ToUpper());
				return false;
			}
		}

		/*****************************************************************/
		/*  WriteRegBool                                                   */
		/*****************************************************************/
		/// <summary>
		/// Speichert einen Int-Wert (bool) in der Registry
		/// </summary>
		/// <param name="root">RegistryRoot unter CurrentUser</param>
		/// <param name="KeyName">Schlüsselbezeichnung (string)</param>
		/// <param name="Value">Schlüsselwert (bool)</param>
		public static bool WriteRegBool(string root, string KeyName, bool Value)
		{
			try
			{
				Microsoft.Win32.RegistryKey oKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(root);
				if (oKey == null)
				{
					return false;
				}
				// Writes 1 or 0 as REG_DWORD, the form ReadRegBool expects.
				if (Value)
					oKey.SetValue(KeyName, 1, Microsoft.Win32.RegistryValueKind.DWord);
				else
					oKey.SetValue(KeyName, 0, Microsoft.Win32.RegistryValueKind.DWord);
				oKey.Close();
				return true;
			}
			catch
			(Exception e)
			{
				Basis.ErrorMsg(e.ToString(), "Writing registry bool" + KeyName.ToUpper());
				return false;
			}
		}
	}
}
