/*
 * A dialog for one article's production proposal. The upper right list shows the open demand rows
 * (ArtikelBestandsbedingung) from produktionsVorschlagPPS.Aufträge, and the left list shows the
 * production proposals assembled from them, which are also kept in pvColl. Adding moves quantity
 * from the selected demand rows into one new proposal per row or into one merged proposal, and
 * lowers each row's Restmenge. Removing gives the quantity back to the matching rows by document
 * and position ID. Produzieren creates one production order per ordinary proposal, or saves a
 * change order, and records the created IDs in ErstellteFA and the total in AbzuziehendeMenge
 * before closing with OK.
 */
using WindowsControlLibrary;
using System;
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Misc;
using WaWi.Artikel;
using WaWi.Belege.Verkauf;
using WaWi.Artikel.Artikelstamm;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Interfaces;
using PPS.Planung.Technologien;
using PPS.Einrichtung;
using System.Collections.Generic;
using WindowsControlLibrary.ZephirEinrichtung;
using WaWi.Belege.Base;
using WindowsControlLibrary.Globalization;
namespace PPS.Fertigungsaufträge.ProduktionbedarfListen
{
	public class ProduktionvorschlagDialog : ZephirBaseDialog
	{
		#region Felder
		/// <summary>
		/// Supplies the article, the stock figures and the demand list. Init, Maskenladen and
		/// LagerWerteAnzeigen read it without a null check, so it must be set before Init runs.
		/// </summary>
		private ProduktionsvorschlagPPS produktionsVorschlagPPS;
        /// <summary>
        /// Cache behind waWiEinrichtung, filled on first access.
        /// </summary>
        private ZephirEinrichtung wawieinrichtung;

		/// <summary>
		/// Proposals assembled so far. Its count decides whether buProduzieren is enabled and
		/// whether cancelling asks for confirmation first.
		/// </summary>
		private ProduktionsvorschlagCollection pvColl;
		
		/// <summary>
		/// Switches between offer mode and order mode: window title, labels, the Angebotsfrist
		/// column, chance icons, the protected merge and attach controls, the hidden delegate
		/// button and the FertigungsauftragTyp passed to CreateFertigungsauftrag.
		/// </summary>
		private bool isAngebot;
		/// <summary>
		/// Filled lazily by AktTechnologie. It stays null when loading throws, so every later
		/// access tries again.
		/// </summary>
		private Technologie aktTech;
		/// <summary>
		/// Reset to 0 and then summed in buProduzieren_Click. Read from outside through
		/// AbzuziehendeMenge.
		/// </summary>
		private decimal abzuziehendeMenge;
		/// <summary>
		/// Loaded on the first check of cbAnfügen, separately from aktTech, and reused on later
		/// checks.
		/// </summary>
		private Technologie techForCheck;
		/// <summary>
		/// Created lazily in CheckKonsistent. It does not belong to components, which is why
		/// Dispose frees it separately.
		/// </summary>
		private ErrorProvider epMenge;
        /// <summary>
        /// Filled by buProduzieren_Click with the ID of each created production order and of each
        /// of its direct sub-orders, for the caller to read after the dialog returns OK.
        /// </summary>
        public List<int> ErstellteFA = new List<int>();
        private WindowsControlLibrary.Benutzerverwaltung.User user = WindowsControlLibrary.Benutzerverwaltung.User.Current;

		private System.ComponentModel.IContainer components;
		private ZephirLabel lbFA;
		private System.Windows.Forms.Button buEntfernen;
		private System.Windows.Forms.Button buHinzufügen;
		private ZephirLabel lbVerfügt;
		private ZephirListView lvAufträge;
		private System.Windows.Forms.ColumnHeader chVKKunde;
		private System.Windows.Forms.ColumnHeader chVKMenge;
		private System.Windows.Forms.ColumnHeader chVKRestmenge;
		private System.Windows.Forms.ColumnHeader chVKAngebotsfrist;
		private System.Windows.Forms.ColumnHeader chVKLieferfrist;
		private System.Windows.Forms.ColumnHeader chVKAuftrag;
		private System.Windows.Forms.GroupBox groupBox1;
		private DecimalTextBox tbMinBestand;
		private ZephirLabel label6;
		private ZephirLabel label14;
		private DecimalTextBox tbBestand;
		private DecimalTextBox tbMaxBestand;
		private DecimalTextBox tbBestellt;
		private ZephirLabel label15;
		private ZephirLabel label5;
		private DecimalTextBox tbNorm;
		private ZephirLabel label4;
		private ZephirLabel label3;
		private DecimalTextBox tbVerfügt;
		private ZephirListView lvProduktion;
		private System.Windows.Forms.ColumnHeader chKunde;
		private System.Windows.Forms.ColumnHeader chMenge;
		private System.Windows.Forms.ColumnHeader chMengeZusatz;
		private System.Windows.Forms.ColumnHeader chProduktionsende;
		private System.Windows.Forms.ColumnHeader chAuftrag;
		private System.Windows.Forms.GroupBox groupBox3;
		private ZephirRadioButton rbAuftragEinzeln;
		private System.Windows.Forms.Button buAbbrechen;
		private EinheitenControl ucMenge;
		private System.Windows.Forms.Button buProduzieren;
		private ZephirCheckBox cbAnfügen;
		private ZephirLabel label1;
		private ZephirRadioButton rbAuftragZusammen;
		private DecimalTextBox tbProdEingesteuert;
		private DecimalTextBox tbProd;
		private ZephirLabel zephirLabel2;
		private ZephirLabel zephirLabel1;
		private System.Windows.Forms.Button buDelegieren;
		private ZephirLabel labelEinkauf1;
		private ZephirLabel labelEinkauf2;
		/// <summary>
		/// Small-image list for lvAufträge. In offer mode a row's icon index comes from
		/// PPSEinrichtung.GetImageIndexForChance.
		/// </summary>
		private System.Windows.Forms.ImageList ilPfeile;

        #endregion

        #region Eigenschaften

        /// <summary>
        /// Settings loaded once. MengenAngabenMaxNKS and MengenAngabenNKS_PPS give the decimal
        /// places that are glued after "n" to build numeric format strings; a value of 3 gives
        /// "n3", which shows 1234.5 as "1,234.500" under an English culture.
        /// </summary>
        private ZephirEinrichtung waWiEinrichtung
        {
            get
            {
                if (this.wawieinrichtung == null)
                {

                    this.wawieinrichtung = ZephirEinrichtung.GetEinrichtung();
                }
                return this.wawieinrichtung;
            }
        }
        /// <summary>
        /// Returns pvColl, and first creates an empty collection if the field is still null.
        /// </summary>
        private ProduktionsvorschlagCollection ProdVorschlagCollection
		{
			get
			{
				if(pvColl != null)
					return pvColl;
				else
					return pvColl = new ProduktionsvorschlagCollection();
			}
		}
		/// <summary>
		/// Quantity converted by the last Produzieren run: the ProduzierendeMenge values of the
		/// orders created plus the Menge of each saved change order.
		/// </summary>
		public decimal AbzuziehendeMenge {
			get { return abzuziehendeMenge;}
		}

		/// <summary>
		/// Loads the Technologie from the article's TechnologieID on first use. Any exception is
		/// swallowed and gives null. With no proposal set the result is always null.
		/// </summary>
		private Technologie AktTechnologie
		{
			get
			{
				if(produktionsVorschlagPPS != null)
				{
					if(aktTech == null)
					{
						try
						{
							aktTech = new Technologie(produktionsVorschlagPPS.Artikel.TechnologieID);
						}
						catch(System.Exception)
						{
							aktTech = null;
						}
					}
					return aktTech;
				}
				else
					return null;
			}
		}
		#endregion

		#region Konstruktion
		/// <summary>
		/// Builds only the controls and the image list. produktionsVorschlagPPS stays null and Init
		/// is not called, so no data is loaded.
		/// </summary>
		public ProduktionvorschlagDialog()
		{
			// Windows Form-Designer Unterstützung
			InitializeComponent();
			lvAufträge.SmallImageList = ilPfeile;
		}
		/// <summary>
		/// Fields are assigned first because AnpassenAnZuständigkeit reads isAngebot and Init reads
		/// both fields.
		/// </summary>
		public ProduktionvorschlagDialog(ProduktionsvorschlagPPS produktionsVorschlagPPS, bool isAngebot)
		{
			InitializeComponent();

			this.produktionsVorschlagPPS = produktionsVorschlagPPS;
			this.isAngebot = isAngebot;
			AnpassenAnZuständigkeit(produktionsVorschlagPPS.Ausgegraut);
			lvAufträge.SmallImageList = ilPfeile;
			Init();
		}

		/// <summary>
		/// The base class disposes the controls. components holds the image list, and epMenge is
		/// freed here by hand.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			if(disposing && epMenge != null)
				epMenge.Dispose();
			base.Dispose(disposing);
		}
		#endregion

		#region Initialisierung
		/// <summary>
		/// Runs once from the constructor. The event handlers it attaches would be attached twice
		/// if it ran again.
		/// </summary>
		private void Init()
		{
			ucMenge.User = User.Current;
			pvColl = new ProduktionsvorschlagCollection();
			abzuziehendeMenge = 0;
			// With no logged-in user it stops here. pvColl already exists, but formats, handlers,
			// column types and lists stay unset.
			if(User.Current == null)
				return;
            // Stock fields use MengenAngabenMaxNKS, while the two production fields below use
            // MengenAngabenNKS_PPS.
            tbMaxBestand.Format = "n" + this.waWiEinrichtung.MengenAngabenMaxNKS.ToString();
            tbMinBestand.Format = "n" + this.waWiEinrichtung.MengenAngabenMaxNKS.ToString();
            tbNorm.Format = "n" + this.waWiEinrichtung.MengenAngabenMaxNKS.ToString();
            tbBestand.Format = "n" + this.waWiEinrichtung.MengenAngabenMaxNKS.ToString();
            tbBestellt.Format = "n" + this.waWiEinrichtung.MengenAngabenMaxNKS.ToString();
            tbVerfügt.Format = "n" + this.waWiEinrichtung.MengenAngabenMaxNKS.ToString();
            tbProd.Format= "n" + this.waWiEinrichtung.MengenAngabenNKS_PPS.ToString();
            tbProdEingesteuert.Format = "n" + this.waWiEinrichtung.MengenAngabenNKS_PPS.ToString();

            // These handlers are attached here. buHinzufügen and buEntfernen are attached in
            // InitializeComponent instead.
            lvAufträge.ItemActivate += new EventHandler(lvAufträge_ItemActivate);
			rbAuftragEinzeln.CheckedChanged +=new EventHandler(rbAuftragEinzeln_CheckedChanged);
			// Both radio buttons share one handler that reads only rbAuftragZusammen.Checked, so a
			// change to either one gives the same result.
			rbAuftragZusammen.CheckedChanged +=new EventHandler(rbAuftragEinzeln_CheckedChanged);
			lvAufträge.SelectedIndexChanged += new EventHandler(lvAufträge_SelectedIndexChanged);
			buProduzieren.Click += new EventHandler(buProduzieren_Click);
			buDelegieren.Click += new EventHandler(buDelegieren_Click);
			buAbbrechen.Click += new EventHandler(buAbbrechen_Click);

            // The array has one slot per column. chVKAngebotsfrist gets no entry and keeps
            // default(ZephirColumnTypes).
            ZephirColumnTypes[] cts = new ZephirColumnTypes[lvAufträge.Columns.Count];
            cts[chVKKunde.Index] = ZephirColumnTypes.Text;
            cts[chVKMenge.Index] = ZephirColumnTypes.Currency;
            cts[chVKRestmenge.Index] = ZephirColumnTypes.Currency;
            cts[chVKLieferfrist.Index] = ZephirColumnTypes.Datum;
            cts[chVKAuftrag.Index] = ZephirColumnTypes.Text;
			lvAufträge.SetColumnTypes(cts);

		    // In offer mode merging and attaching to an existing order are locked, so proposals
		    // are built only one row at a time.
		    if(isAngebot)
			{
				rbAuftragZusammen.Protected = true;
				cbAnfügen.Protected = true;
				this.Text = Sprachtools.Translate("Fertigungsangebote für Artikel: ")
					+ produktionsVorschlagPPS.Artikelnummer + " - " + produktionsVorschlagPPS.Bez1;
				this.lbVerfügt.Text = Sprachtools.Translate("Verfügt durch Angebot(e)");
				this.lbFA.Text = Sprachtools.Translate("Wandeln in Fertigungsangebot(e)");
			}
			else
			{
				this.Text = Sprachtools.Translate("Fertigungsaufträge für Artikel: ")
					+ produktionsVorschlagPPS.Artikelnummer + " - " + produktionsVorschlagPPS.Bez1;
				this.lbVerfügt.Text = Sprachtools.Translate("Verfügt durch Aufträge");
				this.lbFA.Text = Sprachtools.Translate("Wandeln in Fertigungsaufträge");
				
				// Order rows have no offer validity date, so this column is hidden and marked as
				// protected.
				lvAufträge.HideColumn(chVKAngebotsfrist);
				lvAufträge.SpaltenGeschützt[chVKAngebotsfrist.Index] = 1;
			}

			// Setting Checked raises the handler attached above. It turns MultiSelect off and
			// unlocks ucMenge.
			rbAuftragEinzeln.Checked = true;
			cbAnfügen.Checked = false;
			chMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			chMengeZusatz.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			chVKMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// The handler is attached only after the initial unchecked state is set, so loading
			// runs no order lookup.
			cbAnfügen.CheckedChanged +=new EventHandler(cbAnfügen_CheckedChanged);
            // The property access in the condition fills aktTech, and the assignment then reads
            // that field directly. Without a lot size, ucMenge keeps its default unit category.
            if (this.AktTechnologie != null && this.AktTechnologie.Losgröße != null)
            {
                this.ucMenge.EinheitKategorie = aktTech.Losgröße.AktEinheit.Kategorie;
            }
			Maskenladen();
		}

		/// <summary>
		/// Right after construction lvProduktion is empty, so buProduzieren starts disabled.
		/// </summary>
		private void Maskenladen()
		{
			LagerWerteAnzeigen();

			ListeLadenAufträge(lvAufträge, produktionsVorschlagPPS.Aufträge);
			buProduzieren.Enabled = lvProduktion.Items.Count != 0;
		}
		#endregion

		#region Listen laden / updaten

		/// <summary>
		/// Rebuilds the demand list from scratch, one row per ArtikelBestandsbedingung. Rows with a
		/// BelegID load their document to get the number and the type name; rows without one are
		/// shown as stock orders with no number.
		/// </summary>
		private void ListeLadenAufträge(ZephirListView lv, System.Collections.IList liste)
		{
			lv.Empty();

			foreach(ArtikelBestandsbedingung abd in liste)
			{
				ListViewItem lvi = lv.CreateNewItem(abd);

				string TyStr = "Lagerauftrag";
                string nummer = "";

                if (abd.BelegID != 0)
                {
                    var beleg = BelegController.BelegLaden(abd.BelegID);
                    nummer = beleg.BelegNummer.ToString();
                    TyStr = WindowsControlLibrary.Belege.BelegTypen.TypName(beleg.BelegTyp);

                    // Call-off orders are renamed and drawn in grey, but otherwise they are
                    // treated like any other document row.
                    if (TyStr == "AbrufAuftrag")
                    {
                        TyStr = "Abrufauftrag";
                        lvi.ForeColor = System.Drawing.Color.FromArgb(112, 112, 112);
                    }                 
                }

				if(abd.ProduktionMenge != null)
					lvi.SubItems[chVKMenge.Index].Text = abd.ProduktionMenge.ToString("n" + this.waWiEinrichtung.MengenAngabenNKS_PPS.ToString());
				if(abd.Restmenge != null)
                    lvi.SubItems[chVKRestmenge.Index].Text = abd.Restmenge.ToString("n" + this.waWiEinrichtung.MengenAngabenNKS_PPS.ToString());
				if(abd.GeschäftspartnerToString != null)
					lvi.SubItems[chVKKunde.Index].Text = Sprachtools.Translate("{0} - {1}",abd.GeschäftspartnerNummer,abd.GeschäftspartnerToString);

                // A stock order has an empty number, so the "{0} {1}" pattern leaves a trailing
                // space after the translated type name.
                lvi.SubItems[chVKAuftrag.Index].Text = Sprachtools.Translate("{0} {1}", Sprachtools.TranslateVar(TyStr), nummer);

                // In offer mode Lieferfrist fills the offer validity column and Lieferfrist2 fills
                // the delivery column. Every other row shows Lieferfrist as the delivery date.
                // Only offer rows with a document get a chance icon.
                if (isAngebot && TyStr != "Lagerauftrag")
                {
                    var pEinrichtung = PPSEinrichtung.GetEinrichtung();

                    if (pEinrichtung != null)
                    {
                        lvi.ImageIndex = pEinrichtung.GetImageIndexForChance((byte)abd.Chance);
                    }

                    if (abd.Lieferfrist != null)
                        lvi.SubItems[chVKAngebotsfrist.Index].Text = abd.Lieferfrist.Date.ToShortDateString();
                    if (abd.Lieferfrist2 != null)
                        lvi.SubItems[chVKLieferfrist.Index].Text = abd.Lieferfrist2.Date.ToShortDateString();
                }
                else
                {
                    if (abd.Lieferfrist != null)
                        lvi.SubItems[chVKLieferfrist.Index].Text = abd.Lieferfrist.Date.ToShortDateString();
                }
			}

			// Sorting happens once, after all rows are filled.
			lv.SortBy();
		}

		/// <summary>
		/// warnung is the proposal's Ausgegraut flag. When it is set, the two red labels appear and
		/// the button offers the opposite hand-over. In offer mode the button is always hidden.
		/// </summary>
		private void AnpassenAnZuständigkeit(bool warnung)
		{
			buDelegieren.Visible = !isAngebot;
			
			if(warnung)
			{
				labelEinkauf1.Visible = true;
				labelEinkauf2.Visible = true;
				buDelegieren.Text = Sprachtools.Translate("An Produktionsliste übergeben");
			}
			else
			{
				labelEinkauf1.Visible = false;
				labelEinkauf2.Visible = false;
				buDelegieren.Text = Sprachtools.Translate("An Einkauf übergeben");
			}
		}

		/// <summary>
		/// Refreshes one demand row after its Restmenge changed and puts the object back into Tag.
		/// It uses bed.Beleg instead of loading the document again, and it leaves the customer
		/// column and the icon alone for rows without a document.
		/// </summary>
		private void UpdateListviewItemAufträge(ListViewItem lvi, ArtikelBestandsbedingung bed)
		{
            var beleg = bed.Beleg;
			string belegTyp = "Lagerauftrag";
            string nummer = "";

            if (beleg != null)
            {
                nummer = beleg.BelegNummer.ToString();
                belegTyp = WindowsControlLibrary.Belege.BelegTypen.TypName(beleg.BelegTyp);
                lvi.SubItems[chVKKunde.Index].Text = Sprachtools.Translate("{0} - {1}", bed.GeschäftspartnerNummer, bed.GeschäftspartnerToString);
            }

            // Joined with a plain space instead of the "{0} {1}" pattern used when the list is
            // loaded.
            lvi.SubItems[chVKAuftrag.Index].Text = Sprachtools.TranslateVar(belegTyp) + " " + nummer;

            if (bed.ProduktionMenge != null)
                lvi.SubItems[chVKMenge.Index].Text = bed.ProduktionMenge.ToString("n" + this.waWiEinrichtung.MengenAngabenNKS_PPS.ToString());
            if (bed.Restmenge != null)
                lvi.SubItems[chVKRestmenge.Index].Text = bed.Restmenge.ToString("n" + this.waWiEinrichtung.MengenAngabenNKS_PPS.ToString()); ;

            if (isAngebot)
            {
                if (bed.Lieferfrist != null)
                    lvi.SubItems[chVKAngebotsfrist.Index].Text = bed.Lieferfrist.Date.ToShortDateString();
                if (bed.Lieferfrist2 != null)
                    lvi.SubItems[chVKLieferfrist.Index].Text = bed.Lieferfrist2.Date.ToShortDateString();
            }
            else
            {
                if (bed.Lieferfrist != null)
                    lvi.SubItems[chVKLieferfrist.Index].Text = bed.Lieferfrist.Date.ToShortDateString();
            }

            lvi.Tag = bed;
		}

		/// <summary>
		/// Shows a proposal in lvProduktion. A proposal with ExtendsVorschlag rewrites every
		/// existing row whose Tag has the same InterneID and returns the last one matched; if
		/// nothing matches, it returns a new row that is never added. Any other proposal gets a new
		/// row appended. A null proposal gives null.
		/// </summary>
		private ListViewItem InsertProduktionsvorschlagInListview(Produktionsvorschlag pv)
		{
			if(pv != null)
			{				
				// Pre-filled with one empty string per column, so every SubItems index exists and
				// the += below starts from an empty string.
				ListViewItem lvi = new ListViewItem(new string[lvProduktion.Columns.Count]);
				if (pv.ExtendsVorschlag)
				{
					foreach (ListViewItem item in lvProduktion.Items)
					{
						Produktionsvorschlag pvItem = (Produktionsvorschlag)item.Tag;
						if (pvItem != null && pvItem.InterneID == pv.InterneID)
						{
							if (pv.Kunde != null)
								item.SubItems[chKunde.Index].Text = Sprachtools.Translate("{0} - {1}", pv.Kunde.Nummer, pv.Kunde);
							if (pv.ProduzierendeMenge != null)
								item.SubItems[chMenge.Index].Text = pv.ProduzierendeMenge.ToString("n" + this.waWiEinrichtung.MengenAngabenMaxNKS.ToString());
							if (pv.ZusatzMenge != null)
								item.SubItems[chMengeZusatz.Index].Text = pv.ZusatzMenge.ToString("n" + this.waWiEinrichtung.MengenAngabenMaxNKS.ToString());
							if (pv.BelegZuordnungCollection != null && pv.BelegZuordnungCollection.Count > 0)
							{
								item.SubItems[chProduktionsende.Index].Text = "";
								item.SubItems[chAuftrag.Index].Text = "";
								// Joins the dates and the document labels with ", " after every
								// entry except the last. With three assignments, Count - i is 3, 2
								// and 1, so separators follow i = 0 and i = 1. The type name and
								// the number are glued together with no space.
								for (int i = 0; i < pv.BelegZuordnungCollection.Count; i++)
								{
									BelegZuordnung bz = pv.BelegZuordnungCollection[i];
									if (bz.Beleg != null && pv.Lieferfrist != null)
										item.SubItems[chProduktionsende.Index].Text += pv.Lieferfrist.Date.ToShortDateString();
									if (bz.Beleg != null)
										item.SubItems[chAuftrag.Index].Text += Sprachtools.TranslateVar(WindowsControlLibrary.Belege.BelegTypen.TypName(bz.Beleg.BelegTyp)) + bz.BelegNummer.ToString();
									if (pv.BelegZuordnungCollection.Count - i != 1)
									{
										if (bz.Beleg != null && pv.Lieferfrist != null)
											item.SubItems[chProduktionsende.Index].Text += ", ";
										if (bz.Beleg != null)
											item.SubItems[chAuftrag.Index].Text += ", ";
									}
								}
							}
							// The existing row becomes the return value, and its Tag now points at
							// the new proposal object.
							lvi = item;
							lvi.Tag = pv;
						}
					}

				}
				else
				{
					if (pv.Kunde != null)
						lvi.SubItems[chKunde.Index].Text = Sprachtools.Translate("{0} - {1}", pv.Kunde.Nummer, pv.Kunde);
					if (pv.ProduzierendeMenge != null)
						lvi.SubItems[chMenge.Index].Text = pv.ProduzierendeMenge.ToString("n" + this.waWiEinrichtung.MengenAngabenMaxNKS.ToString());
					if (pv.ZusatzMenge != null)
						lvi.SubItems[chMengeZusatz.Index].Text = pv.ZusatzMenge.ToString("n" + this.waWiEinrichtung.MengenAngabenMaxNKS.ToString());
					if (pv.BelegZuordnungCollection != null && pv.BelegZuordnungCollection.Count > 0)
					{
						for (int i = 0; i < pv.BelegZuordnungCollection.Count; i++)
						{
							BelegZuordnung bz = pv.BelegZuordnungCollection[i];
							if (bz.Beleg != null && pv.Lieferfrist != null)
								lvi.SubItems[chProduktionsende.Index].Text += pv.Lieferfrist.Date.ToShortDateString();
							if (bz.Beleg != null)
								lvi.SubItems[chAuftrag.Index].Text += Sprachtools.TranslateVar(WindowsControlLibrary.Belege.BelegTypen.TypName(bz.Beleg.BelegTyp)) + bz.BelegNummer.ToString();
							if (pv.BelegZuordnungCollection.Count - i != 1)
							{
								if (bz.Beleg != null && pv.Lieferfrist != null)
									lvi.SubItems[chProduktionsende.Index].Text += ", ";
								if (bz.Beleg != null)
									lvi.SubItems[chAuftrag.Index].Text += ", ";
							}
						}
					}
					lvi.Tag = pv;
					lvProduktion.Items.Add(lvi);
				}
				return lvi;
			}
			return null;
		}

		/// <summary>
		/// Used for the merged proposal. The customer column is rebuilt from every assignment's
		/// customer number and name. The first loop reads BelegZuordnungCollection.Count without a
		/// null check, so the proposal must carry a collection.
		/// </summary>
		private void UpdateProduktionListView(ListViewItem prodLVI, Produktionsvorschlag pv)
		{
			if(pv != null && prodLVI != null)
			{
				prodLVI.SubItems[chKunde.Index].Text = "";
				for (int i = 0; i < pv.BelegZuordnungCollection.Count; i++)
				{
					BelegZuordnung bz = pv.BelegZuordnungCollection[i];
					prodLVI.SubItems[chKunde.Index].Text += Sprachtools.Translate("{0} - {1}"
						,bz.KundenNummer,bz.KundenBez);
					if (pv.BelegZuordnungCollection.Count - i != 1)
					{
						prodLVI.SubItems[chKunde.Index].Text += ", ";
					}
				}

				if(pv.ProduzierendeMenge != null)
					prodLVI.SubItems[chMenge.Index].Text = pv.ProduzierendeMenge.ToString("n" + this.waWiEinrichtung.MengenAngabenMaxNKS.ToString());
				if(pv.ZusatzMenge != null)
					prodLVI.SubItems[chMengeZusatz.Index].Text = pv.ZusatzMenge.ToString("n" + this.waWiEinrichtung.MengenAngabenMaxNKS.ToString());
				if (pv.BelegZuordnungCollection != null && pv.BelegZuordnungCollection.Count > 0)
				{
					prodLVI.SubItems[chProduktionsende.Index].Text = "";
					prodLVI.SubItems[chAuftrag.Index].Text = "";
					for (int i = 0; i < pv.BelegZuordnungCollection.Count; i++)
					{
						BelegZuordnung bz = pv.BelegZuordnungCollection[i];
						if(bz.Beleg != null && pv.Lieferfrist != null)
							prodLVI.SubItems[chProduktionsende.Index].Text += pv.Lieferfrist.Date.ToShortDateString();
						if(bz.Beleg != null)
							prodLVI.SubItems[chAuftrag.Index].Text += Sprachtools.TranslateVar(WindowsControlLibrary.Belege.BelegTypen.TypName(bz.Beleg.BelegTyp)) + bz.BelegNummer.ToString();
						if (pv.BelegZuordnungCollection.Count - i != 1)
						{
							if (bz.Beleg != null && pv.Lieferfrist != null)
								prodLVI.SubItems[chProduktionsende.Index].Text += ", ";
							if (bz.Beleg != null)
								prodLVI.SubItems[chAuftrag.Index].Text += ", ";
						}
					}
				}
				prodLVI.Tag = pv;
			}
		}
		
		/// <summary>
		/// Copies the stock figures into the read-only boxes. InProduktion and
		/// InProduktionEingesteuert are read through .Wert, so both must be non-null.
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

		#endregion

		#region Events

		/// <summary>
		/// Cancel, which closing the window also gives, asks for confirmation only while proposals
		/// exist, and No keeps the dialog open. Abort always blocks closing. After
		/// buAbbrechen_Click has emptied pvColl, no second question comes.
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			if(DialogResult == DialogResult.Cancel)
			{
				if(pvColl != null && pvColl.Count > 0 && MessageBox.Show(this, Sprachtools.Translate("Das Abbrechen dieser Funktion verwirft alle getätigten Zuordnungen!\nMöchten sie dennoch abbrechen?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
				{
					e.Cancel = true;
					return;
				}
			}
			else if(DialogResult == DialogResult.Abort)
			{
				e.Cancel = true;
				return;
			}
			base.OnClosing (e);
		}

		/// <summary>
		/// Opens the sales document of the activated row as a modal editor. Stock order rows
		/// (BelegID 0) do nothing.
		/// </summary>
		private void lvAufträge_ItemActivate(object sender, System.EventArgs e)
		{
			if(lvAufträge.SelectedItems.Count != 0)
			{
				ArtikelBestandsbedingung abd = (ArtikelBestandsbedingung)lvAufträge.SelectedItems[0].Tag;
				if(abd.BelegID != 0)
				{
					using (VerkaufsBelegEditFormular vl = new VerkaufsBelegEditFormular(WaWi.Belege.Base.BelegController.BelegLaden(abd.BelegID)))
					{
                        vl.ShowDialog(this);
					}						
				}
			}
		}
		/// <summary>
		/// The delegation dialog is shown only if its DialogResult is not already Cancel after
		/// construction. After OK, Ausgegraut is worked out again from GetZuordnung: for 2 it is
		/// the inverse of BedarfInProduktionsliste, and otherwise it is true only for 0. For
		/// example, 2 with the setting true gives false.
		/// </summary>
		private void buDelegieren_Click(object sender, System.EventArgs e)
		{
            using (ArtikelModul.ProduktionsartikelDelegierenDialog pad = new ArtikelModul.ProduktionsartikelDelegierenDialog(produktionsVorschlagPPS.Artikel, true))
            {
                if (pad.DialogResult != System.Windows.Forms.DialogResult.Cancel)
                {
                    if (pad.ShowDialog(this) == DialogResult.OK)
                    {
                        int zuordnung = produktionsVorschlagPPS.Artikel.GetZuordnung();
                        if (zuordnung == 2)
                        {
                            produktionsVorschlagPPS.Ausgegraut = !PPSEinrichtung.GetEinrichtung().BedarfInProduktionsliste;
                        }
                        else
                        {
                            produktionsVorschlagPPS.Ausgegraut = (zuordnung == 0);
                        }
                        AnpassenAnZuständigkeit(produktionsVorschlagPPS.Ausgegraut);
                    }
                }
            }
		}

		private void buAbbrechen_Click(object sender, System.EventArgs e)
		{
			// Each pass removes one row, from the end, and hands its quantities back to the order
			// list; a row whose removal fails (UpdateListViewAufträgeAfterRemoveZuordnung returns
			// false) stays.
			if(pvColl != null && pvColl.Count > 0 && MessageBox.Show(this, Sprachtools.Translate("Das Abbrechen dieser Funktion verwirft alle getätigten Zuordnungen!\nMöchten sie dennoch abbrechen?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
			{
				// The button's own DialogResult is Cancel; setting None here stops the form from
				// closing.
				this.DialogResult = DialogResult.None;
				return;
			}
			for(int i = lvProduktion.Items.Count - 1; i >= 0; i--)
			{
				// AufträgeEntfernen acts on SelectedItems[0], so the selection is reduced to row i
				// first.
				lvProduktion.SelectedItems.Clear();
				lvProduktion.Items[i].Selected = true;
				AufträgeEntfernen();
			}
		}

		private void buProduzieren_Click(object sender, System.EventArgs e)
		{
			// Reset so a second run does not add to the quantities of an earlier one.
			abzuziehendeMenge = 0;   
			int pvCount = 0;
			int pvAenderungCount = 0;
		
			if(pvColl != null)
			{
				if (produktionsVorschlagPPS != null && produktionsVorschlagPPS.Ausgegraut)
				{
					if (MessageBox.Show(this, "Der Artikel wird bereits in der Bedarfsliste verwaltet.\nSoll dennoch ein Fertigungsauftrag erstellt werden?", "Achtung", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
					{
						return;
					}
				}

				foreach (Produktionsvorschlag pv in pvColl)
				{
					if (pv.PVArt == ProduktionvorschlagArt.Auftragsänderung)
					{
						pvAenderungCount++;
					}
					else
					{
						pvCount++;
					}
				}


				// Ordinary proposals become production orders. Any other kind is handled only if
				// it carries an ÄnderungsAuftrag, which is recalculated and saved.
				for(int i = 0; i < pvColl.Count; i++)
				{
					if (pvColl[i].PVArt == ProduktionvorschlagArt.Normale_Erstellung)
					{

                        Fertigungsauftrag erstFA = null;
						decimal progressVal = 0, saveVal = 0;

						progressVal = 0;
						if(pvColl[i].ProduzierendeMenge != null)
							progressVal = pvColl[i].ProduzierendeMenge.Wert;

						#region Erstellen
 
						// The order type follows the dialog mode: offer or order.
						erstFA = pvColl[i].CreateFertigungsauftrag(isAngebot ? FertigungsauftragTyp.Angebot : FertigungsauftragTyp.Auftrag);
						if(erstFA != null)
						{
                            ErstellteFA.Add(erstFA.ID);
                            foreach (Fertigungsauftrag UnterAuftrag in erstFA.UnterAufträge)
                            {
                                ErstellteFA.Add(UnterAuftrag.ID);
                            }
							// Only ProduzierendeMenge counts here, or 0 when it is null;
							// ZusatzMenge is not added.
							saveVal = progressVal;
							abzuziehendeMenge += saveVal;
						}
						else
						{
							try
							{
                               
								// The count taken beforehand shows whether AufträgeEntfernen
								// really removed the proposal. The catch below swallows any
								// failure, and the loop goes on.
								int anzahlVorher = pvColl.Count;
								lvProduktion.SelectedItems.Clear();
								lvProduktion.Items[i].Selected = true;
								AufträgeEntfernen();
								// After a removal every later row shifts up by one, so the index
								// steps back to revisit the position; lvProduktion rows and pvColl
								// entries are assumed to stay in the same order, as both are only
								// appended together and removed together.
								if (pvColl.Count < anzahlVorher)
									i--; // da das Element entfernt wird eine Position zurücktreten
							}
							catch
							{		
								// do nothing
							}
						}
						#endregion
					}                   
					else if (pvColl[i].ÄnderungsAuftrag != null)
					{
						// The main position takes the order's total quantity, MengenVerrechnen
						// spreads it with the POSITIONEN_UND_UA_SPEICHERN option, and Save writes
						// the order. The proposal's Menge then counts toward the total.
						pvColl[i].ÄnderungsAuftrag.HauptPosition.MengeEF = pvColl[i].ÄnderungsAuftrag.MengeGesamt;
						pvColl[i].ÄnderungsAuftrag.MengenVerrechnen(pvColl[i].ÄnderungsAuftrag.HauptPosition, Fertigungsauftrag.POSITIONEN_UND_UA_SPEICHERN);
						pvColl[i].ÄnderungsAuftrag.Save();

						abzuziehendeMenge += pvColl[i].Menge;
					}
				}
				// OK tells the caller that ErstellteFA and AbzuziehendeMenge are filled.
				base.DialogResult = DialogResult.OK;
				base.Dispose();	
			}
		}

		/// <summary>
		/// When the box is checked, this looks up the production orders already created for the
		/// article's technology. With none, it warns and unchecks the box again; that change
		/// re-enters this handler, which then does nothing because Checked is false.
		/// </summary>
		private void cbAnfügen_CheckedChanged(object sender, System.EventArgs e)
		{
			if(cbAnfügen.Checked && produktionsVorschlagPPS != null)
			{
				if(techForCheck == null)
					techForCheck = new Technologie(produktionsVorschlagPPS.Artikel.TechnologieID);
				if(techForCheck != null)
				{
					System.Collections.ArrayList erstellteFAs;
					erstellteFAs = Fertigungsauftrag.GetErstellteFertigungsaufträge(techForCheck.ID);
					if(erstellteFAs.Count == 0)
					{
						MessageBox.Show(this,Sprachtools.Translate("Es stehen keine Fertigungsaufträge zur Verfügung an welchen dieser Produktionsvorschlag angefügt werden kann.\r\nNur Fertigungsaufträgen mit dem Status 'erstellt' können Produktionsvorschläge hinzugefügt werden."),Sprachtools.Translate("Produktionsliste"),MessageBoxButtons.OK,MessageBoxIcon.Warning);
						cbAnfügen.Checked = false;
						return;
					}
				}
			}
		}

		/// <summary>
		/// The merge path runs only with more than one selected row and Zusammenfassen chosen. A
		/// single selection always goes through the one-at-a-time path. ApplicationExceptions from
		/// those paths are shown as notifications.
		/// </summary>
		private void buHinzufügen_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(CheckKonsistent())
				{
					if(lvAufträge.SelectedItems.Count > 0)
					{
						if(lvAufträge.SelectedItems.Count > 1 && rbAuftragZusammen.Checked)
						{
							AufträgeSammelErstellen();
						}
						else
						{
							AufträgeEinzelnErstellen();
						}
					}
					else
					{
						ZephirEvents.Notification(Sprachtools.Translate("Sie müssen mindestens einen Auftrag auswählen\nder in einen Produktionsauftrag überführt werden soll!"));
					}
				}
			}
			catch(System.ApplicationException aex)
			{
				ZephirEvents.Notification(aex);
			}
		}

		/// <summary>
		/// Removes only the first selected proposal, even when several are selected.
		/// </summary>
		private void buEntfernen_Click(object sender, System.EventArgs e)
		{
			if(lvProduktion.SelectedItems.Count > 0)
			{
				AufträgeEntfernen();
			}
			else
			{
				ZephirEvents.Notification(Sprachtools.Translate("Sie müssen mindestens einen Produktionsvorschlag auswählen\nder aus der Vorschlagsliste entfernt werden soll!"));
			}
		}

		/// <summary>
		/// Merge mode allows multi-select and locks ucMenge, because the quantity then comes from
		/// the sum of the selected rows.
		/// </summary>
		private void rbAuftragEinzeln_CheckedChanged(object sender, System.EventArgs e)
		{
			lvAufträge.MultiSelect = rbAuftragZusammen.Checked;
			ucMenge.Protected = rbAuftragZusammen.Checked;
		}

		/// <summary>
		/// Sums the Restmenge of all selected rows into ucMenge, starting from null, so the first
		/// addition has a null left operand. With nothing selected ucMenge gets null, which
		/// CheckKonsistent then rejects.
		/// </summary>
		private void lvAufträge_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			WertEinheit menge = null;
			foreach(ListViewItem li in lvAufträge.SelectedItems)
			{
				menge += ((ArtikelBestandsbedingung)li.Tag).Restmenge;
			}
			ucMenge.WertEinheit = menge;
		}
		#endregion

		#region Prüfmethoden
		/// <summary>
		/// Checks only that a quantity is present. Zero and negative values are rejected later, in
		/// AufträgeEinzelnErstellen.
		/// </summary>
		private bool CheckKonsistent()
		{
			if(epMenge == null)
				epMenge = new ErrorProvider(ucMenge);
			if(ucMenge.WertEinheit == null)
			{
				epMenge.SetError(ucMenge, Sprachtools.Translate("Bitte geben Sie eine Menge ein!"));
				return false;		
			}
			else
			{
				epMenge.SetError(ucMenge, "");
				return true;
			}
		}
		#endregion

		#region Logik
		/// <summary>
		/// For each selected row, the entered quantity is split into a production part and an extra
		/// part by comparing Restmenge with ProduktionMenge. With Restmenge 5 and an entry of 8,
		/// answering Yes gives production 5 and extra 3. Restmenge above ProduktionMenge or below 0
		/// throws. Answering No returns at once, and proposals already added for earlier rows stay.
		/// </summary>
		private void AufträgeEinzelnErstellen()
		{
			WertEinheit produktionsMenge = null;
			WertEinheit zusatzMenge = null;

			if(ucMenge.WertEinheit != null)
			{
				// A null quantity gets past this check, but CheckKonsistent has already rejected
				// that case.
				if(ucMenge.WertEinheit.Wert <= decimal.Zero)
				{
					ZephirEvents.Notification(Sprachtools.Translate("Es kann kein Auftrag angelegt werden dessen Menge 0 oder kleiner 0 ist!"));
					return;
				}	
			}
			foreach(ListViewItem li in lvAufträge.SelectedItems)
			{
				if(li != null)
				{
					ArtikelBestandsbedingung arbedAbzuzieh = (ArtikelBestandsbedingung)li.Tag;
					if(arbedAbzuzieh.Restmenge < arbedAbzuzieh.ProduktionMenge)
					{
                        if (arbedAbzuzieh.Restmenge.Wert == 0.0m)
                        {
                            if (MessageBox.Show(this,
                                Sprachtools.Translate("Die Auftragsmenge wurde schon komplett überführt!\nSoll eine zusätzliche Menge generiert werden?")
                                , Sprachtools.S_Frage, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                // With nothing left, the whole entry becomes extra quantity in the
                                // unit of the row's ProduktionMenge; produktionsMenge stays null.
                                zusatzMenge = new WertEinheit(ucMenge.Wert, arbedAbzuzieh.ProduktionMenge.AktEinheit);
                            }
                            else
                            {
                                return;
                            }
                        }
                        else if (arbedAbzuzieh.Restmenge.Wert > 0.0m)
                        {
                            if (arbedAbzuzieh.Restmenge < ucMenge.WertEinheit)
                            {
                                if (System.Windows.Forms.MessageBox.Show(this,
                                    Sprachtools.Translate("Die Auftragsmenge wird um {0} überschritten!\nSoll eine zusätzliche Menge generiert werden?"
                                    ,(ucMenge.WertEinheit - arbedAbzuzieh.Restmenge).ToString("n" + this.waWiEinrichtung.MengenAngabenMaxNKS.ToString()))
                                    , Sprachtools.S_Frage, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                {
                                    produktionsMenge = arbedAbzuzieh.Restmenge;
                                    zusatzMenge = ucMenge.WertEinheit - arbedAbzuzieh.Restmenge;
                                }
                                else
                                {
                                    return;
                                }
                            }
                            else if (arbedAbzuzieh.Restmenge >= ucMenge.WertEinheit)
                            {
                                produktionsMenge = ucMenge.WertEinheit;
                            }
                        }
                        else
                        {
                            throw new System.ApplicationException(Sprachtools.Translate("Die Restmenge ist kleiner als 0!"));
                        }
					}
                    else if (arbedAbzuzieh.Restmenge == arbedAbzuzieh.ProduktionMenge)
                    {
                        if (arbedAbzuzieh.Restmenge < ucMenge.WertEinheit)
                        {
                            if (System.Windows.Forms.MessageBox.Show(this,
                                Sprachtools.Translate("Die Auftragsmenge wird um {0} überschritten!\nSoll eine zusätzliche Menge generiert werden?",
                                (ucMenge.WertEinheit - arbedAbzuzieh.Restmenge).ToString("n" + this.waWiEinrichtung.MengenAngabenNKS_PPS.ToString()))
                                , Sprachtools.S_Frage, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                produktionsMenge = arbedAbzuzieh.Restmenge;
                                zusatzMenge = ucMenge.WertEinheit - arbedAbzuzieh.Restmenge;
                            }
                            else
                            {
                                return;
                            }
                        }
                        else if (arbedAbzuzieh.Restmenge >= ucMenge.WertEinheit)
                        {
                            produktionsMenge = ucMenge.WertEinheit;
                        }
                    }

                    else
					{
						throw new System.ApplicationException(Sprachtools.Translate("Restmenge ist größer als die zu produzierende Menge!"));
					}
					Produktionsvorschlag pv = null;
					// Neue Zuordnung im Neueintrag erstellen
					pv = new Produktionsvorschlag(arbedAbzuzieh, produktionsMenge, zusatzMenge, arbedAbzuzieh.BestellungArtikelPositionenID);
					
					// Falls der Kunde direkt zugeordnet werden soll
					if(cbAnfügen.Checked)
					{
						using(BelegAuftragZuordnungDLG dlg = new BelegAuftragZuordnungDLG(pv))
						{
							if(dlg.ShowDialog(this) == DialogResult.OK)
								pv = dlg.BerichtigteProduktionsvorschlag;
							else
								return;
						}
					}
					// Zu entfernenden Menge berechnen
					arbedAbzuzieh.Restmenge -= ucMenge.WertEinheit;
					if(arbedAbzuzieh.Restmenge != null && arbedAbzuzieh.Restmenge.Wert < 0)
						arbedAbzuzieh.Restmenge = new WertEinheit(0, arbedAbzuzieh.Restmenge.AktEinheit);
					
					#region Übergabe in Kundenstruktur
					// The list row is drawn first, then the demand row, and only then is the
					// proposal added to pvColl.
					InsertProduktionsvorschlagInListview(pv);
					#endregion
	
					#region Listview updaten
					UpdateListviewItemAufträge(li, arbedAbzuzieh);
					#endregion

					if(pv != null)
						pvColl.Add(pv);
				}
			}
			buProduzieren.Enabled = (pvColl.Count > 0);
		}

		/// <summary>
		/// Merges every selected row with a positive Restmenge into one proposal. The first such
		/// row creates it, and each later row adds its quantity and a BelegZuordnung. Each row's
		/// Restmenge drops to zero. Rows of 4 and 6 give a proposal of 10. ucMenge is not read
		/// here.
		/// </summary>
		private void AufträgeSammelErstellen()
		{
			WertEinheit neueMenge = null;
			Produktionsvorschlag pv = null;
			ListViewItem lvi = null;
			ZephirDate frist = null;
			foreach(ListViewItem listli in lvAufträge.SelectedItems)
			{
				if(listli != null)
				{
					ArtikelBestandsbedingung arbed = (ArtikelBestandsbedingung)listli.Tag;
					if(arbed.Restmenge != null && arbed.Restmenge.Wert > decimal.Zero)
					{
						// frist ends up as the earliest Lieferfrist among the merged rows.
						if(frist == null || frist > arbed.Lieferfrist)
						{
							frist = arbed.Lieferfrist;
						}
						neueMenge = arbed.Restmenge;
						// Subtracting the value from itself gives zero while keeping the unit.
						arbed.Restmenge = arbed.Restmenge - arbed.Restmenge;
						
						#region Neueintrag erstellen
						if(pv == null)
						{
							pv = new Produktionsvorschlag(arbed, neueMenge, null, arbed.BestellungArtikelPositionenID);
							lvi = InsertProduktionsvorschlagInListview(pv);
							pvColl.Add(pv);
						}
						else
						{
							// An earlier date already on the proposal is kept; a later one is
							// replaced by frist.
							if(pv.Lieferfrist == null || (frist != null && pv.Lieferfrist.Date > frist.Date))
							{
								pv.Lieferfrist = frist;
							}
							pv.ProduzierendeMenge += neueMenge;
							// Rows with a document carry document and customer data. Stock order
							// rows get zeros and an empty name, so they match later only by
							// position ID.
							if(arbed.BelegID != 0)
								pv.BelegZuordnungCollection.Add(new BelegZuordnung(arbed.BestellungArtikelPositionenID,neueMenge, null, 
									arbed.BelegNummer, arbed.Beleg.ID, arbed.Artikel.ID,
									arbed.Geschäftspartner.ID, 
									arbed.Geschäftspartner.Nummer, arbed.Geschäftspartner.FirmBez1, 0, arbed.Lieferfrist));
						
							else
								pv.BelegZuordnungCollection.Add(new BelegZuordnung(arbed.BestellungArtikelPositionenID,neueMenge, null, 
									0, 0, arbed.Artikel.ID,
									0, 0, "", 0, arbed.Lieferfrist));
							UpdateProduktionListView(lvi, pv);
						}						
						#endregion
						#region Listview updaten
						UpdateListviewItemAufträge(listli, arbed);
						#endregion
					}
				}
			}
			// After the loop the proposal's date is set to the earliest date found.
			if(pv != null)
				pv.Lieferfrist = frist;
			buProduzieren.Enabled = (pvColl.Count > 0);
		}

		/// <summary>
		/// The proposal leaves pvColl and the list only if at least one of its assignments found a
		/// matching demand row; otherwise nothing is removed.
		/// </summary>
		private void AufträgeEntfernen()
		{
			if(lvProduktion.SelectedItems.Count > 0)
			{
				Produktionsvorschlag pv = (Produktionsvorschlag)lvProduktion.SelectedItems[0].Tag;
				try
				{
					if(UpdateListViewAufträgeAfterRemoveZuordnung(pv))
					{
						pvColl.Remove(pv);
						lvProduktion.Items.Remove(lvProduktion.SelectedItems[0]);
					}
				}
				catch(System.ApplicationException aex)
				{
					ZephirEvents.Notification(aex);
				}
			}
			buProduzieren.Enabled = (pvColl.Count > 0);
		}

		/// <summary>
		/// For each assignment, the first demand row with the same document ID and position ID is
		/// found (for assignments without a document, a row with BelegID 0 and the same position
		/// ID). The assignment's Menge is added back to that row's Restmenge. Returns true as soon
		/// as any one assignment matched. A merged 4 + 6 proposal gives 4 and 6 back to its two
		/// rows.
		/// </summary>
		private bool UpdateListViewAufträgeAfterRemoveZuordnung(Produktionsvorschlag pv)
		{
			bool result = false;
			if(pv != null && pv.BelegZuordnungCollection != null)
			{
				foreach(BelegZuordnung bz in pv.BelegZuordnungCollection)
				{
					foreach(ListViewItem li in lvAufträge.Items)
					{
						ArtikelBestandsbedingung arbed = (ArtikelBestandsbedingung)li.Tag;
						if(bz.Beleg != null)
						{
							if(bz.Beleg.ID == arbed.BelegID && bz.BestellungArtikelPositionenID == arbed.BestellungArtikelPositionenID)
							{
								arbed.Restmenge += bz.Menge;
								UpdateListviewItemAufträge(li, arbed);
								result = true;
								// break stops at the first matching row, so each assignment's
								// quantity goes back only once.
								break;
							}
						}
                        else
                        {
                            if (arbed.BelegID == 0 && bz.BestellungArtikelPositionenID == arbed.BestellungArtikelPositionenID)
                            {
                                arbed.Restmenge += bz.Menge;
                                UpdateListviewItemAufträge(li, arbed);
                                result = true;
                                break;
                            }
                        }
					}
				}
			}
			return result;
		}

		#endregion

		#region Tastenereignisse

		/// <summary>
		/// The configured cancel key clicks Abbrechen. The OK key clicks Produzieren only while
		/// that button is enabled, and it is swallowed either way.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if(keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Cancel))
			{
				this.buAbbrechen.PerformClick();
				return true;
			}
			else if(keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Ok))
			{
				if(this.buProduzieren.Enabled)
					this.buProduzieren.PerformClick();

				return true;
			}
			return base.ProcessCmdKey (ref msg, keyData);
		} 
		#endregion

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Designer-built layout. It also attaches the add and remove button handlers and gives the
		/// cancel button DialogResult.Cancel, which ends the dialog unless buAbbrechen_Click sets
		/// the result to None.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProduktionvorschlagDialog));
			this.ilPfeile = new System.Windows.Forms.ImageList(this.components);
			this.lbFA = new ZephirLabel();
			this.buEntfernen = new System.Windows.Forms.Button();
			this.buHinzufügen = new System.Windows.Forms.Button();
			this.lbVerfügt = new ZephirLabel();
			this.lvAufträge = new ZephirListView();
			this.chVKKunde = new System.Windows.Forms.ColumnHeader();
			this.chVKMenge = new System.Windows.Forms.ColumnHeader();
			this.chVKRestmenge = new System.Windows.Forms.ColumnHeader();
			this.chVKAngebotsfrist = new System.Windows.Forms.ColumnHeader();
			this.chVKLieferfrist = new System.Windows.Forms.ColumnHeader();
			this.chVKAuftrag = new System.Windows.Forms.ColumnHeader();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.zephirLabel2 = new ZephirLabel();
			this.zephirLabel1 = new ZephirLabel();
			this.tbProdEingesteuert = new DecimalTextBox();
			this.tbProd = new DecimalTextBox();
			this.tbMinBestand = new DecimalTextBox();
			this.label6 = new ZephirLabel();
			this.label14 = new ZephirLabel();
			this.tbBestand = new DecimalTextBox();
			this.tbMaxBestand = new DecimalTextBox();
			this.tbBestellt = new DecimalTextBox();
			this.label15 = new ZephirLabel();
			this.label5 = new ZephirLabel();
			this.tbNorm = new DecimalTextBox();
			this.label4 = new ZephirLabel();
			this.label3 = new ZephirLabel();
			this.tbVerfügt = new DecimalTextBox();
			this.lvProduktion = new ZephirListView();
			this.chKunde = new System.Windows.Forms.ColumnHeader();
			this.chMenge = new System.Windows.Forms.ColumnHeader();
			this.chMengeZusatz = new System.Windows.Forms.ColumnHeader();
			this.chProduktionsende = new System.Windows.Forms.ColumnHeader();
			this.chAuftrag = new System.Windows.Forms.ColumnHeader();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.labelEinkauf2 = new ZephirLabel();
			this.labelEinkauf1 = new ZephirLabel();
			this.buDelegieren = new System.Windows.Forms.Button();
			this.rbAuftragEinzeln = new ZephirRadioButton();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.ucMenge = new EinheitenControl();
			this.buProduzieren = new System.Windows.Forms.Button();
			this.cbAnfügen = new ZephirCheckBox();
			this.label1 = new ZephirLabel();
			this.rbAuftragZusammen = new ZephirRadioButton();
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
			this.tbProdEingesteuert.MaxValue = new decimal(new int[] {
			1316134902,
			2328,
			0,
			65536});
			this.tbProdEingesteuert.MinValue = new decimal(new int[] {
			1316134902,
			2328,
			0,
			-2147418112});
			this.tbProdEingesteuert.Name = "tbProdEingesteuert";
			this.tbProdEingesteuert.Protected = true;
			this.tbProdEingesteuert.ReadOnly = true;
			this.tbProdEingesteuert.Size = new System.Drawing.Size(112, 21);
			this.tbProdEingesteuert.TabIndex = 58;
			this.tbProdEingesteuert.TabStop = false;
			this.tbProdEingesteuert.Value = new decimal(new int[] {
			0,
			0,
			0,
			131072});
			// 
			// tbProd
			// 
			this.tbProd.BackColor = System.Drawing.Color.Beige;
			this.tbProd.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tbProd.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbProd.Location = new System.Drawing.Point(272, 67);
			this.tbProd.MaxValue = new decimal(new int[] {
			1316134902,
			2328,
			0,
			65536});
			this.tbProd.MinValue = new decimal(new int[] {
			1316134902,
			2328,
			0,
			-2147418112});
			this.tbProd.Name = "tbProd";
			this.tbProd.Protected = true;
			this.tbProd.ReadOnly = true;
			this.tbProd.Size = new System.Drawing.Size(112, 21);
			this.tbProd.TabIndex = 57;
			this.tbProd.TabStop = false;
			this.tbProd.Value = new decimal(new int[] {
			0,
			0,
			0,
			131072});
			// 
			// tbMinBestand
			// 
			this.tbMinBestand.BackColor = System.Drawing.Color.Beige;
			this.tbMinBestand.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tbMinBestand.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbMinBestand.Location = new System.Drawing.Point(72, 21);
			this.tbMinBestand.MaxValue = new decimal(new int[] {
			1316134902,
			2328,
			0,
			65536});
			this.tbMinBestand.MinValue = new decimal(new int[] {
			1316134902,
			2328,
			0,
			-2147418112});
			this.tbMinBestand.Name = "tbMinBestand";
			this.tbMinBestand.Protected = true;
			this.tbMinBestand.ReadOnly = true;
			this.tbMinBestand.Size = new System.Drawing.Size(112, 21);
			this.tbMinBestand.TabIndex = 46;
			this.tbMinBestand.TabStop = false;
			this.tbMinBestand.Value = new decimal(new int[] {
			0,
			0,
			0,
			131072});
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
			this.tbBestand.MaxValue = new decimal(new int[] {
			1316134902,
			2328,
			0,
			65536});
			this.tbBestand.MinValue = new decimal(new int[] {
			1316134902,
			2328,
			0,
			-2147418112});
			this.tbBestand.Name = "tbBestand";
			this.tbBestand.Protected = true;
			this.tbBestand.ReadOnly = true;
			this.tbBestand.Size = new System.Drawing.Size(112, 21);
			this.tbBestand.TabIndex = 23;
			this.tbBestand.TabStop = false;
			this.tbBestand.Value = new decimal(new int[] {
			0,
			0,
			0,
			131072});
			// 
			// tbMaxBestand
			// 
			this.tbMaxBestand.BackColor = System.Drawing.Color.Beige;
			this.tbMaxBestand.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tbMaxBestand.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbMaxBestand.Location = new System.Drawing.Point(72, 67);
			this.tbMaxBestand.MaxValue = new decimal(new int[] {
			1316134902,
			2328,
			0,
			65536});
			this.tbMaxBestand.MinValue = new decimal(new int[] {
			1316134902,
			2328,
			0,
			-2147418112});
			this.tbMaxBestand.Name = "tbMaxBestand";
			this.tbMaxBestand.Protected = true;
			this.tbMaxBestand.ReadOnly = true;
			this.tbMaxBestand.Size = new System.Drawing.Size(112, 21);
			this.tbMaxBestand.TabIndex = 48;
			this.tbMaxBestand.TabStop = false;
			this.tbMaxBestand.Value = new decimal(new int[] {
			0,
			0,
			0,
			131072});
			// 
			// tbBestellt
			// 
			this.tbBestellt.BackColor = System.Drawing.Color.Beige;
			this.tbBestellt.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tbBestellt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBestellt.Location = new System.Drawing.Point(272, 44);
			this.tbBestellt.MaxValue = new decimal(new int[] {
			1316134902,
			2328,
			0,
			65536});
			this.tbBestellt.MinValue = new decimal(new int[] {
			1316134902,
			2328,
			0,
			-2147418112});
			this.tbBestellt.Name = "tbBestellt";
			this.tbBestellt.Protected = true;
			this.tbBestellt.ReadOnly = true;
			this.tbBestellt.Size = new System.Drawing.Size(112, 21);
			this.tbBestellt.TabIndex = 53;
			this.tbBestellt.TabStop = false;
			this.tbBestellt.Value = new decimal(new int[] {
			0,
			0,
			0,
			131072});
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
			this.tbNorm.MaxValue = new decimal(new int[] {
			1316134902,
			2328,
			0,
			65536});
			this.tbNorm.MinValue = new decimal(new int[] {
			1316134902,
			2328,
			0,
			-2147418112});
			this.tbNorm.Name = "tbNorm";
			this.tbNorm.Protected = true;
			this.tbNorm.ReadOnly = true;
			this.tbNorm.Size = new System.Drawing.Size(112, 21);
			this.tbNorm.TabIndex = 44;
			this.tbNorm.TabStop = false;
			this.tbNorm.Value = new decimal(new int[] {
			0,
			0,
			0,
			131072});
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
			this.tbVerfügt.MaxValue = new decimal(new int[] {
			1316134902,
			2328,
			0,
			65536});
			this.tbVerfügt.MinValue = new decimal(new int[] {
			1316134902,
			2328,
			0,
			-2147418112});
			this.tbVerfügt.Name = "tbVerfügt";
			this.tbVerfügt.Protected = true;
			this.tbVerfügt.ReadOnly = true;
			this.tbVerfügt.Size = new System.Drawing.Size(112, 21);
			this.tbVerfügt.TabIndex = 56;
			this.tbVerfügt.TabStop = false;
			this.tbVerfügt.Value = new decimal(new int[] {
			0,
			0,
			0,
			131072});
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
			this.ucMenge.EinheitenListe = null;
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
