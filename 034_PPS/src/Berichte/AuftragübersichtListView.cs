/*
 * A details-view grid lists production orders, with a fixed block of 23 columns followed by a Soll
 * and an Ist column for each category of type Arbeitsgang returned by Struktur.GetListe(2, …). The
 * constructor builds the columns and assigns each one a sort type; FülleListView then writes one
 * order into an existing row and stores the order object in the row's Tag. UpdateColumn rebuilds
 * only the category columns when the category list changes. Double-clicking a row opens an Eingabe
 * dialog, writes the entered hand-over and return dates to the database and shows them in the row.
 * Column sizing and order changes are passed to the base class to be saved.
 */
using WindowsControlLibrary;
using System;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Strukturen;
using WindowsControlLibrary.Base;
using DatabaseLibrary;
using WindowsControlLibrary.Misc;

namespace PPS.Berichte
{
    class AuftragübersichtListView : ZephirListView
    {

        private ColumnHeader chFANr;
        private ColumnHeader chSollmenge;
        private ColumnHeader chIstMenge;
        private ColumnHeader chFortschritt;
        private ColumnHeader chFremd;
        private ColumnHeader chMusterFA;
        private ColumnHeader chAuftragNummer;
        private ColumnHeader chVerkäufer;
        private ColumnHeader chBearbeiter;
        private ColumnHeader chVersand;
        private ColumnHeader chVersandInfo;
        private ColumnHeader chKunde;
        private ColumnHeader chBezeichnung;
        private ColumnHeader chArtikel;
        private ColumnHeader chBez;
        private ColumnHeader chKurzText;
        private ColumnHeader chVerkauft;
        private ColumnHeader chFertig;
        private ColumnHeader chLiefertermin;
        private ColumnHeader chAbgabe;
        private ColumnHeader chRückgabe;
        private ColumnHeader chFix;
        private ColumnHeader chBegonnen;

        /// <summary>
        /// The category columns in pairs, Soll at even and Ist at odd positions, in the order
        /// Struktur.GetListe returns the categories; UpdateColumn replaces the whole array.
        /// </summary>
        private ColumnHeader[] additionalColumns;
        /// <summary>
        /// One sort type per column, indexed by ColumnHeader.Index, so it must be rebuilt whenever
        /// columns are added or removed.
        /// </summary>
        private ZephirColumnTypes[] colTyp;
        
        public AuftragübersichtListView()
        {
            // Without a current user there is no database connection, so the control is left with
            // no columns, no handler and no saved settings.
            if (User.Current == null) return;
            this.user = User.Current;
            this.dbConn = user.Datenbankverbindung;
            InitListview();
            // Runs after InitListview because it works on columns that must already exist.
            Load_CustomSortColumn(dbConn, false);
        }

        private void InitListview()
        {
            // Each category fills two slots, with i moving by two per pass; for categories A and B
            // the array becomes [A-Soll, A-Ist, B-Soll, B-Ist].
            int i = 0;
            // The array is sized from one call to GetListe and filled from a second call, so both
            // calls must return the same number of entries or the indexing runs out of range.
            this.additionalColumns = new ColumnHeader[2 * Struktur.GetListe(2, StrukturTyp.Arbeitsgang, User.Current).Count];
            foreach (Struktur cat in Struktur.GetListe(2, StrukturTyp.Arbeitsgang, User.Current))
            {
                ColumnHeader soll = new ColumnHeader();
                soll.Name = "ch" + cat.Bezeichnung + "Soll";
                soll.Text = cat.Bezeichnung + "-Soll";
                soll.TextAlign = HorizontalAlignment.Right;
                this.additionalColumns[i] = soll;
                ColumnHeader ist = new ColumnHeader();
                ist.Name = "ch" + cat.Bezeichnung + "Ist";
                ist.Text = cat.Bezeichnung + "-Ist";
                ist.TextAlign = HorizontalAlignment.Right;
                // Pre-increment puts Ist in the odd slot right after its Soll, and the next line
                // moves i on to the following even slot.
                this.additionalColumns[++i] = ist;
                i++;
            }
            this.AllowColumnReorder = true;
            this.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right;
            this.BackColor = SystemColors.Window;
            this.ForeColor = SystemColors.ControlText;
            this.FullRowSelect = true;
            this.GridLines = true;
            this.HideSelection = false;
            this.Location = new Point(0, 18);
            this.Name = "AuftragübersichtListView1";
            this.Protected = false;
            this.Size = new Size(1085, 378);
            this.SpalteAnpassen = true;
            this.TabIndex = 0;
            this.UseCompatibleStateImageBehavior = false;
            this.View = View.Details;
            this.DoubleClick += new EventHandler(this.AuftragübersichtListView1_DoubleClick);
            // Column creation runs last, so the fixed columns are added after the layout
            // properties are set and before SetTypes reads Columns.Count.
            InitColumns();
        }

        /// <summary>
        /// The AddRange order below fixes every column's Index, and that Index is used by SetTypes
        /// and FülleListView. Adding or moving a fixed column also shifts the literal 23 in
        /// SetTypes and the literal 22 in FülleListView.
        /// </summary>
        private void InitColumns()
        {
            this.chFANr = new ColumnHeader();
            this.chAuftragNummer = new ColumnHeader();
            this.chSollmenge = new ColumnHeader();
            this.chIstMenge = new ColumnHeader();
            this.chFortschritt = new ColumnHeader();
            this.chMusterFA = new ColumnHeader();
            this.chFix = new ColumnHeader();
            this.chLiefertermin = new ColumnHeader();
            this.chFertig = new ColumnHeader();
            this.chBegonnen = new ColumnHeader();
            this.chFremd = new ColumnHeader();
            this.chAbgabe = new ColumnHeader();
            this.chRückgabe = new ColumnHeader();
            this.chVerkäufer = new ColumnHeader();
            this.chBearbeiter = new ColumnHeader();
            this.chVersand = new ColumnHeader();
            this.chVersandInfo = new System.Windows.Forms.ColumnHeader();
            this.chKunde = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chArtikel = new System.Windows.Forms.ColumnHeader();
            this.chBez = new System.Windows.Forms.ColumnHeader();
            this.chKurzText = new System.Windows.Forms.ColumnHeader();
            this.chVerkauft = new System.Windows.Forms.ColumnHeader();

            this.chFANr.Text = "FA-Nr.";
            this.chFANr.Width = 80;
            this.chAuftragNummer.Text = "Beleg-Nr.";
            this.chAuftragNummer.TextAlign = HorizontalAlignment.Left;
            this.chAuftragNummer.Width = 80;
            this.chSollmenge.Text = "Stückzahl Soll";
            this.chSollmenge.TextAlign = HorizontalAlignment.Right;
            this.chSollmenge.Width = 80;
            this.chIstMenge.Text = "Stückzahl Ist";
            this.chIstMenge.TextAlign = HorizontalAlignment.Right;
            this.chIstMenge.Width = 80;
            this.chFortschritt.Text = "Fortschritt";
            this.chFortschritt.TextAlign = HorizontalAlignment.Center;
            this.chFortschritt.Width = 80;
            this.chMusterFA.Text = "FA-Muster";
            this.chMusterFA.TextAlign = HorizontalAlignment.Center;
            this.chMusterFA.Width = 80;
            this.chFix.Text = "Liefertermin fix";
            this.chFix.TextAlign = HorizontalAlignment.Center;
            this.chFix.Width = 80;
            this.chLiefertermin.Text = "Liefertermin";
            this.chLiefertermin.TextAlign = HorizontalAlignment.Right;
            this.chLiefertermin.Width = 80;
            this.chFertig.Text = "Fertig am";
            this.chFertig.TextAlign = HorizontalAlignment.Right;
            this.chFertig.Width = 80;
            this.chBegonnen.Text = "Begonnen";
            this.chBegonnen.TextAlign = HorizontalAlignment.Center;
            this.chBegonnen.Width = 80;
            this.chFremd.Text = "Fremdleistung";
            this.chFremd.TextAlign = HorizontalAlignment.Center;
            this.chFremd.Width = 80;
            this.chAbgabe.Text = "Abgabetermin";
            this.chAbgabe.TextAlign = HorizontalAlignment.Right;
            this.chAbgabe.Width = 112;
            this.chRückgabe.Text = "Rückgabetermin";
            this.chRückgabe.TextAlign = HorizontalAlignment.Right;
            this.chRückgabe.Width = 112;
            this.chVerkäufer.Text = "Verkäufer";
            this.chVerkäufer.Width = 112;
            // Only this header is passed through the PPS translation lookup; the other captions
            // are fixed German strings.
            this.chBearbeiter.Text = WindowsControlLibrary.Globalization.Sprachtools.TranslateDom(WindowsControlLibrary.Globalization.Domain.PPS, "Bearbeiter");
            this.chBearbeiter.Width = 112;
            this.chVersand.Text = "Versandart";
            this.chVersand.Width = 112;
            this.chVersandInfo.Text = "Versand-Info";
            this.chVersandInfo.Width = 112;
            this.chKunde.Text = "Kunden-Nr.";
            this.chKunde.Width = 112;
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 112;
            this.chArtikel.Text = "Artikel-Nr";
            this.chArtikel.Width = 80;
            this.chBez.Text = "Artikelbezeichnung";
            this.chBez.Width = 112;
            this.chKurzText.Text = "Kurztext";
            this.chKurzText.Width = 112;
            this.chVerkauft.Text = "Verkaufte Menge";
            this.chVerkauft.TextAlign = HorizontalAlignment.Right;
            this.chVerkauft.Width = 80;
            this.Columns.AddRange(new ColumnHeader[] { this.chFANr, this.chAuftragNummer, this.chSollmenge, this.chIstMenge, this.chFortschritt, this.chMusterFA, this.chFix, this.chLiefertermin, this.chFertig, this.chBegonnen, this.chFremd, this.chAbgabe, this.chRückgabe, this.chVerkäufer, this.chBearbeiter, this.chVersand, this.chVersandInfo, chKunde, chBezeichnung, chArtikel, chBez, chKurzText, chVerkauft});
            // The category columns always follow the 23 fixed columns, so the first of them has
            // Index 23.
            this.Columns.AddRange(this.additionalColumns); 
            SetTypes();
        }

        private void SetTypes()
        {
            // The array size includes the category columns, so this must run after they are added
            // to Columns.
            colTyp = new ZephirColumnTypes[this.Columns.Count];
            // Identifier-like columns (order number, customer number, article number) use Text.
            // Dates use the _Datum variant, whole counts use the _0Dez variant, and the rest use
            // plain n_Sortierung.
            colTyp[this.chFANr.Index] = ZephirColumnTypes.Text;
            colTyp[this.chAuftragNummer.Index] = ZephirColumnTypes.n_Sortierung;
            colTyp[this.chSollmenge.Index] = ZephirColumnTypes.n_Sortierung_0Dez;
            colTyp[this.chIstMenge.Index] = ZephirColumnTypes.n_Sortierung_0Dez;
            colTyp[this.chFortschritt.Index] = ZephirColumnTypes.n_Sortierung;
            colTyp[this.chMusterFA.Index] = ZephirColumnTypes.n_Sortierung;
            colTyp[this.chFix.Index] = ZephirColumnTypes.n_Sortierung;
            colTyp[this.chLiefertermin.Index] = ZephirColumnTypes.n_Sortierung_Datum;
            colTyp[this.chFertig.Index] = ZephirColumnTypes.n_Sortierung_Datum;
            colTyp[this.chBegonnen.Index] = ZephirColumnTypes.n_Sortierung;
            colTyp[this.chFremd.Index] = ZephirColumnTypes.n_Sortierung;
            colTyp[this.chAbgabe.Index] = ZephirColumnTypes.n_Sortierung_Datum;
            colTyp[this.chRückgabe.Index] = ZephirColumnTypes.n_Sortierung_Datum;
            colTyp[this.chVerkäufer.Index] = ZephirColumnTypes.n_Sortierung;
            colTyp[this.chBearbeiter.Index] = ZephirColumnTypes.n_Sortierung;
            colTyp[this.chVersand.Index] = ZephirColumnTypes.n_Sortierung;
            colTyp[this.chVersandInfo.Index] = ZephirColumnTypes.n_Sortierung;
            colTyp[this.chKunde.Index] = ZephirColumnTypes.Text;
            colTyp[this.chBezeichnung.Index] = ZephirColumnTypes.n_Sortierung;
            colTyp[this.chArtikel.Index] = ZephirColumnTypes.Text;
            colTyp[this.chBez.Index] = ZephirColumnTypes.n_Sortierung;
            colTyp[this.chKurzText.Index] = ZephirColumnTypes.n_Sortierung;
            colTyp[this.chVerkauft.Index] = ZephirColumnTypes.n_Sortierung_0Dez;
            // 23 is the number of fixed columns added in InitColumns, so every category Soll and
            // Ist column gets the whole-number type.
            for (int i = 23; i < this.Columns.Count; i++)
            {
                colTyp[i] = ZephirColumnTypes.n_Sortierung_0Dez;
            }
            base.SetColumnTypes(colTyp);
        }

        /// <summary>
        /// The row must already hold at least one subitem per column, because every cell is written
        /// by index and a short SubItems collection throws. Kategorien must enumerate in the same
        /// order as the categories used to build the extra columns, because cells are matched to
        /// columns only by position.
        /// </summary>
        public void FülleListView(ListViewItem lvi, LightWeightFertigungsauftragÜbersicht auftrag, LadenModus modus, System.Collections.Generic.Dictionary<int, Struktur> Kategorien, int zeitspanne)
        {
            // A null row or order is ignored without any error.
            if (lvi == null || auftrag == null) return;
            lvi.SubItems[chFANr.Index].Text = auftrag.fa.VolleNummer;
            // Quantities are shown as whole numbers with Convert.ToInt32, without decimals.
            lvi.SubItems[chSollmenge.Index].Text = Convert.ToInt32(auftrag.fa.Sollmenge.Wert).ToString();
            lvi.SubItems[chIstMenge.Index].Text = Convert.ToInt32(auftrag.istMenge.Wert).ToString();
            // The "n2" format uses the current culture, so a status of 42.5 shows as 42.50% or
            // 42,50% depending on the culture.
            lvi.SubItems[chFortschritt.Index].Text = auftrag.fa.HauptPosition.StatusProzent.ToString("n2") + "%";
            lvi.SubItems[chMusterFA.Index].Text = auftrag.fa.IstMuster ? "X" : "";
            lvi.SubItems[chFix.Index].Text = auftrag.istFix ? "X" : "";
            lvi.SubItems[chAuftragNummer.Index].Text = (auftrag.BelegNummer != null) ? auftrag.BelegNummer : "";
            lvi.SubItems[chVerkäufer.Index].Text = (auftrag.Verkäufer != null) ? auftrag.Verkäufer : "";
            lvi.SubItems[chBearbeiter.Index].Text = (auftrag.Bearbeiter != null) ? auftrag.Bearbeiter : "";
            lvi.SubItems[chKunde.Index].Text = (auftrag.KundenNummer != null) ? auftrag.KundenNummer : "";
            lvi.SubItems[chBezeichnung.Index].Text = (auftrag.KundenBez != null) ? auftrag.KundenBez : "";
            // When there is no delivery date, the cell's text and colour are left as they were.
            // When there is one, BerichtAuftrag.anzeigeFarbe picks the background from that date
            // and the zeitspanne argument.
            if (auftrag.Liefertermin != null)
            {
                lvi.SubItems[chLiefertermin.Index].Text = auftrag.Liefertermin.Date.ToShortDateString();
                lvi.SubItems[chLiefertermin.Index].BackColor = BerichtAuftrag.anzeigeFarbe(auftrag.Liefertermin.Date, zeitspanne);
            }
            lvi.SubItems[chVersand.Index].Text = (auftrag.VersandArt != null) ? auftrag.VersandArt : "";
            lvi.SubItems[chVersandInfo.Index].Text = (auftrag.VersandInfo != null) ? auftrag.VersandInfo : "";
            lvi.SubItems[chArtikel.Index].Text = (auftrag.ArtNummer != null) ? auftrag.ArtNummer : "";
            lvi.SubItems[chBez.Index].Text = (auftrag.ArtBez != null) ? auftrag.ArtBez : "";
            lvi.SubItems[chVerkauft.Index].Text = (auftrag.verkauft != null) ? Convert.ToInt32(auftrag.verkauft.Wert).ToString() : "";
            // The short text is stored as RTF and is turned into plain text for the cell.
            lvi.SubItems[chKurzText.Index].Text = (auftrag.kurztext != null) ? Converter.ConvertRtfToText(auftrag.kurztext) : "";
            if (auftrag.fa.WunschFertig != null)
            {
                lvi.SubItems[chFertig.Index].Text = auftrag.fa.WunschFertig.Date.ToShortDateString();
                lvi.SubItems[chFertig.Index].BackColor = BerichtAuftrag.anzeigeFarbe(auftrag.fa.WunschFertig.Date, zeitspanne);
            }
            lvi.SubItems[chBegonnen.Index].Text = (auftrag.begonnen) ? "X" : "";
            // A started order is marked with X on light green; an order not yet started has an
            // empty cell on red, so the colour is set in both cases.
            lvi.SubItems[chBegonnen.Index].BackColor = (auftrag.begonnen) ? System.Drawing.Color.LightGreen : System.Drawing.Color.Red;
            lvi.SubItems[chFremd.Index].Text = (auftrag.fapFremd != null) ? "X" : "";
            // Only the Lade and Aktualisiere modes read the dates from temTerminen; every other
            // mode shows the dates already held on the order object.
            if (modus == LadenModus.Aktualisiere || modus == LadenModus.Lade)
            {
                using (IDataReaderEx rec = User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM temTerminen WHERE AuftragID =" + auftrag.fa.ID.ToString()))
                {
                    // Only the first row for the order is used. A column that is DBNull in that
                    // row leaves its cell unchanged and does not overwrite the date on the order
                    // object.
                    if (rec.Read())
                    {
                        if (!rec.IsDBNull("dateAbgabe"))
                        {
                            lvi.SubItems[chAbgabe.Index].Text = rec.GetDateTime("dateAbgabe").ToShortDateString();
                            // The value read is also copied onto the order, so a later fill in
                            // another mode shows the same date without reading the table again.
                            auftrag.abgabetermin = rec.GetDateTime("dateAbgabe");
                        }
                        if (!rec.IsDBNull("dateRueckgabe"))
                        {
                            lvi.SubItems[chRückgabe.Index].Text = rec.GetDateTime("dateRueckgabe").ToShortDateString();
                            auftrag.rückgabetermin = rec.GetDateTime("dateRueckgabe");
                        }
                        // Set whenever a row exists, even if both date columns in it are null.
                        auftrag.termineeingegeben = true;
                    }
                    else
                    {
                        // With no stored row, a missing or empty date on the object shows as an
                        // empty cell.
                        lvi.SubItems[chAbgabe.Index].Text = (auftrag.abgabetermin != null && !auftrag.abgabetermin.IsNull) ? auftrag.abgabetermin.Date.ToShortDateString() : "";
                        lvi.SubItems[chRückgabe.Index].Text = (auftrag.rückgabetermin != null && !auftrag.rückgabetermin.IsNull) ? auftrag.rückgabetermin.Date.ToShortDateString() : "";
                    }
                }
            }
            else
            {
                lvi.SubItems[chAbgabe.Index].Text = (auftrag.abgabetermin != null && !auftrag.abgabetermin.IsNull) ? auftrag.abgabetermin.Date.ToShortDateString() : "";
                lvi.SubItems[chRückgabe.Index].Text = (auftrag.rückgabetermin != null && !auftrag.rückgabetermin.IsNull) ? auftrag.rückgabetermin.Date.ToShortDateString() : "";
            }
            // i starts at 1, so 22 + i is 23, the first category column. Each pass writes Soll
            // then Ist and moves i on by two: the second category lands at 25 and 26.
            int i = 1;
            foreach (System.Collections.Generic.KeyValuePair<int, Struktur> cat in Kategorien)
            {
                // Soll and Ist times are looked up by the category's StrukturID, not by its
                // position in the dictionary.
                lvi.SubItems[22+i].Text = Convert.ToInt32(auftrag.kategorienSollZeit[cat.Value.StrukturID]).ToString();
                lvi.SubItems[22+ i + 1].Text = Convert.ToInt32(auftrag.kategorienIstZeit[cat.Value.StrukturID]).ToString();
                i += 2;
            }
            // The Tag holds the order object, which the double-click handler casts back and
            // searches for with FindByTag.
            lvi.Tag = auftrag;
            // The base sort runs again after every row that is filled, so filling many rows sorts
            // once per row.
            SortBy();
        }
        
        /// <summary>
        /// -2 is the WinForms width value that autosizes a column to fit its header. Columns
        /// already at width 0 stay hidden, and Kurztext keeps its width because its plain text can
        /// be long.
        /// </summary>
        public void SpaltengrößenAnpassen()
        {
            foreach (ColumnHeader col in this.Columns)
            {
                if (col != this.chKurzText && col.Width > 0)
                {
                    col.Width = -2;
                }
            }
        }

        /// <summary>
        /// Used when the category list may have changed; the fixed columns and their rows' cell
        /// values are not touched.
        /// </summary>
        public void UpdateColumn()
        {
            // Each column is removed at its current Index, which the collection recomputes after
            // every removal, so the loop removes exactly these headers.
            foreach (ColumnHeader col in this.additionalColumns)
            {
                this.Columns.RemoveAt(col.Index);
            }
            int i = 0;
            // The new set is built from a fresh GetListe call in the same way as in InitListview,
            // so the new columns again start at Index 23.
            this.additionalColumns = new ColumnHeader[2 * Struktur.GetListe(2,StrukturTyp.Arbeitsgang, User.Current).Count];
            foreach (Struktur cat in Struktur.GetListe(2, StrukturTyp.Arbeitsgang, User.Current))
            {
                ColumnHeader soll = new ColumnHeader();
                soll.Name = "ch" + cat.Bezeichnung + "Soll";
                soll.Text = cat.Bezeichnung + "-Soll";
                soll.TextAlign = HorizontalAlignment.Right;
                this.additionalColumns[i] = soll;
                ColumnHeader ist = new ColumnHeader();
                ist.Name = "ch" + cat.Bezeichnung + "Ist";
                ist.Text = cat.Bezeichnung + "-Ist";
                ist.TextAlign = HorizontalAlignment.Right;
                this.additionalColumns[++i] = ist;
                i++;
            }
            this.Columns.AddRange(this.additionalColumns);
            // The loaded-settings state is reset before the column layout is applied again, so
            // that step also covers the new columns.
            base.ResetUserSettingsLoaded();
            base.SetListViewColumns();
            // Runs last because the sort-type array is sized from the column count after the new
            // columns are added.
            SetTypes();
        }

        /// <summary>
        /// Every reorder the user makes is saved at once through the base class.
        /// </summary>
        protected override void OnColumnOrderChanged()
        {
            base.SaveListViewColumns();
        }

        /// <summary>
        /// The base adjustment runs first, then the autosize above, and the resulting widths are
        /// saved last.
        /// </summary>
        protected override void Spalten_Anpassen(object sender, EventArgs e)
        {
            base.Spalten_Anpassen(sender, e);
            SpaltengrößenAnpassen();
            base.SaveListViewColumns();
        }

        /// <summary>
        /// Does nothing when no row is selected. Any failure, including a Tag that is not an order
        /// object, or a dialog or database error, is shown in a message box and not passed on.
        /// </summary>
        private void AuftragübersichtListView1_DoubleClick(object sender, EventArgs e)
        {
            if (this.SelectedItems.Count != 0)
            {
                try
                {
                    LightWeightFertigungsauftragÜbersicht lwfa = (LightWeightFertigungsauftragÜbersicht)this.SelectedItems[0].Tag;
                    if (lwfa != null)
                    {
                        using (Eingabe dlg = new Eingabe(lwfa))
                        {
                            if (dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                            {
                                // The row is looked up again by its Tag, and the cells are written
                                // only if it is found. The database update runs in either case.
                                ListViewItem lvi = FindByTag(lwfa);
                                // The dates go to fertigungsauftragberichtliste with
                                // bTerminEingegeben set to 1, keyed by the order's id.
                                // FülleListView reads them from temTerminen by AuftragID.
                                User.Current.Datenbankverbindung.nonquery("UPDATE fertigungsauftragberichtliste SET dateAbgabe="
                                    + DbTools.DateToDBValue(dlg.abgabe) + ", dateRueckgabe=" + DbTools.DateToDBValue(dlg.rückgabe) + ", bTerminEingegeben = 1 WHERE AuftragID = " + lwfa.id.ToString());
                                if (lvi != null)
                                {
                                    // Only the cells change here. The abgabetermin and
                                    // rückgabetermin fields on the order object keep their earlier
                                    // values, so a fill in a mode that does not read the table
                                    // shows those values.
                                    lvi.SubItems[chAbgabe.Index].Text = (dlg.abgabe != null) ? dlg.abgabe.Date.ToShortDateString() : "";
                                    lvi.SubItems[chRückgabe.Index].Text = (dlg.rückgabe != null) ? dlg.rückgabe.Date.ToShortDateString() : "";
                                }
                            }
                        }
                    }
                } catch (Exception ex)
                {
                    MessageBox.Show(this.FindForm(), ex.Message);
                }
            }
        }
    }
}
