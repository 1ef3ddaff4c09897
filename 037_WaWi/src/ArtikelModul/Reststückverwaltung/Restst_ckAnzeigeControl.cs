/*
 * Shows an article's remnant pieces (Reststück) and single stock objects (LagerEinzelobjekt) in
 * one checkable list view, in one of three modes: article view, material withdrawal or material
 * return. One of InitFürArtikel, InitFürME or InitFürMR must run first. Each sets the mode field
 * verwendung and the article, adjusts columns and the unit controls above the list, then loads
 * rows whose Tag holds the source object. Later, the archive checkbox reloads the list. A
 * double-click edits or creates pieces and replaces the selected row, and pasting clipboard text
 * checks rows by serial, charge or drawing number. Checked-state changes are passed on through
 * ItemChecked, and selection changes update the picture panel and HasLagerPlatz.
 */
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.BaseControls;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ArtikelModul;
using DatabaseLibrary;
using DatabaseLibrary.Base;

using LagerModul;
using WindowsControlLibrary;
using CallaTia;
using Sprachtools = WindowsControlLibrary.Globalization.Sprachtools;
using ZephirListView = WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace ArtikelModul.Reststückverwaltung
{
    /// <summary>
    /// User control around lvReststücke; the mode chosen by the Init methods decides which rows,
    /// columns, colours and double-click actions apply.
    /// </summary>
    public class ReststückAnzeigeControl : UserControl
    {
        private IContainer components;
        private EditableListView lvReststücke;
        private EinheitenControl ecEntnahmeRS;
        private EinheitenControl ecSumme;
        private EinheitenControl ecVariableMenge;

        private PictureHolder picReststück;
        private ZephirLabel laEntnahmeMenge;
        private ZephirLabel laMengeVar;
        private ZephirLabel laSumme;

        private CheckBox cbArchiv;
        private ColumnHeader chArtikelnummer;
        private ColumnHeader chBezeichnung;
        private ColumnHeader chBreite;
        private ColumnHeader chChargennummer;
        private ColumnHeader chEinkauf;
        private ColumnHeader chHöhe;
        private ColumnHeader chLager;
        private ColumnHeader chLänge;
        private ColumnHeader chMenge;
        private ColumnHeader chMengePPS;
        private ColumnHeader chReststücknummer;
        private ColumnHeader chSeriennummer;
        private ColumnHeader chTyp;
        private ColumnHeader chZeichnungsnummer;
        private Panel plAnzeige;
        private Panel plBild;
        private Panel plListview;

        /// <summary>
        /// Mode values stored in verwendung; some checks compare against the literal 3, which is
        /// MATERIALRÜCKGABE.
        /// </summary>
        private const int ARTIKEL = 1;
        private const int MATERIALENTNAHME = 2;
        private const int MATERIALRÜCKGABE = 3;

        #region Konstruktoren
        /// <summary>
        /// Erzeugt eine neues ReststückAnzeigeControlq
        /// </summary>
        public ReststückAnzeigeControl()
        {
            InitializeComponent();
            // Without a current user the constructor stops right after InitializeComponent, so no
            // context menu entries, column types or number formats are set up.
            if (Benutzerverwaltung.User.Current == null) return;

            // The separator is added first so it sits above Löschen; every added entry starts
            // hidden, and the Popup handler later shows the paste entry and separator as needed.
            lvReststücke.ContextMenu.MenuItems.Add(miSep);
            miLöschen = new MenuItem(Sprachtools.Translate("Löschen"), OnLöschen);
            miLöschen.Shortcut = Shortcut.Del;
            lvReststücke.ContextMenu.MenuItems.Add(miLöschen);
            miInsertFromClipboard = new MenuItem(Sprachtools.Translate("Einfügen"), miInsertFromClipboard_Click);
            miInsertFromClipboard.Shortcut = Shortcut.ShiftIns;
            miAlleMarkieren = new MenuItem(Sprachtools.Translate("alle auswählen"), miAlleMarkieren_Click);
            miMarkierungUmkehren = new MenuItem(Sprachtools.Translate("Auswahl Umkehren"), miMarkierungUmkehren_Click);
            lvReststücke.ContextMenu.MenuItems.Add(miInsertFromClipboard);
            lvReststücke.ContextMenu.MenuItems.Add(miAlleMarkieren);
            lvReststücke.ContextMenu.MenuItems.Add(miMarkierungUmkehren);
            miSep.Visible = false;
            miLöschen.Visible = false;
            // OnLöschen checks this Enabled flag, so deletion through the menu or Del shortcut
            // does nothing while it stays false.
            miLöschen.Enabled = false;
            miInsertFromClipboard.Visible = false;
            miInsertFromClipboard.Enabled = false;
            lvReststücke.ContextMenu.Popup += ContextMenu_Popup;



            // The array is sized to the column count and indexed by each header's Index, so it
            // follows the designer column order whatever that order is; every column gets a type.
            ZephirColumnTypes[] types = new ZephirColumnTypes[lvReststücke.Columns.Count];
			types[chReststücknummer.Index] = ZephirColumnTypes.String;
			types[chSeriennummer.Index] = ZephirColumnTypes.String;
			types[chChargennummer.Index] = ZephirColumnTypes.String;
			types[chZeichnungsnummer.Index] = ZephirColumnTypes.String;
			types[chBezeichnung.Index] = ZephirColumnTypes.String;
			types[chTyp.Index] = ZephirColumnTypes.String;
			types[chLänge.Index] = ZephirColumnTypes.IntWhole;
			types[chBreite.Index] = ZephirColumnTypes.IntWhole;
			types[chHöhe.Index] = ZephirColumnTypes.IntWhole;
			types[chMenge.Index] = ZephirColumnTypes.IntWhole;
			types[chArtikelnummer.Index] = ZephirColumnTypes.String;
			types[chMengePPS.Index] = ZephirColumnTypes.IntWhole;
			types[chEinkauf.Index] = ZephirColumnTypes.Date;
			types[chLager.Index] = ZephirColumnTypes.String;
            lvReststücke.SetColumnTypes(types);

            GetAnzeigeNKS();

            lvReststücke.SetListViewColumns();
        }

        #endregion

        #region Felder und Eigenschaften

        /// <summary>
        /// Storage place passed to InitFürME; used as a filter when single stock objects are loaded
        /// from the database.
        /// </summary>
        private int lagerplatzID;
        /// <summary>
        /// Current mode, one of ARTIKEL, MATERIALENTNAHME or MATERIALRÜCKGABE; stays 0 until an
        /// Init method runs.
        /// </summary>
        private int verwendung;
        /// <summary>
        /// Number format string built from the configured decimal places, e.g. "n2".
        /// </summary>
        private string format;

        /// <summary>
        /// Material amount from the last SetEntnahmeMenge call, kept so CheckedChanged can
        /// recompute the total.
        /// </summary>
        private WertEinheit mengeMaterial;
        /// <summary>
        /// Target amount from InitFürME; SetLviColor compares each row's quantity against it, so it
        /// must be set before rows are coloured.
        /// </summary>
        private WertEinheit mengeVar;


        /// <summary>
        /// Raised for every checked-state change of a list row, including changes made by code in
        /// ErstelleReststücke and UpdateReststückLvi.
        /// </summary>
        public event EventHandler<ItemCheckedEventArgs> ItemChecked;
        /// <summary>
        /// When set, receives the LagerPlatz of the selected row, or null when nothing is selected.
        /// </summary>
        public IHasLagerPlatz HasLagerPlatz;

        public EditableListView LVReststücke
        {
            get { return lvReststücke; }
        }

        #endregion

        #region Public Initfunktionen
        /// <summary>
        /// Initialisiert die ReststückAnzeigeListe für Reststücke.
        /// </summary>
        /// <param name="artikel"></param>
        public void InitFürArtikel(Artikel artikel)
        {
            // Clearing the cached list makes LadeReststücke fetch the pieces from the article
            // again.
            reststücke = null;
            this.artikel = artikel;
            verwendung = ARTIKEL;

            lvReststücke.HideColumn(chArtikelnummer);
            lvReststücke.HideColumn(chEinkauf);
            lvReststücke.ShowColumn(chMenge);
            // The archive checkbox takes the place of the withdrawal label, and the panel shrinks
            // to the checkbox bottom plus 2; with the designer sizes that is 3 + 18 + 2 = 23
            // pixels. This runs after HideEinheitenControls, whose ARTIKEL branch leaves the
            // height untouched.
            cbArchiv.Location = laEntnahmeMenge.Location;

            HideEinheitenControls();
            plAnzeige.Height = cbArchiv.Location.Y + cbArchiv.Height + 2;
            GetAnzeigeNKS();
            FillListView();
        }


        /// <summary>
        /// Sets up withdrawal mode; the single stock object cache is cleared so they are reloaded
        /// for the given lagerplatzID, and mengeVar is stored before FillListView because row
        /// colouring reads it.
        /// </summary>
        public void InitFürME(Artikel artikel, WertEinheit mengeVar, int lagerplatzID)
        {
            lagereinzelobjekte = null;
            verwendung = MATERIALENTNAHME;
            this.artikel = artikel;

            lvReststücke.HideColumn(chArtikelnummer);
            lvReststücke.HideColumn(chMenge);
            // The headers are relabelled even while chMenge is hidden, so they read correctly if
            // the column is shown.
            chMenge.Text = Sprachtools.Translate("Menge in Lagereinheit");
            chMengePPS.Text = Sprachtools.Translate("Menge");
            this.mengeVar = mengeVar;
            ecVariableMenge.WertEinheit = this.mengeVar;
            this.lagerplatzID = lagerplatzID;
            HideEinheitenControls();
            reststücke = null;
            // Picture editing is locked and checkboxes are enabled so the caller can pick rows for
            // withdrawal.
            picReststück.Protected = true;
            lvReststücke.CheckBoxes = true;

            GetAnzeigeNKS();
            FillListView();
        }

        /// <summary>
        /// Return mode takes the pieces and single stock objects from the caller instead of loading
        /// them; archiv is set to true so archived pieces in the given list are shown too.
        /// </summary>
        public void InitFürMR(ArrayList reststücke, ArrayList einzelobjekte, Artikel artikel)
        {
            verwendung = MATERIALRÜCKGABE;
            this.artikel = artikel;
            archiv = true;

            lvReststücke.HideColumn(chMenge);
            chMenge.Text = "Menge in Lagereinheit";
            chMengePPS.Text = "Menge";
            this.reststücke = reststücke;
            this.lagereinzelobjekte = einzelobjekte;

            HideEinheitenControls();
            picReststück.Protected = true;
            lvReststücke.CheckBoxes = true;

            GetAnzeigeNKS();
            // Unlike FillListView, this path only loads lists that are non-empty and does not
            // restore a custom sort column.
            lvReststücke.Empty();
            if (this.reststücke != null && this.reststücke.Count != 0)
                LadeReststücke();
            if (lagereinzelobjekte != null && lagereinzelobjekte.Count != 0)
                LadeLagerEinzelobjekte();
        }
        #endregion


        #region Private Funktionen

        /// <summary>
        /// Blendet je nach Verwendung einige Einheitenkontrollen aus,
        /// und entfernt Anzeige der Reststückverwaltung
        /// </summary>
        private void HideEinheitenControls()
        {
            // The condition reduces to: article view, or the article has no remnant management, or
            // it has number management in stock. For example, in withdrawal mode with remnant
            // management and no number management, the withdrawal and total controls stay visible.
            if (verwendung == ARTIKEL || (!artikel.Reststückverwaltung || (artikel.Reststückverwaltung && artikel.NummernverwaltungInLager)))
            {
                ecEntnahmeRS.Visible = false;
                laEntnahmeMenge.Visible = false;
                ecSumme.Visible = false;
                laSumme.Visible = false;

                SetControlPositions();
            }

            // The variable amount is only shown in withdrawal mode.
            if (verwendung != MATERIALENTNAHME)
            {
                ecVariableMenge.Visible = false;
                laMengeVar.Visible = false;
            }
            // In return mode with remnant management and no number management, the panel keeps the
            // withdrawal and total rows; its height becomes 28 + 23 + 2 = 53 pixels. Without
            // remnant management SetControlPositions has already hidden the panel.
            if (verwendung == MATERIALRÜCKGABE)
                if (!artikel.Reststückverwaltung || (artikel.Reststückverwaltung && !artikel.NummernverwaltungInLager))
                    plAnzeige.Height = ecSumme.Location.Y + ecSumme.Height + 2;

            // The archive checkbox is always hidden in return mode, hidden in withdrawal mode
            // under the same condition as the unit controls, and never hidden here in article
            // view.
            if (verwendung == MATERIALRÜCKGABE || (verwendung != ARTIKEL && (!artikel.Reststückverwaltung || (artikel.Reststückverwaltung && artikel.NummernverwaltungInLager))))
                cbArchiv.Visible = false;
            
            //Verschiebe Controls nach oben
            void SetControlPositions()
            {
                if (verwendung == MATERIALRÜCKGABE)
                {
                    plAnzeige.Visible = false;
                }
                else if (verwendung == ARTIKEL) return;
                else
                {
                    laMengeVar.Location = laEntnahmeMenge.Location;
                    ecVariableMenge.Location = ecEntnahmeRS.Location;
                    plAnzeige.Height = ecVariableMenge.Location.Y + ecVariableMenge.Height + 2;
                }
            }
        }

        /// <summary>
        /// Setzt die vorhandene Materialentnahmemenge für den ganzen Artikel oder für das Artikel-Reststück
        /// </summary>
        /// <param name="mengeRS">Menge der bisher aus dem Reststück entnommenen Einheiten</param>
        /// <param name="mengeMaterial">Angewandte Materialentnahmemengen</param>
        public void SetEntnahmeMenge(WertEinheit mengeRS, WertEinheit mengeMaterial)
        {
            // The total is computed with the WertEinheit addition operator. Labels change only in
            // withdrawal and return mode; article view keeps the designer texts.
            ecEntnahmeRS.WertEinheit = mengeRS;
            ecSumme.WertEinheit = mengeRS + mengeMaterial;
            this.mengeMaterial = mengeMaterial;
            if (verwendung == MATERIALENTNAHME)
            {
                laEntnahmeMenge.Text = "Entnahme durch RS";
                laSumme.Text = "Gesamtentnahme";
            }
            else if (verwendung == 3)
            {
                laEntnahmeMenge.Text = "Rückgabe durch RS";
                laSumme.Text = "Gesamtrückgabe";
            }
        }


        private void GetAnzeigeNKS()
        {
            // The configuration is read anew for each of the four assignments, and all use the
            // same configured number of decimal places.
            format = "n" + ZephirEinrichtung.GetEinrichtung().MengenangabenNKS;

            ecEntnahmeRS.MaxNachkommaStellen = ZephirEinrichtung.GetEinrichtung().MengenangabenNKS;
            ecVariableMenge.MaxNachkommaStellen = ZephirEinrichtung.GetEinrichtung().MengenangabenNKS;
            ecSumme.MaxNachkommaStellen = ZephirEinrichtung.GetEinrichtung().MengenangabenNKS;
        }

        /// <summary>
        /// Füllt die ListView je nach Verwendung mit Daten
        /// </summary>
        private void FillListView()
        {
            // Pieces are loaded only for articles with remnant management, and single stock
            // objects only in withdrawal or return mode with number management in stock. The final
            // sort restore uses the current user's database connection, so a user must be logged
            // in.
            lvReststücke.Items.Clear();
            lvReststücke.BeginUpdate();

            if (artikel.Reststückverwaltung)
                LadeReststücke();

            if (verwendung == MATERIALENTNAHME || verwendung == MATERIALRÜCKGABE)
                if (artikel.NummernverwaltungInLager)
                    LadeLagerEinzelobjekte();

            lvReststücke.Load_CustomSortColumn(Benutzerverwaltung.User.Current.Datenbankverbindung, true);

            lvReststücke.EndUpdate();
        }

        /// <summary>
        /// Alle vom Artikel vorhandenen Reststücke auflisten
        /// </summary>
        private void LadeReststücke()
        {
            // With a set article, the cached list is replaced from artikel.Reststücke only when it
            // is null or empty. A ZephirRecordNotFoundException shows its message and leaves the
            // list view unchanged.
            if (artikel != null && !artikel.Reststückverwaltung) return;
            if (artikel != null)
            {
                if (reststücke == null || reststücke.Count == 0)
                {
                    try
                    {
                        reststücke = artikel.Reststücke;
                    }
                    catch (ZephirRecordNotFoundException e)
                    {
                        MessageBox.Show(e.Message, "Hinweis", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }
            }

            lvReststücke.BeginUpdate();

            foreach (object o in reststücke)
            {
                // Archived pieces are listed only while archiv is true.
                if (archiv || !((Reststück)o).Archiv)
                {
                    Reststück rs = (Reststück)o;
                    // Pieces without a quantity or quantity unit are skipped, because AddReststück
                    // formats those values.
                    if (rs.Menge == null || rs.Menge.AktEinheit == null)
                        continue;

                    // Rows are added through AddOptimiert and only made visible by
                    // ShowAddedListViewItems after the loop; DoEvents after each row keeps the UI
                    // responsive during long loads.
                    lvReststücke.Items.AddOptimiert(AddReststück(rs));
                    Application.DoEvents();
                }
            }
            lvReststücke.Items.ShowAddedListViewItems();
            lvReststücke.EndUpdate();
        }

        private void LadeLagerEinzelobjekte()
        {
            // The progress dialog is shown before the possibly slow database query so the user
            // sees activity.
            ProgressDialog3 pd = InitProgressDialog();
            pd.SetText("Die Lagereinzelobjekte werden geladen.\r\nDies kann einen Moment dauern.");
            pd.Show();
            Application.DoEvents();
            // Loads only when no list was handed in or cached: stock-type objects of the article
            // at the stored storage place.
            if (lagereinzelobjekte == null || lagereinzelobjekte.Count == 0)
            {
                if (artikel != null)
                {
                    lagereinzelobjekte = new ArrayList();
                    lagereinzelobjekte.AddRange(LagerEinzelobjekt.GetLagereinzelobjekte(artikel.ID, lagerplatzID, LEOTyp.Bestand));
                }
            }

            // The maximum is the full count, but PerformStep only runs for objects that pass the
            // empty-quantity filter. When LeereLEOanzeigen is false, the bar may end before its
            // maximum.
            pd.SetMaximum(lagereinzelobjekte.Count);

            pd.Focus();

            lvReststücke.BeginUpdate();
            foreach (LagerEinzelobjekt leo in lagereinzelobjekte)
            {
                if (LeereLEOanzeigen || leo.Menge != 0)
                {
                    Application.DoEvents();
                    pd.PerformStep();
                    // An object already referenced by a listed piece is skipped, so each stock
                    // item appears once, as its remnant row.
                    if (!SchonAlsReststück(leo))
                    {
                        ListViewItem lvi = new ListViewItem(new string[lvReststücke.Columns.Count]);
                        lvi.Tag = leo;
                        lvi.SubItems[chBezeichnung.Index].Text = leo.Bezeichnung;
                        // Quantity is shown in the sales unit and, converted, in the production
                        // (PPS) unit.
                        lvi.SubItems[chMenge.Index].Text = Fenvito.Format.NKSMinAnzeige(leo.Menge) + " " +  artikel.BasisArtikel.VKEinheit;
                        lvi.SubItems[chMengePPS.Index].Text = Fenvito.Format.NKSMinAnzeige(artikel.BasisArtikel.VkEinheitZuPpsEinheit(leo.Menge))
                                                              + " " + artikel.BasisArtikel.PPSEinheit;
                        lvi.SubItems[chSeriennummer.Index].Text = leo.Serial;
                        lvi.SubItems[chChargennummer.Index].Text = leo.Charge;
                        lvi.SubItems[chZeichnungsnummer.Index].Text = leo.Zeichnungsnummer;
                        // The purchase date is preferred; the production date is used otherwise,
                        // and the cell is left empty when neither applies.
                        lvi.SubItems[chEinkauf.Index].Text = leo.EinkaufsDatum != null
                            ? leo.EinkaufsDatum.Date.ToShortDateString()
                            : leo.HerstellungsDatum != null
                                ? leo.HerstellungsDatum.Date.ToShortDateString()
                                : "";
                        // The article number is only written when the header is still part of the
                        // column collection.
                        if (lvReststücke.Columns.Contains(chArtikelnummer))
                            lvi.SubItems[chArtikelnummer.Index].Text = artikel.Artikelnummer;
                        // The type label follows a fixed priority: serial number, then batch, then
                        // drawing number management, each only in the LagerPlusVerkauf setting.
                        if (artikel.BasisArtikel.SerienNrVerw == SerienNrVerw.LagerPlusVerkauf)
                            lvi.SubItems[chTyp.Index].Text = "Seriennummer";
                        else if (artikel.BasisArtikel.ChargenNrVerw == ChargenNrVerw.LagerPlusVerkauf)
                            lvi.SubItems[chTyp.Index].Text = "Charge";
                        else if (artikel.BasisArtikel.ZeichnungsNrVerw == ZeichnungsNrVerw.LagerPlusVerkauf)
                            lvi.SubItems[chTyp.Index].Text = "Zeichnungsnummer";
                        // Rows are coloured by their PPS quantity only in withdrawal mode for
                        // articles with remnant management.
                        if (verwendung == MATERIALENTNAHME && artikel.Reststückverwaltung)
                            SetLviColor(lvi,
                                new WertEinheit(artikel.BasisArtikel.VkEinheitZuPpsEinheit(leo.Menge),
                                    artikel.BasisArtikel.PPSEinheit));

                        // If the storage place lookup fails, the Lager cell stays empty with a
                        // null Tag, so HasLagerPlatz later gets null for this row.
                        try
                        {
                            LagerPlatz lp = LagerManager.GetLagerPlatz(leo.LagerplatzID);
                            lvi.SubItems[chLager.Index].Text = lp.FullName;
                            lvi.SubItems[chLager.Index].Tag = lp;
                        }
                        catch { }
                        lvReststücke.Items.AddOptimiert(lvi);
                    }
                }
            }

            lvReststücke.Items.ShowAddedListViewItems();

            lvReststücke.EndUpdate();
            // The dialog is closed only at the end of a normal run.
            pd.Close();
        }


        /// <summary>
        /// Überprüft, ob der übergeben Lagereinzelobjekt schon als Reststück angelegt
        /// und somit schon vorhand ist.
        /// </summary>
        /// <param name="leo"></param>
        /// <returns></returns>
        private bool SchonAlsReststück(LagerEinzelobjekt leo)
        {
            // Linear scan over the cached pieces for every stock object; with no cached pieces
            // nothing counts as duplicate.
            if (reststücke != null)
                foreach (Reststück rs in reststücke)
                    if (rs.LagerEinzelobjektID == leo.ID)
                        return true;
            return false;
        }

        /// <summary>
        /// Initialisiert den ProgessDialog
        /// </summary>
        /// <returns></returns>
        private WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialog3 InitProgressDialog()
        {
            // Progress starts at 0 with a step of 1 per object, and the cancel button is hidden;
            // the LostFocus handler pulls the dialog back to the front.
            WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialog3 pd = new WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialog3();
            pd.LostFocus += pd_lostfocus;

            pd.AutoSize = true;


            pd.SetStep(1);
            pd.SetValue(0);
            pd.ShowCancelButton = false;
            return pd;
        }


        /// <summary>
        /// Erstellt einen ListViewItem mit den Werten des übergebenen Reststücks
        /// </summary>
        /// <param name="rs"></param>
        /// <returns></returns>
        private ListViewItem AddReststück(Reststück rs)
        {
            // The string array gives the row one subitem per column, so every SubItems[...Index]
            // access below has a slot.
            ListViewItem lvi = new ListViewItem(new string[lvReststücke.Columns.Count]);
            lvi.Tag = rs;

            // A piece without a number is marked "Neu" in a distinct colour; the double-click
            // handler checks this text to decide whether to create new pieces or update an
            // existing one.
            lvi.SubItems[chReststücknummer.Index].Text = String.IsNullOrEmpty(rs.Reststücknummer)
                ? "Neu"
                : rs.Reststücknummer;
            if (lvi.SubItems[chReststücknummer.Index].Text == "Neu")
                lvi.ForeColor = SystemColors.ActiveCaption;

            lvi.SubItems[chBezeichnung.Index].Text = rs.Bezeichnung;
            // Withdrawal mode colours by PPS quantity; return mode fills the article number cell
            // instead.
            if (verwendung == MATERIALENTNAHME)
                SetLviColor(lvi, new WertEinheit(rs.MengePPS.Wert, rs.MengePPS.AktEinheit));
            else if (verwendung == MATERIALRÜCKGABE)
                lvi.SubItems[chArtikelnummer.Index].Text = artikel.Artikelnummer;
            lvi.SubItems[chMenge.Index].Text = Fenvito.Format.NKSMinAnzeige(rs.Menge.Wert) + " " +  rs.Menge.AktEinheit;
            lvi.SubItems[chMengePPS.Index].Text = Fenvito.Format.NKSMinAnzeige(rs.MengePPS.Wert) + " " +  rs.MengePPS.AktEinheit;
            lvi.SubItems[chLänge.Index].Text = Fenvito.Format.NKSMinAnzeige(rs.Länge.Wert) + " " +  rs.Länge.AktEinheit;
            lvi.SubItems[chBreite.Index].Text = Fenvito.Format.NKSMinAnzeige(rs.Breite.Wert) + " " +  rs.Breite.AktEinheit;
            lvi.SubItems[chHöhe.Index].Text = Fenvito.Format.NKSMinAnzeige(rs.Höhe.Wert) + " " +  rs.Höhe.AktEinheit;
            lvi.SubItems[chSeriennummer.Index].Text =
                String.IsNullOrEmpty(rs.Seriennummer) ? "" : rs.Seriennummer;
            lvi.SubItems[chChargennummer.Index].Text =
                String.IsNullOrEmpty(rs.Chargennummer) ? "" : rs.Chargennummer;
            lvi.SubItems[chZeichnungsnummer.Index].Text =
                String.IsNullOrEmpty(rs.Zeichnungsnummer) ? "" : rs.Zeichnungsnummer;
            // The LagerPlatz is stored in the cell's Tag so the selection handler can pass it to
            // HasLagerPlatz; without one the Tag is null.
            if (rs.LagerPlatz != null)
            {
                lvi.SubItems[chLager.Index].Text = rs.LagerPlatz.FullName;
                lvi.SubItems[chLager.Index].Tag = rs.LagerPlatz;
            }
            else
                lvi.SubItems[chLager.Index].Tag = null;
            lvi.SubItems[chHöhe.Index].Text = Fenvito.Format.NKSMinAnzeige(rs.Höhe.Wert) + " " +  rs.Höhe.AktEinheit;
            // The Typ column tells archived pieces from active ones, replacing the
            // number-management labels used for stock objects.
            lvi.SubItems[chTyp.Index].Text = rs.Archiv ? "Archiv" : "Reststück";
            return lvi;
        }

        /// <summary>
        /// Erstellt "anz" neue Reststücke jeweils mit den Werten des Reststücks "quelle"
        /// </summary>
        /// <param name="anz">Anzahl der zu erstellenden Reststücke</param>
        /// <param name="quelle">Reststück mit Daten, die für die zu erstellenden RS genutzt werden sollen</param>
        private void ErstelleReststücke(int anz, Reststück quelle)
        {
            // Creates and saves anz copies, loading the article once per copy from the source's
            // variant ID. A count of 0 or less creates nothing. For example, anz = 2 adds two
            // saved pieces, each shown and then checked.
            if (anz == 0) return;
            ArrayList newSelected = new ArrayList();
            for (int i = 0; i < anz; i++)
            {
                Reststück rs = new Reststück(Artikel.Load(quelle.VariantenID), true);
                rs.Kopieren(quelle);
                rs.Save();
                ListViewItem lvi = AddReststück(rs);
                lvReststücke.Items.AddOptimiert(lvi);
                newSelected.Add(lvi);
            }
            lvReststücke.Items.ShowAddedListViewItems();
            // Rows are checked only after they are shown, and each check raises ItemChecked for
            // the listener.
            foreach (ListViewItem lvi in newSelected)
                lvi.Checked = true;
        }

        /// <summary>
        /// Needs a selected row: the first selected row is unchecked, which raises ItemChecked so
        /// listeners drop it, and is then replaced at the same index by a new row for rs. The new
        /// row is selected and checked.
        /// </summary>
        private void UpdateReststückLvi(Reststück rs)
        {
            ListViewItem lvi = AddReststück(rs);
            int index = lvReststücke.SelectedItems[0].Index;
            lvReststücke.SelectedItems[0].Checked = false;
            lvReststücke.SelectedItems[0].Remove();
            lvReststücke.Items.Insert(index, lvi);
            lvi.Selected = true;
            lvi.Checked = true;
        }

        private void SetLviColor(ListViewItem lvi, WertEinheit menge)
        {
            // Without a remnant management licence, rows keep their default colour.
            if (Lizenzen.GetLicenseCount(LizenzTyp.ART_BASE_RESTSTÜCKVERW) == 0)
                return;
            // The row quantity is converted to the target's unit before the comparison. Greater
            // than the target, equal to it and smaller each get their own colour.
            menge.ConvertTo(mengeVar.AktEinheit);
            if (menge.Wert > mengeVar.Wert)
                lvi.ForeColor = Color.FromArgb(0, 112, 32);
            else if (menge.Wert == mengeVar.Wert)
                lvi.ForeColor = Color.FromArgb(112, 160, 0);
            else
                lvi.ForeColor = Color.FromArgb(144, 144, 144);
        }

        #endregion

        #region Private Datenfelder

        private MenuItem miSep = new MenuItem("-");
        private MenuItem miLöschen;
        private MenuItem miInsertFromClipboard;
        private MenuItem miAlleMarkieren;
        private MenuItem miMarkierungUmkehren;

        /// <summary>
        /// Single stock objects currently listed; null or empty means they are reloaded on the next
        /// load.
        /// </summary>
        private ArrayList lagereinzelobjekte;

        /// <summary>
        /// Cached pieces; null or empty makes LadeReststücke fetch them again from the article.
        /// </summary>
        private ArrayList reststücke;
        private Artikel artikel;
        /// <summary>
        /// Whether archived pieces are listed; follows cbArchiv except in return mode, where it is
        /// always true.
        /// </summary>
        private bool archiv;

        /// <summary>
        /// When true, stock objects with quantity 0 are listed as well.
        /// </summary>
        public bool LeereLEOanzeigen = true;
        #endregion

        #region Events
        /// <summary>
        /// Event Handler bei Markierungsänderungen
        /// in der Listview, die durch den User ausgelöst werden
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckedChanged(object sender, EventArgs e)
        {
            // Archive checkbox handler; ignored in return mode. The cached piece list is not
            // reset, so the toggle only changes which cached pieces pass the archive filter.
            if (verwendung == 3)
                return;
            archiv = cbArchiv.Checked;
            plBild.Visible = false;
            FillListView();
            if (verwendung == MATERIALENTNAHME)
            {
                // After the reload the withdrawal through pieces is reset to 0 in the PPS unit, so
                // the total equals the stored material amount.
                SetEntnahmeMenge(new WertEinheit(0, artikel.BasisArtikel.PPSEinheit), mengeMaterial);
            }
        }

        private void lvReststücke_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (ItemChecked != null)
                ItemChecked(sender, e);
        }

        private void lvReststücke_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The picture panel is shown only in withdrawal or return mode, and only when the
            // first selected row is a piece with image data.
            if (verwendung == MATERIALENTNAHME || verwendung == MATERIALRÜCKGABE)
            {
                if (lvReststücke.SelectedItems.Count > 0 && lvReststücke.SelectedItems[0].Tag is Reststück &&
                    ((Reststück)lvReststücke.SelectedItems[0].Tag).ImageData != null)
                {
                    picReststück.ImageData = ((Reststück)lvReststücke.SelectedItems[0].Tag).ImageData;
                    plBild.Visible = true;
                }
                else
                    plBild.Visible = false;
            }
            else plBild.Visible = false;

            // HasLagerPlatz gets the LagerPlatz stored in the Lager cell's Tag. That is null for
            // rows whose storage place was unknown, and also when nothing is selected.
            if (HasLagerPlatz != null)
            {
                if (lvReststücke.SelectedItems.Count == 0)
                    HasLagerPlatz.Lagerplatz = null;
                else
                    HasLagerPlatz.Lagerplatz = lvReststücke.SelectedItems[0].SubItems[chLager.Index].Tag as LagerPlatz;
            }
        }

        private void lvReststücke_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Needs a selected row and a remnant management licence; withdrawal mode has no
            // double-click action.
            if (lvReststücke.SelectedItems.Count == 0 || Lizenzen.GetLicenseCount(LizenzTyp.ART_BASE_RESTSTÜCKVERW) == 0)
                return;
            if (verwendung == MATERIALRÜCKGABE)
            {
                if (lvReststücke.SelectedItems[0].Tag is Reststück)
                {
                    ReststückDialog rsdl =
                        new ReststückDialog((Reststück)lvReststücke.SelectedItems[0].Tag);
                    rsdl.InitFürEinlagerung();
                    if (rsdl.ShowDialog() == DialogResult.OK)
                    {
                        // For the "Neu" row, all requested pieces are created new. For an existing
                        // piece, it is overwritten and saved, and one fewer is created: requesting
                        // 3 updates the row and adds 2.
                        Reststück newRst = rsdl.GetReststück();
                        //Handelt es sich um den Item mit den Material Werten
                        if (lvReststücke.SelectedItems[0].SubItems[chReststücknummer.Index].Text == "Neu")
                            ErstelleReststücke(rsdl.GetAnzahl(), newRst);
                        else
                        {
                            Reststück rs = (Reststück)lvReststücke.SelectedItems[0].Tag;
                            rs.Kopieren(newRst);
                            rs.Save();
                            UpdateReststückLvi(rs);

                            ErstelleReststücke(rsdl.GetAnzahl() - 1, newRst);
                        }

                        // If the edited piece belongs to a stock object, that object's quantity is
                        // set to the piece quantity and saved.
                        if (newRst.LagerEinzelobjektID > 0)
                        {
                            LagerEinzelobjekt leo = new LagerEinzelobjekt(newRst.LagerEinzelobjektID);
                            leo.Menge = newRst.Menge.Wert;
                            leo.Save();
                        }
                    }
                }
                else if (lvReststücke.SelectedItems[0].Tag is LagerEinzelobjekt)
                {
                    var leo = lvReststücke.SelectedItems[0].Tag as LagerEinzelobjekt;
                    
                    // Only stock objects whose article has remnant management can become pieces.
                    if (!Artikel.Load(leo.VariantenID).Reststückverwaltung) return;
                    var newReststück = new Reststück(Artikel.Load(leo.VariantenID), true, leo);
                    newReststück.Kopieren(leo);
                    ReststückDialog rsdl = new ReststückDialog(newReststück);
                    rsdl.InitFürEinlagerung();
                    if (rsdl.ShowDialog() == DialogResult.OK)
                    {
                        // On OK the stock row is unchecked first. The object's quantity is then
                        // taken from the edited piece, both are saved, and the row is replaced by
                        // the piece's row. On cancel, DeleteIfNull is called on the prepared
                        // piece.
                        lvReststücke.SelectedItems[0].Checked = false;
                        newReststück.Kopieren(rsdl.GetReststück());
                        leo.Menge = newReststück.Menge.Wert;
                        leo.Save();
                        newReststück.Save();
                        UpdateReststückLvi(newReststück);
                    }
                    else
                        newReststück.DeleteIfNull();
                }
            }
            else if (verwendung == ARTIKEL)
                if (!lvReststücke.Protected)
                {
                    ReststückEditDialog rsd =
                        new ReststückEditDialog(LizenzTyp.ART_BASE_RESTSTÜCKVERW, "CA", lvReststücke.SelectedItems[0].Tag as Reststück);
                    DialogResult dr = rsd.ShowDialog();
                    // The cache is cleared whatever the dialog result, so the next load reads
                    // fresh data.
                    reststücke = null;
                    if (dr == DialogResult.OK)
                    {
                        // A piece archived while archived ones are hidden is removed from the
                        // list; otherwise its row is rebuilt. The Ignore result also removes the
                        // row.
                        if (!archiv && rsd.Reststück.Archiv)
                            // das Reststück ist jetzt archiviert worden
                            lvReststücke.SelectedItems[0].Remove();
                        else
                            UpdateReststückLvi(rsd.Reststück);
                    }
                    else if (dr == DialogResult.Ignore)
                        lvReststücke.SelectedItems[0].Remove();
                }
        }

        /// <summary>
        /// Looks only at the first top-level open form; if the sender is a progress dialog it gets
        /// focus back, and the loop stops either way.
        /// </summary>
        private void pd_lostfocus(object sender, EventArgs e)
        {
            ProgressDialog3 pd;
            foreach (Form f in Application.OpenForms)
                if (f.TopLevel)
                {
                    pd = null;
                    if (sender is ProgressDialog3)
                    {
                        pd = (ProgressDialog3)sender;
                        pd.Focus();
                    }
                    break;
                }
        }

        private void OnLöschen(object sender, EventArgs e)
        {
            // Works only in article view with the delete entry enabled; deletes the first selected
            // piece, clears the cache and removes its row.
            if (miLöschen.Enabled && verwendung == ARTIKEL)
            {
                if (lvReststücke.SelectedItems.Count > 0)
                {
                    Reststück rs = lvReststücke.SelectedItems[0].Tag as Reststück;
                    rs.Delete();
                    reststücke = null;
                    lvReststücke.SelectedItems[0].Remove();
                }
            }
        }

        /// <summary>
        /// The editable list's NeuItem row is never checked.
        /// </summary>
        private void miAlleMarkieren_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < lvReststücke.Items.Count; i++)
                if (lvReststücke.Items[i] != lvReststücke.NeuItem)
                    lvReststücke.Items[i].Checked = true;
        }

        /// <summary>
        /// Flips every row's checked state except NeuItem's.
        /// </summary>
        private void miMarkierungUmkehren_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < lvReststücke.Items.Count; i++)
                if (lvReststücke.Items[i] != lvReststücke.NeuItem)
                    lvReststücke.Items[i].Checked = !lvReststücke.Items[i].Checked;
        }

        /// <summary>
        /// Requires the paste entry enabled and an unprotected list.
        /// </summary>
        private void miInsertFromClipboard_Click(object sender, EventArgs e)
        {
            if (!miInsertFromClipboard.Enabled || lvReststücke.Protected) return;
            // Markierungen aus der Zwischenablage lesen

            if (Clipboard.GetDataObject().GetDataPresent(DataFormats.Text))
            {
                // CR becomes a space, LF a row break and tab a field break. For example,
                // "SN1\tCH7\r\nSN2" becomes "SN1,CH7 ;SN2", giving the rows "SN1,CH7 " and "SN2".
                string[] clipRows = Clipboard.GetDataObject().GetData(DataFormats.Text).ToString().
                    Replace('\r', ' ').Replace('\n', ';').Replace('\t', ',').Split(';');

                foreach (string clipRow in clipRows)
                {
                    if (clipRow.Trim() == "") continue;
                    
                    // At most the first three non-blank fields of a row are kept, trimmed and
                    // lowercased.
                    string[] sn_cn_znr_ = clipRow.Split(',');
                    List<string> clipZeile = new List<string>();
                    foreach (string s in sn_cn_znr_)
                        if (!String.IsNullOrWhiteSpace(s) && clipZeile.Count < 3)
                            clipZeile.Add(s.Trim().ToLower());

                    if (clipZeile.Count > 0)
                        foreach (ListViewItem lvi in lvReststücke.Items)
                        {
                            // Already checked rows are left alone, so matches from earlier
                            // clipboard rows stay checked.
                            if (lvi.Checked) continue;

                            bool eintragGefunden = true;
                            List<string> sn_cn_znr = new List<string>();
                            if (!String.IsNullOrEmpty(lvi.SubItems[chSeriennummer.Index].Text))
                                sn_cn_znr.Add(lvi.SubItems[chSeriennummer.Index].Text.Trim().ToLower());
                            if (!String.IsNullOrEmpty(lvi.SubItems[chChargennummer.Index].Text))
                                sn_cn_znr.Add(lvi.SubItems[chChargennummer.Index].Text.Trim().ToLower());
                            if (!String.IsNullOrEmpty(lvi.SubItems[chZeichnungsnummer.Index].Text))
                                sn_cn_znr.Add(lvi.SubItems[chZeichnungsnummer.Index].Text.Trim().ToLower());

                            if (sn_cn_znr.Count == 0)
                                continue; //Eintrag muss mindestens eins der genannten Attrbute haben

                            // A row matches only if every clipboard value equals one of its
                            // serial, batch or drawing numbers, in any order. "sn1,ch7" matches a
                            // row with SN1 and CH7 but not one with only SN1.
                            foreach (string s in clipZeile)
                            {
                                bool attributGefunden = false;
                                foreach (string sname in sn_cn_znr)
                                    if (s == sname)
                                    {
                                        attributGefunden = true;
                                        break;
                                    }

                                if (!attributGefunden)
                                {
                                    eintragGefunden = false;
                                    break;
                                }
                            }

                            lvi.Checked = eintragGefunden;
                        }
                }
            }
            else
            {
                WindowsControlLibrary.Misc.ZephirEvents.Notification(Sprachtools.Translate("Die Zwischenablage enthält keinen Text."));
            }
        }


        /// <summary>
        /// The paste entry appears only when the list has rows; the separator shows when paste or
        /// delete is enabled.
        /// </summary>
        void ContextMenu_Popup(object sender, EventArgs e)
        {
            miInsertFromClipboard.Visible = lvReststücke.Items.Count > 0;
            miInsertFromClipboard.Enabled = lvReststücke.Items.Count > 0;
            miSep.Visible = miInsertFromClipboard.Enabled || miLöschen.Enabled;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Shift+Insert counts only while the list has focus, Ctrl+V anywhere in the control;
            // returning true keeps the key from being processed further.
            if ((lvReststücke.Focused && keyData == (Keys.Shift | Keys.Insert)) || keyData == (Keys.Control | Keys.V))
            {
                miInsertFromClipboard_Click(null, null);
                return true;
            }
            else
                return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion Events

        #region Dispose
        /// <summary>
        /// Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">Auf true setzen, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls auf false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are disposed when disposing is true; base cleanup runs in
            // every case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion


        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.plBild = new System.Windows.Forms.Panel();
            this.picReststück = new WindowsControlLibrary.SpecialControls.PictureHolder();
            this.plAnzeige = new System.Windows.Forms.Panel();
            this.ecVariableMenge = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.ecSumme = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.ecEntnahmeRS = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.laSumme = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laEntnahmeMenge = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laMengeVar = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cbArchiv = new System.Windows.Forms.CheckBox();
            this.plListview = new System.Windows.Forms.Panel();
            this.lvReststücke = new WindowsControlLibrary.SpecialControls.EditableListView();
            this.chReststücknummer = new System.Windows.Forms.ColumnHeader();
            this.chArtikelnummer = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chMenge = new System.Windows.Forms.ColumnHeader();
            this.chMengePPS = new System.Windows.Forms.ColumnHeader();
            this.chLänge = new System.Windows.Forms.ColumnHeader();
            this.chBreite = new System.Windows.Forms.ColumnHeader();
            this.chHöhe = new System.Windows.Forms.ColumnHeader();
            this.chTyp = new System.Windows.Forms.ColumnHeader();
            this.chSeriennummer = new System.Windows.Forms.ColumnHeader();
            this.chChargennummer = new System.Windows.Forms.ColumnHeader();
            this.chZeichnungsnummer = new System.Windows.Forms.ColumnHeader();
            this.chEinkauf = new System.Windows.Forms.ColumnHeader();
            this.chLager = new System.Windows.Forms.ColumnHeader();
            this.plBild.SuspendLayout();
            this.plAnzeige.SuspendLayout();
            this.plListview.SuspendLayout();
            this.SuspendLayout();
            // 
            // plBild
            // 
            this.plBild.Controls.Add(this.picReststück);
            this.plBild.Dock = System.Windows.Forms.DockStyle.Right;
            this.plBild.Location = new System.Drawing.Point(543, 0);
            this.plBild.Name = "plBild";
            this.plBild.Size = new System.Drawing.Size(146, 187);
            this.plBild.TabIndex = 3;
            this.plBild.Visible = false;
            // 
            // picReststück
            // 
            this.picReststück.BackColor = System.Drawing.SystemColors.Window;
            this.picReststück.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picReststück.Dock = System.Windows.Forms.DockStyle.Top;
            this.picReststück.ForeColor = System.Drawing.SystemColors.ControlText;
            this.picReststück.ImageData = null;
            this.picReststück.Location = new System.Drawing.Point(0, 0);
            this.picReststück.Name = "picReststück";
            this.picReststück.Protected = false;
            this.picReststück.Size = new System.Drawing.Size(146, 184);
            this.picReststück.TabIndex = 0;
            this.picReststück.Title = "Bild";
            // 
            // plAnzeige
            // 
            this.plAnzeige.Controls.Add(this.ecVariableMenge);
            this.plAnzeige.Controls.Add(this.ecSumme);
            this.plAnzeige.Controls.Add(this.ecEntnahmeRS);
            this.plAnzeige.Controls.Add(this.laSumme);
            this.plAnzeige.Controls.Add(this.laEntnahmeMenge);
            this.plAnzeige.Controls.Add(this.laMengeVar);
            this.plAnzeige.Controls.Add(this.cbArchiv);
            this.plAnzeige.Dock = System.Windows.Forms.DockStyle.Top;
            this.plAnzeige.Location = new System.Drawing.Point(0, 0);
            this.plAnzeige.Name = "plAnzeige";
            this.plAnzeige.Size = new System.Drawing.Size(543, 82);
            this.plAnzeige.TabIndex = 7;
            // 
            // ecVariableMenge
            // 
            this.ecVariableMenge.ComboboxProtected = true;
            this.ecVariableMenge.EinheitenListe = null;
            this.ecVariableMenge.Location = new System.Drawing.Point(135, 55);
            this.ecVariableMenge.Name = "ecVariableMenge";
            this.ecVariableMenge.Protected = true;
            this.ecVariableMenge.ShowBerechnenButton = false;
            this.ecVariableMenge.Size = new System.Drawing.Size(178, 23);
            this.ecVariableMenge.TabIndex = 9;
            this.ecVariableMenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ecVariableMenge.TextboxProtected = true;
            this.ecVariableMenge.TextboxProtectedSperre = false;
            // 
            // ecSumme
            // 
            this.ecSumme.ComboboxProtected = true;
            this.ecSumme.EinheitenListe = null;
            this.ecSumme.Location = new System.Drawing.Point(135, 28);
            this.ecSumme.Name = "ecSumme";
            this.ecSumme.Protected = true;
            this.ecSumme.ShowBerechnenButton = false;
            this.ecSumme.Size = new System.Drawing.Size(178, 23);
            this.ecSumme.TabIndex = 8;
            this.ecSumme.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ecSumme.TextboxProtected = true;
            this.ecSumme.TextboxProtectedSperre = false;
            // 
            // ecEntnahmeRS
            // 
            this.ecEntnahmeRS.ComboboxProtected = true;
            this.ecEntnahmeRS.EinheitenListe = null;
            this.ecEntnahmeRS.Location = new System.Drawing.Point(135, 1);
            this.ecEntnahmeRS.Name = "ecEntnahmeRS";
            this.ecEntnahmeRS.Protected = true;
            this.ecEntnahmeRS.ShowBerechnenButton = false;
            this.ecEntnahmeRS.Size = new System.Drawing.Size(178, 23);
            this.ecEntnahmeRS.TabIndex = 7;
            this.ecEntnahmeRS.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ecEntnahmeRS.TextboxProtected = true;
            this.ecEntnahmeRS.TextboxProtectedSperre = false;
            // 
            // laSumme
            // 
            this.laSumme.Location = new System.Drawing.Point(3, 30);
            this.laSumme.Name = "laSumme";
            this.laSumme.Size = new System.Drawing.Size(126, 21);
            this.laSumme.TabIndex = 6;
            this.laSumme.Text = "Gesamtentnahme";
            this.laSumme.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laEntnahmeMenge
            // 
            this.laEntnahmeMenge.Location = new System.Drawing.Point(3, 3);
            this.laEntnahmeMenge.Name = "laEntnahmeMenge";
            this.laEntnahmeMenge.Size = new System.Drawing.Size(126, 21);
            this.laEntnahmeMenge.TabIndex = 2;
            this.laEntnahmeMenge.Text = "Entnahme durch RS";
            this.laEntnahmeMenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laMengeVar
            // 
            this.laMengeVar.Location = new System.Drawing.Point(3, 57);
            this.laMengeVar.Name = "laMengeVar";
            this.laMengeVar.Size = new System.Drawing.Size(126, 21);
            this.laMengeVar.TabIndex = 1;
            this.laMengeVar.Text = "Variable Menge AG";
            this.laMengeVar.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbArchiv
            // 
            this.cbArchiv.Location = new System.Drawing.Point(330, 6);
            this.cbArchiv.Name = "cbArchiv";
            this.cbArchiv.Size = new System.Drawing.Size(143, 18);
            this.cbArchiv.TabIndex = 0;
            this.cbArchiv.Text = "archivierte anzeigen";
            this.cbArchiv.UseVisualStyleBackColor = true;
            this.cbArchiv.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // plListview
            // 
            this.plListview.Controls.Add(this.lvReststücke);
            this.plListview.Controls.Add(this.plAnzeige);
            this.plListview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.plListview.Location = new System.Drawing.Point(0, 0);
            this.plListview.Name = "plListview";
            this.plListview.Size = new System.Drawing.Size(543, 187);
            this.plListview.TabIndex = 9;
            // 
            // lvReststücke
            // 
            this.lvReststücke.AllowColumnReorder = true;
            this.lvReststücke.BackColor = System.Drawing.SystemColors.Window;
            this.lvReststücke.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chReststücknummer,
            this.chArtikelnummer,
            this.chBezeichnung,
            this.chMenge,
            this.chMengePPS,
            this.chLänge,
            this.chBreite,
            this.chHöhe,
            this.chTyp,
            this.chSeriennummer,
            this.chChargennummer,
            this.chZeichnungsnummer,
            this.chEinkauf,
            this.chLager});
            this.lvReststücke.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvReststücke.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvReststücke.FullRowSelect = true;
            this.lvReststücke.GridLines = true;
            this.lvReststücke.HideSelection = false;
            this.lvReststücke.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.Edit;
            this.lvReststücke.Location = new System.Drawing.Point(0, 82);
            this.lvReststücke.Name = "lvReststücke";
            this.lvReststücke.Protected = false;
            this.lvReststücke.Size = new System.Drawing.Size(543, 105);
            this.lvReststücke.TabIndex = 9;
            this.lvReststücke.UseCompatibleStateImageBehavior = false;
            this.lvReststücke.View = System.Windows.Forms.View.Details;
            this.lvReststücke.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lvReststücke_MouseDoubleClick);
            this.lvReststücke.SelectedIndexChanged += new System.EventHandler(this.lvReststücke_SelectedIndexChanged);
            this.lvReststücke.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvReststücke_ItemChecked);
            // 
            // chReststücknummer
            // 
            this.chReststücknummer.Text = "Reststücknr.";
            this.chReststücknummer.Width = 120;
            // 
            // chArtikelnummer
            // 
            this.chArtikelnummer.Text = "Artikelnr.";
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 100;
            // 
            // chMenge
            // 
            this.chMenge.Text = "Menge";
            // 
            // chMengePPS
            // 
            this.chMengePPS.Text = "Menge in PPS-Einheit";
            // 
            // chLänge
            // 
            this.chLänge.Text = "Länge";
            // 
            // chBreite
            // 
            this.chBreite.Text = "Breite";
            // 
            // chHöhe
            // 
            this.chHöhe.Text = "Höhe";
            // 
            // chTyp
            // 
            this.chTyp.Text = "Typ";
            this.chTyp.Width = 120;
            // 
            // chSeriennummer
            // 
            this.chSeriennummer.Text = "Seriennr.";
            this.chSeriennummer.Width = 120;
            // 
            // chChargennummer
            // 
            this.chChargennummer.Text = "Chargennr.";
            this.chChargennummer.Width = 120;
            // 
            // chZeichnungsnummer
            // 
            this.chZeichnungsnummer.Text = "Zeichnungsnr.";
            this.chZeichnungsnummer.Width = 120;
            // 
            // chEinkauf
            // 
            this.chEinkauf.Text = "Lagereingangsdatum";
            // 
            // chLager
            // 
            this.chLager.Text = "Lager";
            this.chLager.Width = 150;
            // 
            // ReststückAnzeigeControl
            // 
            this.Controls.Add(this.plListview);
            this.Controls.Add(this.plBild);
            this.Name = "ReststückAnzeigeControl";
            this.Size = new System.Drawing.Size(689, 187);
            this.plBild.ResumeLayout(false);
            this.plAnzeige.ResumeLayout(false);
            this.plListview.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion



    }
}
