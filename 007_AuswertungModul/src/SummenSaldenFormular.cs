/*
 * Shows read-only totals and balances for booking periods, for general ledger accounts grouped by
 * class, for customers or for suppliers, and prints them as report previews. The embedded search
 * panel is the only data source: it provides the period range, the fiscal year, the three
 * account-type flags, every figure and the DataSet used for printing. When the panel raises
 * AuswahlGeändert, SucheAusgewählt clears the mask and copies that panel's figures into the
 * display controls. Drucken builds a named parameter list for each selected account type and opens
 * a preview as an MDI child. The base-class editing commands are overridden with empty bodies, so
 * the form never edits data.
 */
using WindowsControlLibrary.BaseControls;
using System;
using WindowsControlLibrary.Misc;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using CallaTia;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using FiBuModul;
using WindowsControlLibrary;
using FiBuModul.Base;
using FormularModul;
using WindowsControlLibrary.SpecialControls;
using FiBuModul.Buchungsperiode;
using FiBuModul.Sachkonto;
using FiBuModul.FiBuEinrichtung;

namespace AuswertungModul 
{
	/// <summary>
	/// Zusammenfassende Kurzbeschreibung für SummenSaldenFormular.
	/// </summary>
	public class SummenSaldenFormular : WindowsControlLibrary.ZephirBaseForm
	{
		/// <summary>
		/// Returned through Datensatz; in this class it is only cleared to null by
		/// KeineBuchungsperiodeAusgewählt.
		/// </summary>
		private BuchungPeriode aktBuchungsperiode;
		/// <summary>
		/// One instance is created in the constructor and passed to every preview; each print
		/// method overwrites Betreff and Anhang on this shared object before passing it on.
		/// </summary>
		private Fenvito.Mailing.MailMessage emh;

		
		#region Windows Form Designer generierter Code

        private System.Windows.Forms.ImageList imageList1;
		private WindowsControlLibrary.BaseControls.ZephirTabControl tcFormular;
		/// <summary>
		/// Holds the period and year selection, the account-type flags, all computed sums and the
		/// DataSet that is printed.
		/// </summary>
		private SummenSaldenSuchPanel ucSuchPanel;
		private System.Windows.Forms.TabPage tabGesamt;
		/// <summary>
		/// Opens the form with suche set to false.
		/// </summary>
		public SummenSaldenFormular(User user) : this(user, false)
		{
		}
        
		/// <summary>
		/// InitializeComponent must run first, because InitZephirBaseClass receives the search
		/// panel and tab control that it creates.
		/// </summary>
		public SummenSaldenFormular(User user, bool suche) : base(user, LizenzTyp.FiBu, "26")
		{
			//
			// Erforderlich für die Unterstützung des Windows Form-Designers
			//
			InitializeComponent();
			// After this point the mask is cleared, the unused toolbar buttons are hidden and
			// editing is switched off before any data is shown.
			InitZephirBaseClass(this.ucSuchPanel, this.tcFormular, suche);

			//Fenster maximieren
			this.WindowState = FormWindowState.Maximized;
			KeineBuchungsperiodeAusgewählt();
			ButtonsStart();
			Editiermodus(false);
			// Created before the period lookup so that a print can never meet a null mail object.
			emh = new Fenvito.Mailing.MailMessage();

			try
			{
				// The same current period is set as both start and end, so the initial range
				// covers exactly one period.
				BuchungPeriode bp = BuchungPeriode.GetAktBuchungsPeriode();
				ucSuchPanel.PeriodeVon.BuchPeriode = bp;
				ucSuchPanel.PeriodeBis.BuchPeriode = bp;
			}
			catch(ApplicationException e)
			{
				MessageBox.Show( e.Message, WindowsControlLibrary.Globalization.Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			
			// Subscribed last, so the handler is attached only after the mask, the buttons and the
			// periods have been prepared.
			ucSuchPanel.AuswahlGeändert += new EventHandler(SucheAusgewählt);
		}
		
		/// <summary>
		/// The base class reads this record; here it is null whenever
		/// KeineBuchungsperiodeAusgewählt has run.
		/// </summary>
		protected override IDatensatz Datensatz
		{
			get
			{
				return aktBuchungsperiode;
			}
		}
        
		/// <summary>
		/// Hilfsmethode für das GUI: Ausblenden der nicht benötigten Buttons
		/// </summary>
		public void ButtonsStart() 
		{
            // buDrucken is deliberately left out; its Enabled state is switched in SucheAusgewählt
            // depending on whether the search returned rows.
            buNeu.Visible = false;
			buBearbeiten.Visible = false;
			buSpeichern.Visible = false;
			buVerwerfen.Visible = false;
			buLöschen.Visible = false;
			buKopieren.Visible = false;
		}

		/// <summary>
		/// Alle Anzeigefelder werden gelöscht, der Editiermodus wird abgebrochen,
		/// die ausgewählte Buchungsperiode wird auf null gesetzt.
		/// </summary>
		private void KeineBuchungsperiodeAusgewählt()
		{
			
			// Editing mode is switched off only while the base-class pageflag is false; the mask
			// is cleared in either case.
			if (!pageflag) 
			{
				Editiermodus(false);
			}
			   
			LeereMaskeLaden(tcFormular);
			aktBuchungsperiode = null;
		}
		
		#region Kommandos

		/// <summary>
		/// The bodies are empty, so the base form's new, edit, discard and delete commands have no
		/// effect on this display-only form.
		/// </summary>
		protected override void Neu()
		{
		}

		protected override void Bearbeiten()
		{
		}

		
		/// <summary>
		/// Always reports success, so the base form never sees a failed save.
		/// </summary>
		protected override bool Speichern()
		{			
			return true;
		}

		protected override void Verwerfen()
		{
		}

		protected override void Löschen()
		{
		}

		#endregion

		/// <summary>
		/// Each flag is checked on its own, so several previews open when several account types are
		/// selected; if none is set, nothing is printed.
		/// </summary>
		protected override void Drucken()
		{
			// The setup is loaded once and passed to every print method, so all previews share the
			// same print date and time.
			AuswertungEinrichtung aktAuswertung = AuswertungEinrichtung.GetEinrichtung(user);
			if (ucSuchPanel.Sachkonten)
			{
				DruckenSachkonto(aktAuswertung);
			}
			if (ucSuchPanel.Kunden)
			{
				DruckenPersonenKonto(aktAuswertung,KontoArt.Kunde);
			}
			if (ucSuchPanel.Lieferanten)
				DruckenPersonenKonto(aktAuswertung,KontoArt.Lieferant);
		}

		
		/// <summary>
		/// Fills the report parameters for general ledger accounts; the account range runs from the
		/// first to the last Sachkonto, whatever is selected in the list.
		/// </summary>
		private void DruckenSachkonto(AuswertungEinrichtung aktAuswertung)
		{
			// Only ApplicationException is caught and passed to ZephirEvents.Notification, and no
			// preview opens then; other exceptions, such as an unset BuchPeriode, propagate.
			try
			{
				ArrayList formPar = new ArrayList();
				emh.Betreff = "Summen-und Saldenlisten Sachkonten";
				emh.Anhang = "SuSaListe";
				// The period is passed as the text "Monat/Jahr", joined by a slash.
				formPar.Add(new FormParam("PeriodeVon", ucSuchPanel.PeriodeVon.BuchPeriode.Monat + "/" + ucSuchPanel.PeriodeVon.BuchPeriode.Jahr));																																											
				formPar.Add(new FormParam("PeriodeBis", ucSuchPanel.PeriodeBis.BuchPeriode.Monat + "/" + ucSuchPanel.PeriodeBis.BuchPeriode.Jahr));																																											
				formPar.Add(new FormParam("KontoID1", SachKonto.ErstesKonto().KontoNr));
				formPar.Add(new FormParam("KontoID2", SachKonto.LetztesKonto().KontoNr));
				formPar.Add(new FormParam("KontoArt", KontoArt.Sachkonto.ID));
				formPar.Add(new FormParam("Mandant", user.Mandant.Firma1 + " " + user.Mandant.Firma2));
				// ToShortDateString uses the current culture, so the fiscal-year text follows the
				// user's regional settings.
				formPar.Add(new FormParam("GeschäftsjahrVon", ucSuchPanel.Jahr.DateBeginn.ToShortDateString())); 
				formPar.Add(new FormParam("GeschäftsjahrBis", ucSuchPanel.Jahr.DateEnde.ToShortDateString()));
				formPar.Add(new FormParam("Währung", "EURO"));	
				formPar.Add(new FormParam("Druckdatum", aktAuswertung.Druckdatum));
				formPar.Add(new FormParam("Druckzeit", aktAuswertung.Druckzeit));
				FiBuParameter FiBuP = FiBuParameter.GetFibuParameter();
				formPar.Add(new FormParam("SKRNummer", FiBuP.SKR.ID));
				// The preview gets the panel's current DataSet, so the printout shows the rows of
				// the last search; the numeric arguments match DruckenPersonenKonto's except the
				// third (14 here, 15 there).
				PreviewForm frmPreview = new PreviewForm(this.user, 
					10, 
					1, 
					14, 
					0, formPar, ucSuchPanel.DataSet, emh);
				frmPreview.Caption = "Summen-und Saldenlisten Sachkonten";
				// Shown as an MDI child of this form instead of as a separate window.
				WindowsControlLibrary.Base.MdiHelper.AddChild(frmPreview, this);
					
			}
			catch(ApplicationException ae)
			{
				ZephirEvents.Notification(ae);
			}
		}

		/// <summary>
		/// Same parameter set as DruckenSachkonto, but the account range and KontoArt come from the
		/// given kind of person account, so one method serves both customers and suppliers.
		/// </summary>
		private void DruckenPersonenKonto(AuswertungEinrichtung aktAuswertung, KontoArt kontoArt)
		{
			try
			{
				ArrayList formPar = new ArrayList();
				emh.Betreff = "Summen-und Saldenlisten Personenkonten";
				emh.Anhang = "SuSaListe";
				formPar.Add(new FormParam("PeriodeVon", ucSuchPanel.PeriodeVon.BuchPeriode.Monat + "/" + ucSuchPanel.PeriodeVon.BuchPeriode.Jahr));																																											
				formPar.Add(new FormParam("PeriodeBis", ucSuchPanel.PeriodeBis.BuchPeriode.Monat + "/" + ucSuchPanel.PeriodeBis.BuchPeriode.Jahr));																																											
				formPar.Add(new FormParam("KontoID1", PersonKonto.ErstesKonto(kontoArt).KontoNr));
				formPar.Add(new FormParam("KontoID2", PersonKonto.LetztesKonto(kontoArt).KontoNr));
				formPar.Add(new FormParam("KontoArt", kontoArt.ID));
				formPar.Add(new FormParam("Mandant", user.Mandant.Firma1 + " " + user.Mandant.Firma2));
				formPar.Add(new FormParam("GeschäftsjahrVon", ucSuchPanel.Jahr.DateBeginn.ToShortDateString())); 
				formPar.Add(new FormParam("GeschäftsjahrBis", ucSuchPanel.Jahr.DateEnde.ToShortDateString()));
				formPar.Add(new FormParam("Währung", "EURO"));	
				formPar.Add(new FormParam("Druckdatum", aktAuswertung.Druckdatum));
				formPar.Add(new FormParam("Druckzeit", aktAuswertung.Druckzeit));
				FiBuParameter FiBuP = FiBuParameter.GetFibuParameter();
				formPar.Add(new FormParam("SKRNummer", FiBuP.SKR.ID));
				PreviewForm frmPreview = new PreviewForm(this.user, 
					10, 
					1, 
					15, 
					0, formPar, ucSuchPanel.DataSet, emh);
				frmPreview.Caption = "Summen-und Saldenlisten Personenkonten";
				WindowsControlLibrary.Base.MdiHelper.AddChild(frmPreview, this);
					
			}
			catch(ApplicationException ae)
			{
				ZephirEvents.Notification(ae);
			}
		}

		private void SucheAusgewählt(object sender, EventArgs e)
		{
			// The mask is cleared first, so figures from an earlier search never remain beside new
			// ones.
			LeereMaskeLaden(tcFormular);
			// An empty result disables printing and leaves every field cleared.
			if (ucSuchPanel.SummenSaldenListView.Items.Count == 0)
			{
				buDrucken.Enabled = false;
				return;
			}

			else
				buDrucken.Enabled = true;

			// The branches are exclusive and checked in the order Sachkonten, Kunden, Lieferanten,
			// so only the first selected type is displayed. Drucken, by contrast, prints every
			// selected type.
			if (ucSuchPanel.Sachkonten)
			{
				this.tbAnlageuKapitalSoll.Value = ucSuchPanel.AnlageuKapitalSoll;
				this.tbAnlageuKapitalHaben.Value = ucSuchPanel.AnlageuKapitalHaben;
				this.tbFinanzuPrivatSoll.Value = ucSuchPanel.FinanzuPrivatSoll;
				this.tbFinanzuPrivatHaben.Value = ucSuchPanel.FinanzuPrivatHaben;
				this.tbAbgrenzgSoll.Value = ucSuchPanel.AbgrenzgSoll;
				this.tbAbgrenzgHaben.Value = ucSuchPanel.AbgrenzgHaben;
				this.tbWareneingangSoll.Value = ucSuchPanel.WareneingangSoll;
				this.tbWareneingangHaben.Value = ucSuchPanel.WareneingangHaben;
				this.tbBetriebAufwSoll.Value = ucSuchPanel.BetriebAufwSoll;
				this.tbBetriebAufwHaben.Value = ucSuchPanel.BetriebAufwHaben;
				this.tbErzeugnisseSoll.Value = ucSuchPanel.ErzeugnisseSoll;
				this.tbErzeugnisseHaben.Value = ucSuchPanel.ErzeugnisseHaben;
				this.tbErlöseSoll.Value = ucSuchPanel.ErlöseSoll;
				this.tbErlöseHaben.Value = ucSuchPanel.ErlöseHaben;
				this.tbVortragskontenSoll.Value = ucSuchPanel.VortragskontenSoll;
				this.tbVortragskontenHaben.Value = ucSuchPanel.VortragskontenHaben;

				// Carry-forward and balance fields exist only for classes 0 to 4 and 7 to 9; the
				// panel's class figures are copied one to one.
				this.ucVortrag0.Betrag = ucSuchPanel.Vortrag0;
				this.ucVortrag1.Betrag = ucSuchPanel.Vortrag1;
				this.ucVortrag2.Betrag = ucSuchPanel.Vortrag2;
				this.ucVortrag3.Betrag = ucSuchPanel.Vortrag3;
				this.ucVortrag4.Betrag = ucSuchPanel.Vortrag4;
				this.ucVortrag7.Betrag = ucSuchPanel.Vortrag7;
				this.ucVortrag8.Betrag = ucSuchPanel.Vortrag8;
				this.ucVortrag9.Betrag = ucSuchPanel.Vortrag9;
				this.ucVortragGesamt1.Betrag = ucSuchPanel.GesamtVortrag;

				this.tbSaldo0.Betrag = ucSuchPanel.Saldo0;
				this.tbSaldo1.Betrag = ucSuchPanel.Saldo1;
				this.tbSaldo2.Betrag = ucSuchPanel.Saldo2;
				this.tbSaldo3.Betrag = ucSuchPanel.Saldo3;
				this.tbSaldo4.Betrag = ucSuchPanel.Saldo4;
				this.tbSaldo7.Betrag = ucSuchPanel.Saldo7;
				this.tbSaldo8.Betrag = ucSuchPanel.Saldo8;
				this.tbSaldo9.Betrag = ucSuchPanel.Saldo9;

				// The totals of all general ledger classes fill the summary row below the class
				// rows.
				this.tbGesamtSoll.Value = ucSuchPanel.GesamtSoll;
				this.tbGesamtHaben.Value = ucSuchPanel.GesamtHaben;
				this.tbSaldoGesamt1.Betrag = ucSuchPanel.SaldoGesamt1;
			}
			else if(ucSuchPanel.Kunden)
			{
				// Only the customer row is filled here; the supplier and class fields stay as
				// cleared.
				this.ucVortragKunden.Betrag = ucSuchPanel.VortragKunden;
				this.tbUmsatzSollKunden.Value = ucSuchPanel.UmsatzSollKunden;
				this.tbUmsatzHabenKunden.Value = ucSuchPanel.UmsatzHabenKunden;
				this.ucSaldoKunden.Betrag = ucSuchPanel.SaldoKunden;
			}
			else if (ucSuchPanel.Lieferanten)
			{
				this.ucVortragLieferanten.Betrag = ucSuchPanel.VortragLieferanten;
				this.tbUmsatzSollLieferanten.Value = ucSuchPanel.UmsatzSollLieferanten;
				this.tbUmsatzHabenLieferanten.Value = ucSuchPanel.UmsatzHabenLieferanten;
				this.ucSaldoLieferanten.Betrag = ucSuchPanel.SaldoLieferanten;
			}



			
		}



		/// <summary>
		/// Bereinigen der verwendeten Ressourcen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is released only when disposing is true, that is on an explicit Dispose
			// and not from a finalizer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SummenSaldenFormular));
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);

			this.tcFormular = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.tabGesamt = new System.Windows.Forms.TabPage();
			this.gbErgebnisse = new System.Windows.Forms.GroupBox();
			this.label15 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucVortragKunden = new FiBuModul.BetragAnzeigePicker();
			this.ucVortragGesamt1 = new FiBuModul.BetragAnzeigePicker();
			this.ucVortrag9 = new FiBuModul.BetragAnzeigePicker();
			this.ucVortrag8 = new FiBuModul.BetragAnzeigePicker();
			this.ucVortrag7 = new FiBuModul.BetragAnzeigePicker();
			this.ucVortrag4 = new FiBuModul.BetragAnzeigePicker();
			this.ucVortrag3 = new FiBuModul.BetragAnzeigePicker();
			this.ucVortrag2 = new FiBuModul.BetragAnzeigePicker();
			this.ucVortrag1 = new FiBuModul.BetragAnzeigePicker();
			this.ucVortrag0 = new FiBuModul.BetragAnzeigePicker();
			this.ucVortragLieferanten = new FiBuModul.BetragAnzeigePicker();
			this.ucSaldoLieferanten = new FiBuModul.BetragAnzeigePicker();
			this.tbUmsatzHabenLieferanten = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbUmsatzSollLieferanten = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label14 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.ucSaldoKunden = new FiBuModul.BetragAnzeigePicker();
			this.tbUmsatzHabenKunden = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbUmsatzSollKunden = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label13 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.tbSaldoGesamt1 = new FiBuModul.BetragAnzeigePicker();
			this.tbGesamtHaben = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbGesamtSoll = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label12 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.tbSaldo9 = new FiBuModul.BetragAnzeigePicker();
			this.tbSaldo0 = new FiBuModul.BetragAnzeigePicker();
			this.tbSaldo1 = new FiBuModul.BetragAnzeigePicker();
			this.tbSaldo3 = new FiBuModul.BetragAnzeigePicker();
			this.tbSaldo8 = new FiBuModul.BetragAnzeigePicker();
			this.tbSaldo7 = new FiBuModul.BetragAnzeigePicker();
			this.tbSaldo4 = new FiBuModul.BetragAnzeigePicker();
			this.tbSaldo2 = new FiBuModul.BetragAnzeigePicker();
			this.label11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbVortragskontenHaben = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbErlöseHaben = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbErzeugnisseHaben = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbBetriebAufwHaben = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbWareneingangHaben = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbAbgrenzgHaben = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbFinanzuPrivatHaben = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbAnlageuKapitalHaben = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbVortragskontenSoll = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbErlöseSoll = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbErzeugnisseSoll = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbBetriebAufwSoll = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbWareneingangSoll = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbAbgrenzgSoll = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbFinanzuPrivatSoll = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbAnlageuKapitalSoll = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucSuchPanel = new SummenSaldenSuchPanel();

			this.tcFormular.SuspendLayout();
			this.tabGesamt.SuspendLayout();
			this.gbErgebnisse.SuspendLayout();
			this.SuspendLayout();
			//
			// buAbbrechen
			//
			this.buAbbrechen.Location = new System.Drawing.Point(224, 612);
			this.buAbbrechen.Size = new System.Drawing.Size(96, 24);
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.Images.SetKeyName(0, "");
			this.imageList.Images.SetKeyName(1, "");
			this.imageList.Images.SetKeyName(2, "");
			this.imageList.Images.SetKeyName(3, "");
			this.imageList.Images.SetKeyName(4, "");
			this.imageList.Images.SetKeyName(5, "");
			this.imageList.Images.SetKeyName(6, "");
			this.imageList.Images.SetKeyName(7, "");
			this.imageList.Images.SetKeyName(8, "");
			this.imageList.Images.SetKeyName(9, "");
			this.imageList.Images.SetKeyName(10, "");
			this.imageList.Images.SetKeyName(11, "");
			this.imageList.Images.SetKeyName(12, "");
			this.imageList.Images.SetKeyName(13, "");
			this.imageList.Images.SetKeyName(14, "");
			this.imageList.Images.SetKeyName(15, "");
			this.imageList.Images.SetKeyName(16, "");
			this.imageList.Images.SetKeyName(17, "");
			this.imageList.Images.SetKeyName(18, "");
			this.imageList.Images.SetKeyName(19, "");
			this.imageList.Images.SetKeyName(20, "");
			// 
			// toolBar
			// 
			this.toolBar.Size = new System.Drawing.Size(1004, 50);
			// 
			// buDrucken
			// 
			this.buDrucken.ToolTipText = "Summen- und Saldenlisten ausdrucken";
			this.buDrucken.Visible = true;
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(328, 612);
			this.buErweitern.Size = new System.Drawing.Size(38, 24);
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(120, 612);
			this.buOK.Size = new System.Drawing.Size(96, 24);
			// 
			// imageList1
			// 
			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// tcFormular
			// 
			this.tcFormular.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.tcFormular.ControlGuid = new System.Guid("48b1a9d1-6d62-4d69-b85a-fe5aebc43d41");
			this.tcFormular.Controls.Add(this.tabGesamt);
			this.tcFormular.ItemSize = new System.Drawing.Size(69, 18);
			this.tcFormular.Location = new System.Drawing.Point(360, 52);
			this.tcFormular.Name = "tcFormular";
			this.tcFormular.SelectedIndex = 0;
			this.tcFormular.Size = new System.Drawing.Size(648, 588);
			this.tcFormular.TabIndex = 1;
			// 
			// tabGesamt
			// 
			this.tabGesamt.Controls.Add(this.gbErgebnisse);
			this.tabGesamt.Font = new System.Drawing.Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
			this.tabGesamt.Location = new System.Drawing.Point(4, 22);
			this.tabGesamt.Name = "tabGesamt";
			this.tabGesamt.Size = new System.Drawing.Size(640, 562);
			this.tabGesamt.TabIndex = 1;
			this.tabGesamt.Text = "Gesamtsummen";
			// 
			// gbErgebnisse
			// 
			this.gbErgebnisse.Controls.Add(this.label15);
			this.gbErgebnisse.Controls.Add(this.ucVortragKunden);
			this.gbErgebnisse.Controls.Add(this.ucVortragGesamt1);
			this.gbErgebnisse.Controls.Add(this.ucVortrag9);
			this.gbErgebnisse.Controls.Add(this.ucVortrag8);
			this.gbErgebnisse.Controls.Add(this.ucVortrag7);
			this.gbErgebnisse.Controls.Add(this.ucVortrag4);
			this.gbErgebnisse.Controls.Add(this.ucVortrag3);
			this.gbErgebnisse.Controls.Add(this.ucVortrag2);
			this.gbErgebnisse.Controls.Add(this.ucVortrag1);
			this.gbErgebnisse.Controls.Add(this.ucVortrag0);
			this.gbErgebnisse.Controls.Add(this.ucVortragLieferanten);
			this.gbErgebnisse.Controls.Add(this.ucSaldoLieferanten);
			this.gbErgebnisse.Controls.Add(this.tbUmsatzHabenLieferanten);
			this.gbErgebnisse.Controls.Add(this.tbUmsatzSollLieferanten);
			this.gbErgebnisse.Controls.Add(this.label14);
			this.gbErgebnisse.Controls.Add(this.groupBox3);
			this.gbErgebnisse.Controls.Add(this.ucSaldoKunden);
			this.gbErgebnisse.Controls.Add(this.tbUmsatzHabenKunden);
			this.gbErgebnisse.Controls.Add(this.tbUmsatzSollKunden);
			this.gbErgebnisse.Controls.Add(this.label13);
			this.gbErgebnisse.Controls.Add(this.groupBox2);
			this.gbErgebnisse.Controls.Add(this.tbSaldoGesamt1);
			this.gbErgebnisse.Controls.Add(this.tbGesamtHaben);
			this.gbErgebnisse.Controls.Add(this.tbGesamtSoll);
			this.gbErgebnisse.Controls.Add(this.label12);
			this.gbErgebnisse.Controls.Add(this.groupBox1);
			this.gbErgebnisse.Controls.Add(this.tbSaldo9);
			this.gbErgebnisse.Controls.Add(this.tbSaldo0);
			this.gbErgebnisse.Controls.Add(this.tbSaldo1);
			this.gbErgebnisse.Controls.Add(this.tbSaldo3);
			this.gbErgebnisse.Controls.Add(this.tbSaldo8);
			this.gbErgebnisse.Controls.Add(this.tbSaldo7);
			this.gbErgebnisse.Controls.Add(this.tbSaldo4);
			this.gbErgebnisse.Controls.Add(this.tbSaldo2);
			this.gbErgebnisse.Controls.Add(this.label11);
			this.gbErgebnisse.Controls.Add(this.tbVortragskontenHaben);
			this.gbErgebnisse.Controls.Add(this.tbErlöseHaben);
			this.gbErgebnisse.Controls.Add(this.tbErzeugnisseHaben);
			this.gbErgebnisse.Controls.Add(this.tbBetriebAufwHaben);
			this.gbErgebnisse.Controls.Add(this.tbWareneingangHaben);
			this.gbErgebnisse.Controls.Add(this.tbAbgrenzgHaben);
			this.gbErgebnisse.Controls.Add(this.tbFinanzuPrivatHaben);
			this.gbErgebnisse.Controls.Add(this.tbAnlageuKapitalHaben);
			this.gbErgebnisse.Controls.Add(this.tbVortragskontenSoll);
			this.gbErgebnisse.Controls.Add(this.tbErlöseSoll);
			this.gbErgebnisse.Controls.Add(this.tbErzeugnisseSoll);
			this.gbErgebnisse.Controls.Add(this.tbBetriebAufwSoll);
			this.gbErgebnisse.Controls.Add(this.tbWareneingangSoll);
			this.gbErgebnisse.Controls.Add(this.tbAbgrenzgSoll);
			this.gbErgebnisse.Controls.Add(this.tbFinanzuPrivatSoll);
			this.gbErgebnisse.Controls.Add(this.tbAnlageuKapitalSoll);
			this.gbErgebnisse.Controls.Add(this.label10);
			this.gbErgebnisse.Controls.Add(this.label9);
			this.gbErgebnisse.Controls.Add(this.label8);
			this.gbErgebnisse.Controls.Add(this.label7);
			this.gbErgebnisse.Controls.Add(this.label6);
			this.gbErgebnisse.Controls.Add(this.label5);
			this.gbErgebnisse.Controls.Add(this.label4);
			this.gbErgebnisse.Controls.Add(this.label3);
			this.gbErgebnisse.Controls.Add(this.label2);
			this.gbErgebnisse.Controls.Add(this.label1);
			this.gbErgebnisse.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbErgebnisse.Location = new System.Drawing.Point(0, 0);
			this.gbErgebnisse.Name = "gbErgebnisse";
			this.gbErgebnisse.Size = new System.Drawing.Size(640, 562);
			this.gbErgebnisse.TabIndex = 17;
			this.gbErgebnisse.TabStop = false;
			this.gbErgebnisse.Text = " Summen und Salden der Kontenklassen";
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(164, 18);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(80, 16);
			this.label15.TabIndex = 97;
			this.label15.Text = "Vortrag";
			this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucVortragKunden
			// 
			this.ucVortragKunden.Betrag = 0;      
			this.ucVortragKunden.Location = new System.Drawing.Point(164, 408);
			this.ucVortragKunden.Name = "ucVortragKunden";
			this.ucVortragKunden.Protected = false;
			this.ucVortragKunden.Size = new System.Drawing.Size(120, 21);
			this.ucVortragKunden.TabIndex = 96;
			// 
			// ucVortragGesamt1
			// 
			this.ucVortragGesamt1.Betrag = 0;      
			this.ucVortragGesamt1.Location = new System.Drawing.Point(164, 344);
			this.ucVortragGesamt1.Name = "ucVortragGesamt1";
			this.ucVortragGesamt1.Protected = false;
			this.ucVortragGesamt1.Size = new System.Drawing.Size(120, 21);
			this.ucVortragGesamt1.TabIndex = 95;
			// 
			// ucVortrag9
			// 
			this.ucVortrag9.Betrag = 0;      
			this.ucVortrag9.Location = new System.Drawing.Point(164, 264);
			this.ucVortrag9.Name = "ucVortrag9";
			this.ucVortrag9.Protected = false;
			this.ucVortrag9.Size = new System.Drawing.Size(120, 21);
			this.ucVortrag9.TabIndex = 94;
			// 
			// ucVortrag8
			// 
			this.ucVortrag8.Betrag = 0;      
			this.ucVortrag8.Location = new System.Drawing.Point(164, 232);
			this.ucVortrag8.Name = "ucVortrag8";
			this.ucVortrag8.Protected = false;
			this.ucVortrag8.Size = new System.Drawing.Size(120, 21);
			this.ucVortrag8.TabIndex = 93;
			// 
			// ucVortrag7
			// 
			this.ucVortrag7.Betrag = 0;      
			this.ucVortrag7.Location = new System.Drawing.Point(164, 200);
			this.ucVortrag7.Name = "ucVortrag7";
			this.ucVortrag7.Protected = false;
			this.ucVortrag7.Size = new System.Drawing.Size(120, 21);
			this.ucVortrag7.TabIndex = 92;
			// 
			// ucVortrag4
			// 
			this.ucVortrag4.Betrag = 0;      
			this.ucVortrag4.Location = new System.Drawing.Point(164, 168);
			this.ucVortrag4.Name = "ucVortrag4";
			this.ucVortrag4.Protected = false;
			this.ucVortrag4.Size = new System.Drawing.Size(120, 21);
			this.ucVortrag4.TabIndex = 91;
			// 
			// ucVortrag3
			// 
			this.ucVortrag3.Betrag = 0;      
			this.ucVortrag3.Location = new System.Drawing.Point(164, 136);
			this.ucVortrag3.Name = "ucVortrag3";
			this.ucVortrag3.Protected = false;
			this.ucVortrag3.Size = new System.Drawing.Size(120, 21);
			this.ucVortrag3.TabIndex = 90;
			// 
			// ucVortrag2
			// 
			this.ucVortrag2.Betrag = 0;      
			this.ucVortrag2.Location = new System.Drawing.Point(164, 104);
			this.ucVortrag2.Name = "ucVortrag2";
			this.ucVortrag2.Protected = false;
			this.ucVortrag2.Size = new System.Drawing.Size(120, 21);
			this.ucVortrag2.TabIndex = 89;
			// 
			// ucVortrag1
			// 
			this.ucVortrag1.Betrag = 0;      
			this.ucVortrag1.Location = new System.Drawing.Point(164, 72);
			this.ucVortrag1.Name = "ucVortrag1";
			this.ucVortrag1.Protected = false;
			this.ucVortrag1.Size = new System.Drawing.Size(120, 21);
			this.ucVortrag1.TabIndex = 88;
			// 
			// ucVortrag0
			// 
			this.ucVortrag0.Betrag = 0;      
			this.ucVortrag0.Location = new System.Drawing.Point(164, 40);
			this.ucVortrag0.Name = "ucVortrag0";
			this.ucVortrag0.Protected = false;
			this.ucVortrag0.Size = new System.Drawing.Size(120, 21);
			this.ucVortrag0.TabIndex = 87;
			// 
			// ucVortragLieferanten
			// 
			this.ucVortragLieferanten.Betrag = 0;      
			this.ucVortragLieferanten.Location = new System.Drawing.Point(160, 472);
			this.ucVortragLieferanten.Name = "ucVortragLieferanten";
			this.ucVortragLieferanten.Protected = false;
			this.ucVortragLieferanten.Size = new System.Drawing.Size(120, 21);
			this.ucVortragLieferanten.TabIndex = 86;
			// 
			// ucSaldoLieferanten
			// 
			this.ucSaldoLieferanten.Betrag = 0;      
			this.ucSaldoLieferanten.Location = new System.Drawing.Point(512, 472);
			this.ucSaldoLieferanten.Name = "ucSaldoLieferanten";
			this.ucSaldoLieferanten.Protected = false;
			this.ucSaldoLieferanten.Size = new System.Drawing.Size(120, 21);
			this.ucSaldoLieferanten.TabIndex = 85;
			// 
			// tbUmsatzHabenLieferanten
			// 
			this.tbUmsatzHabenLieferanten.BackColor = System.Drawing.Color.Beige;
			this.tbUmsatzHabenLieferanten.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbUmsatzHabenLieferanten.Location = new System.Drawing.Point(400, 472);
			this.tbUmsatzHabenLieferanten.MaxValue = new decimal(new int[] {-727379969,
																			   232,
																			   0,
																			   0});
		this.tbUmsatzHabenLieferanten.MinValue = new decimal(new int[] {-727379969,
																		   232,
																		   0,
																		   -2147483648});
		this.tbUmsatzHabenLieferanten.Name = "tbUmsatzHabenLieferanten";
		this.tbUmsatzHabenLieferanten.Protected = true;
		this.tbUmsatzHabenLieferanten.ReadOnly = true;
		this.tbUmsatzHabenLieferanten.Size = new System.Drawing.Size(104, 21);
		this.tbUmsatzHabenLieferanten.TabIndex = 84;
		this.tbUmsatzHabenLieferanten.TabStop = false;
		this.tbUmsatzHabenLieferanten.Value = new decimal(new int[] {
																		0,
																		0,
																		0,
																		131072});
			// 
			// tbUmsatzSollLieferanten
			// 
			this.tbUmsatzSollLieferanten.BackColor = System.Drawing.Color.Beige;
			this.tbUmsatzSollLieferanten.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbUmsatzSollLieferanten.Location = new System.Drawing.Point(288, 472);
			this.tbUmsatzSollLieferanten.MaxValue = new decimal(new int[] {-727379969,
																			  232,
																			  0,
																			  0});
		this.tbUmsatzSollLieferanten.MinValue = new decimal(new int[] {-727379969,
																		  232,
																		  0,
																		  -2147483648});
		this.tbUmsatzSollLieferanten.Name = "tbUmsatzSollLieferanten";
		this.tbUmsatzSollLieferanten.Protected = true;
		this.tbUmsatzSollLieferanten.ReadOnly = true;
		this.tbUmsatzSollLieferanten.Size = new System.Drawing.Size(104, 21);
		this.tbUmsatzSollLieferanten.TabIndex = 83;
		this.tbUmsatzSollLieferanten.TabStop = false;
		this.tbUmsatzSollLieferanten.Value = new decimal(new int[] {
																	   0,
																	   0,
																	   0,
																	   131072});
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(8, 448);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(300, 16);
			this.label14.TabIndex = 82;
			this.label14.Text = "Gesamtsummen/ -salden Lieferanten";
			this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox3
			// 
			this.groupBox3.Font = new System.Drawing.Font("Arial", 8.5F);
			this.groupBox3.Location = new System.Drawing.Point(8, 432);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(624, 8);
			this.groupBox3.TabIndex = 81;
			this.groupBox3.TabStop = false;
			// 
			// ucSaldoKunden
			// 
			this.ucSaldoKunden.Betrag = 0;      
			this.ucSaldoKunden.Location = new System.Drawing.Point(512, 408);
			this.ucSaldoKunden.Name = "ucSaldoKunden";
			this.ucSaldoKunden.Protected = false;
			this.ucSaldoKunden.Size = new System.Drawing.Size(120, 21);
			this.ucSaldoKunden.TabIndex = 80;
			// 
			// tbUmsatzHabenKunden
			// 
			this.tbUmsatzHabenKunden.BackColor = System.Drawing.Color.Beige;
			this.tbUmsatzHabenKunden.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbUmsatzHabenKunden.Location = new System.Drawing.Point(401, 408);
			this.tbUmsatzHabenKunden.MaxValue = new decimal(new int[] {-727379969,
																		  232,
																		  0,
																		  0});
		this.tbUmsatzHabenKunden.MinValue = new decimal(new int[] {-727379969,
																	  232,
																	  0,
																	  -2147483648});
		this.tbUmsatzHabenKunden.Name = "tbUmsatzHabenKunden";
		this.tbUmsatzHabenKunden.Protected = true;
		this.tbUmsatzHabenKunden.ReadOnly = true;
		this.tbUmsatzHabenKunden.Size = new System.Drawing.Size(104, 21);
		this.tbUmsatzHabenKunden.TabIndex = 79;
		this.tbUmsatzHabenKunden.TabStop = false;
		this.tbUmsatzHabenKunden.Value = new decimal(new int[] {
																   0,
																   0,
																   0,
																   131072});
			// 
			// tbUmsatzSollKunden
			// 
			this.tbUmsatzSollKunden.BackColor = System.Drawing.Color.Beige;
			this.tbUmsatzSollKunden.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbUmsatzSollKunden.Location = new System.Drawing.Point(290, 408);
			this.tbUmsatzSollKunden.MaxValue = new decimal(new int[] {-727379969,
																		 232,
																		 0,
																		 0});
		this.tbUmsatzSollKunden.MinValue = new decimal(new int[] {-727379969,
																	 232,
																	 0,
																	 -2147483648});
		this.tbUmsatzSollKunden.Name = "tbUmsatzSollKunden";
		this.tbUmsatzSollKunden.Protected = true;
		this.tbUmsatzSollKunden.ReadOnly = true;
		this.tbUmsatzSollKunden.Size = new System.Drawing.Size(104, 21);
		this.tbUmsatzSollKunden.TabIndex = 78;
		this.tbUmsatzSollKunden.TabStop = false;
		this.tbUmsatzSollKunden.Value = new decimal(new int[] {
																  0,
																  0,
																  0,
																  131072});
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(8, 384);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(216, 16);
			this.label13.TabIndex = 77;
			this.label13.Text = "Gesamtsummen/ -salden Kunden";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox2
			// 
			this.groupBox2.Font = new System.Drawing.Font("Arial", 8.5F);
			this.groupBox2.Location = new System.Drawing.Point(8, 368);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(624, 8);
			this.groupBox2.TabIndex = 76;
			this.groupBox2.TabStop = false;
			// 
			// tbSaldoGesamt1
			// 
			this.tbSaldoGesamt1.Betrag = 0;      
			this.tbSaldoGesamt1.Location = new System.Drawing.Point(512, 344);
			this.tbSaldoGesamt1.Name = "tbSaldoGesamt1";
			this.tbSaldoGesamt1.Protected = false;
			this.tbSaldoGesamt1.Size = new System.Drawing.Size(120, 21);
			this.tbSaldoGesamt1.TabIndex = 75;
			// 
			// tbGesamtHaben
			// 
			this.tbGesamtHaben.BackColor = System.Drawing.Color.Beige;
			this.tbGesamtHaben.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbGesamtHaben.Location = new System.Drawing.Point(401, 344);
			this.tbGesamtHaben.MaxValue = new decimal(new int[] {-727379969,
																	232,
																	0,
																	0});
		this.tbGesamtHaben.MinValue = new decimal(new int[] {-727379969,
																232,
																0,
																-2147483648});
		this.tbGesamtHaben.Name = "tbGesamtHaben";
		this.tbGesamtHaben.Protected = true;
		this.tbGesamtHaben.ReadOnly = true;
		this.tbGesamtHaben.Size = new System.Drawing.Size(104, 21);
		this.tbGesamtHaben.TabIndex = 74;
		this.tbGesamtHaben.TabStop = false;
		this.tbGesamtHaben.Value = new decimal(new int[] {
															 0,
															 0,
															 0,
															 131072});
			// 
			// tbGesamtSoll
			// 
			this.tbGesamtSoll.BackColor = System.Drawing.Color.Beige;
			this.tbGesamtSoll.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbGesamtSoll.Location = new System.Drawing.Point(290, 344);
			this.tbGesamtSoll.MaxValue = new decimal(new int[] {-727379969,
																   232,
																   0,
																   0});
		this.tbGesamtSoll.MinValue = new decimal(new int[] {-727379969,
																232,
																0,
																-2147483648});
		this.tbGesamtSoll.Name = "tbGesamtSoll";
		this.tbGesamtSoll.Protected = true;
		this.tbGesamtSoll.ReadOnly = true;
		this.tbGesamtSoll.Size = new System.Drawing.Size(104, 21);
		this.tbGesamtSoll.TabIndex = 73;
		this.tbGesamtSoll.TabStop = false;
		this.tbGesamtSoll.Value = new decimal(new int[] {
															0,
															0,
															0,
															131072});
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(8, 320);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(227, 21);
			this.label12.TabIndex = 72;
			this.label12.Text = "Gesamtsummen/ -salden Sachkonten";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox1
			// 
			this.groupBox1.Font = new System.Drawing.Font("Arial", 8.5F);
			this.groupBox1.Location = new System.Drawing.Point(8, 304);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(624, 8);
			this.groupBox1.TabIndex = 71;
			this.groupBox1.TabStop = false;
			// 
			// tbSaldo9
			// 
			this.tbSaldo9.Betrag = 0;      
			this.tbSaldo9.Location = new System.Drawing.Point(512, 264);
			this.tbSaldo9.Name = "tbSaldo9";
			this.tbSaldo9.Protected = false;
			this.tbSaldo9.Size = new System.Drawing.Size(120, 21);
			this.tbSaldo9.TabIndex = 70;
			// 
			// tbSaldo0
			// 
			this.tbSaldo0.Betrag = 0;      
			this.tbSaldo0.Location = new System.Drawing.Point(512, 40);
			this.tbSaldo0.Name = "tbSaldo0";
			this.tbSaldo0.Protected = false;
			this.tbSaldo0.Size = new System.Drawing.Size(120, 21);
			this.tbSaldo0.TabIndex = 69;
			// 
			// tbSaldo1
			// 
			this.tbSaldo1.Betrag = 0;      
			this.tbSaldo1.Location = new System.Drawing.Point(512, 72);
			this.tbSaldo1.Name = "tbSaldo1";
			this.tbSaldo1.Protected = false;
			this.tbSaldo1.Size = new System.Drawing.Size(120, 21);
			this.tbSaldo1.TabIndex = 68;
			// 
			// tbSaldo3
			// 
			this.tbSaldo3.Betrag = 0;      
			this.tbSaldo3.Location = new System.Drawing.Point(512, 136);
			this.tbSaldo3.Name = "tbSaldo3";
			this.tbSaldo3.Protected = false;
			this.tbSaldo3.Size = new System.Drawing.Size(120, 21);
			this.tbSaldo3.TabIndex = 67;
			// 
			// tbSaldo8
			// 
			this.tbSaldo8.Betrag = 0;      
			this.tbSaldo8.Location = new System.Drawing.Point(512, 232);
			this.tbSaldo8.Name = "tbSaldo8";
			this.tbSaldo8.Protected = false;
			this.tbSaldo8.Size = new System.Drawing.Size(120, 21);
			this.tbSaldo8.TabIndex = 66;
			// 
			// tbSaldo7
			// 
			this.tbSaldo7.Betrag = 0;      
			this.tbSaldo7.Location = new System.Drawing.Point(512, 200);
			this.tbSaldo7.Name = "tbSaldo7";
			this.tbSaldo7.Protected = false;
			this.tbSaldo7.Size = new System.Drawing.Size(120, 21);
			this.tbSaldo7.TabIndex = 65;
			// 
			// tbSaldo4
			// 
			this.tbSaldo4.Betrag = 0;      
			this.tbSaldo4.Location = new System.Drawing.Point(512, 168);
			this.tbSaldo4.Name = "tbSaldo4";
			this.tbSaldo4.Protected = false;
			this.tbSaldo4.Size = new System.Drawing.Size(120, 21);
			this.tbSaldo4.TabIndex = 64;
			// 
			// tbSaldo2
			// 
			this.tbSaldo2.Betrag = 0;      
			this.tbSaldo2.Location = new System.Drawing.Point(512, 104);
			this.tbSaldo2.Name = "tbSaldo2";
			this.tbSaldo2.Protected = false;
			this.tbSaldo2.Size = new System.Drawing.Size(120, 21);
			this.tbSaldo2.TabIndex = 62;
			
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(512, 18);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(48, 16);
			this.label11.TabIndex = 45;
			this.label11.Text = "Salden";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbVortragskontenHaben
			// 
			this.tbVortragskontenHaben.BackColor = System.Drawing.Color.Beige;
			this.tbVortragskontenHaben.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbVortragskontenHaben.Location = new System.Drawing.Point(401, 264);
			this.tbVortragskontenHaben.MaxValue = new decimal(new int[] {-727379969,
																			232,
																			0,
																			0});
		this.tbVortragskontenHaben.MinValue = new decimal(new int[] {-727379969,
																		232,
																		0,
																		-2147483648});
		this.tbVortragskontenHaben.Name = "tbVortragskontenHaben";
		this.tbVortragskontenHaben.Protected = true;
		this.tbVortragskontenHaben.ReadOnly = true;
		this.tbVortragskontenHaben.Size = new System.Drawing.Size(104, 21);
		this.tbVortragskontenHaben.TabIndex = 41;
		this.tbVortragskontenHaben.TabStop = false;
		this.tbVortragskontenHaben.Value = new decimal(new int[] {
																	 0,
																	 0,
																	 0,
																	 131072});
			// 
			// tbErlöseHaben
			// 
			this.tbErlöseHaben.BackColor = System.Drawing.Color.Beige;
			this.tbErlöseHaben.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbErlöseHaben.Location = new System.Drawing.Point(401, 232);
			this.tbErlöseHaben.MaxValue = new decimal(new int[] {-727379969,
																	232,
																	0,
																	0});
		this.tbErlöseHaben.MinValue = new decimal(new int[] {-727379969,
																232,
																0,
																-2147483648});
		this.tbErlöseHaben.Name = "tbErlöseHaben";
		this.tbErlöseHaben.Protected = true;
		this.tbErlöseHaben.ReadOnly = true;
		this.tbErlöseHaben.Size = new System.Drawing.Size(104, 21);
		this.tbErlöseHaben.TabIndex = 39;
		this.tbErlöseHaben.TabStop = false;
		this.tbErlöseHaben.Value = new decimal(new int[] {
															 0,
															 0,
															 0,
															 131072});
			// 
			// tbErzeugnisseHaben
			// 
			this.tbErzeugnisseHaben.BackColor = System.Drawing.Color.Beige;
			this.tbErzeugnisseHaben.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbErzeugnisseHaben.Location = new System.Drawing.Point(401, 200);
			this.tbErzeugnisseHaben.MaxValue = new decimal(new int[] {-727379969,
																		 232,
																		 0,
																		 0});
		this.tbErzeugnisseHaben.MinValue = new decimal(new int[] {-727379969,
																	 232,
																	 0,
																	 -2147483648});
		this.tbErzeugnisseHaben.Name = "tbErzeugnisseHaben";
		this.tbErzeugnisseHaben.Protected = true;
		this.tbErzeugnisseHaben.ReadOnly = true;
		this.tbErzeugnisseHaben.Size = new System.Drawing.Size(104, 21);
		this.tbErzeugnisseHaben.TabIndex = 37;
		this.tbErzeugnisseHaben.TabStop = false;
		this.tbErzeugnisseHaben.Value = new decimal(new int[] {
																  0,
																  0,
																  0,
																  131072});
			// 
			// tbBetriebAufwHaben
			// 
			this.tbBetriebAufwHaben.BackColor = System.Drawing.Color.Beige;
			this.tbBetriebAufwHaben.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBetriebAufwHaben.Location = new System.Drawing.Point(401, 168);
			this.tbBetriebAufwHaben.MaxValue = new decimal(new int[] {-727379969,
																		 232,
																		 0,
																		 0});
		this.tbBetriebAufwHaben.MinValue = new decimal(new int[] {-727379969,
																	 232,
																	 0,
																	 -2147483648});
		this.tbBetriebAufwHaben.Name = "tbBetriebAufwHaben";
		this.tbBetriebAufwHaben.Protected = true;
		this.tbBetriebAufwHaben.ReadOnly = true;
		this.tbBetriebAufwHaben.Size = new System.Drawing.Size(104, 21);
		this.tbBetriebAufwHaben.TabIndex = 35;
		this.tbBetriebAufwHaben.TabStop = false;
		this.tbBetriebAufwHaben.Value = new decimal(new int[] {
																  0,
																  0,
																  0,
																  131072});
			// 
			// tbWareneingangHaben
			// 
			this.tbWareneingangHaben.BackColor = System.Drawing.Color.Beige;
			this.tbWareneingangHaben.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbWareneingangHaben.Location = new System.Drawing.Point(401, 136);
			this.tbWareneingangHaben.MaxValue = new decimal(new int[] {-727379969,
																		  232,
																		  0,
																		  0});
		this.tbWareneingangHaben.MinValue = new decimal(new int[] {-727379969,
																	  232,
																	  0,
																	  -2147483648});
		this.tbWareneingangHaben.Name = "tbWareneingangHaben";
		this.tbWareneingangHaben.Protected = true;
		this.tbWareneingangHaben.ReadOnly = true;
		this.tbWareneingangHaben.Size = new System.Drawing.Size(104, 21);
		this.tbWareneingangHaben.TabIndex = 33;
		this.tbWareneingangHaben.TabStop = false;
		this.tbWareneingangHaben.Value = new decimal(new int[] {
																   0,
																   0,
																   0,
																   131072});
			// 
			// tbAbgrenzgHaben
			// 
			this.tbAbgrenzgHaben.BackColor = System.Drawing.Color.Beige;
			this.tbAbgrenzgHaben.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAbgrenzgHaben.Location = new System.Drawing.Point(401, 104);
			this.tbAbgrenzgHaben.MaxValue = new decimal(new int[] {-727379969,
																	  232,
																	  0,
																	  0});
		this.tbAbgrenzgHaben.MinValue = new decimal(new int[] {-727379969,
																  232,
																  0,
																  -2147483648});
		this.tbAbgrenzgHaben.Name = "tbAbgrenzgHaben";
		this.tbAbgrenzgHaben.Protected = true;
		this.tbAbgrenzgHaben.ReadOnly = true;
		this.tbAbgrenzgHaben.Size = new System.Drawing.Size(104, 21);
		this.tbAbgrenzgHaben.TabIndex = 31;
		this.tbAbgrenzgHaben.TabStop = false;
		this.tbAbgrenzgHaben.Value = new decimal(new int[] {
																0,
																0,
																0,
																131072});
			// 
			// tbFinanzuPrivatHaben
			// 
			this.tbFinanzuPrivatHaben.BackColor = System.Drawing.Color.Beige;
			this.tbFinanzuPrivatHaben.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbFinanzuPrivatHaben.Location = new System.Drawing.Point(401, 72);
			this.tbFinanzuPrivatHaben.MaxValue = new decimal(new int[] {-727379969,
																		   232,
																		   0,
																		   0});
		this.tbFinanzuPrivatHaben.MinValue = new decimal(new int[] {-727379969,
																	   232,
																	   0,
																	   -2147483648});
		this.tbFinanzuPrivatHaben.Name = "tbFinanzuPrivatHaben";
		this.tbFinanzuPrivatHaben.Protected = true;
		this.tbFinanzuPrivatHaben.ReadOnly = true;
		this.tbFinanzuPrivatHaben.Size = new System.Drawing.Size(104, 21);
		this.tbFinanzuPrivatHaben.TabIndex = 29;
		this.tbFinanzuPrivatHaben.TabStop = false;
		this.tbFinanzuPrivatHaben.Value = new decimal(new int[] {
																	0,
																	0,
																	0,
																	131072});
			// 
			// tbAnlageuKapitalHaben
			// 
			this.tbAnlageuKapitalHaben.BackColor = System.Drawing.Color.Beige;
			this.tbAnlageuKapitalHaben.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAnlageuKapitalHaben.Location = new System.Drawing.Point(401, 40);
			this.tbAnlageuKapitalHaben.MaxValue = new decimal(new int[] {-727379969,
																			232,
																			0,
																			0});
		this.tbAnlageuKapitalHaben.MinValue = new decimal(new int[] {-727379969,
																		232,
																		0,
																		-2147483648});
		this.tbAnlageuKapitalHaben.Name = "tbAnlageuKapitalHaben";
		this.tbAnlageuKapitalHaben.Protected = true;
		this.tbAnlageuKapitalHaben.ReadOnly = true;
		this.tbAnlageuKapitalHaben.Size = new System.Drawing.Size(104, 21);
		this.tbAnlageuKapitalHaben.TabIndex = 27;
		this.tbAnlageuKapitalHaben.TabStop = false;
		this.tbAnlageuKapitalHaben.Value = new decimal(new int[] {
																	 0,
																	 0,
																	 0,
																	 131072});
			// 
			// tbVortragskontenSoll
			// 
			this.tbVortragskontenSoll.BackColor = System.Drawing.Color.Beige;
			this.tbVortragskontenSoll.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbVortragskontenSoll.Location = new System.Drawing.Point(290, 264);
			this.tbVortragskontenSoll.MaxValue = new decimal(new int[] {-727379969,
																		   232,
																		   0,
																		   0});
		this.tbVortragskontenSoll.MinValue = new decimal(new int[] {-727379969,
																	   232,
																	   0,
																	   -2147483648});
		this.tbVortragskontenSoll.Name = "tbVortragskontenSoll";
		this.tbVortragskontenSoll.Protected = true;
		this.tbVortragskontenSoll.ReadOnly = true;
		this.tbVortragskontenSoll.Size = new System.Drawing.Size(104, 21);
		this.tbVortragskontenSoll.TabIndex = 25;
		this.tbVortragskontenSoll.TabStop = false;
		this.tbVortragskontenSoll.Value = new decimal(new int[] {
																	0,
																	0,
																	0,
																	131072});
			// 
			// tbErlöseSoll
			// 
			this.tbErlöseSoll.BackColor = System.Drawing.Color.Beige;
			this.tbErlöseSoll.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbErlöseSoll.Location = new System.Drawing.Point(290, 232);
			this.tbErlöseSoll.MaxValue = new decimal(new int[] {-727379969,
																  232,
																  0,
																  0});
		this.tbErlöseSoll.MinValue = new decimal(new int[] {-727379969,
																232,
																0,
																-2147483648});
		this.tbErlöseSoll.Name = "tbErlöseSoll";
		this.tbErlöseSoll.Protected = true;
		this.tbErlöseSoll.ReadOnly = true;
		this.tbErlöseSoll.Size = new System.Drawing.Size(104, 21);
		this.tbErlöseSoll.TabIndex = 23;
		this.tbErlöseSoll.TabStop = false;
		this.tbErlöseSoll.Value = new decimal(new int[] {
															0,
															0,
															0,
															131072});
			// 
			// tbErzeugnisseSoll
			// 
			this.tbErzeugnisseSoll.BackColor = System.Drawing.Color.Beige;
			this.tbErzeugnisseSoll.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbErzeugnisseSoll.Location = new System.Drawing.Point(290, 200);
			this.tbErzeugnisseSoll.MaxValue = new decimal(new int[] {-727379969,
																		232,
																		0,
																		0});
		this.tbErzeugnisseSoll.MinValue = new decimal(new int[] {-727379969,
																	232,
																	0,
																	-2147483648});
		this.tbErzeugnisseSoll.Name = "tbErzeugnisseSoll";
		this.tbErzeugnisseSoll.Protected = true;
		this.tbErzeugnisseSoll.ReadOnly = true;
		this.tbErzeugnisseSoll.Size = new System.Drawing.Size(104, 21);
		this.tbErzeugnisseSoll.TabIndex = 21;
		this.tbErzeugnisseSoll.TabStop = false;
		this.tbErzeugnisseSoll.Value = new decimal(new int[] {
																 0,
																 0,
																 0,
																 131072});
			// 
			// tbBetriebAufwSoll
			// 
			this.tbBetriebAufwSoll.BackColor = System.Drawing.Color.Beige;
			this.tbBetriebAufwSoll.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBetriebAufwSoll.Location = new System.Drawing.Point(290, 168);
			this.tbBetriebAufwSoll.MaxValue = new decimal(new int[] {-727379969,
																		232,
																		0,
																		0});
		this.tbBetriebAufwSoll.MinValue = new decimal(new int[] {-727379969,
																	232,
																	0,
																	-2147483648});
		this.tbBetriebAufwSoll.Name = "tbBetriebAufwSoll";
		this.tbBetriebAufwSoll.Protected = true;
		this.tbBetriebAufwSoll.ReadOnly = true;
		this.tbBetriebAufwSoll.Size = new System.Drawing.Size(104, 21);
		this.tbBetriebAufwSoll.TabIndex = 19;
		this.tbBetriebAufwSoll.TabStop = false;
		this.tbBetriebAufwSoll.Value = new decimal(new int[] {
																 0,
																 0,
																 0,
																 131072});
			// 
			// tbWareneingangSoll
			// 
			this.tbWareneingangSoll.BackColor = System.Drawing.Color.Beige;
			this.tbWareneingangSoll.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbWareneingangSoll.Location = new System.Drawing.Point(290, 136);
			this.tbWareneingangSoll.MaxValue = new decimal(new int[] {-727379969,
																		 232,
																		 0,
																		 0});
		this.tbWareneingangSoll.MinValue = new decimal(new int[] {-727379969,
																	 232,
																	 0,
																	 -2147483648});
		this.tbWareneingangSoll.Name = "tbWareneingangSoll";
		this.tbWareneingangSoll.Protected = true;
		this.tbWareneingangSoll.ReadOnly = true;
		this.tbWareneingangSoll.Size = new System.Drawing.Size(104, 21);
		this.tbWareneingangSoll.TabIndex = 17;
		this.tbWareneingangSoll.TabStop = false;
		this.tbWareneingangSoll.Value = new decimal(new int[] {
																  0,
																  0,
																  0,
																  131072});
			// 
			// tbAbgrenzgSoll
			// 
			this.tbAbgrenzgSoll.BackColor = System.Drawing.Color.Beige;
			this.tbAbgrenzgSoll.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAbgrenzgSoll.Location = new System.Drawing.Point(290, 104);
			this.tbAbgrenzgSoll.MaxValue = new decimal(new int[] {-727379969,
																	 232,
																	 0,
																	 0});
		this.tbAbgrenzgSoll.MinValue = new decimal(new int[] {-727379969,
																 232,
																 0,
																 -2147483648});
		this.tbAbgrenzgSoll.Name = "tbAbgrenzgSoll";
		this.tbAbgrenzgSoll.Protected = true;
		this.tbAbgrenzgSoll.ReadOnly = true;
		this.tbAbgrenzgSoll.Size = new System.Drawing.Size(104, 21);
		this.tbAbgrenzgSoll.TabIndex = 15;
		this.tbAbgrenzgSoll.TabStop = false;
		this.tbAbgrenzgSoll.Value = new decimal(new int[] {
															   0,
															   0,
															   0,
															   131072});
			// 
			// tbFinanzuPrivatSoll
			// 
			this.tbFinanzuPrivatSoll.BackColor = System.Drawing.Color.Beige;
			this.tbFinanzuPrivatSoll.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbFinanzuPrivatSoll.Location = new System.Drawing.Point(290, 72);
			this.tbFinanzuPrivatSoll.MaxValue = new decimal(new int[] {-727379969,
																		  232,
																		  0,
																		  0});
		this.tbFinanzuPrivatSoll.MinValue = new decimal(new int[] {-727379969,
																	  232,
																	  0,
																	  -2147483648});
		this.tbFinanzuPrivatSoll.Name = "tbFinanzuPrivatSoll";
		this.tbFinanzuPrivatSoll.Protected = true;
		this.tbFinanzuPrivatSoll.ReadOnly = true;
		this.tbFinanzuPrivatSoll.Size = new System.Drawing.Size(104, 21);
		this.tbFinanzuPrivatSoll.TabIndex = 13;
		this.tbFinanzuPrivatSoll.TabStop = false;
		this.tbFinanzuPrivatSoll.Value = new decimal(new int[] {
																   0,
																   0,
																   0,
																   131072});
			// 
			// tbAnlageuKapitalSoll
			// 
			this.tbAnlageuKapitalSoll.BackColor = System.Drawing.Color.Beige;
			this.tbAnlageuKapitalSoll.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAnlageuKapitalSoll.Location = new System.Drawing.Point(290, 40);
			this.tbAnlageuKapitalSoll.MaxValue = new decimal(new int[] {-727379969,
																		   232,
																		   0,
																		   0});
		this.tbAnlageuKapitalSoll.MinValue = new decimal(new int[] {-727379969,
																	   232,
																	   0,
																	   -2147483648});
		this.tbAnlageuKapitalSoll.Name = "tbAnlageuKapitalSoll";
		this.tbAnlageuKapitalSoll.Protected = true;
		this.tbAnlageuKapitalSoll.ReadOnly = true;
		this.tbAnlageuKapitalSoll.Size = new System.Drawing.Size(104, 21);
		this.tbAnlageuKapitalSoll.TabIndex = 11;
		this.tbAnlageuKapitalSoll.TabStop = false;
		this.tbAnlageuKapitalSoll.Value = new decimal(new int[] {
																	0,
																	0,
																	0,
																	131072});
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(401, 18);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(100, 16);
			this.label10.TabIndex = 10;
			this.label10.Text = "Summen Haben";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(290, 18);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(90, 16);
			this.label9.TabIndex = 9;
			this.label9.Text = "Summen Soll";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(6, 264);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(146, 21);
			this.label8.TabIndex = 8;
			this.label8.Text = "Vortragskonten";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(6, 232);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(146, 21);
			this.label7.TabIndex = 7;
			this.label7.Text = "Erlöskonten";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(6, 200);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(160, 21);
			this.label6.TabIndex = 6;
			this.label6.Text = "Bestände an Erzeugnissen";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(6, 162);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(160, 32);
			this.label5.TabIndex = 5;
			this.label5.Text = "Betriebliche Aufwendungen";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(6, 130);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(146, 32);
			this.label4.TabIndex = 4;
			this.label4.Text = "Wareneingangs- und Bestandskonten";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(6, 104);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(146, 21);
			this.label3.TabIndex = 3;
			this.label3.Text = "Abgrenzungskonten";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(6, 66);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(146, 32);
			this.label2.TabIndex = 2;
			this.label2.Text = "Finanz- und Privatkonten";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(6, 34);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(146, 32);
			this.label1.TabIndex = 1;
			this.label1.Text = "Anlage- und Kapitalkonten";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucSuchPanel
			// 
			this.ucSuchPanel.SucheBeimStart = true;
			this.ucSuchPanel.AutomatischeSuche = true;
			this.ucSuchPanel.Location = new System.Drawing.Point(0, 52);
			this.ucSuchPanel.Name = "ucSuchPanel";
			this.ucSuchPanel.ProtectedSperre = true;
			this.ucSuchPanel.Size = new System.Drawing.Size(360, 588);
			this.ucSuchPanel.TabIndex = 46;
			this.ucSuchPanel.DisplayMax = 5000;
			// 
			// SummenSaldenFormular
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(1004, 642);
			this.Controls.Add(this.ucSuchPanel);
			this.Controls.Add(this.tcFormular);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "SummenSaldenFormular";
			this.Text = "Summen- und Saldenlisten";
			this.Controls.SetChildIndex(this.tcFormular, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.ucSuchPanel, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.tcFormular.ResumeLayout(false);
			this.tabGesamt.ResumeLayout(false);
			this.gbErgebnisse.ResumeLayout(false);
			this.gbErgebnisse.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Left empty, so quick printing does nothing; only Drucken produces output.
		/// </summary>
		protected override void Schnelldrucken()
        {            
		}

		protected override void Kopieren()
		{

		}

		/// <summary>
		/// Empty, so the base form loads no record mask here; the fields are filled only by
		/// SucheAusgewählt.
		/// </summary>
		protected override void MaskenLaden()
		{
		}
		/// <summary>
		/// Empty, so the base form's button refresh changes nothing in this class; buDrucken is
		/// toggled only in SucheAusgewählt.
		/// </summary>
		protected override void UpdateButtons()
		{
		}

		/// <summary>
		/// Container for designer components such as imageList1; it is disposed in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;

        private System.Windows.Forms.GroupBox gbErgebnisse;

        /// <summary>
        /// Summary row for general ledger accounts: sums are DecimalTextBox values, balances are
        /// BetragAnzeigePicker amounts.
        /// </summary>
        private BetragAnzeigePicker tbSaldoGesamt1;
        private DecimalTextBox tbGesamtHaben;
        private DecimalTextBox tbGesamtSoll;
        private ZephirLabel label12;
        private System.Windows.Forms.GroupBox groupBox1;
        private BetragAnzeigePicker tbSaldo9;
        private BetragAnzeigePicker tbSaldo1;
        private BetragAnzeigePicker tbSaldo3;
        private BetragAnzeigePicker tbSaldo8;
        private BetragAnzeigePicker tbSaldo7;
        private BetragAnzeigePicker tbSaldo4;
        private BetragAnzeigePicker tbSaldo2;
        private ZephirLabel label11;
        private DecimalTextBox tbVortragskontenHaben;
        private DecimalTextBox tbErlöseHaben;
        private DecimalTextBox tbErzeugnisseHaben;
        private DecimalTextBox tbBetriebAufwHaben;
        private DecimalTextBox tbWareneingangHaben;
        private DecimalTextBox tbAbgrenzgHaben;
        private DecimalTextBox tbFinanzuPrivatHaben;
        private DecimalTextBox tbAnlageuKapitalHaben;
        private DecimalTextBox tbVortragskontenSoll;
        private DecimalTextBox tbErlöseSoll;
        private DecimalTextBox tbErzeugnisseSoll;
        private DecimalTextBox tbBetriebAufwSoll;
        private DecimalTextBox tbWareneingangSoll;
        private DecimalTextBox tbAbgrenzgSoll;
        private DecimalTextBox tbFinanzuPrivatSoll;
        private DecimalTextBox tbAnlageuKapitalSoll;
        private ZephirLabel label10;
        private ZephirLabel label9;
        private ZephirLabel label8;
        private ZephirLabel label7;
        private ZephirLabel label6;
        private ZephirLabel label5;
        private ZephirLabel label4;
        private ZephirLabel label3;
        private ZephirLabel label2;
        private ZephirLabel label1;

        /// <summary>
        /// Customer row, written only when the search panel's Kunden flag is the first one set.
        /// </summary>
        private BetragAnzeigePicker ucSaldoKunden;
        private DecimalTextBox tbUmsatzHabenKunden;
        private DecimalTextBox tbUmsatzSollKunden;
        private ZephirLabel label13;
        private System.Windows.Forms.GroupBox groupBox2;
        /// <summary>
        /// Supplier row, written only when neither Sachkonten nor Kunden is set.
        /// </summary>
        private BetragAnzeigePicker ucSaldoLieferanten;
        private DecimalTextBox tbUmsatzHabenLieferanten;
        private DecimalTextBox tbUmsatzSollLieferanten;
        private ZephirLabel label14;
        private System.Windows.Forms.GroupBox groupBox3;
        private BetragAnzeigePicker tbSaldo0;
        private BetragAnzeigePicker ucVortragLieferanten;

        /// <summary>
        /// One carry-forward picker per account class shown, plus one for the total across classes.
        /// </summary>
        private BetragAnzeigePicker ucVortrag0;
        private BetragAnzeigePicker ucVortrag1;
        private BetragAnzeigePicker ucVortrag2;
        private BetragAnzeigePicker ucVortrag3;
        private BetragAnzeigePicker ucVortrag4;
        private BetragAnzeigePicker ucVortrag7;
        private BetragAnzeigePicker ucVortrag8;
        private BetragAnzeigePicker ucVortrag9;
        private BetragAnzeigePicker ucVortragGesamt1;
        private BetragAnzeigePicker ucVortragKunden;
        private ZephirLabel label15;
	}
}
