/*
 * Shows a WinForms list in which the user picks article single objects, container objects or
 * container carriers and sets the amount to move or assign for each. Every row keeps a
 * BewegungsMengeObjekt in its Tag with the rest amount and the chosen movement amount. The
 * property getters read those tags back to build object lists and totals. The constructor builds
 * the columns, the hidden inline editors and the handlers, and Init(artpos, gebindepos, modus,
 * selectable) then fixes the positions and the GebindeModus and fills the rows. For
 * serial-numbered articles the user ticks rows; otherwise the amount is typed into an overlaid
 * DecimalTextBox and checked against the row's rest amount, and MengeGeändert reports each
 * accepted change.
 */
using WindowsControlLibrary;
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Linq;

using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
using WaWi.Belege;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary.SpecialControls;
using WaWi.Belege.Serials;

using DatabaseLibrary;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.ZephirEinrichtung;
using DatabaseLibrary.Base;

namespace WaWi.Artikel.Gebindeverwaltung
{
    public class GebindeauswahlListView : EditableListView
    {
        /// <summary>
        /// Separator placed before the clipboard and selection entries; ContextMenu_Popup shows it
        /// only while the paste entry is enabled.
        /// </summary>
        private MenuItem miSep = new MenuItem("-");
        private List<BewegungsMengeObjekt> überführungsObjektMengen = new List<BewegungsMengeObjekt>();
        /// <summary>
        /// Article of artikelPosition, read once in Init(artpos, ...) and used only to decide the
        /// seriennummer flag.
        /// </summary>
        private Artikelstamm.Artikel aktArtikel = null;
        private IArtikelPosition artikelPosition = null;
        private IArtikelPosition gebindePosition = null;
        /// <summary>
        /// Decides in LadeLagerEinzelobjekte which objects become rows and how the two amount
        /// columns are labelled.
        /// </summary>
        private GebindeModus modus;
        /// <summary>
        /// Chooses which branch ecBewegungseinheit_Suchen2 takes when it fills the unit dialog with
        /// purchase and sales units.
        /// </summary>
        private bool istEinkauf = false;
        private bool istBeistellung = false;
        /// <summary>
        /// True when the article's base article uses SerienNrVerw.LagerPlusVerkauf; it switches the
        /// list between checkbox selection and typed amounts.
        /// </summary>
        private bool seriennummer = false;
        /// <summary>
        /// Background for a chosen amount cell, and in Gebinde mode for rows whose free capacity
        /// covers the requested amount; ItemUncheckColor marks the opposite case.
        /// </summary>
        private Color ItemCheckColor = Color.FromArgb(255, 128, 255, 128);
        private Color ItemUncheckColor = Color.LightSalmon;        
        /// <summary>
        /// Gates the inline amount and unit editors; OnItemActivate and
        /// UpdateEinheitenControlLocation do nothing while it is false.
        /// </summary>
        private bool enableTextBox = true;
        /// <summary>
        /// When true, every amount cell starts in ItemUncheckColor after each fill.
        /// </summary>
        private bool selectable = false;

        /// <summary>
        /// Inline editor laid over the chMengeBewegung cell of the selected row; it stays hidden
        /// until a row is activated.
        /// </summary>
        private DecimalTextBox dtbBewegungsmenge;
        /// <summary>
        /// Unit picker laid over the chEinheit cell next to the amount editor; it is shown and
        /// hidden together with dtbBewegungsmenge.
        /// </summary>
        private EinheitenPicker2 ecBewegungseinheit;
        /// <summary>
        /// Index of the row being edited, stored on activation. Validation writes back to this row
        /// even if the selection has moved in the meantime.
        /// </summary>
        private int lastSelectedIndex;
        private MenuItem miInsertFromClipboard;
        private MenuItem miAlleMarkieren;
        private MenuItem miMarkierungUmkehren;
        /// <summary>
        /// Raised with null event args after a tick changes an amount and after a typed amount is
        /// accepted or clamped.
        /// </summary>
        public event EventHandler MengeGeändert;
        /// <summary>
        /// Raised on every selection change, but only once a gebindePosition is set, so owners can
        /// follow the chosen container object.
        /// </summary>
        public event EventHandler GebindeObjektAuswahlGeändert;

        private IContainer components;
        public ColumnHeader chArtikelnummer;
        public ColumnHeader chArtikelBezeichnung;
        public ColumnHeader chGebindeBezeichnung;

        public ColumnHeader chRestMenge;
        public ColumnHeader chMengeBewegung;
        public ColumnHeader chLagerplatzID;

        public ColumnHeader chGebindenummer;
        public ColumnHeader chEinheit;
        public ColumnHeader chTyp;

        public ColumnHeader chSeriennummer;
        public ColumnHeader chChargennummer;

        public ColumnHeader chZeichnungsnummer;


        /// <summary>
        /// Order matters: Init() creates the columns that every insert and fill method indexes by
        /// chX.Index.
        /// </summary>
        public GebindeauswahlListView()
        {
            InitializeComponent();
            Init();
        }       

        /// <summary>
        /// Call after construction to bind the list to an article position and a container
        /// position. If either is null, nothing changes and the list is not filled.
        /// </summary>
        public void Init(IArtikelPosition artpos, IArtikelPosition gebindepos, GebindeModus modus, bool selectable)
        {
            if (artpos == null || gebindepos == null)
                return;

            this.artikelPosition = artpos;
            this.gebindePosition = gebindepos;
            this.modus = modus;

            if (artikelPosition != null)
                aktArtikel = artikelPosition.Artikel;

            // Checkboxes and the text box exclude each other: selectable with serial numbers gives
            // ticks only, selectable without them gives typed amounts only, and not selectable
            // gives neither.
            seriennummer = aktArtikel != null && (aktArtikel.BasisArtikel.SerienNrVerw == Artikelstamm.SerienNrVerw.LagerPlusVerkauf) ? true : false;
            base.CheckBoxes = selectable && seriennummer;
            enableTextBox = selectable && !seriennummer;
            this.selectable = selectable;

            // Called a second time here because seriennummer is known only now; the menu entries
            // it adds depend on that flag.
            ContextMenuFestlegen();

            // Fills the rows at once, so the mode and flags above must be set first.
            FillListView();
        }

        /// <summary>
        /// Sets up the list itself. Without a current user it returns before any column, editor or
        /// handler exists.
        /// </summary>
        public void Init()
        {
            if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
                return;

            SpaltenFestlegen();
            ContextMenuFestlegen();

            base.AllowColumnReorder = true;
            base.FullRowSelect = true;
            this.GridLines = true;
            base.HideSelection = false;
            base.ItemActivateAktion = ItemActivateAktion.Bearbeiten;
            base.UseCompatibleStateImageBehavior = false;
            base.View = System.Windows.Forms.View.Details;

            // Both editors are created hidden and added as child controls, so they can be moved
            // over a row's cells later without being rebuilt.
            dtbBewegungsmenge = new DecimalTextBox();
            dtbBewegungsmenge.Hide();

            this.Controls.Add(dtbBewegungsmenge);

            ecBewegungseinheit = new EinheitenPicker2();
            ecBewegungseinheit.Hide();
            ecBewegungseinheit.LagerModus = false;
            // The unit picker asks for its dialog contents through Suchen2, which
            // ecBewegungseinheit_Suchen2 answers from artikelPosition.
            ecBewegungseinheit.Suchen2 += new EinheitenPicker2.SuchenEventHandler(ecBewegungseinheit_Suchen2);

            this.Controls.Add(ecBewegungseinheit);

            // Both editors share one validation routine, so leaving either one checks the typed
            // amount against the edited row.
            dtbBewegungsmenge.Validating += new System.ComponentModel.CancelEventHandler(ecBewegungsmenge_Validating);
            dtbBewegungsmenge.KeyDown += new System.Windows.Forms.KeyEventHandler(ecBewegungsmenge_KeyDown);
            ecBewegungseinheit.Validating += new System.ComponentModel.CancelEventHandler(ecBewegungseinheit_Validating);
            // Scrolling moves the rows under the editors, so their position is worked out again on
            // every scroll.
            base.IsScrolled += new global::WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView.ScrollEventHandler(MaterialEntnahmeMengenListView_IsScrolled);

            SelectedIndexChanged += new EventHandler(GebindeauswahlListView_SelectedIndexChanged);            
            // User.Current is non-null here because of the guard at the top of this method.
            base.Load_CustomSortColumn(WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung, true);
        }

        public void InitAlleGebindeobjekte()
        {
            FillAlleGebindeobjekte();
        }

        public void InitGebindeobjekte(List<Gebindeträger> collection)
        {
            FillGebindeobjekte(collection);
        }

        /// <summary>
        /// This runs from the constructor through Init, before Init(artpos, ...) sets seriennummer.
        /// On that path the flag is still false, so the clipboard and select-all entries are not
        /// added. Init(artpos, ...) calls it again once the flag is set, and the entries are
        /// created only once.
        /// </summary>
        private void ContextMenuFestlegen()
        {
            // The null check on miInsertFromClipboard lets repeated calls add the entries and the
            // Popup handler only once.
            if (seriennummer && miInsertFromClipboard == null)
            {
                ContextMenu.MenuItems.Add(miSep);
                miInsertFromClipboard = new MenuItem(Sprachtools.Translate("Einfügen"), new EventHandler(miInsertFromClipboard_Click));
                miInsertFromClipboard.Shortcut = Shortcut.ShiftIns;

                miAlleMarkieren = new MenuItem(Sprachtools.Translate("Alle auswählen"), new EventHandler(miAlleMarkieren_Click));
                miMarkierungUmkehren = new MenuItem(Sprachtools.Translate("Auswahl umkehren"), new System.EventHandler(miMarkierungUmkehren_Click));

                ContextMenu.MenuItems.Add(miInsertFromClipboard);
                ContextMenu.MenuItems.Add(miAlleMarkieren);
                ContextMenu.MenuItems.Add(miMarkierungUmkehren);

                // The paste entry starts hidden and disabled; ContextMenu_Popup turns it on only
                // when the list has rows.
                miSep.Visible = false;
                miInsertFromClipboard.Visible = false;
                miInsertFromClipboard.Enabled = false;    

                ContextMenu.Popup += new EventHandler(ContextMenu_Popup);
            }
        }

        /// <summary>
        /// Creates the twelve columns. Their display order comes from the AddRange call below, not
        /// from the order in which they are created.
        /// </summary>
        private void SpaltenFestlegen()
        {
            this.chArtikelnummer = new System.Windows.Forms.ColumnHeader();
            this.chArtikelBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chGebindeBezeichnung = new System.Windows.Forms.ColumnHeader();

            this.chGebindenummer = new System.Windows.Forms.ColumnHeader();
            this.chLagerplatzID = new System.Windows.Forms.ColumnHeader();

            this.chRestMenge = new System.Windows.Forms.ColumnHeader();
            this.chMengeBewegung = new System.Windows.Forms.ColumnHeader();

            this.chEinheit = new System.Windows.Forms.ColumnHeader();
            this.chTyp = new System.Windows.Forms.ColumnHeader();

            this.chSeriennummer = new System.Windows.Forms.ColumnHeader();
            this.chChargennummer = new System.Windows.Forms.ColumnHeader();
            this.chZeichnungsnummer = new System.Windows.Forms.ColumnHeader();

            chArtikelnummer.Text = Sprachtools.Translate("Artikelnr.");
            chArtikelnummer.Width = 100;
            chArtikelnummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;

            chGebindeBezeichnung.Text = Sprachtools.Translate("Gebindebezeichnung");
            chGebindeBezeichnung.Width = 100;
            chGebindeBezeichnung.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;

            chArtikelBezeichnung.Text = Sprachtools.Translate("Artikelbezeichnung");
            chArtikelBezeichnung.Width = 100;
            chArtikelBezeichnung.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;

            chGebindenummer.Text = Sprachtools.Translate("Gebindenummer");
            chGebindenummer.Width = 100;
            chGebindenummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;

            chLagerplatzID.Text = Sprachtools.Translate("Lager");
            chLagerplatzID.Width = 100;
            chLagerplatzID.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;

            chRestMenge.Text = Sprachtools.Translate("Restmenge");
            chRestMenge.Width = 100;
            chRestMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;

            // No width is set here; UpdateEinheitenControlLocation later sets this column's width
            // to the width of the amount editor.
            chMengeBewegung.Text = Sprachtools.Translate("Menge"); 
            chMengeBewegung.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;

            chEinheit.Text = Sprachtools.Translate("Einheit"); 
            chEinheit.Width = 75;
            chEinheit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;

            chTyp.Text = Sprachtools.Translate("Typ");
            chTyp.Width = 120;
            chTyp.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;

            chSeriennummer.Text = Sprachtools.Translate("Seriennr.");
            chSeriennummer.Width = 120;
            chSeriennummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;

            chChargennummer.Text = Sprachtools.Translate("Chargennr.");
            chChargennummer.Width = 120;
            chChargennummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;

            chZeichnungsnummer.Text = Sprachtools.Translate("Zeichnungsnr.");
            chZeichnungsnummer.Width = 120;
            chZeichnungsnummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;

            // Each header's Index is its position in this array, so the column-type table below
            // can only be filled after this call.
            Columns.AddRange(new ColumnHeader[] 
            {  
                this.chArtikelnummer,                
                this.chGebindenummer,
                this.chArtikelBezeichnung,
                this.chGebindeBezeichnung,
                this.chLagerplatzID,                

                this.chRestMenge,
                this.chSeriennummer,
                this.chChargennummer,
                this.chZeichnungsnummer,
                this.chMengeBewegung,

                this.chEinheit, 
                this.chTyp,        
            });

            // Indexing by chX.Index keeps each type tied to its column even if the AddRange order
            // changes.
            ZephirColumnTypes[] columnTypes = new ZephirColumnTypes[Columns.Count];
            columnTypes[chArtikelnummer.Index]     = ZephirColumnTypes.Text;
            columnTypes[chArtikelBezeichnung.Index]     = ZephirColumnTypes.Integer;            
            columnTypes[chLagerplatzID.Index]     = ZephirColumnTypes.Laguage;
            columnTypes[chGebindenummer.Index]     = ZephirColumnTypes.Text;
            columnTypes[chGebindeBezeichnung.Index]     = ZephirColumnTypes.Integer; 
                        
            columnTypes[chRestMenge.Index]     = ZephirColumnTypes.Decimal;
            columnTypes[chMengeBewegung.Index]     = ZephirColumnTypes.Decimal; 
                        
            columnTypes[chEinheit.Index]     = ZephirColumnTypes.Einheit;
            columnTypes[chTyp.Index]     = ZephirColumnTypes.Integer;      
      
            columnTypes[chSeriennummer.Index] = ZephirColumnTypes.Text;
            columnTypes[chChargennummer.Index] = ZephirColumnTypes.Text;
            columnTypes[chZeichnungsnummer.Index] = ZephirColumnTypes.Text;
            
            SetColumnTypes(columnTypes);         
            // Runs after SetColumnTypes so the base list view takes the columns together with
            // their types.
            base.SetListViewColumns();
        }

        /// <summary>
        /// Rows counted as moved. In serial mode these are rows with a positive amount, and only
        /// while at least one single object counts as ticked. Otherwise every row whose Tag is a
        /// BewegungsMengeObjekt is included, whatever its amount.
        /// </summary>
        internal List<BewegungsMengeObjekt> BetroffeneBewegungsMengeObjekte
        {
            get
            {
                List<BewegungsMengeObjekt> bewegungsMengeObjekte = new List<BewegungsMengeObjekt>();
                if (seriennummer)
                {
                    // Without any counted single object this returns an empty list, even if some
                    // rows hold an amount.
                    if (NummernObjekteAngehakt)
                    {
                        foreach (BewegungsMengeObjekt bMengeObjekt in AusgewählteBewegungsMengeObjekte)
                            bewegungsMengeObjekte.Add(bMengeObjekt);
                    }
                }
                else
                {
                    // In non-serial mode amounts of zero are included as well; the totals below
                    // simply add nothing for them.
                    foreach (ListViewItem item in this.Items)
                    {
                        if (ItemIstBewegungsMengeObjekt(item))
                            bewegungsMengeObjekte.Add(GetBewegungsMengeObjektAusItem(item));
                    }
                }

                return bewegungsMengeObjekte;
            }
        }

        /// <summary>
        /// Single objects behind the counted rows, chosen the same way as
        /// BetroffeneBewegungsMengeObjekte. Summary rows without a PositionEinzelObjekt never
        /// appear here.
        /// </summary>
        public List<IPositionsEinzelObjekt> BetroffeneEinzelobjekte
        {
            get
            {
                List<IPositionsEinzelObjekt> objekte = new List<IPositionsEinzelObjekt>();
                if (seriennummer)
                {
                    if (NummernObjekteAngehakt)
                    {
                        foreach (IPositionsEinzelObjekt einzelobjekt in AusgewählteEinzelobjekte)
                            objekte.Add(einzelobjekt);
                    }
                }
                else
                {
                    foreach (ListViewItem item in this.Items)
                    {
                        if (ItemIstIPositionsEinzelobjekt(item))
                            objekte.Add(GetIPositionsEinzelObjektAusItem(item));
                    }
                }

                return objekte;
            }
        }

        /// <summary>
        /// Sum of MengeBewegung over BetroffeneBewegungsMengeObjekte. For example, rows with 2 and
        /// 3.5 give 5.5, and an empty set gives 0.
        /// </summary>
        public decimal ÜbertragungsMenge
        {
            get
            {
                decimal menge = 0;
                foreach (BewegungsMengeObjekt eckdaten in BetroffeneBewegungsMengeObjekte)
                    menge += eckdaten.MengeBewegung;                

                return menge;
            }
        }

        /// <summary>
        /// Sum of RestMenge over the same rows as ÜbertragungsMenge. In serial mode that set holds
        /// only rows with a positive amount, so unticked rows add nothing to the maximum.
        /// </summary>
        public decimal MaxÜbertragungsMenge
        {
            get
            {
                decimal maxmenge = 0;
                foreach (BewegungsMengeObjekt eckdaten in BetroffeneBewegungsMengeObjekte)
                    maxmenge += eckdaten.RestMenge;                

                return maxmenge;
            }
        }

        /// <summary>
        /// Rows whose MengeBewegung is above zero; rows with zero or a negative amount and rows
        /// without a tag are skipped. Each row's Tag must be a BewegungsMengeObjekt or null,
        /// because it is cast directly.
        /// </summary>
        internal List<BewegungsMengeObjekt> AusgewählteBewegungsMengeObjekte
        {
            get
            {
                List<BewegungsMengeObjekt> bewegungsMengeObjekte = new List<BewegungsMengeObjekt>();
                foreach (ListViewItem item in this.Items)
                {
                    BewegungsMengeObjekt bMengeObjekt = GetBewegungsMengeObjektAusItem(item);
                    if (bMengeObjekt == null || bMengeObjekt.MengeBewegung <= 0)
                        continue;

                    bewegungsMengeObjekte.Add(bMengeObjekt);
                }
                return bewegungsMengeObjekte;
            }
        }

        /// <summary>
        /// Includes every row that has a single object. When checkboxes are shown, only ticked
        /// rows are included.
        /// </summary>
        public List<IPositionsEinzelObjekt> AusgewählteEinzelobjekte
        {
            get
            {
                List<IPositionsEinzelObjekt> objekte = new List<IPositionsEinzelObjekt>();
                foreach (ListViewItem item in this.Items)
                {
                    IPositionsEinzelObjekt einzelobjekt = GetIPositionsEinzelObjektAusItem(item);
                    if (einzelobjekt == null || (CheckBoxes && !item.Checked))
                        continue;

                    objekte.Add(einzelobjekt);
                }
                return objekte;
            }
        }

        /// <summary>
        /// True as soon as any row counted by AusgewählteEinzelobjekte has a single object.
        /// </summary>
        public bool NummernObjekteAngehakt 
        { 
            get
            {                
                return (AusgewählteEinzelobjekte.Count > 0) ? true : false;                
            }
        }

        /// <summary>
        /// Like ItemIstBewegungsMengeObjekt, but also false while the columns do not yet exist, and
        /// it reads the tag through the direct cast.
        /// </summary>
        private bool ItemIstIBewegungsMengeObjekt(ListViewItem item)
        {
            if ((item == null) || (chMengeBewegung == null))
                return false;

            if (GetBewegungsMengeObjektAusItem(item) == null)
                return false;

            return true;
        }

        /// <summary>
        /// A row counts as a single object only if its BewegungsMengeObjekt refers to a
        /// PositionEinzelObjekt, which the summary and carrier rows leave unset.
        /// </summary>
        private bool ItemIstIPositionsEinzelobjekt(ListViewItem item)
        {
            if ((item == null) || (chMengeBewegung == null))
                return false;

            BewegungsMengeObjekt eckdaten = GetBewegungsMengeObjektAusItem(item);
            if (eckdaten == null)
                return false;

            return (eckdaten.PositionEinzelObjekt != null) ? true : false;            
        }

        /// <summary>
        /// Clears the list and loads it again for the current positions and mode.
        /// </summary>
        public void Aktualisieren()
        {
            FillListView();
        }        

        /// <summary>
        /// Loads the rows for the current mode. Both positions must be set, otherwise the list is
        /// left as it is.
        /// </summary>
        public void LadeLagerEinzelobjekte()
        {
            if (artikelPosition == null || gebindePosition == null)
                return;

            Items.Clear();

            // Artikel mode lists only the article's single objects that no container object of
            // gebindePosition holds yet, matched by BestellungArtikelObjektID. For example, with
            // objects A and B and B already in a container, only A is listed.
            if (modus == GebindeModus.Artikel)
            {
                //SERIENNUMMERN PLATZIEREN
                List<IPositionsEinzelObjekt> objekte = new List<IPositionsEinzelObjekt>();

                foreach (IPositionsEinzelObjekt einzelobjekt in artikelPosition.EinzelObjekte)
                {                    
                    bool found_gebindeartikelobjekt = false;

                    // The break below leaves only the innermost loop; the remaining container
                    // objects are still loaded and searched.
                    foreach (IPositionsEinzelObjekt gebindeartikelobjekt in gebindePosition.EinzelObjekte)
                    {
                        List<IPositionsEinzelObjekt> artikelObjekte = gebindeartikelobjekt.LadeArtikelObjekteAusGebindeObjekt(artikelPosition);                                                                                    
                        foreach (IPositionsEinzelObjekt artikelObjekt in artikelObjekte)
                        {
                           if (artikelObjekt.BestellungArtikelObjektID == einzelobjekt.BestellungArtikelObjektID)
                           {
                               found_gebindeartikelobjekt = true;
                               break;
                           }                            
                        }
                    }

                    //Falls kein Gegenstück im bereits zugeordneten Gebindematerial gefunden, so Auswahl aus den restlichen Lagergebinden möglich
                    if (!found_gebindeartikelobjekt)
                        objekte.Add(einzelobjekt);
                }

                // Inserted in batches with optimiert true; FillListView follows this with
                // Items.ShowAddedListViewItems.
                foreach (IPositionsEinzelObjekt einzelobjekt in objekte)
                    InsertArtikelObjekt(artikelPosition, einzelobjekt, true);
            }
            else if (modus == GebindeModus.Gebinde)
            {
                // Container rows carry capacities rather than amounts to type in, so the editor
                // and checkboxes are switched off and the two amount columns are renamed.
                enableTextBox = false;
                this.CheckBoxes = false;
                this.chRestMenge.Text = Sprachtools.Translate("Gesamtkapazität");
                this.chMengeBewegung.Text = Sprachtools.Translate("Freie Kapazität");
                foreach (IPositionsEinzelObjekt gebindeobjekt in gebindePosition.EinzelObjekte)
                {
                    InsertGebindeObjekt(gebindeobjekt, true);
                }
            }
            else if (modus == GebindeModus.GebindeArtikel)
            {
                this.chRestMenge.Text = Sprachtools.Translate("Zugeordnete Menge");
                this.chMengeBewegung.Text = Sprachtools.Translate("Menge");
            }
        }                  

        /// <summary>
        /// Adds one summary row when exactly one of the two positions is set; with both set or both
        /// null nothing is added. The row has no PositionEinzelObjekt, so the single-object lists
        /// skip it.
        /// </summary>
        public void InsertBewegungsMengeObjekt()
        {
            if (artikelPosition == null && gebindePosition == null)
                return;

            if (gebindePosition != null && artikelPosition == null)
            {
                BewegungsMengeObjekt eckdaten = new BewegungsMengeObjekt();
                eckdaten.PositionID = gebindePosition.ID;
                eckdaten.ArtikelNummer = gebindePosition.ArtikelNummer;
                eckdaten.Bezeichnung = gebindePosition.Bezeichnung1;
                // A container position on its own counts as a rest amount of 1 in the standard
                // unit.
                eckdaten.RestMenge = 1;
                eckdaten.Einheit = WaWiEinheit.StandardEinheit;
                eckdaten.SerienNummer = string.Empty;
                eckdaten.ChargenNummer = string.Empty;
                eckdaten.ZeichnungsNummer = string.Empty;

                ListViewItem item = new ListViewItem(new string[Columns.Count]);
                item.SubItems[chArtikelnummer.Index].Text = eckdaten.ArtikelNummer;
                item.SubItems[chGebindeBezeichnung.Index].Text = eckdaten.Bezeichnung;
                item.SubItems[chRestMenge.Index].Text = eckdaten.RestMenge.ToString("n4");
                item.SubItems[chMengeBewegung.Index].Text = eckdaten.MengeBewegung.ToString("n4");
                item.SubItems[chEinheit.Index].Text = eckdaten.Einheit.Bezeichnung;
                item.SubItems[chChargennummer.Index].Text = eckdaten.ChargenNummer;
                item.SubItems[chSeriennummer.Index].Text = eckdaten.SerienNummer;                
                item.SubItems[chZeichnungsnummer.Index].Text = eckdaten.ZeichnungsNummer;
                item.SubItems[chTyp.Index].Text = eckdaten.Typ;
                item.Tag = eckdaten;

                // Added with AddOptimiert, so the caller must follow it with
                // Items.ShowAddedListViewItems before the row is shown.
                Items.AddOptimiert(item);
            }
            else if (gebindePosition == null && artikelPosition != null)
            {
                BewegungsMengeObjekt eckdaten = new BewegungsMengeObjekt();
                eckdaten.PositionID = artikelPosition.ID;
                eckdaten.ArtikelNummer = artikelPosition.ArtikelNummer;
                eckdaten.Bezeichnung = artikelPosition.Bezeichnung1;
                // An article position on its own offers its full position amount in the base
                // article's purchase unit.
                eckdaten.RestMenge = artikelPosition.Menge;
                eckdaten.Einheit = artikelPosition.BasisArtikel.EkEinheit;
                eckdaten.SerienNummer = string.Empty;
                eckdaten.ChargenNummer = string.Empty;
                eckdaten.ZeichnungsNummer = string.Empty;

                ListViewItem item = new ListViewItem(new string[Columns.Count]);
                item.SubItems[chArtikelnummer.Index].Text = eckdaten.ArtikelNummer;
                item.SubItems[chGebindeBezeichnung.Index].Text = eckdaten.Bezeichnung;
                item.SubItems[chRestMenge.Index].Text = eckdaten.RestMenge.ToString("n4");
                item.SubItems[chMengeBewegung.Index].Text = eckdaten.MengeBewegung.ToString("n4");
                item.SubItems[chEinheit.Index].Text = eckdaten.Einheit.Bezeichnung;
                item.SubItems[chChargennummer.Index].Text = eckdaten.ChargenNummer;
                item.SubItems[chSeriennummer.Index].Text = eckdaten.SerienNummer;                
                item.SubItems[chZeichnungsnummer.Index].Text = eckdaten.ZeichnungsNummer;
                item.SubItems[chTyp.Index].Text = eckdaten.Typ;
                item.Tag = eckdaten;

                Items.AddOptimiert(item);
            }
        }

        /// <summary>
        /// Adds a row for one container object, showing its total capacity and its free capacity.
        /// The object must belong to a Gebinde position, and artikelPosition must be set and must
        /// not itself be a container position.
        /// </summary>
        public void InsertGebindeObjekt(IPositionsEinzelObjekt gebindeobjekt, bool optimiert)
        {
            if (gebindePosition == null || gebindeobjekt == null || gebindeobjekt.Position.PositionsTyp != PositionsTyp.Gebinde || artikelPosition == null || artikelPosition.Positionstyp == PositionsTyp.Gebinde)
                return;

            // Only the first definition found for this pairing of article and container article is
            // used; with none found, no row is added.
            List<Gebindedefinition> gebindedefList = Gebindedefinition.GetGebindeDefinitionenArtikelGebindeArtikel(this.artikelPosition.ArtikelID, this.gebindePosition.ArtikelID);
            if (gebindedefList.Count == 0)
                return;

            Gebindedefinition gebinde = gebindedefList[0];
            decimal belegtemenge = GebindeBestellungArtikelObjektZuordnung.GetGebindeObjektBelegteMenge(gebindeobjekt.BestellungArtikelObjektID);

            BewegungsMengeObjekt eckdaten = new BewegungsMengeObjekt();
            eckdaten.PositionID = gebindePosition.ID;
            eckdaten.PositionEinzelObjekt = gebindeobjekt;
            eckdaten.ArtikelNummer = gebindeobjekt.Artikel.Artikelnummer;
            eckdaten.Bezeichnung = gebindeobjekt.Bezeichnung;
            eckdaten.RestMenge = gebinde.Kapazität;
            // Free capacity is the capacity minus the amount already assigned, for example 10 − 4
            // = 6. MarkiereGebindeObjekte compares this value with a requested amount.
            eckdaten.MengeBewegung = gebinde.Kapazität - belegtemenge;
            eckdaten.Einheit = artikelPosition.Artikel.BasisArtikel.EkEinheit;
            eckdaten.SerienNummer = gebindeobjekt.Serial;
            eckdaten.ChargenNummer = gebindeobjekt.Charge;
            eckdaten.ZeichnungsNummer = gebindeobjekt.Zeichnungsnummer;
            
            ListViewItem item = new ListViewItem(new string[Columns.Count]);
            item.SubItems[chArtikelnummer.Index].Text = eckdaten.ArtikelNummer;
            item.SubItems[chGebindeBezeichnung.Index].Text = eckdaten.Bezeichnung;
            item.SubItems[chRestMenge.Index].Text = eckdaten.RestMenge.ToString("n4");
            item.SubItems[chMengeBewegung.Index].Text = eckdaten.MengeBewegung.ToString("n4");
            item.SubItems[chEinheit.Index].Text = eckdaten.Einheit.Bezeichnung;
            item.SubItems[chChargennummer.Index].Text = eckdaten.ChargenNummer;
            item.SubItems[chSeriennummer.Index].Text = eckdaten.SerienNummer;            
            item.SubItems[chZeichnungsnummer.Index].Text = eckdaten.ZeichnungsNummer;
            item.SubItems[chTyp.Index].Text = eckdaten.Typ;
            item.Tag = eckdaten;
            // With item style on, the cell colours set by CheckItem are not shown; container rows
            // are coloured as whole rows by MarkiereGebindeObjekte instead.
            item.UseItemStyleForSubItems = true;

            // Grey depends on the object's own RestMenge, not on the free capacity worked out
            // above.
            if (gebindeobjekt.RestMenge <= 0)
                item.ForeColor = Color.Gray;

            // With optimiert true the row is added in a batch; with false it is added at once,
            // then the list takes focus and the new row is selected.
            if (optimiert)
                Items.AddOptimiert(item);
            else
            {
                Items.Add(item);
                this.Focus();
                item.Selected = true;
            }
        }

        /// <summary>
        /// Adds a row for one article single object. The object's position must be an Artikel
        /// position; otherwise nothing is added.
        /// </summary>
        public void InsertArtikelObjekt(IArtikelPosition artikelposition, IPositionsEinzelObjekt artikelobjekt, bool optimiert)
        {
            if (artikelposition == null || artikelobjekt == null || artikelobjekt.Position.PositionsTyp != PositionsTyp.Artikel)
                return;

            BewegungsMengeObjekt eckdaten = new BewegungsMengeObjekt();
            eckdaten.PositionID = artikelposition.ID;            
            eckdaten.PositionEinzelObjekt = artikelobjekt;            
            eckdaten.ArtikelNummer = artikelobjekt.Artikel.Artikelnummer;
            eckdaten.Bezeichnung = artikelobjekt.Bezeichnung;                

            // This reads the artikelPosition field, not the parameter. With the field set, Artikel
            // mode shows the object's RestMenge and other modes show its Menge; with the field
            // null the value is 0. For example, in GebindeArtikel mode an object with Menge 3
            // shows 3 under "Zugeordnete Menge".
            eckdaten.RestMenge = (artikelPosition != null) ? (modus == GebindeModus.Artikel) ? artikelobjekt.RestMenge : artikelobjekt.Menge : 0;
            // With the field set, the amount starts at 0 and is chosen by ticking or typing; with
            // no field it starts at the object's full RestMenge.
            eckdaten.MengeBewegung = (artikelPosition != null) ? 0 : artikelobjekt.RestMenge;                

            eckdaten.Einheit = artikelobjekt.Artikel.BasisArtikel.EkEinheit;
            eckdaten.SerienNummer = artikelobjekt.Serial;
            eckdaten.ChargenNummer = artikelobjekt.Charge;
            eckdaten.ZeichnungsNummer = artikelobjekt.Zeichnungsnummer;

            ListViewItem item = new ListViewItem(new string[Columns.Count]);
            item.SubItems[chArtikelnummer.Index].Text = eckdaten.ArtikelNummer;
            item.SubItems[chGebindeBezeichnung.Index].Text = eckdaten.Bezeichnung;
            item.SubItems[chRestMenge.Index].Text = eckdaten.RestMenge.ToString("n4");
            item.SubItems[chMengeBewegung.Index].Text = eckdaten.MengeBewegung.ToString("n4");
            item.SubItems[chEinheit.Index].Text = eckdaten.Einheit.Bezeichnung;
            item.SubItems[chChargennummer.Index].Text = eckdaten.ChargenNummer;
            item.SubItems[chSeriennummer.Index].Text = eckdaten.SerienNummer;            
            item.SubItems[chZeichnungsnummer.Index].Text = eckdaten.ZeichnungsNummer;
            item.SubItems[chTyp.Index].Text = eckdaten.Typ;
            item.Tag = eckdaten;

            // Item style is off so that the amount cell can carry its own CheckItem colour.
            // Used-up objects switch it back on, so the whole row turns grey and the cell colours
            // are not shown.
            item.UseItemStyleForSubItems = false;
            if (artikelobjekt.RestMenge <= 0)
            {
                item.ForeColor = Color.Gray;
                item.UseItemStyleForSubItems = true;
            }

            if (optimiert)
                Items.AddOptimiert(item);
            else
            {
                Items.Add(item);
                this.Focus();
                item.Selected = true;
            }
        }

        /// <summary>
        /// Replaces the list with the article objects held by one container object. Outside
        /// GebindeArtikel mode the call changes nothing; with a null object or no artikelPosition
        /// the list is left empty.
        /// </summary>
        public void InsertArtikelObjekteFürGebindeObjekt(IPositionsEinzelObjekt gebindeobjekt)
        {
            if (modus != GebindeModus.GebindeArtikel)
                return;

            // The list is emptied before the null checks, so passing null clears any rows shown
            // for an earlier container.
            Empty();

            if (gebindeobjekt == null || artikelPosition == null)
                return;

            this.BeginUpdate();
            foreach (IPositionsEinzelObjekt artikelobjekt in gebindeobjekt.LadeArtikelObjekteAusGebindeObjekt(this.artikelPosition))
                InsertArtikelObjekt(artikelPosition, artikelobjekt, true);

            Items.ShowAddedListViewItems();
            this.EndUpdate();

            // Cell colours are set after EndUpdate, once the batched rows exist as Items.
            if (selectable)
            {
                foreach (ListViewItem item in this.Items)
                {
                    CheckItem(item, false);                   
                }
            }
        }

        /// <summary>
        /// Removes only the first selected row; with no selection the call does nothing.
        /// </summary>
        public void RemoveBewegungsMengeObjekt()
        {            
            if (SelectedItems.Count <= 0)
                return;            

            Items.Remove(SelectedItems[0]);
        }

        /// <summary>
        /// Full reload: empty the list, add rows in batches while updates are suspended, show the
        /// batch, then colour the amount cells when selectable.
        /// </summary>
        public void FillListView()
        {
            Empty();

            this.BeginUpdate();

            LadeLagerEinzelobjekte();

            Items.ShowAddedListViewItems();
            this.EndUpdate();

            if (selectable)
            {
                foreach (ListViewItem item in this.Items)
                    CheckItem(item, false); 
            }
        }

        /// <summary>
        /// The rows come through AddRange, so this path needs no ShowAddedListViewItems.
        /// </summary>
        public void FillAlleGebindeobjekte()
        {            
            this.BeginUpdate();
            Empty();

            LadeAlleGebindeobjekte();
            this.EndUpdate();
        }

        /// <summary>
        /// Shows one row per container carrier. The row tags carry no PositionEinzelObjekt, so
        /// these rows never count as single objects.
        /// </summary>
        public void FillGebindeobjekte(List<Gebindeträger> collection)
        {
            this.BeginUpdate();
            Empty();            

            ListViewItem[] items = new ListViewItem[collection.Count];
            int i = 0;
            foreach (Gebindeträger gt in collection)
            {          
                ListViewItem item = new ListViewItem(new string[Columns.Count]);

                BewegungsMengeObjekt eckdaten = new BewegungsMengeObjekt
                {
                    ArtikelNummer = gt.GebindeträgerArtikel.Artikelnummer,
                    Bezeichnung = gt.GebindeträgerArtikel.Bezeichnung,
                    RestMenge = gt.Menge,
                    Einheit = WaWiEinheit.StandardEinheit,
                    SerienNummer = "",
                    ChargenNummer = "",
                    ZeichnungsNummer = string.Empty
                };           

                item.SubItems[chGebindenummer.Index].Text = gt.GebindeträgerArtikel.Nummer;                
                // Each carrier article must have at least one entry in LagerEinzelObjekte; the
                // first entry's storage place names the storage location shown.
                item.SubItems[chLagerplatzID.Index].Text = gt.GebindeträgerArtikel.LagerEinzelObjekte[0].Lagerplatz.Bezeichnung;
                item.SubItems[chGebindeBezeichnung.Index].Text = gt.Beschreibung;
                // Written with Convert.ToString in the current culture, unlike the "n4" format
                // used by the insert methods.
                item.SubItems[chRestMenge.Index].Text = Convert.ToString(gt.Menge);
                item.SubItems[chArtikelBezeichnung.Index].Text = gt.GebindeträgerArtikel.Bezeichnung;
                item.SubItems[chArtikelnummer.Index].Text = gt.GebindeträgerArtikel.Artikelnummer;
                item.SubItems[chSeriennummer.Index].Text = "";
                item.SubItems[chChargennummer.Index].Text = "";
                item.Tag = eckdaten;

                items[i++] = item;
            }
            this.Items.AddRange(items);
            this.EndUpdate();
        }

        /// <summary>
        /// Loads every container with its storage area name, variant number and name, and the
        /// serial and batch numbers of that variant's single objects. Containers without a storage
        /// place are shown as 'Kein Lager'.
        /// </summary>
        private void LadeAlleGebindeobjekte()
        {
            // The LEFT JOINs keep containers that have no place, area, variant or single object.
            // The join on lagereinzelobjekte returns one row per single object of the variant, so
            // one container can fill several rows.
            ZephirDataTable rs = new ZephirDataTable(WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung, "SELECT g.*, IFNULL(lb.aBez,'Kein Lager') AS Lagername, v.aArtikelNummer, v.aBez, leo.aSeriennummer, leo.aChargennummer FROM gebinde g LEFT JOIN lagerplatz lp ON IFNULL(g.LagerPlatzID, 0) = lp.LagerPlatzID LEFT JOIN lagerbereich lb ON lp.LagerbereichID = lb.LagerBereichID LEFT JOIN varianten v ON g.VariantenID = v.VariantenID LEFT JOIN lagereinzelobjekte leo ON v.VariantenID = leo.VariantenID");

            // The array is sized by RowCount, and the First/EOF/Next loop fills it in one pass.
            ListViewItem[] items = new ListViewItem[rs.RowCount];

            int i = 0;
            rs.First();
            while (!rs.EOF)
            {
                BewegungsMengeObjekt eckdaten = new BewegungsMengeObjekt
                {
                    ArtikelNummer = rs.GetString("aArtikelnummer"),
                    Bezeichnung = rs.GetString("aBez"),
                    RestMenge = rs.GetDecimal("fpMenge"),
                    Einheit = WaWiEinheit.StandardEinheit,
                    SerienNummer = rs.GetString("aSeriennummer"),
                    ChargenNummer = rs.GetString("aChargennummer"),
                    ZeichnungsNummer = string.Empty
                };

                ListViewItem item = new ListViewItem(new string[Columns.Count]);
                item.SubItems[chGebindenummer.Index].Text = rs.GetString("aGebindenummer");
                item.SubItems[chLagerplatzID.Index].Text = rs.GetString("Lagername");
                item.SubItems[chGebindeBezeichnung.Index].Text = rs.GetString("aBezeichnung");
                item.SubItems[chRestMenge.Index].Text = rs.GetDecimal("fpMenge").ToString();
                item.SubItems[chArtikelBezeichnung.Index].Text = rs.GetString("aBez");
                item.SubItems[chArtikelnummer.Index].Text = rs.GetString("aArtikelnummer");
                item.SubItems[chSeriennummer.Index].Text = rs.GetString("aSeriennummer");
                item.SubItems[chChargennummer.Index].Text = rs.GetString("aChargennummer");
                item.Tag = eckdaten;
                items[i++] = item;
                rs.Next();
            }

            this.Items.AddRange(items);
        }

        /// <summary>
        /// Ctrl+V runs the paste handler whether or not the list has focus; a second key
        /// combination does so only while the list is focused. Both are reported as handled even
        /// when the paste handler returns early.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if ((Focused && keyData == (Keys.LButton | Keys.MButton | Keys.Back | Keys.Space | Keys.Shift)) || keyData == (Keys.V | Keys.Control))
            {
                miInsertFromClipboard_Click(null, null);
                return true;  // indicate that you handled this keystroke
            }

            // Call the base class
            return base.ProcessCmdKey(ref msg, keyData);
        }   

        /// <summary>
        /// Places the amount and unit editors over their cells in the selected row. Each x is the
        /// sum of the widths of the columns shown to the left of the target, in display order,
        /// minus the horizontal scroll offset. For example, widths 100, 100 and 120 before the
        /// amount column, scrolled by 40, give x = 280.
        /// </summary>
        private void UpdateEinheitenControlLocation()
        {
            if (!enableTextBox || SelectedItems.Count == 0)
                return;

            int x = 0;
            int y = 0;
            // GetColumnOrder gives the display order, so the editors stay over the right cells
            // after the user reorders the columns.
            int[] columndisplayindices = GetColumnOrder();
            for (int i = 0; i < Columns.Count; i++)
            {
                if (Columns[columndisplayindices[i]] == chMengeBewegung)
                    break;

                x += Columns[columndisplayindices[i]].Width;
            }

            x -= ScrollBarOffsetX();
            y = SelectedItems[0].Bounds.Y;

            dtbBewegungsmenge.Location = new Point(x, y);
            // The column width is set from the editor width, not the other way round, so the
            // amount and unit columns always match their editors.
            chMengeBewegung.Width = dtbBewegungsmenge.Width;
            dtbBewegungsmenge.Height = ItemHeight;

            x = 0;
            for (int i = 0; i < Columns.Count; i++)
            {
                if (Columns[columndisplayindices[i]] == chEinheit)
                    break;

                x += Columns[columndisplayindices[i]].Width;
            }

            x -= ScrollBarOffsetX();
            ecBewegungseinheit.Location = new Point(x, y);
            chEinheit.Width = ecBewegungseinheit.Width;
            ecBewegungseinheit.Height = ItemHeight;
        }

        /// <summary>
        /// While a column is being resized, the editors are moved and any typed value is committed,
        /// so no edit is lost while the layout changes.
        /// </summary>
        protected override void OnHeaderTracking()
        {
            base.OnHeaderTracking();

            UpdateEinheitenControlLocation();

            dtbBewegungsmenge.ValidateAndAcceptChanges();
            ecBewegungseinheit.ValidateAndAcceptChanges();
        }

        protected override void OnColumnOrderChanged()
        {
            base.OnColumnOrderChanged();

            UpdateEinheitenControlLocation();
        }

        /// <summary>
        /// Opens the inline editors on the selected row. They stay closed when the list is
        /// protected, when typing is disabled, or when the row's single object has no rest amount
        /// left.
        /// </summary>
        protected override void OnItemActivate(EventArgs e)
        {
            base.OnItemActivate(e);

            if (!ItemAusgewählt() || Protected || !enableTextBox)
                return;

            BewegungsMengeObjekt eckdaten = (BewegungsMengeObjekt)SelectedItems[0].Tag;
            if (eckdaten.PositionEinzelObjekt != null && eckdaten.PositionEinzelObjekt.RestMenge <= 0)
                return;

            this.Controls.Add(dtbBewegungsmenge);
            this.Controls.Add(ecBewegungseinheit);

            UpdateEinheitenControlLocation();

            // The row index is stored before the editor gets focus, so the later validation writes
            // back to this row.
            lastSelectedIndex = SelectedIndices[0];
            dtbBewegungsmenge.Show();
            ecBewegungseinheit.Show();

            dtbBewegungsmenge.Value = GetAusgewählteEntnahmemenge();
            ecBewegungseinheit.SetzeEinheit(GetAusgewählteEntnahmeEinheit());

            dtbBewegungsmenge.Focus();
        }

        /// <summary>
        /// Colours only the amount cell: true gives ItemCheckColor, false gives ItemUncheckColor.
        /// The colour is visible only on rows whose UseItemStyleForSubItems is false.
        /// </summary>
        private void CheckItem(ListViewItem item, bool farbe)
        {
            if (item != null)
                item.SubItems[chMengeBewegung.Index].BackColor = (farbe) ? ItemCheckColor : ItemUncheckColor;
        }

        private decimal GetAusgewählteEntnahmemenge()
        {
            if (!ItemAusgewählt())
                return 0;

            BewegungsMengeObjekt entnahmeeckdaten = (BewegungsMengeObjekt)SelectedItems[0].Tag;
            return entnahmeeckdaten.MengeBewegung;
        }

        private WaWiEinheit GetAusgewählteEntnahmeEinheit()
        {
            if (!ItemAusgewählt())
                return null;
            
            BewegungsMengeObjekt entnahmeeckdaten = (BewegungsMengeObjekt)SelectedItems[0].Tag;
            return entnahmeeckdaten.Einheit;            
        }
    

        /// <summary>
        /// Ticking sets the row's amount to its full RestMenge, and unticking sets it to 0; the
        /// cell is shown with the configured number of decimals (MengenangabenNKS). Rows whose
        /// single object has no rest amount return at once, so their amount, the base handler and
        /// MengeGeändert are all skipped.
        /// </summary>
        protected override void OnItemChecked(ItemCheckedEventArgs e)
        {
            // The tag and its PositionEinzelObjekt must be non-null. Checkboxes appear only in
            // serial mode, where the rows come from InsertArtikelObjekt with a single object set.
            if (((BewegungsMengeObjekt)e.Item.Tag).PositionEinzelObjekt.RestMenge <= 0)
                return;
            
            if (e.Item != null)
                CheckItem(e.Item, e.Item.Checked);

            BewegungsMengeObjekt eckdaten = ((BewegungsMengeObjekt)e.Item.Tag);
            if (e.Item.Checked)
            {
                eckdaten.MengeBewegung = eckdaten.RestMenge;
                e.Item.SubItems[chMengeBewegung.Index].Text = eckdaten.MengeBewegung.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenangabenNKS.ToString());
                e.Item.SubItems[chEinheit.Index].Text = eckdaten.Einheit.Bezeichnung;
            }
            else
            {
                eckdaten.MengeBewegung = 0;
                e.Item.SubItems[chMengeBewegung.Index].Text = eckdaten.MengeBewegung.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenangabenNKS.ToString());
                e.Item.SubItems[chEinheit.Index].Text = eckdaten.Einheit.Bezeichnung;
            }

            base.OnItemChecked(e);

            if (MengeGeändert != null)
                MengeGeändert(this, null);
        }   

        /// <summary>
        /// In Gebinde mode, colours each container row by whether its free capacity covers menge.
        /// For example, free capacity 6 gives green for 5 and salmon for 8. A menge of zero or less
        /// resets every row to the window colour.
        /// </summary>
        public void MarkiereGebindeObjekte(decimal menge)
        {
            if (modus != GebindeModus.Gebinde)
                return;

            foreach (ListViewItem item in this.Items)
            {
                BewegungsMengeObjekt eckdaten = (BewegungsMengeObjekt)item.Tag;

                if (menge <= 0 || eckdaten == null)
                {
                    item.BackColor = SystemColors.Window;
                    continue;
                }

                if (eckdaten.MengeBewegung >= menge)
                    item.BackColor = ItemCheckColor;
                else
                    item.BackColor = ItemUncheckColor;
            }
        }

        /// <summary>
        /// True if either selection collection has an entry.
        /// </summary>
        private bool ItemAusgewählt()
        {
            return ((SelectedItems.Count > 0) || (this.SelectedIndices.Count > 0));
        }

        private bool ItemIstBewegungsMengeObjekt(ListViewItem item)
        {
            if (item == null)
                return false;

            return item.Tag is BewegungsMengeObjekt;
        }

        /// <summary>
        /// Counts any row tagged with a BewegungsMengeObjekt.
        /// </summary>
        private bool ItemHatLagerführung(ListViewItem item)
        {
            return ItemIstBewegungsMengeObjekt(item);                
        } 

        /// <summary>
        /// Returns true when the amount is invalid, after showing a warning. For example, with
        /// RestMenge 5, −1 and 7 are rejected, while 0 and 5 pass.
        /// </summary>
        private bool MengeValidieren(decimal überführungsmenge, BewegungsMengeObjekt entnahmeobjekt)
        {
            bool NegativeMengenanweisung = (überführungsmenge < 0) ? true : false;
            bool UeberfuellungAnweisung = (überführungsmenge > entnahmeobjekt.RestMenge)? true : false;
            
            if (NegativeMengenanweisung)
            {
                string meldung = string.Empty;
                meldung = Sprachtools.Translate("Die Zuordnungsmenge darf nicht kleiner sein als {0}.", 0);
                MessageBox.Show(FindForm(), meldung, Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (UeberfuellungAnweisung)
            {
                string meldung = string.Empty;
                meldung = Sprachtools.Translate("Die Zuordnungsmenge darf nicht größer sein als die Positionsmenge.");
                MessageBox.Show(FindForm(), meldung, Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }  

            return (NegativeMengenanweisung || UeberfuellungAnweisung);
        }

        /// <summary>
        /// Applies the typed amount to the edited row. The return value becomes
        /// CancelEventArgs.Cancel, so true keeps focus in the editor. False is also returned when
        /// editing is off or the stored index no longer points to a row.
        /// </summary>
        private bool ecBewegungsmengeValidieren()
        {
            if (!enableTextBox || lastSelectedIndex == -1 || lastSelectedIndex >= this.Items.Count || !ItemAusgewählt())
                return false;   

            ListViewItem item = this.Items[lastSelectedIndex];
            BewegungsMengeObjekt entnahmeobjekt = (BewegungsMengeObjekt)item.Tag;

            try
            {
                if (!MengeValidieren(dtbBewegungsmenge.Value, entnahmeobjekt))
                {
                    // Valid amount: the cell text, colour and MengeBewegung are updated, the row
                    // is selected again, focus goes back to the list, and MengeGeändert fires.
                    this.Items[lastSelectedIndex].SubItems[chMengeBewegung.Index].Text = dtbBewegungsmenge.Value.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenangabenNKS.ToString());
                    Refresh();
                    this.Items[lastSelectedIndex].Selected = true;

                    CheckItem(item, (dtbBewegungsmenge.Value > 0));

                    entnahmeobjekt.MengeBewegung = dtbBewegungsmenge.Value;
                    this.Focus();

                    if (MengeGeändert != null)
                        MengeGeändert(this, null);

                    return false;
                }

                // Invalid amount: a negative value is reset to 0 and a value above the rest amount
                // is set to RestMenge. For example, 8 against RestMenge 5 becomes 5. The cell text
                // is not updated on this path, and Cancel is returned.
                if (dtbBewegungsmenge.Value < 0)
                {
                    entnahmeobjekt.MengeBewegung = 0;
                    dtbBewegungsmenge.Value = entnahmeobjekt.MengeBewegung;
                }
                else if (dtbBewegungsmenge.Value > 0)
                {
                    entnahmeobjekt.MengeBewegung = entnahmeobjekt.RestMenge;
                    dtbBewegungsmenge.Value = entnahmeobjekt.MengeBewegung;
                }

                dtbBewegungsmenge.Focus();
                this.Items[lastSelectedIndex].Selected = true;

                if (MengeGeändert != null)
                    MengeGeändert(this, null);

                return true;
            }
            catch (ZephirIllegalOperationException err)
            {
                dtbBewegungsmenge.Value = entnahmeobjekt.MengeBewegung;
                dtbBewegungsmenge.Focus();
                throw new ZephirIllegalOperationException(Sprachtools.Translate("Unerlaubter Vorgang :\n\n") + err);
            }
            catch (ApplicationException err)
            {
                throw new ZephirIllegalOperationException(Sprachtools.Translate("Fehler:\n\n") + err);
            }
        }

        /// <summary>
        /// Casts the tag directly, so any other tag type causes an InvalidCastException; a null
        /// item gives null.
        /// </summary>
        private BewegungsMengeObjekt GetBewegungsMengeObjektAusItem(ListViewItem item)
        {
            if (item == null)
                return null;

            return (BewegungsMengeObjekt)item.Tag;
        }

        private IPositionsEinzelObjekt GetIPositionsEinzelObjektAusItem(ListViewItem item)
        {            
            BewegungsMengeObjekt eckdaten = GetBewegungsMengeObjektAusItem(item);          
            if (eckdaten == null)
                return null;

            return eckdaten.PositionEinzelObjekt;
        }

        #region Events
        /// <summary>
        /// Ticks every row except the base list's NeuItem. Each tick runs OnItemChecked, so each
        /// row's amount is set and MengeGeändert fires once per row.
        /// </summary>
        private void miAlleMarkieren_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < Items.Count; i++)
            {
                if (this.Items[i] == NeuItem)
                    continue;
                
                this.Items[i].Checked = true;
            }
        }

        /// <summary>
        /// Flips the tick on every row except NeuItem, and each flip goes through OnItemChecked as
        /// well.
        /// </summary>
        private void miMarkierungUmkehren_Click(object sender, System.EventArgs e)
        {
            for (int i = 0; i < Items.Count; i++)
            {
                if (this.Items[i] == NeuItem)
                    continue;
                
                this.Items[i].Checked = !this.Items[i].Checked;
            }
        }

        /// <summary>
        /// Ticks rows whose numbers match the clipboard text. Nothing happens while the paste entry
        /// is missing or disabled, or while the list is protected.
        /// </summary>
        private void miInsertFromClipboard_Click(object sender, EventArgs e)
        {
            if (miInsertFromClipboard == null || !miInsertFromClipboard.Enabled || Protected)
                return;

            if (Clipboard.GetDataObject().GetDataPresent(DataFormats.Text))
            {  
                // Line breaks become ';' and tabs become ',', so rows and cells copied from a
                // spreadsheet turn into rows and fields. Semicolons and commas already in the text
                // also split rows and fields.
                string zwischenablage = Clipboard.GetDataObject().GetData(DataFormats.Text).ToString().Replace('\r', ' ').Replace('\n', ';').Replace('\t', ',');
                foreach (string row in zwischenablage.Split(new char[] { ';' }))
                {
                    if (row.Trim() == "")
                        continue;

                    string[] felder = row.Split(new char[] { ',' });
                    List<string> gesuchteNummern = new List<string>();
                    foreach (string feld in felder)
                    {
                        if (string.IsNullOrEmpty(feld))
                            continue;

                        // Only the first three non-empty fields of a clipboard row are searched,
                        // trimmed and lower-cased like the row numbers they are compared with.
                        if(gesuchteNummern.Count < 3)
                            gesuchteNummern.Add(feld.Trim().ToLower());
                    }

                    if (gesuchteNummern.Count == 0)
                        continue;

                    for(int i=0; i < Items.Count; i++)
                    {
                        // Rows that are already ticked are skipped, so a paste only adds ticks and
                        // never removes one.
                        if (this.Items[i].Checked)
                            continue;

                        bool Treffer = true;

                        List<string> nummern = new List<string>();
                        if(!string.IsNullOrEmpty(Items[i].SubItems[chSeriennummer.Index].Text))
                            nummern.Add(Items[i].SubItems[chSeriennummer.Index].Text.Trim().ToLower());
                        if(!string.IsNullOrEmpty(Items[i].SubItems[chChargennummer.Index].Text))
                            nummern.Add(Items[i].SubItems[chChargennummer.Index].Text.Trim().ToLower());
                        if (!string.IsNullOrEmpty(Items[i].SubItems[chZeichnungsnummer.Index].Text))
                            nummern.Add(Items[i].SubItems[chZeichnungsnummer.Index].Text.Trim().ToLower());

                        if (nummern.Count == 0)
                            continue;

                        // A row matches only if every searched number equals one of its serial,
                        // batch or drawing numbers. For example, "SN1" and "CH7" tick a row with
                        // serial SN1 and batch CH7, but not a row that has SN1 alone.
                        foreach (string gesuchteNummer in gesuchteNummern)
                        {
                            bool found = false;
                            foreach (string nummer in nummern)
                            {
                                if (gesuchteNummer == nummer)
                                {
                                    found = true;
                                    break;
                                }
                            }
                            if (!found)
                            {
                                Treffer = false;
                                break;
                            }
                        }

                        this.Items[i].Checked = Treffer;
                    }
                }

                // Returns here so the "no text" notice appears only when the clipboard holds no
                // text.
                return;
            }

            ZephirEvents.Notification(Sprachtools.Translate("Die Zwischenablage enthält keinen Text."));
        }

        /// <summary>
        /// The paste entry and its separator appear only when there are rows to match; the two
        /// selection entries are not changed here.
        /// </summary>
        private void ContextMenu_Popup(object sender, EventArgs e)
        {
            miInsertFromClipboard.Visible = (this.Items.Count > 0);
            miInsertFromClipboard.Enabled = this.Items.Count > 0;

            miSep.Visible = miInsertFromClipboard.Enabled;
        }

        /// <summary>
        /// The editors were placed for the previous row, so any change of selection hides them
        /// until the next activation.
        /// </summary>
        private void GebindeauswahlListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            dtbBewegungsmenge.Visible = false;
            ecBewegungseinheit.Visible = false;

            if (gebindePosition != null &&  GebindeObjektAuswahlGeändert != null)
                GebindeObjektAuswahlGeändert(this, null);
        }

        private void MaterialEntnahmeMengenListView_IsScrolled(object sender, ZephirListView.ScrollEventArgs e)
        {
            UpdateEinheitenControlLocation();
        }

        /// <summary>
        /// Cancelling keeps focus in the editor while the amount is out of range.
        /// </summary>
        private void ecBewegungsmenge_Validating(object sender, CancelEventArgs e)
        {
            e.Cancel = ecBewegungsmengeValidieren();
        }

        /// <summary>
        /// The submit key runs the same validation as leaving the field. The result is ignored, so
        /// focus does not stay in the field.
        /// </summary>
        private void ecBewegungsmenge_KeyDown(object sender, KeyEventArgs args)
        {
            if (args.KeyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Submit))
                ecBewegungsmengeValidieren();
        }

        /// <summary>
        /// Leaving the unit picker checks the typed amount in the same way, keeping both editors
        /// tied to one valid value.
        /// </summary>
        private void ecBewegungseinheit_Validating(object sender, CancelEventArgs e)
        {
            e.Cancel = ecBewegungsmengeValidieren();
        }

        /// <summary>
        /// The editors are moved before each paint, so they follow the row after resizing,
        /// scrolling or repainting.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            UpdateEinheitenControlLocation();
            base.OnPaint(e);
        }

        /// <summary>
        /// Sets which units the unit dialog offers. Purchase with differing purchase and sales
        /// units offers both base-article units. A sale offers only the position's unit as sales
        /// unit. Any other purchase offers it as purchase unit only.
        /// </summary>
        private void ecBewegungseinheit_Suchen2(object sender, ArtikelEinheitenDlg AEDlg)
        {
            if (artikelPosition == null)
                return;

            if (istEinkauf && artikelPosition.bEkVkEinheitenUnterschiedlich)
            {
                BasisArtikel bartikel = artikelPosition.Artikel.BasisArtikel;
                AEDlg.EkEinheit = bartikel.EkEinheit.Einheit;
                AEDlg.VkEinheit = bartikel.VkEinheit.Einheit;
            }
            else if (!istEinkauf)
            {
                AEDlg.EkEinheit = null;
                AEDlg.VkEinheit = artikelPosition.WaWiEinheit.Einheit;
            }
            else
            {
                AEDlg.EkEinheit = artikelPosition.WaWiEinheit.Einheit;
                AEDlg.VkEinheit = null;
            }

            AEDlg.Protected = false;
        }
        #endregion Events

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The child editors in Controls are disposed by base.Dispose; components holds only
            // the container created in InitializeComponent.
            if (disposing && (components != null))
                components.Dispose();            

            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion        
    }
}
