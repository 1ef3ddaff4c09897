/*
 * Runs an ABC analysis of articles for the sales area and shows classes A, B and C in three
 * virtual list views. Filters, thresholds and modes are copied from the controls into one
 * ArtikelABCAnalyse instance before each run or save. The analysis writes to a temp table, and
 * each list is bound to that class's query. Thresholds and modes are loaded from LagerEinrichtung
 * when the form opens and written back there on save. Neuladen must succeed before Einfügen and
 * printing are enabled, and the temp table is dropped before each run and when the form closes.
 */
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using System;
using WindowsControlLibrary.Misc;
using System.Windows.Forms;
using System.Collections;
using System.Data;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;
using FormularModul;
using LagerModul;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.KategorienControls;
using CallaTia;
using LagerEinrichtung = WaWi.Artikel.Lagerverwaltung.LagerEinrichtung;
using ArtikelPicker = WaWi.Artikel.Artikelstamm.ArtikelPicker;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;

namespace ArtikelModul.AbcAnalyse
{
	public class ArtikelAbcAnalyseForm : ZephirBaseForm
	{
		/// <summary>
		/// Goods area passed in; it decides the Rohertrag handling in the lists and the print, and
		/// the settings branch in Speichern.
		/// </summary>
		private FiBuModul.Base.WaWiBereich wawiBereich;

		/// <summary>
		/// The one analysis behind every action: Wertezuweisen fills it, Neuladen runs it,
		/// Speichern saves it, Übernehmen applies it and OnClosed drops its temp table.
		/// </summary>
		private ArtikelABCAnalyse abcAnalyse;

		/// <summary>
		/// Created in the constructor, not in the designer; enabled only after a successful
		/// Neuladen with the edit right, and disabled again after applying.
		/// </summary>
		private ToolBarButton buÜbernehmen;

		private System.ComponentModel.IContainer components;

		private WindowsControlLibrary.BaseControls.ZephirTabControl tabControl;

		private System.Windows.Forms.TabPage tabPageA;

		private System.Windows.Forms.TabPage tabPageB;

		private System.Windows.Forms.TabPage tabPageC;

		private ZephirVirtualListView lvArtikelA;

		private ColumnHeader chKundennummer;

		private ColumnHeader chKundenBez;

		private ColumnHeader chUmsatz;

		private ColumnHeader chRohertrag;

		private ColumnHeader chAnzBelege;

		private ZephirVirtualListView lvArtikelB;

		/// <summary>
		/// Lower limit for class A; its unit label switches between % and € with the calculation
		/// radios.
		/// </summary>
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbAKundenAb;

		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbNurGeänderte;

		private ColumnHeader columnHeader1;

		private ColumnHeader columnHeader2;

		private ColumnHeader columnHeader3;

		private ColumnHeader columnHeader4;

		private ColumnHeader columnHeader5;

		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbBKundenAb;

		private WindowsControlLibrary.BaseControls.ZephirLabel label3;

		private WindowsControlLibrary.BaseControls.ZephirLabel label4;

		private System.Windows.Forms.GroupBox groupBox1;

		private ZephirVirtualListView lvArtikelC;

		private ColumnHeader columnHeader6;

		private ColumnHeader columnHeader7;

		private ColumnHeader columnHeader8;

		private ColumnHeader columnHeader9;

		private ImageList imageList1;

		private WindowsControlLibrary.BaseControls.ZephirRadioButton raNachUmsatz;

		private ColumnHeader chABC;

		private ColumnHeader columnHeader11;

		private ColumnHeader columnHeader12;

		private WindowsControlLibrary.BaseControls.ZephirRadioButton raNachRohertrag;

		private WindowsControlLibrary.BaseControls.ZephirLabel label5;

		private System.Windows.Forms.GroupBox groupBox2;

		private WindowsControlLibrary.BaseControls.ZephirLabel label6;

		private System.Windows.Forms.GroupBox groupBox3;

		private System.Windows.Forms.GroupBox groupBox4;

		private WindowsControlLibrary.BaseControls.ZephirLabel label7;

		private System.Windows.Forms.GroupBox groupBox5;

		private WindowsControlLibrary.BaseControls.ZephirLabel laUntergrenzeA;

		private WindowsControlLibrary.BaseControls.ZephirLabel laUntergrenzeB;

		private WindowsControlLibrary.KategorienControls.KategorienPicker ucKategorie;

		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateVon;

		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateBis;

		private System.Windows.Forms.GroupBox groupBox6;

		private WindowsControlLibrary.BaseControls.ZephirRadioButton raProzentGesamt;

		private WindowsControlLibrary.BaseControls.ZephirRadioButton raGesamt;

		private WindowsControlLibrary.BaseControls.ZephirLabel laEinheit2;

		private WindowsControlLibrary.BaseControls.ZephirLabel laEinheit1;

		private WindowsControlLibrary.BaseControls.ZephirRadioButton raAbsolut;

		private ArtikelPicker ucArtikelVon;

		private ArtikelPicker ucArtikelBis;

		private ZephirCheckBox cbStücklistenAuflösen;

		private ColumnHeader columnHeader10;

		/// <summary>
		/// Builds the form for one goods area. Only Verkauf gets past the settings block; any other
		/// value ends in InvalidOperationException after the layout is already built. Stored
		/// thresholds, evaluation mode and calculation mode are put into the controls, and Einfügen
		/// and printing stay disabled until the first Neuladen.
		/// </summary>
		public ArtikelAbcAnalyseForm(FiBuModul.Base.WaWiBereich wawiBereich)
			: base(LizenzTyp.ZephirProfessional, (wawiBereich == FiBuModul.Base.WaWiBereich.Einkauf) ? "2D" : "2E")
		{
			InitializeComponent();
			buRefresh.Visible = true;
			InitZephirBaseClass(null, tabControl, false);
			InitWaWiBereich(wawiBereich);
			buÜbernehmen = new ToolBarButton("Einfügen");
			buÜbernehmen.ToolTipText = Sprachtools.Translate("Übernimmt Kennzahlen in die Geschäftspartner");
			// Image 1 of imageList1 is added to the toolbar's image list, and the index that call
			// returns is used.
			buÜbernehmen.ImageIndex = AddImageToImageList(imageList1.Images[1]);
			toolBar.Buttons.Insert(2, buÜbernehmen);
			abcAnalyse = new ArtikelABCAnalyse();
			// Reload comes first so the values read below come from a fresh load of the settings.
			LagerEinrichtung.GetEinrichtung().Reload();
			LagerEinrichtung einrichtung = LagerEinrichtung.GetEinrichtung();
			if (wawiBereich == FiBuModul.Base.WaWiBereich.Verkauf)
			{
				tbAKundenAb.Value = einrichtung.ArtikelUmsatzAbcUntergrenzeA;
				tbBKundenAb.Value = einrichtung.ArtikelUmsatzAbcUntergrenzeB;
				// One assignment sets both radios: Umsatz checks raNachUmsatz and unchecks
				// raNachRohertrag, and any other mode does the reverse.
				raNachRohertrag.Checked = !(raNachUmsatz.Checked = (einrichtung.ArtikelUmsatzAbcAuswertungsArt == WaWi.AbcAnalyse.AuswertungsArt.Umsatz));
				// With no matching case, the designer default Prozentual Gesamt stays checked.
				switch (einrichtung.ArtikelUmsatzAbcBerechnungsArt)
				{
				case WaWi.AbcAnalyse.BerechnungsArt.ProzentualGesamtumsatz:
					raProzentGesamt.Checked = true;
					break;
				case WaWi.AbcAnalyse.BerechnungsArt.VomGesamtumsatz:
					raGesamt.Checked = true;
					break;
				case WaWi.AbcAnalyse.BerechnungsArt.EinfacherUmsatzvergleich:
					raAbsolut.Checked = true;
					break;
				}
			}
			else
			{
				throw new InvalidOperationException();
			}
			// Only the two threshold boxes get the base class change handler; the other filter
			// controls do not.
			ChangedHandlerInstallieren(tbAKundenAb);
			ChangedHandlerInstallieren(tbBKundenAb);
			Editiermodus(true);
			buÜbernehmen.Enabled = false;
			buDrucken.Enabled = false;
		}

		/// <summary>
		/// Empty: Einfügen and Drucken are enabled or disabled directly in the constructor,
		/// Neuladen and Übernehmen.
		/// </summary>
		protected override void UpdateButtons()
		{
		}

		private void InitWaWiBereich(FiBuModul.Base.WaWiBereich wawiBereich)
		{
			this.wawiBereich = wawiBereich;
			tabPageA.Text = Sprachtools.Translate("Klasse A ");
			tabPageB.Text = Sprachtools.Translate("Klasse B ");
			tabPageC.Text = Sprachtools.Translate("Klasse C ");
			Text = Sprachtools.Translate("ABC-Analyse Artikel nach Verkauf");
			laUntergrenzeA.Text = Sprachtools.Translate("Klasse A ab");
			laUntergrenzeB.Text = Sprachtools.Translate("Klasse B ab");
			ucKategorie.KategorienTyp = KategorienTyp.WarenKategorien;
			if (wawiBereich == FiBuModul.Base.WaWiBereich.Einkauf)
			{
				raNachRohertrag.Visible = false;
				raNachUmsatz.Checked = true;
				raNachUmsatz.Enabled = false;
				// All three lists share the column order set in InitializeComponent, so the index
				// taken from list A removes the Rohertrag column from each. Afterwards
				// chRohertrag.Index is -1, which lvArtikel_QueryItem checks.
				int index = chRohertrag.Index;
				lvArtikelA.Columns.RemoveAt(index);
				lvArtikelB.Columns.RemoveAt(index);
				lvArtikelC.Columns.RemoveAt(index);
			}
		}

		/// <summary>
		/// Base handling runs first; then refresh reruns the analysis and Einfügen applies the
		/// classes.
		/// </summary>
		protected override void OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
		{
			base.OnToolbarButtonClick(e);
			if (e.Button == buRefresh)
			{
				Neuladen();
			}
			else if (e.Button == buÜbernehmen)
			{
				Übernehmen();
			}
		}

		/// <summary>
		/// Exposes the analysis as the form's record, so Speicherabfrage sees its Modified flag.
		/// </summary>
		protected override IDatensatz Datensatz
		{
			get
			{
				return abcAnalyse;
			}
		}

		/// <summary>
		/// Cancel or a missing edit right does nothing. The progress bar is closed in finally, but
		/// an exception still reaches the caller. Disabling the button after success stops the same
		/// result from being applied twice before the next Neuladen.
		/// </summary>
		public void Übernehmen()
		{
			// nur mit dem Recht der Maske zu ändern (Lizenz und Rolle, wie ihr Bearbeiten)
			if (!PermSet.Edit)
				return;
			if (System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Sollen die Klassifikationsmerkmale in den Artikelstamm übernommen werden?"), Sprachtools.Translate("Merkmale übernehmen?"), System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.OK)
			{
				ProgressDialogAsync.StartProgressbar(this, Sprachtools.Translate("Klassifikationsmerkmale werden übernommen..."));
				try
				{
					abcAnalyse.Übernehmen();
					buÜbernehmen.Enabled = false;
				}
				finally
				{
					ProgressDialogAsync.DisposeProgressbar();
				}
			}
		}

		/// <summary>
		/// Only a modified analysis triggers the prompt, and only with the mask's right (licence and
		/// role). Yes saves the thresholds. No discards them and lets the form close. Cancel returns
		/// false to keep the form open.
		/// </summary>
		protected override bool Speicherabfrage()
		{
			if (Datensatz != null && Datensatz.Modified && PermSet.Edit)
			{
				System.Windows.Forms.DialogResult dialogResult = System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Wollen Sie die ABC Kennzahlen für die nächste Analyse abspeichern?"), Sprachtools.Translate("Speichern"), System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1);
				System.Windows.Forms.DialogResult dialogResult2 = dialogResult;
				if (dialogResult2 == System.Windows.Forms.DialogResult.Yes)
				{
					return Speichern();
				}
				if (dialogResult2 == System.Windows.Forms.DialogResult.No)
				{
					Verwerfen();
					return true;
				}
				if (dialogResult2 == System.Windows.Forms.DialogResult.Cancel)
				{
					return false;
				}
			}
			// Reached with nothing to ask (no record, not modified, or no edit right) or with any
			// other dialog result; true lets the form close.
			return true;
		}

		/// <summary>
		/// Empty: discarding leaves the controls and abcAnalyse as they are.
		/// </summary>
		protected override void Verwerfen()
		{
		}

		/// <summary>
		/// Escape closes the form directly and returns true, so the key is not processed further.
		/// </summary>
		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
		{
			if (keyData == System.Windows.Forms.Keys.Escape)
			{
				Close();
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// Copies the controls into abcAnalyse, writes four settings into LagerEinrichtung inside
		/// its edit mode, saves it, leaves edit mode and then saves the analysis. Any exception is
		/// reported and yields false, including the InvalidOperationException outside Verkauf, so a
		/// Yes in Speicherabfrage keeps the form open on failure.
		/// </summary>
		protected override bool Speichern()
		{
			try
			{
				LagerEinrichtung obj = LagerEinrichtung.GetEinrichtung();
				obj.QueryEditmode();
				Wertezuweisen();
				if (wawiBereich == FiBuModul.Base.WaWiBereich.Verkauf)
				{
					obj.ArtikelUmsatzAbcUntergrenzeA = abcAnalyse.UntergrenzeA;
					obj.ArtikelUmsatzAbcUntergrenzeB = abcAnalyse.UntergrenzeB;
					obj.ArtikelUmsatzAbcAuswertungsArt = abcAnalyse.AuswertungsArt;
					obj.ArtikelUmsatzAbcBerechnungsArt = abcAnalyse.BerechnungsArt;
				}
				else
				{
					throw new InvalidOperationException();
				}
				obj.Save();
				obj.LeaveEditmode();
				abcAnalyse.Save();
				return true;
			}
			catch (Exception e)
			{
				ZephirEvents.Notification(e);
				return false;
			}
		}

		/// <summary>
		/// Prints the selected class. The query for that tab, sorted descending by the analysis
		/// sort column, is read into a DataSet and passed to a preview shown as an MDI child.
		/// isLieferantenAnalyse is 1 for Einkauf and 0 otherwise.
		/// </summary>
		protected override void Drucken()
		{
			ArrayList arrayList = new ArrayList();
			arrayList.Add(new FormParam("isLieferantenAnalyse", (wawiBereich == FiBuModul.Base.WaWiBereich.Einkauf) ? 1 : 0));
			DataSet dataSet = new DataSet("abcanalyse");
			DataTable table = new DataTable("abcanalyse");
			table.Columns.Add("nummer", typeof(string));
			table.Columns.Add("abez", typeof(string));
			table.Columns.Add("umsatz", typeof(decimal));
			table.Columns.Add("rohertrag", typeof(decimal));
			table.Columns.Add("anzBelege", typeof(int));
			table.Columns.Add("abc", typeof(string));
			dataSet.Tables.Add(table);
			// Any tab other than A or B falls back to class C.
			char c;
			if (tabControl.SelectedTab == tabPageA)
			{
				c = 'A';
			}
			else if (tabControl.SelectedTab == tabPageB)
			{
				c = 'B';
			}
			else
			{
				c = 'C';
			}
			string text = abcAnalyse.GetQuery(c) + " order by " + abcAnalyse.SortCriteria() + " desc";
			using (DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(text, new Parameter[0]))
			{
				while (reader.Read())
				{
					DataRow row = table.NewRow();
					row["nummer"] = reader.GetString("nummer");
					row["abez"] = reader.GetString("abez");
					row["umsatz"] = reader.GetDecimal("umsatz");
					// For Einkauf the rohertrag cell stays DBNull, matching the removed list
					// column.
					if (wawiBereich != FiBuModul.Base.WaWiBereich.Einkauf)
					{
						row["rohertrag"] = reader.GetDecimal("rohgewinn");
					}
					row["anzBelege"] = reader.GetInt32("anzahlPos");
					row["abc"] = reader.GetString("oldAbc");
					table.Rows.Add(row);
				}
			}
			PreviewForm preview = new PreviewForm(User.Current, 4, 1, 12, 0, arrayList, dataSet);
			MdiHelper.AddChild(preview);
		}

		/// <summary>
		/// Both Neuladen and Speichern call this first, so the analysis never runs or saves with
		/// values older than the controls. ValidateAllControls runs before any read so pending
		/// edits in the boxes are committed.
		/// </summary>
		private void Wertezuweisen()
		{
			ValidateAllControls(this);
			abcAnalyse.NurGeänderte = cbNurGeänderte.Checked;
			abcAnalyse.WaWiBereich = wawiBereich;
			abcAnalyse.AuswertungsArt = ((!raNachUmsatz.Checked) ? WaWi.AbcAnalyse.AuswertungsArt.Rohertrag : WaWi.AbcAnalyse.AuswertungsArt.Umsatz);
			// Prozentual Gesamt gives ProzentualGesamtumsatz and von Gesamt gives VomGesamtumsatz.
			// Absolut, where neither is checked, gives EinfacherUmsatzvergleich.
			abcAnalyse.BerechnungsArt = ((!raProzentGesamt.Checked) ? (raGesamt.Checked ? WaWi.AbcAnalyse.BerechnungsArt.VomGesamtumsatz : WaWi.AbcAnalyse.BerechnungsArt.EinfacherUmsatzvergleich) : WaWi.AbcAnalyse.BerechnungsArt.ProzentualGesamtumsatz);
			abcAnalyse.DatumVon = dateVon.ZephirValue;
			abcAnalyse.DatumBis = dateBis.ZephirValue;
			abcAnalyse.NummerVon = ucArtikelVon.Nummer;
			abcAnalyse.NummerBis = ucArtikelBis.Nummer;
			abcAnalyse.StücklistenAuflösen = cbStücklistenAuflösen.Checked;
			// No selection and the root category both pass null, so picking the root counts the
			// same as picking nothing.
			if (ucKategorie.Kategorie == null || ucKategorie.Kategorie.KategorienID == ucKategorie.Kategorie.Root)
			{
				abcAnalyse.Kategorie = null;
			}
			else
			{
				abcAnalyse.Kategorie = ucKategorie.Kategorie;
			}
			abcAnalyse.UntergrenzeA = tbAKundenAb.Value;
			abcAnalyse.UntergrenzeB = tbBKundenAb.Value;
		}

		/// <summary>
		/// Copies the values, drops the previous temp table and runs the analysis. Each list is
		/// then bound to its class query, with the shared sort column and ArtikelID as key. Tab
		/// captions show the counts, e.g. "Klasse A (12 Artikel)". On any exception the progress
		/// bar is closed and the error reported, and the buttons keep their earlier state.
		/// </summary>
		protected override void Neuladen()
		{
			try
			{
				Wertezuweisen();
				ProgressDialogAsync.StartProgressbar(this, Sprachtools.Translate("Die Liste wird geladen..."));
				abcAnalyse.DeleteTempTable();
				abcAnalyse.AnalyseDurchführen();
				lvArtikelA.SetSortingColumn(abcAnalyse.SortCriteria(), false);
				lvArtikelA.Init(User.Current.Datenbankverbindung, abcAnalyse.GetQuery('A'), "ArtikelID", 500);
				tabPageA.Text = Sprachtools.Translate($"Klasse A ({lvArtikelA.ItemCount} Artikel)");
				lvArtikelB.SetSortingColumn(abcAnalyse.SortCriteria(), false);
				lvArtikelB.Init(User.Current.Datenbankverbindung, abcAnalyse.GetQuery('B'), "ArtikelID", 500);
				tabPageB.Text = Sprachtools.Translate($"Klasse B ({lvArtikelB.ItemCount} Artikel)");
				lvArtikelC.SetSortingColumn(abcAnalyse.SortCriteria(), false);
				lvArtikelC.Init(User.Current.Datenbankverbindung, abcAnalyse.GetQuery('C'), "ArtikelID", 500);
				tabPageC.Text = Sprachtools.Translate($"Klasse C ({lvArtikelC.ItemCount} Artikel)");
				// Einfügen stores: only with the right Übernehmen asks
				buÜbernehmen.Enabled = PermSet.Edit;
				buDrucken.Enabled = true;
				ProgressDialogAsync.DisposeProgressbar();
			}
			catch (Exception e)
			{
				ProgressDialogAsync.DisposeProgressbar();
				ZephirEvents.Notification(e);
			}
		}

		/// <summary>
		/// The temp table is dropped after the base close handling, so analysis data does not
		/// outlive the form.
		/// </summary>
		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);
			abcAnalyse.DeleteTempTable();
		}

		/// <summary>
		/// One handler serves all three lists. The column indices come from list A's headers and
		/// fit B and C because all lists share one column order. The indices are live: once
		/// Rohertrag is removed for Einkauf, chRohertrag.Index is -1 and chABC moves from 5 to 4.
		/// </summary>
		private void lvArtikel_QueryItem(System.Windows.Forms.ListViewItem lvi, DataRecordEx dr)
		{
			lvi.SubItems[chKundennummer.Index].Text = dr.GetString("Nummer").ToString();
			lvi.SubItems[chKundenBez.Index].Text = dr.GetString("aBez");
			lvi.SubItems[chAnzBelege.Index].Text = dr.GetInt32("AnzahlPos").ToString();
			if (chRohertrag.Index != -1)
			{
				System.Windows.Forms.ListViewItem.ListViewSubItem subItemRohertrag = lvi.SubItems[chRohertrag.Index];
				decimal rohgewinn = dr.GetDecimal("Rohgewinn");
				// The currency decimals setting sets the format: with 2, "n2" turns 1234.5 into
				// 1,234.50 under an English culture.
				subItemRohertrag.Text = rohgewinn.ToString("n" + ZephirEinrichtung.GetEinrichtung().WährungsangabenNKS);
			}
			System.Windows.Forms.ListViewItem.ListViewSubItem subItemUmsatz = lvi.SubItems[chUmsatz.Index];
			decimal umsatz = dr.GetDecimal("Umsatz");
			subItemUmsatz.Text = umsatz.ToString("n" + ZephirEinrichtung.GetEinrichtung().WährungsangabenNKS);
			lvi.SubItems[chABC.Index].Text = dr.GetString("oldabc");
		}

		/// <summary>
		/// Wired to all three calculation radios. Only Prozentual Gesamt shows the thresholds in %;
		/// the other two show €.
		/// </summary>
		private void Berechnungsart_CheckedChanged(object sender, EventArgs e)
		{
			laEinheit1.Text = (raProzentGesamt.Checked ? "%" : "€");
			laEinheit2.Text = (raProzentGesamt.Checked ? "%" : "€");
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. The three lists get their columns in the same order and the same
		/// QueryItem handler, which InitWaWiBereich and lvArtikel_QueryItem rely on. Nach Umsatz
		/// and Prozentual Gesamt are checked by default until the constructor applies the stored
		/// settings.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ArtikelAbcAnalyseForm));
			tabControl = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			tabPageA = new System.Windows.Forms.TabPage();
			lvArtikelA = new WindowsControlLibrary.SpecialControls.ZephirVirtualListView();
			chKundennummer = new System.Windows.Forms.ColumnHeader();
			chKundenBez = new System.Windows.Forms.ColumnHeader();
			chAnzBelege = new System.Windows.Forms.ColumnHeader();
			chUmsatz = new System.Windows.Forms.ColumnHeader();
			chRohertrag = new System.Windows.Forms.ColumnHeader();
			chABC = new System.Windows.Forms.ColumnHeader();
			tabPageB = new System.Windows.Forms.TabPage();
			lvArtikelB = new WindowsControlLibrary.SpecialControls.ZephirVirtualListView();
			columnHeader1 = new System.Windows.Forms.ColumnHeader();
			columnHeader2 = new System.Windows.Forms.ColumnHeader();
			columnHeader3 = new System.Windows.Forms.ColumnHeader();
			columnHeader4 = new System.Windows.Forms.ColumnHeader();
			columnHeader5 = new System.Windows.Forms.ColumnHeader();
			columnHeader11 = new System.Windows.Forms.ColumnHeader();
			tabPageC = new System.Windows.Forms.TabPage();
			lvArtikelC = new WindowsControlLibrary.SpecialControls.ZephirVirtualListView();
			columnHeader6 = new System.Windows.Forms.ColumnHeader();
			columnHeader7 = new System.Windows.Forms.ColumnHeader();
			columnHeader8 = new System.Windows.Forms.ColumnHeader();
			columnHeader9 = new System.Windows.Forms.ColumnHeader();
			columnHeader10 = new System.Windows.Forms.ColumnHeader();
			columnHeader12 = new System.Windows.Forms.ColumnHeader();
			laUntergrenzeA = new WindowsControlLibrary.BaseControls.ZephirLabel();
			tbAKundenAb = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			cbNurGeänderte = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			dateVon = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			tbBKundenAb = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			laUntergrenzeB = new WindowsControlLibrary.BaseControls.ZephirLabel();
			label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			dateBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			groupBox1 = new System.Windows.Forms.GroupBox();
			laEinheit2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			laEinheit1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			raNachRohertrag = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			raNachUmsatz = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			groupBox2 = new System.Windows.Forms.GroupBox();
			ucArtikelBis = new ArtikelPicker();
			ucArtikelVon = new ArtikelPicker();
			label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			ucKategorie = new WindowsControlLibrary.KategorienControls.KategorienPicker();
			cbStücklistenAuflösen = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			groupBox3 = new System.Windows.Forms.GroupBox();
			groupBox4 = new System.Windows.Forms.GroupBox();
			groupBox5 = new System.Windows.Forms.GroupBox();
			imageList1 = new System.Windows.Forms.ImageList(components);
			groupBox6 = new System.Windows.Forms.GroupBox();
			raAbsolut = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			raProzentGesamt = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			raGesamt = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			tabControl.SuspendLayout();
			tabPageA.SuspendLayout();
			tabPageB.SuspendLayout();
			tabPageC.SuspendLayout();
			groupBox1.SuspendLayout();
			groupBox2.SuspendLayout();
			groupBox3.SuspendLayout();
			groupBox4.SuspendLayout();
			groupBox5.SuspendLayout();
			groupBox6.SuspendLayout();
			SuspendLayout();
			// 
			// imageList
			// 
			imageList.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("imageList.ImageStream");
			imageList.Images.SetKeyName(0, "");
			imageList.Images.SetKeyName(1, "");
			imageList.Images.SetKeyName(2, "");
			imageList.Images.SetKeyName(3, "");
			imageList.Images.SetKeyName(4, "");
			imageList.Images.SetKeyName(5, "");
			imageList.Images.SetKeyName(6, "");
			imageList.Images.SetKeyName(7, "");
			imageList.Images.SetKeyName(8, "");
			imageList.Images.SetKeyName(9, "");
			imageList.Images.SetKeyName(10, "");
			imageList.Images.SetKeyName(11, "");
			imageList.Images.SetKeyName(12, "");
			imageList.Images.SetKeyName(13, "");
			imageList.Images.SetKeyName(14, "");
			imageList.Images.SetKeyName(15, "Info2.gif");
			imageList.Images.SetKeyName(16, "");
			imageList.Images.SetKeyName(17, "");
			imageList.Images.SetKeyName(18, "Historie.gif");
			imageList.Images.SetKeyName(19, "BINOCULR.ICO");
			imageList.Images.SetKeyName(20, "lkw2.gif");
			// 
			// toolBar
			// 
			toolBar.Size = new System.Drawing.Size(792, 50);
			buBearbeiten.Visible = false;
			buDrucken.Visible = true;
			buLöschen.Visible = false;
			buNeu.Visible = false;
			buSpeichern.Visible = false;
			buVerwerfen.Visible = false;
			// 
			// tabControl
			// 
			tabControl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			tabControl.ControlGuid = new System.Guid("ed8923ea-d90c-49be-bc1a-10f18242b14c");
			tabControl.Controls.Add(tabPageA);
			tabControl.Controls.Add(tabPageB);
			tabControl.Controls.Add(tabPageC);
			tabControl.Location = new System.Drawing.Point(0, 40);
			tabControl.Name = "tabControl";
			tabControl.SelectedIndex = 0;
			tabControl.Size = new System.Drawing.Size(792, 290);
			tabControl.TabIndex = 5;
			// 
			// tabPageA
			// 
			tabPageA.Controls.Add(lvArtikelA);
			tabPageA.Location = new System.Drawing.Point(4, 24);
			tabPageA.Name = "tabPageA";
			tabPageA.Size = new System.Drawing.Size(784, 262);
			tabPageA.TabIndex = 0;
			// 
			// lvArtikelA
			// 
			lvArtikelA.AllowColumnReorder = true;
			lvArtikelA.BackColor = System.Drawing.SystemColors.Window;
			lvArtikelA.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { chKundennummer, chKundenBez, chAnzBelege, chUmsatz, chRohertrag, chABC });
			lvArtikelA.Dock = System.Windows.Forms.DockStyle.Fill;
			lvArtikelA.ForeColor = System.Drawing.SystemColors.ControlText;
			lvArtikelA.FullRowSelect = true;
			lvArtikelA.GridLines = true;
			lvArtikelA.HideSelection = false;
			lvArtikelA.Location = new System.Drawing.Point(0, 0);
			lvArtikelA.Name = "lvArtikelA";
			lvArtikelA.Protected = false;
			lvArtikelA.SekundärSortierung = null;
			lvArtikelA.Size = new System.Drawing.Size(784, 262);
			lvArtikelA.Sorting = System.Windows.Forms.SortOrder.Ascending;
			lvArtikelA.TabIndex = 0;
			lvArtikelA.UseCompatibleStateImageBehavior = false;
			lvArtikelA.View = System.Windows.Forms.View.Details;
			lvArtikelA.QueryItem += new WindowsControlLibrary.SpecialControls.QueryItemHandler(lvArtikel_QueryItem);
			// 
			// chKundennummer
			// 
			chKundennummer.Text = "Nummer";
			chKundennummer.Width = 100;
			// 
			// chKundenBez
			// 
			chKundenBez.Text = "Name";
			chKundenBez.Width = 250;
			// 
			// chAnzBelege
			// 
			chAnzBelege.Text = "Anz. Positionen";
			chAnzBelege.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			chAnzBelege.Width = 100;
			// 
			// chUmsatz
			// 
			chUmsatz.Text = "Umsatz";
			chUmsatz.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			chUmsatz.Width = 100;
			// 
			// chRohertrag
			// 
			chRohertrag.Text = "Rohertrag";
			chRohertrag.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			chRohertrag.Width = 100;
			// 
			// chABC
			// 
			chABC.Text = "ltz. ABC Stufe";
			chABC.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			chABC.Width = 90;
			// 
			// tabPageB
			// 
			tabPageB.Controls.Add(lvArtikelB);
			tabPageB.Location = new System.Drawing.Point(4, 24);
			tabPageB.Name = "tabPageB";
			tabPageB.Size = new System.Drawing.Size(784, 262);
			tabPageB.TabIndex = 1;
			// 
			// lvArtikelB
			// 
			lvArtikelB.AllowColumnReorder = true;
			lvArtikelB.BackColor = System.Drawing.SystemColors.Window;
			lvArtikelB.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { columnHeader1, columnHeader2, columnHeader3, columnHeader4, columnHeader5, columnHeader11 });
			lvArtikelB.Dock = System.Windows.Forms.DockStyle.Fill;
			lvArtikelB.ForeColor = System.Drawing.SystemColors.ControlText;
			lvArtikelB.FullRowSelect = true;
			lvArtikelB.GridLines = true;
			lvArtikelB.HideSelection = false;
			lvArtikelB.Location = new System.Drawing.Point(0, 0);
			lvArtikelB.Name = "lvArtikelB";
			lvArtikelB.Protected = false;
			lvArtikelB.SekundärSortierung = null;
			lvArtikelB.Size = new System.Drawing.Size(784, 262);
			lvArtikelB.Sorting = System.Windows.Forms.SortOrder.Ascending;
			lvArtikelB.TabIndex = 1;
			lvArtikelB.UseCompatibleStateImageBehavior = false;
			lvArtikelB.View = System.Windows.Forms.View.Details;
			lvArtikelB.QueryItem += new WindowsControlLibrary.SpecialControls.QueryItemHandler(lvArtikel_QueryItem);
			// 
			// columnHeader1
			// 
			columnHeader1.Text = "Nummer";
			columnHeader1.Width = 100;
			// 
			// columnHeader2
			// 
			columnHeader2.Text = "Name";
			columnHeader2.Width = 250;
			// 
			// columnHeader3
			// 
			columnHeader3.Text = "Anz. Positionen";
			columnHeader3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			columnHeader3.Width = 100;
			// 
			// columnHeader4
			// 
			columnHeader4.Text = "Umsatz";
			columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			columnHeader4.Width = 100;
			// 
			// columnHeader5
			// 
			columnHeader5.Text = "Rohertrag";
			columnHeader5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			columnHeader5.Width = 100;
			// 
			// columnHeader11
			// 
			columnHeader11.Text = "ltz. ABC Stufe";
			columnHeader11.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			columnHeader11.Width = 90;
			// 
			// tabPageC
			// 
			tabPageC.Controls.Add(lvArtikelC);
			tabPageC.Location = new System.Drawing.Point(4, 24);
			tabPageC.Name = "tabPageC";
			tabPageC.Size = new System.Drawing.Size(784, 262);
			tabPageC.TabIndex = 2;
			// 
			// lvArtikelC
			// 
			lvArtikelC.AllowColumnReorder = true;
			lvArtikelC.BackColor = System.Drawing.SystemColors.Window;
			lvArtikelC.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { columnHeader6, columnHeader7, columnHeader8, columnHeader9, columnHeader10, columnHeader12 });
			lvArtikelC.Dock = System.Windows.Forms.DockStyle.Fill;
			lvArtikelC.ForeColor = System.Drawing.SystemColors.ControlText;
			lvArtikelC.FullRowSelect = true;
			lvArtikelC.GridLines = true;
			lvArtikelC.HideSelection = false;
			lvArtikelC.Location = new System.Drawing.Point(0, 0);
			lvArtikelC.Name = "lvArtikelC";
			lvArtikelC.Protected = false;
			lvArtikelC.SekundärSortierung = null;
			lvArtikelC.Size = new System.Drawing.Size(784, 262);
			lvArtikelC.Sorting = System.Windows.Forms.SortOrder.Ascending;
			lvArtikelC.TabIndex = 1;
			lvArtikelC.UseCompatibleStateImageBehavior = false;
			lvArtikelC.View = System.Windows.Forms.View.Details;
			lvArtikelC.QueryItem += new WindowsControlLibrary.SpecialControls.QueryItemHandler(lvArtikel_QueryItem);
			// 
			// columnHeader6
			// 
			columnHeader6.Text = "Nummer";
			columnHeader6.Width = 100;
			// 
			// columnHeader7
			// 
			columnHeader7.Text = "Name";
			columnHeader7.Width = 250;
			// 
			// columnHeader8
			// 
			columnHeader8.Text = "Anz. Positionen";
			columnHeader8.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			columnHeader8.Width = 100;
			// 
			// columnHeader9
			// 
			columnHeader9.Text = "Umsatz";
			columnHeader9.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			columnHeader9.Width = 100;
			// 
			// columnHeader10
			// 
			columnHeader10.Text = "Rohertrag";
			columnHeader10.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			columnHeader10.Width = 100;
			// 
			// columnHeader12
			// 
			columnHeader12.Text = "ltz. ABC Stufe";
			columnHeader12.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			columnHeader12.Width = 90;
			// 
			// laUntergrenzeA
			// 
			laUntergrenzeA.Location = new System.Drawing.Point(16, 24);
			laUntergrenzeA.Name = "laUntergrenzeA";
			laUntergrenzeA.Size = new System.Drawing.Size(128, 23);
			laUntergrenzeA.TabIndex = 1;
			laUntergrenzeA.Text = "<Kunden A ab>";
			laUntergrenzeA.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbAKundenAb
			// 
			tbAKundenAb.BackColor = System.Drawing.SystemColors.Window;
			tbAKundenAb.ForeColor = System.Drawing.SystemColors.ControlText;
			tbAKundenAb.Location = new System.Drawing.Point(144, 24);
			tbAKundenAb.MaxValue = new decimal(new int[] { 1316134902, 2328, 0, 65536 });
			tbAKundenAb.MinValue = new decimal(new int[] { 1316134902, 2328, 0, -2147418112 });
			tbAKundenAb.Name = "tbAKundenAb";
			tbAKundenAb.Size = new System.Drawing.Size(100, 21);
			tbAKundenAb.TabIndex = 2;
			tbAKundenAb.Value = new decimal(new int[] { 0, 0, 0, 131072 });
			// 
			// cbNurGeänderte
			// 
			cbNurGeänderte.Location = new System.Drawing.Point(16, 16);
			cbNurGeänderte.Name = "cbNurGeänderte";
			cbNurGeänderte.Size = new System.Drawing.Size(160, 24);
			cbNurGeänderte.TabIndex = 3;
			cbNurGeänderte.Text = "nur Geänderte anzeigen";
			// 
			// dateVon
			// 
			dateVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			dateVon.Location = new System.Drawing.Point(80, 24);
			dateVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			dateVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			dateVon.Name = "dateVon";
			dateVon.Size = new System.Drawing.Size(87, 20);
			dateVon.TabIndex = 4;
			// 
			// tbBKundenAb
			// 
			tbBKundenAb.BackColor = System.Drawing.SystemColors.Window;
			tbBKundenAb.ForeColor = System.Drawing.SystemColors.ControlText;
			tbBKundenAb.Location = new System.Drawing.Point(144, 48);
			tbBKundenAb.MaxValue = new decimal(new int[] { 1316134902, 2328, 0, 65536 });
			tbBKundenAb.MinValue = new decimal(new int[] { 1316134902, 2328, 0, -2147418112 });
			tbBKundenAb.Name = "tbBKundenAb";
			tbBKundenAb.Size = new System.Drawing.Size(100, 21);
			tbBKundenAb.TabIndex = 6;
			tbBKundenAb.Value = new decimal(new int[] { 0, 0, 0, 131072 });
			// 
			// laUntergrenzeB
			// 
			laUntergrenzeB.Location = new System.Drawing.Point(16, 48);
			laUntergrenzeB.Name = "laUntergrenzeB";
			laUntergrenzeB.Size = new System.Drawing.Size(128, 23);
			laUntergrenzeB.TabIndex = 5;
			laUntergrenzeB.Text = "<Kunden B ab>";
			laUntergrenzeB.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			label3.Location = new System.Drawing.Point(192, 24);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(32, 16);
			label3.TabIndex = 7;
			label3.Text = "bis";
			label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			label4.Location = new System.Drawing.Point(8, 24);
			label4.Name = "label4";
			label4.Size = new System.Drawing.Size(56, 16);
			label4.TabIndex = 8;
			label4.Text = "Datum";
			label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateBis
			// 
			dateBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			dateBis.Location = new System.Drawing.Point(248, 24);
			dateBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			dateBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			dateBis.Name = "dateBis";
			dateBis.Size = new System.Drawing.Size(88, 20);
			dateBis.TabIndex = 9;
			// 
			// groupBox1
			// 
			groupBox1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			groupBox1.Controls.Add(laEinheit2);
			groupBox1.Controls.Add(laEinheit1);
			groupBox1.Controls.Add(tbAKundenAb);
			groupBox1.Controls.Add(laUntergrenzeA);
			groupBox1.Controls.Add(tbBKundenAb);
			groupBox1.Controls.Add(laUntergrenzeB);
			groupBox1.Location = new System.Drawing.Point(0, 152);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new System.Drawing.Size(384, 80);
			groupBox1.TabIndex = 10;
			groupBox1.TabStop = false;
			groupBox1.Text = "Umsatzanalyse";
			// 
			// laEinheit2
			// 
			laEinheit2.Location = new System.Drawing.Point(248, 48);
			laEinheit2.Name = "laEinheit2";
			laEinheit2.Size = new System.Drawing.Size(24, 23);
			laEinheit2.TabIndex = 8;
			laEinheit2.Text = "%";
			laEinheit2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laEinheit1
			// 
			laEinheit1.Location = new System.Drawing.Point(248, 24);
			laEinheit1.Name = "laEinheit1";
			laEinheit1.Size = new System.Drawing.Size(24, 23);
			laEinheit1.TabIndex = 7;
			laEinheit1.Text = "%";
			laEinheit1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// raNachRohertrag
			// 
			raNachRohertrag.Location = new System.Drawing.Point(152, 16);
			raNachRohertrag.Name = "raNachRohertrag";
			raNachRohertrag.Size = new System.Drawing.Size(128, 24);
			raNachRohertrag.TabIndex = 11;
			raNachRohertrag.Text = "Nach Rohertrag";
			// 
			// raNachUmsatz
			// 
			raNachUmsatz.Checked = true;
			raNachUmsatz.Location = new System.Drawing.Point(24, 16);
			raNachUmsatz.Name = "raNachUmsatz";
			raNachUmsatz.Size = new System.Drawing.Size(104, 24);
			raNachUmsatz.TabIndex = 10;
			raNachUmsatz.TabStop = true;
			raNachUmsatz.Text = "Nach Umsatz";
			// 
			// label5
			// 
			label5.Location = new System.Drawing.Point(8, 24);
			label5.Name = "label5";
			label5.Size = new System.Drawing.Size(64, 23);
			label5.TabIndex = 13;
			label5.Text = "Kategorie";
			label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox2
			// 
			groupBox2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			groupBox2.Controls.Add(ucArtikelBis);
			groupBox2.Controls.Add(ucArtikelVon);
			groupBox2.Controls.Add(label7);
			groupBox2.Controls.Add(label6);
			groupBox2.Controls.Add(label5);
			groupBox2.Controls.Add(ucKategorie);
			groupBox2.Controls.Add(cbStücklistenAuflösen);
			groupBox2.Location = new System.Drawing.Point(384, 104);
			groupBox2.Name = "groupBox2";
			groupBox2.Size = new System.Drawing.Size(400, 128);
			groupBox2.TabIndex = 11;
			groupBox2.TabStop = false;
			groupBox2.Text = "Auswahl";
			// 
			// ucArtikelBis
			// 
			ucArtikelBis.Artikel = null;
			ucArtikelBis.ArtikelNummer = "";
			ucArtikelBis.ArtikelValidieren = false;
			ucArtikelBis.BezeichnungVisible = false;
			ucArtikelBis.Location = new System.Drawing.Point(232, 56);
			ucArtikelBis.Name = "ucArtikelBis";
			ucArtikelBis.Size = new System.Drawing.Size(104, 21);
			ucArtikelBis.TabIndex = 26;
			// 
			// ucArtikelVon
			// 
			ucArtikelVon.Artikel = null;
			ucArtikelVon.ArtikelNummer = "";
			ucArtikelVon.ArtikelValidieren = false;
			ucArtikelVon.BezeichnungVisible = false;
			ucArtikelVon.Location = new System.Drawing.Point(80, 56);
			ucArtikelVon.Name = "ucArtikelVon";
			ucArtikelVon.Size = new System.Drawing.Size(104, 21);
			ucArtikelVon.TabIndex = 25;
			// 
			// label7
			// 
			label7.Location = new System.Drawing.Point(192, 56);
			label7.Name = "label7";
			label7.Size = new System.Drawing.Size(24, 16);
			label7.TabIndex = 24;
			label7.Text = "bis";
			label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label6
			// 
			label6.Location = new System.Drawing.Point(8, 56);
			label6.Name = "label6";
			label6.Size = new System.Drawing.Size(64, 23);
			label6.TabIndex = 16;
			label6.Text = "Nummer";
			label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucKategorie
			// 
			ucKategorie.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			ucKategorie.Location = new System.Drawing.Point(80, 24);
			ucKategorie.Name = "ucKategorie";
			ucKategorie.Size = new System.Drawing.Size(256, 20);
			ucKategorie.TabIndex = 12;
			// 
			// cbStücklistenAuflösen
			// 
			cbStücklistenAuflösen.Location = new System.Drawing.Point(80, 88);
			cbStücklistenAuflösen.Name = "cbStücklistenAuflösen";
			cbStücklistenAuflösen.Size = new System.Drawing.Size(160, 24);
			cbStücklistenAuflösen.TabIndex = 10;
			cbStücklistenAuflösen.Text = "Stücklisten auflösen";
			// 
			// groupBox3
			// 
			groupBox3.Controls.Add(raNachUmsatz);
			groupBox3.Controls.Add(raNachRohertrag);
			groupBox3.Location = new System.Drawing.Point(0, 56);
			groupBox3.Name = "groupBox3";
			groupBox3.Size = new System.Drawing.Size(384, 48);
			groupBox3.TabIndex = 24;
			groupBox3.TabStop = false;
			groupBox3.Text = "Auswertung";
			// 
			// groupBox4
			// 
			groupBox4.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			groupBox4.Controls.Add(label4);
			groupBox4.Controls.Add(dateVon);
			groupBox4.Controls.Add(label3);
			groupBox4.Controls.Add(dateBis);
			groupBox4.Location = new System.Drawing.Point(384, 56);
			groupBox4.Name = "groupBox4";
			groupBox4.Size = new System.Drawing.Size(400, 48);
			groupBox4.TabIndex = 25;
			groupBox4.TabStop = false;
			groupBox4.Text = "Betrachtungszeitraum";
			// 
			// groupBox5
			// 
			groupBox5.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			groupBox5.Controls.Add(tabControl);
			groupBox5.Controls.Add(cbNurGeänderte);
			groupBox5.Location = new System.Drawing.Point(0, 232);
			groupBox5.Name = "groupBox5";
			groupBox5.Size = new System.Drawing.Size(792, 336);
			groupBox5.TabIndex = 26;
			groupBox5.TabStop = false;
			groupBox5.Text = "Ergebnis";
			// 
			// imageList1
			// 
			imageList1.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("imageList1.ImageStream");
			imageList1.TransparentColor = System.Drawing.Color.Transparent;
			imageList1.Images.SetKeyName(0, "BINOCULR.ICO");
			imageList1.Images.SetKeyName(1, "uebernehmen.gif");
			// 
			// groupBox6
			// 
			groupBox6.Controls.Add(raAbsolut);
			groupBox6.Controls.Add(raProzentGesamt);
			groupBox6.Controls.Add(raGesamt);
			groupBox6.Location = new System.Drawing.Point(0, 104);
			groupBox6.Name = "groupBox6";
			groupBox6.Size = new System.Drawing.Size(384, 48);
			groupBox6.TabIndex = 46;
			groupBox6.TabStop = false;
			groupBox6.Text = "Berechnung";
			// 
			// raAbsolut
			// 
			raAbsolut.Location = new System.Drawing.Point(304, 16);
			raAbsolut.Name = "raAbsolut";
			raAbsolut.Size = new System.Drawing.Size(72, 24);
			raAbsolut.TabIndex = 12;
			raAbsolut.Text = "Absolut";
			raAbsolut.CheckedChanged += new System.EventHandler(Berechnungsart_CheckedChanged);
			// 
			// raProzentGesamt
			// 
			raProzentGesamt.Checked = true;
			raProzentGesamt.Location = new System.Drawing.Point(24, 16);
			raProzentGesamt.Name = "raProzentGesamt";
			raProzentGesamt.Size = new System.Drawing.Size(128, 24);
			raProzentGesamt.TabIndex = 10;
			raProzentGesamt.TabStop = true;
			raProzentGesamt.Text = "Prozentual Gesamt";
			raProzentGesamt.CheckedChanged += new System.EventHandler(Berechnungsart_CheckedChanged);
			// 
			// raGesamt
			// 
			raGesamt.Location = new System.Drawing.Point(176, 16);
			raGesamt.Name = "raGesamt";
			raGesamt.Size = new System.Drawing.Size(112, 24);
			raGesamt.TabIndex = 11;
			raGesamt.Text = "von Gesamt";
			raGesamt.CheckedChanged += new System.EventHandler(Berechnungsart_CheckedChanged);
			// 
			// ArtikelAbcAnalyseForm
			// 
			AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			ClientSize = new System.Drawing.Size(792, 573);
			Controls.Add(groupBox6);
			Controls.Add(groupBox5);
			Controls.Add(groupBox4);
			Controls.Add(groupBox2);
			Controls.Add(groupBox1);
			Controls.Add(groupBox3);
			Name = "ArtikelAbcAnalyseForm";
			Controls.SetChildIndex(buErweitern, 0);
			Controls.SetChildIndex(buOK, 0);
			Controls.SetChildIndex(buAbbrechen, 0);
			Controls.SetChildIndex(groupBox3, 0);
			Controls.SetChildIndex(groupBox1, 0);
			Controls.SetChildIndex(groupBox2, 0);
			Controls.SetChildIndex(groupBox4, 0);
			Controls.SetChildIndex(groupBox5, 0);
			Controls.SetChildIndex(toolBar, 0);
			Controls.SetChildIndex(groupBox6, 0);
			tabControl.ResumeLayout(false);
			tabPageA.ResumeLayout(false);
			tabPageB.ResumeLayout(false);
			tabPageC.ResumeLayout(false);
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			groupBox2.ResumeLayout(false);
			groupBox3.ResumeLayout(false);
			groupBox4.ResumeLayout(false);
			groupBox5.ResumeLayout(false);
			groupBox6.ResumeLayout(false);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
