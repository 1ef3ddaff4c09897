/*
 * Provides the editing form for suppliers and manufacturers on top of the generic business-partner
 * form. The constructor chooses an access role and a sort role from the supplier type, relabels
 * the inherited controls through OnInit, and sets up the search panel. The Konditionen and
 * Kontakte tabs are filled lazily. Two flags record whether each tab has been loaded:
 * OnMaskenLaden fills only the selected tab, OnSave checks the flags before writing tab values
 * back, and OnResetTabPageFlags clears them. Focus handlers pass the "active" frame between the
 * search panel, contacts and categories, and enable or disable toolbar buttons to match. The
 * search panel's two filter checkboxes are kept per user, saved in OnClosing and read back by
 * CheckBoxen.
 */
using WindowsControlLibrary;
using FiBuModul.Base;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;

namespace LieferantenModul
{
	public partial class LieferantenFormular : GeschäftspartnerModul.GeschäftspartnerFormular
	{
		#region Vars

		/// <summary>
		/// Set to true only by InitTabKonditionen and cleared by OnInit and OnResetTabPageFlags.
		/// OnSave writes cbPreiseNichtAbspeichern back only while this is true, because until then
		/// the checkbox has not been filled from the current record.
		/// </summary>
		private bool tabKonditionenLoaded;
		/// <summary>
		/// Set to true only by InitTabKontakte. OnSave calls InitTabKontakte when this is false, so
		/// cobABC holds the record's ABC value before that value is written back.
		/// </summary>
		private bool tabKontakteLoaded;
	    private IContainer components;
		private System.Windows.Forms.GroupBox groupBox11;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox27;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox28;
		private WindowsControlLibrary.BaseControls.ZephirLabel label33;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox29;
		private WindowsControlLibrary.BaseControls.ZephirLabel label43;
		private WindowsControlLibrary.BaseControls.ZephirLabel label44;
		private WindowsControlLibrary.BaseControls.ZephirLabel label127;
		private WindowsControlLibrary.BaseControls.ZephirLabel label128;
		private WindowsControlLibrary.BaseControls.ZephirLabel label129;
		private WindowsControlLibrary.BaseControls.ZephirLabel label130;
		private WindowsControlLibrary.BaseControls.ZephirLabel label131;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox30;
		private WindowsControlLibrary.BaseControls.ZephirLabel label132;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox31;
		private WindowsControlLibrary.BaseControls.ZephirLabel label133;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox26;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox27;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox28;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox29;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox30;
		private System.Windows.Forms.GroupBox groupBox12;
		private System.Windows.Forms.GroupBox groupBox13;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox32;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox33;
		private WindowsControlLibrary.BaseControls.ZephirLabel label134;
		private WindowsControlLibrary.BaseControls.ZephirLabel label135;
		private WindowsControlLibrary.BaseControls.ZephirLabel label136;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox31;
		private WindowsControlLibrary.BaseControls.ZephirLabel label137;
		private WindowsControlLibrary.BaseControls.ZephirLabel label138;
		private WindowsControlLibrary.BaseControls.ZephirLabel label139;
		private WindowsControlLibrary.BaseControls.ZephirLabel label140;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox34;
		private WindowsControlLibrary.BaseControls.ZephirLabel label141;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox35;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox32;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox33;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox34;
		private WindowsControlLibrary.BaseControls.ZephirLabel label142;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox36;
		private WindowsControlLibrary.BaseControls.ZephirLabel label143;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox35;
		private WindowsControlLibrary.BaseControls.ZephirLabel label144;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox36;
		private WindowsControlLibrary.BaseControls.ZephirLabel label145;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox37;
		private WindowsControlLibrary.BaseControls.ZephirLabel label146;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox37;
		private WindowsControlLibrary.BaseControls.ZephirLabel label147;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox38;
		private WindowsControlLibrary.BaseControls.ZephirLabel label148;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox39;
		private WindowsControlLibrary.BaseControls.ZephirLabel label149;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox38;
		private System.Windows.Forms.GroupBox groupBox16;
		private WindowsControlLibrary.BaseControls.ZephirComboBox zephirComboBox2;
		private System.Windows.Forms.GroupBox groupBox17;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox40;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox41;
		private WindowsControlLibrary.BaseControls.ZephirLabel label150;
		private WindowsControlLibrary.BaseControls.ZephirLabel label151;
		private WindowsControlLibrary.BaseControls.ZephirLabel label152;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox39;
		private WindowsControlLibrary.BaseControls.ZephirLabel label154;
		private WindowsControlLibrary.BaseControls.ZephirLabel label155;
		private WindowsControlLibrary.BaseControls.ZephirLabel label156;
		private WindowsControlLibrary.BaseControls.ZephirLabel label157;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox42;
		private WindowsControlLibrary.BaseControls.ZephirLabel label158;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox43;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox40;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox41;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox42;
		private WindowsControlLibrary.BaseControls.ZephirLabel label159;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox44;
		private WindowsControlLibrary.BaseControls.ZephirLabel label160;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox43;
		private WindowsControlLibrary.BaseControls.ZephirLabel label161;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox44;
		private WindowsControlLibrary.BaseControls.ZephirLabel label162;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox45;
		private WindowsControlLibrary.BaseControls.ZephirLabel label163;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox45;
		private WindowsControlLibrary.BaseControls.ZephirLabel label164;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox46;
		private WindowsControlLibrary.BaseControls.ZephirLabel label165;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox47;
		private WindowsControlLibrary.BaseControls.ZephirLabel label166;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox46;
		private WindowsControlLibrary.BaseControls.ZephirLabel label167;
		private System.Windows.Forms.GroupBox groupBox18;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox48;
		private WindowsControlLibrary.BaseControls.ZephirLabel label168;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox49;
		private WindowsControlLibrary.BaseControls.ZephirLabel label169;
		private WindowsControlLibrary.BaseControls.ZephirLabel label170;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox50;
		private System.Windows.Forms.GroupBox groupBox19;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox51;
		private WindowsControlLibrary.BaseControls.ZephirLabel label171;
		private WindowsControlLibrary.BaseControls.ZephirLabel label172;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox52;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox53;
		private WindowsControlLibrary.BaseControls.ZephirLabel label173;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox54;
		private WindowsControlLibrary.BaseControls.ZephirLabel label174;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox55;
		private WindowsControlLibrary.BaseControls.ZephirLabel label175;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox56;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox57;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox58;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox59;
		private WindowsControlLibrary.BaseControls.ZephirLabel label176;
		private WindowsControlLibrary.BaseControls.ZephirLabel label177;
		private WindowsControlLibrary.BaseControls.ZephirLabel label178;
		private WindowsControlLibrary.BaseControls.ZephirLabel label179;
		private System.Windows.Forms.GroupBox groupBox20;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox60;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox61;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox62;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox63;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox64;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox65;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox66;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox67;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox68;
		private WindowsControlLibrary.BaseControls.ZephirLabel label180;
		private WindowsControlLibrary.BaseControls.ZephirLabel label181;
		private WindowsControlLibrary.BaseControls.ZephirLabel label182;
		private WindowsControlLibrary.BaseControls.ZephirLabel label183;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox69;
		private WindowsControlLibrary.BaseControls.ZephirLabel label184;
		/// <summary>
		/// Together with cbHersteller, this maps to the record's LieferantenTyp in both directions:
		/// both ticked means Beides. StatusWarnung stops both from being unticked while in edit
		/// mode.
		/// </summary>
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbLieferant;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbHersteller;
		private System.Windows.Forms.GroupBox groupBox2;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label42;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox2;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox3;
		private WindowsControlLibrary.BaseControls.ZephirLabel label48;
		private WindowsControlLibrary.BaseControls.ZephirLabel label49;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox4;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox5;
		private WindowsControlLibrary.BaseControls.ZephirLabel label50;
		private WindowsControlLibrary.BaseControls.ZephirLabel label51;
		private WindowsControlLibrary.BaseControls.ZephirLabel label52;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label68;
		private System.Windows.Forms.TabPage tabPageKontakte;
		private WindowsControlLibrary.FocusableGroupBox fgbKontakte;
		private MarketingModul.KontaktControl ucKontaktControl1;
		private System.Windows.Forms.Panel panel1;
		private WindowsControlLibrary.FocusableGroupBox fgbTermine;
		private PIMModul.TermineControl ucTermine;
		private WindowsControlLibrary.FocusableGroupBox fgbKategorien;
		private WindowsControlLibrary.KategorienControls.KategorienListenAnzeige ucKategorienListenAnzeige;
		private System.Windows.Forms.GroupBox groupBox06;
		private WindowsControlLibrary.BaseControls.ZephirLabel label29;
		/// <summary>
		/// Filled from kunde.ABC in InitTabKontakte and written back to kunde.ABC in OnSave.
		/// </summary>
		protected WindowsControlLibrary.BaseControls.ZephirComboBox cobABC;
		private WindowsControlLibrary.BaseControls.ZephirSplitter splTermineUndKontakte;
		private System.Windows.Forms.GroupBox groupBox8;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbPreiseNichtAbspeichern;
		private WindowsControlLibrary.FocusableGroupBox gbKundenRabatte;
		private WindowsControlLibrary.BaseControls.ZephirTabControl tabControlEinkaufspreise;
		private System.Windows.Forms.TabPage tabKatalogartikel;
		private WindowsControlLibrary.FocusableGroupBox focusableGroupBox3;
		private WindowsControlLibrary.BaseControls.ZephirLabel laLieferantenkatalogAuswählen;
		private ArtikelModul.Rabatte.EinkaufKatalogartikelStaffelpreiseControl ucEinkaufKatalogartikelStaffelpreise;
		private WindowsControlLibrary.BaseControls.ZephirSplitter zephirSplitter1;
		private WindowsControlLibrary.FocusableGroupBox gbLieferantenPreis;
		private LieferantenkatalogModul.KatalogartikelListView lvLieferantenpreise;
		private System.Windows.Forms.TabPage tabStaffelpreiseUndRabatte;
		private System.Windows.Forms.GroupBox groupBox9;
		private LieferantenkatalogModul.KatalogartikelListView ucAktuellerKatalogartikel;
		private ArtikelModul.Rabatte.EinkaufLieferantenArtikelpreiseControl ucEinkaufLieferantenArtikelpreiseControl;

        #endregion

        #region Construction

        /// <summary>
        /// Meant for the forms designer only: it throws whenever a user is logged in, so at runtime
        /// the form has to be created through one of the typed constructors.
        /// </summary>
        public LieferantenFormular()
        {
            if (Benutzerverwaltung.User.Current != null) { 
                throw new InvalidOperationException(Sprachtools.Translate("Designmode only"));
            }

            InitializeComponent();                        
        }

        /// <summary>
        /// Opens the form outside search mode with no preselected number, and no contact person is
        /// selected.
        /// </summary>
        public LieferantenFormular(FiBuModul.Base.LieferantenTyp typ)
            : this(typ, false, "")
        {
        }

        /// <summary>
        /// Passes 0 as the contact person ID, which skips the contact-person selection block in the
        /// full constructor.
        /// </summary>
        public LieferantenFormular(FiBuModul.Base.LieferantenTyp lieferantenTyp, bool suche, string nummer)
            : this(lieferantenTyp, suche, nummer, 0)
        {
        }

        /// <summary>
        /// The role passed to the base ("09" for Hersteller, otherwise "08") matches accessRole
        /// below. Any type other than Hersteller, including Beides, takes the supplier roles.
        /// </summary>
        public LieferantenFormular(FiBuModul.Base.LieferantenTyp lieferantenTyp, bool suche, string nummer, int AnspDerGesuchtenFirmaPerIDAuswählen)
			: base(FiBuModul.Base.GeschäftspartnerTyp.Lieferant, suche, nummer, lieferantenTyp == FiBuModul.Base.LieferantenTyp.Hersteller ? "09" : "08")
		{
            InitializeComponent();

            // set access roles
		    string accessRole;
            // sortRole is used twice: once by RolleBeimStartFestlegen and once by
            // TabPagesAnzeigeAnpassen further down, so both calls see the same value.
            string sortRole;
            if (lieferantenTyp == FiBuModul.Base.LieferantenTyp.Hersteller)
            {
                accessRole = "09";
                sortRole = "C8"; 
            }
            else
            {
                accessRole = "08";
                sortRole = "C7"; 
            }

            this.RolleBeimStartFestlegen(accessRole, sortRole, null, null, null, null, null);
            // OnInit runs after the roles are set and before the search panel is configured. Among
            // other steps, it restores the search panel checkboxes through CheckBoxen.
            this.OnInit();

		    // The type assignments are bracketed by Loading, as in CheckBoxen. VorauswahlSetzen is
		    // called only after Loading is back to false.
		    ucSuchPanel.Loading = true;
		    ucSuchPanel.Typ = FiBuModul.Base.GeschäftspartnerTyp.Lieferant;
		    ucSuchPanel.LieferantenTyp = lieferantenTyp;
		    ucSuchPanel.Loading = false;
		    ucSuchPanel.VorauswahlSetzen(nummer);

            this.lieferantenTyp = lieferantenTyp;
            // The caption uses the enum name: Hersteller for manufacturers and Lieferant for every
            // other type, including Beides.
            if (lieferantenTyp == FiBuModul.Base.LieferantenTyp.Hersteller)
                Text = FiBuModul.Base.LieferantenTyp.Hersteller.ToString();
            else
                Text = FiBuModul.Base.LieferantenTyp.Lieferant.ToString();

			// events
			tabPageFaktura.Enter += new EventHandler(tabPageFaktura_Enter);
			// Every tab except Faktura shares one Enter handler. Faktura has its own, so any new
			// tab page needs to be added to one of these lists.
			tabPageKunde.Enter += new EventHandler(tabPageNichtFaktura_Enter);
			tabPageAnsprech.Enter += new EventHandler(tabPageNichtFaktura_Enter);
			tabPageKonditionen.Enter += new EventHandler(tabPageNichtFaktura_Enter);
			tabPageBelege.Enter += new EventHandler(tabPageNichtFaktura_Enter);
			tabPageDokumente.Enter += new EventHandler(tabPageNichtFaktura_Enter);
			tabPageLogistik.Enter += new EventHandler(tabPageNichtFaktura_Enter);
			tabPagePlanung.Enter += new EventHandler(tabPageNichtFaktura_Enter);
            tabPageKontakte.Enter += tabPageNichtFaktura_Enter;

		    this.TabPagesAnzeigeAnpassen(tcFormular, sortRole, null, null, null,
									null, null, 
									tabPageFaktura,
									null, null, null, 
									null, null);

            // An exception while focusing the search field is swallowed so that it cannot abort
            // construction of the form.
            try
            {
                SuchPanel.SuchfeldFokussieren();
            }
            catch
            {
                // do nothing
            }

			// This runs only when both a contact person ID and a partner number were given. It
			// switches to the contact-person tab and selects every list item whose Tag equals the
			// ID. The cast requires every item's Tag to be a boxed int. Example: with the ID 42,
			// only items tagged 42 become selected.
			if (AnspDerGesuchtenFirmaPerIDAuswählen != 0 && nummer != "")
			{
				this.tcFormular.SelectedTab = tabPageAnsprech;
				foreach (ListViewItem item in this.ucSuchPanel.lvAnsp.Items)
				{
					if ((int)item.Tag == AnspDerGesuchtenFirmaPerIDAuswählen)
					{
						this.ucSuchPanel.lvAnsp.Items[item.Index].Selected = true;
					}
				}

				// If QueryEditmode returns true, the masks are reloaded before edit mode is
				// switched on, and focus is then placed on the contact person's name box.
				if (kunde.QueryEditmode())
				{
                    this.MaskenLaden();
				}
				this.Editiermodus(true);
				this.tbAnspName.Focus();
			}
		}
        #endregion Construction

        #region Init

        /// <summary>
        /// Resets both lazy-load flags, then turns the customer-oriented wording of the inherited
        /// controls into supplier wording. For example, the delivery block becomes a return block
        /// and the order block becomes an order stop. The method also hides the credit limit
        /// fields, fills the supplier experience combo from the database, and wires up the focus
        /// handlers.
        /// </summary>
        protected override void OnInit( )
        {
			base.OnInit();

			this.tabKonditionenLoaded = false;
			this.tabKontakteLoaded = false;			

			LaZahlungAn.Text = Sprachtools.Translate("Zahlung an");
			UcZahlungAn.GeschäftspartnerTyp = FiBuModul.Base.GeschäftspartnerTyp.Lieferant;
			LaLieferungAn.Text = Sprachtools.Translate("Lieferung von");
			UcLieferungAn.GeschäftspartnerTyp = FiBuModul.Base.GeschäftspartnerTyp.Lieferant;
			LaZahlungserfahrung.Text = Sprachtools.Translate("Liefererfahrung");
            LaEigeneNummer.Text = Sprachtools.Translate("Eigene Nr. bei Lieferant");
            LaLiefersperreAbMahnstufe.Text = Sprachtools.Translate("Rückgabesperre ab Mahnstufe");
			LaEmpfohlenesKreditlimit.Visible = false;
			TbKreditlimit.Visible = false;
			CbLiefersperre.Text = Sprachtools.Translate("Rückgabesperre");
			CbLiefersperreAbLimit.Text = Sprachtools.Translate("Rückgabesperre ab Limit");
			CbMahnsperre.Text = Sprachtools.Translate("Mahnsperre");
			CbAuftragssperre.Text = Sprachtools.Translate("Bestellsperre");
			// Loads the combo items from the Liefererfahrung table through dbConn, using
			// LiefererfahrungID and aBez as the column names.
			CobZahlungserfahrung.SetContent("Liefererfahrung", dbConn, "Liefererfahrung", "LiefererfahrungID", "aBez");
			SetLtzAngebotBez("Ltz. Preisanfrage");
			SetLtzAngebotsummeBez("Preisanfragesumme");
			SetLtzAuftragBez("Ltz. Bestellung");
			SetLtzAuftragsummeBez("Bestellungssumme");
			SetLtzRechnungBez("Ltz. Rechnung");
			SetLtzRechnungsummeBez("Rechnungssumme");
			SetcbAnspLieferscheinBez("Wareneingang");
			SetCobAnspAngebotBez("Preisanfrage");
			SetCobAnspAuftragBez("Bestellung");
			LinkAnspEmail.TeilnehmerTyp = WindowsControlLibrary.TeilnehmerTyp.LieferantHersteller;
			LinkEmail.TeilnehmerTyp = WindowsControlLibrary.TeilnehmerTyp.LieferantHersteller;

            // The got-focus and lost-focus handlers for the contacts and categories frames drive
            // which frame is shown as active, and which toolbar buttons are enabled.
            GotFocusHandlerInstallieren(fgbKontakte, KontaktControlListView_GotFocus);
			GotFocusHandlerInstallieren(ucSuchPanel.lvKunden, lvKunden_GotFocus);
            ucKontaktControl1.KontaktControlListView.SelectedIndexChanged += KontaktControlListView_SelectedIndexChanged;
            // DatensatzWurdeVerändert is detached from the appointment filter controls, so
            // changing those filters no longer reaches that handler.
            ucTermine.cbNurNichtErledigt.ContentChanged -= DatensatzWurdeVerändert;
            ucTermine.cobZeitraum.ContentChanged -= DatensatzWurdeVerändert;
            LostFocusHandlerInstallieren(fgbKontakte, fgbKontakte_LostFocus);
			GotFocusHandlerInstallieren(fgbKategorien, Kategorien_GotFocus);
			LostFocusHandlerInstallieren(fgbKategorien, Kategorien_LostFocus);
			// Restores the user's saved search panel filters before the status list is set.
			this.CheckBoxen();

			// Only two status values, Standard and Einmal, are offered for suppliers.
			this.SetCobStatus(new object[] {
									 FiBuModul.Base.GeschäftspartnerStatus.Standard,
                                     FiBuModul.Base.GeschäftspartnerStatus.Einmal 
                                  });
            
        }

		#endregion Init

		#region Properties

        /// <summary>
        /// Casts the base class's selection. The result is null when nothing is selected, and the
        /// cast throws if the selection is not a Lieferant.
        /// </summary>
        public Lieferant AusgewählterLieferant
		{
            get
            {
                return (Lieferant)AusgewählterGeschäftspartner;
            }
		}

		#endregion Properties

		#region Overrides

		/// <summary>
		/// Factory used by the base form to load a partner by ID, so that every loaded record is a
		/// Lieferant.
		/// </summary>
		protected override GeschäftspartnerModul.Geschäftspartner GeschäftspartnerLaden(int ID)
		{
            return new Lieferant(ID);
		}

		/// <summary>
		/// Factory used by the base form for a new record. Like the loader, it yields a Lieferant.
		/// </summary>
		protected override GeschäftspartnerModul.Geschäftspartner GeschäftspartnerErzeugen()
		{
            return new Lieferant();
		}

		/// <summary>
		/// Returns without touching any control unless the current role has View permission. It
		/// then loads only the tab that is selected and not yet loaded; the other tab waits for
		/// OnSave or a later reload.
		/// </summary>
		protected override void OnMaskenLaden()
		{
            if (!Benutzerverwaltung.User.Current.RolePermission(this.aktRolle, WindowsControlLibrary.Benutzerverwaltung.RoleAccess.View)) 
                return;


            // Beides ticks both boxes. Hersteller ticks only cbHersteller, and Lieferant ticks
            // only cbLieferant.
            cbHersteller.Checked = (kunde.LieferantenTyp == FiBuModul.Base.LieferantenTyp.Hersteller || kunde.LieferantenTyp == FiBuModul.Base.LieferantenTyp.Beides);
            cbLieferant.Checked = (kunde.LieferantenTyp == FiBuModul.Base.LieferantenTyp.Lieferant || kunde.LieferantenTyp == FiBuModul.Base.LieferantenTyp.Beides);

            CobZahlungserfahrung.Text = kunde.Bonitaet.Liefererf;

			if (tcFormular.SelectedTab == tabPageKonditionen && !tabKonditionenLoaded)
			{
                InitTabKonditionen();
			}

			if (tcFormular.SelectedTab == tabPageKontakte && !tabKontakteLoaded)
			{
				InitTabKontakte();
			}
		}

		/// <summary>
		/// Returns without changes unless the current role has Write permission.
		/// </summary>
		protected override void OnSave()
		{
            if (!Benutzerverwaltung.User.Current.RolePermission(this.aktRolle, WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Write)) 
                return;

          		
            // If both boxes are ticked, the type is Beides; if only Hersteller is ticked, it is
            // Hersteller; anything else becomes Lieferant, including neither box ticked.
            if (cbHersteller.Checked && cbLieferant.Checked) 
                kunde.LieferantenTyp = FiBuModul.Base.LieferantenTyp.Beides;
           else if (cbHersteller.Checked)
                kunde.LieferantenTyp = FiBuModul.Base.LieferantenTyp.Hersteller;
            else
                kunde.LieferantenTyp = FiBuModul.Base.LieferantenTyp.Lieferant;
                      

			// Loads the contacts tab first if needed. Without this step, cobABC could still hold a
			// value from the previous record and overwrite kunde.ABC.
			if (!this.tabKontakteLoaded)
			{
				this.InitTabKontakte();
			}

            kunde.Bonitaet.Liefererf = CobZahlungserfahrung.Text;
            kunde.ABC = cobABC.Text;
            // When the conditions tab was never loaded, KeinePreiseSpeichern is left unchanged
            // rather than set from an unfilled checkbox.
            if (this.tabKonditionenLoaded)
                kunde.KeinePreiseSpeichern = cbPreiseNichtAbspeichern.Checked;

        }

		/// <summary>
		/// Clearing both flags makes the next OnMaskenLaden or OnSave reload the tabs from the
		/// newly current record.
		/// </summary>
		protected override void OnResetTabPageFlags()
		{
            this.tabKonditionenLoaded = false;
			this.tabKontakteLoaded = false;
		}

		/// <summary>
		/// Stores both search panel checkboxes as 1 or 0 under this form's type, and CheckBoxen
		/// reads them back the next time the form opens.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing (e);
			int value = 0;
			if (ucSuchPanel.CBInteressenten)
				value = 1;
			else
				value = 0;
			Benutzerverwaltung.User.Current.SetIntValue(this.GetType(), "cbInteressent", value);
			if (ucSuchPanel.CBKunden)
				value = 1;
			else
				value = 0;
			Benutzerverwaltung.User.Current.SetIntValue(this.GetType(), "cbKunden", value);
		}

		#endregion Overrides

		#region Methods

		/// <summary>
		/// Returns true, and shows a warning, only in edit mode when neither the supplier box nor
		/// the manufacturer box is ticked. The caller then ticks its own box again. That re-tick
		/// raises CheckedChanged a second time, but with a box now ticked the check returns false,
		/// so it does not loop.
		/// </summary>
		private bool StatusWarnung()
		{
            if (editiermodus && !cbHersteller.Checked && !cbLieferant.Checked) 
            {
				WindowsControlLibrary.Misc.ZephirEvents.Notification(Sprachtools.Translate("Der Geschäftspartner muss mindestens Lieferant oder Hersteller sein."), Sprachtools.Translate("Achtung"));
				return true;
			}
			return false;
		}

		/// <summary>
		/// Binds the contact, appointment and category controls to the current record's ID and
		/// data, then sets the flag. kunde must be non-null here, because its ID is read without a
		/// check.
		/// </summary>
		private void InitTabKontakte()
		{
			this.ucKontaktControl1.TeilnehmerTyp = WindowsControlLibrary.TeilnehmerTyp.LieferantHersteller;
			this.ucKontaktControl1.TeilnehmerID = kunde.ID;
            this.ucTermine.TeilnehmerTyp = WindowsControlLibrary.TeilnehmerTyp.LieferantHersteller;
            this.ucTermine.TeilnehmerID = kunde.ID;
            this.ucKategorienListenAnzeige.KategorienListe = kunde.KategorienListe; 
			this.cobABC.Text = kunde.ABC;
			this.tabKontakteLoaded = true;
		}

		/// <summary>
		/// With no supplier selected, it returns before setting the flag, so the tab is tried again
		/// on the next load.
		/// </summary>
		private void InitTabKonditionen()
		{
            if (AusgewählterLieferant == null) return;

		    tabKonditionenLoaded = true;
		    cbPreiseNichtAbspeichern.Checked = kunde.KeinePreiseSpeichern;

		    ucEinkaufLieferantenArtikelpreiseControl.Lieferant = AusgewählterLieferant;
		    lvLieferantenpreise.Laden(AusgewählterLieferant);
		    // Calls the list's selection handler directly, so the controls that depend on the
		    // selected catalogue item match the freshly loaded list.
		    lvLieferantenpreise_SelectedIndexChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Example: in edit mode, with cbHersteller unticked, unticking cbLieferant shows the
		/// warning and ticks cbLieferant again.
		/// </summary>
		private void cbLieferant_CheckedChanged(object sender, EventArgs e)
		{
			if (this.StatusWarnung())
				cbLieferant.Checked = true;
		}

		private void cbHersteller_CheckedChanged(object sender, EventArgs e)
		{
			if (this.StatusWarnung())
				cbHersteller.Checked = true;
		}

		#endregion Methods

		#region Suche

		/// <summary>
		/// Both settings default to 1, so on first use both filters are on. Any stored value other
		/// than 1 turns its filter off. Loading brackets the changes, in the same way as in the
		/// constructor.
		/// </summary>
		private void CheckBoxen()
		{
			this.ucSuchPanel.Loading = true;
			int checkboxValue = Benutzerverwaltung.User.Current.GetIntValue(
				this.GetType(),
				"cbInteressent", 
				1);
			if (checkboxValue == 1)
				this.ucSuchPanel.CBInteressenten = true;
			else
				this.ucSuchPanel.CBInteressenten = false;

			checkboxValue = Benutzerverwaltung.User.Current.GetIntValue(
				this.GetType(),
				"cbKunden", 
				1);
			if (checkboxValue == 1)
				this.ucSuchPanel.CBKunden = true;
			else
				this.ucSuchPanel.CBKunden = false;
			this.ucSuchPanel.Loading = false;
		}

		#endregion Suche

		#region Kontakte GotFocus

		/// <summary>
		/// In edit mode with a record loaded, it makes the contacts frame the active one,
		/// deactivates both search panel frames, and disables copy, save and discard. The
		/// preselected contact person below is set whether or not edit mode is on.
		/// </summary>
		private void KontaktControlListView_GotFocus(object sender, EventArgs e)
		{
			if (kunde != null && this.editiermodus)
			{
				this.ucSuchPanel.KundenGroupBox.Activated = false;
				this.ucSuchPanel.AnsprechpartnerGroupBox.Activated = false;

				this.fgbKontakte.Activated = true;

				this.ucKontaktControl1.KontaktControlListView.Focus();

				if(this.editiermodus)
				{
					if (this.buKopieren.Enabled)
						this.buKopieren.Enabled = false;
					if (this.buSpeichern.Enabled)
						this.buSpeichern.Enabled = false;
					if (this.buVerwerfen.Enabled)
						this.buVerwerfen.Enabled = false;
				}
			}

            // The contact person currently selected takes priority. Otherwise, AnspVorauswahl
            // chooses one when the record has any contact persons; if it has none, the
            // preselection is cleared.
            if (AusgewählterAnsprechpartner != null)
            {
                this.ucKontaktControl1.VoreingestellterAnsp = this.AusgewählterAnsprechpartner;
            }
            else if (kunde != null && kunde.Ansprechpartner.Count != 0)
            {
                this.ucKontaktControl1.VoreingestellterAnsp = MarketingModul.Kontakt.AnspVorauswahl(kunde);
            }
            else
            {
                this.ucKontaktControl1.VoreingestellterAnsp = null;
            }			
		}

		/// <summary>
		/// Activates the partner group box when it is not active, and then clears the other two
		/// frames.
		/// </summary>
		private void lvKunden_GotFocus(object sender, EventArgs e)
		{
			if (!this.ucSuchPanel.KundenGroupBox.Activated)
			{
				this.ucSuchPanel.KundenGroupBox.Activated = true;
				this.ucSuchPanel.AnsprechpartnerGroupBox.Activated = false;

				this.fgbKontakte.Activated = false;
			}
		}

		/// <summary>
		/// In edit mode, a selected item with a null Tag disables all five buttons. Otherwise, edit
		/// and delete follow whether anything is selected, and copy, save and discard stay
		/// disabled. Outside edit mode, the buttons are left as they are.
		/// </summary>
		private void KontaktControlListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (ucKontaktControl1.KontaktControlListView.SelectedItems.Count != 0 && ucKontaktControl1.KontaktControlListView.SelectedItems[0].Tag == null && editiermodus)
			{
				buBearbeiten.Enabled = false;
				buLöschen.Enabled = false;
                buKopieren.Enabled = false;
                buSpeichern.Enabled = false;
                buVerwerfen.Enabled = false;
				return;
			}
			if (editiermodus)
			{
				if (ucKontaktControl1.KontaktControlListView.SelectedItems.Count != 0 && editiermodus)
				{
					buBearbeiten.Enabled = true;
					buLöschen.Enabled = true;
				}
				else
				{
					buBearbeiten.Enabled = false;
					buLöschen.Enabled = false;
				}

				buKopieren.Enabled = false;
                buSpeichern.Enabled = false;
                buVerwerfen.Enabled = false;
			}
		}

		/// <summary>
		/// Leaving the contacts tab clears the contacts frame's active state, so Neu no longer
		/// redirects to creating a contact.
		/// </summary>
		private void tcFormular_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.tcFormular.SelectedTab != this.tabPageKontakte && fgbKontakte.Activated)
			{
				this.fgbKontakte.Activated = false;
			}
		}

		/// <summary>
		/// When focus leaves the contacts frame, the active state returns to the partner list in
		/// the search panel, but only when a record is loaded.
		/// </summary>
		private void fgbKontakte_LostFocus(object sender, EventArgs e)
		{
			if (kunde != null)
			{
				this.ucSuchPanel.KundenGroupBox.Activated = true;
				this.ucSuchPanel.AnsprechpartnerGroupBox.Activated = false;

				this.fgbKontakte.Activated = false;
			}
		}

		#endregion Kontakte

		#region Kategorien

		/// <summary>
		/// Works like the contacts handler, but also disables edit, new and delete while the
		/// categories frame is active in edit mode.
		/// </summary>
		private void Kategorien_GotFocus(object sender, EventArgs e)
		{
			if (kunde != null && this.editiermodus)
			{
				this.ucSuchPanel.KundenGroupBox.Activated = false;
				this.ucSuchPanel.AnsprechpartnerGroupBox.Activated = false;

				this.fgbKontakte.Activated = false;
				this.fgbKategorien.Activated = true;

				if(this.editiermodus)
				{
					if (this.buKopieren.Enabled)
						this.buKopieren.Enabled = false;
					if (this.buSpeichern.Enabled)
						this.buSpeichern.Enabled = false;
					if (this.buVerwerfen.Enabled)
						this.buVerwerfen.Enabled = false;

					this.buBearbeiten.Enabled = false;
					this.buNeu.Enabled = false;
					this.buLöschen.Enabled = false;
				}
			}
		}

		/// <summary>
		/// Re-enables only the new button. Edit, delete, copy, save and discard keep the state the
		/// focus handler gave them until another handler changes them.
		/// </summary>
		private void Kategorien_LostFocus(object sender, EventArgs e)
		{
			if (kunde != null)
			{
				this.buNeu.Enabled = true;

				this.fgbKategorien.Activated = false;
			}
		}

		#endregion Kategorien
		
        #region Farbige Focusrahmen für GroupBoxen

        /// <summary>
        /// Only GroupBox senders are recoloured; any other sender is ignored.
        /// </summary>
        private void gbKonditionen_Enter(object sender, EventArgs e)
        {
            if (sender is GroupBox)
                ((GroupBox)sender).ForeColor = System.Drawing.Color.Blue;
        }

        /// <summary>
        /// Restores the default control colour, which undoes the blue set on Enter.
        /// </summary>
        private void gbKonditionen_Leave(object sender, EventArgs e)
        {
            if (sender is GroupBox)
                ((GroupBox)sender).ForeColor = System.Windows.Forms.Control.DefaultForeColor;
        }

		#endregion

        #region Neu
        /// <summary>
        /// Returns without action unless the current role has Append permission. When the contacts
        /// frame is active in edit mode on the contacts tab, it creates a new contact instead of a
        /// new partner. The selected contact person is used as the preset if there is one;
        /// otherwise the preset from the last focus event is kept.
        /// </summary>
        protected override void Neu()
        {
            if (!Benutzerverwaltung.User.Current.RolePermission(this.aktRolle, WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Append))
                return;

            if (this.fgbKontakte.Activated && this.editiermodus && this.tcFormular.SelectedTab == tabPageKontakte) 
			{
                if (this.AusgewählterAnsprechpartner != null) 
					this.ucKontaktControl1.VoreingestellterAnsp = this.AusgewählterAnsprechpartner;
                this.ucKontaktControl1.NeuerKontakt();
                return;
            }

            base.Neu();
        }
        #endregion
	}

}
