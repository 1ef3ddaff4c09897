/*
 * Turns the open demand rows of one article into production proposals and then into production
 * orders or production offers, depending on the isAngebot flag. The constructor stores the
 * proposal data and calls Init, which sets number formats, wires the event handlers and calls
 * Maskenladen to show stock values and fill lvAufträge. The add button moves quantity from
 * selected demand rows into proposals in lvProduktion and pvColl and lowers each row's Restmenge.
 * The remove path and cancelling the dialog give that quantity back by matching each proposal's
 * BelegZuordnung entries against the demand rows. buProduzieren walks pvColl by index, treats row
 * i of lvProduktion as the same proposal, and records created order IDs in ErstellteFA and the
 * converted quantity in AbzuziehendeMenge.
 */
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ArtikelModul;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;
using PersonalModul;
using PPS.Planung.Technologien;
using WindowsControlLibrary;
using Wa = WindowsControlLibrary;
using BelegeModul;
using PPS.Fertigungsaufträge.ProduktionbedarfListen;

namespace PPS.Fertigungsaufträge
{
    /// <summary>
    /// Zusammenfassung für ProduktionvorschlagDialog.
    /// </summary>
    public class ProduktionvorschlagDialog : WindowsControlLibrary.Base.ZephirBaseDialog
    {
        #region Member

        /// <summary>
        /// Proposal data for the one article this dialog handles; it supplies the stock figures,
        /// the demand rows and the greyed-out state. Only the parameterised constructor sets it,
        /// and Init reads it without a null check.
        /// </summary>
        private ProduktionsvorschlagPPS produktionsVorschlagPPS;
        /// <summary>
        /// Backing field for waWiEinrichtung, filled on first access.
        /// </summary>
        private WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung wawieinrichtung;

        /// <summary>
        /// Proposals added so far, in the same order as the rows of lvProduktion. buProduzieren and
        /// AufträgeEntfernen rely on this pairing. Init replaces it with an empty collection.
        /// </summary>
        private ProduktionsvorschlagCollection pvColl;
        /// <summary>
        /// Switches the dialog between offer mode and order mode. It affects captions, columns, the
        /// delegation button, the type of order created and how delivery dates are shown.
        /// </summary>
        private bool isAngebot;
        /// <summary>
        /// Cache for AktTechnologie; stays null if loading failed.
        /// </summary>
        private PPS.Planung.Technologien.Technologie aktTech;
        /// <summary>
        /// Sum of the proposal quantities actually converted in the last buProduzieren run; exposed
        /// through AbzuziehendeMenge.
        /// </summary>
        private decimal abzuziehendeMenge;
        /// <summary>
        /// Technology loaded the first time cbAnfügen is checked and reused on later checks.
        /// </summary>
        private PPS.Planung.Technologien.Technologie techForCheck;
        /// <summary>
        /// Created on first use in CheckKonsistent and released in Dispose.
        /// </summary>
        private ErrorProvider epMenge;

        Benutzerverwaltung.User user = Benutzerverwaltung.User.Current;
        /// <summary>
        /// IDs of every production order created by buProduzieren, followed by the IDs of its
        /// sub-orders. The caller reads the list after the dialog closes with OK.
        /// </summary>
        public List<int> ErstellteFA = new List<int>();
        #endregion

        #region Disposing
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed resources are released only when Dispose is called explicitly, not from a
			// finalizer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				// The error provider is created outside the components container, so it has to be
				// disposed here on its own.
				if (epMenge != null)
				{
					epMenge.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

        #region Properties
        /// <summary>
        /// Loads the settings once and keeps them. Their decimal-place values build the "n" format
        /// strings used for every quantity in this dialog.
        /// </summary>
        private WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung waWiEinrichtung
        {
            get
            {
                if ( wawieinrichtung == null )
                {
                    wawieinrichtung = WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung();
                }
                return wawieinrichtung;
            }
        }


        /// <summary>
        /// Never returns null: it creates an empty collection when pvColl is not set yet.
        /// </summary>
        private ProduktionsvorschlagCollection ProdVorschlagCollection
        {
            get
            {
                if ( pvColl != null )
                    return pvColl;
                else
                    return pvColl = new ProduktionsvorschlagCollection();
            }
        }

        /// <summary>
        /// Valid after buProduzieren; it holds the total of ProduzierendeMenge for the new orders
        /// plus Menge for the saved change orders.
        /// </summary>
        public decimal AbzuziehendeMenge
        {
            get { return abzuziehendeMenge; }
        }

        /// <summary>
        /// Returns null when there is no proposal. Otherwise it builds the technology from the
        /// article's TechnologieID on first access. If the constructor throws, the field stays
        /// null, so the next access tries again.
        /// </summary>
        private PPS.Planung.Technologien.Technologie AktTechnologie
        {
            get
            {
                if ( produktionsVorschlagPPS != null )
                {
                    if ( aktTech == null )
                        try
                        {
                            aktTech = new PPS.Planung.Technologien.Technologie( produktionsVorschlagPPS.Artikel.TechnologieID );
                        }
                        catch ( Exception )
                        {
                            aktTech = null;
                        }
                    return aktTech;
                }
                else
                    return null;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Without proposal data Init is not called, so no handlers are wired and no data is shown;
        /// only the image list is attached.
        /// </summary>
        public ProduktionvorschlagDialog()
        {
            //
            // Erforderlich für die Windows Form-Designerunterstützung
            //
            InitializeComponent();
            lvAufträge.SmallImageList = this.ilPfeile;
        }

        /// <summary>
        /// Konstruktor mit Parentcontrol
        /// </summary>
        /// <param name="parent">Parentcontrol</param>
        public ProduktionvorschlagDialog( Control parent, ProduktionsvorschlagPPS produktionsVorschlagPPS, bool isAngebot )
        {
            //
            // Erforderlich für die Windows Form-Designerunterstützung
            //
            InitializeComponent();
            this.produktionsVorschlagPPS = produktionsVorschlagPPS;
            this.isAngebot = isAngebot;
            // Ausgegraut controls whether the warning labels are shown and which caption the
            // delegation button gets.
            AnpassenAnZuständigkeit(produktionsVorschlagPPS.Ausgegraut);
            // The image list supplies the chance icons that ListLadenAufträge assigns to offer
            // rows.
            lvAufträge.SmallImageList = this.ilPfeile;

            Init();
        }
        #endregion

        #region Methoden
        /// <summary>
        /// Runs once from the parameterised constructor. The order matters: handlers are wired
        /// before the radio button is set, so the CheckedChanged logic runs for the initial state.
        /// </summary>
        private void Init()
        {
            ucMenge.User = User.Current;
            // Starts each dialog with an empty proposal list and a converted quantity of zero.
            pvColl = new ProduktionsvorschlagCollection();
            this.abzuziehendeMenge = 0;

            // Without a logged-in user the dialog stays unformatted, unwired and empty.
            if ( User.Current == null )
                return;

            // Zahlenformat ändern
            tbMaxBestand.Format = "n" + this.waWiEinrichtung.MengenAngabenMaxNKS;
            tbMinBestand.Format = "n" + this.waWiEinrichtung.MengenAngabenMaxNKS;
            tbNorm.Format = "n" + this.waWiEinrichtung.MengenAngabenMaxNKS;
            tbBestand.Format = "n" + this.waWiEinrichtung.MengenAngabenMaxNKS;
            tbBestellt.Format = "n" + this.waWiEinrichtung.MengenAngabenMaxNKS;
            tbVerfügt.Format = "n" + this.waWiEinrichtung.MengenAngabenMaxNKS;
            // The two production fields use the separate PPS decimal setting instead of the stock
            // setting.
            tbProd.Format = "n" + this.waWiEinrichtung.MengenAngabenNKS_PPS;
            tbProdEingesteuert.Format = "n" + this.waWiEinrichtung.MengenAngabenNKS_PPS;

            // The remaining handlers are attached here instead of in InitializeComponent, so they
            // only exist on dialogs built with proposal data. The add and remove buttons are wired
            // in InitializeComponent.
            this.lvAufträge.ItemActivate += new System.EventHandler( this.lvAufträge_ItemActivate );
            this.rbAuftragEinzeln.CheckedChanged += new System.EventHandler(this.rbAuftragEinzeln_CheckedChanged);
            // Both radio buttons share one handler, which reads only rbAuftragZusammen, so it
            // gives the same result whichever button raised the event.
            this.rbAuftragZusammen.CheckedChanged += new System.EventHandler(this.rbAuftragEinzeln_CheckedChanged);
            this.lvAufträge.SelectedIndexChanged += new EventHandler(lvAufträge_SelectedIndexChanged);
            this.buProduzieren.Click += new System.EventHandler(this.buProduzieren_Click);
            this.buDelegieren.Click += new System.EventHandler(this.buDelegieren_Click);
            this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);

            if ( isAngebot )
            {
                // In offer mode merging and appending to an existing order are locked, so
                // proposals are always created one row at a time.
                this.rbAuftragZusammen.Protected = true;
                this.cbAnfügen.Protected = true;
                this.Text = Sprachtools.Translate("Fertigungsangebote für Artikel: ") + produktionsVorschlagPPS.Artikelnummer + " - " + produktionsVorschlagPPS.Bez1;
                this.lbVerfügt.Text = Sprachtools.Translate( "Verfügt durch Angebot(e)" );
                this.lbFA.Text = Sprachtools.Translate( "Wandeln in Fertigungsangebot(e)" );
            }
            else
            {
                this.Text = Sprachtools.Translate( "Fertigungsaufträge für Artikel: " ) + produktionsVorschlagPPS.Artikelnummer + " - " + produktionsVorschlagPPS.Bez1;
                this.lbVerfügt.Text = Sprachtools.Translate( "Verfügt durch Aufträge" );
                this.lbFA.Text = Sprachtools.Translate( "Wandeln in Fertigungsaufträge" );
                // Removing the column shifts the index of every column to its right. That is why
                // all subitem access in this class goes through the column's Index property
                // instead of fixed numbers.
                this.lvAufträge.Columns.Remove( this.chVKAngebotsfrist );
            }

            // Setting Checked fires rbAuftragEinzeln_CheckedChanged, which turns off multi-select
            // and unlocks the quantity field.
            this.rbAuftragEinzeln.Checked = true;
            this.cbAnfügen.Checked = false;

            #region ListViewKopfzeilen Alignment
            chMenge.TextAlign = HorizontalAlignment.Right;
            chMengeZusatz.TextAlign = HorizontalAlignment.Right;
            chVKMenge.TextAlign = HorizontalAlignment.Right;
            #endregion
            
            // Wired after the checkbox has been cleared, so the reset cannot start the
            // existing-order check.
            this.cbAnfügen.CheckedChanged += new System.EventHandler( this.cbAnfügen_CheckedChanged );

            // Reading the property fills aktTech, which is why the next line can use the field
            // directly.
            if ( AktTechnologie != null )
            {
                ucMenge.EinheitKategorie = aktTech.Losgröße.AktEinheit.Kategorie;    // #BugID:4465#   - hier wurde immer der Mengenartikel ausgewertet - das ist bei Mehrfachreferenz falsch.
            }

            Maskenladen();
        }

        /// <summary>
        /// Fills the stock fields and the demand list. The produce button stays disabled until at
        /// least one proposal row exists.
        /// </summary>
        private void Maskenladen()
        {
            LagerWerteAnzeigen();            
            ListeLadenAufträge( this.lvAufträge, produktionsVorschlagPPS.Aufträge );

            this.buProduzieren.Enabled = this.lvProduktion.Items.Count > 0;
        }

        /// <summary>
        /// Rebuilds the demand list from the proposal data. Later handlers cast each row's Tag to
        /// ArtikelBestandsbedingung, so every entry of the list must be of that type, or the
        /// foreach cast throws.
        /// </summary>
        private void ListeLadenAufträge( Wa.BaseControls.ListViewControl.ZephirListView lv, IList liste )
        {
			lv.Empty();
            ListViewItem lvi; 
            string auftrTyp;
            string auftrNr;

            foreach(ArtikelBestandsbedingung bed in liste)
            {
                lvi = lv.CreateNewItem( bed );
                // Rows without a document (BelegID 0) keep this label and an empty number.
                auftrTyp = "Lagerauftrag";
                auftrNr = "";

                if ( bed.BelegID != 0 )
                {
                    // Loads the sales document for each row with a BelegID, so the load cost grows
                    // with the number of demand rows.
                    IBeleg beleg = Belege.BelegLaden( bed.BelegID );
                    auftrNr = beleg.BelegNummer.ToString();
                    auftrTyp = beleg.BelegTyp.ToString();

                    // The check compares the enum's name; call-off orders get a lower-case label
                    // and grey text.
                    if (auftrTyp == "AbrufAuftrag") {
                        auftrTyp = "Abrufauftrag";
                        lvi.ForeColor = Color.FromArgb(112, 112, 112);
                    }
                }

                // Quantity columns stay empty when the value is null; both use the PPS decimal
                // setting.
                if ( bed.ProduktionMenge != null )
                {
                    lvi.SubItems[this.chVKMenge.Index].Text = bed.ProduktionMenge.ToString( "n" + this.waWiEinrichtung.MengenAngabenNKS_PPS );
                }
                if ( bed.Restmenge != null )
                {
                    lvi.SubItems[chVKRestmenge.Index].Text = bed.Restmenge.ToString( "n" + this.waWiEinrichtung.MengenAngabenNKS_PPS );
                }
                if ( bed.GeschäftspartnerToString != null )
                {
                    lvi.SubItems[chVKKunde.Index].Text = Sprachtools.Translate( "{0} - {1}", bed.GeschäftspartnerNummer, bed.GeschäftspartnerToString );
                }

                lvi.SubItems[chVKAuftrag.Index].Text = Sprachtools.Translate( "{0} {1}", auftrTyp, auftrNr);

                // Only document rows in offer mode get a chance icon, the offer validity date from
                // Lieferfrist, and the delivery date from Lieferfrist2. Stock rows in offer mode
                // and all rows in order mode show Lieferfrist as the delivery date.
                if(isAngebot && auftrTyp != "Lagerauftrag")
                {
                    PPS.Einrichtung.PPSEinrichtung ppseinrichtung = PPS.Einrichtung.PPSEinrichtung.GetEinrichtung();
                    if ( ppseinrichtung != null )
                        lvi.ImageIndex = ppseinrichtung.GetImageIndexForChance((byte)bed.Chance);
                    if(bed.Lieferfrist != null)
                        lvi.SubItems[chVKAngebotsfrist.Index].Text = bed.Lieferfrist.Date.ToShortDateString();
                    if(bed.Lieferfrist2 != null)
                        lvi.SubItems[chVKLieferfrist.Index].Text = bed.Lieferfrist2.Date.ToShortDateString();
                }
                else
                {
                    if ( bed.Lieferfrist != null )
                    {
                        lvi.SubItems[chVKLieferfrist.Index].Text = bed.Lieferfrist.Date.ToShortDateString();
                    }
                }

            }

            // Sorts once after the list is complete, not after each insert.
            lv.SortBy();
        }

        /// <summary>
        /// Passt das Control an das Vorhandensein einer Zuständigkeit an
        /// </summary>
        /// <param name="warnung">Wird der Artikel bereits anderweitig verwaltet?</param>
        private void AnpassenAnZuständigkeit(bool warnung)
        {
            // Delegation is offered only in order mode, whatever the value of warnung.
            this.buDelegieren.Visible = !isAngebot;
            if ( warnung )
            {
                this.labelEinkauf1.Visible = true;
                this.labelEinkauf2.Visible = true;
                // Only the button caption changes between the two states; the click handler is the
                // same.
                this.buDelegieren.Text = "An Produktionsliste übergeben";
            }
            else
            {
                this.labelEinkauf1.Visible = false;
                this.labelEinkauf2.Visible = false;
                this.buDelegieren.Text = "An Einkauf übergeben";
            }
        }

        /// <summary>
        /// Redraws a demand row after its Restmenge has changed. It reads the document from
        /// bed.Beleg instead of loading it again by BelegID. It does not touch the text colour or
        /// the icon set by ListLadenAufträge.
        /// </summary>
        private void UpdateListviewItemAufträge( ListViewItem lvi, ArtikelBestandsbedingung bed )
        {

            IBeleg beleg = bed.Beleg;
            string auftrTyp = "Lagerauftrag";
            string auftrNr = "";
            if ( beleg != null )
            {
                auftrNr = beleg.BelegNummer.ToString();
                auftrTyp = beleg.BelegTyp.ToString();

                // The customer column is rewritten only for rows with a document; for stock rows
                // it keeps its previous text.
                lvi.SubItems[chVKKunde.Index].Text = Sprachtools.Translate( "{0} - {1}", bed.GeschäftspartnerNummer, bed.GeschäftspartnerToString );
            }

            lvi.SubItems[chVKAuftrag.Index].Text = auftrTyp + " " + auftrNr;
            if ( bed.ProduktionMenge != null )
            {
                lvi.SubItems[chVKMenge.Index].Text = bed.ProduktionMenge.ToString( "n" + this.waWiEinrichtung.MengenAngabenNKS_PPS );
            }
            if ( bed.Restmenge != null )
            {
                lvi.SubItems[chVKRestmenge.Index].Text = bed.Restmenge.ToString( "n" + this.waWiEinrichtung.MengenAngabenNKS_PPS );
            }


            // Unlike the initial load, the offer branch here does not test for stock orders, so
            // any row in offer mode shows Lieferfrist in the validity column.
            if(isAngebot)
            {
                if(bed.Lieferfrist != null)
                    lvi.SubItems[chVKAngebotsfrist.Index].Text = bed.Lieferfrist.Date.ToShortDateString();
                if(bed.Lieferfrist2 != null)
                    lvi.SubItems[chVKLieferfrist.Index].Text = bed.Lieferfrist2.Date.ToShortDateString();
            }
            else
            {
                if ( bed.Lieferfrist != null )
                {
                    lvi.SubItems[chVKLieferfrist.Index].Text = bed.Lieferfrist.Date.ToShortDateString();
                }
            }
            // Das Tag des Items soll auf die ursprüngliche ArtikelBestandsbedingung zeigen
            // das ist wichig für den späteren Vergleich bei "UpdateListViewAufträgeAfterRemoveZuordnung"
            lvi.Tag = bed;
        }

        /// <summary>
        /// Adds a new row for the proposal, or, when ExtendsVorschlag is set, updates the existing
        /// row whose proposal has the same InterneID. Returns the affected row, or null for a null
        /// proposal.
        /// </summary>
        private ListViewItem InsertProduktionsvorschlagInListview( Produktionsvorschlag pv )
        {
            if ( pv != null )
            {
                // The text array is sized to the column count, so every SubItems index used below
                // exists on a new row.
                ListViewItem lvi = new ListViewItem( new string[ this.lvProduktion.Columns.Count] );
                if ( pv.ExtendsVorschlag )
                {
                    //für den Fall das die bestehende Position erweitert werden soll!
                    Produktionsvorschlag pv2;
                    BelegZuordnung bz;
                    // If no existing row matches the InterneID, the loop changes nothing and the
                    // method returns the new, unattached item without adding it to the list.
                    foreach ( ListViewItem lvi_inner in this.lvProduktion.Items )
                    {
                        pv2 = (Produktionsvorschlag)lvi_inner.Tag;
                        if ( pv2 != null && pv2.InterneID == pv.InterneID )
                        {
                            if ( pv.Kunde != null )
                            {
                                lvi_inner.SubItems[chKunde.Index].Text = Sprachtools.Translate( "{0} - {1}", pv.Kunde.Nummer, pv.Kunde.ToString() );
                            }
                            if ( pv.ProduzierendeMenge != null )
                            {
                                lvi_inner.SubItems[chMenge.Index].Text = pv.ProduzierendeMenge.ToString( "n" + this.waWiEinrichtung.MengenAngabenMaxNKS );
                            }
                            if ( pv.ZusatzMenge != null )
                            {
                                lvi_inner.SubItems[chMengeZusatz.Index].Text = pv.ZusatzMenge.ToString( "n" + this.waWiEinrichtung.MengenAngabenMaxNKS );
                            }
                            if ( pv.BelegZuordnungCollection != null && pv.BelegZuordnungCollection.Count > 0 )
                            {

                                for ( int i = 0; i < pv.BelegZuordnungCollection.Count; i++ )
                                {
                                    bz = pv.BelegZuordnungCollection[ i ];
                                    if ( bz.Beleg != null && pv.Lieferfrist != null )
                                    {
                                        // Dates and order numbers are appended to the row's
                                        // existing text rather than replacing it. Every assignment
                                        // with a document adds the same pv.Lieferfrist date once.
                                        lvi_inner.SubItems[this.chProduktionsende.Index].Text += pv.Lieferfrist.Date.ToShortDateString();
                                    }
                                    if(bz.Beleg != null)
                                    {
                                        lvi_inner.SubItems[this.chAuftrag.Index].Text += bz.Beleg.BelegTyp.ToString() + bz.Beleg.BelegNummer.ToString();
                                    }
                                    // kein Trennzeichen nach dem letzten Datum setzen
                                    if ( pv.BelegZuordnungCollection.Count - i != 1 )
                                    {
                                        if ( bz.Beleg != null && pv.Lieferfrist != null )
                                        {
                                            lvi_inner.SubItems[ this.chProduktionsende.Index ].Text += ", ";
                                        }
                                        if(bz.Beleg != null)
                                        {
                                            lvi_inner.SubItems[ this.chAuftrag.Index ].Text += ", ";
                                        }
                                    }
                                }
                            }
                            lvi = lvi_inner;
                            // The row now points to the extending proposal, so later removal reads
                            // its assignments.
                            lvi.Tag = pv;
                        }
                    }
                }
                else
                {
                    // Only for new rows; the customer shown is pv.Kunde, not the customers of the
                    // individual assignments.
                    if ( pv.Kunde != null )
                    {
                        lvi.SubItems[chKunde.Index].Text = Sprachtools.Translate( "{0} - {1}", pv.Kunde.Nummer, pv.Kunde.ToString() );
                    }
                    if ( pv.ProduzierendeMenge != null )
                    {
                        lvi.SubItems[chMenge.Index].Text = pv.ProduzierendeMenge.ToString( "n" + this.waWiEinrichtung.MengenAngabenMaxNKS );
                    }
                    if ( pv.ZusatzMenge != null )
                    {
                        lvi.SubItems[ chMengeZusatz.Index ].Text = pv.ZusatzMenge.ToString( "n" + this.waWiEinrichtung.MengenAngabenMaxNKS );
                    }

                    if ( pv.BelegZuordnungCollection != null && pv.BelegZuordnungCollection.Count > 0 )
                    {
                        for ( int i = 0; i < pv.BelegZuordnungCollection.Count; i++ )
                        {
                            BelegZuordnung bz = pv.BelegZuordnungCollection[ i ];
                            if ( bz.Beleg != null && pv.Lieferfrist != null )
                            {
                                lvi.SubItems[ this.chProduktionsende.Index ].Text += pv.Lieferfrist.Date.ToShortDateString();
                            }
                            if(bz.Beleg != null)
                            {
                                // Type and number are joined without a space, for example the type
                                // name followed directly by the number.
                                lvi.SubItems[ this.chAuftrag.Index ].Text += bz.Beleg.BelegTyp.ToString() + bz.Beleg.BelegNummer.ToString();
                            }
                            // kein Trennzeichen nach dem letzten Datum setzen
                            if ( pv.BelegZuordnungCollection.Count - i != 1 )
                            {
                                if ( bz.Beleg != null && pv.Lieferfrist != null )
                                {
                                    lvi.SubItems[ this.chProduktionsende.Index ].Text += ", ";
                                }
                                if(bz.Beleg != null)
                                {
                                    lvi.SubItems[ this.chAuftrag.Index ].Text += ", ";
                                }

                            }

                        }
                    }
                    // The Tag must hold the proposal, because AufträgeEntfernen and the extend
                    // search cast it back.
                    lvi.Tag = pv;
                    this.lvProduktion.Items.Add( lvi );
                }
                return lvi;
            }
            return null;
        }

        /// <summary>
        /// Rewrites a merged proposal's row from scratch: the customer, date and order columns are
        /// cleared and rebuilt from all assignments. It requires BelegZuordnungCollection to be
        /// non-null, because the first loop reads Count without a check.
        /// </summary>
        private void UpdateProduktionListView( ListViewItem prodLVI, Produktionsvorschlag pv )
        {
            if ( pv != null && prodLVI != null )
            {
                prodLVI.SubItems[ chKunde.Index ].Text = "";
                for ( int i = 0; i < pv.BelegZuordnungCollection.Count; i++ )
                {
                    BelegZuordnung bz = pv.BelegZuordnungCollection[ i ];

                    // Each assignment contributes "number - name" from its own customer fields, so
                    // a merged row lists every customer involved.
                    prodLVI.SubItems[ chKunde.Index ].Text += Sprachtools.Translate( "{0} - {1}", bz.KundenNummer, bz.KundenBez );
                    // kein Trennzeichen nach der letzten Kundennummer setzen
                    if ( pv.BelegZuordnungCollection.Count - i != 1 )
                    {
                        prodLVI.SubItems[ chKunde.Index ].Text += ", ";
                    }
                }
                if ( pv.ProduzierendeMenge != null )
                {
                    prodLVI.SubItems[ chMenge.Index ].Text = pv.ProduzierendeMenge.ToString( "n" + this.waWiEinrichtung.MengenAngabenMaxNKS );
                }
                if ( pv.ZusatzMenge != null )
                {
                    prodLVI.SubItems[chMengeZusatz.Index].Text = pv.ZusatzMenge.ToString( "n" + this.waWiEinrichtung.MengenAngabenMaxNKS );
                }
                // The date and order columns are cleared only when there are assignments;
                // otherwise they keep their earlier text.
                if ( pv.BelegZuordnungCollection != null && pv.BelegZuordnungCollection.Count > 0 )
                {
                    prodLVI.SubItems[chProduktionsende.Index].Text = "";
                    prodLVI.SubItems[chAuftrag.Index].Text = "";
                    for ( int i = 0; i < pv.BelegZuordnungCollection.Count; i++ )
                    {
                        BelegZuordnung bz = pv.BelegZuordnungCollection[ i ];
                        if ( bz.Beleg != null && pv.Lieferfrist != null )
                        {
                            prodLVI.SubItems[ chProduktionsende.Index ].Text += pv.Lieferfrist.Date.ToShortDateString();
                        }
                        if(bz.Beleg != null)
                        {
                            prodLVI.SubItems[ chAuftrag.Index ].Text += bz.Beleg.BelegTyp.ToString() + bz.Beleg.BelegNummer.ToString();
                        }
                        // kein Trennzeichen nach dem letzten Datum setzen
                        if ( pv.BelegZuordnungCollection.Count - i != 1 )
                        {
                            if (bz.Beleg != null && pv.Lieferfrist != null)
                            {
                                prodLVI.SubItems[chProduktionsende.Index].Text += ", ";
                            }
                            if (bz.Beleg != null)
                            {
                                prodLVI.SubItems[ chAuftrag.Index ].Text += ", ";
                            }
                        }
                    }
                }
                // Keeps the row's Tag on the proposal that was updated.
                prodLVI.Tag = pv;
            }
        }

        /// <summary>
        /// Copies the stock figures into read-only fields. The two production figures are unit
        /// values, so their numeric part is read through Wert.
        /// </summary>
        private void LagerWerteAnzeigen()
        {
            tbBestellt.Value = produktionsVorschlagPPS.Bestellt;
            tbProd.Value = produktionsVorschlagPPS.InProduktion.Wert;
            tbProdEingesteuert.Value = produktionsVorschlagPPS.InProduktionEingesteuert.Wert;
            tbNorm.Value = produktionsVorschlagPPS.NormBestand;
            tbVerfügt.Value = produktionsVorschlagPPS.Verfügt;
            tbBestand.Value = produktionsVorschlagPPS.Bestand;
            tbMinBestand.Value = produktionsVorschlagPPS.MinBestand;
            tbMaxBestand.Value = produktionsVorschlagPPS.MaxBestand;
        }

        #region Eventhandler
        /// <summary>
        /// A Cancel close with pending proposals asks first. Yes hands every quantity back and lets
        /// the form close; No keeps the form open. Cancel without proposals closes directly.
        /// </summary>
        protected override void OnClosing( CancelEventArgs e )
        {
            if ( this.DialogResult == DialogResult.Cancel )
            {
                if ( pvColl != null && pvColl.Count > 0 )
                {
                    DialogResult dr = MessageBox.Show( Sprachtools.Translate( "Das Abbrechen dieser Funktion verwirft alle getätigten Zuordnungen!\nWollen Sie dennoch abbrechen?" ),
                        Sprachtools.Translate( "Achtung" ), MessageBoxButtons.YesNo, MessageBoxIcon.Warning );

                    if ( dr == DialogResult.Yes )
                    {
                        // Removing every proposal hands all quantities back to their order rows.
                        // Rows are removed from the end, so earlier indices stay valid.
                        for ( int i = lvProduktion.Items.Count - 1; i >= 0; i-- )
                        {
                            // AufträgeEntfernen works on the first selected row, so the selection
                            // is reduced to exactly row i before each call.
                            lvProduktion.SelectedItems.Clear();
                            lvProduktion.Items[ i ].Selected = true;
                            AufträgeEntfernen();
                        }
                        // Called only after the rollback loop has finished, so the demand rows
                        // already show their restored quantities when the form closes.
                        base.OnClosing( e );
                    }
                    else
                    {
                        e.Cancel = true;
                    }
                }
                else
                {
                    base.OnClosing( e );
                }
                return;
            }
            // An Abort result keeps the form open. For OK and all other results the method returns
            // without calling base.OnClosing.
            if (this.DialogResult == DialogResult.Abort) {
                e.Cancel=true;
            }
        }

        // Es soll der VK-Beleg geöffnet werden
        private void lvAufträge_ItemActivate( object sender, System.EventArgs e )
        {
            // Only the first selected row counts. Stock rows (BelegID 0) do nothing, because they
            // have no document to open.
            if ( lvAufträge.SelectedItems.Count != 0 )
            {
                ArtikelBestandsbedingung bed = (ArtikelBestandsbedingung)lvAufträge.SelectedItems[ 0 ].Tag;
                if ( bed.BelegID != 0 )
                {
                    IBeleg beleg = BelegeModul.Belege.BelegLaden( bed.BelegID );

                    // The sales document opens modally on top of this dialog; its changes are not
                    // reloaded into the list here.
                    VerkaufsBelegEditFormular form = new VerkaufsBelegEditFormular(beleg);
                    form.ShowDialog();
                }
            }

        }

        /// <summary>
        /// Opens the delegation dialog for the article. If that dialog already has Cancel as its
        /// result before it is shown, it is not displayed at all.
        /// </summary>
        private void buDelegieren_Click( object sender, System.EventArgs e )
        {
            ProduktionsartikelDelegierenDialog dlg = new ProduktionsartikelDelegierenDialog( this.produktionsVorschlagPPS.Artikel,true);

            if ( dlg.DialogResult != DialogResult.Cancel )
            {
                if ( dlg.ShowDialog() == DialogResult.OK )
                {
                    // The new greyed-out state depends on the value GetZuordnung returns. For 2 it
                    // is the inverse of the BedarfInProduktionsliste setting; for any other value
                    // it is true only when the value is 0. The warning labels and button caption
                    // then follow it.
                    int zuordnung = this.produktionsVorschlagPPS.Artikel.GetZuordnung();
                    if ( zuordnung == 2 )
                        this.produktionsVorschlagPPS.Ausgegraut = !PPS.Einrichtung.PPSEinrichtung.GetEinrichtung().BedarfInProduktionsliste;
                    else
                        this.produktionsVorschlagPPS.Ausgegraut = ( zuordnung == 0 );
                    this.AnpassenAnZuständigkeit(this.produktionsVorschlagPPS.Ausgegraut);
                }
            }
        }

        private void buAbbrechen_Click( object sender, System.EventArgs e )
        {
            // The button's DialogResult is Cancel, and WinForms sets it before this handler runs,
            // so the form closes afterwards. OnClosing asks first and then hands all quantities
            // back to their order rows.
        }
        /// <summary>
        /// Converts every proposal in pvColl. Demand proposals become new orders of the type given
        /// by isAngebot; other kinds save their change order. The dialog then closes with OK.
        /// Nothing happens if pvColl is null or the user declines the greyed-out warning.
        /// </summary>
        private void buProduzieren_Click( object sender, System.EventArgs e )
        {
            // Reset so that repeated runs do not add to an earlier total.
            abzuziehendeMenge = 0;
            int normalcount = 0;
            int updatecount = 0;
            if ( pvColl != null )
            {
                // A greyed-out article is still handled by the demand list, so the user must
                // confirm before orders are created anyway.
                if(produktionsVorschlagPPS != null && produktionsVorschlagPPS.Ausgegraut)
                {
                    if(MessageBox.Show("Der Artikel wird bereits in der Bedarfsliste verwaltet.\nSoll dennoch ein Fertigungsauftrag erstellt werden?","Achtung",MessageBoxButtons.YesNo,MessageBoxIcon.Warning)== DialogResult.No)
                    {
                        return;
                    }
                }
                foreach ( Produktionsvorschlag pv in pvColl )
                {
                    if ( pv.PVArt == ProduktionvorschlagArt.Auftragsänderung )
                    {
                        updatecount++;
                    }
                    else
                    {
                        normalcount++;
                    }
                }

                {
                    // Iterates by index because a failed order removes its proposal from pvColl
                    // while the loop is running.
                    for ( int i = 0; i <pvColl.Count; i++ )
                    {
                        if ( pvColl[ i ].PVArt == ProduktionvorschlagArt.Bedarfsanforderung )
                        {
                            // A proposal without ProduzierendeMenge counts as zero in the total;
                            // any additional quantity is never added.
                            decimal pvMenge = 0;
                            if ( pvColl[ i ].ProduzierendeMenge != null )
                                pvMenge = pvColl[ i ].ProduzierendeMenge.Wert;
                            Fertigungsauftrag fA = pvColl[ i ].CreateFertigungsauftrag(
                                this.isAngebot ? FertigungsauftragTyp.Angebot : FertigungsauftragTyp.Auftrag);

                            if ( fA != null )
                            {
                                // The main order's ID comes first, followed by the IDs of its
                                // direct sub-orders.
                                ErstellteFA.Add( fA.ID );
                                foreach ( Fertigungsauftrag unterFA in fA.UnterAufträge )
                                {
                                    ErstellteFA.Add( unterFA.ID );
                                }
                                this.abzuziehendeMenge += pvMenge;
                            }
                            else
                            {
                                // FA wird nicht erstellt.
                                //zugehörige Zeile im parallelen Array muss gelöscht werden.
                                try
                                {
                                    // Row i of lvProduktion is taken to be the same proposal as
                                    // pvColl[i]. After a successful removal i is moved back, so
                                    // the proposal that has moved into slot i is not skipped. With
                                    // three proposals and a failure at i = 1, the count drops to
                                    // 2, i becomes 0, and the loop continues with the former third
                                    // proposal at index 1.
                                    int anzahlVorher = this.pvColl.Count;
                                    this.lvProduktion.SelectedItems.Clear();
                                    this.lvProduktion.Items[ i ].Selected = true;
                                    this.AufträgeEntfernen();
                                    // If the removal changed nothing, for example because no
                                    // demand row matched, i stays as it is and the proposal is
                                    // passed over.
                                    if ( this.pvColl.Count < anzahlVorher )
                                        i--;
                                }
                                catch ( Exception ex )
                                {
                                    // A removal error is shown and the loop continues with the
                                    // next proposal.
                                    MessageBox.Show( ex.Message, Sprachtools.Translate( "Achtung" ), MessageBoxButtons.OK, MessageBoxIcon.Warning );
                                }
                            }
                        }
                        else
                        {
                            // Applies to every kind other than Bedarfsanforderung. Proposals
                            // without a change order are skipped and add nothing to the total.
                            if ( pvColl[ i ].ÄnderungsAuftrag != null )
                            {

                                // The head position's quantity is set to the order's total before
                                // quantities are recalculated, so the calculation starts from the
                                // full quantity.
                                pvColl[ i ].ÄnderungsAuftrag.HauptPosition.MengeEF = pvColl[ i ].ÄnderungsAuftrag.MengeGesamt;

                                // Recalculates with the order's own target, additional and scrap
                                // quantities; the flag selects saving positions and sub-orders.
                                pvColl[ i ].ÄnderungsAuftrag.MengenVerrechnen( 
                                        Fertigungsauftrag.POSITIONEN_UND_UA_SPEICHERN,
                                        pvColl[ i ].ÄnderungsAuftrag.Sollmenge, 
                                        pvColl[ i ].ÄnderungsAuftrag.Zusatzmenge, 
                                        pvColl[ i ].ÄnderungsAuftrag.AusschussNachProduktionsmenge);

                                pvColl[ i ].ÄnderungsAuftrag.Save();

                                // For change orders the total uses pv.Menge, not
                                // ProduzierendeMenge.
                                this.abzuziehendeMenge += pvColl[ i ].Menge;
                            }
                        }
                    }
                    // Reached even when some proposals failed; the caller learns what was created
                    // from ErstellteFA and AbzuziehendeMenge.
                    this.DialogResult = DialogResult.OK;
                    Dispose();
                }
                
            }

        }

        /// <summary>
        /// Runs the check only when the box becomes checked. Clearing it inside the handler raises
        /// the event again, but that second call does nothing because the box is no longer checked.
        /// </summary>
        private void cbAnfügen_CheckedChanged(object sender, System.EventArgs e)
        {
            if ( this.cbAnfügen.Checked && produktionsVorschlagPPS != null )
            {                
                if ( this.techForCheck == null )
                {
                    // Loaded once; a later check reuses the same technology.
                    this.techForCheck = new PPS.Planung.Technologien.Technologie( produktionsVorschlagPPS.Artikel.TechnologieID );
                }
                if ( this.techForCheck != null )
                {
                    // Appending needs at least one existing order in the 'erstellt' status for
                    // this technology; otherwise the box is cleared again.
                    if ( Fertigungsauftrag.GetErstellteFertigungsaufträge( techForCheck.ID ).Count == 0 )
                    {                        
                        System.Windows.Forms.MessageBox.Show( Sprachtools.Translate( "Es stehen keine Fertigungsaufträge zur Verfügung an welchen dieser Produktionsvorschlag angefügt werden kann.\r\n" + "Nur Fertigungsaufträgen mit dem Status 'erstellt' können Produktionsvorschläge hinzugefügt werden." ), Sprachtools.Translate( "Produktionsliste" ), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning );                        
                        this.cbAnfügen.Checked = false;                        
                    }
                }
            }
        }

        /// <summary>
        /// Validates the quantity field first. It merges only when more than one row is selected
        /// and merge mode is on; a single row in merge mode is handled individually.
        /// </summary>
        private void buHinzufügen_Click(object sender, EventArgs e)
        {
            try
            {
                if ( this.CheckKonsistent() )
                {
                    if ( lvAufträge.SelectedItems.Count > 0 )
                    {
                        if ( lvAufträge.SelectedItems.Count > 1 && rbAuftragZusammen.Checked )
                        {
                            //mehrere Aufträge --> automatisch verteilen.
                            AufträgeSammelErstellen();
                        }
                        else
                        {
                            // Auftrag einzeln
                            AufträgeEinzelnErstellen();
                        }
                    }
                    else
                    {
                        ZephirEvents.Notification( Sprachtools.Translate( "Sie müssen mindestens einen Auftrag auswählen\nder in einen Produktionsauftrag überführt werden soll!" ) );
                    }
                }
            }
            catch ( ApplicationException ex )
            {
                // An ApplicationException from the create methods is shown as a notification. Rows
                // processed before the exception keep their changes.
                ZephirEvents.Notification( ex);
            }

        }

        private void buEntfernen_Click( object sender, System.EventArgs e )
        {
            if ( this.lvProduktion.SelectedItems.Count > 0 )
            {
                // Removes one proposal per click, even when several rows are selected.
                AufträgeEntfernen();
            }
            else
            {
                ZephirEvents.Notification( Sprachtools.Translate( "Sie müssen mindestens einen Produktionsvorschlag auswählen\nder aus der Vorschlagsliste entfernt werden soll!" ) );
            }
        }
        /// <summary>
        /// Einzelnes oder mehrfaches Auswahl der Bedarfe freischalten!
        /// </summary>
        /// <param name="sender">Aufrufendes Objekt</param>
        /// <param name="e">EventHandlerParameter</param>
        private void rbAuftragEinzeln_CheckedChanged( object sender, System.EventArgs e )
        {
            // Merge mode allows several rows to be selected and locks the quantity field, because
            // a merged proposal takes each row's full remaining quantity.
            this.lvAufträge.MultiSelect = this.rbAuftragZusammen.Checked;
            this.ucMenge.Protected = this.rbAuftragZusammen.Checked;

        }

        /// <summary>
        /// Bedarfsmenge einblenden!
        /// </summary>
        /// <param name="sender">Aufrufendes Objekt</param>
        /// <param name="e">EventHandlerParameter</param>
        private void lvAufträge_SelectedIndexChanged( object sender, EventArgs e )
        {
            // Starts from null and adds each selected row's Restmenge with the WertEinheit +
            // operator. With nothing selected the field is set to null, which CheckKonsistent then
            // rejects.
            WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit w = null;
            foreach ( ListViewItem tmpLVI in this.lvAufträge.SelectedItems )
            {
                w = w + ( (ArtikelBestandsbedingung) tmpLVI.Tag ).Restmenge;
            }
            this.ucMenge.WertEinheit = w;
        }

        /// <summary>
        /// Erforderliche Eingaben auf Vollständigkeit prüfen und visuelles Feedback!
        /// </summary>
        /// <returns></returns>
        private bool CheckKonsistent()
        {
            // The provider is kept in a field so that it can be released in Dispose.
            if ( epMenge == null )
                epMenge = new ErrorProvider( this.ucMenge );
            ErrorProvider ep = epMenge;
            // Checks only that a quantity exists; AufträgeEinzelnErstellen rejects zero and
            // negative values afterwards.
            if ( this.ucMenge.WertEinheit == null )
            {
                ep.SetError( this.ucMenge, Sprachtools.Translate( "Bitte geben Sie eine Menge ein!" ) );

                return false;
            }
            // An empty message clears the error icon left by an earlier failed check.
            ep.SetError( this.ucMenge, "" );

            return true;
        }

        /// <summary>
        /// Übernehmen eines oder mehrerer Aufträge, einzeln!
        /// </summary>
        private void AufträgeEinzelnErstellen()
        {
            Wa.WertEinheit ausreichendeMenge = null;
            Wa.WertEinheit missingMenge = null;

            // Zero or negative input stops the method before any row is processed.
            if ( ucMenge.WertEinheit != null && ucMenge.WertEinheit.Wert <= 0 )
            {
                ZephirEvents.Notification( Sprachtools.Translate( "Es kann kein Auftrag angelegt werden dessen Menge 0 oder kleiner 0 ist!" ) );
                return;
            }

            foreach ( ListViewItem lvi in this.lvAufträge.SelectedItems)
            {

                /* ausreichende Menge bei der Ausgangsmenge notwendig!
                 * */
                if ( lvi != null )
                {                    
                    ArtikelBestandsbedingung bed = (ArtikelBestandsbedingung)lvi.Tag;

                    // Eingegebene Menge gegen Restmenge prüfen...
                    if ( bed.Restmenge < bed.ProduktionMenge )
                    {
                        if ( bed.Restmenge.Wert == 0.0M )
                        {
                            // Restmenge ist 0 also gesamte Auftragsmenge in Produktion.
                            // Menge komplett als zusätzliche Menge hinterlegen oder abbrechen
                            DialogResult dr = MessageBox.Show( Sprachtools.Translate( "Die Auftragsmenge wurde schon komplett überführt!\nSoll eine zusätzliche Menge generiert werden?" ),
                                Sprachtools.Translate( "Frage" ), MessageBoxButtons.YesNo, MessageBoxIcon.Question );

                            if ( dr == DialogResult.Yes )
                            {
                                // When the row is used up, the whole input becomes additional
                                // quantity in the unit of ProduktionMenge, and ausreichendeMenge
                                // stays null.
                                missingMenge = new Wa.WertEinheit(ucMenge.Wert, bed.ProduktionMenge.AktEinheit);
                            }
                            else
                            {
                                return;
                            }

                        }
                        else
                            if ( bed.Restmenge.Wert > 0.0M )
                            {
                                // Example: ProduktionMenge 10, Restmenge 6 and input 8. Yes gives
                                // ausreichendeMenge 6 and missingMenge 2; No leaves the row
                                // unchanged.
                                if ( bed.Restmenge < ucMenge.WertEinheit )
                                {
                                    // Eingegebene Menge ist größer als Restmenge, trotzdem auftrag in einzelprodukition
                                    DialogResult dr = MessageBox.Show( Sprachtools.Translate( "Die Auftragsmenge wird um {0} überschritten!\nSoll eine zusätzliche Menge generiert werden?", (ucMenge.WertEinheit - bed.Restmenge).ToString("n" + this.waWiEinrichtung.MengenAngabenMaxNKS) ),
                                        Sprachtools.Translate( "Frage" ), MessageBoxButtons.YesNo, MessageBoxIcon.Question );
                                    if ( dr == DialogResult.Yes )
                                    {
                                        ausreichendeMenge = bed.Restmenge;
                                        missingMenge = ucMenge.WertEinheit - bed.Restmenge;


                                    }
                                    else
                                    {
                                        return;
                                    }
                                }
                                else if ( bed.Restmenge >= ucMenge.WertEinheit )
                                {
                                    // ausreichende Menge Wird in Produktion gelegt....
                                    ausreichendeMenge = ucMenge.WertEinheit;
                                }
                            }
                            else
                            {
                                // Reached only when Restmenge is negative; buHinzufügen catches
                                // the exception and shows it.
                                throw new ApplicationException( Sprachtools.Translate( "Die Restmenge ist kleiner als 0!" ) );
                            }
                    }
                    else if ( bed.Restmenge == bed.ProduktionMenge )
                    {
                        // Example: ProduktionMenge 10, Restmenge 10 and input 12 asks to create 2
                        // as additional quantity; input 4 takes 4 from the row.
                        if ( bed.Restmenge < ucMenge.WertEinheit )
                        {
                            // Eingegebene Menge ist größer als Restmenge, trotzdem auftrag in einzelprodukition
                            DialogResult dr = MessageBox.Show( Sprachtools.Translate( "Die Auftragsmenge wird um {0} überschritten!\nSoll eine zusätzliche Menge generiert werden?", (ucMenge.WertEinheit - bed.Restmenge).ToString("n" + this.waWiEinrichtung.MengenAngabenNKS_PPS )),
                                Sprachtools.Translate( "Frage" ), MessageBoxButtons.YesNo, MessageBoxIcon.Question );
                            if ( dr == DialogResult.Yes )
                            {
                                ausreichendeMenge = bed.Restmenge;
                                missingMenge = ucMenge.WertEinheit - bed.Restmenge;
                            }
                            else
                            {
                                return;
                            }
                        }
                        else if ( bed.Restmenge >= ucMenge.WertEinheit )
                        {
                            // ausreichende menge
                            ausreichendeMenge = ucMenge.WertEinheit;
                        }
                    }
                    else
                        {
                            throw new ApplicationException( Sprachtools.Translate( "Restmenge ist größer als die zu produzierende Menge!" ) );
                        }

                    // The proposal receives the demand row, the covered and the additional
                    // quantity, and the row's position ID.
                    Produktionsvorschlag pv = null;
                    pv = new Produktionsvorschlag( bed , ausreichendeMenge,
                            missingMenge, bed.BestellungArtikelPositionenID
                            );
                    // With appending enabled, the assignment dialog may return a changed proposal;
                    // cancelling it stops the method before the row's quantity is lowered.
                    if ( cbAnfügen.Checked )
                    {
                        BelegAuftragZuordnungDLG dlg = new BelegAuftragZuordnungDLG( pv );
                        DialogResult DLGResult = dlg.ShowDialog();
                        if ( DLGResult == DialogResult.OK )
                        {
                            pv = dlg.BerichtigteProduktionsvorschlag;
                        }
                        else
                        {
                            return;
                        }
                    }
                    // The full input is subtracted, including any additional part, so the result
                    // can go below zero. In the example above it is 6 - 8 = -2, which is then set
                    // to zero in the row's unit.
                    bed.Restmenge -= ucMenge.WertEinheit;
                    if ( bed.Restmenge != null && bed.Restmenge.Wert < 0 )
                    {
                        bed.Restmenge = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit( 0, bed.Restmenge.AktEinheit );
                    }
                    // The list row is drawn before the proposal is added to pvColl, and the demand
                    // row is redrawn with its new Restmenge.
                    this.InsertProduktionsvorschlagInListview( pv );
                    this.UpdateListviewItemAufträge( lvi, bed );
                    if(pv != null)
                        pvColl.Add( pv );

                }
            }

            // The produce button follows the number of proposals, not the number of list rows.
            this.buProduzieren.Enabled = pvColl.Count > 0;
        }

        /// <summary>
        /// Übernehmen mehrerer Produktionsvorschläge in einen Produktionsvorschlag!
        /// </summary>
        private void AufträgeSammelErstellen()
        {
            Wa.WertEinheit produziereMenge = null;
            Produktionsvorschlag pv = null;
            ListViewItem prodLVI = null;
            DatabaseLibrary.ZephirDate lieferfrist = null;
            foreach ( ListViewItem lvi in this.lvAufträge.SelectedItems )
            {
                if ( lvi != null )
                {
                    ArtikelBestandsbedingung bed = (ArtikelBestandsbedingung)lvi.Tag;
                    if ( bed.Restmenge != null && bed.Restmenge.Wert > 0 )
                    {
                        // Tracks the earliest delivery date seen so far; the first qualifying row
                        // sets it.
                        if ( lieferfrist == null || lieferfrist > bed.Lieferfrist )
                        {
                            lieferfrist = bed.Lieferfrist;
                        }
                        // Takes the remaining quantity before the row's Restmenge is set to zero,
                        // which keeps it in the same unit.
                        produziereMenge = bed.Restmenge;
                        bed.Restmenge = bed.Restmenge - bed.Restmenge;
                        if ( pv == null )
                        {
                            // The first qualifying row creates the proposal and its list row. Only
                            // later rows add a BelegZuordnung explicitly, further down.
                            pv = new Produktionsvorschlag( bed, produziereMenge
                                 , null, bed.BestellungArtikelPositionenID
                                );
                            prodLVI = this.InsertProduktionsvorschlagInListview( pv );
                            this.pvColl.Add( pv );
                        }
                        else
                        {
                            // The proposal's date moves earlier whenever a later row has an
                            // earlier date, so the list row shows the current earliest date.
                            if ( pv.Lieferfrist == null || ( lieferfrist != null && pv.Lieferfrist.Date > lieferfrist.Date ) )
                            {
                                pv.Lieferfrist = lieferfrist;
                            }
                            // Each further row adds its remaining quantity. Rows with 4, 5 and 6
                            // remaining give a proposal of 15.
                            pv.ProduzierendeMenge += produziereMenge;
                            if ( bed.BelegID != 0 )
                            {
                                // Document rows record the document and customer in the
                                // assignment. Stock rows use zeros and empty text. The removal
                                // logic matches assignments back to demand rows by these IDs.
                                pv.BelegZuordnungCollection.Add( new BelegZuordnung( bed.BestellungArtikelPositionenID, produziereMenge, null, bed.Beleg.BelegNummer, bed.Beleg.ID, bed.Artikel.ID,
                                    bed.Geschäftspartner.ID, bed.Geschäftspartner.Nummer, bed.Geschäftspartner.FirmBez1, 0, bed.Lieferfrist ) );
                            }
                            else
                            {
                                pv.BelegZuordnungCollection.Add( new BelegZuordnung( bed.BestellungArtikelPositionenID, produziereMenge, null, 0, 0, bed.Artikel.ID,
                                    0, 0, "", 0, bed.Lieferfrist ) );
                            }
                            // Redraws the merged row so that it lists every customer, date and
                            // order of the assignments collected so far.
                            this.UpdateProduktionListView( prodLVI, pv );
                        }

                        this.UpdateListviewItemAufträge( lvi, bed );
                    }
                }
            }
            if ( pv != null )
            {
                // Sets the final value to the earliest date seen across the qualifying rows.
                pv.Lieferfrist = lieferfrist;
            }
            this.buProduzieren.Enabled = pvColl.Count > 0;
        }

        /// <summary>
        /// Entfernt einen Produktionsvorschlag und fügt die Menge zurück
        /// </summary>
        private void AufträgeEntfernen()
        {
            if (this.lvProduktion.SelectedItems.Count > 0) {
                // Only the first selected proposal is removed per call; OnClosing and
                // buProduzieren_Click rely on this by selecting one row at a time.
                Produktionsvorschlag pv = (Produktionsvorschlag) this.lvProduktion.SelectedItems[0].Tag;
                try {
                    if (this.UpdateListViewAufträgeAfterRemoveZuordnung(pv)) {
                        this.pvColl.Remove(pv);
                        this.lvProduktion.Items.Remove(this.lvProduktion.SelectedItems[0]);
                    }
                } catch (ApplicationException ex) {
                    // An ApplicationException while returning quantities is shown as a
                    // notification, and the proposal stays in place.
                    WindowsControlLibrary.Misc.ZephirEvents.Notification(ex);
                }
            }
            this.buProduzieren.Enabled = this.pvColl.Count > 0;
        }

        /// <summary>
        /// Gives each assignment's quantity back to its demand row and redraws that row. Document
        /// assignments match by document ID and position ID; assignments without a document match
        /// stock rows (BelegID 0) by position ID. Returns true if any assignment found a row.
        /// </summary>
        private bool UpdateListViewAufträgeAfterRemoveZuordnung( Produktionsvorschlag pv )
        {
            bool found = false;
            if ( pv != null && pv.BelegZuordnungCollection != null )
            {
                foreach ( BelegZuordnung bz in pv.BelegZuordnungCollection )
                {
                    foreach ( ListViewItem lvi in this.lvAufträge.Items )
                    {
                        ArtikelBestandsbedingung bed = (ArtikelBestandsbedingung)lvi.Tag;
                        if ( bz.Beleg != null )
                        {
                            if ( bz.Beleg.ID == bed.BelegID && bz.BestellungArtikelPositionenID == bed.BestellungArtikelPositionenID )
                            {
                                // For a merged proposal with assignments of 4, 5 and 6, each
                                // amount goes back to its own demand row.
                                bed.Restmenge += bz.Menge;
                                UpdateListviewItemAufträge( lvi, bed );
                                found = true;
                                // The break leaves only the inner loop, so each assignment
                                // restores at most one row and the next assignment starts its own
                                // search.
                                break;
                            }
                        }
                        else
                        {
                            if ( bed.BelegID == 0 &&
                                 bz.BestellungArtikelPositionenID == bed.BestellungArtikelPositionenID )
                            {
                                bed.Restmenge += bz.Menge;
                                UpdateListviewItemAufträge( lvi, bed );
                                found = true;
                                break;
                            }
                        }
                    }
                }

            }
            return found;
        }

        #endregion

        #endregion

        #region ProcessCmdKey
        /// <summary>
        /// Hier werden Tastaturkommandos des Dialogs abgefangen und behandelt
        /// </summary>
        /// <param name="msg">MessageStruktur</param>
        /// <param name="keyData">Taste die gedrückt wurde</param>
        /// <returns>Ergebnis</returns>
        protected override bool ProcessCmdKey( ref Message msg, Keys keyData )
        {
            if ( keyData == ZephirTastenBelegung.GetKey( ZephirKeyActions.Abbruch ) )
            {
                buAbbrechen.PerformClick();
                return true;
            }
            if ( keyData == ZephirTastenBelegung.GetKey( ZephirKeyActions.Bearbeiten ) )
            {
                if (this.buProduzieren.Enabled) {
                    buProduzieren.PerformClick();
                }
                return true;
            }
            return base.ProcessCmdKey( ref msg, keyData );
        }
        #endregion

        #region Vom Windows Form-Designer generierter Code
        private System.ComponentModel.IContainer components;
        private WindowsControlLibrary.BaseControls.ZephirLabel lbFA;
        private System.Windows.Forms.Button buEntfernen;
        private System.Windows.Forms.Button buHinzufügen;
        private WindowsControlLibrary.BaseControls.ZephirLabel lbVerfügt;
        /// <summary>
        /// Demand rows on the right; each row's Tag holds its ArtikelBestandsbedingung, and its
        /// Restmenge changes as proposals are added or removed.
        /// </summary>
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvAufträge;
        private System.Windows.Forms.ColumnHeader chVKKunde;
        private System.Windows.Forms.ColumnHeader chVKMenge;
        private System.Windows.Forms.ColumnHeader chVKRestmenge;
        private System.Windows.Forms.ColumnHeader chVKAngebotsfrist;
        private System.Windows.Forms.ColumnHeader chVKLieferfrist;
        private System.Windows.Forms.ColumnHeader chVKAuftrag;
        private System.Windows.Forms.GroupBox groupBox1;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbMinBestand;
        private WindowsControlLibrary.BaseControls.ZephirLabel label6;
        private WindowsControlLibrary.BaseControls.ZephirLabel label14;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbBestand;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbMaxBestand;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbBestellt;
        private WindowsControlLibrary.BaseControls.ZephirLabel label15;
        private WindowsControlLibrary.BaseControls.ZephirLabel label5;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbNorm;
        private WindowsControlLibrary.BaseControls.ZephirLabel label4;
        private WindowsControlLibrary.BaseControls.ZephirLabel label3;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbVerfügt;
        /// <summary>
        /// Proposal rows on the left; each row's Tag holds its Produktionsvorschlag, and the row
        /// order must match pvColl.
        /// </summary>
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvProduktion;
        private System.Windows.Forms.ColumnHeader chKunde;
        private System.Windows.Forms.ColumnHeader chMenge;
        private System.Windows.Forms.ColumnHeader chMengeZusatz;
        private System.Windows.Forms.ColumnHeader chProduktionsende;
        private System.Windows.Forms.ColumnHeader chAuftrag;
        private System.Windows.Forms.GroupBox groupBox3;
        private WindowsControlLibrary.BaseControls.ZephirRadioButton rbAuftragEinzeln;
        private System.Windows.Forms.Button buAbbrechen;
        /// <summary>
        /// Quantity input for new proposals; its unit category comes from the technology's lot size
        /// in Init.
        /// </summary>
        private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucMenge;
        private System.Windows.Forms.Button buProduzieren;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbAnfügen;
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        private WindowsControlLibrary.BaseControls.ZephirRadioButton rbAuftragZusammen;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbProdEingesteuert;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbProd;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel2;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
        private System.Windows.Forms.Button buDelegieren;
        private WindowsControlLibrary.BaseControls.ZephirLabel labelEinkauf1;
        private WindowsControlLibrary.BaseControls.ZephirLabel labelEinkauf2;
        /// <summary>
        /// Icons that ListLadenAufträge picks by chance value for offer rows.
        /// </summary>
        private System.Windows.Forms.ImageList ilPfeile;

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProduktionvorschlagDialog));
            this.ilPfeile = new System.Windows.Forms.ImageList(this.components);
            this.lbFA = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.buEntfernen = new System.Windows.Forms.Button();
            this.buHinzufügen = new System.Windows.Forms.Button();
            this.lbVerfügt = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lvAufträge = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chVKKunde = new System.Windows.Forms.ColumnHeader();
            this.chVKMenge = new System.Windows.Forms.ColumnHeader();
            this.chVKRestmenge = new System.Windows.Forms.ColumnHeader();
            this.chVKAngebotsfrist = new System.Windows.Forms.ColumnHeader();
            this.chVKLieferfrist = new System.Windows.Forms.ColumnHeader();
            this.chVKAuftrag = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbProdEingesteuert = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbProd = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbMinBestand = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label14 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbBestand = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbMaxBestand = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbBestellt = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label15 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbNorm = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbVerfügt = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.lvProduktion = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chKunde = new System.Windows.Forms.ColumnHeader();
            this.chMenge = new System.Windows.Forms.ColumnHeader();
            this.chMengeZusatz = new System.Windows.Forms.ColumnHeader();
            this.chProduktionsende = new System.Windows.Forms.ColumnHeader();
            this.chAuftrag = new System.Windows.Forms.ColumnHeader();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.labelEinkauf2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.labelEinkauf1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.buDelegieren = new System.Windows.Forms.Button();
            this.rbAuftragEinzeln = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.buAbbrechen = new System.Windows.Forms.Button();
            this.ucMenge = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.buProduzieren = new System.Windows.Forms.Button();
            this.cbAnfügen = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.rbAuftragZusammen = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // ilPfeile
            // 
            this.ilPfeile.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilPfeile.ImageStream")));
            this.ilPfeile.TransparentColor = System.Drawing.Color.Transparent;
            this.ilPfeile.Images.SetKeyName(0, "");
            this.ilPfeile.Images.SetKeyName(1, "");
            this.ilPfeile.Images.SetKeyName(2, "");
            this.ilPfeile.Images.SetKeyName(3, "");
            // 
            // lbFA
            // 
            this.lbFA.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbFA.Location = new System.Drawing.Point(0, 2);
            this.lbFA.Name = "lbFA";
            this.lbFA.Size = new System.Drawing.Size(352, 16);
            this.lbFA.TabIndex = 52;
            this.lbFA.Text = "Produzieren";
            this.lbFA.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buEntfernen
            // 
            this.buEntfernen.Image = ((System.Drawing.Image)(resources.GetObject("buEntfernen.Image")));
            this.buEntfernen.Location = new System.Drawing.Point(368, 132);
            this.buEntfernen.Name = "buEntfernen";
            this.buEntfernen.Size = new System.Drawing.Size(24, 100);
            this.buEntfernen.TabIndex = 30;
            this.buEntfernen.Click += new System.EventHandler(this.buEntfernen_Click);
            // 
            // buHinzufügen
            // 
            this.buHinzufügen.Image = ((System.Drawing.Image)(resources.GetObject("buHinzufügen.Image")));
            this.buHinzufügen.Location = new System.Drawing.Point(368, 24);
            this.buHinzufügen.Name = "buHinzufügen";
            this.buHinzufügen.Size = new System.Drawing.Size(24, 100);
            this.buHinzufügen.TabIndex = 20;
            this.buHinzufügen.Click += new System.EventHandler(this.buHinzufügen_Click);
            // 
            // lbVerfügt
            // 
            this.lbVerfügt.Location = new System.Drawing.Point(400, 2);
            this.lbVerfügt.Name = "lbVerfügt";
            this.lbVerfügt.Size = new System.Drawing.Size(392, 16);
            this.lbVerfügt.TabIndex = 55;
            this.lbVerfügt.Text = "Verfügt";
            this.lbVerfügt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lvAufträge
            // 
            this.lvAufträge.AllowColumnReorder = true;
            this.lvAufträge.BackColor = System.Drawing.SystemColors.Window;
            this.lvAufträge.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chVKKunde,
            this.chVKMenge,
            this.chVKRestmenge,
            this.chVKAngebotsfrist,
            this.chVKLieferfrist,
            this.chVKAuftrag});
            this.lvAufträge.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvAufträge.FullRowSelect = true;
            this.lvAufträge.GridLines = true;
            this.lvAufträge.HideSelection = false;
            this.lvAufträge.Location = new System.Drawing.Point(400, 24);
            this.lvAufträge.MultiSelect = true;
            this.lvAufträge.Name = "lvAufträge";
            this.lvAufträge.Protected = false;
            this.lvAufträge.Size = new System.Drawing.Size(552, 208);
            this.lvAufträge.TabIndex = 40;
            this.lvAufträge.UseCompatibleStateImageBehavior = false;
            this.lvAufträge.View = System.Windows.Forms.View.Details;
            // 
            // chVKKunde
            // 
            this.chVKKunde.Text = "Kunde";
            this.chVKKunde.Width = 89;
            // 
            // chVKMenge
            // 
            this.chVKMenge.Text = "Menge";
            this.chVKMenge.Width = 77;
            // 
            // chVKRestmenge
            // 
            this.chVKRestmenge.Text = "Restmenge";
            this.chVKRestmenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chVKRestmenge.Width = 80;
            // 
            // chVKAngebotsfrist
            // 
            this.chVKAngebotsfrist.Text = "Angebot gültig bis";
            // 
            // chVKLieferfrist
            // 
            this.chVKLieferfrist.Text = "Liefertermin";
            this.chVKLieferfrist.Width = 78;
            // 
            // chVKAuftrag
            // 
            this.chVKAuftrag.Text = "Auftrag-Nr.";
            this.chVKAuftrag.Width = 70;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.zephirLabel2);
            this.groupBox1.Controls.Add(this.zephirLabel1);
            this.groupBox1.Controls.Add(this.tbProdEingesteuert);
            this.groupBox1.Controls.Add(this.tbProd);
            this.groupBox1.Controls.Add(this.tbMinBestand);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label14);
            this.groupBox1.Controls.Add(this.tbBestand);
            this.groupBox1.Controls.Add(this.tbMaxBestand);
            this.groupBox1.Controls.Add(this.tbBestellt);
            this.groupBox1.Controls.Add(this.label15);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.tbNorm);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.tbVerfügt);
            this.groupBox1.Location = new System.Drawing.Point(0, 240);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(392, 120);
            this.groupBox1.TabIndex = 62;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Lagerinformationen";
            // 
            // zephirLabel2
            // 
            this.zephirLabel2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.zephirLabel2.Location = new System.Drawing.Point(204, 90);
            this.zephirLabel2.Name = "zephirLabel2";
            this.zephirLabel2.Size = new System.Drawing.Size(64, 16);
            this.zephirLabel2.TabIndex = 60;
            this.zephirLabel2.Text = "eingest.";
            this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel1
            // 
            this.zephirLabel1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.zephirLabel1.Location = new System.Drawing.Point(204, 67);
            this.zephirLabel1.Name = "zephirLabel1";
            this.zephirLabel1.Size = new System.Drawing.Size(64, 16);
            this.zephirLabel1.TabIndex = 59;
            this.zephirLabel1.Text = "in Prod.";
            this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbProdEingesteuert
            // 
            this.tbProdEingesteuert.BackColor = System.Drawing.Color.Beige;
            this.tbProdEingesteuert.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbProdEingesteuert.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbProdEingesteuert.Location = new System.Drawing.Point(272, 90);
            this.tbProdEingesteuert.MaxValue = new decimal(new int[] { 1316134902, 2328, 0, 65536 });
            this.tbProdEingesteuert.MinValue = new decimal(new int[] { 1316134902, 2328, 0, -2147418112 });
            this.tbProdEingesteuert.Name = "tbProdEingesteuert";
            this.tbProdEingesteuert.Protected = true;
            this.tbProdEingesteuert.ReadOnly = true;
            this.tbProdEingesteuert.Size = new System.Drawing.Size(112, 21);
            this.tbProdEingesteuert.TabIndex = 58;
            this.tbProdEingesteuert.TabStop = false;
            this.tbProdEingesteuert.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            // 
            // tbProd
            // 
            this.tbProd.BackColor = System.Drawing.Color.Beige;
            this.tbProd.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbProd.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbProd.Location = new System.Drawing.Point(272, 67);
            this.tbProd.MaxValue = new decimal(new int[] { 1316134902, 2328, 0, 65536 });
            this.tbProd.MinValue = new decimal(new int[] { 1316134902, 2328, 0, -2147418112 });
            this.tbProd.Name = "tbProd";
            this.tbProd.Protected = true;
            this.tbProd.ReadOnly = true;
            this.tbProd.Size = new System.Drawing.Size(112, 21);
            this.tbProd.TabIndex = 57;
            this.tbProd.TabStop = false;
            this.tbProd.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            // 
            // tbMinBestand
            // 
            this.tbMinBestand.BackColor = System.Drawing.Color.Beige;
            this.tbMinBestand.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbMinBestand.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMinBestand.Location = new System.Drawing.Point(72, 21);
            this.tbMinBestand.MaxValue = new decimal(new int[] { 1316134902, 2328, 0, 65536 });
            this.tbMinBestand.MinValue = new decimal(new int[] { 1316134902, 2328, 0, -2147418112 });
            this.tbMinBestand.Name = "tbMinBestand";
            this.tbMinBestand.Protected = true;
            this.tbMinBestand.ReadOnly = true;
            this.tbMinBestand.Size = new System.Drawing.Size(112, 21);
            this.tbMinBestand.TabIndex = 46;
            this.tbMinBestand.TabStop = false;
            this.tbMinBestand.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(204, 21);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(48, 16);
            this.label6.TabIndex = 54;
            this.label6.Text = "verfügt";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label14
            // 
            this.label14.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label14.Location = new System.Drawing.Point(8, 67);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(64, 16);
            this.label14.TabIndex = 47;
            this.label14.Text = "Maximum";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbBestand
            // 
            this.tbBestand.BackColor = System.Drawing.Color.Beige;
            this.tbBestand.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbBestand.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBestand.Location = new System.Drawing.Point(72, 90);
            this.tbBestand.MaxValue = new decimal(new int[] { 1316134902, 2328, 0, 65536 });
            this.tbBestand.MinValue = new decimal(new int[] { 1316134902, 2328, 0, -2147418112 });
            this.tbBestand.Name = "tbBestand";
            this.tbBestand.Protected = true;
            this.tbBestand.ReadOnly = true;
            this.tbBestand.Size = new System.Drawing.Size(112, 21);
            this.tbBestand.TabIndex = 23;
            this.tbBestand.TabStop = false;
            this.tbBestand.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            // 
            // tbMaxBestand
            // 
            this.tbMaxBestand.BackColor = System.Drawing.Color.Beige;
            this.tbMaxBestand.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbMaxBestand.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMaxBestand.Location = new System.Drawing.Point(72, 67);
            this.tbMaxBestand.MaxValue = new decimal(new int[] { 1316134902, 2328, 0, 65536 });
            this.tbMaxBestand.MinValue = new decimal(new int[] { 1316134902, 2328, 0, -2147418112 });
            this.tbMaxBestand.Name = "tbMaxBestand";
            this.tbMaxBestand.Protected = true;
            this.tbMaxBestand.ReadOnly = true;
            this.tbMaxBestand.Size = new System.Drawing.Size(112, 21);
            this.tbMaxBestand.TabIndex = 48;
            this.tbMaxBestand.TabStop = false;
            this.tbMaxBestand.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            // 
            // tbBestellt
            // 
            this.tbBestellt.BackColor = System.Drawing.Color.Beige;
            this.tbBestellt.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbBestellt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBestellt.Location = new System.Drawing.Point(272, 44);
            this.tbBestellt.MaxValue = new decimal(new int[] { 1316134902, 2328, 0, 65536 });
            this.tbBestellt.MinValue = new decimal(new int[] { 1316134902, 2328, 0, -2147418112 });
            this.tbBestellt.Name = "tbBestellt";
            this.tbBestellt.Protected = true;
            this.tbBestellt.ReadOnly = true;
            this.tbBestellt.Size = new System.Drawing.Size(112, 21);
            this.tbBestellt.TabIndex = 53;
            this.tbBestellt.TabStop = false;
            this.tbBestellt.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            // 
            // label15
            // 
            this.label15.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label15.Location = new System.Drawing.Point(8, 21);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(64, 16);
            this.label15.TabIndex = 45;
            this.label15.Text = "Minimum";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(8, 90);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(56, 16);
            this.label5.TabIndex = 22;
            this.label5.Text = "Bestand";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbNorm
            // 
            this.tbNorm.BackColor = System.Drawing.Color.Beige;
            this.tbNorm.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbNorm.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbNorm.Location = new System.Drawing.Point(72, 44);
            this.tbNorm.MaxValue = new decimal(new int[] { 1316134902, 2328, 0, 65536 });
            this.tbNorm.MinValue = new decimal(new int[] { 1316134902, 2328, 0, -2147418112 });
            this.tbNorm.Name = "tbNorm";
            this.tbNorm.Protected = true;
            this.tbNorm.ReadOnly = true;
            this.tbNorm.Size = new System.Drawing.Size(112, 21);
            this.tbNorm.TabIndex = 44;
            this.tbNorm.TabStop = false;
            this.tbNorm.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(8, 44);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(56, 16);
            this.label4.TabIndex = 43;
            this.label4.Text = "Soll";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(204, 44);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(64, 16);
            this.label3.TabIndex = 51;
            this.label3.Text = "bestellt";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbVerfügt
            // 
            this.tbVerfügt.BackColor = System.Drawing.Color.Beige;
            this.tbVerfügt.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbVerfügt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbVerfügt.Location = new System.Drawing.Point(272, 21);
            this.tbVerfügt.MaxValue = new decimal(new int[] { 1316134902, 2328, 0, 65536 });
            this.tbVerfügt.MinValue = new decimal(new int[] { 1316134902, 2328, 0, -2147418112 });
            this.tbVerfügt.Name = "tbVerfügt";
            this.tbVerfügt.Protected = true;
            this.tbVerfügt.ReadOnly = true;
            this.tbVerfügt.Size = new System.Drawing.Size(112, 21);
            this.tbVerfügt.TabIndex = 56;
            this.tbVerfügt.TabStop = false;
            this.tbVerfügt.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            // 
            // lvProduktion
            // 
            this.lvProduktion.AllowColumnReorder = true;
            this.lvProduktion.BackColor = System.Drawing.SystemColors.Window;
            this.lvProduktion.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chKunde,
            this.chMenge,
            this.chMengeZusatz,
            this.chProduktionsende,
            this.chAuftrag});
            this.lvProduktion.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvProduktion.FullRowSelect = true;
            this.lvProduktion.GridLines = true;
            this.lvProduktion.HideSelection = false;
            this.lvProduktion.Location = new System.Drawing.Point(0, 24);
            this.lvProduktion.MultiSelect = true;
            this.lvProduktion.Name = "lvProduktion";
            this.lvProduktion.Protected = false;
            this.lvProduktion.Size = new System.Drawing.Size(360, 208);
            this.lvProduktion.TabIndex = 10;
            this.lvProduktion.UseCompatibleStateImageBehavior = false;
            this.lvProduktion.View = System.Windows.Forms.View.Details;
            // 
            // chKunde
            // 
            this.chKunde.Text = "Kunde";
            this.chKunde.Width = 79;
            // 
            // chMenge
            // 
            this.chMenge.Text = "Menge";
            this.chMenge.Width = 77;
            // 
            // chMengeZusatz
            // 
            this.chMengeZusatz.Text = "Zusatzmenge";
            // 
            // chProduktionsende
            // 
            this.chProduktionsende.Text = "Produktionsendtermin";
            this.chProduktionsende.Width = 98;
            // 
            // chAuftrag
            // 
            this.chAuftrag.Text = "ursp. Auftrag";
            this.chAuftrag.Width = 89;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.labelEinkauf2);
            this.groupBox3.Controls.Add(this.labelEinkauf1);
            this.groupBox3.Controls.Add(this.buDelegieren);
            this.groupBox3.Controls.Add(this.rbAuftragEinzeln);
            this.groupBox3.Controls.Add(this.buAbbrechen);
            this.groupBox3.Controls.Add(this.ucMenge);
            this.groupBox3.Controls.Add(this.buProduzieren);
            this.groupBox3.Controls.Add(this.cbAnfügen);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.rbAuftragZusammen);
            this.groupBox3.Location = new System.Drawing.Point(400, 240);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(552, 120);
            this.groupBox3.TabIndex = 72;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Produktion";
            // 
            // labelEinkauf2
            // 
            this.labelEinkauf2.AutoSize = true;
            this.labelEinkauf2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelEinkauf2.ForeColor = System.Drawing.Color.Red;
            this.labelEinkauf2.Location = new System.Drawing.Point(8, 91);
            this.labelEinkauf2.Name = "labelEinkauf2";
            this.labelEinkauf2.Size = new System.Drawing.Size(168, 15);
            this.labelEinkauf2.TabIndex = 74;
            this.labelEinkauf2.Text = "durch den Einkauf verwaltet.";
            this.labelEinkauf2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelEinkauf1
            // 
            this.labelEinkauf1.AutoSize = true;
            this.labelEinkauf1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelEinkauf1.ForeColor = System.Drawing.Color.Red;
            this.labelEinkauf1.Location = new System.Drawing.Point(8, 74);
            this.labelEinkauf1.Name = "labelEinkauf1";
            this.labelEinkauf1.Size = new System.Drawing.Size(138, 15);
            this.labelEinkauf1.TabIndex = 73;
            this.labelEinkauf1.Text = "Der Artikel wird bereits";
            this.labelEinkauf1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buDelegieren
            // 
            this.buDelegieren.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buDelegieren.Location = new System.Drawing.Point(184, 72);
            this.buDelegieren.Name = "buDelegieren";
            this.buDelegieren.Size = new System.Drawing.Size(120, 39);
            this.buDelegieren.TabIndex = 60;
            this.buDelegieren.Text = "An Produktionsliste übergeben";
            // 
            // rbAuftragEinzeln
            // 
            this.rbAuftragEinzeln.Location = new System.Drawing.Point(8, 16);
            this.rbAuftragEinzeln.Name = "rbAuftragEinzeln";
            this.rbAuftragEinzeln.Size = new System.Drawing.Size(168, 24);
            this.rbAuftragEinzeln.TabIndex = 50;
            this.rbAuftragEinzeln.Text = "Aufträge einzeln erstellen";
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buAbbrechen.Location = new System.Drawing.Point(440, 72);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new System.Drawing.Size(104, 39);
            this.buAbbrechen.TabIndex = 71;
            this.buAbbrechen.Text = "Abbrechen";
            // 
            // ucMenge
            // 
            this.ucMenge.ComboboxProtected = false;
            this.ucMenge.EinheitenListe = ((System.Collections.IList)(null));
            this.ucMenge.Location = new System.Drawing.Point(184, 40);
            this.ucMenge.Name = "ucMenge";
            this.ucMenge.Protected = false;
            this.ucMenge.Size = new System.Drawing.Size(360, 24);
            this.ucMenge.TabIndex = 55;
            this.ucMenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucMenge.TextboxProtected = false;
            this.ucMenge.TextboxProtectedSperre = false;
            // 
            // buProduzieren
            // 
            this.buProduzieren.Location = new System.Drawing.Point(312, 72);
            this.buProduzieren.Name = "buProduzieren";
            this.buProduzieren.Size = new System.Drawing.Size(120, 39);
            this.buProduzieren.TabIndex = 70;
            this.buProduzieren.Text = "Produzieren";
            // 
            // cbAnfügen
            // 
            this.cbAnfügen.Location = new System.Drawing.Point(376, 16);
            this.cbAnfügen.Name = "cbAnfügen";
            this.cbAnfügen.Size = new System.Drawing.Size(136, 24);
            this.cbAnfügen.TabIndex = 53;
            this.cbAnfügen.Text = "an Auftrag anfügen";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(152, 24);
            this.label1.TabIndex = 68;
            this.label1.Text = "zu produzierende Menge";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rbAuftragZusammen
            // 
            this.rbAuftragZusammen.Location = new System.Drawing.Point(208, 16);
            this.rbAuftragZusammen.Name = "rbAuftragZusammen";
            this.rbAuftragZusammen.Size = new System.Drawing.Size(128, 24);
            this.rbAuftragZusammen.TabIndex = 51;
            this.rbAuftragZusammen.Text = "Zusammenfassen";
            // 
            // ProduktionvorschlagDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(953, 361);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.lvProduktion);
            this.Controls.Add(this.lbFA);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buEntfernen);
            this.Controls.Add(this.lvAufträge);
            this.Controls.Add(this.buHinzufügen);
            this.Controls.Add(this.lbVerfügt);
            this.Name = "ProduktionvorschlagDialog";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

    }
}
