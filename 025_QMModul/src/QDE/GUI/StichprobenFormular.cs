/*
 * Shows the samples of one test instruction and lets the user add, edit, delete and print them
 * together with their measured values. The search panel on the left lists the instruction's
 * Stichproben, and its selection sets aktStichprobe, which drives the Allgemein tab (number, date,
 * examiner, measured-value list), the per-sample statistics and the toolbar state. When the user
 * edits, a blue "Neu" placeholder row is put at the top of lvMesswerte, and activating it opens
 * the capture dialog. Samples and measured values are changed directly on the objects owned by the
 * instruction, which is then marked with SetModified. Saving here only copies the chosen examiner
 * back into the sample and restarts the search.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Globalization;
using QMModul.OBRAVO;
using DatabaseLibrary;
using FormularModul;
using PersonalModul;

namespace QMModul.QDE.GUI
{
	/// <summary>
	/// Base form bound to the QDE takeover licence type; the OK, cancel and extend buttons and the
	/// save and discard toolbar items are hidden in Init, so changes reach the data objects
	/// directly.
	/// </summary>
	public class StichprobenFormular : ZephirBaseForm2
	{
		#region members

		/// <summary>
		/// Sample shown on the right; null means none is selected, and every method that reads it
		/// first checks for null, except NeuerMesswert.
		/// </summary>
		private Stichprobe aktStichprobe;
		/// <summary>
		/// Measured value selected in lvMesswerte; null when nothing is selected or the placeholder
		/// row is selected.
		/// </summary>
		private Messwert aktMesswert;
		private QMModul.OBRAVO.Prüfanweisung anweisung;
		private WindowsControlLibrary.Misc.IPrüfling prüfling;
		private PersonalModul.Personal stdPrüfer;
		/// <summary>
		/// Löschen uses this flag and messwertGewählt to choose whether to delete the sample or the
		/// measured value; the selection handlers set and clear the two flags.
		/// </summary>
		private bool stichprobeGewählt;
		private bool messwertGewählt;

		MenuItem miContextNeu;
		/// <summary>
		/// Enabled by UpdateButtons only while lvMesswerte has rows, and the placeholder row counts
		/// as one.
		/// </summary>
		MenuItem miContextLöschen;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TabPage tabPage4;
		private WindowsControlLibrary.BaseControls.ZephirTabControl zephirTabControl2;
		private System.Windows.Forms.TabPage tabPage5;
		private WindowsControlLibrary.BaseControls.ZephirRadioButton zephirRadioButton1;
		private System.Windows.Forms.TabPage tabPage6;
		private System.Windows.Forms.TabPage tabPage8;
		private System.Windows.Forms.TabPage tpStatistik;
		private System.Windows.Forms.TabPage tpAllgemein;
		private WindowsControlLibrary.FocusableGroupBox focusableGroupBox4;
		private PersonalModul.PersonalPicker ucPrüfer;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker zdpDatum;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel27;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel25;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbNummer;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel24;
		private WindowsControlLibrary.BaseControls.ZephirTabControl tcStichprobe;
		private StichprobenSuchPanel ucStichprobe;
		private WindowsControlLibrary.FocusableGroupBox focusableGroupBox6;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox dtbCpk;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel35;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox dtbMaxGesamt;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox dtbMinGesamt;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox dtbSpannGesamt;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox dtbStdAbwGesamt;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox dtbMittelwertGesamt;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel36;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel37;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel38;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel39;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel40;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbMwNIO;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbMwIO;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbMwGesamt;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbMwJeSP;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbAnzSp;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel41;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel42;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel43;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel44;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel45;
		private WindowsControlLibrary.FocusableGroupBox focusableGroupBox2;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbSpMwNIO;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox dtbMaximum;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox dtbMinimum;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbSPMwIO;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox dtbSpannweite;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox dtbStdAbweichung;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbSPMwGesamt;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox dtbMittelwert;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel18;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel28;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel19;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel20;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel29;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel21;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel23;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel30;
		private WindowsControlLibrary.FocusableGroupBox focusableGroupBox3;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvMesswerte;
		private System.Windows.Forms.ColumnHeader chNummer;
		private System.Windows.Forms.ColumnHeader chIstwert;
		private System.Windows.Forms.ColumnHeader chErgebnis;
		private WindowsControlLibrary.FocusableGroupBox focusableGroupBox1;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox dtbStdAbw;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel4;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox1;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox2;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel2;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox dtbErwartungswert;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel3;
		private VerteilungPlot ucGrafik;

		#endregion

		#region Konstruktoren

		/// <summary>
		/// Builds the form without InitializeComponent or Init, so no controls exist and prüfling,
		/// anweisung and stdPrüfer stay null.
		/// </summary>
		private StichprobenFormular()
			: base(CallaTia.LizenzTyp.QDEUebernahme, "")
		{
		}

		public StichprobenFormular(WindowsControlLibrary.Misc.IPrüfling prüfling, QMModul.OBRAVO.Prüfanweisung anweisung, PersonalModul.Personal stdPrüfer)
			: base(CallaTia.LizenzTyp.QDEUebernahme, "")
		{
			// Must run before Init, which uses the controls it creates.
			InitializeComponent();

			this.prüfling = prüfling;
			this.anweisung = anweisung;
			this.stdPrüfer = stdPrüfer;
			// The three fields are assigned first because Init reads anweisung right away.
			Init();
		}

		#endregion

		#region Init

		private void Init()
		{
			// Binds the search panel and the detail tab control to the base form's record
			// handling.
			this.InitZephirBaseClass(
				this.ucStichprobe,
				this.tcStichprobe,
				false
				);
			this.Text = "Stichproben - " + anweisung.Merkmal;
			// The form starts read-only; only Neu and Bearbeiten make the Allgemein tab editable.
			base.SetEditable(this.tpAllgemein, false);

			this.buOK.Visible = false;
			this.buAbbrechen.Visible = false;
			this.buErweitern.Visible = false;
			this.tsSpeichern.Visible = false;
			this.tsVerwerfen.Visible = false;
			this.tsDrucken.Visible = true;

			this.aktStichprobe = null;
			// The panel lists the instruction's own collection, so samples added or removed
			// through anweisung show up after the next SucheBeginnen.
			this.ucStichprobe.Stichproben = anweisung.Stichproben;
			this.ucStichprobe.SucheBeginnen();
			// The handlers are attached to ActiveListView after the first search has been started.
			this.ucStichprobe.ActiveListView.SelectedIndexChanged +=
				new EventHandler(StichprobenListView_SelectedIndexChanged);
			this.ucStichprobe.ActiveListView.ItemActivate +=
				new EventHandler(StichprobenListView_ItemActivate);
			// No sample is selected yet, so only the overall statistics are filled at start.
			this.GesamtStatistikLaden();

			// The text after the tab character is the shortcut shown in the menu; only the delete
			// entry gets a Click handler here.
			miContextNeu = new MenuItem(Sprachtools.Translate("Neu\tF7"));
			miContextLöschen = new MenuItem(Sprachtools.Translate("Löschen\tEntf"));
			miContextLöschen.Click += new EventHandler(miLöschen_Click);
			this.lvMesswerte.ContextMenu.MenuItems.Add(miContextNeu);
			this.lvMesswerte.ContextMenu.MenuItems.Add(miContextLöschen);

			// aktStichprobe is still null here, so edit, delete and print start disabled.
			this.UpdateButtons();
		}

		#endregion

		/// <summary>
		/// FÜgt einen einen Listview-Eintrag ein, der zum hinzufügen neuer Messwerte verwendet werden kann
		/// </summary>
		private void AddLviNeu()
		{
			// Guards against inserting a second "Neu" row: the first row counts as the placeholder
			// only when its text is "Neu" and it is blue. The text set below goes through
			// Sprachtools.Translate, so the check compares against the translated text as well.
			if ((this.lvMesswerte.Items.Count > 0) && (this.lvMesswerte.Items[0].Text == Sprachtools.Translate("Neu")) && (this.lvMesswerte.Items[0].ForeColor == Color.Blue))
				return;
			// One empty string per column, so SubItems can be addressed by column index.
			ListViewItem newItem = new ListViewItem(new string[this.lvMesswerte.Columns.Count]);
			newItem.SubItems[this.chNummer.Index].Text = Sprachtools.Translate("Neu");
			// Marker string that MesswertLöschen and lvMesswerte_ItemActivate test; real rows
			// carry their Messwert in Tag instead.
			newItem.Tag = "neuesItem";
			this.lvMesswerte.Items.Insert(0, newItem);
			newItem.ForeColor = System.Drawing.Color.Blue;
		}


		#region Implement ZephirBaseDialog

		/// <summary>
		/// Creates a sample for the current test object and instruction, adds it to the instruction
		/// and opens it for editing with the placeholder row.
		/// </summary>
		protected override void Neu()
		{
			// Writes the picker's examiner into the previously selected sample before
			// LeereMaskeLaden clears the fields.
			this.Speichern();
			this.LeereMaskeLaden(this.tcStichprobe);
			this.lvMesswerte.Items.Clear();
			this.aktStichprobe = new Stichprobe(prüfling, anweisung);
			// The new sample starts with the default examiner passed to the constructor.
			aktStichprobe.Prüfer = stdPrüfer;
			this.anweisung.Stichproben.Add(aktStichprobe);
			anweisung.SetModified();
			// Restarts the search so the new sample shows in the list; its DatenAusDialog also
			// copies the picker's current value into the new sample's Prüfer before MaskenLaden
			// displays it.
			this.Speichern();
			this.MaskenLaden();
			base.SetEditable(this.tpAllgemein, true);
			this.AddLviNeu();
		}

		/// <summary>
		/// Does nothing without a selected sample; otherwise marks the sample and its instruction
		/// as changed, because edits made here are not stored any other way.
		/// </summary>
		protected override void Bearbeiten()
		{
			if (this.aktStichprobe == null)
				return;

			aktStichprobe.SetModified();
			anweisung.SetModified();
			
			this.tcStichprobe.SelectedTab = this.tpAllgemein;
			base.SetEditable(this.tpAllgemein, true);
			this.AddLviNeu();
		}

		/// <summary>
		/// Returns the result of Speichern, which is always true.
		/// </summary>
		protected override bool Speicherabfrage()
		{
			return this.Speichern();
		}

		/// <summary>
		/// Copies only the examiner; number and date are not read back from the fields.
		/// </summary>
		protected override bool Speichern()
		{
			this.DatenAusDialog();
			this.ucStichprobe.SucheBeginnen();

			return true;
		}

		/// <summary>
		/// Acts on whichever of the two flags is set; if neither is set, nothing happens.
		/// </summary>
		protected override void Löschen()
		{
			if (stichprobeGewählt)
			{
				if (MessageBox.Show(this, Sprachtools.Translate("Möchten Sie die Stichprobe {0} wirklich löschen?", aktStichprobe.Nummer), Sprachtools.Translate("Achtung!"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					// Removal goes through the instruction, then the search restarts so the list
					// drops the sample.
					anweisung.RemoveStichprobe(aktStichprobe);
					anweisung.SetModified();
					this.aktStichprobe = null;
					this.LeereMaskeLaden(this.tcStichprobe);
					this.ucStichprobe.SucheBeginnen();
					this.UpdateButtons();

				}
			}
			else if (messwertGewählt)
			{
				this.MesswertLöschen();
			}
		}

		/// <summary>
		/// Needs a selected measured value and a confirmation before it deletes.
		/// </summary>
		private void MesswertLöschen()
		{
			if (aktMesswert == null)
				return;
			if (MessageBox.Show(this, Sprachtools.Translate("Möchten Sie den Messwert Nr. {0} wirklich löschen?", aktMesswert.Nummer), Sprachtools.Translate("Achtung!"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				// FillMesswerteInListView clears every row, the placeholder too, so its presence
				// is noted first and it is added back afterwards.
				bool mitNeu = (this.lvMesswerte.Items.Count > 0) && (this.lvMesswerte.Items[0].Tag as string == "neuesItem");
				this.aktStichprobe.RemoveMesswert(aktMesswert);
				this.FillMesswerteInListView();
				if (mitNeu)
					this.AddLviNeu();
			}
		}

		private void miLöschen_Click(object sender, EventArgs e)
		{
			this.MesswertLöschen();
		}

		/// <summary>
		/// Needs a selected sample; any exception while building the print data or the preview goes
		/// to ZephirEvents.Notification.
		/// </summary>
		protected override void Drucken()
		{

			if (this.aktStichprobe == null)
				return;

			try
			{
				// Supplies the main data source (Stichproben) and the "Messwerte" subreport source
				// for the preview.
				QMModul.Drucken.StichprobeDruck dummy = new QMModul.Drucken.StichprobeDruck(aktStichprobe);

				PreviewForm f = new PreviewForm(WindowsControlLibrary.Benutzerverwaltung.User.Current, 
					FormularModul.ModulNummer.QMS,
					FormularModul.Formular.Maske.QDE,
					FormularModul.Formular.SubMaske.Stichprobe,
					0,
					null,
					dummy.Stichproben,
					null,
					true,
					null,
					-1, 
					new SubreportDataSource[] { new SubreportDataSource("Messwerte", dummy.Messwerte) });

				// When Schnelldruck is not set, the preview is opened as an MDI child window.
				if (!f.Schnelldruck)
					WindowsControlLibrary.Base.MdiHelper.AddChild(f);

			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex);
			}
		}

		/// <summary>
		/// Gives the base form the selected sample as its current record, or null.
		/// </summary>
		protected override DatabaseLibrary.Base.IDatensatz Datensatz
		{
			get { return aktStichprobe; }
		}

		/// <summary>
		/// Edit, delete and print are enabled only while a sample is selected.
		/// </summary>
		protected override void UpdateButtons()
		{
			if (this.aktStichprobe == null)
			{
                this.tsBearbeiten.Enabled = false;
				this.tsLöschen.Enabled = false;
				this.tsDrucken.Enabled = false;
			}
			else
			{
                this.tsBearbeiten.Enabled = true;
				this.tsLöschen.Enabled = true;
				this.tsDrucken.Enabled = true;
			}

			if (this.lvMesswerte.Items.Count > 0)
				this.miContextLöschen.Enabled = true;
			else
				this.miContextLöschen.Enabled = false;
		}

		/// <summary>
		/// With no sample selected, the fields keep whatever they show.
		/// </summary>
		protected override void MaskenLaden()
		{
			if (this.aktStichprobe == null)
			{
				return;
			}
			this.tbNummer.Text = this.aktStichprobe.Nummer.ToString();
			this.zdpDatum.ZephirValue = this.aktStichprobe.Datum;
			this.ucPrüfer.Mitarbeiter = aktStichprobe.Prüfer;
			this.FillMesswerteInListView();
		}

		/// <summary>
		/// The examiner is the only value taken from the dialog into the sample.
		/// </summary>
		private void DatenAusDialog()
		{
			if (this.aktStichprobe == null)
				return;

			this.aktStichprobe.Prüfer = ucPrüfer.Mitarbeiter;
		}

		/// <summary>
		/// Rebuilds lvMesswerte from aktStichprobe.Messwerte in collection order and removes the
		/// placeholder row.
		/// </summary>
		private void FillMesswerteInListView()
		{
			if (this.aktStichprobe == null)
				return;
			this.lvMesswerte.Items.Clear();
			foreach (Messwert m in aktStichprobe.Messwerte)
			{
				ListViewItem lvi = new ListViewItem(new string[this.lvMesswerte.Columns.Count]);
				lvi.SubItems[this.chNummer.Index].Text = m.Nummer.ToString();
				// Attribute instructions show the text value; otherwise the numeric value is
				// formatted with Format.NKSMinAnzeige.
				if (anweisung.Attributiv)
					lvi.SubItems[this.chIstwert.Index].Text = m.IstWertAttributiv;
				else
					lvi.SubItems[this.chIstwert.Index].Text = Format.NKSMinAnzeige(m.IstWertVariabel);
				lvi.SubItems[this.chErgebnis.Index].Text = Enum.GetName(typeof(StichprobenErgebnis), m.Ergebnis);
				// The row keeps a reference to its Messwert, which the edit and delete code reads
				// back.
				lvi.Tag = m;
				this.lvMesswerte.Items.Add(lvi);
			}
		}

		/// <summary>
		/// Fills the per-sample group on the Statistik tab from aktStichprobe.Statistik.
		/// </summary>
		private void StatistikLaden()
		{
			if (this.aktStichprobe == null)
				return;

            // A sample without measured values resets the per-sample fields to their initial
            // state.
            if (this.aktStichprobe.Messwerte.Count == 0)
            {
                this.tbSPMwGesamt.Text = string.Empty;
                this.tbSPMwIO.Text = string.Empty;
                this.tbSpMwNIO.Text = string.Empty;
                this.dtbMittelwert.Value = 0m;
                this.dtbStdAbweichung.Value = 0m;
                this.dtbSpannweite.Value = 0m;
                this.dtbMinimum.Value = 0m;
                this.dtbMaximum.Value = 0m;
                return;
            }

			try
			{
				var stat = this.aktStichprobe.Statistik;
				this.tbSPMwGesamt.Text = stat.AnzahlWerte.ToString();
				// Good values are all values minus the errors; for example 10 values with 2 errors
				// show 8 i.O. and 2 n.i.O.
				int Gut = stat.AnzahlWerte - stat.Fehler;
				this.tbSPMwIO.Text = Gut.ToString();
				this.tbSpMwNIO.Text = stat.Fehler.ToString();

				this.dtbMittelwert.Value = stat.Mittelwert;
				this.dtbStdAbweichung.Value = stat.StdAbweichung;
				this.dtbSpannweite.Value = stat.Spannweite;
				this.dtbMinimum.Value = stat.Minimum;
				this.dtbMaximum.Value = stat.Maximum;
			}
			catch
			{
			}
		}

		/// <summary>
		/// Reads anweisung.Statistik as it is; only GesamtStatistikAktualisieren calls
		/// RefreshStatistik before it.
		/// </summary>
		private void GesamtStatistikLaden()
		{
			var stat = this.anweisung.Statistik;
			this.tbAnzSp.Text = stat.AnzahlWerte.ToString();
			this.tbMwGesamt.Text = stat.MesswerteGesamt.ToString();
			// Same rule as per sample: total measured values minus errors gives the i.O. count.
			int MwGut = stat.MesswerteGesamt - stat.Fehler;
			this.tbMwIO.Text = MwGut.ToString();
			this.tbMwNIO.Text = stat.Fehler.ToString();

			this.dtbMittelwertGesamt.Value = stat.Mittelwert;
			this.dtbMinGesamt.Value = stat.Minimum;
			this.dtbMaxGesamt.Value = stat.Maximum;
			this.dtbSpannGesamt.Value = stat.Spannweite;
			this.dtbStdAbwGesamt.Value = stat.StdAbweichung;
		}

		/// <summary>
		/// Called when the Statistik tab is entered; the refresh runs first so both groups show
		/// current values.
		/// </summary>
		private void GesamtStatistikAktualisieren()
		{
			anweisung.RefreshStatistik();
			this.StatistikLaden();
			this.GesamtStatistikLaden();
		}

		#region Ereignisbehandlung

		/// <summary>
		/// Requires aktStichprobe to be set; it is reached only through the placeholder row, which
		/// Neu and Bearbeiten add.
		/// </summary>
		private void NeuerMesswert()
		{
			Messwert newMesswert = new Messwert();
			// The dialog starts one below NextMesswertNummer; for example a value of 5 starts it
			// at 4.
			newMesswert.Nummer = this.aktStichprobe.NextMesswertNummer - 1;
			
			using (MesswertErfassungDlg dlg = new MesswertErfassungDlg(newMesswert, this.anweisung, true))
			{
				DialogResult res = DialogResult.Ignore;
				// The same dialog is shown again after each result other than Cancel, so several
				// values can be captured in a row; only OK adds one.
				while(res != DialogResult.Cancel)
				{
					res = dlg.ShowNeuDialog();
					if (res == DialogResult.OK)
					{
						// Adds the dialog's Messwert, then rebuilds the list and puts the
						// placeholder back on top.
						this.aktStichprobe.AddMesswert(dlg.Messwert);
						this.FillMesswerteInListView();
						this.AddLviNeu();
					}
				}
			}
		}

		/// <summary>
		/// Opens the dialog on the selected row's Messwert with false as the third argument; there
		/// is no AddMesswert, because the list is rebuilt from aktStichprobe.Messwerte.
		/// </summary>
		private void MesswertBearbeiten()
		{
			if (this.lvMesswerte.SelectedItems.Count < 1)
				return;

			using (MesswertErfassungDlg dlg = new MesswertErfassungDlg((Messwert)this.lvMesswerte.SelectedItems[0].Tag, this.anweisung, false))
			{
				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					this.FillMesswerteInListView();
					this.AddLviNeu();
				}
			}
		}
		#endregion

		#region dtbErwartungswert_Validating

		private void dtbErwartungswert_Validating(object sender, EventArgs e)
		{
		}

		#endregion // dtbErwartungswert_Validating

		#region dtbStdAbw_Validating

		private void dtbStdAbw_Validating(object sender, EventArgs e)
		{

		}

		#endregion // dtbStdAbw_Validating

		/// <summary>
		/// Choosing a sample always makes the Allgemein tab read-only again, so each sample needs
		/// its own Bearbeiten.
		/// </summary>
		private void StichprobenListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.ucStichprobe.ActiveListView.SelectedItems.Count > 0)
			{
				// Choosing the sample that is already current returns at once, with no reload and
				// no change to the editable state.
				if (this.ucStichprobe.ActiveListView.SelectedItems[0].Tag as Stichprobe == aktStichprobe)
					return;
				this.aktStichprobe = (Stichprobe)this.ucStichprobe.ActiveListView.SelectedItems[0].Tag;
				this.stichprobeGewählt = true;
				this.messwertGewählt = false;
				base.SetEditable(this.tpAllgemein, false);
				// The per-sample statistics are loaded before MaskenLaden refills the list.
				this.StatistikLaden();
			}
			else
			{
				this.aktStichprobe = null;
				this.stichprobeGewählt = false;
				base.SetEditable(this.tpAllgemein, false);
				this.LeereMaskeLaden(this.tcStichprobe);
				// With nothing selected, the overall statistics are reloaded in place of the
				// per-sample figures.
				this.GesamtStatistikLaden();
			}
			this.MaskenLaden();
			this.UpdateButtons();
		}

		/// <summary>
		/// Activating a sample in the list, for example by double-click, starts editing it.
		/// </summary>
		private void StichprobenListView_ItemActivate(object sender, EventArgs e)
		{
			if (this.aktStichprobe == null)
				return;
			this.Bearbeiten();
		}

		private void tpStatistik_Enter(object sender, EventArgs e)
		{
			this.GesamtStatistikAktualisieren();
		}

		#region lvMesswerte

		/// <summary>
		/// Has no effect while lvMesswerte.Protected is set; otherwise the placeholder row captures
		/// new values and any other row opens its value for editing.
		/// </summary>
		private void lvMesswerte_ItemActivate(object sender, EventArgs e)
		{
			if (this.lvMesswerte.Protected)
				return;
			if (this.lvMesswerte.SelectedItems[0].Tag as string == "neuesItem")
				this.NeuerMesswert();
			else
				this.MesswertBearbeiten();
		}

		/// <summary>
		/// Choosing the placeholder clears the measured-value selection but leaves
		/// stichprobeGewählt as it was.
		/// </summary>
		private void lvMesswerte_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.lvMesswerte.SelectedItems.Count > 0)
			{
				if (!(this.lvMesswerte.SelectedItems[0].Tag is Messwert))
				{
					this.aktMesswert = null;
					this.messwertGewählt = false;
					return;
				}
				this.aktMesswert = (Messwert)this.lvMesswerte.SelectedItems[0].Tag;
				// A measured-value selection turns off sample selection, so Löschen then deletes
				// the value rather than the sample.
				this.stichprobeGewählt = false;
				this.messwertGewählt = true;
			}
			else
			{
				this.aktMesswert = null;
				this.messwertGewählt = false;
			}
		}

		#endregion

		#endregion

		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Disposes the designer component container when disposing is true, then runs the base
		/// class disposal.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StichprobenFormular));
			this.tabPage4 = new System.Windows.Forms.TabPage();
			this.focusableGroupBox1 = new WindowsControlLibrary.FocusableGroupBox();
			this.dtbStdAbw = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.zephirLabel4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.decimalTextBox1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.decimalTextBox2 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dtbErwartungswert = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.zephirLabel3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirTabControl2 = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.tabPage5 = new System.Windows.Forms.TabPage();
			this.ucGrafik = new QMModul.QDE.GUI.VerteilungPlot();
			this.zephirRadioButton1 = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.tabPage8 = new System.Windows.Forms.TabPage();
			this.tabPage6 = new System.Windows.Forms.TabPage();
			this.tpStatistik = new System.Windows.Forms.TabPage();
			this.focusableGroupBox6 = new WindowsControlLibrary.FocusableGroupBox();
			this.dtbCpk = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.zephirLabel35 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dtbMaxGesamt = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.dtbMinGesamt = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.dtbSpannGesamt = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.dtbStdAbwGesamt = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.dtbMittelwertGesamt = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.zephirLabel36 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel37 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel38 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel39 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel40 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbMwNIO = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbMwIO = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbMwGesamt = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbMwJeSP = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbAnzSp = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.zephirLabel41 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel42 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel43 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel44 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel45 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.focusableGroupBox2 = new WindowsControlLibrary.FocusableGroupBox();
			this.tbSpMwNIO = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.dtbMaximum = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.dtbMinimum = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbSPMwIO = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.dtbSpannweite = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.dtbStdAbweichung = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbSPMwGesamt = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.dtbMittelwert = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.zephirLabel18 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel28 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel19 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel20 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel29 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel21 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel23 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel30 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tpAllgemein = new System.Windows.Forms.TabPage();
			this.focusableGroupBox3 = new WindowsControlLibrary.FocusableGroupBox();
			this.lvMesswerte = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chNummer = new System.Windows.Forms.ColumnHeader();
			this.chIstwert = new System.Windows.Forms.ColumnHeader();
			this.chErgebnis = new System.Windows.Forms.ColumnHeader();
			this.focusableGroupBox4 = new WindowsControlLibrary.FocusableGroupBox();
			this.ucPrüfer = new PersonalModul.PersonalPicker();
			this.zdpDatum = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.zephirLabel27 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel25 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbNummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.zephirLabel24 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tcStichprobe = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.ucStichprobe = new QMModul.QDE.GUI.StichprobenSuchPanel();
			this.tabPage4.SuspendLayout();
			this.focusableGroupBox1.SuspendLayout();
			this.zephirTabControl2.SuspendLayout();
			this.tabPage5.SuspendLayout();
			this.tpStatistik.SuspendLayout();
			this.focusableGroupBox6.SuspendLayout();
			this.focusableGroupBox2.SuspendLayout();
			this.tpAllgemein.SuspendLayout();
			this.focusableGroupBox3.SuspendLayout();
			this.focusableGroupBox4.SuspendLayout();
			this.tcStichprobe.SuspendLayout();
			this.SuspendLayout();
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(90, 416);
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(168, 416);
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(12, 416);
			// 
			// tabPage4
			// 
			this.tabPage4.Controls.Add(this.focusableGroupBox1);
			this.tabPage4.Controls.Add(this.zephirTabControl2);
			this.tabPage4.Location = new System.Drawing.Point(4, 24);
			this.tabPage4.Name = "tabPage4";
			this.tabPage4.Size = new System.Drawing.Size(508, 475);
			this.tabPage4.TabIndex = 3;
			this.tabPage4.Text = "Grafik";
			// 
			// focusableGroupBox1
			// 
			this.focusableGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.focusableGroupBox1.Controls.Add(this.dtbStdAbw);
			this.focusableGroupBox1.Controls.Add(this.zephirLabel4);
			this.focusableGroupBox1.Controls.Add(this.decimalTextBox1);
			this.focusableGroupBox1.Controls.Add(this.decimalTextBox2);
			this.focusableGroupBox1.Controls.Add(this.zephirLabel1);
			this.focusableGroupBox1.Controls.Add(this.zephirLabel2);
			this.focusableGroupBox1.Controls.Add(this.dtbErwartungswert);
			this.focusableGroupBox1.Controls.Add(this.zephirLabel3);
			this.focusableGroupBox1.Location = new System.Drawing.Point(2, 0);
			this.focusableGroupBox1.Name = "focusableGroupBox1";
			this.focusableGroupBox1.Size = new System.Drawing.Size(504, 79);
			this.focusableGroupBox1.TabIndex = 4;
			this.focusableGroupBox1.TabStop = false;
			this.focusableGroupBox1.Text = "Prozessanalyse";
			// 
			// dtbStdAbw
			// 
			this.dtbStdAbw.Location = new System.Drawing.Point(118, 48);
			this.dtbStdAbw.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.dtbStdAbw.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.dtbStdAbw.Name = "dtbStdAbw";
			this.dtbStdAbw.Size = new System.Drawing.Size(62, 21);
			this.dtbStdAbw.TabIndex = 7;
			this.dtbStdAbw.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			this.dtbStdAbw.Validating += new System.ComponentModel.CancelEventHandler(this.dtbStdAbw_Validating);
			// 
			// zephirLabel4
			// 
			this.zephirLabel4.Location = new System.Drawing.Point(6, 48);
			this.zephirLabel4.Name = "zephirLabel4";
			this.zephirLabel4.Size = new System.Drawing.Size(96, 21);
			this.zephirLabel4.TabIndex = 6;
			this.zephirLabel4.Text = "Std-Abweichung";
			this.zephirLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// decimalTextBox1
			// 
			this.decimalTextBox1.Location = new System.Drawing.Point(242, 48);
			this.decimalTextBox1.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.decimalTextBox1.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
			this.decimalTextBox1.Name = "decimalTextBox1";
			this.decimalTextBox1.Size = new System.Drawing.Size(62, 21);
			this.decimalTextBox1.TabIndex = 5;
			this.decimalTextBox1.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// decimalTextBox2
			// 
			this.decimalTextBox2.Location = new System.Drawing.Point(242, 20);
			this.decimalTextBox2.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.decimalTextBox2.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
			this.decimalTextBox2.Name = "decimalTextBox2";
			this.decimalTextBox2.Size = new System.Drawing.Size(62, 21);
			this.decimalTextBox2.TabIndex = 4;
			this.decimalTextBox2.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// zephirLabel1
			// 
			this.zephirLabel1.Location = new System.Drawing.Point(203, 48);
			this.zephirLabel1.Name = "zephirLabel1";
			this.zephirLabel1.Size = new System.Drawing.Size(33, 21);
			this.zephirLabel1.TabIndex = 3;
			this.zephirLabel1.Text = "OEG";
			this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zephirLabel2
			// 
			this.zephirLabel2.Location = new System.Drawing.Point(203, 20);
			this.zephirLabel2.Name = "zephirLabel2";
			this.zephirLabel2.Size = new System.Drawing.Size(33, 21);
			this.zephirLabel2.TabIndex = 2;
			this.zephirLabel2.Text = "UEG";
			this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dtbErwartungswert
			// 
			this.dtbErwartungswert.Location = new System.Drawing.Point(118, 20);
			this.dtbErwartungswert.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.dtbErwartungswert.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
			this.dtbErwartungswert.Name = "dtbErwartungswert";
			this.dtbErwartungswert.Size = new System.Drawing.Size(62, 21);
			this.dtbErwartungswert.TabIndex = 1;
			this.dtbErwartungswert.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			this.dtbErwartungswert.Validating += new System.ComponentModel.CancelEventHandler(this.dtbErwartungswert_Validating);
			// 
			// zephirLabel3
			// 
			this.zephirLabel3.Location = new System.Drawing.Point(6, 20);
			this.zephirLabel3.Name = "zephirLabel3";
			this.zephirLabel3.Size = new System.Drawing.Size(93, 21);
			this.zephirLabel3.TabIndex = 0;
			this.zephirLabel3.Text = "Erwartungswert";
			this.zephirLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zephirTabControl2
			// 
			this.zephirTabControl2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.zephirTabControl2.ControlGuid = new System.Guid("65db854b-a865-4a57-abef-4e5bff0f346d");
			this.zephirTabControl2.Controls.Add(this.tabPage5);
			this.zephirTabControl2.Controls.Add(this.tabPage8);
			this.zephirTabControl2.Controls.Add(this.tabPage6);
			this.zephirTabControl2.Location = new System.Drawing.Point(2, 86);
			this.zephirTabControl2.Name = "zephirTabControl2";
			this.zephirTabControl2.SelectedIndex = 0;
			this.zephirTabControl2.Size = new System.Drawing.Size(504, 384);
			this.zephirTabControl2.TabIndex = 0;
			// 
			// tabPage5
			// 
			this.tabPage5.Controls.Add(this.ucGrafik);
			this.tabPage5.Controls.Add(this.zephirRadioButton1);
			this.tabPage5.Location = new System.Drawing.Point(4, 24);
			this.tabPage5.Name = "tabPage5";
			this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage5.Size = new System.Drawing.Size(496, 356);
			this.tabPage5.TabIndex = 0;
			this.tabPage5.Text = "Verteilung";
			// 
			// ucGrafik
			// 
			this.ucGrafik.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.ucGrafik.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.ucGrafik.Location = new System.Drawing.Point(5, 31);
			this.ucGrafik.Name = "ucGrafik";
			this.ucGrafik.Size = new System.Drawing.Size(485, 325);
			this.ucGrafik.TabIndex = 1;
			// 
			// zephirRadioButton1
			// 
			this.zephirRadioButton1.AutoSize = true;
			this.zephirRadioButton1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
			this.zephirRadioButton1.Checked = true;
			this.zephirRadioButton1.Location = new System.Drawing.Point(5, 6);
			this.zephirRadioButton1.Name = "zephirRadioButton1";
			this.zephirRadioButton1.Size = new System.Drawing.Size(119, 19);
			this.zephirRadioButton1.TabIndex = 0;
			this.zephirRadioButton1.TabStop = true;
			this.zephirRadioButton1.Text = "Normalverteilung";
			this.zephirRadioButton1.UseVisualStyleBackColor = false;
			// 
			// tabPage8
			// 
			this.tabPage8.Location = new System.Drawing.Point(4, 24);
			this.tabPage8.Name = "tabPage8";
			this.tabPage8.Size = new System.Drawing.Size(496, 356);
			this.tabPage8.TabIndex = 3;
			this.tabPage8.Text = "XquerR";
			// 
			// tabPage6
			// 
			this.tabPage6.Location = new System.Drawing.Point(4, 24);
			this.tabPage6.Name = "tabPage6";
			this.tabPage6.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage6.Size = new System.Drawing.Size(496, 356);
			this.tabPage6.TabIndex = 1;
			this.tabPage6.Text = "Summe";
			// 
			// tpStatistik
			// 
			this.tpStatistik.Controls.Add(this.focusableGroupBox6);
			this.tpStatistik.Controls.Add(this.focusableGroupBox2);
			this.tpStatistik.Location = new System.Drawing.Point(4, 24);
			this.tpStatistik.Name = "tpStatistik";
			this.tpStatistik.Padding = new System.Windows.Forms.Padding(3);
			this.tpStatistik.Size = new System.Drawing.Size(508, 475);
			this.tpStatistik.TabIndex = 0;
			this.tpStatistik.Text = "Statistik";
			this.tpStatistik.Enter += new System.EventHandler(this.tpStatistik_Enter);
			// 
			// focusableGroupBox6
			// 
			this.focusableGroupBox6.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.focusableGroupBox6.Controls.Add(this.dtbCpk);
			this.focusableGroupBox6.Controls.Add(this.zephirLabel35);
			this.focusableGroupBox6.Controls.Add(this.dtbMaxGesamt);
			this.focusableGroupBox6.Controls.Add(this.dtbMinGesamt);
			this.focusableGroupBox6.Controls.Add(this.dtbSpannGesamt);
			this.focusableGroupBox6.Controls.Add(this.dtbStdAbwGesamt);
			this.focusableGroupBox6.Controls.Add(this.dtbMittelwertGesamt);
			this.focusableGroupBox6.Controls.Add(this.zephirLabel36);
			this.focusableGroupBox6.Controls.Add(this.zephirLabel37);
			this.focusableGroupBox6.Controls.Add(this.zephirLabel38);
			this.focusableGroupBox6.Controls.Add(this.zephirLabel39);
			this.focusableGroupBox6.Controls.Add(this.zephirLabel40);
			this.focusableGroupBox6.Controls.Add(this.tbMwNIO);
			this.focusableGroupBox6.Controls.Add(this.tbMwIO);
			this.focusableGroupBox6.Controls.Add(this.tbMwGesamt);
			this.focusableGroupBox6.Controls.Add(this.tbMwJeSP);
			this.focusableGroupBox6.Controls.Add(this.tbAnzSp);
			this.focusableGroupBox6.Controls.Add(this.zephirLabel41);
			this.focusableGroupBox6.Controls.Add(this.zephirLabel42);
			this.focusableGroupBox6.Controls.Add(this.zephirLabel43);
			this.focusableGroupBox6.Controls.Add(this.zephirLabel44);
			this.focusableGroupBox6.Controls.Add(this.zephirLabel45);
			this.focusableGroupBox6.Location = new System.Drawing.Point(2, 165);
			this.focusableGroupBox6.Name = "focusableGroupBox6";
			this.focusableGroupBox6.Size = new System.Drawing.Size(504, 308);
			this.focusableGroupBox6.TabIndex = 5;
			this.focusableGroupBox6.TabStop = false;
			this.focusableGroupBox6.Text = "Gesamt";
			// 
			// dtbCpk
			// 
			this.dtbCpk.BackColor = System.Drawing.Color.Beige;
			this.dtbCpk.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbCpk.Location = new System.Drawing.Point(340, 158);
			this.dtbCpk.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.dtbCpk.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
			this.dtbCpk.Name = "dtbCpk";
			this.dtbCpk.Protected = true;
			this.dtbCpk.ReadOnly = true;
			this.dtbCpk.Size = new System.Drawing.Size(67, 21);
			this.dtbCpk.TabIndex = 21;
			this.dtbCpk.TabStop = false;
			this.dtbCpk.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// zephirLabel35
			// 
			this.zephirLabel35.Location = new System.Drawing.Point(208, 158);
			this.zephirLabel35.Name = "zephirLabel35";
			this.zephirLabel35.Size = new System.Drawing.Size(29, 21);
			this.zephirLabel35.TabIndex = 20;
			this.zephirLabel35.Text = "Cpk";
			this.zephirLabel35.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dtbMaxGesamt
			// 
			this.dtbMaxGesamt.BackColor = System.Drawing.Color.Beige;
			this.dtbMaxGesamt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbMaxGesamt.Location = new System.Drawing.Point(340, 131);
			this.dtbMaxGesamt.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.dtbMaxGesamt.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
			this.dtbMaxGesamt.Name = "dtbMaxGesamt";
			this.dtbMaxGesamt.Protected = true;
			this.dtbMaxGesamt.ReadOnly = true;
			this.dtbMaxGesamt.Size = new System.Drawing.Size(67, 21);
			this.dtbMaxGesamt.TabIndex = 19;
			this.dtbMaxGesamt.TabStop = false;
			this.dtbMaxGesamt.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// dtbMinGesamt
			// 
			this.dtbMinGesamt.BackColor = System.Drawing.Color.Beige;
			this.dtbMinGesamt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbMinGesamt.Location = new System.Drawing.Point(340, 104);
			this.dtbMinGesamt.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.dtbMinGesamt.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
			this.dtbMinGesamt.Name = "dtbMinGesamt";
			this.dtbMinGesamt.Protected = true;
			this.dtbMinGesamt.ReadOnly = true;
			this.dtbMinGesamt.Size = new System.Drawing.Size(67, 21);
			this.dtbMinGesamt.TabIndex = 18;
			this.dtbMinGesamt.TabStop = false;
			this.dtbMinGesamt.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// dtbSpannGesamt
			// 
			this.dtbSpannGesamt.BackColor = System.Drawing.Color.Beige;
			this.dtbSpannGesamt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbSpannGesamt.Location = new System.Drawing.Point(340, 77);
			this.dtbSpannGesamt.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.dtbSpannGesamt.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
			this.dtbSpannGesamt.Name = "dtbSpannGesamt";
			this.dtbSpannGesamt.Protected = true;
			this.dtbSpannGesamt.ReadOnly = true;
			this.dtbSpannGesamt.Size = new System.Drawing.Size(67, 21);
			this.dtbSpannGesamt.TabIndex = 17;
			this.dtbSpannGesamt.TabStop = false;
			this.dtbSpannGesamt.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// dtbStdAbwGesamt
			// 
			this.dtbStdAbwGesamt.BackColor = System.Drawing.Color.Beige;
			this.dtbStdAbwGesamt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbStdAbwGesamt.Location = new System.Drawing.Point(340, 50);
			this.dtbStdAbwGesamt.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.dtbStdAbwGesamt.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
			this.dtbStdAbwGesamt.Name = "dtbStdAbwGesamt";
			this.dtbStdAbwGesamt.Protected = true;
			this.dtbStdAbwGesamt.ReadOnly = true;
			this.dtbStdAbwGesamt.Size = new System.Drawing.Size(67, 21);
			this.dtbStdAbwGesamt.TabIndex = 16;
			this.dtbStdAbwGesamt.TabStop = false;
			this.dtbStdAbwGesamt.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// dtbMittelwertGesamt
			// 
			this.dtbMittelwertGesamt.BackColor = System.Drawing.Color.Beige;
			this.dtbMittelwertGesamt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbMittelwertGesamt.Location = new System.Drawing.Point(340, 23);
			this.dtbMittelwertGesamt.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.dtbMittelwertGesamt.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
			this.dtbMittelwertGesamt.Name = "dtbMittelwertGesamt";
			this.dtbMittelwertGesamt.Protected = true;
			this.dtbMittelwertGesamt.ReadOnly = true;
			this.dtbMittelwertGesamt.Size = new System.Drawing.Size(67, 21);
			this.dtbMittelwertGesamt.TabIndex = 15;
			this.dtbMittelwertGesamt.TabStop = false;
			this.dtbMittelwertGesamt.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// zephirLabel36
			// 
			this.zephirLabel36.Location = new System.Drawing.Point(208, 131);
			this.zephirLabel36.Name = "zephirLabel36";
			this.zephirLabel36.Size = new System.Drawing.Size(60, 21);
			this.zephirLabel36.TabIndex = 14;
			this.zephirLabel36.Text = "Maximum";
			this.zephirLabel36.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zephirLabel37
			// 
			this.zephirLabel37.Location = new System.Drawing.Point(208, 104);
			this.zephirLabel37.Name = "zephirLabel37";
			this.zephirLabel37.Size = new System.Drawing.Size(67, 21);
			this.zephirLabel37.TabIndex = 13;
			this.zephirLabel37.Text = "Minimum";
			this.zephirLabel37.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zephirLabel38
			// 
			this.zephirLabel38.Location = new System.Drawing.Point(208, 77);
			this.zephirLabel38.Name = "zephirLabel38";
			this.zephirLabel38.Size = new System.Drawing.Size(72, 21);
			this.zephirLabel38.TabIndex = 12;
			this.zephirLabel38.Text = "Spannweite";
			this.zephirLabel38.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zephirLabel39
			// 
			this.zephirLabel39.Location = new System.Drawing.Point(208, 50);
			this.zephirLabel39.Name = "zephirLabel39";
			this.zephirLabel39.Size = new System.Drawing.Size(124, 21);
			this.zephirLabel39.TabIndex = 11;
			this.zephirLabel39.Text = "Standardabweichung";
			this.zephirLabel39.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zephirLabel40
			// 
			this.zephirLabel40.Location = new System.Drawing.Point(208, 23);
			this.zephirLabel40.Name = "zephirLabel40";
			this.zephirLabel40.Size = new System.Drawing.Size(58, 21);
			this.zephirLabel40.TabIndex = 10;
			this.zephirLabel40.Text = "Mittelwert";
			this.zephirLabel40.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbMwNIO
			// 
			this.tbMwNIO.BackColor = System.Drawing.Color.Beige;
			this.tbMwNIO.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbMwNIO.Location = new System.Drawing.Point(135, 131);
			this.tbMwNIO.Name = "tbMwNIO";
			this.tbMwNIO.Protected = true;
			this.tbMwNIO.ReadOnly = true;
			this.tbMwNIO.Size = new System.Drawing.Size(67, 21);
			this.tbMwNIO.TabIndex = 9;
			this.tbMwNIO.TabStop = false;
			this.tbMwNIO.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// tbMwIO
			// 
			this.tbMwIO.BackColor = System.Drawing.Color.Beige;
			this.tbMwIO.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbMwIO.Location = new System.Drawing.Point(135, 104);
			this.tbMwIO.Name = "tbMwIO";
			this.tbMwIO.Protected = true;
			this.tbMwIO.ReadOnly = true;
			this.tbMwIO.Size = new System.Drawing.Size(67, 21);
			this.tbMwIO.TabIndex = 8;
			this.tbMwIO.TabStop = false;
			this.tbMwIO.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// tbMwGesamt
			// 
			this.tbMwGesamt.BackColor = System.Drawing.Color.Beige;
			this.tbMwGesamt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbMwGesamt.Location = new System.Drawing.Point(135, 77);
			this.tbMwGesamt.Name = "tbMwGesamt";
			this.tbMwGesamt.Protected = true;
			this.tbMwGesamt.ReadOnly = true;
			this.tbMwGesamt.Size = new System.Drawing.Size(67, 21);
			this.tbMwGesamt.TabIndex = 7;
			this.tbMwGesamt.TabStop = false;
			this.tbMwGesamt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// tbMwJeSP
			// 
			this.tbMwJeSP.BackColor = System.Drawing.Color.Beige;
			this.tbMwJeSP.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbMwJeSP.Location = new System.Drawing.Point(135, 50);
			this.tbMwJeSP.Name = "tbMwJeSP";
			this.tbMwJeSP.Protected = true;
			this.tbMwJeSP.ReadOnly = true;
			this.tbMwJeSP.Size = new System.Drawing.Size(67, 21);
			this.tbMwJeSP.TabIndex = 6;
			this.tbMwJeSP.TabStop = false;
			this.tbMwJeSP.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// tbAnzSp
			// 
			this.tbAnzSp.BackColor = System.Drawing.Color.Beige;
			this.tbAnzSp.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAnzSp.Location = new System.Drawing.Point(135, 23);
			this.tbAnzSp.Name = "tbAnzSp";
			this.tbAnzSp.Protected = true;
			this.tbAnzSp.ReadOnly = true;
			this.tbAnzSp.Size = new System.Drawing.Size(67, 21);
			this.tbAnzSp.TabIndex = 5;
			this.tbAnzSp.TabStop = false;
			this.tbAnzSp.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// zephirLabel41
			// 
			this.zephirLabel41.Location = new System.Drawing.Point(8, 131);
			this.zephirLabel41.Name = "zephirLabel41";
			this.zephirLabel41.Size = new System.Drawing.Size(98, 21);
			this.zephirLabel41.TabIndex = 4;
			this.zephirLabel41.Text = "Messwerte n.i.O.";
			this.zephirLabel41.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zephirLabel42
			// 
			this.zephirLabel42.Location = new System.Drawing.Point(8, 104);
			this.zephirLabel42.Name = "zephirLabel42";
			this.zephirLabel42.Size = new System.Drawing.Size(67, 21);
			this.zephirLabel42.TabIndex = 3;
			this.zephirLabel42.Text = "Messwerte i.O.";
			this.zephirLabel42.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zephirLabel43
			// 
			this.zephirLabel43.Location = new System.Drawing.Point(8, 77);
			this.zephirLabel43.Name = "zephirLabel43";
			this.zephirLabel43.Size = new System.Drawing.Size(112, 21);
			this.zephirLabel43.TabIndex = 2;
			this.zephirLabel43.Text = "Messwerte gesamt";
			this.zephirLabel43.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zephirLabel44
			// 
			this.zephirLabel44.Location = new System.Drawing.Point(8, 50);
			this.zephirLabel44.Name = "zephirLabel44";
			this.zephirLabel44.Size = new System.Drawing.Size(99, 21);
			this.zephirLabel44.TabIndex = 1;
			this.zephirLabel44.Text = "Messwerte je SP";
			this.zephirLabel44.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zephirLabel45
			// 
			this.zephirLabel45.Location = new System.Drawing.Point(8, 23);
			this.zephirLabel45.Name = "zephirLabel45";
			this.zephirLabel45.Size = new System.Drawing.Size(112, 21);
			this.zephirLabel45.TabIndex = 0;
			this.zephirLabel45.Text = "Anzahl Stichproben";
			this.zephirLabel45.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// focusableGroupBox2
			// 
			this.focusableGroupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.focusableGroupBox2.Controls.Add(this.tbSpMwNIO);
			this.focusableGroupBox2.Controls.Add(this.dtbMaximum);
			this.focusableGroupBox2.Controls.Add(this.dtbMinimum);
			this.focusableGroupBox2.Controls.Add(this.tbSPMwIO);
			this.focusableGroupBox2.Controls.Add(this.dtbSpannweite);
			this.focusableGroupBox2.Controls.Add(this.dtbStdAbweichung);
			this.focusableGroupBox2.Controls.Add(this.tbSPMwGesamt);
			this.focusableGroupBox2.Controls.Add(this.dtbMittelwert);
			this.focusableGroupBox2.Controls.Add(this.zephirLabel18);
			this.focusableGroupBox2.Controls.Add(this.zephirLabel28);
			this.focusableGroupBox2.Controls.Add(this.zephirLabel19);
			this.focusableGroupBox2.Controls.Add(this.zephirLabel20);
			this.focusableGroupBox2.Controls.Add(this.zephirLabel29);
			this.focusableGroupBox2.Controls.Add(this.zephirLabel21);
			this.focusableGroupBox2.Controls.Add(this.zephirLabel23);
			this.focusableGroupBox2.Controls.Add(this.zephirLabel30);
			this.focusableGroupBox2.Location = new System.Drawing.Point(2, 0);
			this.focusableGroupBox2.Name = "focusableGroupBox2";
			this.focusableGroupBox2.Size = new System.Drawing.Size(504, 163);
			this.focusableGroupBox2.TabIndex = 4;
			this.focusableGroupBox2.TabStop = false;
			this.focusableGroupBox2.Text = "Stichprobe";
			// 
			// tbSpMwNIO
			// 
			this.tbSpMwNIO.BackColor = System.Drawing.Color.Beige;
			this.tbSpMwNIO.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSpMwNIO.Location = new System.Drawing.Point(135, 78);
			this.tbSpMwNIO.Name = "tbSpMwNIO";
			this.tbSpMwNIO.Protected = true;
			this.tbSpMwNIO.ReadOnly = true;
			this.tbSpMwNIO.Size = new System.Drawing.Size(67, 21);
			this.tbSpMwNIO.TabIndex = 35;
			this.tbSpMwNIO.TabStop = false;
			this.tbSpMwNIO.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// dtbMaximum
			// 
			this.dtbMaximum.BackColor = System.Drawing.Color.Beige;
			this.dtbMaximum.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbMaximum.Location = new System.Drawing.Point(340, 132);
			this.dtbMaximum.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.dtbMaximum.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
			this.dtbMaximum.Name = "dtbMaximum";
			this.dtbMaximum.Protected = true;
			this.dtbMaximum.ReadOnly = true;
			this.dtbMaximum.Size = new System.Drawing.Size(67, 21);
			this.dtbMaximum.TabIndex = 29;
			this.dtbMaximum.TabStop = false;
			this.dtbMaximum.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// dtbMinimum
			// 
			this.dtbMinimum.BackColor = System.Drawing.Color.Beige;
			this.dtbMinimum.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbMinimum.Location = new System.Drawing.Point(340, 105);
			this.dtbMinimum.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.dtbMinimum.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
			this.dtbMinimum.Name = "dtbMinimum";
			this.dtbMinimum.Protected = true;
			this.dtbMinimum.ReadOnly = true;
			this.dtbMinimum.Size = new System.Drawing.Size(67, 21);
			this.dtbMinimum.TabIndex = 28;
			this.dtbMinimum.TabStop = false;
			this.dtbMinimum.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// tbSPMwIO
			// 
			this.tbSPMwIO.BackColor = System.Drawing.Color.Beige;
			this.tbSPMwIO.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSPMwIO.Location = new System.Drawing.Point(135, 51);
			this.tbSPMwIO.Name = "tbSPMwIO";
			this.tbSPMwIO.Protected = true;
			this.tbSPMwIO.ReadOnly = true;
			this.tbSPMwIO.Size = new System.Drawing.Size(67, 21);
			this.tbSPMwIO.TabIndex = 34;
			this.tbSPMwIO.TabStop = false;
			this.tbSPMwIO.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// dtbSpannweite
			// 
			this.dtbSpannweite.BackColor = System.Drawing.Color.Beige;
			this.dtbSpannweite.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbSpannweite.Location = new System.Drawing.Point(340, 78);
			this.dtbSpannweite.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.dtbSpannweite.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
			this.dtbSpannweite.Name = "dtbSpannweite";
			this.dtbSpannweite.Protected = true;
			this.dtbSpannweite.ReadOnly = true;
			this.dtbSpannweite.Size = new System.Drawing.Size(67, 21);
			this.dtbSpannweite.TabIndex = 27;
			this.dtbSpannweite.TabStop = false;
			this.dtbSpannweite.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// dtbStdAbweichung
			// 
			this.dtbStdAbweichung.BackColor = System.Drawing.Color.Beige;
			this.dtbStdAbweichung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbStdAbweichung.Location = new System.Drawing.Point(340, 51);
			this.dtbStdAbweichung.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.dtbStdAbweichung.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
			this.dtbStdAbweichung.Name = "dtbStdAbweichung";
			this.dtbStdAbweichung.Protected = true;
			this.dtbStdAbweichung.ReadOnly = true;
			this.dtbStdAbweichung.Size = new System.Drawing.Size(67, 21);
			this.dtbStdAbweichung.TabIndex = 26;
			this.dtbStdAbweichung.TabStop = false;
			this.dtbStdAbweichung.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// tbSPMwGesamt
			// 
			this.tbSPMwGesamt.BackColor = System.Drawing.Color.Beige;
			this.tbSPMwGesamt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSPMwGesamt.Location = new System.Drawing.Point(135, 24);
			this.tbSPMwGesamt.Name = "tbSPMwGesamt";
			this.tbSPMwGesamt.Protected = true;
			this.tbSPMwGesamt.ReadOnly = true;
			this.tbSPMwGesamt.Size = new System.Drawing.Size(67, 21);
			this.tbSPMwGesamt.TabIndex = 33;
			this.tbSPMwGesamt.TabStop = false;
			this.tbSPMwGesamt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// dtbMittelwert
			// 
			this.dtbMittelwert.BackColor = System.Drawing.Color.Beige;
			this.dtbMittelwert.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbMittelwert.Location = new System.Drawing.Point(340, 24);
			this.dtbMittelwert.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.dtbMittelwert.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
			this.dtbMittelwert.Name = "dtbMittelwert";
			this.dtbMittelwert.Protected = true;
			this.dtbMittelwert.ReadOnly = true;
			this.dtbMittelwert.Size = new System.Drawing.Size(67, 21);
			this.dtbMittelwert.TabIndex = 25;
			this.dtbMittelwert.TabStop = false;
			this.dtbMittelwert.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// zephirLabel18
			// 
			this.zephirLabel18.Location = new System.Drawing.Point(208, 132);
			this.zephirLabel18.Name = "zephirLabel18";
			this.zephirLabel18.Size = new System.Drawing.Size(60, 21);
			this.zephirLabel18.TabIndex = 24;
			this.zephirLabel18.Text = "Maximum";
			this.zephirLabel18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zephirLabel28
			// 
			this.zephirLabel28.Location = new System.Drawing.Point(8, 78);
			this.zephirLabel28.Name = "zephirLabel28";
			this.zephirLabel28.Size = new System.Drawing.Size(98, 21);
			this.zephirLabel28.TabIndex = 32;
			this.zephirLabel28.Text = "Messwerte n.i.O.";
			this.zephirLabel28.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zephirLabel19
			// 
			this.zephirLabel19.Location = new System.Drawing.Point(208, 105);
			this.zephirLabel19.Name = "zephirLabel19";
			this.zephirLabel19.Size = new System.Drawing.Size(58, 21);
			this.zephirLabel19.TabIndex = 23;
			this.zephirLabel19.Text = "Minimum";
			this.zephirLabel19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zephirLabel20
			// 
			this.zephirLabel20.Location = new System.Drawing.Point(208, 78);
			this.zephirLabel20.Name = "zephirLabel20";
			this.zephirLabel20.Size = new System.Drawing.Size(72, 21);
			this.zephirLabel20.TabIndex = 22;
			this.zephirLabel20.Text = "Spannweite";
			this.zephirLabel20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zephirLabel29
			// 
			this.zephirLabel29.Location = new System.Drawing.Point(8, 51);
			this.zephirLabel29.Name = "zephirLabel29";
			this.zephirLabel29.Size = new System.Drawing.Size(88, 21);
			this.zephirLabel29.TabIndex = 31;
			this.zephirLabel29.Text = "Messwerte i.O.";
			this.zephirLabel29.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zephirLabel21
			// 
			this.zephirLabel21.Location = new System.Drawing.Point(208, 51);
			this.zephirLabel21.Name = "zephirLabel21";
			this.zephirLabel21.Size = new System.Drawing.Size(99, 21);
			this.zephirLabel21.TabIndex = 21;
			this.zephirLabel21.Text = "Std.-abweichung";
			this.zephirLabel21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zephirLabel23
			// 
			this.zephirLabel23.Location = new System.Drawing.Point(208, 24);
			this.zephirLabel23.Name = "zephirLabel23";
			this.zephirLabel23.Size = new System.Drawing.Size(58, 21);
			this.zephirLabel23.TabIndex = 20;
			this.zephirLabel23.Text = "Mittelwert";
			this.zephirLabel23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zephirLabel30
			// 
			this.zephirLabel30.Location = new System.Drawing.Point(8, 24);
			this.zephirLabel30.Name = "zephirLabel30";
			this.zephirLabel30.Size = new System.Drawing.Size(112, 21);
			this.zephirLabel30.TabIndex = 30;
			this.zephirLabel30.Text = "Messwerte gesamt";
			this.zephirLabel30.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tpAllgemein
			// 
			this.tpAllgemein.Controls.Add(this.focusableGroupBox3);
			this.tpAllgemein.Controls.Add(this.focusableGroupBox4);
			this.tpAllgemein.Location = new System.Drawing.Point(4, 24);
			this.tpAllgemein.Name = "tpAllgemein";
			this.tpAllgemein.Size = new System.Drawing.Size(508, 475);
			this.tpAllgemein.TabIndex = 1;
			this.tpAllgemein.Text = "Allgemein";
			// 
			// focusableGroupBox3
			// 
			this.focusableGroupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.focusableGroupBox3.Controls.Add(this.lvMesswerte);
			this.focusableGroupBox3.Location = new System.Drawing.Point(2, 82);
			this.focusableGroupBox3.Name = "focusableGroupBox3";
			this.focusableGroupBox3.Size = new System.Drawing.Size(504, 390);
			this.focusableGroupBox3.TabIndex = 8;
			this.focusableGroupBox3.TabStop = false;
			this.focusableGroupBox3.Text = "Messwerte";
			// 
			// lvMesswerte
			// 
			this.lvMesswerte.AllowColumnReorder = true;
			this.lvMesswerte.BackColor = System.Drawing.SystemColors.Window;
			this.lvMesswerte.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNummer,
            this.chIstwert,
            this.chErgebnis});
			this.lvMesswerte.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvMesswerte.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvMesswerte.FullRowSelect = true;
			this.lvMesswerte.GridLines = true;
			this.lvMesswerte.HideSelection = false;
			this.lvMesswerte.Location = new System.Drawing.Point(3, 17);
			this.lvMesswerte.Name = "lvMesswerte";
			this.lvMesswerte.Protected = false;
			this.lvMesswerte.Size = new System.Drawing.Size(498, 370);
			this.lvMesswerte.TabIndex = 4;
			this.lvMesswerte.UseCompatibleStateImageBehavior = false;
			this.lvMesswerte.View = System.Windows.Forms.View.Details;
			this.lvMesswerte.ItemActivate += new System.EventHandler(this.lvMesswerte_ItemActivate);
			this.lvMesswerte.SelectedIndexChanged += new System.EventHandler(this.lvMesswerte_SelectedIndexChanged);
			// 
			// chNummer
			// 
			this.chNummer.Text = "Nr";
			// 
			// chIstwert
			// 
			this.chIstwert.Text = "Istwert";
			this.chIstwert.Width = 133;
			// 
			// chErgebnis
			// 
			this.chErgebnis.Text = "Ergebnis";
			this.chErgebnis.Width = 82;
			// 
			// focusableGroupBox4
			// 
			this.focusableGroupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.focusableGroupBox4.Controls.Add(this.ucPrüfer);
			this.focusableGroupBox4.Controls.Add(this.zdpDatum);
			this.focusableGroupBox4.Controls.Add(this.zephirLabel27);
			this.focusableGroupBox4.Controls.Add(this.zephirLabel25);
			this.focusableGroupBox4.Controls.Add(this.tbNummer);
			this.focusableGroupBox4.Controls.Add(this.zephirLabel24);
			this.focusableGroupBox4.Location = new System.Drawing.Point(2, 0);
			this.focusableGroupBox4.Name = "focusableGroupBox4";
			this.focusableGroupBox4.Size = new System.Drawing.Size(504, 80);
			this.focusableGroupBox4.TabIndex = 1;
			this.focusableGroupBox4.TabStop = false;
			this.focusableGroupBox4.Text = "Stammdaten";
			// 
			// ucPrüfer
			// 
			this.ucPrüfer.BewerberAusblenden = false;
			this.ucPrüfer.Location = new System.Drawing.Point(94, 48);
			this.ucPrüfer.Mitarbeiter = null;
			this.ucPrüfer.Name = "ucPrüfer";
			this.ucPrüfer.Size = new System.Drawing.Size(313, 21);
			this.ucPrüfer.TabIndex = 6;
			// 
			// zdpDatum
			// 
			this.zdpDatum.Location = new System.Drawing.Point(321, 20);
			this.zdpDatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.zdpDatum.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.zdpDatum.Name = "zdpDatum";
			this.zdpDatum.Protected = true;
			this.zdpDatum.Size = new System.Drawing.Size(88, 21);
			this.zdpDatum.TabIndex = 4;
			this.zdpDatum.TabStop = false;
			// 
			// zephirLabel27
			// 
			this.zephirLabel27.Location = new System.Drawing.Point(8, 48);
			this.zephirLabel27.Name = "zephirLabel27";
			this.zephirLabel27.Size = new System.Drawing.Size(40, 21);
			this.zephirLabel27.TabIndex = 3;
			this.zephirLabel27.Text = "Prüfer";
			this.zephirLabel27.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zephirLabel25
			// 
			this.zephirLabel25.Location = new System.Drawing.Point(271, 20);
			this.zephirLabel25.Name = "zephirLabel25";
			this.zephirLabel25.Size = new System.Drawing.Size(44, 21);
			this.zephirLabel25.TabIndex = 2;
			this.zephirLabel25.Text = "Datum";
			this.zephirLabel25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbNummer
			// 
			this.tbNummer.Location = new System.Drawing.Point(94, 20);
			this.tbNummer.Name = "tbNummer";
			this.tbNummer.Size = new System.Drawing.Size(49, 21);
			this.tbNummer.TabIndex = 1;
			// 
			// zephirLabel24
			// 
			this.zephirLabel24.Location = new System.Drawing.Point(8, 20);
			this.zephirLabel24.Name = "zephirLabel24";
			this.zephirLabel24.Size = new System.Drawing.Size(56, 21);
			this.zephirLabel24.TabIndex = 0;
			this.zephirLabel24.Text = "Nummer";
			this.zephirLabel24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tcStichprobe
			// 
			this.tcStichprobe.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.tcStichprobe.ControlGuid = new System.Guid("09ee8529-8cd9-4b06-83d6-3a642255bb9b");
			this.tcStichprobe.Controls.Add(this.tpAllgemein);
			this.tcStichprobe.Controls.Add(this.tpStatistik);
			this.tcStichprobe.Controls.Add(this.tabPage4);
			this.tcStichprobe.Location = new System.Drawing.Point(393, 48);
			this.tcStichprobe.Name = "tcStichprobe";
			this.tcStichprobe.SelectedIndex = 0;
			this.tcStichprobe.Size = new System.Drawing.Size(516, 503);
			this.tcStichprobe.TabIndex = 47;
			// 
			// ucStichprobe
			// 
			this.ucStichprobe.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left));
			this.ucStichprobe.AutomatischeSuche = true;
			this.ucStichprobe.Location = new System.Drawing.Point(0, 48);
			this.ucStichprobe.Name = "ucStichprobe";
			this.ucStichprobe.ProtectedSperre = true;
			this.ucStichprobe.Size = new System.Drawing.Size(387, 503);
			this.ucStichprobe.SucheBeimStart = true;
			this.ucStichprobe.TabIndex = 48;
			// 
			// StichprobenFormular
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(911, 554);
			this.Controls.Add(this.tcStichprobe);
			this.Controls.Add(this.ucStichprobe);
			this.Name = "StichprobenFormular";
			this.Text = "Stichproben";
			this.Controls.SetChildIndex(this.ucStichprobe, 0);
			this.Controls.SetChildIndex(this.tcStichprobe, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.toolStripBase, 0);
			this.tabPage4.ResumeLayout(false);
			this.focusableGroupBox1.ResumeLayout(false);
			this.focusableGroupBox1.PerformLayout();
			this.zephirTabControl2.ResumeLayout(false);
			this.tabPage5.ResumeLayout(false);
			this.tabPage5.PerformLayout();
			this.tpStatistik.ResumeLayout(false);
			this.focusableGroupBox6.ResumeLayout(false);
			this.focusableGroupBox6.PerformLayout();
			this.focusableGroupBox2.ResumeLayout(false);
			this.focusableGroupBox2.PerformLayout();
			this.tpAllgemein.ResumeLayout(false);
			this.focusableGroupBox3.ResumeLayout(false);
			this.focusableGroupBox4.ResumeLayout(false);
			this.focusableGroupBox4.PerformLayout();
			this.tcStichprobe.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
