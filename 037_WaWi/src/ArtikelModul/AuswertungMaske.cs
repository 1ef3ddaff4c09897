/*
 * Implements a user control that evaluates document positions for purchasing or sales. Filter
 * pickers for article or bill of materials, business partner, categories and project, plus a
 * document type and a date range, drive a virtual list of matching positions and a summary panel
 * of quantities, values and gross profit per period. Init must run once after construction: it
 * fixes the area, fills the document-type combo box, restores the last chosen type and switches
 * between article mode and bill-of-materials mode. Picker changes reach updateData, which rebuilds
 * the list from a BelegPositionGenerator query and then refreshes the summary. Document-type and
 * date changes reach updateBelege, which reloads only the list; while isLoading is set, both
 * handlers only record mussNeuLaden.
 */
using DatabaseLibrary;
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;
using System.Text;
using System.Drawing;

using System.Windows.Forms;

using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.KategorienControls;

using WindowsControlLibrary.Mandanten;
using Fenvito;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;
using KundenkatalogModul;
using StücklistenModul;

using KundenModul;

using WindowsControlLibrary.SpecialControls;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace ArtikelModul
{
    public partial class AuswertungMaske : ZephirUserControl
    {
        #region Fields

        /// <summary>
        /// Holds whether the options group is expanded. buErweit_Click and the EXT key flip it
        /// before they apply the layout, so the value set before the first toggle decides the start
        /// state. For example, guiInit sets it to true and then toggles, which leaves it false and
        /// the group 88 pixels high.
        /// </summary>
        protected bool extended = false;
        /// <summary>
        /// Set by the first Init call so that later calls return at once. IstInitialisiert exposes
        /// it for reading and resetting.
        /// </summary>
        private bool init;
        /// <summary>
        /// Only Einkauf or Verkauf, as enforced in Init. It selects the category kinds, captions,
        /// combo-box entries and user-setting keys, and it is passed to every
        /// BelegPositionGenerator and Zusammenfassung.
        /// </summary>
        protected WaWiBereich bereich;
        private User user;
        private DB_Connection dbConn;
        /// <summary>
        /// Decimal places for prices. guiInit sets 2, and Init replaces it with EinzelpreiseNKS_VK
        /// in Verkauf and with EinzelpreiseNKS in Einkauf.
        /// </summary>
        private int nksPreise = 2;
        /// <summary>
        /// Decimal places used in the "n" formats of the quantity boxes. The value 2 here is
        /// replaced by 4 in guiInit and by MengenangabenNKS in Init. With 4, the format string
        /// becomes "n4".
        /// </summary>
        private int nksMengen = 2;
        /// <summary>
        /// updateData sets this to false before it rebuilds the list and summary, and to true
        /// afterwards. It is passed to the generator and to the article Zusammenfassung. While it
        /// is true, the article branch of UpdateZusammenfassung leaves the text boxes untouched.
        /// </summary>
        private bool rohertragErrechnet = false;
        /// <summary>
        /// Set by SetControls. True means article mode and false means bill-of-materials mode. It
        /// decides which columns QueryItem fills and where the SwitchFields key sends the focus.
        /// </summary>
        protected bool isArtikel;
        /// <summary>
        /// Optional container assigned through AuswertungFormular. After each refresh, updateData
        /// passes it the current variant when it is set.
        /// </summary>
        private WindowsControlLibrary.SpecialControls.IPPSContainer auswertungFormular;
        /// <summary>
        /// True only while Init fills controls. Handlers fired during that time, such as the combo
        /// box's SelectedIndexChanged, set mussNeuLaden instead of querying.
        /// </summary>
        protected bool isLoading = false;
        /// <summary>
        /// Marks a refresh suppressed during loading. Init runs updateData once at its end when
        /// this is set; updateData and updateBelege clear it.
        /// </summary>
        protected bool mussNeuLaden = false;
        /// <summary>
        /// Set by each ContentChanged of either date picker and consumed on Leave. This way a date
        /// edit reloads the list once, when the field is left, rather than on every change.
        /// </summary>
        private bool timeChanged = false;
        /// <summary>
        /// Last generator built. UpdateLvBelege nulls it before deciding whether to rebuild it, and
        /// the BelegPositionsGeneratorQuerry getter replaces it.
        /// </summary>
        private BelegPositionGenerator bpg;
        /// <summary>
        /// Settings source for the decimal places of quantities, prices and currency values. It is
        /// loaded once in guiInit.
        /// </summary>
        private ZephirEinrichtung einr;

        #endregion

        #region Constructor

        /// <summary>
        /// Passing true calls guiInit(false). That skips the bill-of-materials picker settings and
        /// the initial collapse, so the options group keeps its designer height of 152 and the
        /// caption "Verringern".
        /// </summary>
        public AuswertungMaske(bool nurGUIInit)
        {
            guiInit(!nurGUIInit);
        }

        /// <summary>
        /// Same as AuswertungMaske(false): the control starts collapsed with the caption
        /// "Erweitern".
        /// </summary>
        public AuswertungMaske()
        {
            guiInit(true);
        }

        // ======================================================================================= //

        #endregion

        #region Methods

        private void guiInit(bool extendedButtonUpdate)
        {
            // Controls must exist before any later step touches them. The two decimal-place values
            // set here are only defaults until Init reads the settings.
            InitializeComponent();
            nksPreise = 2;
            nksMengen = 4;

            // Loaded before the user check, so einr is available even when guiInit returns early.
            einr = ZephirEinrichtung.GetEinrichtung();

            // Without a current user, the method stops here. Column types, the column mapping, the
            // button positions and the initial collapse are then all skipped.
            if (Benutzerverwaltung.User.Current == null)
                return;

            //------------------------------------
            // Clear
            //------------------------------------
            this.init = false;
            // Resets the record-count caption until UpdateLvBelege writes the real count.
            this.laDatensätze.Text = Sprachtools.Translate("Datensätze: 0");

            // One entry per list column, matched by position to the 23 headers added to lvBelege.
            // ColumnAssignArray below also has 23 entries, so adding, removing or reordering a
            // header means editing both arrays together.
            this.lvBelege.SetColumnTypes(new ZephirColumnTypes[]{
                ZephirColumnTypes.Belegnummer, // Datum
                ZephirColumnTypes.Label, //BelegTyp / BelegNummer
                ZephirColumnTypes.Label, //BelegNummer2
                default(ZephirColumnTypes), // PositionsTyp / PositionsNummer
                ZephirColumnTypes.Label, // Artikel-Nr.
                ZephirColumnTypes.Label, // Artikel-Nr.2
                ZephirColumnTypes.Label, // Zeichnungsnummer
                ZephirColumnTypes.Label, // Version
                ZephirColumnTypes.Wert, // VK - Menge
                ZephirColumnTypes.Label, // Artikel-Einheit
                ZephirColumnTypes.Label, // Lieferanten-/Kunden-/Warenkategorie
                ZephirColumnTypes.Label, // Lieferanten-/Kunden-/Warengruppenname
                ZephirColumnTypes.Wert, // Gesamt-Preis (Brutto/Netto)
                ZephirColumnTypes.Wert, // Einzel-Preis
                ZephirColumnTypes.Wert, // Gesamt-Rabatt
                ZephirColumnTypes.Label, // Stücklistennummer
                ZephirColumnTypes.Wert, // Warenrest
                ZephirColumnTypes.Label, // Brutto/Netto
                ZephirColumnTypes.Wert, // Positionsnummer in STL
                ZephirColumnTypes.Wert, // Einzelpreis in STL
                ZephirColumnTypes.Label, // Gesamtpreis in STL
                ZephirColumnTypes.Label, // Bezeichnung 1
                ZephirColumnTypes.Label  // Bezeichnung 2
            });

            // BelegTyp in zwei Spalten aufgeteilt => 17 <-> BelegNummer 2
            // Zwei neue Spalten 
            lvBelege.ColumnAssignArray = new int[] { 1, 2, 3, 4, 17, 5, 30, 31, 6, 7, 8, 9, 12, 10, 11, 25, 24, 16, 26, 28, 27, 18, 19 };

            // buErweit sits in gbAnzeigeoptionen and laDatensätze in gbPositionen. Both tops are
            // relative to their own group, which moves them up from their designer positions.
            this.buErweit.Top = 24;
            laDatensätze.Top = 24;

            // When true, the Stückliste picker shows its description and stops validating.
            // extended is then set to true so the toggle that follows ends collapsed: height 88,
            // caption "Erweitern" and the hidden pickers out of the tab order. buErweit_Click is
            // virtual, so an override runs here during construction.
            if (extendedButtonUpdate)
            {
                this.ucStückliste.BezeichnungVisible = true;
                this.ucStückliste.StklstValidieren = false;

                this.extended = true;
                this.buErweit_Click(null, new EventArgs());
            }
        }

        private void SetControls(bool isartikel)
        {
            // Each branch makes exactly one of ucArtikel and ucStückliste visible and enabled, and
            // points ucArtGruppe at the matching category kind.
            isArtikel = isartikel;

            // Article mode keeps all columns, shows the summary panel and leaves the
            // resolve-bill-of-materials box editable.
            if (isartikel)
            {
                ucArtikel.Visible = isartikel;
                ucArtikel.Enabled = isartikel;
                lbBezeichnung.Text = Sprachtools.Translate("Artikel");

                ucStückliste.Visible = !isartikel;
                ucStückliste.Enabled = !isartikel;

                cbStückliste.Protected = false;

                panelZus.Visible = true;

                laArtikelkategorie.Text = "Artikelkategorie";

                ucArtGruppe.KategorienTyp = KategorienTyp.WarenKategorien;
            }
            else
            {
                // Bill-of-materials mode drops five columns. The article branch never adds them
                // back, so a later switch to article mode does not restore them. Removal shifts
                // the positions of the remaining headers, which is why QueryItem reads each
                // header's Index at run time.
                cbStückliste.Visible = false;
                this.lvBelege.Columns.Remove(this.chSTLPOS);
                this.lvBelege.Columns.Remove(this.chSTLEinzelpreis);
                this.lvBelege.Columns.Remove(this.chSTLGesamtpreis);
                this.lvBelege.Columns.Remove(this.chBezeichnung1);
                this.lvBelege.Columns.Remove(this.chBezeichnung2);
                this.laArtikelkategorie.Text = "Stücklistenkat.";
                ucArtikel.Visible = isartikel;
                ucArtikel.Enabled = isartikel;
                lbBezeichnung.Text = Sprachtools.Translate("Stückliste");

                ucStückliste.Visible = !isartikel;
                ucStückliste.Enabled = !isartikel;

                // The summary is hidden in this mode, and the Stückliste branch of
                // UpdateZusammenfassung only clears the boxes.
                panelZus.Visible = false;

                // Locks the resolve-bill-of-materials checkbox. It is already hidden above.
                cbStückliste.Protected = true;
                ucArtGruppe.KategorienTyp = KategorienTyp.StuecklistenKategorien;
            }
        }

        public void Init(User user, WaWiBereich wawiB, Artikel variante, Stückliste sl, bool isartikel)
        {
            // Runs only once per instance unless IstInitialisiert is reset to false. A second run
            // would call SetControls and remove the columns again. init is set before the area
            // check, so after an ArgumentException later calls also return here.
            if (init)
                return;

            init = true;

            // Only the two trading areas are accepted, because every area-dependent choice below
            // has exactly two branches.
            if (wawiB != WaWiBereich.Einkauf && wawiB != WaWiBereich.Verkauf)
                throw new ArgumentException(Sprachtools.Translate("WaWi-Bereich ist ungültig zulässige Werte sind Einkauf und Verkauf"));

            // Example: in Verkauf this uses EinzelpreiseNKS_VK, and in Einkauf it uses
            // EinzelpreiseNKS.
            this.nksPreise = wawiB == WaWiBereich.Verkauf ? einr.EinzelpreiseNKS_VK : einr.EinzelpreiseNKS;
            this.nksMengen = einr.MengenangabenNKS;

            // dbConn is used later by lvBelege.Init and by the article lookup in
            // lvBelege_SelectedIndexChanged.
            this.user = user;
            this.dbConn = user.Datenbankverbindung;

            this.bereich = wawiB;
            // From here to the end of setup, updateData and updateBelege only set mussNeuLaden.
            // Filling the combo box and the pickers therefore triggers no queries.
            this.isLoading = true;

            // The list is rebuilt on each Init. DropDownList forbids free text, and the "alle"
            // entry with BelegTyp.Unbestimmt always sits at index 0.
            this.cobBelegArt.Items.Clear();

            this.cobBelegArt.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cobBelegArt.Items.Add(new BelegeModul.BelegTypWrapper(BelegeModul.BelegTyp.Unbestimmt, Sprachtools.Translate("alle")));

            int letzteBelegartIndex;

            // Einkauf configures supplier categories and partners, purchase captions and
            // GetWrappers(true). It then reads the last saved index under the Einkauf key, with a
            // default of 0.
            if (wawiB == WaWiBereich.Einkauf)
            {
                ucGruppe.KategorienTyp = KategorienTyp.LieferantenKategorien;
                ucGeschäftspartner.GeschäftspartnerTyp = GeschäftspartnerTyp.Lieferant;
                this.label14.Text = Sprachtools.Translate("Ausgaben");
                this.lbLieferantenKat.Text = Sprachtools.Translate("Lieferanten- kategorie");
                this.label9.Text = Sprachtools.Translate("Gekaufte Mengen");
                this.label18.Text = Sprachtools.Translate("Bestellt");
                chGruppe.Text = GeschäftspartnerTyp.Lieferant.Bezeichnung;

                this.cobBelegArt.Items.AddRange( BelegeModul.BelegTypWrapper.GetWrappers(true) );
                letzteBelegartIndex = User.Current.GetIntValue(this.GetType(), "AuskunftEinkaufBelegart", 0);
            }
            else
            {
                // Verkauf configures customer categories and partners, sales captions and
                // GetWrappers(false), and reads the index saved under the Verkauf key.
                ucGruppe.KategorienTyp = KategorienTyp.KundenKategorien;
                ucGeschäftspartner.GeschäftspartnerTyp = GeschäftspartnerTyp.Kunde;
                this.label14.Text = Sprachtools.Translate("Umsatz");
                this.lbLieferantenKat.Text = Sprachtools.Translate("Kunden- kategorie");
                this.label9.Text = Sprachtools.Translate("Verkaufte Mengen");
                this.label18.Text = Sprachtools.Translate("Verfügt");
                chGruppe.Text = GeschäftspartnerTyp.Kunde.Bezeichnung;

                this.cobBelegArt.Items.AddRange(BelegeModul.BelegTypWrapper.GetWrappers(false));
                letzteBelegartIndex = User.Current.GetIntValue(this.GetType(), "AuskunftVerkaufBelegart", 0);
            }

            // Clamps the saved index into the current list. Example: a saved 7 with 5 entries
            // gives Min(4, 7) = 4, and a saved -3 gives 0. The resulting SelectedIndexChanged
            // reaches updateBelege, which only records mussNeuLaden at this point.
            this.cobBelegArt.SelectedIndex = Math.Min(this.cobBelegArt.Items.Count - 1, Math.Max(0, letzteBelegartIndex) );
            // The caption follows the partner type chosen just above, so it must come after the
            // area branches.
            this.lbLieferant.Text = this.ucGeschäftspartner.GeschäftspartnerTyp.Bezeichnung;
            ucArtikel.User = user;
            // Variante is backed by the same picker, so the assignment two lines below writes the
            // same value again. Any AuswahlGeändert raised by these picker assignments is only
            // recorded, because isLoading is still true.
            ucArtikel.Artikel = variante;
            ucArtikel.KundenkatalogVerwenden = KundenkatalogModul.KundenkatalogVerwenden.NurSuche;
            ucGruppe.User = user;
            ucArtGruppe.User = user;
            ucProjekt.User = user;
            this.Variante = variante;
            this.ucStückliste.Stückliste = sl;
            // Switches the mode after the pickers have their values, so the visible picker already
            // shows the initial article or bill of materials.
            this.SetControls(isartikel);
            this.isLoading = false;

            // Replays at most one full refresh for all the events that were suppressed during
            // loading.
            if (mussNeuLaden)
                updateData(null, null);

            // The suppressed updateBelege never ran SetTextForComboBox, so the checkbox caption
            // and visibility are set here for the restored document type.
            SetTextForComboBox();
        }

        /// <summary>
        /// Replaces the header text of the remaining-goods column, which QueryItem fills only for
        /// the document types it lists.
        /// </summary>
        public void SetTextColumnHeaderÜberführt(string text)
        {
            this.chWarenrest.Text = text;
        }

        /// <summary>
        /// Each read builds a new generator from the current filters, keeps it in bpg and returns
        /// its query. The combo box must already be filled by Init, because the selected wrapper is
        /// cast and read.
        /// </summary>
        public string BelegPositionsGeneratorQuerry
        {
            get
            {
                bpg = getBelegPositionGenerator();
                return bpg.Query;
            }
        }

        public ZephirDate DateVon
        {
            get
            {
                return dateVon.ZephirValue;
            }
        }

        public ZephirDate DateBis
        {
            get
            {
                return dateBis.ZephirValue;
            }
        }

        /// <summary>
        /// A supplier or customer category, depending on the KategorienTyp set in Init.
        /// </summary>
        public Kategorie GeschäftspartnerGruppe
        {
            get
            {
                return ucGruppe.Kategorie;
            }
        }

        public Kategorie ArtikelGruppe
        {
            get
            {
                return ucArtGruppe.Kategorie;
            }
        }

        /// <summary>
        /// Always returns Variante, so subclasses that override Variante also change what the list
        /// and summary filter on.
        /// </summary>
        public Artikel Artikel
        {
            get
            {
                return Variante;
            }
        }

        public ProjektModul.Projekt Projekt
        {
            get
            {
                return ucProjekt.Projekt;
            }
        }

        public StücklistenModul.Stückliste Stückliste
        {
            get
            {
                return ucStückliste.Stückliste;
            }
        }

        public GeschäftspartnerModul.Geschäftspartner Geschäftspartner
        {
            get
            {
                return ucGeschäftspartner.Geschäftspartner;
            }
        }

        /// <summary>
        /// Wenn true, ist das Formular fertig initialisiert
        /// </summary>
        public bool IstInitialisiert
        {
            get { return init; }
            // Setting this to false lets Init run again in full, including SetControls.
            set { init = value; }
        }

        /// <summary>
        /// Clears all 17 summary boxes before a new summary is written. Boxes the chosen branch
        /// does not fill therefore lose the values of the previous selection. Each change also goes
        /// through tb_ContentChanged, which recolours the box.
        /// </summary>
        private void tbReset()
        {
            tbWertGesamt.Text = Sprachtools.Translate("");
            tbWertLfdJahr.Text = Sprachtools.Translate("");
            tbWertLfdMonat.Text = Sprachtools.Translate("");
            tbWertVorjahr.Text = Sprachtools.Translate("");
            tbWertVormonat.Text = Sprachtools.Translate("");
            tbMengeGesamt.Text = Sprachtools.Translate("");
            tbMengeLfdJahr.Text = Sprachtools.Translate("");
            tbMengeLfdMonat.Text = Sprachtools.Translate("");
            tbMengeVorjahr.Text = Sprachtools.Translate("");
            tbMengeVormonat.Text = Sprachtools.Translate("");
            tbBestand.Text = Sprachtools.Translate("");
            tbVerfügtBestellt.Text = Sprachtools.Translate("");
            tbRohGes.Text = Sprachtools.Translate("");
            tbRohlfdJahr.Text = Sprachtools.Translate("");
            tbRohlfdMon.Text = Sprachtools.Translate("");
            tbRohVJ.Text = Sprachtools.Translate("");
            tbRohVMon.Text = Sprachtools.Translate("");
        }

        #region Artikelauswertung

        /// <summary>
        /// Passed to the generator as the open-documents filter. SetTextForComboBox unchecks it for
        /// document types where the box is hidden.
        /// </summary>
        public bool NurOffene
        {
            get
            {
                return this.cbOffeneBelege.Checked;
            }
            set
            {
                this.cbOffeneBelege.Checked = value;
            }
        }

        public virtual void UpdateZusammenfassung()
        {
            // With no filter chosen, the method returns and the boxes keep their previous
            // contents.
            if (!AnzeigeoptionenNichtLeer())
                return;

            // The branches are tried in a fixed priority order: article, bill of materials,
            // project, customer, supplier, article category, partner category. Only the first that
            // applies is used. For example, with both an article and a project chosen, only the
            // article summary appears.
            Zusammenfassung zus;

            // Only the article branch fills quantities, stock and ordered or allocated amounts.
            // The other branches fill values and gross profit only.
            if (this.Artikel != null)
            {
                this.gbZusammenfassung.Text = Sprachtools.Translate("Zusammenfassung für Artikel {0}", Variante.Bezeichnung);

                zus = new Zusammenfassung(this.bereich, this.Variante, this.rohertragErrechnet);

                // updateData always clears the flag first, so the boxes are filled on that path. A
                // direct call while the flag is true updates the caption and builds the summary
                // but leaves the boxes unchanged.
                if (!this.rohertragErrechnet)
                {
                    this.tbReset();
                    // Quantities use nksMengen and money uses the currency decimal places from the
                    // settings. With nksMengen 4, for example, the format string is "n4".
                    this.tbMengeGesamt.Text = zus.MengeGesamt.ToString("n" + this.nksMengen);
                    this.tbWertGesamt.Text = zus.WertGesamt.ToString("n" + einr.WährungsangabenNKS);
                    this.tbMengeLfdMonat.Text = zus.MengeLfdMonat.ToString("n" + this.nksMengen);
                    this.tbWertLfdMonat.Text = zus.WertLfdMonat.ToString("n" + einr.WährungsangabenNKS);
                    this.tbMengeVormonat.Text = zus.MengeVormonat.ToString("n" + this.nksMengen);
                    this.tbWertVormonat.Text = zus.WertVormonat.ToString("n" + einr.WährungsangabenNKS);
                    this.tbMengeLfdJahr.Text = zus.MengeLfdJahr.ToString("n" + this.nksMengen);
                    this.tbWertLfdJahr.Text = zus.WertLfdJahr.ToString("n" + einr.WährungsangabenNKS);
                    this.tbMengeVorjahr.Text = zus.MengeVorjahr.ToString("n" + this.nksMengen);
                    this.tbWertVorjahr.Text = zus.WertVorjahr.ToString("n" + einr.WährungsangabenNKS);
                    this.tbBestand.Text = zus.Bestand.ToString("n" + this.nksMengen);
                    this.tbVerfügtBestellt.Text = zus.VerfügtBestellt.ToString("n" + this.nksMengen);
                    this.tbRohGes.Text = zus.RohErtragGesamt.ToString("n" + einr.WährungsangabenNKS);
                    this.tbRohlfdJahr.Text = zus.RohErtragAktJahr.ToString("n" + einr.WährungsangabenNKS); ;
                    this.tbRohlfdMon.Text = zus.RohErtragAktMonat.ToString("n" + einr.WährungsangabenNKS);
                    this.tbRohVJ.Text = zus.RohErtragVJ.ToString("n" + einr.WährungsangabenNKS);
                    this.tbRohVMon.Text = zus.RohErtragVM.ToString("n" + einr.WährungsangabenNKS);
                }
            }
            else if (this.Stückliste != null)
            {
                // A chosen bill of materials only clears the boxes and keeps the previous caption.
                this.tbReset();
                return;
            }
            else if (this.Projekt != null)
            {
                // Project summaries ignore quantities, so those boxes stay empty after tbReset.
                this.gbZusammenfassung.Text = Sprachtools.Translate("Zusammenfassung für Projekt {0}", ucProjekt.Projekt.Bezeichnung);

                zus = new Zusammenfassung(this.bereich, this.ucProjekt.Projekt);

                this.tbReset();
                this.tbWertGesamt.Text = zus.WertGesamt.ToString("n" + einr.WährungsangabenNKS);
                this.tbWertLfdMonat.Text = zus.WertLfdMonat.ToString("n" + einr.WährungsangabenNKS);
                this.tbWertVormonat.Text = zus.WertVormonat.ToString("n" + einr.WährungsangabenNKS);
                this.tbWertLfdJahr.Text = zus.WertLfdJahr.ToString("n" + einr.WährungsangabenNKS);
                this.tbWertVorjahr.Text = zus.WertVorjahr.ToString("n" + einr.WährungsangabenNKS);
                this.tbRohGes.Text = zus.RohErtragGesamt.ToString("n" + einr.WährungsangabenNKS);
                this.tbRohlfdJahr.Text = zus.RohErtragAktJahr.ToString("n" + einr.WährungsangabenNKS); ;
                this.tbRohlfdMon.Text = zus.RohErtragAktMonat.ToString("n" + einr.WährungsangabenNKS);
                this.tbRohVJ.Text = zus.RohErtragVJ.ToString("n" + einr.WährungsangabenNKS);
                this.tbRohVMon.Text = zus.RohErtragVM.ToString("n" + einr.WährungsangabenNKS);
            }
            else if (this.ucGeschäftspartner.GeschäftspartnerTyp == GeschäftspartnerTyp.Kunde && Geschäftspartner != null)
            {
                // Reached only when the partner picker is of type Kunde, which Init sets in
                // Verkauf. In Einkauf the supplier branch below applies instead.
                this.gbZusammenfassung.Text = Sprachtools.Translate("Zusammenfassung für Kunde {0}", this.ucGeschäftspartner.Geschäftspartner.FirmBez1);

                zus = new Zusammenfassung(this.bereich, this.Geschäftspartner);

                this.tbReset();
                this.tbWertGesamt.Text = zus.WertGesamt.ToString("n" + einr.WährungsangabenNKS);
                this.tbWertLfdMonat.Text = zus.WertLfdMonat.ToString("n" + einr.WährungsangabenNKS);
                this.tbWertVormonat.Text = zus.WertVormonat.ToString("n" + einr.WährungsangabenNKS);
                this.tbWertLfdJahr.Text = zus.WertLfdJahr.ToString("n" + einr.WährungsangabenNKS);
                this.tbWertVorjahr.Text = zus.WertVorjahr.ToString("n" + einr.WährungsangabenNKS);
                this.tbRohGes.Text = zus.RohErtragGesamt.ToString("n" + einr.WährungsangabenNKS);
                this.tbRohlfdJahr.Text = zus.RohErtragAktJahr.ToString("n" + einr.WährungsangabenNKS); ;
                this.tbRohlfdMon.Text = zus.RohErtragAktMonat.ToString("n" + einr.WährungsangabenNKS);
                this.tbRohVJ.Text = zus.RohErtragVJ.ToString("n" + einr.WährungsangabenNKS);
                this.tbRohVMon.Text = zus.RohErtragVM.ToString("n" + einr.WährungsangabenNKS);
            }
            else if (this.ucGeschäftspartner.GeschäftspartnerTyp == GeschäftspartnerTyp.Lieferant && Geschäftspartner != null)
            {
                // Reached in Einkauf, where Init makes the partner picker of type Lieferant.
                this.gbZusammenfassung.Text = Sprachtools.Translate("Zusammenfassung für Lieferant {0}", Geschäftspartner.FirmBez1);

                zus = new Zusammenfassung(this.bereich, this.ucGeschäftspartner.Geschäftspartner);

                this.tbReset();
                this.tbWertGesamt.Text = zus.WertGesamt.ToString("n" + einr.WährungsangabenNKS);
                this.tbWertLfdMonat.Text = zus.WertLfdMonat.ToString("n" + einr.WährungsangabenNKS);
                this.tbWertVormonat.Text = zus.WertVormonat.ToString("n" + einr.WährungsangabenNKS);
                this.tbWertLfdJahr.Text = zus.WertLfdJahr.ToString("n" + einr.WährungsangabenNKS);
                this.tbWertVorjahr.Text = zus.WertVorjahr.ToString("n" + einr.WährungsangabenNKS);
                this.tbRohGes.Text = zus.RohErtragGesamt.ToString("n" + einr.WährungsangabenNKS);
                this.tbRohlfdJahr.Text = zus.RohErtragAktJahr.ToString("n" + einr.WährungsangabenNKS); ;
                this.tbRohlfdMon.Text = zus.RohErtragAktMonat.ToString("n" + einr.WährungsangabenNKS);
                this.tbRohVJ.Text = zus.RohErtragVJ.ToString("n" + einr.WährungsangabenNKS);
                this.tbRohVMon.Text = zus.RohErtragVM.ToString("n" + einr.WährungsangabenNKS);
            }
            else if (this.ArtikelGruppe != null && this.ArtikelGruppe.KategorienID != (int)this.ucArtGruppe.KategorienTyp)
            {
                // A category whose KategorienID equals the picker's KategorienTyp value counts as
                // no selection, so such a pick falls through to the next branch. The same test is
                // used in AnzeigeoptionenNichtLeer and lvBelege_SelectedIndexChanged.
                this.gbZusammenfassung.Text = Sprachtools.Translate("Zusammenfassung für Warenkategorie {0}", ucArtGruppe.Kategorie.Bezeichnung);

                zus = new Zusammenfassung(this.bereich, this.ucArtGruppe.Kategorie);

                this.tbReset();
                this.tbWertGesamt.Text = zus.WertGesamt.ToString("n" + einr.WährungsangabenNKS);
                this.tbWertLfdMonat.Text = zus.WertLfdMonat.ToString("n" + einr.WährungsangabenNKS);
                this.tbWertVormonat.Text = zus.WertVormonat.ToString("n" + einr.WährungsangabenNKS);
                this.tbWertLfdJahr.Text = zus.WertLfdJahr.ToString("n" + einr.WährungsangabenNKS);
                this.tbWertVorjahr.Text = zus.WertVorjahr.ToString("n" + einr.WährungsangabenNKS);
                this.tbRohGes.Text = zus.RohErtragGesamt.ToString("n" + einr.WährungsangabenNKS);
                this.tbRohlfdJahr.Text = zus.RohErtragAktJahr.ToString("n" + einr.WährungsangabenNKS);
                this.tbRohlfdMon.Text = zus.RohErtragAktMonat.ToString("n" + einr.WährungsangabenNKS);
                this.tbRohVJ.Text = zus.RohErtragVJ.ToString("n" + einr.WährungsangabenNKS);
                this.tbRohVMon.Text = zus.RohErtragVM.ToString("n" + einr.WährungsangabenNKS);
            }
            else if (this.GeschäftspartnerGruppe != null && this.GeschäftspartnerGruppe.KategorienID != (int)this.ucGruppe.KategorienTyp)
            {
                // Last resort. If no branch matches, the method ends without touching the boxes.
                this.gbZusammenfassung.Text = Sprachtools.Translate("Zusammenfassung für Kategorie {0}", GeschäftspartnerGruppe.Bezeichnung);

                zus = new Zusammenfassung(this.bereich, this.ucGruppe.Kategorie);

                this.tbReset();
                this.tbWertGesamt.Text = zus.WertGesamt.ToString("n" + einr.WährungsangabenNKS);
                this.tbWertLfdMonat.Text = zus.WertLfdMonat.ToString("n" + einr.WährungsangabenNKS);
                this.tbWertVormonat.Text = zus.WertVormonat.ToString("n" + einr.WährungsangabenNKS);
                this.tbWertLfdJahr.Text = zus.WertLfdJahr.ToString("n" + einr.WährungsangabenNKS);
                this.tbWertVorjahr.Text = zus.WertVorjahr.ToString("n" + einr.WährungsangabenNKS);
                this.tbRohGes.Text = zus.RohErtragGesamt.ToString("n" + einr.WährungsangabenNKS);
                this.tbRohlfdJahr.Text = zus.RohErtragAktJahr.ToString("n" + einr.WährungsangabenNKS);
                this.tbRohlfdMon.Text = zus.RohErtragAktMonat.ToString("n" + einr.WährungsangabenNKS);
                this.tbRohVJ.Text = zus.RohErtragVJ.ToString("n" + einr.WährungsangabenNKS);
                this.tbRohVMon.Text = zus.RohErtragVM.ToString("n" + einr.WährungsangabenNKS);
            }
        }

        protected virtual BelegPositionGenerator getBelegPositionGenerator()
        {
            // Passes 15 values in a fixed order, with null in the ninth slot. The cast of
            // SelectedItem requires Init to have filled the combo box. The method is virtual so
            // that derived masks can build a different generator from the same controls.
            return new BelegPositionGenerator(
                this.bereich,
                this.Projekt,
                ((BelegeModul.BelegTypWrapper)this.cobBelegArt.SelectedItem).BelegTyp,
                this.DateVon,
                this.DateBis,
                this.GeschäftspartnerGruppe,
                this.ArtikelGruppe,
                this.Artikel,
                null,
                this.Stückliste,
                this.Geschäftspartner,
                this.cbOffeneBelege.Checked,
                this.cbStückliste.Checked,
                this.rohertragErrechnet,
                this.isArtikel);
        }

        public void UpdateLvBelege(bool immerAnzeigen)
        {
            this.Cursor = Cursors.WaitCursor;

            // Cleared first, so after a call that shows nothing bpg does not keep the previous
            // filters.
            bpg = null;
            // immerAnzeigen bypasses the filter check. Both calls in this class pass false, so an
            // empty filter set leaves the list and count as they were.
            if (immerAnzeigen || AnzeigeoptionenNichtLeer())
            {
                bpg = getBelegPositionGenerator();

                // An empty query skips loading and keeps the current list contents, but the count
                // caption below is still rewritten.
                if (bpg.Query != "")
                {
                    warteWin win = null;
                    try
                    {
                        // The wait window has no progress bar. Invalidate and Update force it to
                        // paint before the blocking load starts.
                        win = new warteWin(Sprachtools.Translate("Positionen werden geladen..."));
                        win.progressBar1.Visible = false;
                        win.Show();
                        win.Invalidate();
                        win.Update();

                        // Sets the document column as the sort column before Init loads the rows.
                        this.lvBelege.SetSortingColumn( chBeleg.Index, false );
                        // Loads the rows for the query, keyed by "BelegID". The virtual list then
                        // asks lvBelege_QueryItem to fill each row it shows.
                        this.lvBelege.Init(dbConn, bpg.Query, "BelegID", 500);
                    }
                    catch (Exception ex)
                    {
                        // On failure, the cursor is reset and the error is shown. The method then
                        // returns before the count caption is updated, and the finally block still
                        // closes the wait window.
                        this.Cursor = Cursors.Default;
                        MessageBox.Show(ex.Message, Sprachtools.Translate("Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    finally
                    {
                        if (win != null)
                        {
                            // Clearing bDenyClosing lets the window accept Close. It runs in
                            // finally, so the window also goes away after an error.
                            win.bDenyClosing = false;
                            win.Close();
                        }
                    }
                }
                // The count comes from the list's ItemCount after loading.
                this.laDatensätze.Text = Sprachtools.Translate("Datensätze: {0}", lvBelege.ItemCount.ToString());
            }
            this.Cursor = Cursors.Default;
        }

        protected virtual void lvBelege_QueryItem(ListViewItem lvi, DataRecordEx rd)
        {
            // Called once for each row the list fills, with that row's data record. Every cell is
            // addressed by its header's current Index, which stays correct after SetControls
            // removes columns.
            ListViewItem.ListViewSubItem subitem = lvi.SubItems[this.chDatum.Index];

            // The time part is dropped, so only the date is shown.
            DateTime date = rd.GetZephirDate("dateAusgang").Date;
            subitem.Text = date.ToShortDateString();
            // Shows the position type abbreviation and the position number separated by " / ". The
            // document column uses the same pattern with the document type abbreviation.
            lvi.SubItems[this.chPosArt.Index].Text = Sprachtools.Translate("{0} / {1}",
                BelegeModul.BelegeToolkit.PositionsTypKürzel((BelegeModul.PositionsTyp)rd.GetInt32("ePositionsTyp")),
                rd.GetString("aBelegPositionsNummer"));

            lvi.SubItems[this.chBeleg.Index].Text = Sprachtools.Translate("{0} / {1}",
                BelegeModul.BelegeToolkit.BelegTypKurzzeichen((BelegeModul.BelegTyp)rd.GetInt32("BelegTyp")),
                rd.GetString("BelegNummer"));

            lvi.SubItems[this.chBelegnummer2.Index].Text = rd.GetString("BelegNummer2");

            // With bill-of-materials resolution on, the component quantity StlPosMenge is shown
            // when present. Otherwise, and whenever resolution is off, the position quantity
            // fpMenge is shown.
            if (cbStückliste.Checked)
            {
                if (!rd.IsDBNull("StlPosMenge"))
                {
                    lvi.SubItems[this.chMenge.Index].Text = Format.NKSMinAnzeige(rd.GetDecimal("StlPosMenge"));
                }
                else
                {
                    lvi.SubItems[this.chMenge.Index].Text = Format.NKSMinAnzeige(rd.GetDecimal("fpMenge"));
                }
            }
            else
            {
                lvi.SubItems[this.chMenge.Index].Text = Format.NKSMinAnzeige(rd.GetDecimal("fpMenge"));
            }

            lvi.SubItems[this.chZeichnungsnummer.Index].Text = rd.GetString("aZeichnungsnummer");
            lvi.SubItems[this.chVersion.Index].Text = rd.GetString("aVersion");
            lvi.SubItems[this.chEinheit.Index].Text = rd.GetString("aEKEinheit");
            lvi.SubItems[this.chEinzelpreis.Index].Text = Format.NKSMinAnzeige(rd.GetDecimal("fpEinzelpreis"));
            lvi.SubItems[this.chRabatt.Index].Text = Format.NKSMinAnzeige(rd.GetDecimal("fpRabatt"));
            lvi.SubItems[this.chGesamtpreis.Index].Text = Format.NKSMinAnzeige(rd.GetDecimal("fpGesamtPreis"));
            // This column shows the partner number, under a header caption set by area in Init.
            lvi.SubItems[this.chGruppe.Index].Text = rd.GetString("kundennummer");
            lvi.SubItems[this.chName.Index].Text = rd.GetString("aLieferantenBez");

            // Fills the bill-of-materials columns only with resolution on and a bill-of-materials
            // number present. " mit STL." is then appended to the document text written above, so
            // this step must come after that text is set.
            if (cbStückliste.Checked && rd.GetString("StlNummer") != null)
            {
                lvi.SubItems[this.chStlNummer.Index].Text = rd.GetString("StlNummer");
                lvi.SubItems[this.chSTLPOS.Index].Text = rd.GetString("StlPos");
                lvi.SubItems[this.chSTLEinzelpreis.Index].Text = rd.GetString("StlEP");
                lvi.SubItems[this.chSTLGesamtpreis.Index].Text = rd.GetString("StlGP");

                // Belegtyp ergänzen
                lvi.SubItems[this.chBeleg.Index].Text += Sprachtools.Translate(" mit STL.");
            }

            // Article mode fills the article number and description columns. Bill-of-materials
            // mode, where the description columns were removed, shows the bill-of-materials number
            // instead.
            if (isArtikel)
            {
                lvi.SubItems[this.chArtikel.Index].Text = rd.GetString("aArtikelNummer");
                lvi.SubItems[this.chArtikel2.Index].Text = rd.GetString("aArtikelNummer2");
                lvi.SubItems[this.chBezeichnung1.Index].Text = rd.GetString("aBez1");
                lvi.SubItems[this.chBezeichnung2.Index].Text = rd.GetString("aBez2");
            }
            else
            {
                lvi.SubItems[this.chStlNummer.Index].Text = rd.GetString("StlNummer");
            }


            // Without a bill-of-materials filter, the remaining-goods cell is filled only for the
            // document types listed. For all other types it stays empty.
            if (this.Stückliste == null)
            {
                if (rd.GetInt32("BelegTyp") == (int)BelegeModul.BelegTyp.Auftragsbestätigung
                        || rd.GetInt32("BelegTyp") == (int)BelegeModul.BelegTyp.Werksauftrag
                        || rd.GetInt32("BelegTyp") == (int)BelegeModul.BelegTyp.Einkaufsrechnung_Eingang
                        || rd.GetInt32("BelegTyp") == (int)BelegeModul.BelegTyp.Lieferschein
                        || rd.GetInt32("BelegTyp") == (int)BelegeModul.BelegTyp.MitteilungAuftrag_Eingang
                        || rd.GetInt32("BelegTyp") == (int)BelegeModul.BelegTyp.MitteilungProduktionsauftrag
                        || rd.GetInt32("BelegTyp") == (int)BelegeModul.BelegTyp.Lieferschein_Eingang_Sche
                        || rd.GetInt32("BelegTyp") == (int)BelegeModul.BelegTyp.Lieferschein_Eingang
                        || rd.GetInt32("BelegTyp") == (int)BelegeModul.BelegTyp.Lieferschein
                        || rd.GetInt32("BelegTyp") == (int)BelegeModul.BelegTyp.Einkaufsrechnung_Eingang)
                {
                    lvi.SubItems[this.chWarenrest.Index].Text = rd.GetString("Warenrest");
                }
            }

            // Matches the stored ID against Brutto and Netto. Any other value leaves the cell
            // empty.
            int brux = rd.GetInt32("eBruttoNetto");
            if (brux == BruttoNetto.Brutto.ID)
            {
                lvi.SubItems[this.chBruttoNetto.Index].Text = BruttoNetto.Brutto.Bezeichnung;
            }
            if (brux == BruttoNetto.Netto.ID)
            {
                lvi.SubItems[this.chBruttoNetto.Index].Text = BruttoNetto.Netto.Bezeichnung;
            }
        }

        protected virtual void lvBelege_SelectedIndexChanged(object sender, EventArgs e)
        {


            // Runs only when no filter is chosen, the same condition under which
            // AnzeigeoptionenNichtLeer returns false. With a filter set, the summary stays tied to
            // that filter, whatever row is selected.
            if (this.Artikel == null
                && (this.ArtikelGruppe == null || this.ArtikelGruppe.KategorienID == (int)this.ucArtGruppe.KategorienTyp)
                && Geschäftspartner == null
                && Projekt == null
                && (this.GeschäftspartnerGruppe == null || this.GeschäftspartnerGruppe.KategorienID == (int)this.ucGruppe.KategorienTyp)
                && ucStückliste.Stückliste == null)
            {
                if (this.lvBelege.SelectedIndices.Count == 0)
                    return;

                // Looks up the variant by the article number in the selected row. Single quotes
                // are doubled inside the literal, so A'1 is sent as 'A''1'.
                string id = dbConn.gettext("SELECT VariantenID FROM varianten WHERE aArtikelNummer='" + this.lvBelege.SelectedItems[0].SubItems[this.chArtikel.Index].Text.Replace("'", "''") + "'");

                // A "*" article number or a failed lookup resets the boxes and restores the plain
                // caption.
                if (this.lvBelege.SelectedItems[0].SubItems[this.chArtikel.Index].Text == "*" || string.IsNullOrEmpty(id))
                {
                    this.tbReset();
                    this.gbZusammenfassung.Text = "Zusammenfassung";
                    return;
                }

                Artikel artikel = Artikel.Load(Convert.ToInt32(id));
                if (artikel != null)
                {
                    this.gbZusammenfassung.Text = Sprachtools.Translate("Zusammenfassung für Artikel {0}", artikel.Bezeichnung);

                    // Always built with the gross-profit flag false, so every box is filled
                    // regardless of rohertragErrechnet.
                    Zusammenfassung zus = new Zusammenfassung(this.bereich, artikel, false);
                    this.tbReset();
                    this.tbMengeGesamt.Text = zus.MengeGesamt.ToString("n" + this.nksMengen);
                    this.tbWertGesamt.Text = zus.WertGesamt.ToString("n" + einr.WährungsangabenNKS);
                    this.tbMengeLfdMonat.Text = zus.MengeLfdMonat.ToString("n" + this.nksMengen);
                    this.tbWertLfdMonat.Text = zus.WertLfdMonat.ToString("n" + einr.WährungsangabenNKS);
                    this.tbMengeVormonat.Text = zus.MengeVormonat.ToString("n" + this.nksMengen);
                    this.tbWertVormonat.Text = zus.WertVormonat.ToString("n" + einr.WährungsangabenNKS);
                    this.tbMengeLfdJahr.Text = zus.MengeLfdJahr.ToString("n" + this.nksMengen);
                    this.tbWertLfdJahr.Text = zus.WertLfdJahr.ToString("n" + einr.WährungsangabenNKS);
                    this.tbMengeVorjahr.Text = zus.MengeVorjahr.ToString("n" + this.nksMengen);
                    this.tbWertVorjahr.Text = zus.WertVorjahr.ToString("n" + einr.WährungsangabenNKS);
                    this.tbBestand.Text = zus.Bestand.ToString("n" + this.nksMengen);
                    this.tbVerfügtBestellt.Text = zus.VerfügtBestellt.ToString("n" + this.nksMengen);
                    this.tbRohGes.Text = zus.RohErtragGesamt.ToString("n" + einr.WährungsangabenNKS);
                    this.tbRohlfdJahr.Text = zus.RohErtragAktJahr.ToString("n" + einr.WährungsangabenNKS); ;
                    this.tbRohlfdMon.Text = zus.RohErtragAktMonat.ToString("n" + einr.WährungsangabenNKS);
                    this.tbRohVJ.Text = zus.RohErtragVJ.ToString("n" + einr.WährungsangabenNKS);
                    this.tbRohVMon.Text = zus.RohErtragVM.ToString("n" + einr.WährungsangabenNKS);
                }
            }
        }

        protected virtual bool AnzeigeoptionenNichtLeer()
        {
            // Returns false only when all six filters are empty. A category counts as empty when
            // it is null or its KategorienID equals the picker's KategorienTyp value. Document
            // type, dates and checkboxes are not considered. For example, a date range alone still
            // counts as empty.
            if (this.Artikel == null
                && (this.ArtikelGruppe == null || this.ArtikelGruppe.KategorienID == (int)this.ucArtGruppe.KategorienTyp)
                && Geschäftspartner == null
                && Projekt == null
                && (this.GeschäftspartnerGruppe == null || this.GeschäftspartnerGruppe.KategorienID == (int)this.ucGruppe.KategorienTyp)
                && ucStückliste.Stückliste == null)
            {
                return false;
            }

            return true;
        }

        protected virtual void buErweit_Click(object sender, EventArgs e)
        {
            // The key handler in ProcessCmdKey repeats this same layout code, so a change here
            // must also be made there.
            extended = !extended;

            if (extended)
            {
                // Expanded: the group is 152 high. gbPositionen.Top becomes the group height plus
                // 8, that is 160, and its Height becomes gbZusammenfassung.Top minus 16 minus the
                // group height.
                gbAnzeigeoptionen.Height = 152;
                gbPositionen.Top = gbAnzeigeoptionen.Height + 8;
                gbPositionen.Height = gbZusammenfassung.Top - 16 - gbAnzeigeoptionen.Height;

                this.buErweit.Text = Sprachtools.Translate("Verringern");
                this.buErweit.ImageIndex = 1;

                // The category and project pickers sit at or below y = 88, outside the collapsed
                // group. Their tab stops are therefore on only while the group is expanded.
                this.ucArtGruppe.TabStop = true;
                this.ucProjekt.TabStop = true;
                this.ucGruppe.TabStop = true;
            }
            else
            {
                // Collapsed: the group is 88 high and gbPositionen follows the same formulas, with
                // a top of 96.
                gbAnzeigeoptionen.Height = 88;
                gbPositionen.Top = gbAnzeigeoptionen.Height + 8;
                gbPositionen.Height = gbZusammenfassung.Top - 16 - gbAnzeigeoptionen.Height;

                this.buErweit.Text = Sprachtools.Translate("Erweitern");
                this.buErweit.ImageIndex = 0;

                this.ucArtGruppe.TabStop = false;
                this.ucProjekt.TabStop = false;
                this.ucGruppe.TabStop = false;
            }

            // Repaints, then re-runs the layout so the new group height takes effect.
            this.Refresh();
            base.PerformLayout();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // The EXT key toggles the options exactly as buErweit_Click does, then returns true so
            // the key goes no further.
            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.EXT))
            {
                extended = !extended;

                if (extended)
                {
                    gbAnzeigeoptionen.Height = 152;
                    gbPositionen.Top = gbAnzeigeoptionen.Height + 8;
                    gbPositionen.Height = gbZusammenfassung.Top - 16 - gbAnzeigeoptionen.Height;

                    this.buErweit.Text = Sprachtools.Translate("Verringern");
                    this.buErweit.ImageIndex = 1;

                    this.ucArtGruppe.TabStop = true;
                    this.ucProjekt.TabStop = true;
                    this.ucGruppe.TabStop = true;
                }
                else
                {
                    gbAnzeigeoptionen.Height = 88;
                    gbPositionen.Top = gbAnzeigeoptionen.Height + 8;
                    gbPositionen.Height = gbZusammenfassung.Top - 16 - gbAnzeigeoptionen.Height;

                    this.buErweit.Text = Sprachtools.Translate("Erweitern");
                    this.buErweit.ImageIndex = 0;

                    this.ucArtGruppe.TabStop = false;
                    this.ucProjekt.TabStop = false;
                    this.ucGruppe.TabStop = false;
                }

                this.Refresh();
                base.PerformLayout();

                return true;
            }
            else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.SwitchFields))
            {
                // SwitchFields moves the focus from the list to the first filter, and from
                // anywhere else to the list. In article mode it goes to the partner picker when
                // the article picker is protected; in bill-of-materials mode it goes to the
                // Stückliste picker.
                if (this.lvBelege.Focused)
                {
                    if (isArtikel)
                    {
                        if (ucArtikel.Protected)
                            this.ucGeschäftspartner.Focus();
                        else
                            this.ucArtikel.Focus();
                    }
                    else
                        ucStückliste.Focus();
                }
                else
                    this.lvBelege.Focus();

                return true;
            }

            // All other keys go to the default handling.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected virtual void updateData(object sender, EventArgs e)
        {
            // Runs even while loading. The article picker's catalogue follows the chosen partner,
            // and a supplier or no partner gives null.
            this.ucArtikel.KundeFürKatalog = this.ucGeschäftspartner.Geschäftspartner as Kunden;

            if (isLoading)
            {
                this.mussNeuLaden = true;
                return;
            }

            try
            {
                this.mussNeuLaden = false;

                // BeginWait is paired with EndWait in finally, so the wait state ends even when
                // the list or summary throws.
                Toolkit.BeginWait();

                // The list is built with the flag false and then the summary, so both see the same
                // state. Setting it to true afterwards makes later direct UpdateZusammenfassung
                // calls skip rewriting the article boxes.
                rohertragErrechnet = false;

                UpdateLvBelege(false);
                UpdateZusammenfassung();

                rohertragErrechnet = true;

                // The container receives the current variant, which may be null when no article is
                // chosen.
                if (auswertungFormular != null && ucArtikel != null)
                {
                    auswertungFormular.UpdatePPSControls(this.Variante);
                }
            }
            finally
            {
                Toolkit.EndWait();
            }
        }

        private void setTimeChanged(object sender, EventArgs e)
        {
            // Records only that a date changed. The reload waits for Leave.
            timeChanged = true;
        }

        private void updateDataOnTimeChanged(object sender, EventArgs e)
        {
            // A Leave without a preceding change does nothing, and the flag is cleared before the
            // reload.
            if (timeChanged)
            {
                timeChanged = false;
                // The date picker is passed as the sender, so updateBelege does not save the
                // document-type index on this path.
                updateBelege(sender, e);
            }
        }

        private void updateBelege(object sender, EventArgs e)
        {
            // During Init the change is only recorded. Init later applies SetTextForComboBox and
            // any pending refresh.
            if (isLoading)
            {
                this.mussNeuLaden = true;
                return;
            }

            try
            {
                Toolkit.BeginWait();

                // Adjusts the checkbox before loading, because hiding it unchecks it and the
                // generator reads Checked.
                SetTextForComboBox();

                // Reloads only the list. The summary is not recomputed for document-type or date
                // changes.
                if (AnzeigeoptionenNichtLeer())
                {
                    this.UpdateLvBelege(false);
                }
            }
            finally
            {
                Toolkit.EndWait();
            }

            this.mussNeuLaden = false;

            // Only combo-box changes save the index, under the area's key. Init reads that key
            // back on the next start.
            if (sender == this.cobBelegArt)
            {
                if (bereich == WaWiBereich.Einkauf)
                    User.Current.SetIntValue(this.GetType(), "AuskunftEinkaufBelegart", this.cobBelegArt.SelectedIndex);
                else
                    User.Current.SetIntValue(this.GetType(), "AuskunftVerkaufBelegart", this.cobBelegArt.SelectedIndex);
            }
        }

        private void SetTextForComboBox()
        {
            // The checkbox is protected only for Angebot and PreisanfrageLieferant.
            cbOffeneBelege.Protected = (((BelegeModul.BelegTypWrapper)this.cobBelegArt.SelectedItem).BelegTyp == (BelegeModul.BelegTyp)(int)BelegeModul.BelegTyp.Angebot
                                        || ((BelegeModul.BelegTypWrapper)this.cobBelegArt.SelectedItem).BelegTyp == (BelegeModul.BelegTyp)(int)BelegeModul.BelegTyp.PreisanfrageLieferant);

            // The same two types hide and uncheck the box and clear its text. Each type listed
            // after them gets its own caption and shows the box.
            if (((BelegeModul.BelegTypWrapper)this.cobBelegArt.SelectedItem).BelegTyp == (BelegeModul.BelegTyp)(int)BelegeModul.BelegTyp.Angebot
                || ((BelegeModul.BelegTypWrapper)this.cobBelegArt.SelectedItem).BelegTyp == (BelegeModul.BelegTyp)(int)BelegeModul.BelegTyp.PreisanfrageLieferant)
            {
                this.cbOffeneBelege.Visible = false;
                this.cbOffeneBelege.Checked = false;
                this.cbOffeneBelege.Text = Sprachtools.Translate("");
            }
            else if (((BelegeModul.BelegTypWrapper)this.cobBelegArt.SelectedItem).BelegTyp == (BelegeModul.BelegTyp)(int)BelegeModul.BelegTyp.Auftrag
                     || ((BelegeModul.BelegTypWrapper)this.cobBelegArt.SelectedItem).BelegTyp == (BelegeModul.BelegTyp)(int)BelegeModul.BelegTyp.Lieferavis)
            {
                this.cbOffeneBelege.Text = Sprachtools.Translate("Nur offene Belege auswerten");
                this.cbOffeneBelege.Visible = true;
            }
            else if (((BelegeModul.BelegTypWrapper)this.cobBelegArt.SelectedItem).BelegTyp == (BelegeModul.BelegTyp)(int)BelegeModul.BelegTyp.Auftragsbestätigung)
            {
                this.cbOffeneBelege.Text = Sprachtools.Translate("Nur zu liefernde Positionen auswerten");
                this.cbOffeneBelege.Visible = true;
            }
            else if (((BelegeModul.BelegTypWrapper)this.cobBelegArt.SelectedItem).BelegTyp == (BelegeModul.BelegTyp)(int)BelegeModul.BelegTyp.Lieferschein)
            {
                this.cbOffeneBelege.Text = Sprachtools.Translate("Nur nicht berechnete Positionen auswerten");
                this.cbOffeneBelege.Visible = true;
            }
            else if (((BelegeModul.BelegTypWrapper)this.cobBelegArt.SelectedItem).BelegTyp == (BelegeModul.BelegTyp)(int)BelegeModul.BelegTyp.Lastschrift)
            {
                this.cbOffeneBelege.Text = Sprachtools.Translate("Nur unbezahlte Belegpositionen auswerten");
                this.cbOffeneBelege.Visible = true;
            }
            else if (((BelegeModul.BelegTypWrapper)this.cobBelegArt.SelectedItem).BelegTyp == (BelegeModul.BelegTyp)(int)BelegeModul.BelegTyp.MitteilungAuftrag_Eingang)
            {
                this.cbOffeneBelege.Text = Sprachtools.Translate("Nur nicht berechnete Positionen auswerten");
                this.cbOffeneBelege.Visible = true;
            }
            else if (((BelegeModul.BelegTypWrapper)this.cobBelegArt.SelectedItem).BelegTyp == (BelegeModul.BelegTyp)(int)BelegeModul.BelegTyp.Lieferschein_Eingang)
            {
                this.cbOffeneBelege.Text = Sprachtools.Translate("Nur nicht berechnete Positionen auswerten");
                this.cbOffeneBelege.Visible = true;
            }
            else if (((BelegeModul.BelegTypWrapper)this.cobBelegArt.SelectedItem).BelegTyp == (BelegeModul.BelegTyp)(int)BelegeModul.BelegTyp.Gutschrift
                     || ((BelegeModul.BelegTypWrapper)this.cobBelegArt.SelectedItem).BelegTyp == (BelegeModul.BelegTyp)(int)BelegeModul.BelegTyp.Gutschrift_Eingang)
            {
                this.cbOffeneBelege.Text = Sprachtools.Translate("Nur unbezahlte Positionen auswerten");
                this.cbOffeneBelege.Visible = true;
            }
            else if (((BelegeModul.BelegTypWrapper)this.cobBelegArt.SelectedItem).BelegTyp == (BelegeModul.BelegTyp)(int)BelegeModul.BelegTyp.Werksauftrag)
            {
                this.cbOffeneBelege.Text = Sprachtools.Translate("Nur zu liefernde Positionen auswerten");
                this.cbOffeneBelege.Visible = true;
            }
            else if (((BelegeModul.BelegTypWrapper)this.cobBelegArt.SelectedItem).BelegTyp == (BelegeModul.BelegTyp)(int)BelegeModul.BelegTyp.Einkaufsrechnung_Eingang)
            {
                this.cbOffeneBelege.Text = Sprachtools.Translate("Nur nicht berechnete Eingangspositionen auswerten");
                this.cbOffeneBelege.Visible = true;
            }
            else if (((BelegeModul.BelegTypWrapper)this.cobBelegArt.SelectedItem).BelegTyp == (BelegeModul.BelegTyp)(int)BelegeModul.BelegTyp.Sonstiges_Eingang)
            {
                this.cbOffeneBelege.Text = Sprachtools.Translate("Nur unbezahlte Eingangspositionen auswerten");
                this.cbOffeneBelege.Visible = true;
            }
            else if (((BelegeModul.BelegTypWrapper)this.cobBelegArt.SelectedItem).BelegTyp == (BelegeModul.BelegTyp)(int)BelegeModul.BelegTyp.MitteilungProduktionsauftrag)
            {
                this.cbOffeneBelege.Text = Sprachtools.Translate("Nur zurückzugebende  Belegpositionen auswerten");
                this.cbOffeneBelege.Visible = true;
            }
            else if ((int)((BelegeModul.BelegTypWrapper)this.cobBelegArt.SelectedItem).BelegTyp == 0)
            {
                // A document type with value 0 uses the general open-documents caption.
                this.cbOffeneBelege.Text = Sprachtools.Translate("Nur offene Belege auswerten");
                this.cbOffeneBelege.Visible = true;
            }
            else
            {
                // Any type not listed hides the box and unchecks it, so a hidden box never
                // restricts the query.
                this.cbOffeneBelege.Visible = false;
                this.cbOffeneBelege.Checked = false;
            }
        }

        private void tb_ContentChanged(object sender, EventArgs e)
        {
            ZephirTextBox tb = sender as ZephirTextBox;

            // An empty box takes the default control colour and any other text gives Beige.
            // tbReset therefore greys out every box that a summary branch does not refill.
            if (sender != null && tb.Text == "")
            {
                tb.BackColor = Control.DefaultBackColor;
            }
            else
            {
                tb.BackColor = Color.Beige;
            }
        }

        private void lvBelege_ItemActivate(object sender, EventArgs e)
        {
            // Activation with no selection is ignored, because SelectedBeleg reads the first
            // selected item.
            if (this.lvBelege.SelectedIndices.Count == 0)
                return;

            try
            {
                // The document's type decides the form: sales documents open
                // VerkaufsBelegEditFormular and all others EinkaufsBelegEditFormular.
                BelegeModul.IBeleg beleg = this.SelectedBeleg;
                BelegeModul.BelegEditFormularBase form;
                if (BelegeModul.BelegTypen.IsVerkaufbeleg(beleg.BelegTyp))
                    form = new VerkaufsModul.VerkaufsBelegEditFormular(beleg);
                else
                    form = new EinkaufsModul.EinkaufsBelegEditFormular(beleg);

                // The form is added as a child of the window that hosts this control.
                MdiHelper.AddChild(form, this.FindForm());
            }
            catch (ApplicationException ex)
            {
                // Only ApplicationException is turned into a notification. Other exceptions
                // propagate to the caller.
                ZephirEvents.Notification(ex);
            }
        }

        private BelegeModul.IBeleg SelectedBeleg
        {
            get
            {
                // Loads the document by the int stored in the first selected item's Tag. There
                // must be a selection, as ItemActivate checks first.
                return BelegeModul.Belege.BelegLaden((int)this.lvBelege.SelectedItems[0].Tag);
            }
        }

        public WindowsControlLibrary.SpecialControls.IPPSContainer AuswertungFormular
        {
            // Write-only. The value is used only by updateData after each refresh.
            set { auswertungFormular = value; }
        }

        internal ArtikelPicker UcArtikel
        {
            get { return ucArtikel; }
        }

        protected virtual Artikel Variante
        {
            // Backed directly by the article picker, so the Artikel property, the generator and
            // the summary all read the picker's current value.
            get { return ucArtikel.Artikel; }
            set { ucArtikel.Artikel = value; }
        }

        // ======================================================================================= //
        #endregion

        #endregion
    }

    // ======================================================================================= //
}
