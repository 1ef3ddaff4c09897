/*
 * Searches articles: a filter area sits above a virtual list of base articles, with a variants
 * list below it. SuchfilterSetzen copies the filter controls into an ArtikelSuche. SucheBeginnen
 * turns that into a query string and passes it to lvArtikel.Init, after which lvArtikel_QueryItem
 * fills each row and records a tooltip per article ID. Mouse movement over the list maps the
 * pointer to a row and shows that row's tooltip. An optional barcode scanner, switched on per user
 * in the registry, writes scanned text into the search box and runs the search. The archive mode
 * and the chosen search field are saved when the handle is destroyed and read back by
 * LoadUserSettings.
 */
using WindowsControlLibrary;
using System;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using WindowsControlLibrary.FenvitoEinrichtung;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.KategorienControls;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WaWi.Artikel.Optionen;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interop;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.LaufendeNummern;
using CallaTia;
using DatabaseLibrary.Dal;
using DatabaseLibrary.Base;
using DatabaseLibrary;
using WaWi.Artikel.Artikelstamm.Artikelsuche;
using ArtikelSuchfelder = ArtikelModul.Suche.ArtikelSuchfelder;
using WaWi.Artikel.Lagerverwaltung;

namespace WaWi.Artikel.Artikelstamm
{
    public partial class ArtikelSuchPanel : SuchPanel
    {
        /// <summary>
        /// These indices match the key order set on imageList1 in InitializeComponent: 0 is
        /// Green.bmp, 1 is Yellow.bmp and 2 is Red.bmp.
        /// </summary>
        public const int ImageIndexG = 0;
        public const int ImageIndexR = 2;
        public const int ImageIndexY = 1;
        /// <summary>
        /// Standard Windows scroll-bar selector for the vertical bar, passed to Win32.GetScrollPos
        /// to read the list's top visible row.
        /// </summary>
        private const int SB_VERT = 1;
        /// <summary>
        /// PPS filter handed to every search. It is reset to SuchePPSinWaWi.Alle whenever
        /// cobSuchFelder_ContentChanged runs.
        /// </summary>
        private SuchePPSinWaWi suchpps;

        private FenvitoEinrichtung einrichtung;

        #region member
        /// <summary>
        /// Tooltip text per article ID, written row by row in lvArtikel_QueryItem and read by
        /// GetToolTip. Each search start clears it, so only rows of the current result have
        /// entries, and a null value means that row has no tooltip.
        /// </summary>
        private Dictionary<int, string> dictToolTipHelper = new Dictionary<int, string>();

        #region Barcodescanner
        /// <summary>
        /// Scanner used by this panel, or null when none is configured or it could not be prepared.
        /// The instance may be the one shared through User.BCD_Scanner.
        /// </summary>
        private ICodeScanner_1D_2D iterm;
        #endregion

        #region Helper
        /// <summary>
        /// Row index whose tooltip is currently shown, or -1 when none is shown; updated together
        /// with strOldArtikel.
        /// </summary>
        private int iArtikelIndex = -1;

        /// <summary>
        /// Tooltip text last shown, passed as Oldtext on the next request. It is reset to an empty
        /// string whenever the tooltip is cleared.
        /// </summary>
        private string strOldArtikel = "";

        /// <summary>
        /// Last mouse event over lvArtikel, stored by OnMouseMoveArtikel so that
        /// lvArtikel_RequestToolTip can use its Y coordinate.
        /// </summary>
        private MouseEventArgs helpevent;

        /// <summary>
        /// Row the last tooltip request was made for. OnMouseMoveArtikel uses it to clear tooltip
        /// state once the pointer leaves the rows.
        /// </summary>
        private ListViewItem tooltipLVI;
        public bool Eventzugewiesen = false;

        /// <summary>
        /// Tag of a row whose article number equals the search text exactly, set while rows are
        /// filled.
        /// </summary>
        private int selectTag;

        /// <summary>
        /// Sender of the last MouseMove; OnMouseMoveArtikel only works when it is lvArtikel itself.
        /// </summary>
        private object helpsender;

        private string artikelnummer;

        /// <summary>
        /// Variant number from VorauswahlSetzen. It is passed on each time ArtikelVariantenLaden
        /// loads the variants list.
        /// </summary>
        private string variantennummer;

        #endregion

        #endregion

        #region constructor
        public ArtikelSuchPanel()
        {
            InitializeComponent();
            // Without a current user only the designer layout exists: no column types, search
            // fields, scanner, context menu entry or tooltip handlers are set up.
            if (User.Current == null)
                return;

            //***************************************************************************************
            InitializeCustomColumns(lvArtikel);
            //***************************************************************************************

            einrichtung = FenvitoEinrichtung.GetEinrichtung();
            // Range boxes are not meant to search as they change; their TextChanged still reaches
            // tbSuchText_TextChanged.
            tbArtNrVon.SucheNachÄnderung = false;
            tbArtNrBis.SucheNachÄnderung = false;
            tbArtNr2Von.SucheNachÄnderung = false;
            tbArtNr2Bis.SucheNachÄnderung = false;

            // Whether article numbers are alphanumeric decides the column type. Text columns sort
            // as strings; otherwise the column is a double and numeric sorting is turned on, so
            // "10" sorts after "9" rather than before "2".
            ArtikelSuche.alpahnumerischeArtikelnummer = new LaufnummerAlpha(NummerTyp.Artikelnummer.ToString(), "varianten", "aArtikelnummer").IsAlpha;
            FenvitoColumnTypes[] colsType = new FenvitoColumnTypes[this.lvArtikel.Columns.Count];
            if (ArtikelSuche.alpahnumerischeArtikelnummer)
                colsType[chArtikelnummer.Index] = FenvitoColumnTypes.ltString;
            else
            {
                colsType[chArtikelnummer.Index] = FenvitoColumnTypes.ltDouble;
                lvArtikel.SortierungNachZahlen = true;
            }
            // Price columns use the decimal-places format that Format.NKSMinAnzeige also produces
            // when rows are filled.
            colsType[chEP.Index] = FenvitoColumnTypes.ltNKS;
            colsType[chPL1.Index] = FenvitoColumnTypes.ltNKS;
            colsType[chPL2.Index] = FenvitoColumnTypes.ltNKS;
            colsType[chPL3.Index] = FenvitoColumnTypes.ltNKS;
            colsType[chPL4.Index] = FenvitoColumnTypes.ltNKS;
            colsType[chPL5.Index] = FenvitoColumnTypes.ltNKS;
            colsType[chPL6.Index] = FenvitoColumnTypes.ltNKS;
            // Type and date columns are enum-wrapper columns; the type column receives its value
            // mapping right after SetColumnTypes.
            colsType[chArtikeltyp.Index] = FenvitoColumnTypes.ltEnumwrapper;
            colsType[chDatumAngelegt.Index] = FenvitoColumnTypes.ltEnumwrapper;
            colsType[chDatumGeändert.Index] = FenvitoColumnTypes.ltEnumwrapper;
            lvArtikel.SetColumnTypes(colsType);

            //initialize artikelart mapping
            this.lvArtikel.MappingerstellenEnumwrapper(this.chArtikeltyp.Index, ArtikelTyp.GetValues());

            // Search field choices; index 0 is the default and is what LoadUserSettings leaves in
            // place when no stored index above 0 exists.
            this.cobSuchFelder.Items.AddRange(ArtikelSuchfelder.GetValues());
            this.cobSuchFelder.SelectedIndex = 0;

            this.lvArtikel.MultiSelect = true;
            lvArtikel.ZweiteSortierungZulassen = false;

            //cobArt
            this.cobArt.DropDownStyle = ComboBoxStyle.DropDownList;
            //es wird nach allen Artikelarten gesucht
            this.cobArt.Items.Clear();
            // The empty first entry means "any type". SuchfilterSetzen skips the type filter when
            // it is selected, and FilternNachArtikelTyp returns null for it.
            this.cobArt.Items.Add("");
            this.cobArt.Items.AddRange(ArtikelTyp.GetValues());
            // Without a tool-management licence the tool article type cannot be chosen as a
            // filter.
            if (Lizenzen.GetLicenseCount(LizenzTyp.Werkzeugverwaltung) == 0)
                this.cobArt.Items.Remove(ArtikelTyp.Werkzeugartikel);

            ucWarengruppe.KategorienTyp = KategorienTyp.ArtikelKategorien;

            // Reloaded here so lvArtikel_UserSettingsLoaded reads current price list names for the
            // PL column headers.
            LagerEinrichtung.GetEinrichtung().Reload();

            //** Kontextmenueeinträge **
            miArchivieren = new MenuItem(Sprachtools.Translate("Archivstatus umschalten"));
            miArchivieren.Click += miArchivieren_Click;
            this.lvArtikel.contextMenu.MenuItems.Add(miArchivieren);
            // CreateSubKey opens the key, creating it if it is absent. A missing "WaWi_Scanner"
            // value yields the default "" and so counts as no scanner, and any read error is
            // swallowed with the same result.
            string scannerKey = User.Current.RegistryBasePath + @"\Barcode Scanner";
            using (RegistryKey usePath = Registry.CurrentUser.CreateSubKey(scannerKey))
            {
                bool hasScanner = false;
                try
                {
                    hasScanner = usePath.GetValue("WaWi_Scanner", "").ToString() == "1";
                }
                catch
                {
                }
                if (hasScanner && iterm == null)
                {
                    //WaWi nutzt eigene Instanz, da der Barcodescanner von keinem anderen Programm belegt sein darf
                    if (User.BCD_Scanner == null)
                    {
                        // freigeben means "release the instance at the end". A
                        // NotSupportedException clears it with iterm already null, so nothing is
                        // closed. Any other exception, a null load or a Customize result other
                        // than 1 leaves it set, and a non-null instance is then closed.
                        bool freigeben = true;
                        try
                        {
                            iterm = (ICodeScanner_1D_2D)ObjectSupport.ObjectLoader(Dlls.BcdScanner, "BcdScanner.CodeScanner_1D_2D");
                            if (iterm == null)
                                Trace.WriteLine("Object nicht geladen", "CodeScanner_1D_2D");
                        }
                        catch (NotSupportedException ex)
                        {
                            freigeben = false;
                            Trace.WriteLine("iterm = null / " + ex.Message, "CodeScanner_1D_2D");
                            iterm = null;
                        }
                        catch (Exception ex)
                        {
                            Trace.WriteLine("iterm = null / " + ex.Message, "CodeScanner_1D_2D");
                            iterm = null;
                        }
                        if (iterm != null)
                        {
                            // Only a Customize result of 1 counts as ready. In that case the
                            // handler is attached and the instance is published as
                            // User.BCD_Scanner for later panels.
                            if (iterm.Customize() == 1)
                            {
                                iterm.RxDataEventHandler += new RxDataEvent(term_RxDataEventHandler);
                                User.BCD_Scanner = iterm;
                                freigeben = false;
                            }
                        }
                        if (freigeben)         // fehler aufgetreten -> freigeben
                        {
                            Trace.WriteLine("iterm = null", "CodeScanner_1D_2D");
                            if (iterm != null)
                                iterm.Close();
                            iterm = null;
                        }

                    }
                    else
                    {
                        // Globalen Scanner nutzen
                        iterm = User.BCD_Scanner;
                        // An offline global scanner is dropped. The MouseMove and RequestToolTip
                        // handlers at the end of the constructor are still registered.
                        if (!iterm.Online)
                        {
                            iterm = null;
                        }

                        // The shared scanner is customized again for this panel; only a result of
                        // 1 keeps it and attaches this panel's handler.
                        if (iterm != null && iterm.Customize() == 1)
                        {
                            iterm.RxDataEventHandler += new RxDataEvent(term_RxDataEventHandler);
                        }
                        else
                        {
                            iterm = null;
                        }
                    }
                }
            }
            this.lvArtikel.MouseMove += lvArtikel_MouseMove;
            lvArtikel.RequestToolTip += lvArtikel_RequestToolTip;
        }
        #endregion

        /******************* Properties *******************/
        #region properties
        public override global::WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView ActiveListView
        {
            get
            {
                // Commands acting on "the active list" use the variants list while its group box
                // is activated, otherwise the base article list.
                if (VariantenGroupBox.Activated)
                    return VariantenListView;
                else
                    return ArtikelListView;
            }
        }

        /// <summary>
        /// Welche PPS-Artikel sollen in der Suche berücksichtigt werden
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SuchePPSinWaWi SucheNurPPSArtikel
        {
            get
            {
                return suchpps;
            }
            set
            {
                // Any PPS mode other than nurMaterial clears the article type combo, so a stale
                // type selection is not kept.
                if (value != SuchePPSinWaWi.nurMaterial)
                    this.cobArt.SelectedIndex = -1;

                suchpps = value;
            }
        }

        public FenvitoVirtualListView ArtikelListView { get { return this.lvArtikel; } }

        public VariantenListView VariantenListView { get { return this.lvVarianten; } }

        public ArtikelTyp FilternNachArtikelTyp
        {
            // Null when nothing is selected or the empty "any type" entry is selected.
            get { return this.cobArt.SelectedItem as ArtikelTyp; }
            set
            {
                // Ignored when there is no current user, matching the constructor, which then
                // fills no types.
                if (User.Current != null)
                    this.cobArt.SelectedItem = value;
            }
        }

        public bool Barcode
        {
            get
            {
                // True only when the search field is BarCode and the print-view box is checked;
                // either condition alone gives false.
                return this.cobSuchFelder.Text == ArtikelSuchfelder.BarCode.ToString() && this.zcbBarCodeDruckFormular.Checked;
            }
        }

        private bool kundenartikelSuchModus;
        public bool KundenartikelSuchModus
        {
            get
            {
                return kundenartikelSuchModus;
            }
            set
            {
                kundenartikelSuchModus = value;
            }
        }

        private bool fremdleistungsartikelSuche;
        public bool Fremdleistungsartikelsuche
        {
            get { return fremdleistungsartikelSuche; }
            set { this.fremdleistungsartikelSuche = value; }
        }

        #endregion

        #region UI-Eigenschaften (müssen immer bei User.Current.Update refreshed werden!)
        internal bool NurVerfügbare
        {
            get { return this.cbNurVerfügbare.Checked; }
            set { this.cbNurVerfügbare.Checked = value; }
        }

        internal int NurArchiv
        {
            // Three-state value as int: Unchecked 0, Checked 1, Indeterminate 2, the same number
            // SuchfilterSetzen passes as ArchivierteAnzeigen.
            get { return (int)this.cbArchiv.CheckState; }
            set { this.cbArchiv.CheckState = (CheckState)value; }
        }
        #endregion

        /// <summary>
        /// Base article to reselect after the next search; SucheBeginnen resets it to 0 after
        /// trying.
        /// </summary>
        public int BasisartikelID = 0;


        public void ArtikelVariantenLaden(BasisArtikel Basisartikel)
        {
            this.VariantenListView.ArtikelVariantenLaden(Basisartikel, variantennummer);
        }

        #region Callbacks
        /// <summary>
        /// TryGetValue leaves tooltip null for IDs not in the dictionary, and null is also stored
        /// for rows without a message, so callers must treat null as "no tooltip". The cast
        /// requires the row's Tag to be an int.
        /// </summary>
        private string GetToolTip(ListViewItem LVI)
        {
            string tooltip;
            this.dictToolTipHelper.TryGetValue((int)LVI.Tag, out tooltip);
            return tooltip;
        }

        public void Init(User User)
        {
            this.User = User;
            this.ucWarengruppe.User = User;
        }

        /// <summary>
        /// Runs the same filters as the visible search but fetches only base article IDs, without
        /// touching the list.
        /// </summary>
        public List<int> LoadBasisArtikelIDs()
        {
            ArtikelSuche Suche = new ArtikelSuche(ResultColumns.BasisArtikelID);
            SuchfilterSetzen(Suche, this.tbSuchText.Text, this.cobSuchFelder.SelectedItem as ArtikelSuchfelder);
            return Suche.LoadBasisArtikelIDs();
        }

        /// <summary>
        /// Statt wie im SuchPanel die benutzereinstellungen zu laden und
        /// in SearchBeginnen die suchkriterien auszulesen wird diese
        /// methode überschrieben delegiert die gelesenen einstellungen
        /// aus der user.db direkt weiter an das UI Element dieses Suchpanels
        /// </summary>
        public void LoadUserSettings()
        {
            // Reads the two values that OnHandleDestroyed saves. The search field index is applied
            // only when it is above 0 and inside the item list; for example, a stored 3 with 5
            // items selects index 3, while the default -1 keeps index 0.
            CheckState suchartArchiv = (CheckState)User.Current.GetIntValue(this.GetType(), "ArchivSuchArt", (int)CheckState.Unchecked);
            cbArchiv.CheckState = suchartArchiv;
            int suchArtFormular = User.Current.GetIntValue(this.GetType(), "ArtFormularSuchArt", -1);
            if (suchArtFormular > 0 && suchArtFormular < cobSuchFelder.Items.Count)
                cobSuchFelder.SelectedIndex = suchArtFormular;
        }

        public override void SucheBeginnen()
        {
            this.SucheBeginnen(this.tbSuchText.Text.ToString(), this.cobSuchFelder.SelectedItem as ArtikelSuchfelder);
            // Lets pending window messages run after the list was filled, so the result shows
            // before the caller continues.
            Application.DoEvents();
        }
        /// <summary>
        /// Erweiterung der Standard Sucheinstellungen
        /// </summary>
        private void SucheBeginnen(string Search, ArtikelSuchfelder SearchLocation)
        {
            // Without a connection nothing changes: the list, tooltips and result status keep
            // their previous state.
            if (dbConn == null)
                return;
            this.dictToolTipHelper.Clear();

            // Once SucheBeginnenMitFremdleistungsartikeln has set this flag, every later search
            // takes that path until Fremdleistungsartikelsuche is set back to false.
            if (fremdleistungsartikelSuche)
            {
                SucheBeginnenMitFremdleistungsartikeln();
                return;
            }

            string Query;
            ArtikelSuche Suche = new ArtikelSuche(ResultColumns.Artikelnummer, ResultColumns.Artikelnummer2,
                ResultColumns.Herstellerartikelnummer, ResultColumns.Bauform, ResultColumns.Zeichnungsnummer, ResultColumns.Version,
                ResultColumns.Bezeichnung1, ResultColumns.Bezeichnung2, ResultColumns.Matchcode, ResultColumns.Bestand,
                ResultColumns.Bestellt, ResultColumns.Verfügt, ResultColumns.Hersteller, ResultColumns.Lieferant,
                ResultColumns.Selbstkostenpreis, ResultColumns.PL1, ResultColumns.PL2, ResultColumns.PL3, ResultColumns.PL4,
                ResultColumns.PL5, ResultColumns.PL6, ResultColumns.ArtikelTyp, ResultColumns.DatumAngelegt, ResultColumns.DatumGeändert,
                ResultColumns.BasisArtikelID, ResultColumns.Barcode, ResultColumns.WerkzeugID, ResultColumns.DateLtzEinkauf, ResultColumns.DateLtzVerkauf, ResultColumns.Kundenartikelnummer);

            SuchfilterSetzen(Suche, Search, SearchLocation);

            //************************************************************************************** 
            lvArtikel.SetListViewColumns();
            // The Hersteller and Lieferant flags are true only for visible columns (width not 0);
            // lvArtikel_QueryItem applies the same width tests before it reads those two fields.
            Query = Suche.GetQueryString(CustomColumns, lvArtikel.Columns[chHersteller.Index].Width != 0, lvArtikel.Columns[chLieferant.Index].Width != 0);

            // The BasisArtikelID alias is passed as the key column; rows are then filled through
            // lvArtikel_QueryItem.
            lvArtikel.Init(dbConn, Query, ResultColumns.BasisArtikelID.Alias, 500);
            //************************************************************************************** 

            DisplayResultStatus(tbSearchResult, lvArtikel.ItemCount);
            // Shows the cut-off notice only when the search reports its result was truncated.
            tbSucheAbgeschnitten.Visible = Suche.ErgebnisAbgeschnitten;

            ArtikelFormular parent = this.ParentForm as ArtikelFormular;
            if (parent != null)
            {
                // Stays true unless the previous article is found and reselected. In every other
                // case, including an exception, the parent's buttons are updated after the search.
                bool updated = true;
                try
                {
                    // Reselection is skipped while the parent form is in edit mode or the result
                    // is empty.
                    if (BasisartikelID.IsValidID() && lvArtikel.ItemCount > 0 && !parent.IsEditiermodus)
                    {
                        ListViewItem selitem = lvArtikel.FindByTag(BasisartikelID);
                        if (selitem != null)
                        {
                            lvArtikel.SetSelection(selitem.Index, true);
                            updated = false;
                        }
                    }
                    // Cleared after the attempt so a later search does not jump back to the same
                    // article; an exception thrown before this line leaves it set.
                    BasisartikelID = 0;
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.Message);
                }
                if (updated)
                    parent.UpdateButtonsNachSuche();
            }
        }

        public override void SucheBeginnenMitFremdleistungsartikeln()
        {
            // Sets the flag permanently, so later SucheBeginnen calls keep searching
            // external-service articles.
            fremdleistungsartikelSuche = true;
            SucheBeginnenMitFremdleistungsartikeln(this.tbSuchText.Text.ToString(), this.cobSuchFelder.SelectedItem as ArtikelSuchfelder);
            Application.DoEvents();
        }

        private void SucheBeginnenMitFremdleistungsartikeln(string Search, ArtikelSuchfelder SearchLocation)
        {
            if (dbConn == null)
                return;
            this.dictToolTipHelper.Clear();

            string Query;
            // Unlike the normal search, no Kundenartikelnummer column is requested here;
            // lvArtikel_QueryItem then shows the "× × ×" marker in that cell when the field is
            // missing from a row.
            ArtikelSuche Suche = new ArtikelSuche(ResultColumns.Artikelnummer, ResultColumns.Artikelnummer2,
                ResultColumns.Herstellerartikelnummer, ResultColumns.Bauform, ResultColumns.Zeichnungsnummer, ResultColumns.Version,
                ResultColumns.Bezeichnung1, ResultColumns.Bezeichnung2, ResultColumns.Matchcode, ResultColumns.Bestand,
                ResultColumns.Bestellt, ResultColumns.Verfügt, ResultColumns.Hersteller, ResultColumns.Lieferant,
                ResultColumns.Selbstkostenpreis, ResultColumns.PL1, ResultColumns.PL2, ResultColumns.PL3, ResultColumns.PL4,
                ResultColumns.PL5, ResultColumns.PL6, ResultColumns.ArtikelTyp, ResultColumns.DatumAngelegt, ResultColumns.DatumGeändert,
                ResultColumns.WerkzeugID, ResultColumns.DateLtzEinkauf, ResultColumns.DateLtzVerkauf, ResultColumns.BasisArtikelID, ResultColumns.Barcode);
            SuchfilterSetzen(Suche, Search, SearchLocation);
            //************************************************************************************** 
            Query = Suche.GetQueryStringFremdleistungsartikel(CustomColumns);
            lvArtikel.Init(dbConn, Query, ResultColumns.BasisArtikelID.Alias, 500);
            //************************************************************************************** 

            DisplayResultStatus(tbSearchResult, lvArtikel.ItemCount);
            tbSucheAbgeschnitten.Visible = Suche.ErgebnisAbgeschnitten;

            // Buttons are always updated here; this path never reselects a previous article.
            if (ParentForm != null && ParentForm is ArtikelFormular)
                (ParentForm as ArtikelFormular).UpdateButtonsNachSuche();
        }

        public override void SuchfeldFokussieren()
        {
            this.tbSuchText.Focus();
        }

        /// <summary>
        /// Copies the panel's filters into Suche; both search paths and LoadBasisArtikelIDs share
        /// it, so a new filter added here applies to all three.
        /// </summary>
        private void SuchfilterSetzen(ArtikelSuche Suche, string Search, ArtikelSuchfelder SearchLocation)
        {
            Suche.Suchtext = Search;
            Suche.Kategorie = ucWarengruppe.Kategorie;
            Suche.ArtikelSuchfelder = SearchLocation;

            // The three-state archive box is passed as its int value: 0 Unchecked, 1 Checked, 2
            // Indeterminate.
            Suche.ArchivierteAnzeigen = Convert.ToInt32(this.cbArchiv.CheckState);
            Suche.KundenArtikelSuchOption = kundenartikelSuchModus;
            Suche.NurArtikelMitLöschmarkierung = this.cbLöschmarkierung.Checked;
            Suche.PpsSuchfilter = suchpps;
            Suche.EinmalartikelAnzeigen = this.cbEinmalArtikel.Checked;
            Suche.NurLieferbareAnzeigen = this.cbNurVerfügbare.Checked;

            //Suficheigenschaften nur setzen wenn es nicht aktiviert ist
            if (suchpps == SuchePPSinWaWi.Alle && this.cobArt.SelectedItem != null && this.cobArt.SelectedItem.ToString() != "")
                Suche.ArtikelTyp = this.cobArt.SelectedItem as ArtikelTyp;


            //füllen query attribute artikelnummer von - bis...
            Suche.VorauswahlTreffen(
                tbArtNrVon.Text.Trim(),
                tbArtNrBis.Text.Trim(),
                tbArtNr2Von.Text.Trim(),
                tbArtNr2Bis.Text.Trim(),
                tbMatchcodeVon.Text.Trim(),
                tbMatchcodeBis.Text.Trim(),
                dateAngelegtVon.FenvitoValue,
                dateAngelegtBis.FenvitoValue,
                dateGeändertVon.FenvitoValue,
                dateGeändertBis.FenvitoValue);
        }


        private string data;

        /// <summary>
        /// The scanner event may arrive off the UI thread. The text is kept in a field and Invoke
        /// runs term_Uebergeben on the panel's thread, waiting until it completes.
        /// </summary>
        private void term_RxDataEventHandler(string S)
        {
            this.data = S;
            this.Invoke(new MethodInvoker(this.term_Uebergeben));
        }

        /// <summary>
        /// Writing the text raises tbSuchText_TextChanged, which may already start a user-input
        /// search, and SucheBeginnen then searches explicitly. In BarCode mode with at least one
        /// row, focus moves to the list and the next item is selected.
        /// </summary>
        private void term_Uebergeben()
        {
            if (data != null)
            {
                tbSuchText.Text = data;
                this.tbSuchText.Select();
                this.tbSuchText.Focus();
                SendKeys.Send("{ENTER}");
            }

            this.Refresh();
            SucheBeginnen();
            if (this.cobSuchFelder.Text == ArtikelSuchfelder.BarCode.ToString() && this.lvArtikel.Items.Count >= 1)
            {
                this.lvArtikel.Select();
                this.lvArtikel.Focus();
                this.lvArtikel.SelectNextItem();
            }
        }

        /// <summary>
        /// Rewrites the cells of one row after an article has changed, without running a new
        /// search. Articles not in the current result are ignored.
        /// </summary>
        public void UpdateArtikelListView(BasisArtikel Basisartikel)
        {

            ListViewItem ArtikelItem = new ListViewItem();


            ArtikelItem = ArtikelListView.FindByTag(Basisartikel.ArtikelID);
            if (ArtikelItem != null)
            {
                // Index 1 is the yellow icon for a tool article without a tool; this method only
                // sets the icon and never clears it.
                if (Basisartikel.ArtikelTyp == ArtikelTyp.Werkzeugartikel && Basisartikel.DefaultVariante.WerkzeugID == 0)
                    ArtikelItem.ImageIndex = 1;
                // anzahl der spalten anpassen
                while (ArtikelItem.SubItems.Count < this.ArtikelListView.Columns.Count)
                {
                    ArtikelItem.SubItems.Add("");
                }

                ArtikelItem.SubItems[chArtikelnummer.Index].Text = Basisartikel.DefaultVariante.Artikelnummer.ToString();
                ArtikelItem.SubItems[chArtikelNummer2.Index].Text = Basisartikel.DefaultVariante.Artikelnummer2;
                ArtikelItem.SubItems[chHerstellerArtikelnummer.Index].Text = Basisartikel.DefaultVariante.Herstellernummer;
                ArtikelItem.SubItems[chBauform.Index].Text = Basisartikel.Bauform;
                ArtikelItem.SubItems[chZeichnungsnummer.Index].Text = Basisartikel.Zeichnungsnummer;
                ArtikelItem.SubItems[chVersion.Index].Text = Basisartikel.Version;

                // ID 1 is labelled with the translated "Artikel Voreinstellungen" text instead of
                // its stored name, the same rule lvArtikel_QueryItem applies.
                if (Basisartikel.ArtikelID == 1)
                {
                    ArtikelItem.SubItems[chBezeichnung.Index].Text = Sprachtools.Translate("Artikel Voreinstellungen");
                }
                else
                {
                    ArtikelItem.SubItems[chBezeichnung.Index].Text = Basisartikel.DefaultVariante.Bezeichnung;
                }
                ArtikelItem.SubItems[chBezeichnung2.Index].Text = Basisartikel.DefaultVariante.Beschreibung;
                ArtikelItem.SubItems[chHersteller.Index].Text = Basisartikel.Hersteller == null ? "" : Basisartikel.Hersteller.ToString();
                ArtikelItem.SubItems[chLieferant.Index].Text = Basisartikel.Lieferant == null ? "" : Basisartikel.Lieferant.ToString();
                ArtikelItem.SubItems[chMatchcode.Index].Text = Basisartikel.Matchcode == null ? "" : Basisartikel.Matchcode;
                ArtikelItem.SubItems[chEP.Index].Text = Format.NKSMinAnzeige(Basisartikel.DefaultVariante.EP);
                // PreisListe indices 0 to 5 map to columns PL1 to PL6; the array must hold at
                // least six entries.
                ArtikelItem.SubItems[chPL1.Index].Text = Format.NKSMinAnzeige(Basisartikel.DefaultVariante.PreisListe[0]);
                ArtikelItem.SubItems[chPL2.Index].Text = Format.NKSMinAnzeige(Basisartikel.DefaultVariante.PreisListe[1]);
                ArtikelItem.SubItems[chPL3.Index].Text = Format.NKSMinAnzeige(Basisartikel.DefaultVariante.PreisListe[2]);
                ArtikelItem.SubItems[chPL4.Index].Text = Format.NKSMinAnzeige(Basisartikel.DefaultVariante.PreisListe[3]);
                ArtikelItem.SubItems[chPL5.Index].Text = Format.NKSMinAnzeige(Basisartikel.DefaultVariante.PreisListe[4]);
                ArtikelItem.SubItems[chPL6.Index].Text = Format.NKSMinAnzeige(Basisartikel.DefaultVariante.PreisListe[5]);

                RefreshCustomColumns(ArtikelItem);
            }
        }

        public void VorauswahlSetzen(string Artikelnummer, string Variantennummer, bool NachBezeichnungSortieren)
        {

            // isLoading is raised while the search text is set; handlers here that test it, such
            // as cbArchiv_CheckStateChanged, do nothing meanwhile.
            this.isLoading = true;
            this.tbSuchText.Text = Artikelnummer;
            this.artikelnummer = Artikelnummer;
            this.variantennummer = Variantennummer;

            isLoading = false;


            // es darf nur die Artikelnummer bzw die Variantennummer übergeben
            // wenn danach gesucht werden soll
            if ((artikelnummer != null && artikelnummer != "" && artikelnummer != "*") ||
                (variantennummer != null && variantennummer != ""))
            {
                if (NachBezeichnungSortieren)
                    this.lvArtikel.SetSortingColumn(this.chBezeichnung.Index, true);
                else
                    this.lvArtikel.SetSortingColumn(this.chArtikelnummer.Index, true);
            }
        }


        #endregion

        #region Events

        #region UI
        /// <summary>
        /// Keeps the variants box between 100 pixels and what is left after the base article list,
        /// the filter and the splitter. Example with filter 122 and splitter 15: height 600 gives
        /// 600-200-122-15 = 263, and height 400 gives 63, raised to 100.
        /// </summary>
        private void ArtikelSuchPanel_Resize(object sender, EventArgs e)
        {
            //wenn die ArtikelGroupbox zu Klein angezeigt wird
            if (this.ArtikelGroupBox.Height < 200)
                this.VariantenGroupBox.Height = Math.Max(100, this.Height - 200 - this.gbFilterpanel.Height - this.splBasisartikelUndVarianten.Height);
        }


        /// <summary>
        /// Dialog für die erweiterten Sucheinstellungen
        /// </summary>
        private void buErwSuchEinst_Click(object sender, EventArgs e)
        {
            // The three settings are copied in, the modal dialog is shown, and the values are
            // copied back whatever result the dialog returns.
            using (ArtikelErwEinstDlg SuchmodusDialog = new ArtikelErwEinstDlg())
            {
                SuchmodusDialog.SucheBeimStart = this.SucheBeimStart;
                SuchmodusDialog.AutomatischeSuche = automatischeSuche;
                SuchmodusDialog.KundenartikelSuchModus = kundenartikelSuchModus;
                SuchmodusDialog.ShowDialog(this.Parent);

                SucheBeimStart = SuchmodusDialog.SucheBeimStart;
                automatischeSuche = SuchmodusDialog.AutomatischeSuche;
                kundenartikelSuchModus = SuchmodusDialog.KundenartikelSuchModus;
            }
        }


        private void cbArchiv_CheckStateChanged(object sender, EventArgs e)
        {
            if (!this.isLoading)
            {
                // Indeterminate labels the box as ignoring the archive state; both Checked and
                // Unchecked show "nur Archivierte".
                this.cbArchiv.Text = this.cbArchiv.CheckState == CheckState.Indeterminate ? Sprachtools.Translate("Archiv-Status ignorieren") : Sprachtools.Translate("nur Archivierte");
                // Goes through cobSuchFelder_ContentChanged, which also resets the PPS filter to
                // Alle before an auto search.
                cobSuchFelder_ContentChanged(sender, e);
            }
        }

        private void cbLöschmarkierung_CheckedChanged(object sender, EventArgs e)
        {
            if (this.SucheNachIntialisierung)
                this.SucheBeginnenBeiAutoSuche();
        }

        private void cbNurVerfügbare_ContentChanged(object sender, EventArgs e)
        {
            if (this.SucheNachIntialisierung)
                this.SucheBeginnenBeiAutoSuche();
        }

        /// <summary>
        /// Designer code routes changes of the search field, article type, single-use box and all
        /// four date pickers here, so any of them resets the PPS filter.
        /// </summary>
        private void cobSuchFelder_ContentChanged(object sender, EventArgs e)
        {
            //pps modus muss zurück auf alle gestellt werden sobald man von außen (hier ist unser user) die suche startet

            //ist es aber noch nicht auf alle gestellt worden durch den letzten schritt (SucheBeginnen)
            //verhindert dies die SendKey({ENTER}) enter startet zweimal die suche

            //deshalb wird es hier zusätzlich noch explizit auf Alle gesetzt.

            suchpps = SuchePPSinWaWi.Alle;
            if (this.SucheNachIntialisierung)

                this.SucheBeginnenBeiAutoSuche();
        }

        private void lvArtikel_MouseMove(object sender, MouseEventArgs e)
        {
            helpsender = sender;
            OnMouseMoveArtikel(e);
        }

        /// <summary>
        /// Fills one virtual row from its data record. Tag holds the row's key ID, which is also
        /// used as the tooltip dictionary key.
        /// </summary>
        private void lvArtikel_QueryItem(ListViewItem LVI, DataRecordEx RD)
        {
            int Id = (int)LVI.Tag;
            string tooltip = null;
            // A tool article without a tool gets the yellow icon and a translated tooltip; every
            // other row stores null, which replaces any earlier tooltip for that ID.
            if (RD.GetInt16("a_eArtikelTyp") == (int)ArtikelTyp.Werkzeugartikel && RD.GetNullsafeInt("defv_WerkzeugID") == 0)
            {
                LVI.ImageIndex = 1;
                tooltip = Sprachtools.Translate("Dem Werkzeugartikel wurde noch kein Werkzeug zugewiesen");
            }
            if (this.dictToolTipHelper.ContainsKey(Id))
                this.dictToolTipHelper[Id] = tooltip;
            else
                this.dictToolTipHelper.Add(Id, tooltip);

            LVI.SubItems[chArtikelnummer.Index].Text = RD.GetString(ResultColumns.Artikelnummer.Alias);
            LVI.SubItems[chArtikelNummer2.Index].Text = RD.GetString(ResultColumns.Artikelnummer2.Alias);
            if (Id == 1)
            {
                LVI.SubItems[chBezeichnung.Index].Text = Sprachtools.Translate("Artikel Voreinstellungen");
            }
            else
            {
                LVI.SubItems[chBezeichnung.Index].Text = RD.GetString(ResultColumns.Bezeichnung1.Alias);
            }
            LVI.SubItems[chBezeichnung2.Index].Text = RD.GetString(ResultColumns.Bezeichnung2.Alias);
            LVI.SubItems[chHerstellerArtikelnummer.Index].Text = RD.GetString(ResultColumns.Herstellerartikelnummer.Alias);
            LVI.SubItems[chZeichnungsnummer.Index].Text = RD.GetString(ResultColumns.Zeichnungsnummer.Alias);
            LVI.SubItems[chVersion.Index].Text = RD.GetString(ResultColumns.Version.Alias);
            LVI.SubItems[chBauform.Index].Text = RD.GetString(ResultColumns.Bauform.Alias);

            LVI.SubItems[chMatchcode.Index].Text = RD.GetString(ResultColumns.Matchcode.Alias);

            if (lvArtikel.Columns[chHersteller.Index].Width != 0)
                LVI.SubItems[chHersteller.Index].Text = RD.GetNullsafeString(ResultColumns.Hersteller.Alias);
            if (lvArtikel.Columns[chLieferant.Index].Width != 0)
                LVI.SubItems[chLieferant.Index].Text = RD.GetNullsafeString(ResultColumns.Lieferant.Alias);
            LVI.SubItems[chBestand.Index].Text = Format.Menge(RD.GetDecimal(ResultColumns.Bestand.Alias));
            LVI.SubItems[chBestellt.Index].Text = Format.Menge(RD.GetDecimal(ResultColumns.Bestellt.Alias));
            LVI.SubItems[chVerfügt.Index].Text = Format.Menge(RD.GetDecimal(ResultColumns.Verfügt.Alias));
            LVI.SubItems[chEP.Index].Text = Format.NKSMinAnzeige(RD.GetDecimal(ResultColumns.Selbstkostenpreis.Alias));
            LVI.SubItems[chPL1.Index].Text = Format.NKSMinAnzeige(RD.GetDecimal(ResultColumns.PL1.Alias));
            LVI.SubItems[chPL2.Index].Text = Format.NKSMinAnzeige(RD.GetDecimal(ResultColumns.PL2.Alias));
            LVI.SubItems[chPL3.Index].Text = Format.NKSMinAnzeige(RD.GetDecimal(ResultColumns.PL3.Alias));
            LVI.SubItems[chPL4.Index].Text = Format.NKSMinAnzeige(RD.GetDecimal(ResultColumns.PL4.Alias));
            LVI.SubItems[chPL5.Index].Text = Format.NKSMinAnzeige(RD.GetDecimal(ResultColumns.PL5.Alias));
            LVI.SubItems[chPL6.Index].Text = Format.NKSMinAnzeige(RD.GetDecimal(ResultColumns.PL6.Alias));

            int typeID = RD.GetInt32(ResultColumns.ArtikelTyp.Alias);
            // A stored type ID of 6 is displayed as the type with ID 0; every other ID is looked
            // up directly.
            ArtikelTyp type = ArtikelTyp.GetByID(typeID == 6 ? 0 : typeID);
            LVI.SubItems[chArtikeltyp.Index].Text = type.Bezeichnung;
            LVI.SubItems[chDatumAngelegt.Index].Text = RD.GetString(ResultColumns.DatumAngelegt.Alias);
            LVI.SubItems[chDatumGeändert.Index].Text = RD.GetString(ResultColumns.DatumGeändert.Alias);
            LVI.SubItems[chLtzEinkauf.Index].Text = FenvitoDate.ToShortDateString(RD.GetFenvitoDate(ResultColumns.DateLtzEinkauf.Alias));
            LVI.SubItems[chLtzVerkauf.Index].Text = FenvitoDate.ToShortDateString(RD.GetFenvitoDate(ResultColumns.DateLtzVerkauf.Alias));
            // TryGetOrdinal returns a negative value when the record lacks the field, and the cell
            // then shows the "× × ×" marker instead of throwing.
            int kundenartikelNrIndex = RD.TryGetOrdinal(ResultColumns.Kundenartikelnummer.Alias);
            LVI.SubItems[chKkaNr.Index].Text = kundenartikelNrIndex < 0 ? "× × ×" : RD.GetString(kundenartikelNrIndex);
            if (RD.GetString(ResultColumns.Artikelnummer.Alias) == tbSuchText.Text)
                selectTag = Id;

            RefreshCustomColumns(LVI);
        }

        void lvArtikel_RequestToolTip(object sender, RequestToolTipEventArgs e)
        {
            // An empty list clears the tooltip and resets the tracked text and index.
            if (lvArtikel.ItemCount == 0)
            {
                e.SetToolTip(null);
                this.strOldArtikel = "";
                this.iArtikelIndex = -1;
                return;
            }

            // Maps the pointer to a row using the scroll position plus (Y - 21) / 19. For example,
            // scroll position 10 and Y 78 give 10 + 57 / 19 = 13. C# division truncates toward
            // zero, so Y from 3 to 39 all give offset 0, and only Y of 2 or less gives -1.
            int verschiebung = 21;
            int scrollpos = Win32.GetScrollPos(this.lvArtikel.Handle, SB_VERT);
            int index = scrollpos + ((helpevent.Y - verschiebung) / 19);

            // Positions above the first row or below the last row clear the tooltip in the same
            // way as an empty list.
            if (index < 0 || index >= lvArtikel.ItemCount)
            {
                e.SetToolTip(null);
                this.strOldArtikel = "";
                this.iArtikelIndex = -1;
                return;
            }

            ListViewItem liv = lvArtikel.Items2[index];
            string strTT = "";

            if (liv != null)
            {
                strTT = GetToolTip(liv);
                // Null or empty text hides the tooltip and resets the state, while Oldtext still
                // reports what was shown before.
                if (strTT != null && strTT.Length > 0)
                {

                    e.Oldtext = this.strOldArtikel;
                    e.SetToolTip(strTT);
                    this.strOldArtikel = strTT;
                    this.iArtikelIndex = index;
                }
                else
                {
                    e.Oldtext = this.strOldArtikel;
                    e.SetToolTip(null);
                    this.strOldArtikel = "";
                    this.iArtikelIndex = -1;
                }
            }
            else
            {
                e.Oldtext = this.strOldArtikel;
                e.SetToolTip(null);
                this.strOldArtikel = "";
                this.iArtikelIndex = -1;
            }
        }


        private void lvArtikel_UserSettingsLoaded(object sender, EventArgs e)
        {
            // The six price list names from the stock settings become the PL column headers each
            // time the list's user settings are loaded.
            this.lvArtikel.Columns[chPL1.Index].Text = LagerEinrichtung.GetEinrichtung().Preislisten[0];
            this.lvArtikel.Columns[chPL2.Index].Text = LagerEinrichtung.GetEinrichtung().Preislisten[1];
            this.lvArtikel.Columns[chPL3.Index].Text = LagerEinrichtung.GetEinrichtung().Preislisten[2];
            this.lvArtikel.Columns[chPL4.Index].Text = LagerEinrichtung.GetEinrichtung().Preislisten[3];
            this.lvArtikel.Columns[chPL5.Index].Text = LagerEinrichtung.GetEinrichtung().Preislisten[4];
            this.lvArtikel.Columns[chPL6.Index].Text = LagerEinrichtung.GetEinrichtung().Preislisten[5];
        }

        /// <summary>The list's "Archivstatus umschalten"; the mask lights it with the right its handler asks.</summary>
        internal MenuItem miArchivieren;
        public event EventHandler OnArchivierenClick;
        /// <summary>
        /// Forwards the context menu click only when a handler is subscribed; the panel itself does
        /// nothing else.
        /// </summary>
        private void miArchivieren_Click(object sender, EventArgs e)
        {
            if (OnArchivierenClick != null)
                OnArchivierenClick(sender, e);
        }
        #endregion

        #region Kommunikation
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);

            // Saves the values LoadUserSettings reads back: the archive check state as int and the
            // selected search field index.
            if (User.Current != null)
            {
                user.SetIntValue(this.GetType(), "ArchivSuchArt", (int)this.cbArchiv.CheckState);
                user.SetIntValue(this.GetType(), "ArtFormularSuchArt", this.cobSuchFelder.SelectedIndex);
            }
        }

        /// <summary>
        /// Works only for lvArtikel with at least one row. It stores the event for
        /// lvArtikel_RequestToolTip, computes the row like that method, and requests the tooltip
        /// directly. Exceptions go to the notification handler.
        /// </summary>
        protected void OnMouseMoveArtikel(MouseEventArgs e)
        {
            bool tooltipWasAlreadyAssigned = false;
            try
            {
                if (this.lvArtikel == this.helpsender && lvArtikel.ItemCount > 0)
                {
                    this.helpevent = e;
                    int verschiebung = 21;
                    int scrollpos = Win32.GetScrollPos(this.lvArtikel.Handle, SB_VERT);
                    int itemIndex = scrollpos + ((e.Y - verschiebung) / 19);

                    if (itemIndex >= 0 && itemIndex < lvArtikel.ItemCount)
                    {

                        tooltipLVI = lvArtikel.Items2[itemIndex];
                        RequestToolTipEventArgs e1 = new RequestToolTipEventArgs(tooltipLVI);
                        if (helpsender == null)
                            helpsender = new object();
                        lvArtikel_RequestToolTip(helpsender, e1);
                        tooltipWasAlreadyAssigned = true;
                    }
                }
            }
            catch (Exception ex)
            {
                FenvitoEvents.Notification(ex);
            }
            // When no row was hit, or an exception occurred, the remembered row is dropped and the
            // tracked text and index are reset once; later moves outside rows do nothing more.
            if (!tooltipWasAlreadyAssigned && tooltipLVI != null)
            {
                RequestToolTipEventArgs e1 = new RequestToolTipEventArgs(tooltipLVI);
                e1.SetToolTip(null);                
                this.tooltipLVI = null;
                this.strOldArtikel = "";
                this.iArtikelIndex = -1;
            }
        }
    
        /// <summary>
        /// The main search box and all range boxes share this handler; input counts only after
        /// initialisation.
        /// </summary>
        private void tbSuchText_TextChanged(object sender, EventArgs e)
        {
            if (SucheNachIntialisierung)
                OnBenutzereingabe(sender, e);
        }

        private void ucWarengruppe_AuswahlGeändert(object sender, EventArgs e)
        {
            if (SucheNachIntialisierung)
                this.SucheBeginnenBeiAutoSuche();
        }
        #endregion

        #endregion

        #region Dispose
        /// <summary>
        /// A scanner instance loaded by this panel was published as User.BCD_Scanner, so the
        /// comparison below treats it as shared as well; only the handler is removed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (iterm != null)
                {
                    // The handler is detached; the shared scanner is not closed, because it may
                    // outlive this panel.
                    iterm.RxDataEventHandler -= term_RxDataEventHandler;
                    if (iterm != User.BCD_Scanner)
                        iterm.Close();
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Vom Komponenten-Designer generierter Code
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.GroupBox gbFilterpanel;
        private FenvitoLabel label16;
        public FenvitoTextBox tbSuchText;
        private FenvitoLabel label1;
        public FocusableGroupBox ArtikelGroupBox;
        private System.Windows.Forms.Panel panel1;
        private FenvitoVirtualListView lvArtikel;
        public System.Windows.Forms.ColumnHeader chArtikelnummer;
        private System.Windows.Forms.ColumnHeader chHerstellerArtikelnummer;
        private System.Windows.Forms.ColumnHeader chKkaNr;
        public System.Windows.Forms.ColumnHeader chBezeichnung;
        private System.Windows.Forms.ColumnHeader chHersteller;
        private System.Windows.Forms.ColumnHeader chLieferant;
        private System.Windows.Forms.ColumnHeader chPL2;
        private System.Windows.Forms.ColumnHeader chPL1;
        private System.Windows.Forms.ColumnHeader chPL3;
        private System.Windows.Forms.ColumnHeader chPL4;
        private System.Windows.Forms.ColumnHeader chPL5;
        private System.Windows.Forms.ColumnHeader chPL6;
        private KategorienPicker ucWarengruppe;
        private FenvitoCheckBox cbEinmalArtikel;
        private System.Windows.Forms.ColumnHeader chArtikelNummer2;
        private System.Windows.Forms.ColumnHeader chBezeichnung2;
        private System.Windows.Forms.ColumnHeader chMatchcode;
        private System.Windows.Forms.ColumnHeader chBestand;
        private System.Windows.Forms.ColumnHeader chVerfügt;
        private System.Windows.Forms.ColumnHeader chBestellt;
        private FenvitoLabel label3;
        private FenvitoComboBox cobArt;
        private System.Windows.Forms.ColumnHeader chArtikeltyp;
        private System.Windows.Forms.ColumnHeader chDatumAngelegt;
        private System.Windows.Forms.ColumnHeader chDatumGeändert;
        private System.Windows.Forms.ColumnHeader chEP;
        private FenvitoCheckBox cbLöschmarkierung;
        private System.Windows.Forms.ColumnHeader chZeichnungsnummer;
        public FocusableGroupBox VariantenGroupBox;
        private VariantenListView lvVarianten;
        private FenvitoCheckBox cbNurVerfügbare;
        private System.Windows.Forms.ColumnHeader chVersion;
        private System.Windows.Forms.ColumnHeader chBauform;
        /// <summary>
        /// Together with the BarCode search field, this box turns the Barcode property true.
        /// </summary>
        private FenvitoCheckBox zcbBarCodeDruckFormular;
        /// <summary>
        /// Three-state box; ThreeState is set in InitializeComponent, and its state becomes the
        /// archive filter value.
        /// </summary>
        private FenvitoCheckBox cbArchiv;
        public FenvitoSplitter splBasisartikelUndVarianten;
        private FenvitoTabControl tabSuche;
        private System.Windows.Forms.TabPage tabErweiterteOptionen;
        private System.Windows.Forms.TabPage tabSuchbereiche;
        private System.Windows.Forms.GroupBox gbErweiterteOptionen;
        private System.Windows.Forms.GroupBox groupBox1;
        public FenvitoTextBox tbArtNrVon;
        private FenvitoLabel fenvitoLabel2;
        private FenvitoLabel fenvitoLabel1;
        public FenvitoTextBox tbArtNr2Bis;
        private FenvitoLabel fenvitoLabel5;
        private FenvitoLabel fenvitoLabel6;
        public FenvitoTextBox tbArtNrBis;
        public FenvitoTextBox tbArtNr2Von;
        private FenvitoLabel fenvitoLabel4;
        private FenvitoLabel fenvitoLabel3;
        public FenvitoTextBox tbMatchcodeBis;
        private FenvitoLabel fenvitoLabel7;
        public FenvitoTextBox tbMatchcodeVon;
        private FenvitoLabel fenvitoLabel8;
        private FenvitoLabel fenvitoLabel9;
        /// <summary>
        /// Shown only when the last search reports ErgebnisAbgeschnitten; its text comes from the
        /// designer.
        /// </summary>
        private FenvitoLabel tbSucheAbgeschnitten;
        private System.Windows.Forms.Button buErwSuchEinst;
        public FenvitoComboBox cobSuchFelder;
        private System.Windows.Forms.ImageList imageList1;
        private SuchergebnisLabel tbSearchResult;
        private System.Windows.Forms.TabPage tabNutzersuche;
        private System.Windows.Forms.GroupBox groupBox2;
        private FenvitoLabel fenvitoLabel16;
        private FenvitoLabel fenvitoLabel17;
        private FenvitoLabel fenvitoLabel18;
        private FenvitoLabel fenvitoLabel19;
        private FenvitoLabel fenvitoLabel20;
        private FenvitoLabel fenvitoLabel21;
        private FenvitoDateTimePicker dateGeändertBis;
        private FenvitoDateTimePicker dateGeändertVon;
        private FenvitoDateTimePicker dateAngelegtBis;
        private FenvitoDateTimePicker dateAngelegtVon;
        private System.Windows.Forms.ColumnHeader chLtzEinkauf;
        private System.Windows.Forms.ColumnHeader chLtzVerkauf;

        /// <summary>
        /// Builds the layout: the filter group docks at the top, the splitter and the variants
        /// group dock at the bottom, and the base article group fills the rest. It also wires the
        /// event routing that the handlers rely on, such as date pickers, type combo and single-use
        /// box to cobSuchFelder_ContentChanged, and the range boxes to tbSuchText_TextChanged.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ArtikelSuchPanel));
            this.gbFilterpanel = new System.Windows.Forms.GroupBox();
            this.tbSucheAbgeschnitten = new FenvitoLabel();
            this.tabSuche = new FenvitoTabControl();
            this.tabErweiterteOptionen = new System.Windows.Forms.TabPage();
            this.gbErweiterteOptionen = new System.Windows.Forms.GroupBox();
            this.label16 = new FenvitoLabel();
            this.buErwSuchEinst = new System.Windows.Forms.Button();
            this.cbLöschmarkierung = new FenvitoCheckBox();
            this.zcbBarCodeDruckFormular = new FenvitoCheckBox();
            this.cbEinmalArtikel = new FenvitoCheckBox();
            this.cobArt = new FenvitoComboBox();
            this.ucWarengruppe = new KategorienPicker();
            this.label3 = new FenvitoLabel();
            this.tabSuchbereiche = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tbMatchcodeBis = new FenvitoTextBox();
            this.fenvitoLabel7 = new FenvitoLabel();
            this.tbMatchcodeVon = new FenvitoTextBox();
            this.fenvitoLabel8 = new FenvitoLabel();
            this.fenvitoLabel9 = new FenvitoLabel();
            this.tbArtNr2Bis = new FenvitoTextBox();
            this.fenvitoLabel5 = new FenvitoLabel();
            this.fenvitoLabel6 = new FenvitoLabel();
            this.tbArtNrBis = new FenvitoTextBox();
            this.tbArtNr2Von = new FenvitoTextBox();
            this.fenvitoLabel4 = new FenvitoLabel();
            this.fenvitoLabel3 = new FenvitoLabel();
            this.tbArtNrVon = new FenvitoTextBox();
            this.fenvitoLabel2 = new FenvitoLabel();
            this.fenvitoLabel1 = new FenvitoLabel();
            this.tabNutzersuche = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.fenvitoLabel16 = new FenvitoLabel();
            this.fenvitoLabel17 = new FenvitoLabel();
            this.fenvitoLabel18 = new FenvitoLabel();
            this.fenvitoLabel19 = new FenvitoLabel();
            this.fenvitoLabel20 = new FenvitoLabel();
            this.fenvitoLabel21 = new FenvitoLabel();
            this.dateGeändertBis = new FenvitoDateTimePicker();
            this.dateGeändertVon = new FenvitoDateTimePicker();
            this.dateAngelegtBis = new FenvitoDateTimePicker();
            this.dateAngelegtVon = new FenvitoDateTimePicker();
            this.cobSuchFelder = new FenvitoComboBox();
            this.tbSearchResult = new SuchergebnisLabel();
            this.cbArchiv = new FenvitoCheckBox();
            this.tbSuchText = new FenvitoTextBox();
            this.label1 = new FenvitoLabel();
            this.cbNurVerfügbare = new FenvitoCheckBox();
            this.ArtikelGroupBox = new FocusableGroupBox();
            this.lvArtikel = new FenvitoVirtualListView();
            this.chArtikelnummer = new System.Windows.Forms.ColumnHeader();
            this.chArtikelNummer2 = new System.Windows.Forms.ColumnHeader();
            this.chHerstellerArtikelnummer = new System.Windows.Forms.ColumnHeader();
            this.chBauform = new System.Windows.Forms.ColumnHeader();
            this.chZeichnungsnummer = new System.Windows.Forms.ColumnHeader();
            this.chVersion = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung2 = new System.Windows.Forms.ColumnHeader();
            this.chMatchcode = new System.Windows.Forms.ColumnHeader();
            this.chBestand = new System.Windows.Forms.ColumnHeader();
            this.chBestellt = new System.Windows.Forms.ColumnHeader();
            this.chVerfügt = new System.Windows.Forms.ColumnHeader();
            this.chHersteller = new System.Windows.Forms.ColumnHeader();
            this.chLieferant = new System.Windows.Forms.ColumnHeader();
            this.chEP = new System.Windows.Forms.ColumnHeader();
            this.chPL1 = new System.Windows.Forms.ColumnHeader();
            this.chPL2 = new System.Windows.Forms.ColumnHeader();
            this.chPL3 = new System.Windows.Forms.ColumnHeader();
            this.chPL4 = new System.Windows.Forms.ColumnHeader();
            this.chPL5 = new System.Windows.Forms.ColumnHeader();
            this.chPL6 = new System.Windows.Forms.ColumnHeader();
            this.chArtikeltyp = new System.Windows.Forms.ColumnHeader();
            this.chDatumAngelegt = new System.Windows.Forms.ColumnHeader();
            this.chDatumGeändert = new System.Windows.Forms.ColumnHeader();
            this.chLtzEinkauf = new System.Windows.Forms.ColumnHeader();
            this.chLtzVerkauf = new System.Windows.Forms.ColumnHeader();
            this.chKkaNr = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.splBasisartikelUndVarianten = new FenvitoSplitter();
            this.VariantenGroupBox = new FocusableGroupBox();
            this.lvVarianten = new VariantenListView();
            this.gbFilterpanel.SuspendLayout();
            this.tabSuche.SuspendLayout();
            this.tabErweiterteOptionen.SuspendLayout();
            this.gbErweiterteOptionen.SuspendLayout();
            this.tabSuchbereiche.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabNutzersuche.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.ArtikelGroupBox.SuspendLayout();
            this.panel1.SuspendLayout();
            this.VariantenGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbFilterpanel
            // 
            this.gbFilterpanel.Controls.Add(this.tbSucheAbgeschnitten);
            this.gbFilterpanel.Controls.Add(this.tabSuche);
            this.gbFilterpanel.Controls.Add(this.cobSuchFelder);
            this.gbFilterpanel.Controls.Add(this.tbSearchResult);
            this.gbFilterpanel.Controls.Add(this.cbArchiv);
            this.gbFilterpanel.Controls.Add(this.tbSuchText);
            this.gbFilterpanel.Controls.Add(this.label1);
            this.gbFilterpanel.Controls.Add(this.cbNurVerfügbare);
            this.gbFilterpanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbFilterpanel.Location = new System.Drawing.Point(0, 0);
            this.gbFilterpanel.Name = "gbFilterpanel";
            this.gbFilterpanel.Size = new System.Drawing.Size(1006, 122);
            this.gbFilterpanel.TabIndex = 0;
            this.gbFilterpanel.TabStop = false;
            this.gbFilterpanel.Text = "Suche";
            // 
            // tbSucheAbgeschnitten
            // 
            this.tbSucheAbgeschnitten.Location = new System.Drawing.Point(6, 96);
            this.tbSucheAbgeschnitten.Name = "tbSucheAbgeschnitten";
            this.tbSucheAbgeschnitten.Size = new System.Drawing.Size(380, 52);
            this.tbSucheAbgeschnitten.TabIndex = 21;
            this.tbSucheAbgeschnitten.Text = "Bereichssuche bei 4000 Ergebnissen abgeschnitten.\r\nBitte wählen Sie einen kleineren Bereich für Artikelnummer, bzw. Artikelnummer 2.";
            this.tbSucheAbgeschnitten.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tbSucheAbgeschnitten.Visible = false;
            // 
            // tabSuche
            // 
            this.tabSuche.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabSuche.ControlGuid = new System.Guid("92c6524c-8553-4b1f-a913-3d41344b3fe5");
            this.tabSuche.Controls.Add(this.tabErweiterteOptionen);
            this.tabSuche.Controls.Add(this.tabSuchbereiche);
            this.tabSuche.Controls.Add(this.tabNutzersuche);
            this.tabSuche.Location = new System.Drawing.Point(418, 10);
            this.tabSuche.Name = "tabSuche";
            this.tabSuche.SelectedIndex = 0;
            this.tabSuche.Size = new System.Drawing.Size(572, 112);
            this.tabSuche.TabIndex = 20;
            // 
            // tabErweiterteOptionen
            // 
            this.tabErweiterteOptionen.Controls.Add(this.gbErweiterteOptionen);
            this.tabErweiterteOptionen.Location = new System.Drawing.Point(4, 24);
            this.tabErweiterteOptionen.Name = "tabErweiterteOptionen";
            this.tabErweiterteOptionen.Size = new System.Drawing.Size(564, 84);
            this.tabErweiterteOptionen.TabIndex = 0;
            this.tabErweiterteOptionen.Text = "Erweiterte Optionen";
            // 
            // gbErweiterteOptionen
            // 
            this.gbErweiterteOptionen.BackColor = System.Drawing.SystemColors.Control;
            this.gbErweiterteOptionen.Controls.Add(this.label16);
            this.gbErweiterteOptionen.Controls.Add(this.buErwSuchEinst);
            this.gbErweiterteOptionen.Controls.Add(this.cbLöschmarkierung);
            this.gbErweiterteOptionen.Controls.Add(this.zcbBarCodeDruckFormular);
            this.gbErweiterteOptionen.Controls.Add(this.cbEinmalArtikel);
            this.gbErweiterteOptionen.Controls.Add(this.cobArt);
            this.gbErweiterteOptionen.Controls.Add(this.ucWarengruppe);
            this.gbErweiterteOptionen.Controls.Add(this.label3);
            this.gbErweiterteOptionen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbErweiterteOptionen.Location = new System.Drawing.Point(0, 0);
            this.gbErweiterteOptionen.Name = "gbErweiterteOptionen";
            this.gbErweiterteOptionen.Size = new System.Drawing.Size(564, 84);
            this.gbErweiterteOptionen.TabIndex = 0;
            this.gbErweiterteOptionen.TabStop = false;
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(6, 13);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(92, 22);
            this.label16.TabIndex = 7;
            this.label16.Text = "Artikelkategorie";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buErwSuchEinst
            // 
            this.buErwSuchEinst.Image = ((System.Drawing.Image)(resources.GetObject("buErwSuchEinst.Image")));
            this.buErwSuchEinst.Location = new System.Drawing.Point(440, 12);
            this.buErwSuchEinst.Name = "buErwSuchEinst";
            this.buErwSuchEinst.Size = new System.Drawing.Size(28, 28);
            this.buErwSuchEinst.TabIndex = 19;
            this.toolTip.SetToolTip(this.buErwSuchEinst, "erweiterte Sucheinstellungen");
            this.buErwSuchEinst.Click += new System.EventHandler(this.buErwSuchEinst_Click);
            // 
            // cbLöschmarkierung
            // 
            this.cbLöschmarkierung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbLöschmarkierung.Location = new System.Drawing.Point(120, 62);
            this.cbLöschmarkierung.Name = "cbLöschmarkierung";
            this.cbLöschmarkierung.Size = new System.Drawing.Size(210, 19);
            this.cbLöschmarkierung.TabIndex = 18;
            this.cbLöschmarkierung.Text = "nur Artikel mit Löschmarkierung";
            this.cbLöschmarkierung.CheckedChanged += new System.EventHandler(this.cbLöschmarkierung_CheckedChanged);
            // 
            // zcbBarCodeDruckFormular
            // 
            this.zcbBarCodeDruckFormular.Location = new System.Drawing.Point(336, 62);
            this.zcbBarCodeDruckFormular.Name = "zcbBarCodeDruckFormular";
            this.zcbBarCodeDruckFormular.Size = new System.Drawing.Size(226, 19);
            this.zcbBarCodeDruckFormular.TabIndex = 19;
            this.zcbBarCodeDruckFormular.Text = "Druckansicht (bei Barcode scannen)";
            this.toolTip.SetToolTip(this.zcbBarCodeDruckFormular, "Wenn ausgewählt, wird beim Einscannen des Barcodes das Druckformular 'Artikeldetails' aufgerufen");
            this.zcbBarCodeDruckFormular.UseVisualStyleBackColor = true;
            // 
            // cbEinmalArtikel
            // 
            this.cbEinmalArtikel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbEinmalArtikel.Location = new System.Drawing.Point(3, 62);
            this.cbEinmalArtikel.Name = "cbEinmalArtikel";
            this.cbEinmalArtikel.Size = new System.Drawing.Size(112, 19);
            this.cbEinmalArtikel.TabIndex = 17;
            this.cbEinmalArtikel.Text = "Einmalartikel";
            this.cbEinmalArtikel.ContentChanged += new System.EventHandler(this.cobSuchFelder_ContentChanged);
            // 
            // cobArt
            // 
            this.cobArt.Location = new System.Drawing.Point(104, 37);
            this.cobArt.Name = "cobArt";
            this.cobArt.SelectedID = 0;
            this.cobArt.Size = new System.Drawing.Size(316, 23);
            this.cobArt.TabIndex = 10;
            this.cobArt.SelectedIndexChanged += new System.EventHandler(this.cobSuchFelder_ContentChanged);
            // 
            // ucWarengruppe
            // 
            this.ucWarengruppe.Location = new System.Drawing.Point(104, 13);
            this.ucWarengruppe.Name = "ucWarengruppe";
            this.ucWarengruppe.Size = new System.Drawing.Size(315, 21);
            this.ucWarengruppe.TabIndex = 8;
            this.ucWarengruppe.AuswahlGeändert += new System.EventHandler(this.ucWarengruppe_AuswahlGeändert);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(6, 36);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(91, 22);
            this.label3.TabIndex = 9;
            this.label3.Text = "Artikeltyp";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabSuchbereiche
            // 
            this.tabSuchbereiche.Controls.Add(this.groupBox1);
            this.tabSuchbereiche.Location = new System.Drawing.Point(4, 24);
            this.tabSuchbereiche.Name = "tabSuchbereiche";
            this.tabSuchbereiche.Size = new System.Drawing.Size(564, 84);
            this.tabSuchbereiche.TabIndex = 1;
            this.tabSuchbereiche.Text = "Artikelnummersuche";
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox1.Controls.Add(this.tbMatchcodeBis);
            this.groupBox1.Controls.Add(this.fenvitoLabel7);
            this.groupBox1.Controls.Add(this.tbMatchcodeVon);
            this.groupBox1.Controls.Add(this.fenvitoLabel8);
            this.groupBox1.Controls.Add(this.fenvitoLabel9);
            this.groupBox1.Controls.Add(this.tbArtNr2Bis);
            this.groupBox1.Controls.Add(this.fenvitoLabel5);
            this.groupBox1.Controls.Add(this.fenvitoLabel6);
            this.groupBox1.Controls.Add(this.tbArtNrBis);
            this.groupBox1.Controls.Add(this.tbArtNr2Von);
            this.groupBox1.Controls.Add(this.fenvitoLabel4);
            this.groupBox1.Controls.Add(this.fenvitoLabel3);
            this.groupBox1.Controls.Add(this.tbArtNrVon);
            this.groupBox1.Controls.Add(this.fenvitoLabel2);
            this.groupBox1.Controls.Add(this.fenvitoLabel1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(564, 84);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            // 
            // tbMatchcodeBis
            // 
            this.tbMatchcodeBis.BackColor = System.Drawing.SystemColors.Window;
            this.tbMatchcodeBis.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMatchcodeBis.Location = new System.Drawing.Point(368, 59);
            this.tbMatchcodeBis.MaxLength = 32767;
            this.tbMatchcodeBis.Name = "tbMatchcodeBis";
            this.tbMatchcodeBis.Size = new System.Drawing.Size(136, 21);
            this.tbMatchcodeBis.TabForwardHandling = false;
            this.tbMatchcodeBis.TabIndex = 22;
            this.tbMatchcodeBis.Visible = false;
            this.tbMatchcodeBis.TextChanged += new System.EventHandler(this.tbSuchText_TextChanged);
            // 
            // fenvitoLabel7
            // 
            this.fenvitoLabel7.Location = new System.Drawing.Point(299, 60);
            this.fenvitoLabel7.Name = "fenvitoLabel7";
            this.fenvitoLabel7.Size = new System.Drawing.Size(66, 21);
            this.fenvitoLabel7.TabIndex = 21;
            this.fenvitoLabel7.Text = "bis";
            this.fenvitoLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.fenvitoLabel7.Visible = false;
            // 
            // tbMatchcodeVon
            // 
            this.tbMatchcodeVon.BackColor = System.Drawing.SystemColors.Window;
            this.tbMatchcodeVon.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMatchcodeVon.Location = new System.Drawing.Point(152, 59);
            this.tbMatchcodeVon.MaxLength = 32767;
            this.tbMatchcodeVon.Name = "tbMatchcodeVon";
            this.tbMatchcodeVon.Size = new System.Drawing.Size(136, 21);
            this.tbMatchcodeVon.TabForwardHandling = false;
            this.tbMatchcodeVon.TabIndex = 20;
            this.tbMatchcodeVon.Visible = false;
            this.tbMatchcodeVon.TextChanged += new System.EventHandler(this.tbSuchText_TextChanged);
            // 
            // fenvitoLabel8
            // 
            this.fenvitoLabel8.Location = new System.Drawing.Point(110, 60);
            this.fenvitoLabel8.Name = "fenvitoLabel8";
            this.fenvitoLabel8.Size = new System.Drawing.Size(39, 21);
            this.fenvitoLabel8.TabIndex = 19;
            this.fenvitoLabel8.Text = "von";
            this.fenvitoLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.fenvitoLabel8.Visible = false;
            // 
            // fenvitoLabel9
            // 
            this.fenvitoLabel9.Location = new System.Drawing.Point(4, 60);
            this.fenvitoLabel9.Name = "fenvitoLabel9";
            this.fenvitoLabel9.Size = new System.Drawing.Size(97, 21);
            this.fenvitoLabel9.TabIndex = 18;
            this.fenvitoLabel9.Text = "Matchcode";
            this.fenvitoLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.fenvitoLabel9.Visible = false;
            // 
            // tbArtNr2Bis
            // 
            this.tbArtNr2Bis.BackColor = System.Drawing.SystemColors.Window;
            this.tbArtNr2Bis.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbArtNr2Bis.Location = new System.Drawing.Point(368, 36);
            this.tbArtNr2Bis.MaxLength = 32767;
            this.tbArtNr2Bis.Name = "tbArtNr2Bis";
            this.tbArtNr2Bis.Size = new System.Drawing.Size(136, 21);
            this.tbArtNr2Bis.TabForwardHandling = false;
            this.tbArtNr2Bis.TabIndex = 14;
            this.tbArtNr2Bis.TextChanged += new System.EventHandler(this.tbSuchText_TextChanged);
            // 
            // fenvitoLabel5
            // 
            this.fenvitoLabel5.Location = new System.Drawing.Point(299, 37);
            this.fenvitoLabel5.Name = "fenvitoLabel5";
            this.fenvitoLabel5.Size = new System.Drawing.Size(66, 21);
            this.fenvitoLabel5.TabIndex = 16;
            this.fenvitoLabel5.Text = "bis";
            this.fenvitoLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // fenvitoLabel6
            // 
            this.fenvitoLabel6.Location = new System.Drawing.Point(299, 13);
            this.fenvitoLabel6.Name = "fenvitoLabel6";
            this.fenvitoLabel6.Size = new System.Drawing.Size(66, 21);
            this.fenvitoLabel6.TabIndex = 15;
            this.fenvitoLabel6.Text = "bis";
            this.fenvitoLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tbArtNrBis
            // 
            this.tbArtNrBis.BackColor = System.Drawing.SystemColors.Window;
            this.tbArtNrBis.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbArtNrBis.Location = new System.Drawing.Point(368, 12);
            this.tbArtNrBis.MaxLength = 32767;
            this.tbArtNrBis.Name = "tbArtNrBis";
            this.tbArtNrBis.Size = new System.Drawing.Size(136, 21);
            this.tbArtNrBis.TabForwardHandling = false;
            this.tbArtNrBis.TabIndex = 11;
            this.tbArtNrBis.TextChanged += new System.EventHandler(this.tbSuchText_TextChanged);
            // 
            // tbArtNr2Von
            // 
            this.tbArtNr2Von.BackColor = System.Drawing.SystemColors.Window;
            this.tbArtNr2Von.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbArtNr2Von.Location = new System.Drawing.Point(152, 36);
            this.tbArtNr2Von.MaxLength = 32767;
            this.tbArtNr2Von.Name = "tbArtNr2Von";
            this.tbArtNr2Von.Size = new System.Drawing.Size(136, 21);
            this.tbArtNr2Von.TabForwardHandling = false;
            this.tbArtNr2Von.TabIndex = 13;
            this.tbArtNr2Von.TextChanged += new System.EventHandler(this.tbSuchText_TextChanged);
            // 
            // fenvitoLabel4
            // 
            this.fenvitoLabel4.Location = new System.Drawing.Point(110, 37);
            this.fenvitoLabel4.Name = "fenvitoLabel4";
            this.fenvitoLabel4.Size = new System.Drawing.Size(39, 21);
            this.fenvitoLabel4.TabIndex = 12;
            this.fenvitoLabel4.Text = "von";
            this.fenvitoLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // fenvitoLabel3
            // 
            this.fenvitoLabel3.Location = new System.Drawing.Point(110, 13);
            this.fenvitoLabel3.Name = "fenvitoLabel3";
            this.fenvitoLabel3.Size = new System.Drawing.Size(39, 21);
            this.fenvitoLabel3.TabIndex = 11;
            this.fenvitoLabel3.Text = "von";
            this.fenvitoLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tbArtNrVon
            // 
            this.tbArtNrVon.BackColor = System.Drawing.SystemColors.Window;
            this.tbArtNrVon.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbArtNrVon.Location = new System.Drawing.Point(152, 12);
            this.tbArtNrVon.MaxLength = 32767;
            this.tbArtNrVon.Name = "tbArtNrVon";
            this.tbArtNrVon.Size = new System.Drawing.Size(136, 21);
            this.tbArtNrVon.TabForwardHandling = false;
            this.tbArtNrVon.TabIndex = 10;
            this.tbArtNrVon.TextChanged += new System.EventHandler(this.tbSuchText_TextChanged);
            // 
            // fenvitoLabel2
            // 
            this.fenvitoLabel2.Location = new System.Drawing.Point(4, 37);
            this.fenvitoLabel2.Name = "fenvitoLabel2";
            this.fenvitoLabel2.Size = new System.Drawing.Size(97, 21);
            this.fenvitoLabel2.TabIndex = 9;
            this.fenvitoLabel2.Text = "Artikelnummer 2";
            this.fenvitoLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel1
            // 
            this.fenvitoLabel1.Location = new System.Drawing.Point(4, 13);
            this.fenvitoLabel1.Name = "fenvitoLabel1";
            this.fenvitoLabel1.Size = new System.Drawing.Size(97, 21);
            this.fenvitoLabel1.TabIndex = 8;
            this.fenvitoLabel1.Text = "Artikelnummer";
            this.fenvitoLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabNutzersuche
            // 
            this.tabNutzersuche.BackColor = System.Drawing.SystemColors.Control;
            this.tabNutzersuche.Controls.Add(this.groupBox2);
            this.tabNutzersuche.Location = new System.Drawing.Point(4, 24);
            this.tabNutzersuche.Name = "tabNutzersuche";
            this.tabNutzersuche.Size = new System.Drawing.Size(564, 84);
            this.tabNutzersuche.TabIndex = 2;
            this.tabNutzersuche.Text = "Nutzersuche";
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox2.Controls.Add(this.fenvitoLabel16);
            this.groupBox2.Controls.Add(this.fenvitoLabel17);
            this.groupBox2.Controls.Add(this.fenvitoLabel18);
            this.groupBox2.Controls.Add(this.fenvitoLabel19);
            this.groupBox2.Controls.Add(this.fenvitoLabel20);
            this.groupBox2.Controls.Add(this.fenvitoLabel21);
            this.groupBox2.Controls.Add(this.dateGeändertBis);
            this.groupBox2.Controls.Add(this.dateGeändertVon);
            this.groupBox2.Controls.Add(this.dateAngelegtBis);
            this.groupBox2.Controls.Add(this.dateAngelegtVon);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(564, 84);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            // 
            // fenvitoLabel16
            // 
            this.fenvitoLabel16.Location = new System.Drawing.Point(106, 35);
            this.fenvitoLabel16.Name = "fenvitoLabel16";
            this.fenvitoLabel16.Size = new System.Drawing.Size(43, 21);
            this.fenvitoLabel16.TabIndex = 32;
            this.fenvitoLabel16.Text = "von";
            this.fenvitoLabel16.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // fenvitoLabel17
            // 
            this.fenvitoLabel17.Location = new System.Drawing.Point(4, 35);
            this.fenvitoLabel17.Name = "fenvitoLabel17";
            this.fenvitoLabel17.Size = new System.Drawing.Size(92, 21);
            this.fenvitoLabel17.TabIndex = 31;
            this.fenvitoLabel17.Text = "zuletzt geändert";
            this.fenvitoLabel17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel18
            // 
            this.fenvitoLabel18.Location = new System.Drawing.Point(106, 11);
            this.fenvitoLabel18.Name = "fenvitoLabel18";
            this.fenvitoLabel18.Size = new System.Drawing.Size(43, 21);
            this.fenvitoLabel18.TabIndex = 30;
            this.fenvitoLabel18.Text = "von";
            this.fenvitoLabel18.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // fenvitoLabel19
            // 
            this.fenvitoLabel19.Location = new System.Drawing.Point(3, 11);
            this.fenvitoLabel19.Name = "fenvitoLabel19";
            this.fenvitoLabel19.Size = new System.Drawing.Size(93, 21);
            this.fenvitoLabel19.TabIndex = 29;
            this.fenvitoLabel19.Text = "angelegt";
            this.fenvitoLabel19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel20
            // 
            this.fenvitoLabel20.Location = new System.Drawing.Point(300, 36);
            this.fenvitoLabel20.Name = "fenvitoLabel20";
            this.fenvitoLabel20.Size = new System.Drawing.Size(53, 20);
            this.fenvitoLabel20.TabIndex = 28;
            this.fenvitoLabel20.Text = "bis";
            this.fenvitoLabel20.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // fenvitoLabel21
            // 
            this.fenvitoLabel21.Location = new System.Drawing.Point(297, 11);
            this.fenvitoLabel21.Name = "fenvitoLabel21";
            this.fenvitoLabel21.Size = new System.Drawing.Size(56, 21);
            this.fenvitoLabel21.TabIndex = 27;
            this.fenvitoLabel21.Text = "bis";
            this.fenvitoLabel21.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dateGeändertBis
            // 
            this.dateGeändertBis.Algorithmus = 0;
            this.dateGeändertBis.CustomFormat = null;
            this.dateGeändertBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateGeändertBis.LeftAllign = false;
            this.dateGeändertBis.Location = new System.Drawing.Point(356, 35);
            this.dateGeändertBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateGeändertBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateGeändertBis.Name = "dateGeändertBis";
            this.dateGeändertBis.Protected = false;
            this.dateGeändertBis.Size = new System.Drawing.Size(136, 21);
            this.dateGeändertBis.TabIndex = 26;
            this.dateGeändertBis.TopAllign = false;
            this.dateGeändertBis.ContentChanged += new System.EventHandler(this.cobSuchFelder_ContentChanged);
            // 
            // dateGeändertVon
            // 
            this.dateGeändertVon.Algorithmus = 0;
            this.dateGeändertVon.CustomFormat = null;
            this.dateGeändertVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateGeändertVon.LeftAllign = false;
            this.dateGeändertVon.Location = new System.Drawing.Point(152, 35);
            this.dateGeändertVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateGeändertVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateGeändertVon.Name = "dateGeändertVon";
            this.dateGeändertVon.Protected = false;
            this.dateGeändertVon.Size = new System.Drawing.Size(136, 21);
            this.dateGeändertVon.TabIndex = 25;
            this.dateGeändertVon.TopAllign = false;
            this.dateGeändertVon.ContentChanged += new System.EventHandler(this.cobSuchFelder_ContentChanged);
            // 
            // dateAngelegtBis
            // 
            this.dateAngelegtBis.Algorithmus = 0;
            this.dateAngelegtBis.CustomFormat = null;
            this.dateAngelegtBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateAngelegtBis.LeftAllign = false;
            this.dateAngelegtBis.Location = new System.Drawing.Point(356, 11);
            this.dateAngelegtBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateAngelegtBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateAngelegtBis.Name = "dateAngelegtBis";
            this.dateAngelegtBis.Protected = false;
            this.dateAngelegtBis.Size = new System.Drawing.Size(136, 21);
            this.dateAngelegtBis.TabIndex = 24;
            this.dateAngelegtBis.TopAllign = false;
            this.dateAngelegtBis.ContentChanged += new System.EventHandler(this.cobSuchFelder_ContentChanged);
            // 
            // dateAngelegtVon
            // 
            this.dateAngelegtVon.Algorithmus = 0;
            this.dateAngelegtVon.CustomFormat = null;
            this.dateAngelegtVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateAngelegtVon.LeftAllign = false;
            this.dateAngelegtVon.Location = new System.Drawing.Point(152, 11);
            this.dateAngelegtVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateAngelegtVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateAngelegtVon.Name = "dateAngelegtVon";
            this.dateAngelegtVon.Protected = false;
            this.dateAngelegtVon.Size = new System.Drawing.Size(136, 21);
            this.dateAngelegtVon.TabIndex = 23;
            this.dateAngelegtVon.TopAllign = false;
            this.dateAngelegtVon.ContentChanged += new System.EventHandler(this.cobSuchFelder_ContentChanged);
            // 
            // cobSuchFelder
            // 
            this.cobSuchFelder.BackColor = System.Drawing.SystemColors.Window;
            this.cobSuchFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSuchFelder.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cobSuchFelder.Location = new System.Drawing.Point(256, 16);
            this.cobSuchFelder.Name = "cobSuchFelder";
            this.cobSuchFelder.SelectedID = 0;
            this.cobSuchFelder.Size = new System.Drawing.Size(140, 23);
            this.cobSuchFelder.TabIndex = 2;
            this.cobSuchFelder.ContentChanged += new System.EventHandler(this.cobSuchFelder_ContentChanged);
            // 
            // tbSearchResult
            // 
            this.tbSearchResult.Location = new System.Drawing.Point(8, 64);
            this.tbSearchResult.Name = "tbSearchResult";
            this.tbSearchResult.Size = new System.Drawing.Size(280, 23);
            this.tbSearchResult.TabIndex = 5;
            // 
            // cbArchiv
            // 
            this.cbArchiv.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbArchiv.Location = new System.Drawing.Point(238, 47);
            this.cbArchiv.Name = "cbArchiv";
            this.cbArchiv.Size = new System.Drawing.Size(157, 20);
            this.cbArchiv.TabIndex = 3;
            this.cbArchiv.Text = "Archiv-Status ignorieren";
            this.cbArchiv.ThreeState = true;
            this.cbArchiv.CheckStateChanged += new System.EventHandler(this.cbArchiv_CheckStateChanged);
            // 
            // tbSuchText
            // 
            this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
            this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuchText.Location = new System.Drawing.Point(88, 16);
            this.tbSuchText.MaxLength = 32767;
            this.tbSuchText.Name = "tbSuchText";
            this.tbSuchText.Size = new System.Drawing.Size(162, 21);
            this.tbSuchText.TabIndex = 1;
            this.tbSuchText.TextChanged += new System.EventHandler(this.tbSuchText_TextChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(79, 21);
            this.label1.TabIndex = 0;
            this.label1.Text = "Suchbegriffe";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbNurVerfügbare
            // 
            this.cbNurVerfügbare.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbNurVerfügbare.Location = new System.Drawing.Point(88, 47);
            this.cbNurVerfügbare.Name = "cbNurVerfügbare";
            this.cbNurVerfügbare.Size = new System.Drawing.Size(144, 20);
            this.cbNurVerfügbare.TabIndex = 4;
            this.cbNurVerfügbare.Text = "nur Verfügbare";
            this.cbNurVerfügbare.ContentChanged += new System.EventHandler(this.cbNurVerfügbare_ContentChanged);
            // 
            // ArtikelGroupBox
            // 
            this.ArtikelGroupBox.Controls.Add(this.lvArtikel);
            this.ArtikelGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ArtikelGroupBox.ForeColor = System.Drawing.Color.Black;
            this.ArtikelGroupBox.Location = new System.Drawing.Point(0, 122);
            this.ArtikelGroupBox.Name = "ArtikelGroupBox";
            this.ArtikelGroupBox.Size = new System.Drawing.Size(1006, 487);
            this.ArtikelGroupBox.TabIndex = 1;
            this.ArtikelGroupBox.TabStop = false;
            this.ArtikelGroupBox.Text = "Basis-Artikel";
            // 
            // lvArtikel
            // 
            this.lvArtikel.AllowColumnReorder = true;
            this.lvArtikel.BackColor = System.Drawing.SystemColors.Window;
            this.lvArtikel.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chArtikelnummer,
            this.chArtikelNummer2,
            this.chHerstellerArtikelnummer,
            this.chBauform,
            this.chZeichnungsnummer,
            this.chVersion,
            this.chBezeichnung,
            this.chBezeichnung2,
            this.chMatchcode,
            this.chBestand,
            this.chBestellt,
            this.chVerfügt,
            this.chHersteller,
            this.chLieferant,
            this.chEP,
            this.chPL1,
            this.chPL2,
            this.chPL3,
            this.chPL4,
            this.chPL5,
            this.chPL6,
            this.chArtikeltyp,
            this.chDatumAngelegt,
            this.chDatumGeändert,
            this.chLtzEinkauf,
            this.chLtzVerkauf,
            this.chKkaNr});
            this.lvArtikel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvArtikel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvArtikel.FullRowSelect = true;
            this.lvArtikel.GridLines = true;
            this.lvArtikel.HideSelection = false;
            this.lvArtikel.Location = new System.Drawing.Point(3, 17);
            this.lvArtikel.Name = "lvArtikel";
            this.lvArtikel.Protected = false;
            this.lvArtikel.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.lvArtikel.RecoverConditions = new bool[5];
            this.lvArtikel.RecoverIndexes = new int[] { -1, -1 };
            this.lvArtikel.RecoverText = "";
            this.lvArtikel.SekundärSortierung = null;
            this.lvArtikel.Size = new System.Drawing.Size(1000, 467);
            this.lvArtikel.SmallImageList = this.imageList1;
            this.lvArtikel.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvArtikel.SpalteAnpassen = true;
            this.lvArtikel.SpaltenGeschützt = new int[27];
            this.lvArtikel.TabIndex = 0;
            this.lvArtikel.UseCompatibleStateImageBehavior = false;
            this.lvArtikel.View = System.Windows.Forms.View.Details;
            this.lvArtikel.ZweiteSortierungZulassen = true;
            this.lvArtikel.QueryItem += new QueryItemHandler(this.lvArtikel_QueryItem);
            this.lvArtikel.UserSettingsLoaded += new System.EventHandler(this.lvArtikel_UserSettingsLoaded);
            // 
            // chArtikelnummer
            // 
            this.chArtikelnummer.Text = "Art. Nr.";
            this.chArtikelnummer.Width = 78;
            // 
            // chArtikelNummer2
            // 
            this.chArtikelNummer2.Text = "Art. Nr. 2";
            this.chArtikelNummer2.Width = 81;
            // 
            // chHerstellerArtikelnummer
            // 
            this.chHerstellerArtikelnummer.Text = "Herst. Nr.";
            this.chHerstellerArtikelnummer.Width = 75;
            // 
            // chBauform
            // 
            this.chBauform.Text = "Bauform";
            // 
            // chZeichnungsnummer
            // 
            this.chZeichnungsnummer.Text = "Zeichnungsnummer";
            this.chZeichnungsnummer.Width = 125;
            // 
            // chVersion
            // 
            this.chVersion.Text = "Version";
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 120;
            // 
            // chBezeichnung2
            // 
            this.chBezeichnung2.Text = "Bezeichnung 2";
            this.chBezeichnung2.Width = 120;
            // 
            // chMatchcode
            // 
            this.chMatchcode.Text = "Matchcode";
            this.chMatchcode.Width = 74;
            // 
            // chBestand
            // 
            this.chBestand.Text = "Bestand";
            this.chBestand.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chBestellt
            // 
            this.chBestellt.Text = "Bestellt";
            this.chBestellt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chVerfügt
            // 
            this.chVerfügt.Text = "Verfügt";
            this.chVerfügt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chHersteller
            // 
            this.chHersteller.Text = "Hersteller";
            // 
            // chLieferant
            // 
            this.chLieferant.Text = "Lieferant";
            // 
            // chEP
            // 
            this.chEP.Text = "Selbstkostenpreis";
            this.chEP.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chPL1
            // 
            this.chPL1.Text = "";
            this.chPL1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chPL2
            // 
            this.chPL2.Text = "";
            this.chPL2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chPL3
            // 
            this.chPL3.Text = "";
            this.chPL3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chPL4
            // 
            this.chPL4.Text = "";
            this.chPL4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chPL5
            // 
            this.chPL5.Text = "";
            this.chPL5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chPL6
            // 
            this.chPL6.Text = "";
            this.chPL6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chArtikeltyp
            // 
            this.chArtikeltyp.Text = "Artikeltyp";
            // 
            // chDatumAngelegt
            // 
            this.chDatumAngelegt.Text = "Datum angelegt";
            // 
            // chDatumGeändert
            // 
            this.chDatumGeändert.Text = "Datum geändert";
            // 
            // chLtzEinkauf
            // 
            this.chLtzEinkauf.Text = "Ltz. Einkauf";
            // 
            // chLtzVerkauf
            // 
            this.chLtzVerkauf.Text = "Ltz. Verkauf";
            // 
            // chKkaNr
            // 
            this.chKkaNr.Text = "Kundenkat. Nr.";
            this.chKkaNr.Width = 81;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Green.bmp");
            this.imageList1.Images.SetKeyName(1, "Yellow.bmp");
            this.imageList1.Images.SetKeyName(2, "Red.bmp");
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.ArtikelGroupBox);
            this.panel1.Controls.Add(this.splBasisartikelUndVarianten);
            this.panel1.Controls.Add(this.gbFilterpanel);
            this.panel1.Controls.Add(this.VariantenGroupBox);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1006, 768);
            this.panel1.TabIndex = 6;
            // 
            // splBasisartikelUndVarianten
            // 
            this.splBasisartikelUndVarianten.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splBasisartikelUndVarianten.Location = new System.Drawing.Point(0, 609);
            this.splBasisartikelUndVarianten.MinExtra = 200;
            this.splBasisartikelUndVarianten.MinSize = 100;
            this.splBasisartikelUndVarianten.Name = "splBasisartikelUndVarianten";
            this.splBasisartikelUndVarianten.Size = new System.Drawing.Size(1006, 15);
            this.splBasisartikelUndVarianten.TabIndex = 1;
            this.splBasisartikelUndVarianten.TabStop = false;
            // 
            // VariantenGroupBox
            // 
            this.VariantenGroupBox.Controls.Add(this.lvVarianten);
            this.VariantenGroupBox.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.VariantenGroupBox.ForeColor = System.Drawing.Color.Black;
            this.VariantenGroupBox.Location = new System.Drawing.Point(0, 624);
            this.VariantenGroupBox.Name = "VariantenGroupBox";
            this.VariantenGroupBox.Size = new System.Drawing.Size(1006, 144);
            this.VariantenGroupBox.TabIndex = 0;
            this.VariantenGroupBox.TabStop = false;
            this.VariantenGroupBox.Text = "Varianten";
            // 
            // lvVarianten
            // 
            this.lvVarianten.AllowColumnReorder = true;
            this.lvVarianten.BackColor = System.Drawing.SystemColors.Window;
            this.lvVarianten.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvVarianten.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvVarianten.FullRowSelect = true;
            this.lvVarianten.GridLines = true;
            this.lvVarianten.HideSelection = false;
            this.lvVarianten.Location = new System.Drawing.Point(3, 17);
            this.lvVarianten.MultiSelect = true;
            this.lvVarianten.Name = "lvVarianten";
            this.lvVarianten.Protected = false;
            this.lvVarianten.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.lvVarianten.RecoverConditions = new bool[5];
            this.lvVarianten.RecoverIndexes = new int[] { -1, -1 };
            this.lvVarianten.RecoverText = "";
            this.lvVarianten.Size = new System.Drawing.Size(1000, 124);
            this.lvVarianten.SpalteAnpassen = true;
            this.lvVarianten.SpaltenGeschützt = new int[11];
            this.lvVarianten.TabIndex = 0;
            this.lvVarianten.UseCompatibleStateImageBehavior = false;
            this.lvVarianten.View = System.Windows.Forms.View.Details;
            // 
            // ArtikelSuchPanel
            // 
            this.Controls.Add(this.panel1);
            this.Name = "ArtikelSuchPanel";
            this.Size = new System.Drawing.Size(1006, 768);
            this.Resize += new System.EventHandler(this.ArtikelSuchPanel_Resize);
            this.gbFilterpanel.ResumeLayout(false);
            this.gbFilterpanel.PerformLayout();
            this.tabSuche.ResumeLayout(false);
            this.tabErweiterteOptionen.ResumeLayout(false);
            this.gbErweiterteOptionen.ResumeLayout(false);
            this.tabSuchbereiche.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabNutzersuche.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ArtikelGroupBox.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.VariantenGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
