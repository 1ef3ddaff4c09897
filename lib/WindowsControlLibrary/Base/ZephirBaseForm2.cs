using System.Windows.Forms;

namespace WindowsControlLibrary.Base
{
	/// <summary>
	/// Record mask with a tool strip (toolStripBase) instead of the old tool bar; the editing cycle is that of
	/// ZephirBaseForm. Subclasses add their items to toolStripBase and handle them in OnToolstripItemClick
	/// (calling the base for the standard items).
	/// </summary>
	public class ZephirBaseForm2 : ZephirBaseForm
	{
		/// <summary>Markiert das aktive MDI-Fenster, während die Nachrichten ein Fenster zum Anzeigen suchen.</summary>
		public bool aktiv;
		protected ToolStrip toolStripBase;
		protected ToolStripButton tsNeu;
		protected ToolStripButton tsBearbeiten;
		protected ToolStripButton tsSpeichern;
		protected ToolStripButton tsVerwerfen;
		protected ToolStripButton tsLöschen;
		protected ToolStripButton tsKopieren;
		protected ToolStripButton tsDrucken;
		protected ToolStripButton tsRefresh;
		protected ToolStripDropDownButton tsÄnderungen;
		protected ToolStripMenuItem tsÄnderungsÜbersicht;
		protected ToolStripMenuItem tsÄnderungsHistorie;
		protected ToolStripButton tsHilfe;
		protected ToolStripButton tsBeenden;

		/// <summary>
		/// Schreibt einen Zeitpunkt im Leben eines Fensters für die Performance-Anzeige in das
		/// Performance-Protokoll (Tabelle perflog, Gruppe "PerfLogger"): Zeit, Typ des Fensters und Aktion
		/// ('O' geöffnet, '#' aktiviert, 'C' geschlossen, 'D' freigegeben).
		/// </summary>
		public static void PerfLogger(object Fenster, char Aktion)
		{
			DatabaseLibrary.Misc.LogHelper.AddDatabaseLog("PerfLogger", System.DateTime.Now, Fenster.GetType().FullName, Aktion.ToString(), null);
		}

		public ZephirBaseForm2()
		{
		}

		public ZephirBaseForm2(CallaTia.LizenzTyp LizenzTyp, string Rolle)
			: base(LizenzTyp, Rolle)
		{
		}

		public ZephirBaseForm2(Benutzerverwaltung.User User, CallaTia.LizenzTyp LizenzTyp, string Rolle)
			: base(User, LizenzTyp, Rolle)
		{
		}

		public ZephirBaseForm2(CallaTia.LizenzTyp[] LizenzTypen, string Rolle)
			: base(LizenzTypen, Rolle)
		{
		}

		public ZephirBaseForm2(Benutzerverwaltung.User User, CallaTia.LizenzTyp[] LizenzTypen, string Rolle)
			: base(User, LizenzTypen, Rolle)
		{
		}

		protected override void ErstelleLeiste()
		{
			this.toolStripBase = new ToolStrip();
			this.toolStripBase.Dock = DockStyle.Top;
			this.toolStripBase.GripStyle = ToolStripGripStyle.Hidden;
			this.toolStripBase.ImageScalingSize = new System.Drawing.Size(24, 24);
			this.tsNeu = Knopf("Neu", "Neuen Datensatz anlegen (F7, Strg+N)");
			this.tsBearbeiten = Knopf("Bearbeiten", "Datensatz bearbeiten (F4)");
			this.tsSpeichern = Knopf("Speichern", "Änderungen speichern (F2, Strg+S)");
			this.tsVerwerfen = Knopf("Verwerfen", "Änderungen verwerfen");
			this.tsLöschen = Knopf("Löschen", "Datensatz löschen");
			this.tsKopieren = Knopf("Kopieren", "Datensatz kopieren");
			this.tsDrucken = Knopf("Drucken", "Drucken (Strg+P)");
			this.tsRefresh = Knopf("Neu laden", "Daten neu laden (F5)");
			this.tsÄnderungen = new ToolStripDropDownButton("Änderungen");
			this.tsÄnderungen.ToolTipText = "Änderungen des Datensatzes";
			this.tsÄnderungsÜbersicht = new ToolStripMenuItem("Änderungsübersicht");
			this.tsÄnderungsHistorie = new ToolStripMenuItem("Änderungshistorie");
			this.tsÄnderungen.DropDownItems.AddRange(new ToolStripItem[] { this.tsÄnderungsÜbersicht, this.tsÄnderungsHistorie });
			this.tsÄnderungen.DropDownItemClicked += this.Änderungen_DropDownItemClicked;
			this.tsHilfe = Knopf("Hilfe", "Hilfe (F1)");
			this.tsBeenden = Knopf("Beenden", "Maske schließen");
			// shown by the masks that offer them
			this.tsRefresh.Visible = false;
			this.tsÄnderungen.Visible = false;
			this.toolStripBase.Items.AddRange(new ToolStripItem[] {
				this.tsNeu, this.tsBearbeiten, this.tsSpeichern, this.tsVerwerfen, this.tsLöschen, this.tsKopieren,
				new ToolStripSeparator(), this.tsDrucken, this.tsRefresh, this.tsÄnderungen, this.tsHilfe, this.tsBeenden });
			this.toolStripBase.ImageList = this.imageList;
			this.toolStripBase.ItemClicked += this.ToolStripBase_ItemClicked;
			// an item the strip moved into its overflow menu is clicked there; the menu closes before the step runs
			this.toolStripBase.OverflowButton.DropDown.ItemClicked += (s, e) => { this.toolStripBase.OverflowButton.HideDropDown(); this.OnToolstripItemClick(e); };
			// Mono: an item that comes back from the overflow menu into the strip (a form that is not maximized) is laid out
			// once more by the menu, its old parent, with the menu's last items, and kept the menu's place (Überführen drawn
			// over Neu/Bearbeiten); the menu lays out once, after the strip has given it its items
			this.toolStripBase.Layout += (s, e) => this.toolStripBase.OverflowButton.DropDown.SuspendLayout();
			this.toolStripBase.LayoutCompleted += (s, e) => this.toolStripBase.OverflowButton.DropDown.ResumeLayout();
			this.Controls.Add(this.toolStripBase);
		}

		/// <summary>The strip's buttons under the tool bar's names (masks written for ZephirBaseForm use them).</summary>
		protected new ToolStripButton buNeu { get { return this.tsNeu; } }
		protected new ToolStripButton buSpeichern { get { return this.tsSpeichern; } }
		protected new ToolStripButton buVerwerfen { get { return this.tsVerwerfen; } }
		protected new ToolStripButton buLöschen { get { return this.tsLöschen; } }

		protected override Control Leiste
		{
			get { return this.toolStripBase; }
		}

		private static ToolStripButton Knopf(string Text, string ToolTip)
		{
			ToolStripButton b = new ToolStripButton(Text);
			b.ToolTipText = ToolTip;
			b.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
			b.TextImageRelation = TextImageRelation.ImageAboveText;
			return b;
		}

		private void ToolStripBase_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			this.OnToolstripItemClick(e);
		}

		private void Änderungen_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			if (e.ClickedItem == this.tsÄnderungsÜbersicht)
				this.ÄnderungsÜbersicht();
			else if (e.ClickedItem == this.tsÄnderungsHistorie)
				this.ÄnderungsHistorie();
		}

		/// <summary>Save step of the tool strip's save button (masks call it from their own menu entries).</summary>
		protected virtual void OnSpeichern()
		{
			this.SpeichernAusführen();
		}

		/// <summary>
		/// Runs the step of the clicked item. Subclasses handle their own items and call the base.
		/// </summary>
		protected virtual void OnToolstripItemClick(ToolStripItemClickedEventArgs e)
		{
			ToolStripItem i = e.ClickedItem;
			if (i == null) return;
			if (i == this.tsNeu) this.NeuAusführen();
			else if (i == this.tsBearbeiten) this.BearbeitenAusführen();
			else if (i == this.tsSpeichern) this.SpeichernAusführen();
			else if (i == this.tsVerwerfen) this.VerwerfenAusführen();
			else if (i == this.tsLöschen) this.Löschen();
			else if (i == this.tsKopieren) this.Kopieren();
			else if (i == this.tsDrucken) this.Drucken();
			else if (i == this.tsRefresh) this.Neuladen();
			else if (i == this.tsHilfe) this.OnHilfe();
			else if (i == this.tsBeenden) this.Close();
		}

		protected override void SchaltflächeAktivieren(string Name, bool Aktiv)
		{
			ToolStripItem b = this.Knopf(Name);
			if (b != null)
				b.Enabled = Aktiv;
		}

		protected override bool SchaltflächeAktiv(string Name)
		{
			ToolStripItem b = this.Knopf(Name);
			return b != null && b.Enabled;
		}

		protected override bool SchaltflächeDrücken(string Name)
		{
			ToolStripItem b = this.Knopf(Name);
			if (b == null || !b.Available || !b.Enabled || !this.toolStripBase.Visible || b.Owner != this.toolStripBase)
				return false;
			this.OnToolstripItemClick(new ToolStripItemClickedEventArgs(b));
			return true;
		}

		private ToolStripItem Knopf(string Name)
		{
			ToolStripItem b = null;
			switch (Name)
			{
				case "Neu": b = this.tsNeu; break;
				case "Bearbeiten": b = this.tsBearbeiten; break;
				case "Speichern": b = this.tsSpeichern; break;
				case "Verwerfen": b = this.tsVerwerfen; break;
				case "Löschen": b = this.tsLöschen; break;
				case "Kopieren": b = this.tsKopieren; break;
				case "Drucken": b = this.tsDrucken; break;
				case "Neuladen": b = this.tsRefresh; break;
				case "Änderungen": b = this.tsÄnderungen; break;
			}
			return b;
		}
	}
}
