/*
 * Shows the price rules that apply to one document position or purchase suggestion, split into
 * fixed prices (lvPreise), surcharges (lvZuschläge) and discounts (lvRabatte), and computes a unit
 * price from the selected price row and the checked rows. The constructor reads the position or
 * the suggestion. On purchase documents it turns supplier catalog entries into extra rules and
 * records them in katalogartikelZuordnung. It then fills the lists through FillListViews and ends
 * with PreisBerechnen. Selecting a price runs AufschlägeRabatteSelektieren, which checks the best
 * matching surcharge and discount, and changes of selection, checks or price list lead to
 * PreisBerechnen, which writes the footer boxes and the values callers read through the public
 * properties. IsLoading and the two ItemChecked_Enabled flags stop check events from recomputing
 * while the lists are still being built.
 */
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary;
using System;
using System.Drawing;
using System.Windows.Forms;
using WaWi.Artikel.Kalkulation;
using WaWi.Belege;
using WaWi.Belege.Interfaces;
using WaWi.Artikel.Artikelstamm;
using WindowsControlLibrary.SpecialControls;
using WaWi.Artikel.Lieferantenkatalog;
using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary.BaseControls.ListViewControl;
using Globalization = WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Rabatte
{
	using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
    /// <summary>
    /// Dialog zur Auswahl von Staffelpreisen, Rabatten und Aufschlägen.
    /// </summary>
    public class PreisfindungsDialog : WindowsControlLibrary.Base.ZephirDialog
    {
        #region Variablen
        #region UI-Variablen
        private WindowsControlLibrary.BaseControls.ZephirLabel label4;
        private WindowsControlLibrary.BaseControls.ZephirLabel label3;
        private WindowsControlLibrary.BaseControls.ZephirLabel label2;
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.GroupBox gbFooter;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// The four DecimalTextBox fields are read-only display boxes; only PreisBerechnen writes
        /// them.
        /// </summary>
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbRabatt;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbAufschlag;
        private WindowsControlLibrary.BaseControls.ZephirLabel laAufschlag;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbEinzelpreis;
        private WindowsControlLibrary.BaseControls.ZephirLabel laEndPreis;
        private WindowsControlLibrary.BaseControls.ZephirLabel label5;
        private WindowsControlLibrary.BaseControls.ZephirLabel laPreis;
        private WindowsControlLibrary.FocusableGroupBox gbRabatte;
        private WindowsControlLibrary.SpecialControls.EditableListView lvRabatte;
        private WindowsControlLibrary.BaseControls.ZephirSplitter zephirSplitter3;
        private WindowsControlLibrary.FocusableGroupBox gbAufschläge;
        private WindowsControlLibrary.SpecialControls.EditableListView lvZuschläge;
        private WindowsControlLibrary.BaseControls.ZephirSplitter zephirSplitter1;
        private WindowsControlLibrary.FocusableGroupBox gbPreise;
        private WindowsControlLibrary.SpecialControls.EditableListView lvPreise;
        private ColumnHeader chPreisRabatt;
        private ColumnHeader chPreisPro;
        private ColumnHeader chEinheit;
        private ColumnHeader chMenge;
        private ColumnHeader chArtikelWarengruppe;
        private ColumnHeader chKundeKundengruppe;
        private ColumnHeader chHersteller;
        private ColumnHeader chLieferant;
        private ColumnHeader chProjekt;
        private ColumnHeader chBemerkung;
        private ColumnHeader chBetragRabatt;
        private ColumnHeader chBetragAufschlag;
        private ColumnHeader chKalkschema;
        /// <summary>
        /// Container for designer-created components; Dispose releases it when the form is
        /// disposed.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbEndpreis;
        /// <summary>
        /// Label that the constructor and WählePreis bring to the front when lvRabatte is hidden,
        /// because neither the article allows position discounts nor is there a supplier article.
        /// </summary>
        private WindowsControlLibrary.BaseControls.ZephirLabel laKeinRabattZulässig;
        private ColumnHeader chVon;
        private ColumnHeader chBis;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobPreisliste;
        private WindowsControlLibrary.BaseControls.ZephirLabel laPreisliste;
        private ColumnHeader chBezeichnung;
        private ColumnHeader chBezeichnung2;
        private ColumnHeader chBestellnummer;
        private WindowsControlLibrary.BaseControls.ZephirLabel lbEndpreisPro;
        /// <summary>
        /// Its checked state is stored per user as the inverse of the setting "hide invalid
        /// prices". Toggling it refills the lists through cobPreisliste_SelectedIndexChanged,
        /// except the first time it is switched on when the dialog started without invalid rules.
        /// </summary>
        private WindowsControlLibrary.BaseControls.ZephirCheckBox chbxAllItems;
        #endregion

        #region Styles
        /// <summary>
        /// Shared across all dialog instances and created lazily in FillListViews from the font of
        /// the first row that needs it. Rows whose supplier article differs from the position's are
        /// drawn with it, and italic rows never win the cheapest-price search.
        /// </summary>
        private static System.Drawing.Font italic;
        #endregion

        #region IMemberVariables
        /// <summary>
        /// Enthält die bislang gefundenen Rabattregeln.
        /// </summary>
        private RabattCollection rc;

        /// <summary>
        /// Enthält den vom Benutzer gewählten Lieferantenartikel.
        /// </summary>
        private Lieferantenkatalog.Lieferantenkatalog gewählteStaffel;

        // Die eingegebene Menge
        private decimal menge;
        /// <summary>
        /// Quantity per price unit, taken from the position, the suggestion's supplier article or
        /// the base article's EKMenge. It fills the "Preis pro" column for rules without a catalog
        /// entry, and WählePreis multiplies rule quantities by it.
        /// </summary>
        private decimal mengeProPreis;

        // Currency
        private WährungsModul.Währung währung;
        /// <summary>
        /// Numeric format string built as "n" plus the configured number of decimals for unit
        /// prices; it is read only when PreisBerechnen writes the per-unit end price text.
        /// </summary>
        string wnks = "n2";

        // Winner listviewitem
        private ListViewItem lviPreiseNiedrigsterPreis;

        // Einzelpreis
        private decimal ep_;

        // Aufschlag, Rabatt etc.
        private decimal abzuschlagsfaktor_;

        // Rabatt, FP ab Menge in Stammarkiel währung abzgl. aller Zu- und Abschläge
        private decimal rAbs_;

        // Kalkulationsschemen
        private KalkulationsschemenCollection kscol;

        // Selbsterklärend.
        private WindowsControlLibrary.Benutzerverwaltung.User user;

        // Der Lieferantenartikel der Position
        private Lieferantenkatalog.Lieferantenkatalog lieferantenartikel;
        /// <summary>
        /// Compared with each rule's lieferantenartikelID to italicise rows, to grey surcharge rows
        /// and to decide whether PreisBerechnen needs a conversion factor between two supplier
        /// articles.
        /// </summary>
        private int lieferantenartikelID;

        // Der Artikel
        private Artikelstamm.Artikel artikel;

        // Die Belegwährung.
        // Aus der wird ggf. ein Preis gewählt
        private WährungsModul.Währung belegwährung;

        // Die aktuelle Preisliste
        private int preisliste;

        // die Einheitenbezeichnung
        private string einheitbezeichnung;

        // Der Geschäftspartner.
        private Geschäftspartner.Geschäftspartner geschäftspartner;

        // Der "normale" Einzelpreis"
        private decimal einzelPreis;

        // Welcher Belegtyp?
        private WindowsControlLibrary.Belege.BelegTyp belegTyp = WindowsControlLibrary.Belege.BelegTyp.Bestellung;

        // Sollen alle Rabatte (Gueltigkeit) angezeigt werden?
        private bool alleRabatte;
        /// <summary>
        /// Keeps the value of AlleRabatte as passed in. When it is true, checking chbxAllItems
        /// refills at once instead of showing the hint that invalid prices appear only after
        /// reopening.
        /// </summary>
        private bool alleRabatte_Init;

        // Wird seitens der Bedarfsliste auf den Dialog zugegriffen?
        private bool bedarfsliste;
        /// <summary>
        /// Set after the hint message has been shown, so each dialog instance shows it at most
        /// once.
        /// </summary>
        private bool msgBox;

        // Durch diesen Dictionary können die Rabatte den Katalogartikeln zugeordnet werden, die die entsprechenden Rabatte verursacht haben.
        private WindowsControlLibrary.Misc.ZDictionary<Rabatt, Lieferantenkatalog.Lieferantenkatalog> katalogartikelZuordnung = new WindowsControlLibrary.Misc.ZDictionary<Rabatt, Lieferantenkatalog.Lieferantenkatalog>();

        // Ist der Dialog noch am Laden?, wichtig um bei einem itemchecked event im lv in diesem Fall keine Neuberechnung zu starten.
        private bool IsLoading = true;
        /// <summary>
        /// Lets PreisfindungsDialog_Shown do its focus and selection work only the first time the
        /// form is shown.
        /// </summary>
        private bool not_shown = true;

        // Steuerung, ob events in den Listviews ausgelöst werden sollen oder nicht
        private bool lvRabatte_ItemChecked_Enabled = true;
        /// <summary>
        /// Both flags are cleared by FillListViews while it rebuilds the lists and are restored
        /// afterwards. The ItemChecked handlers return early while a flag is false.
        /// </summary>
        private bool lvZuschläge_ItemChecked_Enabled = true;
        //---------------------------------------------------

        private decimal faktorPosZuVK = 1;    // VKMenge/EKMenge der Position
        /// <summary>
        /// Records the price list of the last FillListViews call; -1 stands for the initial fill.
        /// </summary>
        private int aktPreisliste4FLV = -1;   // preisliste in welcher die listviews gefüllt wurden
        /// <summary>
        /// Translated remark written into every rule created from a catalog entry. FillListViews
        /// compares Bemerkung with it to keep those rows black whatever the quantity.
        /// </summary>
        private string lkmbm = "";
        #endregion
        #endregion

        #region Konstruktion
        /// <summary>
        /// Constructor -
        /// </summary>
        /// <param name="RC">RC  is the rabatt collection,
        /// thus the rebate of the position</param>
        /// <param name="Pos">Pos  is the position of an article</param>
        /// <param name="Menge">Menge  is the quantity</param>
        /// <param name="IstVerkaufsbelegeAufrufer">
        /// IstVerkaufsbelegeAufrufer  is true when called from a sales document</param>
        /// <param name="Belegwährung">Belegwährung  is the register currency</param>
        /// <param name="Folgeartikel">Folgeartikel  is specific behavior of the product</param>
        public PreisfindungsDialog(RabattCollection RC,
                          WaWi.Belege.Interfaces.IArtikelPosition Pos,
                          decimal Menge,
                          bool IstVerkaufsbelegeAufrufer,
                          WährungsModul.Währung Belegwährung,
                          bool Folgeartikel,
                          bool AlleRabatte,
                          WaWi.Belege.Bedarfsliste.Einkaufsvorschlag Vorschlag
                         )
        {
            //
            // Benotigt für Windows Form-Designer-Unterstützung
            //
            InitializeComponent();
            // Without a current user the constructor stops here, leaving only the controls and no
            // rules; everything below reads user data.
            if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null) return;
            // The rule collection is iterated by FillListViews and by the supplier merge below, so
            // null is rejected before any field is set.
            if (RC == null) throw new ArgumentNullException(Globalization.Sprachtools.Translate("pos"), Globalization.Sprachtools.Translate("Rabatt darf nicht null sein."));
            // The Shown handler does the first-display work that needs the visible list, such as
            // focusing lvPreise and dropping an unwanted selection.
            this.Shown += new EventHandler(PreisfindungsDialog_Shown);
            lvPreise.UseCompatibleStateImageBehavior = true;


            #region Artikel bzw. Lieferantenkatalog abklopfen

            // A null position selects the requirement-list path: all position data then comes from
            // Vorschlag, which must not be null here. bedarfsliste also enables the supplier merge
            // below and the partial refill in lvPreise_SelectedIndexChanged.
            if (Pos is null)
            {
                #region Verwendung bei Bedarfsliste

                this.bedarfsliste = true;

                // Without a supplier article the price list is 0, the partner is null and the
                // price unit falls back to the base article's EKMenge.
                this.preisliste = Vorschlag.Lieferantenartikel is null ? 0 : Vorschlag.Lieferantenartikel.Lieferant.Preisliste;
                this.lieferantenartikel = Vorschlag.Lieferantenartikel;
                this.lieferantenartikelID = Vorschlag.LieferantenartikelID;
                this.artikel = Vorschlag.Artikel;
                this.einzelPreis = Vorschlag.EKP;
                this.geschäftspartner = Vorschlag.Lieferantenartikel == null ? null : Vorschlag.Lieferantenartikel.Lieferant;
                this.mengeProPreis = Vorschlag.Lieferantenartikel == null ? Vorschlag.Artikel.BasisArtikel.EKMenge : Vorschlag.Lieferantenartikel.MengeProPreis;
                this.einheitbezeichnung = Vorschlag.EKEinheit;

                #endregion
            }
            else
            {
                #region normaler Verwendung

                // Normal path: price list, partner and document type come from the position's
                // document, so belegTyp keeps its initializer value Bestellung only on the
                // requirement-list path.
                this.preisliste = Pos.Beleg.PreisListe;
                this.lieferantenartikel = Pos.Lieferantenartikel;
                this.lieferantenartikelID = Pos.LieferantenartikelID;
                this.artikel = Pos.Artikel;
                this.belegTyp = Pos.Beleg.BelegTyp;
                this.einzelPreis = Pos.EinzelPreis;
                this.geschäftspartner = Pos.Beleg.Geschäftspartner;
                this.mengeProPreis = Pos.MengeProPreis;
                this.einheitbezeichnung = Pos.EinheitBezeichnung;

                #endregion
            }

            #endregion

            user = WindowsControlLibrary.Benutzerverwaltung.User.Current;
            belegwährung = Belegwährung;

            rc = RC;
            menge = Menge;
            alleRabatte = AlleRabatte;
            // The original value stays in alleRabatte_Init while alleRabatte follows the checkbox
            // later on.
            alleRabatte_Init = AlleRabatte;

            // Mändantenwährung für die Anzeige
            string mw_wkz = user.Mandant.Währung.WKZ;
            string mw_symb = user.Mandant.Währung.Kurzbez;
            // Uses the client currency's code, or its short name when the code is empty.
            // PreisBerechnen later replaces all three captions with the document currency's code.
            this.laAufschlag.Text = mw_wkz == "" ? mw_symb : mw_wkz;
            this.laEndPreis.Text = mw_wkz == "" ? mw_symb : mw_wkz;
            this.laPreis.Text = mw_wkz == "" ? mw_symb : mw_wkz;

            // Translated once here because FillListViews compares every rule's remark with this
            // text.
            this.lkmbm = WindowsControlLibrary.Globalization.Sprachtools.Translate("Lieferantenkatalog - Mindestbestellmenge");

            // Anzahl Nachkommastellen festlegen
            this.wnks = "n" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS.ToString();

            // Makes sure the marker is never empty, so a rule with an empty remark does not
            // compare equal to it and is not treated as a catalog rule.
            if (lkmbm == "") lkmbm = "default value";

            // Faktor von Position auf VK ermitteln
            faktorPosZuVK = 1;
            // Uses the supplier article's factor when there is one. Otherwise it uses the base
            // article's factor, but only on purchase documents, and else it keeps 1.
            if (lieferantenartikel != null)
            {
                faktorPosZuVK = lieferantenartikel.FaktorEkZuLagerZurBerechnung;
            }
            else
                if (this.artikel != null && WindowsControlLibrary.Belege.BelegTypen.IsEinkaufbeleg(belegTyp))
                faktorPosZuVK = this.artikel.BasisArtikel.FaktorEkZuLagerZurBerechnung;

            // Listview Einstellungen
            ZephirColumnTypes[] ct = new ZephirColumnTypes[lvPreise.Columns.Count];
            // The array is sized to lvPreise's column count and indexed by each header's Index, so
            // each type follows its column wherever the header sits in the list.
            ct[chPreisRabatt.Index] = ZephirColumnTypes.Decimal;
            ct[chPreisPro.Index] = ZephirColumnTypes.Decimal;
            ct[chMenge.Index] = ZephirColumnTypes.Decimal;
            ct[chEinheit.Index] = ZephirColumnTypes.String;
            ct[chArtikelWarengruppe.Index] = ZephirColumnTypes.String;
            ct[chKundeKundengruppe.Index] = ZephirColumnTypes.String;
            ct[chBemerkung.Index] = ZephirColumnTypes.String;
            ct[chLieferant.Index] = ZephirColumnTypes.String;
            ct[chHersteller.Index] = ZephirColumnTypes.String;
            ct[chProjekt.Index] = ZephirColumnTypes.String;
            ct[chVon.Index] = ZephirColumnTypes.Date;
            ct[chBis.Index] = ZephirColumnTypes.Date;
            ct[chKalkschema.Index] = ZephirColumnTypes.String;
            ct[chBezeichnung.Index] = ZephirColumnTypes.String;
            ct[chBezeichnung2.Index] = ZephirColumnTypes.String;
            ct[chBestellnummer.Index] = ZephirColumnTypes.Integer;

            lvPreise.SetColumnTypes(ct);
            // With a single selection, SelectedItems[0] is the only price row that KatalogArtikel,
            // PreisBerechnen and AufschlägeRabatteSelektieren ever read.
            lvPreise.MultiSelect = false;
            // Einzelpreisformat aus Einrichtung übernehmen
            WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung einr = WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung();
            // All four footer boxes use the configured unit-price format.
            tbEinzelpreis.Format = einr.EinzelpreiseFormat;
            tbAufschlag.Format = einr.EinzelpreiseFormat;
            tbRabatt.Format = einr.EinzelpreiseFormat;
            tbEndpreis.Format = einr.EinzelpreiseFormat;

            // Discount rows can be checked only when the article allows position discounts;
            // without an article the checkboxes stay on.
            lvRabatte.CheckBoxes = artikel == null ? true : artikel.BasisArtikel.PositionsRabatt;

            // Loaded once and used by both UpdateRabattLVI overloads to show the name of a rule's
            // calculation scheme.
            kscol = new KalkulationsschemenCollection();

            // Preisfindung mit den Katalogpreisen nur beim Einkauf
            #region Katalogpreise der ggf. für den Artikel angelegt wurden.
            if (WindowsControlLibrary.Belege.BelegTypen.IsEinkaufbeleg(belegTyp))
            {
                // Catalog rules are created only when there is an article or a supplier article,
                // since the variant ID for the catalog lookup comes from one of them.
                if (this.artikel != null || this.lieferantenartikel != null)
                {
                    #region Lieferantenarray füllen

                    // Holds the IDs of the suppliers whose catalog entries are turned into rules
                    // below.
                    System.Collections.ArrayList LieferantenArray = new System.Collections.ArrayList();
                    // With a known partner, that partner comes first. On the requirement-list
                    // path, every other supplier that appears in the rules is appended once.
                    // Example: partner 5 and rules from 5, 7, 7 and 9 give 5, 7, 9.
                    if (geschäftspartner != null)
                    {
                        LieferantenArray.Add(geschäftspartner.ID);

                        if (bedarfsliste)
                        {
                            foreach (Rabatt r in rc.Rabatte)
                            {
                                if (r.LieferantID != geschäftspartner.ID)
                                {
                                    bool dieserLiefExistiertBereits = false;
                                    foreach (int nummer_ in LieferantenArray)
                                    {
                                        if (nummer_ == r.LieferantID)
                                        {
                                            dieserLiefExistiertBereits = true;
                                            break;
                                        }
                                    }

                                    if (!dieserLiefExistiertBereits)
                                        LieferantenArray.Add(r.LieferantID);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Without a partner, every supplier that has a supplier article for the
                        // variant is taken. The variant ID comes from the supplier article if
                        // there is one, else from the article.
                        using (DatabaseLibrary.IDataReaderEx dr = user.Datenbankverbindung.getResultReaderEx("SELECT DISTINCT LieferantID FROM lieferantenartikelstamm WHERE VariantenID = " + (this.lieferantenartikel != null ? this.lieferantenartikel.VariantenID : this.artikel.VariantenID).ToString()))
                        {
                            bool found = false;
                            while (dr.Read())
                            {
                                found = true;
                                LieferantenArray.Add(dr.GetInt32("LieferantID"));
                            }
                            // When no supplier is found, one pass is still made with supplier 0.
                            if (!found)
                                LieferantenArray.Add(0);
                        }
                    }

                    #endregion

                    // For each supplier, catalog entries are loaded by variant ID. The order
                    // number is passed only when the supplier article has no valid variant ID, and
                    // an empty string otherwise.
                    foreach (int Geschaeftspartnernummer in LieferantenArray)
                    {
                        foreach (WaWi.Artikel.Lieferantenkatalog.Lieferantenkatalog katalog
                            in WaWi.Artikel.Lieferantenkatalog.Lieferantenkatalog
                            .KatalogartikelLaden(Geschaeftspartnernummer, this.lieferantenartikel != null ? this.lieferantenartikel.VariantenID : artikel.VariantenID, this.lieferantenartikel != null && !DatabaseLibrary.Base.DatensatzToolkit.IsValidID(this.lieferantenartikel.VariantenID) ? this.lieferantenartikel.Bestellnummer : ""))
                        {
                            // Entries without Preisvorschlagen add no rules. One entry can add up
                            // to two rules: a fixed price from its list price and a percentage
                            // discount from its discount group.
                            if (katalog.Preisvorschlagen)
                            {
                                // The fixed price starts at the catalog's minimum order quantity
                                // and carries the catalog currency. The discount rule below gets
                                // no currency ID.
                                if (katalog.Listenpreis != 0)
                                {
                                    Rabatt r = new Rabatt(rc);
                                    r.WährungID = katalog.Währung.ID;
                                    r.Lieferant = katalog.Lieferant;
                                    r.Artikel = katalog.Artikel;
                                    r.Menge = katalog.MinBestellmenge;
                                    r.RabattTyp = RabattTyp.FestpreisAbMenge;
                                    r.Wert = katalog.Listenpreis;
                                    r.Bemerkung = lkmbm;
                                    r.Katalogartikel = katalog;

                                    // This mapping lets KatalogArtikel, PreisBerechnen and
                                    // UpdateRabattLVI trace a row back to its catalog entry, and
                                    // lets ItemLöschen refuse to delete it.
                                    katalogartikelZuordnung[r] = katalog;
                                }

                                if (katalog.Rabattgruppe != 0)
                                {
                                    Rabatt r = new Rabatt(rc);
                                    r.Lieferant = katalog.Lieferant;
                                    r.Artikel = katalog.Artikel;
                                    r.Menge = katalog.MinBestellmenge;
                                    r.RabattTyp = RabattTyp.RabattAbMenge;
                                    r.Wert = katalog.Rabattgruppe;
                                    r.Bemerkung = lkmbm;
                                    r.Katalogartikel = katalog;

                                    katalogartikelZuordnung[r] = katalog;
                                }
                            }
                        }
                    }
                }
            }
            #endregion

            // Shows the plain unit price until PreisBerechnen replaces it with the converted
            // value.
            tbEinzelpreis.Value = einzelPreis;

            // The lower lists get clones of every lvPreise header, so a field such as
            // chMenge.Index addresses the same sub-item in all three lists. This lets
            // FillListViews build one item shape that the UpdateRabattLVI overloads fill for any
            // of them.
            this.lvRabatte.Columns.Clear();
            this.lvZuschläge.Columns.Clear();
            foreach (ColumnHeader ch in lvPreise.Columns)
            {
                lvRabatte.Columns.Add((ColumnHeader)ch.Clone());
                lvZuschläge.Columns.Add((ColumnHeader)ch.Clone());
            }
            // Only the value column's caption differs between the three lists.
            lvZuschläge.Columns[chPreisRabatt.Index].Text = Globalization.Sprachtools.Translate("Zuschlag");
            lvRabatte.Columns[chPreisRabatt.Index].Text = Globalization.Sprachtools.Translate("Rabatt");

            lvPreise.AutoSaveUserSettings = true;
            lvRabatte.AutoSaveUserSettings = true;
            lvZuschläge.AutoSaveUserSettings = true;

            // Called once each list holds its full set of columns.
            lvPreise.SetListViewColumns();
            lvRabatte.SetListViewColumns();
            lvZuschläge.SetListViewColumns();

            #region ListViews Füllen
            // Initial fill: Preisliste -1 formats values with the field preisliste and searches
            // for the cheapest fixed price, and Komplett true also fills lvPreise.
            FillListViews(-1, alleRabatte, true);

            #endregion

            this.lvPreise.SortBy(this.chMenge, false);

            // && binds tighter than ||, so this reads as (article allows position discounts) or (a
            // supplier article exists). PreisBerechnen and WählePreis use the same test.
            if (this.artikel != null && this.artikel.BasisArtikel.PositionsRabatt || this.lieferantenartikel != null)
                this.lvRabatte.EnsureSelected();
            else
            {
                this.lvRabatte.Visible = false;
                this.laKeinRabattZulässig.BringToFront();
            }

            this.lvZuschläge.EnsureSelected();

            this.AcceptButton = this.OkButton;
            this.ActiveControl = lvPreise;

            #region erzeuge und formatiere cobpreisliste

            // Entry 0 is the standard price and entry i+1 is price list i, so the index is the
            // list number plus one; for example preisliste 2 selects entry 3. A change of
            // SelectedIndex is handled by cobPreisliste_SelectedIndexChanged, which clears and
            // refills all three lists.
            if (IstVerkaufsbelegeAufrufer)    // Aufruf aus VK-Belegen mit Preisliste
            {
                laPreisliste.Visible = true;
                cobPreisliste.Visible = true;
                cobPreisliste.Enabled = true;
                cobPreisliste.Items.Add("Standardpreis");
                cobPreisliste.SelectedIndex = 0;
                //Preise am Artikel holen
                LagerEinrichtung.GetEinrichtung().Reload();
                LagerEinrichtung einrlager = LagerEinrichtung.GetEinrichtung();
                for (int i = 0; i < einrlager.Preislisten.Length; i++)
                {
                    cobPreisliste.Items.Add(einrlager.Preislisten[i]);
                }
                AktPreisliste = preisliste;
                // AktPreisliste is the combo's fallback: PreisBerechnen() and the combo handler
                // use it when entry 0 is selected.
                cobPreisliste.SelectedIndex = AktPreisliste + 1;

            }
            else
            {
                // Without the combo, PreisBerechnen() uses the field preisliste.
                laPreisliste.Visible = false;
                cobPreisliste.Visible = false;
                cobPreisliste.Enabled = false;
            }

            #endregion

            // Cleared only after all fills, so check changes made during construction did not
            // recompute. The explicit PreisBerechnen below produces the first result.
            IsLoading = false;
            PreisBerechnen();

            // The Folgeartikel caption reads the article number, so it needs an article. Without
            // an article the title uses the supplier article's order number.
            if (Folgeartikel)
                this.Text = Globalization.Sprachtools.Translate("Verfügbare Staffelpreise, Rabatte und Aufschläge für Folgeartikel ") + artikel.Artikelnummer;
            else
                if (this.artikel != null)
                this.Text = Globalization.Sprachtools.Translate("Verfügbare Staffelpreise, Rabatte und Aufschläge für Artikel") + artikel.Artikelnummer;
            else
                this.Text = Globalization.Sprachtools.Translate("Verfügbare Staffelpreise, Rabatte und Aufschläge für Lieferantenkatalogartikel ") + lieferantenartikel.Bestellnummer;

            // The stored setting means "hide invalid prices", so the box shows its inverse. The
            // handler is attached only afterwards, so restoring the state triggers neither a
            // refill nor the hint.
            this.chbxAllItems.Checked = !user.GetBoolValue(typeof(PreisfindungsDialog), "WaWi/Artikel/Ungueltige Preise ausblenden", true);
            this.chbxAllItems.CheckedChanged += new EventHandler(chbxAllItems_CheckedChanged);
        }
        #endregion

        #region Properties
        /// <summary>
        /// ListView aller Preise
        /// </summary>
        public ListView PreisListview
        {
            // Gives callers direct access to the fixed-price list, including its selection.
            get { return lvPreise; }
        }

        /// <summary>
        /// Katalogartikel. -- wenn ein Preis gewählt wurde, der vom Katalog beeinflußt wird.
        /// </summary>
        public WaWi.Artikel.Lieferantenkatalog.Lieferantenkatalog GewählteStaffel
        {
            // Set by PreisBerechnen from the selected price's catalog entry or its mapping. It is
            // reset to null when nothing is selected and no adjustment is checked.
            get { return gewählteStaffel; }
        }
        /// <summary>
        /// Wenn der Benutzer einen von der Preisfindung bestimmten Preis gewählt hat,
        /// wird der entsprechende Katalogartikel ausgegeben, NULL sonst.
        /// </summary>
        public Lieferantenkatalog.Lieferantenkatalog KatalogArtikel
        {
            // Non-null only when the selected price row is one of the rules the constructor
            // created from catalog entries.
            get
            {
                if (this.lvPreise.SelectedItems.Count != 0)
                {
                    if (katalogartikelZuordnung.ContainsKey((Rabatt)this.lvPreise.SelectedItems[0].Tag))
                    {
                        return katalogartikelZuordnung[(Rabatt)this.lvPreise.SelectedItems[0].Tag];
                    }
                }
                return null;
            }
        }
        /// <summary>
        /// Welche Preisliste ist eben aktuell?
        /// </summary>
        private int AktPreisliste;
        /// <summary>
        /// Currency of the last computed price: the selected rule's currency, otherwise the
        /// document currency or, without one, the client currency.
        /// </summary>
        public WährungsModul.Währung Währung
        {
            get { return währung; }
        }

        /// <summary>
        /// Einzelpreis ohne Rabatt/Aufschlagberücksichtigung
        /// </summary>
        public decimal EinzelpreisOhneRabatte
        {
            get
            {
                // Base price of the last computation in the rule's own currency, before any
                // conversion, rounded to six decimals.
                return ep_;
            }
        }

        /// <summary>
        /// Rabatt, FP ab Menge in Stammarkiel währung abzgl. aller Zu- und Abschläge (<=0)
        /// </summary>
        public decimal RabattAbsolut
        {
            get
            {
                // Negated sum of checked fixed surcharges and fixed discounts. Example: a
                // surcharge of 2 and a discount of 5 give a sum of -3 and a value of 3.
                return rAbs_;
            }
        }

        /// <summary>
        /// Ermittelt den Faktor der durch die verschiedenen Auf-/Abschläge entsteht.
        /// </summary>
        public decimal ZuUndAbschlagsfaktor
        {
            // Product of all checked percentage factors. Example: +10 % and -5 % give 1.10 × 0.95
            // = 1.045.
            get { return abzuschlagsfaktor_; }
        }
        #endregion

        #region Methoden

        /// <summary>
        /// Wählt die zutreffenden Rabatte aus
        /// </summary>
        private void AufschlägeRabatteSelektieren()
        {
            // Selektiertes Item in ListView Preise suchen
            Rabatt r = null;
            // The selected price row, or null when nothing is selected. Its price scales
            // percentage rules into amounts for the comparison below.
            if (lvPreise.Items.Count > 0 && lvPreise.SelectedItems != null && lvPreise.SelectedItems.Count > 0)
                r = (Rabatt)lvPreise.SelectedItems[0].Tag;

            //welcher ist derjenige mit dem niedrigsten Aufschlag bzw. dem höchsten Rabatt?
            decimal maxAuf = decimal.MaxValue;
            ListViewItem LVIMaxAuf = null;
            ListViewItem SelectLVIRab = null;

            // The discount search keeps the largest amount, starting from the smallest decimal.
            decimal maxRab = decimal.MinValue;

            // Iterates a snapshot of the items. Each uncheck goes through lvZuschläge_ItemChecked,
            // which recomputes once loading is over, because the flag is not cleared here.
            foreach (ListViewItem LVI in new System.Collections.ArrayList(lvZuschläge.Items))
            {
                LVI.Checked = false;
                LVI.Selected = false;
                // Rows that FillListViews greyed because of their quantity are skipped and can
                // never be chosen.
                if (!(bool)LVI.SubItems[0].Tag)  //nicht grau unterlegen
                {
                    Rabatt R = LVI.Tag as Rabatt;
                    // A row stays black when it belongs to the selected price's supplier article,
                    // or when nothing is selected and its supplier is the partner, or whenever the
                    // partner is a customer. Grey rows are not candidates.
                    LVI.ForeColor =
                        (r != null && R.lieferantenartikelID == r.lieferantenartikelID) ||
                        (r == null && geschäftspartner != null && R.LieferantID == geschäftspartner.ID) ||
                        (geschäftspartner is WaWi.Geschäftspartner.Kunden)
                        ? SystemColors.ControlText : SystemColors.GrayText;
                    if (LVI.ForeColor == SystemColors.ControlText)
                    {
                        // Fixed surcharges are compared as they are. Percentage surcharges are
                        // first turned into an amount of the selected price, or of 1 without a
                        // selection. Example: 3 % of 200 is 6, so a fixed 5 wins.
                        if (R.RabattTyp == RabattTyp.AufschlagFestBisMenge && maxAuf > R.Preisliste[preisliste])
                        {
                            maxAuf = R.Preisliste[preisliste];
                            LVIMaxAuf = LVI;
                        }
                        else
                            if (R.RabattTyp == RabattTyp.AufschlagProzentBisMenge)
                        {
                            if (maxAuf > R.Preisliste[preisliste] * 0.01m * (r != null ? r.Preisliste[preisliste] : 1))
                            {
                                maxAuf = R.Preisliste[preisliste] * 0.01m * (r != null ? r.Preisliste[preisliste] : 1);
                                LVIMaxAuf = LVI;
                            }
                        }
                    }
                }
            }

            // Same pass for discounts, but the largest amount wins.
            foreach (ListViewItem LVI in new System.Collections.ArrayList(lvRabatte.Items))
            {
                LVI.Checked = false;
                LVI.Selected = false;
                if (!(bool)LVI.SubItems[0].Tag)  //nicht grau unterlegen
                {
                    Rabatt R = LVI.Tag as Rabatt;
                    LVI.ForeColor =
                        (r != null && R.lieferantenartikelID == r.lieferantenartikelID) ||
                        (r == null && geschäftspartner != null && R.LieferantID == geschäftspartner.ID) ||
                        (geschäftspartner is WaWi.Geschäftspartner.Kunden)
                        ? SystemColors.ControlText : SystemColors.GrayText;
                    if (LVI.ForeColor == SystemColors.ControlText)
                    {
                        // Example: 10 % of 80 is 8, which beats a fixed discount of 5, so the
                        // percentage row is checked.
                        if (R.RabattTyp == RabattTyp.NachlassFestAbMenge && maxRab < R.Preisliste[preisliste])
                        {
                            maxRab = R.Preisliste[preisliste];
                            SelectLVIRab = LVI;
                        }
                        else if (R.RabattTyp == RabattTyp.RabattAbMenge)
                        {
                            if (maxRab < R.Preisliste[preisliste] * 0.01m * (r != null ? r.Preisliste[preisliste] : 1))
                            {
                                maxRab = R.Preisliste[preisliste] * 0.01m * (r != null ? r.Preisliste[preisliste] : 1);
                                SelectLVIRab = LVI;
                            }
                        }
                    }
                }
            }

            // At most one discount and one surcharge end up checked. Each check raises the list's
            // ItemChecked handler, which recomputes after loading.
            if (SelectLVIRab != null)
            {
                SelectLVIRab.Checked = true;
                SelectLVIRab.Selected = true;
                SelectLVIRab.EnsureVisible();
            }

            if (LVIMaxAuf != null)
            {
                LVIMaxAuf.Checked = true;
                LVIMaxAuf.Selected = true;
                LVIMaxAuf.EnsureVisible();
            }
        }

        /// <summary>
        /// Befüllen der Listviews mit Preisen und die Gültigkeit regelnde Eigenschaften.
        /// Zudem wird diese Methode im cobPreisliste_SelectedIndexChanged Event zur Aktualisierung aufgerufen.
        /// </summary>
        private void FillListViews(int Preisliste, bool AlleRabatte, bool Komplett)
        {
            // The previous flag values are saved and restored, not simply set back to true, so a
            // fill started while checks are suppressed leaves them suppressed.
            bool backupRabatteChecked = lvRabatte_ItemChecked_Enabled;
            bool backupZuschlagenChecked = lvZuschläge_ItemChecked_Enabled;

            // Records which list this fill used; -1 marks the initial fill.
            aktPreisliste4FLV = Preisliste;
            lvRabatte_ItemChecked_Enabled = false;
            lvZuschläge_ItemChecked_Enabled = false;

            // Only the lower lists are cleared here; lvPreise is cleared by the combo handler, and
            // a call with Komplett false leaves it alone.
            lvRabatte.Items.Clear();
            lvZuschläge.Items.Clear();

            // Smallest per-unit price seen in this fill. The matching row becomes
            // lviPreiseNiedrigsterPreis.
            decimal minWert = decimal.MaxValue;

            // Each rule becomes one item, which is placed in exactly one of the three lists or,
            // for a fixed price when Komplett is false, in none.
            foreach (Rabatt r in rc.Rabatte)
            {
                // Abgelaufene Rabatte ausschließen
                bool abgelaufen = r.DateBis != null && r.DateBis.Date < DateTime.Now;
                bool nochNichtGültig = r.DateVon != null && r.DateVon.Date > DateTime.Now;

                // Rules outside their validity dates are dropped unless the field alleRabatte asks
                // for all rules.
                if ((abgelaufen || nochNichtGültig) && !alleRabatte)
                    continue;

                // Stammt die Kondition aus einem anderen Belegtyp?
                bool andererQuellbeleg = r.QuellBelegTyp != 0;
                // A rule taken from another document type counts as foreign, unless its source
                // type equals the current document type.
                if (andererQuellbeleg && belegTyp != 0 && belegTyp == r.QuellBelegTyp)
                    andererQuellbeleg = false;

                // One empty sub-item per lvPreise column. The lower lists have the same count
                // because their headers are clones.
                ListViewItem src = new ListViewItem(new string[lvPreise.Columns.Count]);

                // The background shows the first matching state: red for expired, orange for not
                // yet valid, yellow for a foreign source document type.
                if (abgelaufen)
                    src.BackColor = Color.Red;
                else if (nochNichtGültig)
                    src.BackColor = Color.Orange;
                else if (andererQuellbeleg)
                    src.BackColor = Color.Yellow;
                // Every later step reads the rule back from Tag.
                src.Tag = r;

                // Rows are italicised only when both the rule and the position have a supplier
                // article and the two differ.
                if (r.lieferantenartikelID > 0 && this.lieferantenartikelID > 0)
                    if (r.lieferantenartikelID != this.lieferantenartikelID)
                        src.Font = italic == null ? (italic = new Font(src.Font, FontStyle.Italic)) : italic;

                decimal tmpMenge = r.MengeInVKE;

                // "From quantity" rule types are black when their quantity is at most the
                // converted position quantity; the others are black when it is at least that much.
                // Catalog rules stay black. Example with factor 1 and menge 10: RabattAbMenge at
                // 12 turns grey, FestpreisBisMenge at 12 stays black.
                src.ForeColor = (r.RabattTyp == RabattTyp.RabattAbMenge || r.RabattTyp == RabattTyp.FestpreisAbMenge || r.RabattTyp == RabattTyp.NachlassFestAbMenge)
                    ? (r.Bemerkung == lkmbm || tmpMenge <= faktorPosZuVK * menge ? SystemColors.ControlText : SystemColors.GrayText)
                    : (r.Bemerkung == lkmbm || tmpMenge >= faktorPosZuVK * menge ? SystemColors.ControlText : SystemColors.GrayText);

                // Stores the grey state as a bool. AufschlägeRabatteSelektieren and the surcharge
                // branch below read it after the colour may have changed.
                src.SubItems[0].Tag = src.ForeColor == SystemColors.GrayText;

                #region UpdateRabattLVI

                // The one-argument overload formats the value with the field preisliste; the
                // overload below uses the price list passed in.
                if (Preisliste == -1)
                    UpdateRabattLVI(src);  //erstmal einfügen, den aktuellen Preis berechnen wir später

                #endregion

                // Set after the validity colours, so a rule in a currency that is neither the
                // document's nor the client's (nor ID 0) shows the selection colour instead.
                if (r.WährungID != belegwährung.ID && r.WährungID != WindowsControlLibrary.Benutzerverwaltung.User.Current.Mandant.WährungID && r.WährungID != 0)
                    src.BackColor = WindowsControlLibrary.ZephirColors.SelectionColor_A;

                if (Preisliste > -1)
                    UpdateRabattLVI(src, Preisliste);

                #region FestpreiseAbMenge, FestpreiseBisMenge

                // Only fixed-price rules go into lvPreise and take part in the cheapest-price
                // search.
                if (r.RabattTyp == RabattTyp.FestpreisAbMenge || r.RabattTyp == RabattTyp.FestpreisBisMenge)
                {
                    #region Niedrigsten Preis wählen

                    // The search runs only on the initial fill and only for black rows, comparing
                    // the price per unit. Example: 120 per 10 units gives 12.
                    if (Preisliste == -1 && src.ForeColor == SystemColors.ControlText)
                    {
                        decimal val = r.Preisliste[preisliste] / r.MengeProPreis;
                        // Sales rules for an article with ID above 1 are scaled up by the
                        // article's factor, while catalog rules are divided by the catalog entry's
                        // factor.
                        if (r.Katalogartikel == null)
                        {
                            if (r.WaWiBereich == FiBuModul.Base.WaWiBereich.Verkauf)
                                // den Faktor gibt es nur beim Verkauf
                                if (r.Artikel != null && r.Artikel.ID > 1)
                                    val *= r.Artikel.BasisArtikel.FaktorEkZuLagerZurBerechnung;
                        }
                        else
                        {
                            val = val / r.Katalogartikel.FaktorEkZuLagerZurBerechnung;
                        }

                        // Foreign-currency prices are divided by their rate before comparing.
                        // Example: 12 at rate 1.2 compares as 10.
                        if (r.WährungID != 0 && r.WährungID != WindowsControlLibrary.Benutzerverwaltung.User.Current.Mandant.WährungID)
                        {
                            WährungsModul.Währung währung = WährungsModul.Währung.GetByIDnullSafe(r.WährungID);
                            if (währung != null)
                                val /= währung.FremdwährungsKurs;
                        }
                        // Foreign-source and italic rows can be shown but never win. On equal
                        // values the earlier row keeps the win.
                        if (!andererQuellbeleg && val < minWert && (!src.Font.Italic))
                        {
                            minWert = val;

                            lviPreiseNiedrigsterPreis = src;
                        }
                    }
                    #endregion

                    // A fill with Komplett false leaves lvPreise unchanged.
                    if (Komplett) lvPreise.Items.AddOptimiert(src);
                #endregion
                }
                else if (r.RabattTyp == RabattTyp.AufschlagProzentBisMenge || r.RabattTyp == RabattTyp.AufschlagFestBisMenge)
                {
                    #region bestimmen, ob die anzeige schwarz bleibt oder grau wird, und dann in die entsprechende listview fuellen
                    Rabatt R = src.Tag as Rabatt;
                    // Surcharge rows stay grey when the quantity does not fit, and are greyed
                    // out when they belong to another supplier article than the position's (as
                    // for the italic rows, only when both have one).
                    src.ForeColor = (!(bool)src.SubItems[0].Tag && !(R.lieferantenartikelID > 0 && this.lieferantenartikelID > 0 && R.lieferantenartikelID != this.lieferantenartikelID)) ? SystemColors.ControlText : SystemColors.GrayText;

                    // A surcharge is added when no price is selected; on a partial fill it is
                    // added only when its supplier equals the selected price's supplier. With
                    // Komplett true it is added only while lvPreise has no selection.
                    if (lvPreise.SelectedItems.Count == 0 || (!Komplett && ((Rabatt)src.Tag).LieferantID == ((Rabatt)lvPreise.SelectedItems[0].Tag).LieferantID))
                        lvZuschläge.Items.AddOptimiert(src);
                    #endregion
                }
                else if (r.RabattTyp == RabattTyp.NachlassFestAbMenge || r.RabattTyp == RabattTyp.RabattAbMenge)
                {
                    // Discounts follow the same rule as surcharges.
                    if (lvPreise.SelectedItems.Count == 0 || (!Komplett && ((Rabatt)src.Tag).LieferantID == ((Rabatt)lvPreise.SelectedItems[0].Tag).LieferantID))
                        lvRabatte.Items.AddOptimiert(src);
                }
            }
            
            // Hinzugefügte Listviewitems anzeigen
            if (Komplett) lvPreise.Items.ShowAddedListViewItems();
            lvZuschläge.Items.ShowAddedListViewItems();
            lvRabatte.Items.ShowAddedListViewItems();

            // All rows start unchecked. The flags are still cleared, so these changes do not
            // recompute; AufschlägeRabatteSelektieren or the user decide the checks afterwards.
            foreach (ListViewItem LVI in new System.Collections.ArrayList(lvZuschläge.Items))
            {
                LVI.Checked = false;
            }

            foreach (ListViewItem LVI in new System.Collections.ArrayList(lvRabatte.Items))
            {
                LVI.Checked = false;
            }

            // Restored only after the unchecking above, so no recomputation happens during the
            // fill.
            lvRabatte_ItemChecked_Enabled = backupRabatteChecked;
            lvZuschläge_ItemChecked_Enabled = backupZuschlagenChecked;

            // Selects the cheapest eligible fixed price, if one was found.
            if (lviPreiseNiedrigsterPreis != null)
            {
                lviPreiseNiedrigsterPreis.Selected = true;
                lviPreiseNiedrigsterPreis.EnsureVisible();
            }
        }

        /// <summary>
        /// Methode, erwartet eine ListView und löscht die selectierte Kondition, falls es sich nicht um einen Kataloggpreis handelt.
        /// </summary>
        /// <param name="LV"></param>
        private void ItemLöschen(EditableListView LV)
        {
            // Only the first selected row is handled.
            if (LV.SelectedItems.Count > 0)
            {
                // Rules created from catalog entries are refused with a notice and no
                // confirmation.
                if (katalogartikelZuordnung.ContainsKey((Rabatt)LV.SelectedItems[0].Tag))
                {
                    WindowsControlLibrary.Misc.ZephirEvents.Notification(Globalization.Sprachtools.Translate("Achtung! Es handelt sich hierbei um einen Katalogartikel, er kann von hier aus nicht gelöscht werden."));
                    return;
                }
                // The rule is deleted only after the user confirms with OK.
                if (MessageBox.Show(this, Globalization.Sprachtools.Translate("Soll diese Kondition wirklich gelöscht werden?"), Globalization.Sprachtools.Translate("Löschen"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                {
                    // The rule is deleted and its row removed from the list that raised the
                    // request.
                    Rabatt del = LV.SelectedItems[0].Tag as Rabatt;
                    if (del != null)
                    {
                        del.Delete();
                        LV.DeleteItem(del);
                    }
                }
            }
        }

        /// <summary>
        /// Methode, erwartet keine Parameter, wählt jedoch den Wert in der ComboBox, übergibt diesen integer an die Methode PreisBerechnen(int Preisliste).
        /// </summary>
        private void PreisBerechnen()
        {
            // Combo index i above 0 means price list i-1; for example index 3 gives list 2. Entry
            // 0 uses AktPreisliste while the combo is active, and the field preisliste when it is
            // not.
            if (this.cobPreisliste.Enabled && this.cobPreisliste.SelectedIndex > 0)
                PreisBerechnen((int)this.cobPreisliste.SelectedIndex - 1);
            else
                PreisBerechnen(this.cobPreisliste.Enabled ? this.AktPreisliste : this.preisliste);
        }

        /// <summary>
        /// Methode wählt und verrechnet den ausgewählten Preis, Wert von Aufschlagflächen, Wert des Endpreises usw.
        /// </summary>
        /// <param name="Preisliste"></param>
        private void PreisBerechnen(int Preisliste)
        {
            decimal preis, preis_zuRechnen;
            // Scales fixed surcharges and discounts. It starts at 1 and is replaced by the
            // selected rule's supplier-article factor when a price is selected.
            decimal faktorLieferantenartikel = 1;
            // Stays 0 unless the selected price belongs to another supplier article; only then is
            // the per-unit end price text shown.
            decimal varFaktorEkZuLager = 0;
            decimal aufschlaegeBasis;

            // Anfangswährung ist Mandantenwährung.
            währung = belegwährung == null ? WindowsControlLibrary.Benutzerverwaltung.User.Current.Mandant.Währung : belegwährung; ;

            // wenn wir in einer Einkaufsrechnung vorliegen, soll ein evtl umgerechneter Preis durch den umrechnungsfaktor des landes- lager ggf. überhöht werden
            // in der folge werden die faktorlieferantenartikel für evtl. listenpreisLA gesetzt...
            if (lieferantenartikel != null && WindowsControlLibrary.Belege.BelegTypen.IsEinkaufbeleg(belegTyp))
                faktorLieferantenartikel = lieferantenartikel.FaktorEkZuLagerZurBerechnung;
            else if (artikel != null && WindowsControlLibrary.Belege.BelegTypen.IsEinkaufbeleg(belegTyp))
                faktorLieferantenartikel = this.artikel.BasisArtikel.FaktorEkZuLagerZurBerechnung;

            #region Wert des Endpreises ermitteln
            // With a selected price row, that rule's price for the given list, its currency and
            // its catalog entry are used.
            if (lvPreise.SelectedItems.Count != 0)
            {
                // bei selektiertem item den selectierten preis rausholen
                Rabatt r = lvPreise.SelectedItems[0].Tag as Rabatt;
                // The selected rule's price for the list passed in, not for the field preisliste.
                preis = r.Preisliste[Preisliste];

                Lieferantenkatalog.Lieferantenkatalog zugeordneterKatalogartikel = null;
                // A rule's own Katalogartikel takes precedence over the mapping when the chosen
                // catalog entry is stored.
                if (katalogartikelZuordnung.ContainsKey((Rabatt)lvPreise.SelectedItems[0].Tag))
                    zugeordneterKatalogartikel = katalogartikelZuordnung[(Rabatt)lvPreise.SelectedItems[0].Tag];
                gewählteStaffel = r.Katalogartikel == null ? zugeordneterKatalogartikel : r.Katalogartikel;
                // aktuelle währung ermitteln.
                währung = WährungsModul.Währung.GetByIDnullSafe(r.WährungID);

                // Umrechnungsfaktorunterschiede zw. dem Preis und der position berechnen (variabler einkaufspreis anstatt des pos-lieferantenartikels zB.), falls wir es eh schon nicht mit dem benötigten artikel bzw la zu tun haben
                if (r.lieferantenartikelID != this.lieferantenartikelID)
                    varFaktorEkZuLager = faktorLieferantenartikel * Lieferantenkatalog.Lieferantenkatalog.GetFaktorEkZuLager(this.lieferantenartikelID)
                         / (Lieferantenkatalog.Lieferantenkatalog.GetFaktorEkZuLager(r.lieferantenartikelID) * r.MengeProPreis);
                // ggf analog verändern, um den faktor eines ggf gefundenen lieferantenartikels entsprechend zu gewichten.
                faktorLieferantenartikel = Lieferantenkatalog.Lieferantenkatalog.GetFaktorEkZuLager(r.lieferantenartikelID);
                // The factor computed above converts the selected rule's price to the position's
                // supplier article. Example: position factor 12, rule factor 1, MengeProPreis 1
                // and faktorLieferantenartikel 1 give 12. Dividing by the rule currency's rate and
                // later multiplying by the document currency's rate converts the price: 110 at
                // rate 1.1 with document rate 1 shows 100.
                preis_zuRechnen = preis / währung.FremdwährungsKurs;
            }
            else
            {
                // Wenn Einkaufsbeleg ist, den Preis nehmen der im Artikelstamm als EK hinterlegt ist.
                if (WindowsControlLibrary.Belege.BelegTypen.IsEinkaufbeleg(this.belegTyp))
                {
                    preis = artikel == null ? lieferantenartikel.Listenpreis : artikel.EKP;
                }
                else
                    preis = artikel == null ? lieferantenartikel.Listenpreis : artikel.PreisListe[Preisliste];
                preis_zuRechnen = preis;
            }

            // Percentage rules multiply into this factor, so they compound instead of adding up.
            decimal prozentRabatt = 1;
            // Fixed surcharges are added and fixed discounts subtracted, in the currency of the
            // price.
            decimal FestbetragDifferenz = 0; //abweichungen vom festbetrag, entweder +Zuschlag, oder -addition
            // The same fixed amounts, converted to the document currency, for the display boxes.
            decimal aufschlagBelegwährung = 0; // Auf-/Abschläge in Belegwährung

            #endregion

            #region Aufschläge in der Gesamtbetrachtung auf den ZSE berücksichtigen
            // Only checked surcharge rows count; unchecked and grey ones are ignored.
            foreach (ListViewItem CurrLVI in this.lvZuschläge.CheckedItems)
            {
                Rabatt r = (Rabatt)CurrLVI.Tag;

                // A fixed amount is scaled by faktorLieferantenartikel divided by the basis
                // factor: the rule's supplier-article factor, else the base article's factor on
                // purchase documents, else 1.
                if (r.RabattTyp == RabattTyp.AufschlagFestBisMenge)
                {
                    WährungsModul.Währung rw = WährungsModul.Währung.GetByIDnullSafe(r.WährungID);

                    if (r.lieferantenartikelID > 0)
                        aufschlaegeBasis = Lieferantenkatalog.Lieferantenkatalog.GetFaktorEkZuLager(r.lieferantenartikelID);
                    else
                        if (this.artikel != null && WindowsControlLibrary.Belege.BelegTypen.IsEinkaufbeleg(belegTyp))
                    {
                        aufschlaegeBasis = this.artikel.BasisArtikel.FaktorEkZuLagerZurBerechnung;
                    }
                    else
                        aufschlaegeBasis = 1;

                    // Der Wert muß ggf. umgerechnet werden
                    if (währung.ID == rw.ID)
                    {
                        // Same currency as the price: the amount enters the total unconverted.
                        FestbetragDifferenz += r.Preisliste[Preisliste] * faktorLieferantenartikel / aufschlaegeBasis;

                        // Only this row's amount is added here, so each checked row counts once.
                        if (belegwährung.ID == rw.ID)
                            aufschlagBelegwährung += r.Preisliste[Preisliste] * faktorLieferantenartikel / aufschlaegeBasis;
                        else
                            aufschlagBelegwährung += r.Preisliste[Preisliste] * faktorLieferantenartikel * belegwährung.FremdwährungsKurs / (rw.FremdwährungsKurs * aufschlaegeBasis);
                    }
                    else
                    {
                        // Different currency: the amount is multiplied by the price currency's
                        // rate and divided by the rule currency's rate. Example: 10 at rule rate 2
                        // and price rate 1 adds 5.
                        FestbetragDifferenz += r.Preisliste[Preisliste] * faktorLieferantenartikel * währung.FremdwährungsKurs / (rw.FremdwährungsKurs * aufschlaegeBasis);
                        if (belegwährung.ID == rw.ID)
                        {
                            aufschlagBelegwährung += r.Preisliste[Preisliste] * faktorLieferantenartikel / aufschlaegeBasis;
                            
                        }
                        else

                            aufschlagBelegwährung += r.Preisliste[Preisliste] * faktorLieferantenartikel * belegwährung.FremdwährungsKurs / (rw.FremdwährungsKurs * aufschlaegeBasis);
                    }
                }
                else
                    if (r.RabattTyp == RabattTyp.AufschlagProzentBisMenge)
                {
                    // Example: +5 % and then +10 % give 1.05 × 1.10 = 1.155.
                    prozentRabatt *= (1 + r.Preisliste[Preisliste] * 0.01m);
                }
            }
            #endregion

            #region Rabatte in der Gesamtbetrachtung auf den ZSE berücksichtigen

            // Discounts count only under the same test that makes lvRabatte visible.
            if (this.artikel != null && this.artikel.BasisArtikel.PositionsRabatt || this.lieferantenartikel != null)
            {
                foreach (ListViewItem CurrLVI in this.lvRabatte.CheckedItems)
                {
                    Rabatt r = (Rabatt)CurrLVI.Tag;

                    // Fixed discounts mirror the fixed surcharges with the sign reversed,
                    // including the same basis factor and currency conversion.
                    if (r.RabattTyp == RabattTyp.NachlassFestAbMenge)
                    {
                        WährungsModul.Währung rw = WährungsModul.Währung.GetByIDnullSafe(r.WährungID);
                        if (r.lieferantenartikelID > 0)
                            aufschlaegeBasis = Lieferantenkatalog.Lieferantenkatalog.GetFaktorEkZuLager(r.lieferantenartikelID);
                        else
                            if (this.artikel != null && WindowsControlLibrary.Belege.BelegTypen.IsEinkaufbeleg(belegTyp))
                        {
                            aufschlaegeBasis = this.artikel.BasisArtikel.FaktorEkZuLagerZurBerechnung;
                        }
                        else
                            aufschlaegeBasis = 1;

                        // Der Wert muß ggf. umgerechnet werden
                        if (währung.ID == rw.ID)
                        {
                            // Same currency: subtracted unconverted.
                            FestbetragDifferenz -= r.Preisliste[Preisliste] * faktorLieferantenartikel / aufschlaegeBasis;

                            if (belegwährung.ID == rw.ID)
                                aufschlagBelegwährung -= r.Preisliste[Preisliste] * faktorLieferantenartikel / aufschlaegeBasis;
                            else
                                aufschlagBelegwährung -= r.Preisliste[Preisliste] * faktorLieferantenartikel * belegwährung.FremdwährungsKurs / (rw.FremdwährungsKurs * aufschlaegeBasis);
                        }
                        else
                        {
                            // Different currency: converted by the ratio of the two rates before
                            // it is subtracted.
                            FestbetragDifferenz -= r.Preisliste[Preisliste] * faktorLieferantenartikel * währung.FremdwährungsKurs / (rw.FremdwährungsKurs * aufschlaegeBasis);
                            if (belegwährung.ID == rw.ID)
                                aufschlagBelegwährung -= r.Preisliste[Preisliste] * faktorLieferantenartikel / aufschlaegeBasis;
                            else
                                aufschlagBelegwährung -= r.Preisliste[Preisliste] * faktorLieferantenartikel * belegwährung.FremdwährungsKurs / (rw.FremdwährungsKurs * aufschlaegeBasis);
                        }
                    }
                    else
                        if (r.RabattTyp == RabattTyp.RabattAbMenge)
                        prozentRabatt *= (1 - r.Preisliste[Preisliste] * 0.01m);
                }
            }

            #endregion

            #region wenn kein Rabatt, aufschlag UND kein selectiertes listview, dann keinen artikel gewählt.
            // Without a selected price and with no adjustment, the dialog reports no catalog
            // entry.
            if (this.lvPreise.SelectedItems.Count == 0 && FestbetragDifferenz == 0 && prozentRabatt == 1)
                gewählteStaffel = null;
            #endregion

            #region decimaltetxboxen beschreiben
            // The price in the document currency. Example: 100 at document rate 1.2 shows 120.
            tbEinzelpreis.Value = preis_zuRechnen * belegwährung.FremdwährungsKurs;
            tbAufschlag.Value = aufschlagBelegwährung;
            // Shows the net percentage. Example: factor 0.9 shows -10, and 1.045 shows 4.5.
            tbRabatt.Value = (prozentRabatt - 1) * 100;
            // The fixed adjustments apply before the percentage factor. Example: (100 + 5) × 0.9 =
            // 94.5.
            tbEndpreis.Value = (preis_zuRechnen * belegwährung.FremdwährungsKurs + aufschlagBelegwährung) * prozentRabatt;

            // Replaces the client-currency captions set in the constructor with the document
            // currency's code.
            laPreis.Text = belegwährung.WKZ;
            laAufschlag.Text = belegwährung.WKZ;
            laEndPreis.Text = belegwährung.WKZ;
            #endregion
            #region Textbox zum Endpreis pro VPE beschreiben
            // The extra label appears only when the selected price came from another supplier
            // article.
            if (varFaktorEkZuLager != 0)
            {
                string einheit;
                string position;
                string nummer;
                // The currency shown is the one chosen above, with the client currency as
                // fallback.
                string waehr = währung == null ? user.Mandant.Währung.WKZ : währung.WKZ;
                // Without a supplier article the unit is the purchase or sales unit of the base
                // article, marked "(EK)" or "(VK)" when both units are equal.
                if (lieferantenartikel == null)
                {
                    if (WindowsControlLibrary.Belege.BelegTypen.IsEinkaufbeleg(this.belegTyp))
                    {
                        einheit = artikel.BasisArtikel.EKEinheit;
                        if (artikel.BasisArtikel.EKEinheit == artikel.BasisArtikel.VKEinheit)
                            einheit = einheit + " " + Globalization.Sprachtools.Translate("(EK)");
                    }
                    else
                    {
                        einheit = artikel.BasisArtikel.VKEinheit;
                        if (artikel.BasisArtikel.EKEinheit == artikel.BasisArtikel.VKEinheit)
                            einheit = einheit + " " + Globalization.Sprachtools.Translate("(VK)");

                    }
                    position = Globalization.Sprachtools.Translate("Stammartikel");
                    nummer = artikel.Artikelnummer;
                }
                else
                {
                    einheit = lieferantenartikel.WaWiEinheit.Bezeichnung;
                    position = Globalization.Sprachtools.Translate("Lieferantenartikel");
                    nummer = lieferantenartikel.Bestellnummer;
                }
                string val;
                // Uses the unconverted price plus the fixed adjustments, scaled by the
                // supplier-article factor and the percentage factor, formatted with wnks.
                val = (varFaktorEkZuLager * (preis + FestbetragDifferenz) * prozentRabatt).ToString(this.wnks);
                lbEndpreisPro.Text = Globalization.Sprachtools.Translate("Endpreis pro {0} {1} {2}: {3} {4}", einheit, position, nummer, val, waehr);
                lbEndpreisPro.Visible = true;
            }
            else
                lbEndpreisPro.Visible = false;

            #endregion

            // getroffene wertberechnungen in die prozeduravariabeln speichern
            ep_ = decimal.Round(preis, 6);
            // These results are what the public properties return after the dialog closes.
            abzuschlagsfaktor_ = prozentRabatt;
            // Negated so that a net fixed discount comes out positive; both values are rounded to
            // six decimals with decimal.Round's default rounding.
            rAbs_ = decimal.Round((-FestbetragDifferenz), 6);
        }

        /// <summary>
        /// Aktualisiert die Anzeige des LVI anhand des zugehörigen Rabatts.
        /// </summary>
        /// <param name="LVI"></param>
        private void UpdateRabattLVI(ListViewItem LVI)
        {
            Rabatt r = LVI.Tag as Rabatt;

            // This overload shows only the article description, with no fallback to the article
            // group.
            LVI.SubItems[chArtikelWarengruppe.Index].Text = r.Artikelbezeichnung;

            // The catalog name and order number are shown when there is no partner or the partner
            // is a supplier.
            if (r.Katalogartikel != null && (geschäftspartner == null || (geschäftspartner != null && geschäftspartner is WaWi.Geschäftspartner.Lieferant)))
            {
                LVI.SubItems[chBezeichnung.Index].Text = r.Katalogartikel.Bezeichnung1;
                LVI.SubItems[chBezeichnung2.Index].Text = r.Katalogartikel.Bezeichnung2;
                LVI.SubItems[chBestellnummer.Index].Text = r.Katalogartikel.Bestellnummer;
            }
            else if (this.artikel != null)
            {
                // Otherwise the second description shows the dialog's own article description, not
                // one from the rule.
                LVI.SubItems[chBezeichnung2.Index].Text = this.artikel.Beschreibung;
            }

            if (r.Hersteller != null)
                LVI.SubItems[chHersteller.Index].Text = r.Hersteller.FirmBez1;
            LVI.SubItems[chKundeKundengruppe.Index].Text = r.Kundenbezeichnung;
            LVI.SubItems[chLieferant.Index].Text = r.Lieferantenbezeichnung;
            if (r.Projekt != null)
                LVI.SubItems[chProjekt.Index].Text = r.Projekt.Bezeichnung;
            // The quantity is formatted according to the rule type.
            LVI.SubItems[chMenge.Index].Text = Rabatt.MengeFormat(r.Menge, r.RabattTyp);

            // Returns null when the scheme ID is unknown, which leaves the column empty.
            Kalkulationsschema ksc = kscol.GetByID(r.KalkulationsschemaID);

            // Skips the scheme column when the item has fewer sub-items.
            if (LVI.SubItems.Count > chKalkschema.Index)
                LVI.SubItems[chKalkschema.Index].Text = ksc == null ? "" : ksc.Bezeichnung;

            // "Preis pro" and unit come from the rule's catalog entry, else from its mapped
            // catalog entry, else from the position's price unit and unit name.
            if (r.Katalogartikel != null)
            {
                LVI.SubItems[chPreisPro.Index].Text = " x " + WindowsControlLibrary.Misc.Format.NKSMinAnzeige(r.Katalogartikel.MengeProPreis);
                LVI.SubItems[chEinheit.Index].Text = r.Katalogartikel.WaWiEinheit.Bezeichnung;
            }
            else if (katalogartikelZuordnung.ContainsKey(r))
            {
                Lieferantenkatalog.Lieferantenkatalog lk = katalogartikelZuordnung[r];
                LVI.SubItems[chPreisPro.Index].Text = " x " + WindowsControlLibrary.Misc.Format.NKSMinAnzeige(lk.MengeProPreis);
                LVI.SubItems[chEinheit.Index].Text = lk.WaWiEinheit.Bezeichnung;
            }
            else
            {
                // Rules without any catalog entry show the position's values, since they price the
                // position's own article.
                LVI.SubItems[chPreisPro.Index].Text = " x " + WindowsControlLibrary.Misc.Format.NKSMinAnzeige(mengeProPreis);
                LVI.SubItems[chEinheit.Index].Text = einheitbezeichnung;
            }

            if (r.DateVon != null)
                LVI.SubItems[chVon.Index].Text = r.DateVon.Date.ToShortDateString();
            if (r.DateBis != null)
                LVI.SubItems[chBis.Index].Text = r.DateBis.Date.ToShortDateString();

            // The value comes from the field preisliste, which is why the initial fill uses this
            // overload.
            LVI.SubItems[chPreisRabatt.Index].Text = Rabatt.WertFormat(r.Preisliste[preisliste], r.RabattTyp, r.WährungID, r.NKSVerkauf, r.NKSEinkauf);
            LVI.SubItems[chBemerkung.Index].Text = r.Bemerkung;
        }

        /// <summary>
        /// Aktualisiert das LVI für eine entsprechende Preisliste.
        /// </summary>
        /// <param name="LVI"></param>
        /// <param name="Preisliste"></param>
        private void UpdateRabattLVI(ListViewItem LVI, int Preisliste)
        {
            // The price-list overload, used when FillListViews gets a list number of 0 or above.
            // It fills no catalog name columns.
            Rabatt r = LVI.Tag as Rabatt;

            // Ohne Artikelbezeichnung wird die Artikelgruppe angezeigt
            string abz = r.Artikelbezeichnung;
            // Rules without an article description show the full path of their article group.
            if (string.IsNullOrEmpty(abz) && r.Artikelgruppe != null && !string.IsNullOrEmpty(r.Artikelgruppe.FullPath))
                abz = r.Artikelgruppe.FullPath;
            LVI.SubItems[chArtikelWarengruppe.Index].Text = abz;

            if (r.Hersteller != null)
                LVI.SubItems[chHersteller.Index].Text = r.Hersteller.FirmBez1;
            LVI.SubItems[chKundeKundengruppe.Index].Text = r.Kundenbezeichnung;
            LVI.SubItems[chLieferant.Index].Text = r.Lieferantenbezeichnung;
            if (r.Projekt != null)
                LVI.SubItems[chProjekt.Index].Text = r.Projekt.Bezeichnung;
            LVI.SubItems[chMenge.Index].Text = Rabatt.MengeFormat(r.Menge, r.RabattTyp);

            // Unlike the other overload, it writes the scheme column without checking the sub-item
            // count.
            Kalkulationsschema ksc = kscol.GetByID(r.KalkulationsschemaID);
            LVI.SubItems[chKalkschema.Index].Text = ksc == null ? "" : ksc.Bezeichnung;

            if (r.Katalogartikel != null)
            {
                LVI.SubItems[chPreisPro.Index].Text = " x " + WindowsControlLibrary.Misc.Format.NKSMinAnzeige(r.Katalogartikel.MengeProPreis);
                LVI.SubItems[chEinheit.Index].Text = r.Katalogartikel.WaWiEinheit.Bezeichnung;
            }
            else if (katalogartikelZuordnung.ContainsKey(r))
            {
                Lieferantenkatalog.Lieferantenkatalog lk = katalogartikelZuordnung[r];
                LVI.SubItems[chPreisPro.Index].Text = " x " + WindowsControlLibrary.Misc.Format.NKSMinAnzeige(lk.MengeProPreis);
                LVI.SubItems[chEinheit.Index].Text = lk.WaWiEinheit.Bezeichnung;
            }
            else
            {
                LVI.SubItems[chPreisPro.Index].Text = " x " + WindowsControlLibrary.Misc.Format.NKSMinAnzeige(mengeProPreis);
                LVI.SubItems[chEinheit.Index].Text = einheitbezeichnung;
            }

            if (r.DateVon != null)
                LVI.SubItems[chVon.Index].Text = r.DateVon.Date.ToShortDateString();
            if (r.DateBis != null)
                LVI.SubItems[chBis.Index].Text = r.DateBis.Date.ToShortDateString();

            // The value is read from the list passed in, so the rows follow the price list chosen
            // in the combo.
            LVI.SubItems[chPreisRabatt.Index].Text = Rabatt.WertFormat(r.Preisliste[Preisliste], r.RabattTyp, r.WährungID, r.NKSVerkauf, r.NKSEinkauf);

            LVI.SubItems[chBemerkung.Index].Text = r.Bemerkung;
        }

        /// <summary>
        /// Schätzt den Preis
        /// </summary>
        private void WählePreis()
        {
            // Diese Prozedur wählt den Preis, der für die eingegebene Menge
            // gültig ist; gibt es keine Preise, werden die passenden
            // Auf- und Rabatte gewählt.
            #region Sortierfolge: gültigen FPAbMenge verwert_bar_, dann gültigen FPBisMenge, dann 0
            // kein Folgeartikel, Preisberechnung nach Menge
            // Sortierungsfolge herstellen
            lvPreise.SortBy(chMenge, false);
            // Selects the first row, then moves the selection one row on for each row whose range
            // does not fit. Example with menge 25 and mengeProPreis 1: "from 50" moves on, and
            // "from 20" stops. With no fixed prices at all, only the best surcharge and discount
            // are checked.
            if (lvPreise.Items.Count > 0)
            {// es kann nur mehr einen Preis geben, den wir wählen, und der ist oben bei dieser Sortierung
                lvPreise.Items[0].Selected = true;
                foreach (ListViewItem LVI in lvPreise.Items)
                {
                    // Menge einer Festpreisstaffel zu klein? nächste LVI
                    if (((Rabatt)LVI.Tag).RabattTyp == RabattTyp.FestpreisBisMenge && ((Rabatt)LVI.Tag).Menge * this.mengeProPreis < this.menge)
                    {
                        lvPreise.SelectNextItem();
                    }
                    // Menge ab einer Festpreisstaffel zu groß, nächste LVI
                    else if (((Rabatt)LVI.Tag).RabattTyp == RabattTyp.FestpreisAbMenge && ((Rabatt)LVI.Tag).Menge * this.mengeProPreis > this.menge)
                    {
                        lvPreise.SelectNextItem();
                    }
                    else
                        break;
                }
            }
            else
            {
                // Alternative: Gültige Auf- und Rabatte wählen
                AufschlägeRabatteSelektieren();
            }
            // After choosing a price, discount visibility follows the same rule as in the
            // constructor.
            if (this.artikel != null && this.artikel.BasisArtikel.PositionsRabatt || this.lieferantenartikel != null)
            {
                lvRabatte.EnsureSelected();
            }
            else
            {
                this.lvRabatte.Visible = false;
                this.laKeinRabattZulässig.BringToFront();
            }
            lvZuschläge.EnsureSelected();
            #endregion
        }

        #region VisualStudioDesigner
        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only a real dispose releases the components; the base class then does its own
            // cleanup.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PreisfindungsDialog));
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbRabatte = new WindowsControlLibrary.FocusableGroupBox();
            this.lvRabatte = new WindowsControlLibrary.SpecialControls.EditableListView();
            this.laKeinRabattZulässig = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirSplitter3 = new WindowsControlLibrary.BaseControls.ZephirSplitter();
            this.gbAufschläge = new WindowsControlLibrary.FocusableGroupBox();
            this.lvZuschläge = new WindowsControlLibrary.SpecialControls.EditableListView();
            this.zephirSplitter1 = new WindowsControlLibrary.BaseControls.ZephirSplitter();
            this.gbPreise = new WindowsControlLibrary.FocusableGroupBox();
            this.lvPreise = new WindowsControlLibrary.SpecialControls.EditableListView();
            this.chArtikelWarengruppe = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung2 = new System.Windows.Forms.ColumnHeader();
            this.chMenge = new System.Windows.Forms.ColumnHeader();
            this.chPreisPro = new System.Windows.Forms.ColumnHeader();
            this.chEinheit = new System.Windows.Forms.ColumnHeader();
            this.chPreisRabatt = new System.Windows.Forms.ColumnHeader();
            this.chBestellnummer = new System.Windows.Forms.ColumnHeader();
            this.chBemerkung = new System.Windows.Forms.ColumnHeader();
            this.chKundeKundengruppe = new System.Windows.Forms.ColumnHeader();
            this.chLieferant = new System.Windows.Forms.ColumnHeader();
            this.chHersteller = new System.Windows.Forms.ColumnHeader();
            this.chProjekt = new System.Windows.Forms.ColumnHeader();
            this.chVon = new System.Windows.Forms.ColumnHeader();
            this.chBis = new System.Windows.Forms.ColumnHeader();
            this.chKalkschema = new System.Windows.Forms.ColumnHeader();
            this.panel2 = new System.Windows.Forms.Panel();
            this.gbFooter = new System.Windows.Forms.GroupBox();
            this.chbxAllItems = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.laPreisliste = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobPreisliste = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbRabatt = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbAufschlag = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.laAufschlag = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbEinzelpreis = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbEndpreis = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.laEndPreis = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laPreis = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.chBetragRabatt = new System.Windows.Forms.ColumnHeader();
            this.chBetragAufschlag = new System.Windows.Forms.ColumnHeader();
            this.lbEndpreisPro = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.buttonPanel.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.gbRabatte.SuspendLayout();
            this.gbAufschläge.SuspendLayout();
            this.gbPreise.SuspendLayout();
            this.panel2.SuspendLayout();
            this.gbFooter.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(798, 8);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(710, 8);
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(0, 492);
            this.buttonPanel.Size = new System.Drawing.Size(884, 40);
            // 
            // panel3
            // 
            this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel3.Controls.Add(this.panel1);
            this.panel3.Controls.Add(this.panel2);
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(882, 489);
            this.panel3.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbRabatte);
            this.panel1.Controls.Add(this.zephirSplitter3);
            this.panel1.Controls.Add(this.gbAufschläge);
            this.panel1.Controls.Add(this.zephirSplitter1);
            this.panel1.Controls.Add(this.gbPreise);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(882, 421);
            this.panel1.TabIndex = 0;
            // 
            // gbRabatte
            // 
            this.gbRabatte.Controls.Add(this.lvRabatte);
            this.gbRabatte.Controls.Add(this.laKeinRabattZulässig);
            this.gbRabatte.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbRabatte.ForeColor = System.Drawing.Color.Black;
            this.gbRabatte.Location = new System.Drawing.Point(0, 286);
            this.gbRabatte.Name = "gbRabatte";
            this.gbRabatte.Size = new System.Drawing.Size(882, 135);
            this.gbRabatte.TabIndex = 2;
            this.gbRabatte.TabStop = false;
            this.gbRabatte.Text = "Rabatte";
            // 
            // lvRabatte
            // 
            this.lvRabatte.AllowColumnReorder = true;
            this.lvRabatte.BackColor = System.Drawing.SystemColors.Window;
            this.lvRabatte.CheckBoxes = true;
            this.lvRabatte.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvRabatte.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvRabatte.FullRowSelect = true;
            this.lvRabatte.GridLines = true;
            this.lvRabatte.HideSelection = false;
            this.lvRabatte.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.Bearbeiten;
            this.lvRabatte.Location = new System.Drawing.Point(3, 17);
            this.lvRabatte.MultiSelect = true;
            this.lvRabatte.Name = "lvRabatte";
            this.lvRabatte.Protected = false;
            this.lvRabatte.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.lvRabatte.RecoverConditions = new bool[] {
        false,
        false,
        false,
        false,
        false};
            this.lvRabatte.RecoverIndexes = new int[] {
        -1,
        -1};
            this.lvRabatte.RecoverText = "";
            this.lvRabatte.Size = new System.Drawing.Size(876, 115);
            this.lvRabatte.SpalteAnpassen = true;
            this.lvRabatte.SpaltenGeschützt = new int[0];
            this.lvRabatte.TabIndex = 0;
            this.lvRabatte.UseCompatibleStateImageBehavior = false;
            this.lvRabatte.View = System.Windows.Forms.View.Details;
            this.lvRabatte.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvRabatte_ItemLöschen);
            this.lvRabatte.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvRabatte_ItemChecked);
            // 
            // laKeinRabattZulässig
            // 
            this.laKeinRabattZulässig.Dock = System.Windows.Forms.DockStyle.Fill;
            this.laKeinRabattZulässig.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.laKeinRabattZulässig.Location = new System.Drawing.Point(3, 17);
            this.laKeinRabattZulässig.Name = "laKeinRabattZulässig";
            this.laKeinRabattZulässig.Size = new System.Drawing.Size(876, 115);
            this.laKeinRabattZulässig.TabIndex = 19;
            this.laKeinRabattZulässig.Text = resources.GetString("laKeinRabattZulässig.Text");
            this.laKeinRabattZulässig.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirSplitter3
            // 
            this.zephirSplitter3.Dock = System.Windows.Forms.DockStyle.Top;
            this.zephirSplitter3.Location = new System.Drawing.Point(0, 271);
            this.zephirSplitter3.MinExtra = 50;
            this.zephirSplitter3.MinSize = 50;
            this.zephirSplitter3.Name = "zephirSplitter3";
            this.zephirSplitter3.Size = new System.Drawing.Size(882, 15);
            this.zephirSplitter3.TabIndex = 4;
            this.zephirSplitter3.TabStop = false;
            // 
            // gbAufschläge
            // 
            this.gbAufschläge.Controls.Add(this.lvZuschläge);
            this.gbAufschläge.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbAufschläge.ForeColor = System.Drawing.Color.Black;
            this.gbAufschläge.Location = new System.Drawing.Point(0, 159);
            this.gbAufschläge.Name = "gbAufschläge";
            this.gbAufschläge.Size = new System.Drawing.Size(882, 112);
            this.gbAufschläge.TabIndex = 1;
            this.gbAufschläge.TabStop = false;
            this.gbAufschläge.Text = "Aufschläge";
            // 
            // lvZuschläge
            // 
            this.lvZuschläge.AllowColumnReorder = true;
            this.lvZuschläge.BackColor = System.Drawing.SystemColors.Window;
            this.lvZuschläge.CheckBoxes = true;
            this.lvZuschläge.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvZuschläge.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvZuschläge.FullRowSelect = true;
            this.lvZuschläge.GridLines = true;
            this.lvZuschläge.HideSelection = false;
            this.lvZuschläge.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.Bearbeiten;
            this.lvZuschläge.Location = new System.Drawing.Point(3, 17);
            this.lvZuschläge.MultiSelect = true;
            this.lvZuschläge.Name = "lvZuschläge";
            this.lvZuschläge.Protected = false;
            this.lvZuschläge.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.lvZuschläge.RecoverConditions = new bool[] {
        false,
        false,
        false,
        false,
        false};
            this.lvZuschläge.RecoverIndexes = new int[] {
        -1,
        -1};
            this.lvZuschläge.RecoverText = "";
            this.lvZuschläge.Size = new System.Drawing.Size(876, 92);
            this.lvZuschläge.SpalteAnpassen = true;
            this.lvZuschläge.SpaltenGeschützt = new int[0];
            this.lvZuschläge.TabIndex = 0;
            this.lvZuschläge.UseCompatibleStateImageBehavior = false;
            this.lvZuschläge.View = System.Windows.Forms.View.Details;
            this.lvZuschläge.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvZuschläge_ItemLöschen);
            this.lvZuschläge.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvZuschläge_ItemChecked);
            // 
            // zephirSplitter1
            // 
            this.zephirSplitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.zephirSplitter1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.zephirSplitter1.Location = new System.Drawing.Point(0, 144);
            this.zephirSplitter1.MinExtra = 50;
            this.zephirSplitter1.MinSize = 50;
            this.zephirSplitter1.Name = "zephirSplitter1";
            this.zephirSplitter1.Size = new System.Drawing.Size(882, 15);
            this.zephirSplitter1.TabIndex = 3;
            this.zephirSplitter1.TabStop = false;
            // 
            // gbPreise
            // 
            this.gbPreise.Controls.Add(this.lvPreise);
            this.gbPreise.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbPreise.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.gbPreise.ForeColor = System.Drawing.Color.Black;
            this.gbPreise.Location = new System.Drawing.Point(0, 0);
            this.gbPreise.Name = "gbPreise";
            this.gbPreise.Size = new System.Drawing.Size(882, 144);
            this.gbPreise.TabIndex = 0;
            this.gbPreise.TabStop = false;
            this.gbPreise.Text = "Preise";
            // 
            // lvPreise
            // 
            this.lvPreise.AllowColumnReorder = true;
            this.lvPreise.BackColor = System.Drawing.SystemColors.Window;
            this.lvPreise.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chArtikelWarengruppe,
            this.chBezeichnung,
            this.chBezeichnung2,
            this.chMenge,
            this.chPreisPro,
            this.chEinheit,
            this.chPreisRabatt,
            this.chBestellnummer,
            this.chBemerkung,
            this.chKundeKundengruppe,
            this.chLieferant,
            this.chHersteller,
            this.chProjekt,
            this.chVon,
            this.chBis,
            this.chKalkschema});
            this.lvPreise.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvPreise.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvPreise.FullRowSelect = true;
            this.lvPreise.GridLines = true;
            this.lvPreise.HideSelection = false;
            this.lvPreise.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.Bearbeiten;
            this.lvPreise.Location = new System.Drawing.Point(3, 17);
            this.lvPreise.MultiSelect = true;
            this.lvPreise.Name = "lvPreise";
            this.lvPreise.Protected = false;
            this.lvPreise.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.lvPreise.RecoverConditions = new bool[] {
        false,
        false,
        false,
        false,
        false};
            this.lvPreise.RecoverIndexes = new int[] {
        -1,
        -1};
            this.lvPreise.RecoverText = "";
            this.lvPreise.Size = new System.Drawing.Size(876, 124);
            this.lvPreise.SpalteAnpassen = true;
            this.lvPreise.SpaltenGeschützt = new int[16];
            this.lvPreise.TabIndex = 0;
            this.lvPreise.UseCompatibleStateImageBehavior = false;
            this.lvPreise.View = System.Windows.Forms.View.Details;
            this.lvPreise.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvPreise_ItemLöschen);
            this.lvPreise.SelectedIndexChanged += new System.EventHandler(this.lvPreise_SelectedIndexChanged);
            // 
            // chArtikelWarengruppe
            // 
            this.chArtikelWarengruppe.Text = "Artikel / -gruppe";
            this.chArtikelWarengruppe.Width = 116;
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Katalogartikel";
            this.chBezeichnung.Width = 115;
            // 
            // chBezeichnung2
            // 
            this.chBezeichnung2.Text = "Bez. 2";
            this.chBezeichnung2.Width = 80;
            // 
            // chMenge
            // 
            this.chMenge.Text = "Menge";
            this.chMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chMenge.Width = 69;
            // 
            // chPreisPro
            // 
            this.chPreisPro.Text = "Preis pro";
            this.chPreisPro.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chPreisPro.Width = 70;
            // 
            // chEinheit
            // 
            this.chEinheit.Text = "Einheit";
            this.chEinheit.Width = 100;
            // 
            // chPreisRabatt
            // 
            this.chPreisRabatt.Text = "Preis";
            this.chPreisRabatt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chPreisRabatt.Width = 65;
            // 
            // chBestellnummer
            // 
            this.chBestellnummer.Text = "Bestellnr.";
            // 
            // chBemerkung
            // 
            this.chBemerkung.Text = "Bemerkung";
            this.chBemerkung.Width = 86;
            // 
            // chKundeKundengruppe
            // 
            this.chKundeKundengruppe.Text = "Kunde / -gruppe";
            this.chKundeKundengruppe.Width = 117;
            // 
            // chLieferant
            // 
            this.chLieferant.Text = "Lieferant";
            // 
            // chHersteller
            // 
            this.chHersteller.Text = "Hersteller";
            this.chHersteller.Width = 70;
            // 
            // chProjekt
            // 
            this.chProjekt.Text = "Projekt";
            // 
            // chVon
            // 
            this.chVon.Text = "Von";
            // 
            // chBis
            // 
            this.chBis.Text = "Bis";
            // 
            // chKalkschema
            // 
            this.chKalkschema.Text = "Kalkulationsschema";
            this.chKalkschema.Width = 120;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.gbFooter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 421);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(882, 68);
            this.panel2.TabIndex = 0;
            // 
            // gbFooter
            // 
            this.gbFooter.Controls.Add(this.chbxAllItems);
            this.gbFooter.Controls.Add(this.laPreisliste);
            this.gbFooter.Controls.Add(this.cobPreisliste);
            this.gbFooter.Controls.Add(this.label4);
            this.gbFooter.Controls.Add(this.label3);
            this.gbFooter.Controls.Add(this.label2);
            this.gbFooter.Controls.Add(this.label1);
            this.gbFooter.Controls.Add(this.tbRabatt);
            this.gbFooter.Controls.Add(this.tbAufschlag);
            this.gbFooter.Controls.Add(this.laAufschlag);
            this.gbFooter.Controls.Add(this.tbEinzelpreis);
            this.gbFooter.Controls.Add(this.tbEndpreis);
            this.gbFooter.Controls.Add(this.laEndPreis);
            this.gbFooter.Controls.Add(this.label5);
            this.gbFooter.Controls.Add(this.laPreis);
            this.gbFooter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbFooter.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.gbFooter.Location = new System.Drawing.Point(0, 0);
            this.gbFooter.Name = "gbFooter";
            this.gbFooter.Size = new System.Drawing.Size(882, 68);
            this.gbFooter.TabIndex = 0;
            this.gbFooter.TabStop = false;
            // 
            // chbxAllItems
            // 
            this.chbxAllItems.AutoSize = true;
            this.chbxAllItems.Location = new System.Drawing.Point(668, 36);
            this.chbxAllItems.Name = "chbxAllItems";
            this.chbxAllItems.Size = new System.Drawing.Size(199, 19);
            this.chbxAllItems.TabIndex = 21;
            this.chbxAllItems.Text = "Auch ungültige Preise anzeigen";
            this.chbxAllItems.UseVisualStyleBackColor = true;
            // 
            // laPreisliste
            // 
            this.laPreisliste.AutoSize = true;
            this.laPreisliste.Location = new System.Drawing.Point(529, 16);
            this.laPreisliste.Name = "laPreisliste";
            this.laPreisliste.Size = new System.Drawing.Size(59, 15);
            this.laPreisliste.TabIndex = 20;
            this.laPreisliste.Text = "Preisliste";
            this.laPreisliste.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobPreisliste
            // 
            this.cobPreisliste.BackColor = System.Drawing.SystemColors.Window;
            this.cobPreisliste.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobPreisliste.DropDownWidth = 140;
            this.cobPreisliste.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cobPreisliste.Location = new System.Drawing.Point(532, 34);
            this.cobPreisliste.Name = "cobPreisliste";
            this.cobPreisliste.SelectedID = 0;
            this.cobPreisliste.Size = new System.Drawing.Size(120, 23);
            this.cobPreisliste.TabIndex = 19;
            this.cobPreisliste.SelectedIndexChanged += new System.EventHandler(this.cobPreisliste_SelectedIndexChanged);
            this.cobPreisliste.LostFocus += new System.EventHandler(this.cobPreisliste_LostFocus);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(409, 16);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(57, 15);
            this.label4.TabIndex = 3;
            this.label4.Text = "Endpreis";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(269, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(127, 15);
            this.label3.TabIndex = 2;
            this.label3.Text = "Aufschlag/Rabatt in %";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(126, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(127, 15);
            this.label2.TabIndex = 1;
            this.label2.Text = "Aufschlag/Rabatt abs.";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(8, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(36, 15);
            this.label1.TabIndex = 0;
            this.label1.Text = "Preis";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbRabatt
            // 
            this.tbRabatt.BackColor = System.Drawing.Color.Beige;
            this.tbRabatt.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbRabatt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbRabatt.Location = new System.Drawing.Point(270, 36);
            this.tbRabatt.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbRabatt.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbRabatt.Name = "tbRabatt";
            this.tbRabatt.Protected = true;
            this.tbRabatt.ReadOnly = true;
            this.tbRabatt.Size = new System.Drawing.Size(88, 21);
            this.tbRabatt.TabIndex = 9;
            this.tbRabatt.TabStop = false;
            this.tbRabatt.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbAufschlag
            // 
            this.tbAufschlag.BackColor = System.Drawing.Color.Beige;
            this.tbAufschlag.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbAufschlag.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbAufschlag.Location = new System.Drawing.Point(126, 36);
            this.tbAufschlag.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbAufschlag.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbAufschlag.Name = "tbAufschlag";
            this.tbAufschlag.Protected = true;
            this.tbAufschlag.ReadOnly = true;
            this.tbAufschlag.Size = new System.Drawing.Size(96, 21);
            this.tbAufschlag.TabIndex = 7;
            this.tbAufschlag.TabStop = false;
            this.tbAufschlag.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // laAufschlag
            // 
            this.laAufschlag.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.laAufschlag.Location = new System.Drawing.Point(226, 36);
            this.laAufschlag.Name = "laAufschlag";
            this.laAufschlag.Size = new System.Drawing.Size(32, 21);
            this.laAufschlag.TabIndex = 8;
            this.laAufschlag.Text = "?";
            this.laAufschlag.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbEinzelpreis
            // 
            this.tbEinzelpreis.BackColor = System.Drawing.Color.Beige;
            this.tbEinzelpreis.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbEinzelpreis.Location = new System.Drawing.Point(8, 36);
            this.tbEinzelpreis.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.tbEinzelpreis.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
            this.tbEinzelpreis.Name = "tbEinzelpreis";
            this.tbEinzelpreis.Protected = true;
            this.tbEinzelpreis.ReadOnly = true;
            this.tbEinzelpreis.Size = new System.Drawing.Size(88, 21);
            this.tbEinzelpreis.TabIndex = 4;
            this.tbEinzelpreis.TabStop = false;
            this.tbEinzelpreis.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbEndpreis
            // 
            this.tbEndpreis.BackColor = System.Drawing.Color.Beige;
            this.tbEndpreis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbEndpreis.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbEndpreis.Location = new System.Drawing.Point(409, 36);
            this.tbEndpreis.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.tbEndpreis.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
            this.tbEndpreis.Name = "tbEndpreis";
            this.tbEndpreis.Protected = true;
            this.tbEndpreis.ReadOnly = true;
            this.tbEndpreis.Size = new System.Drawing.Size(88, 21);
            this.tbEndpreis.TabIndex = 12;
            this.tbEndpreis.TabStop = false;
            this.tbEndpreis.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // laEndPreis
            // 
            this.laEndPreis.Location = new System.Drawing.Point(501, 36);
            this.laEndPreis.Name = "laEndPreis";
            this.laEndPreis.Size = new System.Drawing.Size(36, 21);
            this.laEndPreis.TabIndex = 13;
            this.laEndPreis.Text = "?";
            this.laEndPreis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(358, 36);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(16, 21);
            this.label5.TabIndex = 10;
            this.label5.Text = "%";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laPreis
            // 
            this.laPreis.Location = new System.Drawing.Point(100, 36);
            this.laPreis.Name = "laPreis";
            this.laPreis.Size = new System.Drawing.Size(32, 21);
            this.laPreis.TabIndex = 5;
            this.laPreis.Text = "?";
            this.laPreis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chBetragRabatt
            // 
            this.chBetragRabatt.Text = "Betrag";
            this.chBetragRabatt.Width = 70;
            // 
            // chBetragAufschlag
            // 
            this.chBetragAufschlag.Text = "Betrag";
            this.chBetragAufschlag.Width = 70;
            // 
            // lbEndpreisPro
            // 
            this.lbEndpreisPro.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))));
            this.lbEndpreisPro.AutoSize = true;
            this.lbEndpreisPro.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lbEndpreisPro.Location = new System.Drawing.Point(10, 503);
            this.lbEndpreisPro.Name = "lbEndpreisPro";
            this.lbEndpreisPro.Size = new System.Drawing.Size(78, 15);
            this.lbEndpreisPro.TabIndex = 21;
            this.lbEndpreisPro.Text = "Endpreis pro";
            this.lbEndpreisPro.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbEndpreisPro.Visible = false;
            // 
            // PreisfindungsDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(884, 532);
            this.Controls.Add(this.lbEndpreisPro);
            this.Controls.Add(this.panel3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MinimumSize = new System.Drawing.Size(900, 570);
            this.Name = "PreisfindungsDialog";
            this.Text = "Verfügbare Staffelpreise, Rabatte und Aufschläge";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PreisfindungsDialog_FormClosing);
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.panel3, 0);
            this.Controls.SetChildIndex(this.lbEndpreisPro, 0);
            this.buttonPanel.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.gbRabatte.ResumeLayout(false);
            this.gbAufschläge.ResumeLayout(false);
            this.gbPreise.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.gbFooter.ResumeLayout(false);
            this.gbFooter.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion


        #endregion
        #endregion

        #region Events

        /// <summary>
        /// Einmaliger OnShow.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PreisfindungsDialog_Shown(object sender, EventArgs e)
        {
            // Runs only on the first Shown event, even if the form is shown again.
            if (this.not_shown)
            {
                this.not_shown = false;

                lvPreise.Focus();

                #region die Auswahl aufheben, wenn kein günstigster Preis gefunden wurde.

                // If the fill found no cheapest eligible price, any selection is dropped, so
                // PreisBerechnen falls back to the article's own price.
                if (lviPreiseNiedrigsterPreis == null)
                {
                    this.lvPreise.SelectedItems.ClearALL();
                }

                #endregion
            }
        }

        /// <summary>
        /// Event bzgl. der aktivierung des chbxAllItems.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chbxAllItems_CheckedChanged(object sender, EventArgs e)
        {
            // Follows the checkbox at once; the combo handler reads this field when it refills.
            alleRabatte = this.chbxAllItems.Checked;

            // The first switch-on in a dialog that started without invalid rules shows only the
            // hint and does not refill. Every later change, and every switch-off, refills through
            // the combo handler.
            if (alleRabatte && !this.msgBox && !this.alleRabatte_Init)
            {
                MessageBox.Show(WindowsControlLibrary.Base.ZephirBaseForm4.MainWindow, Globalization.Sprachtools.Translate("Die ungültigen Preise werden erst nach dem Schließen und\r\nerneuten Öffnen dieses Fensters angezeigt."), Globalization.Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);

                this.msgBox = true;
            }
            else
                cobPreisliste_SelectedIndexChanged(null,null);
        }

        /// <summary>
        /// Event bzgl. des cobPreisliste LostFocus.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cobPreisliste_LostFocus(object sender, EventArgs e)
        {
            // Recomputes with the list now chosen in the combo.
            PreisBerechnen();
        }

        /// <summary>
        /// Event bzgl. des SelectedIndexChanged der ZephirComboBox cobPreisliste.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cobPreisliste_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // All three lists are emptied first, so the complete fill below starts with no
            // selected price and adds every eligible surcharge and discount.
            lvPreise.Items.Clear();
            lvRabatte.Items.Clear();
            lvZuschläge.Items.Clear();
            // Combo index i above 0 stands for list i-1; otherwise AktPreisliste is used. This
            // checks Visible, while PreisBerechnen() checks Enabled.
            FillListViews(this.cobPreisliste.Visible && this.cobPreisliste.SelectedIndex > 0 ? this.cobPreisliste.SelectedIndex - 1 : this.AktPreisliste, alleRabatte, true);
            // WählePreis picks the price row for the entered quantity before the recomputation.
            WählePreis(); PreisBerechnen(
                this.cobPreisliste.Visible && this.cobPreisliste.SelectedIndex > 0 ? this.cobPreisliste.SelectedIndex - 1 : this.AktPreisliste);
        }
               
        /// <summary>
        /// SubEvent bzgl. des EditableListView lvPreise.ItemLöschen.
        /// angehängt an das eigtl. ItemLöschen Event, vorher wurde dort die Ausführung der entsprechenden Tätigkeit an den Parent weitergegeben.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvPreise_ItemLöschen(object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e)
        {
            // Deletion is passed on to ItemLöschen for this list.
            ItemLöschen(lvPreise);
        }

        /// <summary>
        /// Event bzgl. des SelectedIndexChanged vom lvPreise.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvPreise_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // On the requirement-list path, a new selection refills only the lower lists, keeping
            // rows of the selected price's supplier. lvPreise is left alone, so its selection
            // survives.
            if (this.bedarfsliste && this.lvPreise.SelectedItems.Count > 0)
                this.FillListViews(-1, alleRabatte, false); // 4. Param auf false, da sonst bei jeder selektion wieder ein update fabriziert wird, doch es geht hier um Rabatt und Aufschläge und nicht der Preisberechnung

            // Picks and checks the best surcharge and discount for the newly selected price.
            if (lvPreise.SelectedItems.Count != 0)
                AufschlägeRabatteSelektieren();

            PreisBerechnen();
        }

        /// <summary>
        /// Event bzgl. itemchecked event des lvRabatte.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvRabatte_ItemChecked(object sender, System.Windows.Forms.ItemCheckedEventArgs e)
        {
            // lvRabatte.ItemChecked löst die Preisberechnung aus, deshalb hier false wenn nicht sichtbar oder gesamte Preisberechnung nicht wirklich fertig
            if (IsLoading || !lvRabatte.Visible || !this.lvRabatte_ItemChecked_Enabled) return;
            // Recomputes with the current checks.
            PreisBerechnen();
        }

        /// <summary>
        /// SubEvent bzgl. des EditableListView lvRabatte.ItemLöschen.
        /// angehängt an das eigtl. ItemLöschen Event, vorher wurde dort die Ausführung der entsprechenden Tätigkeit an den Parent weitergegeben.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvRabatte_ItemLöschen(object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e)
        {
            ItemLöschen(lvRabatte);
        }

        /// <summary>
        /// Event bzgl. itemchecked event des lvZuschläge.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvZuschläge_ItemChecked(object sender, System.Windows.Forms.ItemCheckedEventArgs e)
        {
            // Same guard as lvRabatte_ItemChecked: no recomputation while loading, while the list
            // is hidden or while a fill has switched the events off.
            if (IsLoading || !lvZuschläge.Visible || !this.lvZuschläge_ItemChecked_Enabled) return;
            PreisBerechnen();
        }

        /// <summary>
        /// SubEvent bzgl. des EditableListView lvZuschläge.ItemLöschen.
        /// angehängt an das eigtl. ItemLöschen Event, vorher wurde dort die Ausführung der entsprechenden Tätigkeit an den Parent weitergegeben.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvZuschläge_ItemLöschen(object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e)
        {
            ItemLöschen(lvZuschläge);
        }

        /// <summary>
        /// Saves the column layout of all three lists after the base closing logic.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);

            this.lvPreise.SaveListViewColumns();
            this.lvRabatte.SaveListViewColumns();
            this.lvZuschläge.SaveListViewColumns();
        }

        private void PreisfindungsDialog_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Stores the inverse of the checkbox, matching how the constructor reads the setting.
            user.SetBoolValue(typeof(PreisfindungsDialog), "WaWi/Artikel/Ungueltige Preise ausblenden", !this.chbxAllItems.Checked);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Escape closes the dialog with Cancel; returning true stops further handling of the
            // key.
            if (keyData == Keys.Escape)
            {
                this.DialogResult = DialogResult.Cancel;

                Close();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

    }
}
