/*
 * Shows the document assignments of a production order in one list view, adds a row for the
 * order's root order, and lets the user open or delete an assignment. Init(int) loads the order,
 * switching to its absolute root for a sub-order, and hands the order and its assignments to
 * Init(Fertigungsauftrag, ...). That method merges them with the root-order assignments and calls
 * MaskenLaden to build the rows. Each assignment row carries its BelegZuordnung in Tag, which the
 * delete and double-click handlers read back. Deadline state is shown as image index 0 or 1 of
 * ilAusruf, which the mouse-move handler turns into tooltips.
 */
using WindowsControlLibrary;
using System;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.BaseControls;
using DatabaseLibrary;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Interop;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.SpecialControls.Einheiten;
using System.Collections.Generic;
using WaWi.Belege.Verkauf;
using System.Windows.Forms;
using WaWi.Belege.Base;
using WaWi.Belege.Einkauf;
using WaWi.Belege.Interfaces;
using WaWi.Artikel.Serials;
using WindowsControlLibrary.Interfaces;
using PPS.Fertigungsaufträge.ProduktionbedarfListen;

namespace PPS.Fertigungsaufträge
{
    public class BelegZuordnungControl : System.Windows.Forms.UserControl, IBelegZuordnungControl
    {
        /// <summary>
        /// Last tooltip text passed on; it is handed to the next RequestToolTipEventArgs as Oldtext
        /// and reset to empty whenever no tooltip applies.
        /// </summary>
        private string strOldtext = "";
        /// <summary>
        /// Order whose assignments are listed; read by the delete handler, by MaskenLaden and by
        /// the root query, and set to null when Init(int) fails.
        /// </summary>
        private Fertigungsauftrag auftrag;
        /// <summary>
        /// Own collection built by Init from the passed assignments followed by the root-order
        /// assignments; MaskenLaden builds the assignment rows from it.
        /// </summary>
        private BelegZuordnungCollection bzColl;
        /// <summary>
        /// Supplies the warning periods for the deadline icons; while it is null, MaskenLaden sets
        /// no deadline icons on assignment rows.
        /// </summary>
        private PPS.Einrichtung.PPSEinrichtung ppsEinrichtung;


        #region Form-Designer Felder

        private System.Windows.Forms.MenuItem löschen;
        private System.Windows.Forms.MenuItem sperator;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvKundenZuo;
        private System.Windows.Forms.ColumnHeader chKNummer;
        private System.Windows.Forms.ColumnHeader chKunde;
        private System.Windows.Forms.ColumnHeader chKundenLieferadresse;
        private System.Windows.Forms.ColumnHeader chBelegNr;
        private System.Windows.Forms.ColumnHeader chMenge;
        private System.Windows.Forms.ColumnHeader chMengeZusatz;
        private System.Windows.Forms.ColumnHeader chFrist;
        private System.Windows.Forms.ImageList ilAusruf;
        private System.ComponentModel.IContainer components;

        #endregion

        /// <summary>
        /// Raised with null event args after an assignment has been deleted in the database and its
        /// row removed.
        /// </summary>
        public event System.EventHandler ZuordnungGelöscht;

        private BelegController belegcontroller;
        public BelegZuordnungControl()
        {
            InitializeComponent();

            // Without a current user the control stops after designer setup, so no image list,
            // resize handler, tooltip handler, context menu entries or controller are set up.
            if (User.Current == null)
                return;

            this.lvKundenZuo.SmallImageList = this.ilAusruf;
            this.lvKundenZuo.Protected = true;

            this.chMenge.TextAlign = HorizontalAlignment.Right;
            this.chMengeZusatz.TextAlign = HorizontalAlignment.Right;

            if (User.Current != null)
            {
                this.Resize += new System.EventHandler(this.BelegZuordnungControl_Resize);

                ppsEinrichtung = PPS.Einrichtung.PPSEinrichtung.GetEinrichtung();
            }

            lvKundenZuo.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lvKundenZuo_MouseMove);

            löschen = new MenuItem(Sprachtools.Translate("Löschen"), lvKundenZuo_löschen);
            sperator = new MenuItem("-");
            // The separator and delete entry are appended to the list view's own context menu;
            // SelectedIndexChanged finds them again by IndexOf to show them only while a row is
            // selected.
            lvKundenZuo.contextMenu.MenuItems.Add(sperator);
            lvKundenZuo.contextMenu.MenuItems.Add(löschen);

            belegcontroller = BelegController.CreateBelegControllerStrong();

        }

        private void BelegZuordnungControl_Resize(object sender, EventArgs e)
        {
            // The list view is stretched over the whole control only while the control is visible.
            if (this.Visible == true)
            {
                lvKundenZuo.Location = new System.Drawing.Point(0, 0);
                lvKundenZuo.Size = new System.Drawing.Size(this.Width, this.Height);
            }
        }

        void lvKundenZuo_löschen(object sender, EventArgs e)
        {
            string strMessage = string.Empty;
            // Only the first selected row is handled, although the list allows multiple selection;
            // root-order rows have no Tag and end at the null check.
            if (this.lvKundenZuo.SelectedItems.Count != 0 && auftrag != null)
            {
                BelegZuordnung bz = (BelegZuordnung)lvKundenZuo.SelectedItems[0].Tag;
                if (bz == null)
                    return;
                // Reached when Init(Fertigungsauftrag, ...) was given a sub-order directly,
                // because Init(int) replaces a sub-order by its absolute root; the message names
                // the main order where the deletion has to be done.
                if (auftrag.Art == FertigungsauftragArt.Unterauftrag)
                {
                    strMessage = Sprachtools.Translate("Die Belegzuordnung des Belegs {0} kann nicht im Unterauftrag {1} gelöscht werden, sondern nur über den Hauptauftrag {2}. Bitte löschen Sie die Belegzuordnung dort.", new object[] { WindowsControlLibrary.Belege.BelegTypen.TypName(bz.BelegTyp) + " " + bz.BelegNummer.ToString(), auftrag.VolleNummer, auftrag.GetHauptFEAVolleNummer(auftrag.ID) });
                    MessageBox.Show(FindForm(), strMessage, Sprachtools.Translate("Belegzuordnung löschen."), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                strMessage = Sprachtools.Translate("Möchten Sie die Zuordnung des Belegs {0} zum Fertigungsauftrag {1} löschen?", new object[] { WindowsControlLibrary.Belege.BelegTypen.TypName(bz.BelegTyp) + " " + bz.BelegNummer.ToString(), auftrag.VolleNummer });
                // No is the default button, so pressing Enter keeps the assignment.
                if (MessageBox.Show(FindForm(), strMessage, Sprachtools.Translate("Belegzuordnung löschen?"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                    return;
                // The database entry is removed before the row, and listeners are told only after
                // both steps.
                auftrag.DeleteBelegZuordnung(bz);
                this.lvKundenZuo.Items.Remove(lvKundenZuo.SelectedItems[0]);
                if (ZuordnungGelöscht != null)
                    ZuordnungGelöscht(this, null);
            }
        }

        void lvKundenZuo_MouseMove(object sender, MouseEventArgs e)
        {
            if (lvKundenZuo.Items.Count == 0)
            {
                strOldtext = "";
                return;
            }
            int intTopidx = Win32.GetScrollPos(lvKundenZuo.Handle, 1);
            // The row under the cursor is derived from the vertical scroll position (SB_VERT is
            // 1), taking the header as 21 pixels and each row as 19: with the top row at index 3
            // and e.Y = 60, (60 - 21) / 19 = 2 in integer division, giving row 5.
            int intIndex = intTopidx + ((e.Y - 21) / 19);
            if (intIndex < 0 || intIndex >= lvKundenZuo.Items.Count)
            {
                strOldtext = "";
                return;
            }
            System.Windows.Forms.ListViewItem lvI = lvKundenZuo.Items[intIndex];
            string strMessage = "";
            // Tooltips appear only over the icon area left of x = 34; image index 0 means the
            // deadline is near, 1 that it has passed, and any other index clears the tooltip.
            if (lvI != null && e.X < 34)
            {
                RequestToolTipEventArgs p = new RequestToolTipEventArgs(lvI);

                switch (lvI.ImageIndex)
                {
                    case 0://Fristablauf nahe
                        strMessage = Sprachtools.Translate("Die Lieferfrist ist nahe!");
                        break;
                    case 1://Fristablauf
                        strMessage = Sprachtools.Translate("Die Lieferfrist ist abgelaufen!");
                        break;
                    default:
                        strMessage = "";
                        break;
                }
                if (strMessage != null && strMessage != "")
                {
                    p.Oldtext = strOldtext;
                    p.SetToolTip(strMessage);
                    strOldtext = strMessage;
                }
                else
                {
                    p.Oldtext = strOldtext;
                    p.SetToolTip(null);
                    strOldtext = "";
                }
            }
            else
            {
                RequestToolTipEventArgs p = new RequestToolTipEventArgs(lvI);
                p.Oldtext = strOldtext;
                p.SetToolTip(null);
                strOldtext = "";
            }
        }

        public void Init(Fertigungsauftrag auftrag, BelegZuordnungCollection bzColl)
        {
            // The passed collection is copied into a new one, so later changes to it do not reach
            // the list; the order's root-order assignments are appended after it.
            this.auftrag = auftrag;

            this.bzColl = new BelegZuordnungCollection();

            if (bzColl != null)
            {
                foreach (BelegZuordnung bz in bzColl)
                {
                    this.bzColl.Add(bz);
                }
            }

            foreach (BelegZuordnung bz in auftrag.BelegZuordnungCollectionRootauftrag)
                this.bzColl.Add(bz);

            // With no assignments at all the list is only cleared, so the root-order rows that
            // MaskenLaden would add are not shown either.
            if (this.bzColl.Count > 0)
                MaskenLaden();
            else
                LeereMaskenLaden();

            lvKundenZuo.Protected = true;
        }
        /// <summary>
        /// For a sub-order, the absolute root order and its links are shown instead. Any exception
        /// empties the list and is passed on to the caller.
        /// </summary>
        public void Init(int FAID)
        {
            try
            {
                Fertigungsauftrag auftrag = new Fertigungsauftrag(FAID);
                BelegZuordnungCollection bzColl;
                if (auftrag.Art == FertigungsauftragArt.Unterauftrag)
                {
                    // For a sub-order the root order becomes this.auftrag and its assignments are
                    // loaded by the root's ID.
                    int absRoot = Fertigungsauftrag.LoadAbsoluteRootID(auftrag.ParentFAID);
                    Fertigungsauftrag faEntity = new Fertigungsauftrag(absRoot);
                    bzColl = BelegZuordnungCollection.GetBelegzuordnungenByFeAUID(absRoot);
                    Init(faEntity, bzColl);
                }
                else
                {
                    bzColl = BelegZuordnungCollection.GetBelegzuordnungenByFeAUID(FAID);
                    Init(auftrag, bzColl);
                }
            }
            catch
            {
                // auftrag and bzColl are cleared as well, so a later delete finds no order and the
                // list does not keep showing the previous one.
                this.auftrag = null;
                this.bzColl = null;
                LeereMaskenLaden();
                throw;
            }
        }
        #region Anzeige
        private void LeereMaskenLaden()
        {
            if (lvKundenZuo != null)
            {
                lvKundenZuo.Items.Clear();
            }
        }
        private void MaskenLaden()
        {
            var conn = User.Current.Datenbankverbindung;
            // The number format is "n" followed by the configured decimal places for PPS
            // quantities, for example "n2" when that setting is 2.
            string strF = "n" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS.ToString();

            lvKundenZuo.Items.Clear();

            #region Belegzuordnung laden

            if (bzColl != null)
            {
                foreach (BelegZuordnung bz in bzColl)
                {
                    // One empty string per column makes every SubItems index valid;
                    // ColumnHeader.Index is the position in Columns, not the display order, so
                    // user column reordering does not shift the texts.
                    System.Windows.Forms.ListViewItem lvI = new System.Windows.Forms.ListViewItem(new string[lvKundenZuo.Columns.Count]);
                    // Needed so that the red fore colour set below affects only the date cell and
                    // not the whole row.
                    lvI.UseItemStyleForSubItems = false;
                    // The type name has "HB" and "FB" removed before translation and is followed
                    // by the document number.
                    lvI.SubItems[chBelegNr.Index].Text = Sprachtools.Translate("{0} {1}", Sprachtools.Translate(WindowsControlLibrary.Belege.BelegTypen.TypName(bz.BelegTyp).Replace("HB", "").Replace("FB", "")), bz.BelegNummer);
                    if (bz.Menge != null)
                    {
                        lvI.SubItems[chMenge.Index].Text = bz.Menge.ToString(strF);
                    }
                    if (bz.ZusatzMenge != null)
                    {
                        lvI.SubItems[chMengeZusatz.Index].Text = bz.ZusatzMenge.ToString(strF);
                    }

                    lvI.SubItems[chKunde.Index].Text = bz.KundenBez;
                    lvI.SubItems[chKNummer.Index].Text = bz.KundenNummer.ToString();
                    if (!string.IsNullOrEmpty(bz.KundenLieferAdresse))
                    {
                        lvI.SubItems[chKundenLieferadresse.Index].Text = bz.KundenLieferAdresse;

                    }

                    bz.TrySet(auftrag);
                    // The date column header is set once per row, so with mixed order types the
                    // last row decides between offer validity and delivery date.
                    if (bz.FertAuftrag.Fertigungsauftragtyp == FertigungsauftragTyp.Angebot)
                    {
                        chFrist.Text = Sprachtools.Translate("Angebot gültig bis");
                    }
                    else
                    {
                        chFrist.Text = Sprachtools.Translate("Liefertermin");
                    }

                    lvI.SubItems[chFrist.Index].Text = bz.AngebotLieferFrist.Date.ToString("dd.MM.yy");

                    // For a customer order the date turns red when the document has a fixed
                    // position whose article ID is above 1 and whose base article matches the
                    // order's technology base article; the first match ends the search.
                    foreach (IArtikelPosition ap in bz.Beleg.ArtikelPositionen)
                    {
                        if (bz.FertAuftrag.Fertigungsauftragtyp == FertigungsauftragTyp.Auftrag && ap.ArtikelID > 1 && ap.Artikel.BasisArtikel.ID == auftrag.Technologie.BasisArtikel.ID && ap.IstFix == true)
                        {
                            lvI.SubItems[chFrist.Index].ForeColor = System.Drawing.Color.Red;
                            break;
                        }
                    }

                    // Icon 1 is set when database time has passed the deadline, otherwise icon 0
                    // when the deadline falls inside the warning period, whose converted value is
                    // added as days: with a deadline on the 10th and a 3-day period, the 8th gives
                    // 8 + 3 = 11 > 10 and so icon 0. Offers use the offer expiry period; other
                    // orders use the desired-end period and get no icon once completed.
                    if (bz.AngebotLieferFrist != null && ppsEinrichtung != null)
                    {
                        if (bz.FertAuftrag.Fertigungsauftragtyp == FertigungsauftragTyp.Angebot)
                        {
                            if (conn.GetDateTime() > bz.AngebotLieferFrist.Date)
                            {
                                lvI.ImageIndex = 1;
                            }
                            else
                            {
                                WertEinheit we = ppsEinrichtung.AblaufAngebotWE.Convert(EinheitenTabelle.GetEinheitByID(14));
                                if (conn.GetDateTime().AddDays((double)we.Wert) > bz.AngebotLieferFrist.Date)
                                {
                                    lvI.ImageIndex = 0;
                                }
                            }
                        }
                        else
                        {
                            if (bz.FertAuftrag.Status != FertigungsauftragStatus.Abgeschlossen)
                            {
                                if (conn.GetDateTime() > bz.AngebotLieferFrist.Date)
                                {
                                    lvI.ImageIndex = 1;
                                }
                                else
                                {
                                    WertEinheit we = ppsEinrichtung.AblaufWunschendeWE.Convert(EinheitenTabelle.GetEinheitByID(14));
                                    if (conn.GetDateTime().AddDays((double)we.Wert) > bz.AngebotLieferFrist)
                                    {
                                        lvI.ImageIndex = 0;
                                    }
                                }
                            }
                        }
                    }

                    // The Tag links the row to its assignment for the delete and double-click
                    // handlers.
                    lvI.Tag = bz;
                    lvKundenZuo.Items.Add(lvI);
                }
            }
            #endregion

            #region Unterpositionen bzw. "rot" geschriebene sowie deren Zusatzmenge dem Hauptauftrag zuordnen

            if (auftrag != null)
            {
                // Returns a row only when this order has a Root, joined to that root order for its
                // kind and number; these rows show "-" for the customer, get icon 1 once the
                // desired finish date has passed, and carry no Tag.
                using (IDataReaderEx rea = conn.getResultReaderEx("SELECT fa1.fpSollmenge,fa1.fpSollmengeWE,fa1.fpZusatzmenge,fa1.fpZusatzmengeWE,fa1.dateWunschfertig,fa2.eArt,fa2.aAuftragNummer" +
                    " FROM fertigungsauftrag fa1 INNER JOIN Fertigungsauftrag fa2 ON fa1.Root=fa2.AuftragID" +
                    " WHERE fa1.Root IS NOT NULL AND fa1.AuftragID=" + auftrag.ID, new Parameter[0]))
                {
                    while (rea.Read())
                    {
                        System.Windows.Forms.ListViewItem lvI = new System.Windows.Forms.ListViewItem(new string[lvKundenZuo.Columns.Count]);
                        string strK = "";
                        if (!rea.IsDBNull("eArt"))
                        {
                            // The kind abbreviation is placed directly before the order number,
                            // after the translated "Auftrag " prefix.
                            strK += FertigungsauftragArt.GetAuftragArtKürzel(rea.GetInt32("eArt"));
                        }
                        if (!rea.IsDBNull("aAuftragNummer"))
                        {
                            lvI.SubItems[chBelegNr.Index].Text = Sprachtools.Translate("Auftrag ") + strK + rea.GetInt32("aAuftragNummer").ToString();
                        }
                        if (!rea.IsDBNull("fpSollmenge"))
                        {
                            lvI.SubItems[chMenge.Index].Text = WE.GetWertEinheit(rea, "fpSollmenge").ToString(strF);
                        }
                        if (!rea.IsDBNull("fpZusatzmenge"))
                        {
                            lvI.SubItems[chMengeZusatz.Index].Text = WE.GetWertEinheit(rea, "fpZusatzmenge").ToString(strF);
                        }

                        lvI.SubItems[chKunde.Index].Text = "-";
                        lvI.SubItems[chKNummer.Index].Text = "-";
                        if (!rea.IsDBNull("dateWunschfertig"))
                        {
                            ZephirDate zda = rea.GetZephirDate("dateWunschfertig");
                            lvI.SubItems[chFrist.Index].Text = zda.Date.ToString("dd.MM.yy");
                            if (conn.GetDateTime() > zda.Date)
                            {
                                lvI.ImageIndex = 1;
                            }
                        }

                        lvKundenZuo.Items.Add(lvI);
                    }
                }
            }
            #endregion
        }
        #endregion

        #region Ereignishandler
        
        /// <summary>
        /// Opens the sales document of the first selected assignment as a modal dialog, loaded
        /// through the BelegController by its document ID; rows without an assignment do nothing.
        /// </summary>
        public void lvKundenZuo_DoubleClick(object sender, System.EventArgs e)
        {
            if (lvKundenZuo.SelectedItems.Count > 0)
            {
                BelegZuordnung bz = lvKundenZuo.SelectedItems[0].Tag as BelegZuordnung;
                if (bz != null)
                {
                    using (VerkaufsBelegEditFormular frm = new VerkaufsBelegEditFormular(this.belegcontroller.Lade_Beleg(bz.BelegID)))
                    {
                        frm.ShowDialog(this.FindForm());
                    }
                }
            }
        }
        void lvKundenZuo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The separator and the delete entry are visible only while at least one row is
            // selected.
            bool b = lvKundenZuo.SelectedItems.Count != 0;
            lvKundenZuo.contextMenu.MenuItems[lvKundenZuo.contextMenu.MenuItems.IndexOf(löschen)].Visible = b;
            lvKundenZuo.contextMenu.MenuItems[lvKundenZuo.contextMenu.MenuItems.IndexOf(sperator)].Visible = b;
        }

        #endregion

        #region Komponenten Designer generierter Code
        /// <summary> 
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// The order in which the columns are added here fixes each ColumnHeader.Index used in
        /// MaskenLaden, and the two images of ilAusruf are the icon indices 0 and 1.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BelegZuordnungControl));
            this.lvKundenZuo = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chKNummer = new System.Windows.Forms.ColumnHeader();
            this.chKunde = new System.Windows.Forms.ColumnHeader();
            this.chKundenLieferadresse = new System.Windows.Forms.ColumnHeader();
            this.chBelegNr = new System.Windows.Forms.ColumnHeader();
            this.chFrist = new System.Windows.Forms.ColumnHeader();
            this.chMenge = new System.Windows.Forms.ColumnHeader();
            this.chMengeZusatz = new System.Windows.Forms.ColumnHeader();
            this.ilAusruf = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // lvKundenZuo
            // 
            this.lvKundenZuo.AllowColumnReorder = true;
            this.lvKundenZuo.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lvKundenZuo.BackColor = System.Drawing.SystemColors.Window;
            this.lvKundenZuo.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chKNummer,
            this.chKunde,
            this.chKundenLieferadresse,
            this.chBelegNr,
            this.chFrist,
            this.chMenge,
            this.chMengeZusatz});
            this.lvKundenZuo.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvKundenZuo.FullRowSelect = true;
            this.lvKundenZuo.GridLines = true;
            this.lvKundenZuo.HideSelection = false;
            this.lvKundenZuo.Location = new System.Drawing.Point(0, 0);
            this.lvKundenZuo.MultiSelect = true;
            this.lvKundenZuo.Name = "lvKundenZuo";
            this.lvKundenZuo.Protected = false;
            this.lvKundenZuo.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.lvKundenZuo.RecoverConditions = new bool[5];
            this.lvKundenZuo.RecoverIndexes = new int[] {
        -1,
        -1};
            this.lvKundenZuo.RecoverText = "";
            this.lvKundenZuo.Size = new System.Drawing.Size(576, 88);
            this.lvKundenZuo.SpalteAnpassen = true;
            this.lvKundenZuo.SpaltenGeschützt = new int[9];
            this.lvKundenZuo.TabIndex = 0;
            this.lvKundenZuo.UseCompatibleStateImageBehavior = false;
            this.lvKundenZuo.View = System.Windows.Forms.View.Details;
            this.lvKundenZuo.SelectedIndexChanged += new System.EventHandler(this.lvKundenZuo_SelectedIndexChanged);
            this.lvKundenZuo.DoubleClick += new System.EventHandler(this.lvKundenZuo_DoubleClick);
            // 
            // chKNummer
            // 
            this.chKNummer.Text = "Kundennr.";
            this.chKNummer.Width = 70;
            // 
            // chKunde
            // 
            this.chKunde.Text = "Kundenbezeichnung";
            this.chKunde.Width = 100;
            // 
            // chKundenLieferadresse
            // 
            this.chKundenLieferadresse.Text = "Lieferadresse";
            this.chKundenLieferadresse.Width = 50;
            // 
            // chBelegNr
            // 
            this.chBelegNr.Text = "Beleg";
            this.chBelegNr.Width = 64;
            // 
            // chFrist
            // 
            this.chFrist.Text = "Datum";
            this.chFrist.Width = 45;
            // 
            // chMenge
            // 
            this.chMenge.Text = "Menge";
            this.chMenge.Width = 61;
            // 
            // chMengeZusatz
            // 
            this.chMengeZusatz.Text = "Zusatzmenge";
            this.chMengeZusatz.Width = 91;
            // 
            // ilAusruf
            // 
            this.ilAusruf.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilAusruf.ImageStream")));
            this.ilAusruf.TransparentColor = System.Drawing.Color.Transparent;
            this.ilAusruf.Images.SetKeyName(0, "");
            this.ilAusruf.Images.SetKeyName(1, "");
            // 
            // BelegZuordnungControl
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.lvKundenZuo);
            this.Name = "BelegZuordnungControl";
            this.Size = new System.Drawing.Size(576, 88);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
