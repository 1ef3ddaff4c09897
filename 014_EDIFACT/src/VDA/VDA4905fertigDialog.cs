/*
 * Shows the delivery-call entries from an IVDAreader in a list view, 100 rows per page. Initialize
 * copies the reader's unsorted list into abrufdatenRaw once. Each radio button rebuilds abrufdaten
 * from abrufdatenRaw, keeping all, only changed or only new entries, and a column-header click
 * replaces abrufdaten with the reader's sorted copy. Every change ends in InitLvDaten, which
 * clamps seite, redraws the current page and the import messages. Initialize has to run before any
 * filter, paging or sort handler, since they all use the lists and reader it sets.
 */
#region using

using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Base;
using System;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using DatabaseLibrary;
using System.Windows.Forms;
using WaWi.Belege.Interfaces;
using BelegeModul;
using System.Collections.Generic;
using WindowsControlLibrary.Globalization;

#endregion using

namespace VDA
{
	public partial class VDA4905fertigDialog : ZephirDialog, IVDA4905dialog
	{
		//=======================================================
		/// <summary>
		///  Ausgabedaten
		/// </summary>
		private IVDAreader vdaReader;
		/// <summary>
		/// The filtered and possibly re-sorted list that pages are cut from; abrufdatenRaw below is
		/// the full unsorted list that every filter starts again from.
		/// </summary>
		List<IVDAabrufdatum> abrufdaten;
		List<IVDAabrufdatum> abrufdatenRaw;
		/// <summary>
		/// Short code for the order document type, put in front of the document number in the
		/// Auftrag column.
		/// </summary>
		string AU;
		/// <summary>
		/// While false, the three radio handlers ignore CheckedChanged.
		/// </summary>
		bool rb_CheckedChanged_Enabled = true;

		//=======================================================
		/// <summary>
		/// Der Konstruktor
		/// </summary>
		public VDA4905fertigDialog()
		{
			InitializeComponent();
			this.zephirSplitter.Offset = -1;
			this.AU = BelegeToolkit.BelegTypKurzzeichen(BelegTyp.Auftrag);
			MaximizeBox = true;

			HandBuchTyp = HandBuchTyp.Schnittstellen;
		}

		//=======================================================
		/// <summary>
		/// Füllt den Dialog mit Daten
		/// </summary>
		/// <param name="vdaReader">Leser der importierten Lieferabrufe</param>
		public void Initialize(IVDAreader vdaReader)
		{
			this.lvDaten.AllowSorting = false;
			this.vdaReader = vdaReader;

			// Taken once per Initialize; sorting and filtering never change this list.
			this.abrufdatenRaw = vdaReader.Unsortiert();
			this.abrufdaten = new List<IVDAabrufdatum>();

			// Checking rbAlle with the handlers muted, then calling its handler directly, fills
			// the list exactly once. This holds even when rbAlle was already checked, in which
			// case no event fires at all.
			this.rb_CheckedChanged_Enabled = false;
			this.rbAlle.Checked = true;
			this.rb_CheckedChanged_Enabled = true;
			rbAlle_CheckedChanged(null, null);

			// The cancel button takes the OK caption and OK is hidden, so a single closing button
			// remains.
			AbbrechenButton.Text = OkButton.Text;

			OkButton.Visible = false;

			if (vdaReader is VDA4905)
				Text += " - " + ((VDA4905)vdaReader).filename;
		}

		//=======================================================
		/// <summary>
		/// Initialisiert lvDaten für aktuelle Seite
		/// </summary>
		private void InitLvDaten()
		{
			int maxItems = 100;
			// Ceiling division with a floor of one page: 250 entries give (250+99)/100 = 3 pages,
			// and 0 entries give 0, raised to 1.
			int maxSeiten = Math.Max(1, (abrufdaten.Count + maxItems - 1) / maxItems);

			//Sicherheitsabfrage
			seite = Math.Max(1, Math.Min(maxSeiten, seite));

			//Schaltflächen
			buZurück.Enabled = (seite > 1);
			// If the forward button was enabled and the last page has just been reached, it turns
			// disabled, so focus moves to the back button.
			bool VorVorher = buVor.Enabled;
			buVor.Enabled = seite < maxSeiten;
			if (VorVorher && !buVor.Enabled) buZurück.Focus();


			//lvDaten befüllen
			lvDaten.Items.Clear();
			labelSeitenzahl.Text = Sprachtools.Translate("Seite {0} von {1}", seite, maxSeiten);
			//Schaltflächen
			buGanzVor.Enabled = buVor.Enabled;
			buGanzZurück.Enabled = buZurück.Enabled;

			//Änderungsdienstdaten
			for (int i = (seite - 1) * maxItems; i < abrufdaten.Count && i < seite * maxItems; i++)
			{
				// One empty sub-item per column, so every column's slot exists and can be written
				// through its header's Index.
				ListViewItem lvItem = new ListViewItem(new string[lvDaten.Columns.Count]);

				IVDA4905Ordnungssatz lv = abrufdaten[i].Satz;
				// The unit is appended to the quantity only when an article is attached; otherwise
				// the quantity stands alone.
				string Einheit = lv.Artikel == null ? "" : " " + lv.Artikel.BasisArtikel.VKEinheit;
				lvItem.SubItems[chMatNr.Index].Text = lv.MatNr;
				lvItem.SubItems[chAuftrNr.Index].Text = lv.AuftrNr.ToString();
				lvItem.SubItems[chArtNr.Index].Text = lv.Artikel == null ? "" : lv.Artikel.Artikelnummer;
				lvItem.SubItems[chArtBez.Index].Text = lv.Artikel == null ? "" : lv.Artikel.Bezeichnung;
				lvItem.SubItems[chCode.Index].Text = lv.WerkKunde + " - "+ lv.Abladestelle;
				lvItem.SubItems[chMenge.Index].Text = abrufdaten[i].Menge.ToString() + Einheit;
				lvItem.SubItems[chTermin.Index].Text = abrufdaten[i].LieferBis.ToShortDateString();
				// The record's own message wins when it is non-empty; otherwise the entry's
				// message is shown.
				lvItem.SubItems[chMeldung.Index].Text = String.IsNullOrEmpty(abrufdaten[i].Satz.Meldung) ? abrufdaten[i].Meldung : abrufdaten[i].Satz.Meldung;
				// Only rows linked to a document get a Tag, and lvDaten_ItemActivate opens only
				// rows whose Tag is an IBeleg.
				lvItem.Tag = null;
				if (abrufdaten[i].BelegPos != null)
				{
					lvItem.SubItems[chPosition.Index].Text = abrufdaten[i].BelegPos.BelegPositionsNummer;
					if (abrufdaten[i].BelegPos.Beleg != null)
						lvItem.SubItems[chBeleg.Index].Text = AU + abrufdaten[i].BelegPos.Beleg.BelegNummer;
					lvItem.Tag = abrufdaten[i].BelegPos.Beleg;
					lvItem.BackColor = System.Drawing.SystemColors.Window;
				}
				else
				{
					lvItem.SubItems[chTermin.Index].Text = abrufdaten[i].LieferBis.ToShortDateString();
					// Entries without a document position are highlighted yellow.
					lvItem.BackColor = System.Drawing.Color.Yellow;
				}


				lvDaten.Items.AddOptimiert(lvItem);
			}
			lvDaten.Items.ShowAddedListViewItems();
			// The reader's import messages are rewritten on every page redraw.
			this.tbMeldungen.Text = vdaReader.Importmeldungen;
		}

		//=======================================================
		/// <summary>
		/// Sortierung ändern
		/// </summary>
		private void rbAlle_CheckedChanged(object sender, EventArgs e)
		{
			// CheckedChanged also fires on the button being unchecked, so only the newly checked
			// button rebuilds the list.
			if (rbAlle.Checked && this.rb_CheckedChanged_Enabled)
			{
				abrufdaten.Clear();
				abrufdaten.AddRange(abrufdatenRaw);
				// The label counts the filtered entries, not the rows on the current page.
				this.labelPositionen.Text = Sprachtools.Translate("{0} Positionen", abrufdaten.Count.ToString());
				InitLvDaten();
			}
		}

		//=======================================================
		/// <summary>
		/// Sortierung ändern
		/// </summary>
		private void rbÄndungen_CheckedChanged(object sender, EventArgs e)
		{
			if (rbÄndungen.Checked && this.rb_CheckedChanged_Enabled)
			{
				abrufdaten.Clear();
				foreach (IVDAabrufdatum vdaa in abrufdatenRaw)
				{
					// Only entries typed as changes are kept, in the raw order, so any earlier
					// column sort is dropped.
					if (vdaa.Typ == VDAabrufdatumTyp.Änderung) abrufdaten.Add(vdaa);
				}
				this.labelPositionen.Text = Sprachtools.Translate("{0} Positionen", abrufdaten.Count.ToString());
				InitLvDaten();
			}
		}

		//=======================================================
		/// <summary>
		/// Sortierung ändern
		/// </summary>
		private void rbNeu_CheckedChanged(object sender, EventArgs e)
		{
			if (rbNeu.Checked && this.rb_CheckedChanged_Enabled)
			{
				abrufdaten.Clear();
				foreach (IVDAabrufdatum vdaa in abrufdatenRaw)
				{
					if (vdaa.Typ == VDAabrufdatumTyp.Neu) abrufdaten.Add(vdaa);
				}
				this.labelPositionen.Text = Sprachtools.Translate("{0} Positionen", abrufdaten.Count.ToString());
				InitLvDaten();
			}
		}

		//===========================================================
		/// <summary>
		/// Sortiert beim Klick auf den Spaltenkopf 
		/// </summary>
		private void lvDaten_HeaderClicked(object sender, EventArgs e)
		{
			// Ignores events before Initialize or from any other sender.
			if (vdaReader == null || sender == null || sender != this.lvDaten) return;

			// Maps the clicked column to a sort key, with the message column sorting by import
			// state. Sorting works on the current filtered list, and seite is kept, so the view
			// stays on the same page number.
			if (this.lvDaten.AusgewählteSpalte == chMatNr.Index) this.abrufdaten = vdaReader.SortiertNach(VDAsortierung.MatNr, this.lvDaten.SortierungAufsteigend, this.abrufdaten);
			else if (this.lvDaten.AusgewählteSpalte == chAuftrNr.Index) this.abrufdaten = vdaReader.SortiertNach(VDAsortierung.Auftragsnummer, this.lvDaten.SortierungAufsteigend, this.abrufdaten);
			else if (this.lvDaten.AusgewählteSpalte == chArtNr.Index) this.abrufdaten = vdaReader.SortiertNach(VDAsortierung.Artikelnummer, this.lvDaten.SortierungAufsteigend, this.abrufdaten);
			else if (this.lvDaten.AusgewählteSpalte == chArtBez.Index) this.abrufdaten = vdaReader.SortiertNach(VDAsortierung.Artikelbezeichnung, this.lvDaten.SortierungAufsteigend, this.abrufdaten);
			else if (this.lvDaten.AusgewählteSpalte == chCode.Index) this.abrufdaten = vdaReader.SortiertNach(VDAsortierung.WerkAbSt, this.lvDaten.SortierungAufsteigend, this.abrufdaten);
			else if (this.lvDaten.AusgewählteSpalte == chMenge.Index) this.abrufdaten = vdaReader.SortiertNach(VDAsortierung.Menge, this.lvDaten.SortierungAufsteigend, this.abrufdaten);
			else if (this.lvDaten.AusgewählteSpalte == chTermin.Index) this.abrufdaten = vdaReader.SortiertNach(VDAsortierung.Liefertermin, this.lvDaten.SortierungAufsteigend, this.abrufdaten);
			else if (this.lvDaten.AusgewählteSpalte == chBeleg.Index) this.abrufdaten = vdaReader.SortiertNach(VDAsortierung.Belegnummer, this.lvDaten.SortierungAufsteigend, this.abrufdaten);
			else if (this.lvDaten.AusgewählteSpalte == chPosition.Index) this.abrufdaten = vdaReader.SortiertNach(VDAsortierung.Positionsnummer, this.lvDaten.SortierungAufsteigend, this.abrufdaten);
			else if (this.lvDaten.AusgewählteSpalte == chMeldung.Index) this.abrufdaten = vdaReader.SortiertNach(VDAsortierung.Importiert, this.lvDaten.SortierungAufsteigend, this.abrufdaten);

			InitLvDaten();
		}

		//=======================================================
		/// <summary>
		/// Hilfsvariablen
		/// </summary>
		int seite = 1;
		/// <summary>
		/// If the top panel is squeezed below 80 px in a form taller than 200 px, the bottom panel
		/// is shrunk to give the top 80 px back. For example, a panel height of 380 and a splitter
		/// height of 12 leave 288 for the bottom panel.
		/// </summary>
		private void panelTop_Resize(object sender, EventArgs e)
		{
			if (Height > 200 && panelTop.Height < 80)
			{
				this.panelBottom.Height = this.panel.Height - zephirSplitter.Height - 80;
				zephirSplitter.Location = new System.Drawing.Point(0, 80);
				panelBottom.Location = new System.Drawing.Point(0, 80 + zephirSplitter.Height);
				panelTop.Height = 80;
				panelTop.Location = new System.Drawing.Point(0, 0);
			}
		}
		private void buZurück_Click(object sender, EventArgs e)
		{
			// No lower bound is checked here; InitLvDaten clamps seite to 1.
			seite--;
			InitLvDaten();
		}

		private void buVor_Click(object sender, EventArgs e)
		{
			seite++;
			InitLvDaten();
		}
		private void buGanzZurück_Click(object sender, EventArgs e)
		{
			seite = 1;
			InitLvDaten();
		}

		private void buGanzVor_Click(object sender, EventArgs e)
		{
			// A deliberately huge value that InitLvDaten clamps to the last page.
			seite = 999999;
			InitLvDaten();
		}



		private void lvDaten_ItemActivate(object sender, EventArgs e)
		{
			if (this.lvDaten.SelectedItems.Count > 0 && this.lvDaten.SelectedItems[0].Tag is IBeleg)
			{
				// The document is reloaded by its ID and edited modally over this dialog's owner,
				// then disposed once closed.
				WaWi.Belege.Verkauf.VerkaufsBelegEditFormular dialog = new WaWi.Belege.Verkauf.VerkaufsBelegEditFormular(new WaWi.Belege.Verkauf.VerkaufsBeleg(((IBeleg)this.lvDaten.SelectedItems[0].Tag).ID));
				dialog.ShowDialog(this.Owner);
				dialog.Dispose();
			}
		}

		/// <summary>
		/// Explicit interface implementation that forwards to the form's own modal ShowDialog.
		/// </summary>
		DialogResult IVDA4905dialog.ShowDialog(IWin32Window owner)
		{
			return base.ShowDialog(owner);
		}
	}
}
