/*
 * Event handlers of the supplier-catalog import form: they edit the record types and references of
 * a user-defined file format, store per-file settings and run the import itself. Several buttons
 * keep their mode (add, change, delete) in Tag, write to the database through BD first and then
 * mirror the result in their list view, whose item Tag holds the database id. Settings handlers
 * write back through BD.Update_Datei only while savemode is true;
 * lvDateinamen_SelectedIndexChanged clears savemode while it loads a file definition into the
 * controls. ImportWorker walks tvDaten on a background worker and writes the checked nodes in
 * transactions committed every Paketgröße records, tracking progress in geprüft and schrittzähler.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Web.Services.Protocols;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul;
using FormularModul;
using WaWi.JALRONO;


using Logistik;

using ProjektModul;
using Stammdaten;
using Textmodul;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace WaWi.Artikel.Lieferantenkatalog
{
	public partial class Import : Form
	{

        /// <summary>
		/// ändert der user einen Eintrag auch die Auftragsdatenbank 
		/// wegen der Satztypen Nummern im Nachhinein ungültige Datensätze
		/// </summary>
		private void buHinzufügenSatztypen_Click(object sender, EventArgs e)
		{
			// Tag holds the button mode as a boxed int: 0 adds, 1 changes the selected row, 2
			// deletes it. The change branch itself moves the button to mode 2, and the cast throws
			// if Tag holds anything other than an int.
			switch((int)buHinzufügenSatztypen.Tag)
			{
				// Hinzufügen
				case 0:  
                    
                    // TestString gets the trimmed text by ref, so the value used afterwards is
                    // whatever TestString leaves in it; a false result returns early, which also
                    // skips clearing the text boxes at the end.
                    string Satztyp = tbSatztyp.Text.Trim();       
					if(!TestString(ref Satztyp, DN.KennungSatztyp))
						return;
					
					// The list shows each type with the DN.KennungSatztyp prefix in front, so the
					// duplicate check is given that prefix as well as the list.
					if(!TestListViewEintrag(Satztyp, lvSatztypen, DN.KennungSatztyp))
						return;

					// Display text is prefix plus type; with a prefix P and the input " 10 " the
					// item reads "P10", and the info text goes into the second column.
					ListViewItem lvi = lvSatztypen.Items.Add(DN.KennungSatztyp.ToString() + Satztyp);
					lvi.SubItems.Add(tbSatztypInfo.Text.Trim());
					// The value returned by Insert_Satztyp is kept in Tag and read back later with
					// an int cast as the key for Update_Satztyp and Delete_Satztyp, so every row
					// of lvSatztypen must carry it.
					lvi.Tag = BD.Insert_Satztyp(Satztyp, tbSatztypInfo.Text.Trim());

					tbSatztyp.Focus();

					break;
				// Ändern
				case 1:  

                    // This branch and the delete branch read SelectedItems[0] and therefore need a
                    // selected row; with none they throw.
                    string Satztyp2 = tbSatztyp.Text.Trim();	
		
					if(!TestString(ref Satztyp2, DN.KennungSatztyp))
						return;

					// A changed text must not repeat another type.
					if(DN.KennungSatztyp.ToString() + Satztyp2 != lvSatztypen.SelectedItems[0].Text && !TestListViewEintrag(Satztyp2, lvSatztypen, DN.KennungSatztyp))
						return;
					
					// Answering No leaves the database, the list and the text boxes untouched.
					if(MessageBox.Show(this, Sprachtools.Translate("Soll die ausgewählte Zeile wirklich unwiderruflich geändert werden?"), Sprachtools.S_Warnung, MessageBoxButtons.YesNo, MessageBoxIcon.Warning)==DialogResult.No)
						return;


					// The database row is updated before the list item, so if Update_Satztyp
					// throws, the list still shows the old values.
					BD.Update_Satztyp((int)lvSatztypen.SelectedItems[0].Tag, Satztyp2, tbSatztypInfo.Text.Trim());

					lvSatztypen.SelectedItems[0].Text = DN.KennungSatztyp.ToString() + Satztyp2;
					lvSatztypen.SelectedItems[0].SubItems[1].Text = tbSatztypInfo.Text.Trim();


					// After a change the button switches to delete mode for the still selected
					// row, so the next click asks to delete the row just edited.
					buHinzufügenSatztypen.Enabled = true;
					buHinzufügenSatztypen.Text    = Sprachtools.Translate("Löschen");
					buHinzufügenSatztypen.Tag     = 2;

					break;
				// Löschen
				case 2:  
			
					// Delete confirmation; No leaves the row in place.
					if(MessageBox.Show(this, Sprachtools.Translate("Soll die ausgewählte Zeile wirklich unwiderruflich gelöscht werden?"), Sprachtools.S_Warnung, MessageBoxButtons.YesNo, MessageBoxIcon.Warning)==DialogResult.No)
						return;

					// The row id comes from the list item's Tag; the database row is removed first
					// and the list item only after that call returns.
					BD.Delete_Satztyp((int)lvSatztypen.SelectedItems[0].Tag);

					lvSatztypen.SelectedItems[0].Remove();
					tbSatztyp.Focus();

					break;
			}

			// Reached for every mode that ends with break, and also when Tag holds a value other
			// than 0, 1 or 2; the early returns above never get here.
			tbSatztyp.Text     = "";
			tbSatztypInfo.Text = "";
		}


		// ------------------------------------------------------------
		private void buHinzufügenVerweise_Click(object sender, EventArgs e)
		{
			// Same three-mode scheme as the record types, with the mode kept in the Tag of
			// buHinzufügenVerweise.
			switch((int)buHinzufügenVerweise.Tag)
			{
				// Hinzufügen
				case 0:    
                    // The reference is uppercased before validation, so the check and the stored
                    // value both use capitals; input "abc" is stored as "ABC", shown as
                    // prefix+"ABC" and in the second column as prefix+"abc".
                    string Verweis = tbVerweis.Text.Trim().ToUpper();
					if(!TestString(ref Verweis, DN.KennungVerweis))
						return;

					if(!TestListViewEintrag(Verweis, lvVerweise, DN.KennungVerweis))
						return;

					ListViewItem lvi = lvVerweise.Items.Add(DN.KennungVerweis.ToString() + Verweis);
					lvi.SubItems.Add(DN.KennungVerweis.ToString() + (Verweis.ToLower()));

					// The id returned by Insert_Verweis is kept in Tag for the later update and
					// delete calls.
					lvi.Tag = BD.Insert_Verweis(Verweis);

					tbVerweis.Focus();

					break;
				// Ändern
				case 1:   
                    // The change branch applies the same uppercasing and validation as the add
                    // branch before touching the selected row.
                    string Verweis2 = tbVerweis.Text.Trim().ToUpper();
					if(!TestString(ref Verweis2, DN.KennungVerweis))
						return;
					
					if(!TestListViewEintrag(Verweis2, lvVerweise, DN.KennungVerweis))
						return;
					
					if(MessageBox.Show(this, Sprachtools.Translate("Soll die ausgewählte Zeile wirklich unwiderruflich geändert werden?"), Sprachtools.S_Warnung, MessageBoxButtons.YesNo, MessageBoxIcon.Warning)==DialogResult.No)
						return;


					// Only the id and the new text are passed; the lowercase second column is
					// derived again for the display below.
					BD.Update_Verweis((int)lvVerweise.SelectedItems[0].Tag, Verweis2);

					lvVerweise.SelectedItems[0].Text = DN.KennungVerweis.ToString() + Verweis2;
					lvVerweise.SelectedItems[0].SubItems[1].Text = DN.KennungVerweis.ToString() + (Verweis2.ToLower());


					// As with the record types, the button then stays on delete for the selected
					// row.
					buHinzufügenVerweise.Enabled = true;
					buHinzufügenVerweise.Text    = Sprachtools.Translate("Löschen");
					buHinzufügenVerweise.Tag     = 2;

					break;
				// Löschen
				case 2: 
				
					if(MessageBox.Show(this, Sprachtools.Translate("Soll die ausgewählte Zeile wirklich unwiderruflich gelöscht werden?"), Sprachtools.S_Warnung, MessageBoxButtons.YesNo, MessageBoxIcon.Warning)==DialogResult.No)
						return;

					// The database row is deleted before the list item is removed.
					BD.Delete_Verweis((int)lvVerweise.SelectedItems[0].Tag);

					lvVerweise.SelectedItems[0].Remove();
					tbVerweis.Focus();

					break;
			}

			// Only the reference text box needs clearing, since references have no info field.
			tbVerweis.Text = "";
		}

		
		// ------------------------------------------------------------
		/// <summary>
		/// Definition der Satztypen werden auf syntaktische Fehler überprüft
		/// </summary>
		private void buTestSatzdefinition_Click(object sender, EventArgs e)
		{
			// Called with true from this button; the file-selection and checkbox handlers call
			// TestSatzdefinitionen with false.
			TestSatzdefinitionen(true);
		}

		
		// ------------------------------------------------------------
		private void buSelektionStart_Click(object sender, EventArgs e)
		{
            // The second argument is true in price mode or when DN.AnzahlArtikel exceeds 4000;
            // with 4001 articles it is true even outside price mode, with exactly 4000 it is
            // false.
            int Selektiert = ArtikelSelektierenUndZählen(false, preismodus || DN.AnzahlArtikel>4000, Sprachtools.Translate("Selektion läuft..."));

			// The returned count goes into the message together with "Preisen" or "Artikeln",
			// depending on preismodus.
			MessageBox.Show(this, Sprachtools.Translate("Selektierung von {0} {1} abgeschlossen.",Selektiert.ToString(), preismodus? Sprachtools.Translate("Preisen"): Sprachtools.Translate("Artikeln")), Sprachtools.S_Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}


		// ------------------------------------------------------------
		private void buÜbernehmen_Click(object sender, EventArgs e)
		{
			// Works only with exactly one selected unit row; a row with only its first column gets
			// a second column with the name of the unit chosen in ucEinheit, otherwise the
			// existing second column is overwritten and its Tag set to that unit object.
			if(lvEinheiten.SelectedItems.Count==1)
			{
				if(lvEinheiten.SelectedItems[0].SubItems.Count==1)
				{
					lvEinheiten.SelectedItems[0].SubItems.Add(ucEinheit.WaWiEinheit.Bezeichnung);
				}
				else
				{
					lvEinheiten.SelectedItems[0].SubItems[1].Text = ucEinheit.WaWiEinheit.Bezeichnung;
					lvEinheiten.SelectedItems[0].SubItems[1].Tag  = ucEinheit.WaWiEinheit;
				}
			}
		}


		// ------------------------------------------------------------
		/// <summary>
		/// Kategorien ersetzen
		/// </summary>
		private void buÜbernehmen2_Click(object sender, EventArgs e)
		{
			if(lvKategorien.SelectedItems.Count==1)
			{
				// Slashes are removed from the text box itself before use, so "A/B" becomes "AB"
				// both in the box and in the selected category row.
				tbWarengruppen.Text = tbWarengruppen.Text.Replace("/","");

				// A row with one column gets the replacement as a new second column; otherwise the
				// existing second column is overwritten.
				if(lvKategorien.SelectedItems[0].SubItems.Count==1)
				{
					lvKategorien.SelectedItems[0].SubItems.Add(tbWarengruppen.Text);
				}
				else
				{
					lvKategorien.SelectedItems[0].SubItems[1].Text = tbWarengruppen.Text;
				}
			}
		}


		// ------------------------------------------------------------
		private void buWarengruppenLaden_Click(object sender, EventArgs e)
		{
			// Eine Datei zum Laden aussuchen
			using(OpenFileDialog OFD=new OpenFileDialog())
			{
				// The first filter entry limits the dialog to *.WRG files; the second allows any
				// file.
				OFD.Filter = "Warengruppen File (*.WRG)|*.WRG|Alle Datein (*.*)|*.*";
		
				if(OFD.ShowDialog(this)!=DialogResult.OK)
					return;

				// A missing file is only written to the trace output and no message is shown; the
				// return also skips WarengruppenErsetzen.
				if(!File.Exists(OFD.FileName))
				{
					Trace.WriteLine("FILE not exist. " + OFD.FileName);
					return;
				}

				// The file is loaded while the dialog is still open; WarengruppenErsetzen below
				// runs after the dialog has been disposed and only when this load was reached.
				DN.laden_S_Daten(OFD.FileName);
			}

			WarengruppenErsetzen();
		}


		// ------------------------------------------------------------
		private void cbArtikelSelektiert_CheckedChanged(object sender, EventArgs e)
		{
			// The checkbox state is copied to the tree only when ReferenzNode is set, selected and
			// a leaf (no child nodes), and ReferenzNodeFlag is false.
			if(ReferenzNode!=null && !ReferenzNodeFlag && ReferenzNode.IsSelected && ReferenzNode.Nodes.Count==0)
				ReferenzNode.Checked = cbArtikelSelektiert.Checked;
		}


		// ------------------------------------------------------------
		private void cbBasisartikel_CheckedChanged(object sender, EventArgs e)
		{

		}


		// ------------------------------------------------------------
		private void cbPreis_CheckedChanged(object sender, EventArgs e)
		{
			// Same guard as for cbArtikelSelektiert, so both checkboxes write to the same
			// ReferenzNode.Checked.
			if(ReferenzNode!=null && !ReferenzNodeFlag && ReferenzNode.IsSelected && ReferenzNode.Nodes.Count==0)
				ReferenzNode.Checked = cbPreis.Checked;
		}


		// ------------------------------------------------------------
		private void cbPreisUmrechnen_CheckedChanged(object sender, EventArgs e)
		{
			// The factor text box, the currency box and Umrechnungsfaktor are enabled and disabled
			// together with the conversion checkbox.
			tbUmrechnungsfaktor.Enabled = cbPreisUmrechnen.Checked;
			cobWährung.Enabled = cbPreisUmrechnen.Checked;
			Umrechnungsfaktor.Enabled = cbPreisUmrechnen.Checked;
		}


        // Nur wenn der Benutzerdefinierte - Selektor ausgewählt ist
        // hat  cbSatztypen.Checked eine Bedeutung
        void cbSatztypen_CheckedChanged(object sender, EventArgs e)
        {
            // Writes happen only for a user change with exactly one file selected; while
            // lvDateinamen_SelectedIndexChanged loads a file, savemode is false and nothing is
            // stored.
            if (savemode && lvDateinamen.SelectedItems.Count == 1)
            {
                // The changed df is written back into Tag; if Dateiname is a struct, the cast
                // yields a copy and this write-back is what keeps the list item current.
                Dateiname df = (Dateiname)(lvDateinamen.SelectedItems[0].Tag);
                df.Satztypen = cbSatztypen.Checked;
                BD.Update_Datei(df.ID, df.Satztypen);
                lvDateinamen.SelectedItems[0].Tag = df;


                // Ticking the checkbox passes false to SetBenutzerdefProtected2, clearing it
                // passes true.
                SetBenutzerdefProtected2(!cbSatztypen.Checked);

                DN.SatztypenVerwenden = cbSatztypen.Checked;

                // Both counts are taken before any deletion; if both lists are empty, s stays
                // null, but then the question below is never asked because it needs at least one
                // of them.
                bool SatztypenVorhanden = (lvSatztypen.Items.Count > 0);
                bool VerweiseVorhanden  = (lvVerweise.Items.Count  > 0);

                String s = null;
                
                if(SatztypenVorhanden && VerweiseVorhanden)
                    s = Sprachtools.Translate("Verweis- und Satztypdefinitionen");
                else if(SatztypenVorhanden)
                    s = Sprachtools.Translate("Satztypdefinitionen");
                else if(VerweiseVorhanden)
                    s = Sprachtools.Translate("Verweisdefinitionen");

                // Evt. Satzdefinitionen löschen
                if (!cbSatztypen.Checked && (SatztypenVorhanden | VerweiseVorhanden) && MessageBox.Show(this, Sprachtools.Translate("Sollen alle {0} gelöscht werden?", s), Sprachtools.S_Information, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Every record type is deleted in the database by its Tag id before the list
                    // is cleared, so list and database end up empty together.
                    if (SatztypenVorhanden)
                    {
                        for (int i = 0; i < lvSatztypen.Items.Count; i++)
                            BD.Delete_Satztyp((int)lvSatztypen.Items[i].Tag);
                    
                        lvSatztypen.Items.Clear();
                    }

                    // References are deleted the same way, independently of the record types.
                    if (VerweiseVorhanden)
                    {
                        for (int i = 0; i < lvVerweise.Items.Count; i++) 
                            BD.Delete_Verweis((int)lvVerweise.Items[i].Tag);

                        lvVerweise.Items.Clear();
                    }
                }

                // The definitions are checked again whether or not anything was deleted.
                TestSatzdefinitionen(false);
            }
        }



        // ------------------------------------------------------------
        private void cobPreisFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Both formats are read from the combo indexes and saved together; Convert.ToBoolean
            // turns index 0 into false and any other index into true, so index 1 and also -1 (no
            // selection) both give true.
            if(savemode && lvDateinamen.SelectedItems.Count==1)
            {
                Dateiname df = (Dateiname)(lvDateinamen.SelectedItems[0].Tag);
                df.Preisformat = Convert.ToBoolean(cobPreisFormat.SelectedIndex);
                df.Rabattformat = Convert.ToBoolean(cobRabattFormat.SelectedIndex); 
                BD.Update_Datei(df.ID, df.Preisformat,df.Rabattformat);
                lvDateinamen.SelectedItems[0].Tag = df;
            }
        }


        // ------------------------------------------------------------
        private void cobRabattFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Delegates so that a change of either combo stores both formats in one Update_Datei
            // call.
            cobPreisFormat_SelectedIndexChanged(sender, e);
        }


        // ------------------------------------------------------------
        private void cobTrennzeichen_Leave(object sender, EventArgs e)
        {
            // Unlike the format and checkbox handlers, this one does not check savemode, so it
            // also writes when the combo changes while a file is being loaded.
            if(lvDateinamen.SelectedItems.Count==1)
            {
                // Empty or whitespace-only text shows an error and returns without storing
                // anything.
                if(cobTrennzeichen.Text.Trim()=="")
                {
                    if(MessageBox.Show(this, Sprachtools.Translate("Trennzeichen kann nicht gespeichert werden da es fehlerhaft ist!"), Sprachtools.S_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Error)==DialogResult.OK)
                        return;

                    cobTrennzeichen.Focus();
                    return;
                }
             
                Dateiname df = (Dateiname)(lvDateinamen.SelectedItems[0].Tag);
                // Only the first character of the text is stored, so ";;" is saved as ';'.
                df.Trennzeichen = cobTrennzeichen.Text[0];
                BD.Update_Datei(df.ID, cobTrennzeichen.Text[0]);
                lvDateinamen.SelectedItems[0].Tag = df;
            }
        }

        // ------------------------------------------------------------
        private void cobTrennzeichen_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Picking an entry from the list stores it at once through the same path as leaving
            // the box.
            cobTrennzeichen_Leave(sender, e);
        }


        // ------------------------------------------------------------
        private void Import_Closed(object sender, EventArgs e)
        {
            // Loaded import data is reset when the form closes.
            GeladeneDatenZurücksetzen();
        }
    

        // ------------------------------------------------------------
        /// <summary>
        /// Wird verwendet um die Stammdaten zu importieren
        /// </summary>
        private void ImportWorker(ZephirBackgroundWorker worker, DoWorkEventArgs e)
        {
            // The timer stays off for the whole run; the finally block turns it back on on every
            // exit, including the early returns inside the try.
            TimerThreadManager.DisableTimer();

            // The start time comes from the database connection and appears in every progress
            // text.
            DateTime jetzt = User.Current.Datenbankverbindung.GetDateTime();


            worker.SetText(Sprachtools.Translate("Importierung läuft..."));
            worker.SetMinimum(0);
            // Progress runs from 0 to AnzSelektierteArtikel and is advanced with geprüft.
            worker.SetMaximum(AnzSelektierteArtikel);

            try
            {
                // ------------------------------------------------------------ 
                // Preisimport
                int[] ids = new int[2];
                // ids and idsBasis hold the top-level and second-level ids handed to InsertDB by
                // ref; -1 in the second slot is used where there is no second level.
                int[] idsBasis = new int[2];

                // The three new nodes are replaced right away; tvDaten.Nodes[0] throws if the tree
                // has no nodes.
                TreeNode Basistn        = new TreeNode();
                TreeNode Produktlinientn= new TreeNode();
                TreeNode Produktktn     = new TreeNode();

                Basistn = tvDaten.Nodes[0];

                // In price mode only the top-level nodes are walked through NextNode; child nodes
                // are not visited.
                if(preismodus)
                {
                    while(Basistn!=null)
                    {
                        // Wenn der Benutzer den Import abgebrochen hat ...
                        if(worker.Aborted)
                            return;

                        if(Basistn.Checked)
                        {
                            string Preisformat;

                            // The radio buttons pick the format code passed to updatePreise: "sl"
                            // for supplier and base article, "s" for base article, otherwise "l".
                            if(rbBasisLieferantenartikel.Checked)
                                Preisformat = "sl";
                            else if(rbBasisartikel.Checked)
                                Preisformat = "s";
                            else
                                Preisformat = "l";

                            // Each price is written in its own transaction, so an exception rolls
                            // back only the current price.
                            dbConn.BeginTransaction();
                            updatePreise((Preisobjekt)Basistn.Tag, Preisformat);
                            dbConn.Commit();

                            // Statusbar update
                            geprüft++;
                            // schrittzähler also grows in price mode. Nothing resets it there, so
                            // the subtraction below is skipped in price mode.
                            schrittzähler++;
                            // Progress counts only checked nodes.
                            worker.SetValue(geprüft);
                            worker.SetText(Sprachtools.Translate("Importierung läuft... Beginn: {0}\nImport Preise {1} von {2}", jetzt, geprüft, AnzSelektierteArtikel));
                        }

                        // Unchecked nodes are skipped, but the walk still continues to the next
                        // sibling.
                        Basistn = Basistn.NextNode;
                    } // end while(Basistn!=null)
                }
                else
                {
                    // ------------------------------------------------------------ 
                    // Artikelimport
                    string ErsetzenPunktZeichen = null;

                    // Article mode walks three levels: top node, second-level nodes and their
                    // children; a node without children at the first or second level is itself a
                    // record.
                    while(Basistn!=null)
                    {
                        // These flags make the top and second-level master records be created once
                        // per top node; the second-level flags are reset again whenever the
                        // second-level name changes.
                        bool stammtopanlegen = false;
                        bool stammpflanzenartanlegen = false;
                        bool stammtopanlegenBasis = false;
                        bool stammpflanzenartanlegenBasis = false;
				
                        // ErsetzenPunktZeichen ist der zuletzt verwendet Basisname

                        string BasisEinsetzen = ErsetzeKategorien(Basistn.Text, null);

                        // enthält der Basiseintrag keine -1, so ist er selbst ein Datensatz
                        // es wird dann versucht in der Basisart einen neuen DS mit dem Namen anzulegen
                        if((int)Basistn.Tag!=-1)
                        {
                            // Statusbar update
                            if(Basistn.Checked)
                            {
                                // Wenn der Benutzer den Import abgebrochen hat ...
                                if(worker.Aborted)
                                {
                                    // On abort an open transaction is committed rather than rolled
                                    // back, so records already written in the current package are
                                    // kept.
                                    if(Convert.ToBoolean(dbConn.TransactionLevel))
                                        dbConn.Commit();

                                    return;
                                }

                                // The replacement of the translated word "leer" decides whether
                                // this node is written: if ErsetzeKategorien returns it unchanged,
                                // the node produces no record and no count.
                                BasisEinsetzen = ErsetzeKategorien(Sprachtools.Translate("leer"), null);
                                if(BasisEinsetzen!=Sprachtools.Translate("leer"))
                                {
                                    // Damit der erste Datensatz abgelegt wird
                                    if(schrittzähler==0)
                                        dbConn.BeginTransaction();

                                    // Transactions are opened lazily: one starts only when
                                    // schrittzähler is 0, that is before the first record of each
                                    // package.
                                    if(rbBasisLieferantenartikel.Checked)
                                    {
                                        // In supplier-and-base mode the same data is written
                                        // twice, first as supplier article (true) and then as base
                                        // article (false), each time after selecting the node's
                                        // data with DN.Index.
                                        ids[0] = TopStammAnlegen(BasisEinsetzen, true); // true weil Lieferantenartikel
                                        ids[1] = -1;

                                        // 2007-05-03 Besser ist es nicht direkt auf Daten.Topbaum zu zugreifen
                                        // sondern über die Indexer der Datenhaltung, zur sicherheit wegen Lese und Schreibzugriffen
                                        DN.Index((int)Basistn.Tag);
                                        InsertDB(ref ids, true, true); 

                                        // Wir müssen hier noch einen Basisartikel schreiben
                                        // 2007-05-02 nochmal lesend prüfen ob ids[0] aktuell ist
                                        ids[0] = TopStammAnlegen(BasisEinsetzen, false);
                                        ids[1] = -1;	

                                        DN.Index((int)Basistn.Tag);
                                        InsertDB(ref ids, false, true);
                                    }
                                    else
                                    {
                                        // Otherwise a single write is made, with
                                        // rbBasisartikel.Checked choosing the kind of article for
                                        // both TopStammAnlegen and InsertDB.
                                        ids[0] = TopStammAnlegen(BasisEinsetzen, rbBasisartikel.Checked);
                                        ids[1] = -1;

                                        DN.Index((int)Basistn.Tag);
                                        InsertDB(ref ids, rbBasisartikel.Checked, false); 
                                    }

                                    // variantenid is reset after every record, so the next record
                                    // starts again at 0.
                                    variantenid = 0;

                                    // Statusbar update
                                    geprüft++;
                                    // Package commit: with Paketgröße 50, records 1 to 50 share
                                    // one transaction, the 50th commits it, and the 51st opens a
                                    // new one because schrittzähler is back at 0.
                                    schrittzähler++;
                                    if(schrittzähler==Paketgröße)
                                    {
                                        schrittzähler = 0;
                                        dbConn.Commit();
                                    }

                                    worker.SetValue(geprüft);
                                    worker.SetText(Sprachtools.Translate("Importierung läuft von Stamm {0}\nBeginn: {1}\nImport Artikel {2} von {3}",Basistn.Text, jetzt, geprüft, AnzSelektierteArtikel));
                                }
                            }
                            // A top node that is itself a record has no second level, so the inner
                            // loop is skipped.
                            Produktlinientn = null;
                        }
                        else
                        {
                            // A Tag of -1 marks a grouping node; FirstNode is null if it has no
                            // children, and reading its Text then throws.
                            Produktlinientn = Basistn.FirstNode;
                            ErsetzenPunktZeichen = ErsetzeKategorien(Basistn.Text, Produktlinientn.Text);
                        }

                        while(Produktlinientn!=null)
                        {
                            // The raw node text is compared with the last replaced name; when they
                            // differ, the name is recomputed and the second-level master records
                            // are created again for the next checked child.
                            if(Produktlinientn.Text != ErsetzenPunktZeichen)
                            {
                                ErsetzenPunktZeichen  = ErsetzeKategorien(Basistn.Text, Produktlinientn.Text);
                                stammpflanzenartanlegen = false;
                                stammpflanzenartanlegenBasis = false;
                            }

                            // Children of a second-level node are records; a second-level node
                            // without children is handled in the else branch as a record itself.
                            Produktktn = Produktlinientn.FirstNode;
                            if(Produktktn!=null)
                            {
                                while(Produktktn!=null)
                                {
                                    // Wenn der Benutzer den Import abgebrochen hat ...
                                    if(worker.Aborted)
                                    {
                                        if(Convert.ToBoolean(dbConn.TransactionLevel))
                                            dbConn.Commit();

                                        return;
                                    }

                                    if(Produktktn.Checked)
                                    {
                                        // Ersten Datensatz ablegen
                                        if(schrittzähler==0)
                                            dbConn.BeginTransaction();

                                        if(rbBasisLieferantenartikel.Checked)
                                        {
                                            // The top record is created once per top node and the
                                            // second-level record once per second-level name, and
                                            // their ids are reused for all children below.
                                            if(!stammtopanlegen)
                                            {
                                                ids[0] = TopStammAnlegen(BasisEinsetzen, true); // true für rbBasisLieferantenartikel.Checked
                                                stammtopanlegen = true;
                                            }
                                            if(!stammpflanzenartanlegen)
                                            {
                                                ids[1] = StammAnlegen(BasisEinsetzen, ErsetzenPunktZeichen, true);
                                                stammpflanzenartanlegen = true;
                                            }

                                            DN.Index((int)Produktktn.Tag);
                                            bool hatdatei=false;
                                            // InsertDB runs only if DN.Index left a TopBaum;
                                            // hatdatei records whether anything was written, and
                                            // only then do the counters advance.
                                            if(DN.Daten.TopBaum!=null)
                                            {
                                                InsertDB(ref ids, true, true);
                                                hatdatei = true;
                                            }

                                            // The base article gets its own ids in idsBasis, so
                                            // the supplier ids in ids stay valid for the next
                                            // child.
                                            if(!stammtopanlegenBasis)
                                            {
                                                idsBasis[0] = TopStammAnlegen(BasisEinsetzen, false);
                                                stammtopanlegenBasis = true;
                                            }
                                            if(!stammpflanzenartanlegenBasis)
                                            {
                                                idsBasis[1] = StammAnlegen(BasisEinsetzen, ErsetzenPunktZeichen, false);
                                                stammpflanzenartanlegenBasis = true;
                                            }

                                            DN.Index((int)Produktktn.Tag);
                                            if(DN.Daten.TopBaum!=null)
                                            {
                                                InsertDB(ref idsBasis, false, true);
                                                hatdatei = true;
                                            }
                                            variantenid = 0;

                                            // A child without data is not counted and does not
                                            // move the package counter.
                                            if(hatdatei)
                                            {
                                                geprüft++;

                                                // Statusbar update
                                                schrittzähler++;
                                                if(schrittzähler==Paketgröße)
                                                {
                                                    schrittzähler = 0;
                                                    dbConn.Commit();
                                                }

                                                worker.SetValue(geprüft);
                                                worker.SetText(Sprachtools.Translate("Importierung läuft von Stamm {0}\nBeginn: {1}\nImport Artikel {2} von {3}",Basistn.Text, jetzt, geprüft, AnzSelektierteArtikel));
                                            }
                                            else
                                                hatdatei = true;
                                        }
                                        else
                                        {
                                            // Single-write mode: the same create-once logic, with
                                            // rbBasisartikel.Checked choosing the article kind.
                                            if(!stammtopanlegen)
                                            {
                                                ids[0] = TopStammAnlegen(BasisEinsetzen, rbBasisartikel.Checked);
                                                stammtopanlegen = true;
                                            }
                                            if(!stammpflanzenartanlegen)
                                            {
                                                ids[1] = StammAnlegen(BasisEinsetzen, ErsetzenPunktZeichen, rbBasisartikel.Checked);
                                                stammpflanzenartanlegen = true;
                                            }

                                            DN.Index((int)Produktktn.Tag);
                                            bool hatdatei=false;
                                            if(DN.Daten.TopBaum!=null)
                                            {
                                                InsertDB(ref ids, rbBasisartikel.Checked, false);
                                                hatdatei = true;
                                            }
                                            variantenid = 0;

                                            if(hatdatei)
                                            {
                                                geprüft++;

                                                // Statusbar update
                                                schrittzähler++;
                                                if(schrittzähler==Paketgröße)
                                                {
                                                    schrittzähler = 0;
                                                    dbConn.Commit();
                                                }

                                                worker.SetValue(geprüft);
                                                worker.SetText(Sprachtools.Translate("Importierung läuft von Stamm {0}\nBeginn: {1}\nImport Artikel {2} von {3}",Basistn.Text, jetzt, geprüft, AnzSelektierteArtikel));
                                            }
                                            else
                                                hatdatei=true;

                                        } // End else if(rbBasisLieferantenartikel.Checked)

                                    }// End if(Produktktn.Checked)

                                    Produktktn = Produktktn.NextNode;
                            
                                } // End while(ProduktKategorienTreeNode!=null)
                            }
                            else
                            {
                                // Wenn der Benutzer den Import abgebrochen hat ...
                                if(worker.Aborted)
                                {
                                    if(Convert.ToBoolean(dbConn.TransactionLevel))
                                        dbConn.Commit();

                                    return;
                                }

                                // Produktlinie ohne Unterknoten ist selbst ein Datensatz
                                if(Produktlinientn.Checked)
                                {
                                    // Ersten Datensatz ablegen
                                    if(schrittzähler==0)
                                        dbConn.BeginTransaction();

                                    if(rbBasisLieferantenartikel.Checked)
                                    {
                                        if(!stammtopanlegen)
                                        {
                                            ids[0] = TopStammAnlegen(BasisEinsetzen, true); // true für rbBasisLieferantenartikel.Checked
                                            stammtopanlegen = true;
                                        }

                                        // DN.Index selects the second-level node's own data before
                                        // each InsertDB call.
                                        DN.Index((int)Produktlinientn.Tag);
                                        InsertDB(ref ids, true, true);

                                        if(!stammtopanlegen)
                                        {
                                            ids[0] = TopStammAnlegen(BasisEinsetzen, false);
                                            stammtopanlegen = true;
                                        }

                                        DN.Index((int)Produktlinientn.Tag);
                                        InsertDB(ref ids, false, true);
                                    }
                                    else
                                    {
                                        if(!stammtopanlegen)
                                        {
                                            ids[0] = TopStammAnlegen(BasisEinsetzen, rbBasisartikel.Checked);
                                            stammtopanlegen = true;
                                        }

                                        DN.Index((int)Produktlinientn.Tag);
                                        InsertDB(ref ids, rbBasisartikel.Checked, false);
                                    }

                                    variantenid = 0;

                                    // Statusbar update
                                    geprüft++;
                                    // Counted without a TopBaum check, unlike the child records.
                                    schrittzähler++;
                                    if(schrittzähler==Paketgröße)
                                    {
                                        schrittzähler = 0;
                                        dbConn.Commit();
                                    }

                                    worker.SetValue(geprüft);
                                    worker.SetText(Sprachtools.Translate("Importierung läuft von Stamm {0}\nBeginn: {1}\nImport Artikel {2} von {3}",Basistn.Text, jetzt, geprüft, AnzSelektierteArtikel));
                                }
                            }

                            // After all children of one second-level node the walk moves to its
                            // next sibling.
                            Produktlinientn = Produktlinientn.NextNode;
                            
                        } // End while(ProduktLinienTreeNode!=null)

                        Basistn = Basistn.NextNode;
                    } // End while(BasisTreeNode!=null)
                }


                // Commits the last, partly filled package; TransactionLevel is converted to bool,
                // so any nonzero level counts as open.
                if(Convert.ToBoolean(dbConn.TransactionLevel))
                    dbConn.Commit();
            }
            catch(Exception ex)
            {
                // Rollback undoes only the open package, while packages committed earlier stay in
                // the database.
                dbConn.Rollback();

                fehler = true;
                if(!preismodus)
                    geprüft -= schrittzähler;
                // The exception is not rethrown; the result is left in fehler and fehlertext for
                // the caller to read after the run.
                fehlertext = ex.ToString();
            }
            finally
            {
                TimerThreadManager.EnableTimer();
            }
        }


        private void lvDateinamen_ItemActivate(object sender, EventArgs e)
        {
            // Activating a file row puts its name into the text box and switches the file button
            // to change mode (Tag 1).
            if(lvDateinamen.SelectedItems.Count==1)
            {
                tbDateiname.Text = lvDateinamen.SelectedItems[0].Text;
                buHinzufügenDateiname.Text = Sprachtools.Translate("Ändern");
                buHinzufügenDateiname.Tag  = 1;
            }
        }


        void lvDateinamen_SelectedIndexChanged(object sender, EventArgs e)
        {
            // savemode stays false until the very end, so controls filled by
            // SetBenutzerdefiniertOptionen do not write back to the database through their change
            // handlers.
            savemode = false;
            tbDateiname.Text = "";
            if (lvDateinamen.SelectedItems.Count == 1)
            {
                Dateiname df = (Dateiname)(lvDateinamen.SelectedItems[0].Tag);

                // The file's definitions are loaded from the database before the options and lists
                // are filled.
                BD.Lade_Datei(df.ID);
                SetBenutzerdefProtected1(false);
                SetBenutzerdefiniertOptionen(df);

                // The fields are first unlocked and then the second group is locked again when the
                // file uses no record types.
                if (!cbSatztypen.Checked)
                    SetBenutzerdefProtected2(true);

                AnzeigenSätze();
                AnzeigenSatztypen();
                AnzeigenVerweise();

                buHinzufügenDateiname.Enabled = true;
                buHinzufügenDateiname.Text = Sprachtools.Translate("Löschen");
                buHinzufügenDateiname.Tag = 2;

                tbSatzdefinition.Text = "";
                tbVerweis.Text        = "";
                tbSatztyp.Text        = "";
                tbSatztypInfo.Text    = "";

                // The check runs with false after the three lists have been refilled.
                TestSatzdefinitionen(false);

            }
            else
            {
                // Without exactly one selection the fields are locked, the lists cleared and the
                // file button set to add mode but disabled.
                SetBenutzerdefProtected1(true);
                LöscheBenutzerdefiniertListViews();

                buHinzufügenDateiname.Enabled = false;
                buHinzufügenDateiname.Text = Sprachtools.Translate("Hinzufügen");
                buHinzufügenDateiname.Tag = 0;

                rtSatzdefinitionError.Clear();
            }

            // All three definition buttons fall back to add text and are disabled, whether or not
            // a file is selected.
            buHinzufügenSatzdefinition.Text = Sprachtools.Translate("Hinzufügen");
            buHinzufügenVerweise.Text       = Sprachtools.Translate("Hinzufügen");
            buHinzufügenSatztypen.Text      = Sprachtools.Translate("Hinzufügen");

            buHinzufügenSatzdefinition.Enabled = false;
            buHinzufügenSatztypen.Enabled      = false;
            buHinzufügenVerweise.Enabled       = false;

            // Set on both branches, so later user changes to the settings are stored again.
            savemode = true;
        }
    }
}
