/*
 * Extends HistorieMaske with a picker for one article, a production-order picker and five
 * checkboxes that filter by order status or by technologies. The checkbox states become a
 * status-ID array, which goes both to the order picker and, through getBelegPositionGenerator,
 * into the search. Checkbox states are read from per-user settings when the constructor finishes
 * and written back when the window handle is destroyed. The suspendSearch flag lets the change
 * handlers set checkboxes in code without each change starting its own reload; updateData then
 * rebuilds the list through UpdateAnzeige. A production-order column and a context menu let the
 * user open the order behind a listed document.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using PPS.Fertigungsaufträge;
using WaWi.Artikel.Artikelstamm;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;
using IPPSFremdleistungHistorieMaske = WaWi.Artikel.Artikelstamm.IPPSFremdleistungHistorieMaske;


namespace PPS.Produktionsartikel
{
    public class FremdleistungArtikelHistorieMaske : HistorieMaske, IPPSFremdleistungHistorieMaske
    {
        #region Fields
        /// <summary>
        /// Backing field for the overridden Variante property; it is set only through that setter
        /// or LadenProdArtDaten.
        /// </summary>
        private Artikel variante;
        /// <summary>
        /// Um Suchvorgang während derInits zu verhindern
        /// </summary>
        private bool suspendSearch;
        #endregion Fields

        #region Controls
        private System.ComponentModel.IContainer components;

        private WindowsControlLibrary.BaseControls.ZephirLabel lbFlArtikel;
        private PPS.Fertigungsaufträge.FertigungsauftragPicker ucFAuftrag;
        private WindowsControlLibrary.BaseControls.ZephirLabel laFA;
        private System.Windows.Forms.CheckBox cbAbgeschlossen;
        private System.Windows.Forms.CheckBox cbAusgesteuert;
        private System.Windows.Forms.CheckBox cbEingesteuert;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
        private System.Windows.Forms.ColumnHeader chFAuftrag;
        private ContextMenu kontextMenü;
        private MenuItem miFAöffnen;
        private CheckBox cbTechnologien;
        private CheckBox cbAndere;
        private WaWi.Artikel.Artikelstamm.FremdleistungsPicker ucFlArtikel;
        #endregion Controls
        #region Constructors
        /// <summary>
        /// When there is no current user the constructor stops after InitializeComponent, so the
        /// extra column, the context menu and the saved settings are all skipped.
        /// </summary>
        public FremdleistungArtikelHistorieMaske()
            : base(true)
        {
            InitializeComponent();

            if (User.Current == null)
                return;

            // The order column is appended after the base columns; lvBelege_QueryItem and
            // miFAöffnen_Click find it through chFAuftrag.Index, not a fixed position.
            chFAuftrag = new System.Windows.Forms.ColumnHeader();
            chFAuftrag.Text = Sprachtools.Translate("Fertigungsauftrag");
            lvBelege.Columns.Add(chFAuftrag);
            // A width of zero hides these four columns while leaving them in the list view.
            chSTLEinzelpreis.Width = 0;
            chSTLGesamtpreis.Width = 0;
            chSTLPOS.Width = 0;
            chStlNummer.Width = 0;

            miFAöffnen = new MenuItem();
            miFAöffnen.Index = 0;
            miFAöffnen.Text = Sprachtools.Translate("Fertigungsauftrag öffnen");
            miFAöffnen.Click += new EventHandler(miFAöffnen_Click);
            kontextMenü = new ContextMenu();
            kontextMenü.MenuItems.Add(miFAöffnen);
            lvBelege.ContextMenu = kontextMenü;

            ucFlArtikel.KundenkatalogVerwenden = WaWi.Artikel.Kundenkatalog.KundenkatalogVerwenden.NeinDurchsuchen;

            dateBis.ZephirValue = null;
            dateVon.ZephirValue = null;
            isArtikel = true;
            suspendSearch = false;
            // extended is set to true only so the buErweit_Click call below flips it to false, so
            // the mask opens collapsed at a height of 98.
            extended = true;
            // At this point the checkboxes still hold their designer defaults (eingesteuert,
            // ausgesteuert and andere checked), so the picker gets the Eingesteuert, Ausgesteuert,
            // Erstellt, Terminiert and Disponiert IDs.
            ucFAuftrag.SuchStatus = SuchStatus;

            buErweit_Click(null, null);

            // Settings are loaded after suspendSearch is cleared, so each checkbox whose stored
            // value differs from its designer default raises CheckedChanged and runs
            // HandleCheckboxCheckChanged.
            BenutzerEinstellungenLaden();
        }
        #endregion Constructors
        #region Properties
        protected override Artikel Variante
        {
            get { return variante; }
            set { variante = value; }
        }

        /// <summary>
        /// Counts all five checkboxes, including cbTechnologien, which SuchStatus ignores.
        /// </summary>
        protected bool NoCheckBoxChecked
        {
            get
            {
                return !cbEingesteuert.Checked
                    && !cbAusgesteuert.Checked
                    && !cbAbgeschlossen.Checked
                    && !cbAndere.Checked
                    && !cbTechnologien.Checked;
            }
        }

        /// <summary>
        /// Maps the four status checkboxes to order-status IDs; cbTechnologien plays no part here.
        /// </summary>
        protected int[] SuchStatus
        {
            get
            {
                // With all four checked, an empty array is returned rather than the six IDs.
                if (cbEingesteuert.Checked
                    && cbAusgesteuert.Checked
                    && cbAbgeschlossen.Checked
                    && cbAndere.Checked)
                    return new int[0];

                // The array holding only -1 can occur only when cbTechnologien is the sole checked
                // box, because HandleCheckboxCheckChanged never lets all five be unchecked.
                if (!cbEingesteuert.Checked
                    && !cbAusgesteuert.Checked
                    && !cbAbgeschlossen.Checked
                    && !cbAndere.Checked)
                    return new int[] { -1 };

                List<int> iS = new List<int>();

                if (cbEingesteuert.Checked)
                    iS.Add(FertigungsauftragStatus.Eingesteuert.ID);
                if (cbAusgesteuert.Checked)
                    iS.Add(FertigungsauftragStatus.Ausgesteuert.ID);
                if (cbAbgeschlossen.Checked)
                    iS.Add(FertigungsauftragStatus.Abgeschlossen.ID);
                // One checkbox adds three IDs; for example, with only abgeschlossen and andere
                // checked the result is Abgeschlossen, Erstellt, Terminiert and Disponiert.
                if (cbAndere.Checked)
                {
                    iS.Add(FertigungsauftragStatus.Erstellt.ID);
                    iS.Add(FertigungsauftragStatus.Terminiert.ID);
                    iS.Add(FertigungsauftragStatus.Disponiert.ID);
                }
                return iS.ToArray();
            }
        }
        #endregion Properties
        #region Methods
        /// <summary>
        /// Keys are scoped by GetType(); the defaults that apply when nothing is stored are true,
        /// true, false, true, false and true.
        /// </summary>
        private void BenutzerEinstellungenLaden()
        {
            cbEingesteuert.Checked =
                User.Current.GetBoolValue(GetType(), "cbEingesteuert", true);
            cbAusgesteuert.Checked =
                User.Current.GetBoolValue(GetType(), "cbAusgesteuert", true);
            cbAbgeschlossen.Checked =
                User.Current.GetBoolValue(GetType(), "cbAbgeschlossen", false);
            cbAndere.Checked =
                User.Current.GetBoolValue(GetType(), "cbAndere", true);
            cbTechnologien.Checked =
                User.Current.GetBoolValue(GetType(), "cbTechnologien", false);
            // The key "cbNurOffene" differs from the control name and must match the key in
            // BenutzerEinstellungenSpeichern.
            cbOffeneBelege.Checked =
                User.Current.GetBoolValue(GetType(), "cbNurOffene", true);
        }

        /// <summary>
        /// Writes under exactly the keys that BenutzerEinstellungenLaden reads.
        /// </summary>
        private void BenutzerEinstellungenSpeichern()
        {
            User.Current.SetBoolValue(GetType(), "cbEingesteuert", cbEingesteuert.Checked);
            User.Current.SetBoolValue(GetType(), "cbAusgesteuert", cbAusgesteuert.Checked);
            User.Current.SetBoolValue(GetType(), "cbAbgeschlossen", cbAbgeschlossen.Checked);
            User.Current.SetBoolValue(GetType(), "cbAndere", cbAndere.Checked);
            User.Current.SetBoolValue(GetType(), "cbTechnologien", cbTechnologien.Checked);
            User.Current.SetBoolValue(GetType(), "cbNurOffene", cbOffeneBelege.Checked);
        }

        protected override BelegPositionGenerator getBelegPositionGenerator(bool Zusammenfassung)
        {
            // If no document type is selected, Eingangsrechnung is used.
            BelegTyp bt = cobBelegArt.SelectedItem == null ? BelegTyp.Eingangsrechnung : ((BelegTypWrapper)cobBelegArt.SelectedItem).BelegTyp;

            // When no production order is picked, 0 is passed as the order ID; the status array
            // and the technologies flag are read fresh on each call.
            return new BelegPositionGenerator(bereich, Projekt, bt, DateVon, DateBis, GeschäftspartnerGruppe, ArtikelGruppe, Artikel, ucFlArtikel.Artikel, Stückliste, Geschäftspartner, cbOffeneBelege.Checked, cbStückliste.Checked, isArtikel, true, ucFAuftrag.Fertigungsauftrag == null ? 0 : ucFAuftrag.Fertigungsauftrag.ID, SuchStatus, cbTechnologien.Checked, Zusammenfassung);
        }

        /// <summary>
        /// Only stores the variant; no reload is started.
        /// </summary>
        public void LadenProdArtDaten(Artikel AktuelleVariante)
        {
            variante = AktuelleVariante;
        }

        /// <summary>
        /// Ermittelt wasa aktuell für Suchkriterien gelten und prüft ob die Auswhal immer titgendeine checkBox checked haben muss und speichert die Auswahl
        /// </summary>
        private void HandleCheckboxCheckChanged(CheckBox cb)
        {
            // Changes made to Checked inside this method or in ucFAuftrag_AuswahlGeändert re-enter
            // here and return at once.
            if (suspendSearch)
                return;

            suspendSearch = true;

            // Re-checking the box the user just cleared keeps at least one of the five checked;
            // the re-entrant event this raises is absorbed by the flag.
            if (NoCheckBoxChecked)
                cb.Checked = true;

            ucFAuftrag.SuchStatus = SuchStatus;
            // The flag is cleared before updateData so that updateData does not count the search
            // as suspended.
            suspendSearch = false;

            updateData(null, null);

            // A second UpdateAnzeige(true) call follows only when an article has been chosen.
            if (ucFlArtikel.Artikel != null)
                UpdateAnzeige(true);
        }
        #endregion Methods
        #region Eventhandler
        /// <summary>
        /// Each call toggles the state: expanded gives a height of 154, so gbPositionen.Top is 162,
        /// and collapsed gives 98, so Top is 106.
        /// </summary>
        protected override void buErweit_Click(object sender, EventArgs e)
        {
            extended = !extended;
            ///Control wird erweitert bzw. weder verringert
            if (extended)
            {
                gbAnzeigeoptionen.Height = 154;
                gbPositionen.Top = gbAnzeigeoptionen.Height + 8;
                buErweit.Text = Sprachtools.Translate("Verringern");
                buErweit.ImageIndex = 1;
            }
            ///Control wird verringert oder weder erweitert
            else
            {
                gbAnzeigeoptionen.Height = 98;
                gbPositionen.Top = gbAnzeigeoptionen.Height + 8;
                buErweit.Text = Sprachtools.Translate("Erweitern");
                buErweit.ImageIndex = 0;
            }

            ///Sichtbarkeit der Komponnten in gbEin/Ausg anpassen
            lbLieferantenKat.Visible = extended;
            ucGruppe.Visible = extended;

            cbEingesteuert.Visible = extended;
            cbAusgesteuert.Visible = extended;
            cbAbgeschlossen.Visible = extended;
            cbAndere.Visible = extended;
            cbTechnologien.Visible = extended;
            // The visibility of cbOffeneBelege depends on its Protected flag, not on the expanded
            // state.
            cbOffeneBelege.Visible = !cbOffeneBelege.Protected;


            // Refresh and PerformLayout apply the new heights and positions immediately.
            this.Refresh();
            PerformLayout();
        }

        private void cbAbgeschlossen_CheckedChanged(object sender, EventArgs e)
        {
            HandleCheckboxCheckChanged(cbAbgeschlossen);
        }

        private void cbAndere_CheckedChanged(object sender, EventArgs e)
        {
            HandleCheckboxCheckChanged(cbAndere);
        }

        private void cbAusgesteuert_CheckedChanged(object sender, EventArgs e)
        {
            HandleCheckboxCheckChanged(cbAusgesteuert);
        }

        private void cbEingesteuert_CheckedChanged(object sender, EventArgs e)
        {
            HandleCheckboxCheckChanged(cbEingesteuert);
        }

        private void cbTechnologien_CheckedChanged(object sender, EventArgs e)
        {
            HandleCheckboxCheckChanged(cbTechnologien);
        }

        protected override void lvBelege_QueryItem(ListViewItem lvi, DataRecordEx rd)
        {
            base.lvBelege_QueryItem(lvi, rd);
            // Rows without eArt keep a null Tag in the order cell, which miFAöffnen_Click reports
            // as a document with no order.
            if (!rd.IsDBNull("eArt"))
            {
                // The cell text is the order-type code followed directly by the order number.
                lvi.SubItems[chFAuftrag.Index].Text =
                    FertigungsauftragArt.GetAuftragArtKürzel(rd.GetInt32("eArt"))
                    + rd.GetNullsafeString("aAuftragNummer");
                // The Tag holds the order ID and is cast back to int when the order is opened.
                lvi.SubItems[chFAuftrag.Index].Tag = rd.GetNullsafeInt("auftragID");
            }
        }

        private void miFAöffnen_Click(object sender, EventArgs e)
        {
            if (lvBelege.SelectedItems.Count > 0)
            {
                // Only the first selected row is checked for an order.
                if (lvBelege.SelectedItems[0].SubItems[chFAuftrag.Index].Tag == null)
                {
                    MessageBox.Show(
                           this,
                           Sprachtools.Translate("Diesem Beleg ist kein Fertigungsauftrag zugeordnet."),
                           Sprachtools.S_Achtung,
                           MessageBoxButtons.OK,
                           MessageBoxIcon.Information);

                    return;
                }

                try
                {
                    Fertigungsauftrag fa;
                    int FAuftragID = (int)lvBelege.SelectedItems[0].SubItems[chFAuftrag.Index].Tag;
                    // The order already loaded in the picker is reused when the IDs match;
                    // otherwise the order is built from its ID.
                    if (ucFAuftrag.AuftragID == FAuftragID)
                    {
                        fa = ucFAuftrag.Fertigungsauftrag;
                    }
                    else
                    {
                        fa = new Fertigungsauftrag(FAuftragID);
                    }
                    // Edit mode is requested before the edit form opens; any exception from
                    // loading, locking or opening goes to ZephirEvents.Notification.
                    fa.QueryEditmode();
                    MdiHelper.AddChild(new FertigungsauftragEditForm(fa));
                }
                catch (Exception ex)
                {
                    ZephirEvents.Notification(ex);
                }
            }
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            // The User.Current check matches the constructor, which loads no settings without a
            // user.
            if (User.Current != null)
                BenutzerEinstellungenSpeichern();

            base.OnHandleDestroyed(e);
        }

        private void ucFAuftrag_AuswahlGeändert(object sender, EventArgs e)
        {
            if (suspendSearch)
                return;

            suspendSearch = true;

            // Clearing the picker skips all checkbox changes; only updateData runs.
            if (ucFAuftrag.Fertigungsauftrag != null)
            {
                ///Checkboxen bezüglich Auftragsstatus anpassen
                cbTechnologien.Checked = false;

                // The checkbox for the order's status is only ever turned on here, so boxes that
                // were checked before stay checked; any status other than the three named ones
                // turns on andere.
                FertigungsauftragStatus auftragStatus = ucFAuftrag.Fertigungsauftrag.Status;

                ///Bei jedem Fertigungsauftragstatus wird kein anderer berücksichtigt
                if (auftragStatus == FertigungsauftragStatus.Eingesteuert)
                    cbEingesteuert.Checked = true;
                else if (auftragStatus == FertigungsauftragStatus.Ausgesteuert)
                    cbAusgesteuert.Checked = true;
                else if (auftragStatus == FertigungsauftragStatus.Abgeschlossen)
                    cbAbgeschlossen.Checked = true;
                else
                    if (!cbAndere.Checked)
                    cbAndere.Checked = true;

                // The picker gets the widened status list while the flag still blocks the checkbox
                // handlers.
                ucFAuftrag.SuchStatus = SuchStatus;
            }

            suspendSearch = false;
            updateData(null, null);
        }

        protected override void updateData(object sender, EventArgs e)
        {
            try
            {
                Toolkit.BeginWait();

                // mussNeuLaden is true during loading, while the search is suspended, or when no
                // article is chosen.
                mussNeuLaden = isLoading || suspendSearch || ucFlArtikel.Artikel == null;

                // An empty string is passed when no production order is selected.
                UpdateAnzeige(
                    true,
                    ucFlArtikel.Artikel,
                    ucFAuftrag.Fertigungsauftrag != null ? ucFAuftrag.Fertigungsauftrag.VolleNummer : "");
            }
            catch (Exception ex)
            {
                // Errors are traced and reported to the user through ZephirEvents.
                System.Diagnostics.Trace.WriteLine(ex.Message);
                System.Diagnostics.Trace.WriteLine(ex.StackTrace);
                ZephirEvents.Notification(ex);
            }
            finally
            {
                // EndWait runs in finally so that it always pairs with BeginWait, even after an
                // exception.
                Toolkit.EndWait();
            }
        }
        #endregion Eventhandler

        #region Windows Form-Designer generierter Code

        /// <summary>
        /// Bereinigung aller verwendeten Ressourcen.
        /// </summary>
        /// <param name="disposing">true, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only when called from Dispose() and only if the designer
            // created it.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            lbFlArtikel = new WindowsControlLibrary.BaseControls.ZephirLabel();
            laFA = new WindowsControlLibrary.BaseControls.ZephirLabel();
            zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            cbEingesteuert = new System.Windows.Forms.CheckBox();
            cbAusgesteuert = new System.Windows.Forms.CheckBox();
            cbAbgeschlossen = new System.Windows.Forms.CheckBox();
            cbAndere = new System.Windows.Forms.CheckBox();
            cbTechnologien = new System.Windows.Forms.CheckBox();
            ucFlArtikel = new WaWi.Artikel.Artikelstamm.FremdleistungsPicker();
            ucFAuftrag = new PPS.Fertigungsaufträge.FertigungsauftragPicker();
            gbAnzeigeoptionen.SuspendLayout();
            gbPositionen.SuspendLayout();
            gbZusammenfassung.SuspendLayout();
            panelMain.SuspendLayout();
            panelZus.SuspendLayout();
            panelLv.SuspendLayout();
            panelPos.SuspendLayout();
            SuspendLayout();
            // 
            // gbAnzeigeoptionen
            // 
            gbAnzeigeoptionen.Controls.Add(ucFlArtikel);
            gbAnzeigeoptionen.Controls.Add(cbTechnologien);
            gbAnzeigeoptionen.Controls.Add(cbAndere);
            gbAnzeigeoptionen.Controls.Add(zephirLabel1);
            gbAnzeigeoptionen.Controls.Add(lbFlArtikel);
            gbAnzeigeoptionen.Controls.Add(ucFAuftrag);
            gbAnzeigeoptionen.Controls.Add(laFA);
            gbAnzeigeoptionen.Controls.Add(cbEingesteuert);
            gbAnzeigeoptionen.Controls.Add(cbAusgesteuert);
            gbAnzeigeoptionen.Controls.Add(cbAbgeschlossen);
            gbAnzeigeoptionen.Size = new Size(1000, 154);
            gbAnzeigeoptionen.Controls.SetChildIndex(cbAbgeschlossen, 0);
            gbAnzeigeoptionen.Controls.SetChildIndex(cbAusgesteuert, 0);
            gbAnzeigeoptionen.Controls.SetChildIndex(cbEingesteuert, 0);
            gbAnzeigeoptionen.Controls.SetChildIndex(laFA, 0);
            gbAnzeigeoptionen.Controls.SetChildIndex(ucFAuftrag, 0);
            gbAnzeigeoptionen.Controls.SetChildIndex(lbFlArtikel, 0);
            gbAnzeigeoptionen.Controls.SetChildIndex(zephirLabel1, 0);
            gbAnzeigeoptionen.Controls.SetChildIndex(cbAndere, 0);
            gbAnzeigeoptionen.Controls.SetChildIndex(cbTechnologien, 0);
            gbAnzeigeoptionen.Controls.SetChildIndex(ucFlArtikel, 0);
            gbAnzeigeoptionen.Controls.SetChildIndex(cbStückliste, 0);
            gbAnzeigeoptionen.Controls.SetChildIndex(lbProjekt, 0);
            gbAnzeigeoptionen.Controls.SetChildIndex(ucArtGruppe, 0);
            gbAnzeigeoptionen.Controls.SetChildIndex(ucGruppe, 0);
            gbAnzeigeoptionen.Controls.SetChildIndex(lbLieferantenKat, 0);
            gbAnzeigeoptionen.Controls.SetChildIndex(laArtikelkategorie, 0);
            gbAnzeigeoptionen.Controls.SetChildIndex(lbBezeichnung, 0);
            gbAnzeigeoptionen.Controls.SetChildIndex(ucStückliste, 0);
            gbAnzeigeoptionen.Controls.SetChildIndex(ucArtikel, 0);
            gbAnzeigeoptionen.Controls.SetChildIndex(buErweit, 0);
            gbAnzeigeoptionen.Controls.SetChildIndex(lbLieferant, 0);
            gbAnzeigeoptionen.Controls.SetChildIndex(ucGeschäftspartner, 0);
            gbAnzeigeoptionen.Controls.SetChildIndex(ucProjekt, 0);
            // 
            // lbProjekt
            // 
            lbProjekt.Location = new Point(459, 43);
            lbProjekt.Size = new Size(120, 21);
            // 
            // lbBelegart
            // 
            lbBelegart.Size = new Size(91, 21);
            // 
            // buErweit
            // 
            buErweit.Location = new Point(890, 16);
            buErweit.TabIndex = 50;
            // 
            // lbLieferantenKat
            // 
            lbLieferantenKat.Location = new Point(7, 90);
            lbLieferantenKat.Size = new Size(138, 31);
            lbLieferantenKat.Text = "Artikelkategorie";
            // 
            // lbVon
            // 
            lbVon.Location = new Point(532, 16);
            lbVon.Size = new Size(88, 21);
            // 
            // lbBis
            // 
            lbBis.Size = new Size(38, 21);
            // 
            // laArtikelkategorie
            // 
            laArtikelkategorie.Location = new Point(8, 68);
            laArtikelkategorie.Size = new Size(137, 21);
            // 
            // cobBelegArt
            // 
            cobBelegArt.TabIndex = 60;
            // 
            // dateBis
            // 
            dateBis.TabIndex = 66;
            // 
            // dateVon
            // 
            dateVon.TabIndex = 65;
            // 
            // lvBelege
            // 
            lvBelege.Size = new Size(944, 367);
            // 
            // ucGruppe
            // 
            ucGruppe.Location = new Point(151, 97);
            ucGruppe.TabIndex = 26;
            // 
            // ucArtikel
            // 
            ucArtikel.Location = new Point(151, 19);
            ucArtikel.Protected = true;
            ucArtikel.Size = new Size(279, 21);
            ucArtikel.TabStop = false;
            // 
            // ucArtGruppe
            // 
            ucArtGruppe.Location = new Point(151, 71);
            ucArtGruppe.TabIndex = 25;
            // 
            // laDatensätze
            // 
            laDatensätze.Location = new Point(851, 16);
            laDatensätze.Size = new Size(101, 21);
            // 
            // gbPositionen
            // 
            gbPositionen.Size = new Size(1000, 416);
            // 
            // lbLieferant
            // 
            lbLieferant.Location = new Point(459, 18);
            lbLieferant.Size = new Size(120, 21);
            // 
            // ucGeschäftspartner
            // 
            ucGeschäftspartner.Location = new Point(582, 17);
            ucGeschäftspartner.TabIndex = 27;
            // 
            // ucProjekt
            // 
            ucProjekt.Location = new Point(582, 42);
            ucProjekt.TabIndex = 28;
            // 
            // cbOffeneBelege
            // 
            cbOffeneBelege.Location = new Point(281, 16);
            cbOffeneBelege.Size = new Size(245, 19);
            cbOffeneBelege.TabIndex = 18;
            // 
            // cbStückliste
            // 
            cbStückliste.Location = new Point(585, 42);
            // 
            // chWarenrest
            // 
            chWarenrest.Text = "noch nicht überführt";
            // 
            // ucStückliste
            // 
            ucStückliste.Location = new Point(283, 19);
            // 
            // lbBezeichnung
            // 
            lbBezeichnung.Location = new Point(7, 19);
            lbBezeichnung.Size = new Size(138, 21);
            // 
            // panelMain
            // 
            panelMain.Location = new Point(0, 154);
            panelMain.Size = new Size(1000, 590);
            // 
            // panelZus
            // 
            panelZus.Location = new Point(0, 416);
            // 
            // panelLv
            // 
            panelLv.Size = new Size(1000, 416);
            // 
            // panelPos
            // 
            panelPos.Location = new Point(0, 538);
            // 
            // lbFlArtikel
            // 
            lbFlArtikel.AutoSize = true;
            lbFlArtikel.Location = new Point(8, 42);
            lbFlArtikel.Name = "lbFlArtikel";
            lbFlArtikel.Size = new Size(58, 15);
            lbFlArtikel.TabIndex = 12;
            lbFlArtikel.Text = "FL-Artikel";
            lbFlArtikel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // laFA
            // 
            laFA.Location = new Point(462, 68);
            laFA.Name = "laFA";
            laFA.Size = new Size(117, 21);
            laFA.TabIndex = 14;
            laFA.Text = "FA";
            laFA.TextAlign = ContentAlignment.MiddleRight;
            // 
            // zephirLabel1
            // 
            zephirLabel1.AutoSize = true;
            zephirLabel1.Location = new Point(407, 113);
            zephirLabel1.Name = "zephirLabel1";
            zephirLabel1.Size = new Size(0, 15);
            zephirLabel1.TabIndex = 16;
            zephirLabel1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cbEingesteuert
            // 
            cbEingesteuert.AutoSize = true;
            cbEingesteuert.Checked = true;
            cbEingesteuert.CheckState = CheckState.Checked;
            cbEingesteuert.Location = new Point(582, 97);
            cbEingesteuert.Name = "cbEingesteuert";
            cbEingesteuert.Size = new Size(102, 19);
            cbEingesteuert.TabIndex = 31;
            cbEingesteuert.Text = "eingesteuerte";
            cbEingesteuert.UseVisualStyleBackColor = true;
            cbEingesteuert.CheckedChanged += cbEingesteuert_CheckedChanged;
            // 
            // cbAusgesteuert
            // 
            cbAusgesteuert.AutoSize = true;
            cbAusgesteuert.Checked = true;
            cbAusgesteuert.CheckState = CheckState.Checked;
            cbAusgesteuert.Location = new Point(702, 97);
            cbAusgesteuert.Name = "cbAusgesteuert";
            cbAusgesteuert.Size = new Size(106, 19);
            cbAusgesteuert.TabIndex = 32;
            cbAusgesteuert.Text = "ausgesteuerte";
            cbAusgesteuert.UseVisualStyleBackColor = true;
            cbAusgesteuert.CheckedChanged += cbAusgesteuert_CheckedChanged;
            // 
            // cbAbgeschlossen
            // 
            cbAbgeschlossen.AutoSize = true;
            cbAbgeschlossen.Location = new Point(830, 97);
            cbAbgeschlossen.Name = "cbAbgeschlossen";
            cbAbgeschlossen.Size = new Size(119, 19);
            cbAbgeschlossen.TabIndex = 40;
            cbAbgeschlossen.Text = "abgeschlossene";
            cbAbgeschlossen.UseVisualStyleBackColor = true;
            cbAbgeschlossen.CheckedChanged += cbAbgeschlossen_CheckedChanged;
            // 
            // cbAndere
            // 
            cbAndere.AutoSize = true;
            cbAndere.Checked = true;
            cbAndere.CheckState = CheckState.Checked;
            cbAndere.Location = new Point(582, 124);
            cbAndere.Name = "cbAndere";
            cbAndere.Size = new Size(65, 19);
            cbAndere.TabIndex = 41;
            cbAndere.Text = "andere";
            cbAndere.UseVisualStyleBackColor = true;
            cbAndere.CheckedChanged += cbAndere_CheckedChanged;
            // 
            // cbTechnologien
            // 
            cbTechnologien.AutoSize = true;
            cbTechnologien.Location = new Point(702, 124);
            cbTechnologien.Name = "cbTechnologien";
            cbTechnologien.Size = new Size(210, 19);
            cbTechnologien.TabIndex = 42;
            cbTechnologien.Text = "Technologien (nur Preisanfragen)";
            cbTechnologien.UseVisualStyleBackColor = true;
            cbTechnologien.CheckedChanged += cbTechnologien_CheckedChanged;
            // 
            // ucFlArtikel
            // 
            ucFlArtikel.Artikel = null;
            ucFlArtikel.ArtikelNummer = "";
            ucFlArtikel.ArtikelValidieren = true;
            ucFlArtikel.Location = new Point(151, 45);
            ucFlArtikel.Name = "ucFlArtikel";
            ucFlArtikel.Size = new Size(279, 21);
            ucFlArtikel.TabIndex = 51;
            ucFlArtikel.AuswahlGeändert += this.updateData;
            // 
            // ucFAuftrag
            // 
            ucFAuftrag.Fertigungsauftrag = null;
            ucFAuftrag.Location = new Point(582, 68);
            ucFAuftrag.Name = "ucFAuftrag";
            ucFAuftrag.Size = new Size(280, 21);
            ucFAuftrag.TabIndex = 29;
            ucFAuftrag.AuswahlGeändert += ucFAuftrag_AuswahlGeändert;
            // 
            // FremdleistungArtikelHistorieMaske
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "FremdleistungArtikelHistorieMaske";
            gbAnzeigeoptionen.ResumeLayout(false);
            gbAnzeigeoptionen.PerformLayout();
            gbPositionen.ResumeLayout(false);
            gbZusammenfassung.ResumeLayout(false);
            gbZusammenfassung.PerformLayout();
            panelMain.ResumeLayout(false);
            panelZus.ResumeLayout(false);
            panelLv.ResumeLayout(false);
            panelPos.ResumeLayout(false);
            ResumeLayout(false);

        }
        #endregion
    }
}
