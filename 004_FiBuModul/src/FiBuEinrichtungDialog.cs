/*
 * Shows and edits the finance-accounting setup held in a FiBuParameter and its dunning stages
 * (MahnStufe) on three tabs: general settings with the fiscal year, the chart of accounts with
 * required accounts, and dunning. The constructor fills the choice lists and loads the record
 * through FiBuParameter.GetFibuParameter and MaskenLaden. If loading throws, it falls back to a
 * blank first-setup record. The base form's toolbar drives the Neu, Bearbeiten, Speichern,
 * Verwerfen and Löschen overrides. Speichern validates the controls, copies them back into the
 * record and the stage objects, and saves. The isLoading flag keeps event handlers quiet while
 * controls are filled by code, and aktMahnStufe names the stage whose texts are shown.
 */
using DatabaseLibrary.Base;
using WindowsControlLibrary.Belege;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Buchungsperiode;
using FiBuModul.Sachkonto;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.BaseControls;
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using FiBuModul.Base;
using DatabaseLibrary;
using CallaTia;
using WindowsControlLibrary.Globalization;

namespace FiBuModul
{
	/// <summary>
	/// Datenpflegefenster FiBu-Einrichtung
	/// </summary>
	public class FiBuEinrichtungDialog : WindowsControlLibrary.ZephirBaseForm
	{
		private WindowsControlLibrary.BaseControls.ZephirLabel label32;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbZahlungsfrist;

		private SachKontoPicker ucForderungen;	
		private SachKontoPicker ucSaldenvortragKu;
		private SachKontoPicker ucLiSkonti;
		private SachKontoPicker ucKuSkonti;
		private SachKontoPicker ucVorsteuer;
		private SachKontoPicker ucMwSt;
		private SachKontoPicker ucKosten;
		private SachKontoPicker ucErlöse;
		private SachKontoPicker ucSaldenvortragLi;
		private SachKontoPicker ucSaldenvortragSK;
		private SachKontoPicker ucKasse;
		private SachKontoPicker ucHauptkasse;
		private SachKontoPicker ucPosten;
		private SachKontoPicker ucVerbindlichkeiten;
		private System.Windows.Forms.GroupBox groupBox2;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobNachKomma;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobEinzelnGesamt;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobSollIst;
		private WindowsControlLibrary.BaseControls.ZephirLabel label40;
		private WindowsControlLibrary.BaseControls.ZephirLabel label43;
		private WindowsControlLibrary.BaseControls.ZephirLabel label42;
		private WindowsControlLibrary.BaseControls.ZephirLabel label41;
		private SteuerschlüsselPicker ucStSchlVerkauf;
		private SteuerschlüsselPicker ucStSchlEinkauf;
		private WindowsControlLibrary.BaseControls.ZephirLabel label38;
		private WindowsControlLibrary.BaseControls.ZephirLabel label37;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbKTR;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbKST;
		private WindowsControlLibrary.BaseControls.ZephirLabel label36;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobMaske;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobAufteilung;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobDatev;
		private WindowsControlLibrary.BaseControls.ZephirLabel label19;
		private WindowsControlLibrary.BaseControls.ZephirLabel label17;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private System.Windows.Forms.GroupBox groupBox3;
		private WindowsControlLibrary.BaseControls.ZephirLabel label20;
		private WindowsControlLibrary.BaseControls.ZephirLabel label44;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateEnde;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbRumpf;
		private WindowsControlLibrary.BaseControls.ZephirLabel label39;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateBeginn;
		private WindowsControlLibrary.BaseControls.ZephirLabel label5;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobUSTVoranmeldung;
		private WindowsControlLibrary.BaseControls.ZephirLabel label18;
		private WindowsControlLibrary.BaseControls.ZephirLabel label45;
		private BuchPeriodePicker ucAktPeriode;
		private WindowsControlLibrary.BaseControls.ZephirTabControl tcFormular;
		private System.Windows.Forms.TabPage tpAllgemein;
		private System.Windows.Forms.TabPage tpSKR;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobSKR;
		private WindowsControlLibrary.BaseControls.ZephirLabel label6;
		private WindowsControlLibrary.BaseControls.ZephirLabel label7;
		private WindowsControlLibrary.BaseControls.ZephirLabel label8;
		private WindowsControlLibrary.BaseControls.ZephirLabel label9;
		private WindowsControlLibrary.BaseControls.ZephirLabel label10;
		private WindowsControlLibrary.BaseControls.ZephirLabel label11;
		private WindowsControlLibrary.BaseControls.ZephirLabel label12;
		private WindowsControlLibrary.BaseControls.ZephirLabel label13;
		private WindowsControlLibrary.BaseControls.ZephirLabel label14;
		private WindowsControlLibrary.BaseControls.ZephirLabel label15;
		private WindowsControlLibrary.BaseControls.ZephirLabel label16;
		private WindowsControlLibrary.BaseControls.ZephirLabel label21;
		private WindowsControlLibrary.BaseControls.ZephirLabel label22;
		private System.Windows.Forms.TabPage tpMahnwesen;
        private System.Windows.Forms.GroupBox gbGebühr;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbGebühr3;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbGebühr2;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbGebühr1;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbZinssatz;
        private WindowsControlLibrary.BaseControls.ZephirLabel label23;
        private WindowsControlLibrary.BaseControls.ZephirLabel label24;
        private WindowsControlLibrary.BaseControls.ZephirLabel label25;
        private WindowsControlLibrary.BaseControls.ZephirLabel label26;
        private WindowsControlLibrary.BaseControls.ZephirLabel label27;
        private System.Windows.Forms.GroupBox gbAllgemein;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox tbRhythmus;
        private WindowsControlLibrary.BaseControls.ZephirLabel label28;
        private WindowsControlLibrary.BaseControls.ZephirLabel label30;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbMinBetrag;
        private WindowsControlLibrary.BaseControls.ZephirLabel label31;
		private WindowsControlLibrary.BaseControls.ZephirLabel label33;
		private WindowsControlLibrary.BaseControls.ZephirLabel label34;
		private WindowsControlLibrary.BaseControls.ZephirLabel label35;
		private System.Windows.Forms.GroupBox gbMahntexte;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbBezeichnung;
		private WindowsControlLibrary.BaseControls.ZephirLabel label29;
		private WindowsControlLibrary.SpecialControls.EditableComboBox cobMahnStufe;
		private WindowsControlLibrary.SpecialControls.EditableComboBox cobMaxMahnSt;
		private WindowsControlLibrary.SpecialControls.EditableComboBox cobZinsMahnSt;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbKulanz3;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbKulanz2;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbKulanz1;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobKennzeichen;
		private WindowsControlLibrary.BaseControls.ZephirLabel label46;
		private WindowsControlLibrary.BaseControls.ZephirLabel label47;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbNullBelegeVerbuchen;
		private WindowsControlLibrary.FocusableGroupBox gbÜbersetzung;
		private WindowsControlLibrary.SpecialControls.MehrsprachenTextTab tabSprachen;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobKontonummern;
		private WindowsControlLibrary.BaseControls.ZephirLabel label48;
		private System.Windows.Forms.ToolBarButton buNummern;
		private System.Windows.Forms.ImageList imageList2;
		private System.ComponentModel.IContainer components;
		private WindowsControlLibrary.BaseControls.ZephirLabel label49;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateAbschlussBis;
		private WindowsControlLibrary.BaseControls.ZephirLabel label52;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateAbschlussVon;
		private System.Windows.Forms.Button buArchiv;
		private WindowsControlLibrary.BaseControls.ZephirRadioButton rbArchivAufheb;
		private WindowsControlLibrary.BaseControls.ZephirRadioButton rbArchivTrue;
		private System.Windows.Forms.GroupBox groupBox4;
		private WindowsControlLibrary.BaseControls.ZephirLabel label50;
		private WindowsControlLibrary.BaseControls.ZephirLabel label51;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbMahnungenArchivierenAb;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbMahnungenArchivierenAb;
		private System.Windows.Forms.GroupBox gbArchivierung;
		private WindowsControlLibrary.BaseControls.ZephirLabel label53;
		private WindowsControlLibrary.BaseControls.ZephirLabel label55;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbKreditlimitJahre;
		private WindowsControlLibrary.BaseControls.ZephirLabel label54;
		private WindowsControlLibrary.BaseControls.ZephirLabel label56;
		private SachKontoPicker ucAufwKurs;
		private SachKontoPicker ucErträgeKurs;


		/// <summary>
		/// The record every tab reads from and writes to. When it is null, UpdateButtons shows only
		/// the first-setup button, and Speichern, Verwerfen and Löschen return without acting.
		/// </summary>
		private FiBuParameter fibuParameter;
		/// <summary>
		/// The current booking period. The date validators and MaskenLaden read it. It is fetched
		/// again after every save, reset and fallback load because those can change it.
		/// </summary>
		private BuchungPeriode aktPeriode = null;
		/// <summary>
		/// The stage whose label and multilingual texts are shown. MaskenLaden sets it to stage 1,
		/// cobMahnStufe_SelectedIndexChanged replaces it, and Speichern and Verwerfen act on it.
		/// </summary>
		private MahnStufe aktMahnStufe = null;
		private MahnStufe mahnStufeMax = null;
		/// <summary>
		/// The last accepted index of cobSKR. UmstellungSKR compares the new selection with it to
		/// decide whether the chart of accounts actually changed.
		/// </summary>
		private int ltzSKR;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateStartFiBu;
        private ZephirLabel zephirLabel1;
		private GroupBox groupBox5;
		private ZephirTextBox tbZMTeilnehmernummer;
		private ZephirLabel zephirLabel2;

		/// <summary>
		/// FiBu-Parameter
		/// </summary>
		public FiBuParameter FiBuParameter => fibuParameter;


        /// <summary>
        /// Opens the dialog on the first tab, since the second argument that jumps to the dunning
        /// tab is false.
        /// </summary>
        public FiBuEinrichtungDialog(User user)
			: this(user, false)
		{
		}

		/// <summary>
		/// Each entry's index equals its digit count, so MaskenLaden selects by NachkommaStelle and
		/// Speichern stores SelectedIndex directly. For example, index 2 means "2".
		/// </summary>
		public string[] NachKommaListe = {"0","1","2","3","4"};
		public string[] EinzelnGesamtListe = {"Einzelbuchung","Gesamtbuchung"};
		/// <summary>
		/// Index 0 stands for SollBesteuerung true and index 1 for false. MaskenLaden and Speichern
		/// both rely on this order.
		/// </summary>
		public string[] SollIstListe = {"Sollbesteuerung","Istbesteuerung"};
		/// <summary>
		/// The position in this list is cast straight to and from the Maske enum, so reordering the
		/// entries changes which value is stored.
		/// </summary>
		public string[] maskeListe  = {"alle Felder der Buchung",
										"Betrag, StSchlüssel, BelegNr.2",
										  "Betrag, StSchlüssel, BelegNr.2, Buchungstext"};
		public string[] voranmeldungListe  = {"monatlich",
												 "vierteljährlich",
												 "jährlich"};

		/// <summary>
		/// Konstruktor
		/// </summary>
		public FiBuEinrichtungDialog(User user, bool suche)
			: base(user, LizenzTyp.Free, "27")
		{
			InitializeComponent();
			InitZephirBaseClass(null, tcFormular, false);
			this.HandBuchTyp = HandBuchTyp.FiBuEinrichtung;
			// Im Editiermodus dürfen neue Mahnstufen hinzugefügt werden
			if (editiermodus)
			{
				cobMahnStufe.HinzufügenErlauben = true;
				cobMahnStufe.HinzufügenOhneFrage = true;
			}
            // The highest-stage and interest-stage boxes do not get the add permission that
            // cobMahnStufe gets in edit mode.
            cobMaxMahnSt.HinzufügenErlauben = false;
            cobZinsMahnSt.HinzufügenErlauben = false;

			// Fills the three stage boxes from the MahnStufe table before MaskenLaden writes their
			// text.
			ComboBoxUpdate();
			cobDatev.Items.AddRange (DatevSchnittstelle.GetValues());
			cobSKR.Items.AddRange (SachKontoRahmen.GetValues());
			cobAufteilung.Items.AddRange (AufteilungsTyp.GetValues());
			cobMaske.Items.AddRange (maskeListe);
			cobUSTVoranmeldung.Items.AddRange (Abrechnungsintervall.GetValues());
			cobSollIst.Items.AddRange (SollIstListe);
			cobEinzelnGesamt.Items.AddRange (EinzelnGesamtListe);
			cobNachKomma.Items.AddRange (NachKommaListe);
			cobKontonummern.Items.AddRange(Kontonummern.GetValues());

			// The purchase picker gets Vorsteuer keys and the sales picker gets Mehrwertsteuer
			// keys. Speichern later refuses to save while either has no key chosen.
			ucStSchlEinkauf.BezeichnungVisible = false;
			ucStSchlVerkauf.BezeichnungVisible = false;
			ucStSchlEinkauf.User = user;
			ucStSchlVerkauf.User = user;
			ucStSchlEinkauf.Schlüsselart = SchlüsselArt.Vorsteuer;
			ucStSchlVerkauf.Schlüsselart = SchlüsselArt.Mehrwertsteuer;
			tabSprachen.User = user;

			ucErlöse.User = user;
			ucForderungen.User = user;
			ucHauptkasse.User = user;
			ucKasse.User = user;
			ucKosten.User = user;
			ucKuSkonti.User = user;
			ucLiSkonti.User = user;
			ucMwSt.User = user;
			ucPosten.User = user;
			ucSaldenvortragKu.User = user;
			ucSaldenvortragLi.User = user;
			ucSaldenvortragSK.User = user;
			ucVerbindlichkeiten.User = user;
			ucVorsteuer.User = user;

			// Each account picker gets its KontoFunktion once here, and MaskenLaden then only
			// assigns accounts to them.
			ucErlöse.Funktion = KontoFunktion.Mehrwertst;
			ucForderungen.Funktion = KontoFunktion.Sammelkonto;
			ucHauptkasse.Funktion = KontoFunktion.Geldkonto;
			ucKasse.Funktion = KontoFunktion.Geldkonto;
			ucKosten.Funktion = KontoFunktion.Vorst;
			ucKuSkonti.Funktion = KontoFunktion.Mehrwertst;
			ucLiSkonti.Funktion = KontoFunktion.Vorst;
			ucMwSt.Funktion = KontoFunktion.KeineUmsatzbuchung;
			ucPosten.Funktion = KontoFunktion.KeineUmsatzbuchung;
			ucSaldenvortragKu.Funktion = KontoFunktion.KeineUmsatzbuchung;
			ucSaldenvortragLi.Funktion = KontoFunktion.KeineUmsatzbuchung;
			ucSaldenvortragSK.Funktion = KontoFunktion.KeineUmsatzbuchung;
			ucVerbindlichkeiten.Funktion = KontoFunktion.Sammelkonto;
			ucVorsteuer.Funktion = KontoFunktion.KeineUmsatzbuchung;
			ucErträgeKurs.Funktion= KontoFunktion.KeineUmsatzbuchung;
			ucAufwKurs.Funktion = KontoFunktion.KeineUmsatzbuchung;
			cobKennzeichen.Items.AddRange(KennzeichenEinstellung.GetValues());

			// Every page gets change tracking and starts locked. Editiermodus(true) from Neu or
			// Bearbeiten unlocks the fields later.
			foreach (TabPage tp in tcFormular.TabPages)
			{
				ChangedHandlerInstallieren(tp);
				SetEditable(tp, false);
			}
			// The archive group works at once through buArchiv, so its dates and radio buttons are
			// taken out of change tracking and never mark the record as modified.
			ChangedHandlerDeinstallieren(gbArchivierung);

			LoadDefaultButtons();

			try
			{
				// Normal path: load the stored parameters and the current period, then fill the
				// mask.
				fibuParameter = FiBuParameter.GetFibuParameter(user);
				aktPeriode = BuchungPeriode.GetAktBuchungsPeriode();
				MaskenLaden();
			}
			catch
			{
				// Fallback when loading throws: a record fetched with the extra true flag, a blank
				// mask, and the first-setup button text. Modified is cleared so Save and Discard
				// stay disabled until editing starts.
				fibuParameter = FiBuParameter.GetFibuParameter(user, true);
				aktPeriode = BuchungPeriode.GetAktBuchungsPeriode();
				buNeu.Text = "Erste Einrichtung".Translate();
				LeereMaskeLaden(tcFormular);
				fibuParameter.Modified = false;
            }
			
			// An already set-up record opens read-only. Any other record goes straight into
			// editing.
			if	(fibuParameter != null && fibuParameter.Eingerichtet)
			{
				Editiermodus(false);
				cobMahnStufe.Protected = false;
			}
			else
			{
				// Bearbeiten runs only on an enabled button, which the base starts with the licence's right
				UpdateButtons();
				Bearbeiten();
				DatensatzWurdeVerändert();
			}

			UpdateButtons();

            // Callers that pass true for the second argument start on the dunning tab.
            if (suche)
			{
				tcFormular.SelectedTab = tpMahnwesen;
			}
		}

		private void LoadDefaultButtons()
		{
			// Rebuilds the toolbar in a fixed order, so buNummern sits between Löschen and Hilfe
			// whatever the designer added.
			toolBar.Buttons.Clear();
			toolBar.Buttons.AddRange(new ToolBarButton[] { buNeu, buBearbeiten, buSpeichern, buVerwerfen, buLöschen, buNummern, buHilfe, buBeenden });
			// buNummern
			buNummern.ImageIndex = AddImageToImageList(imageList2.Images[0]);
			buNummern.ToolTipText = "Umstellung auf längere Kontonummern".Translate();
		}

		protected override void UpdateButtons()
		{
			if (fibuParameter != null)
			{
				// Only one of Neu and Bearbeiten is visible. A new record shows Neu, and a stored
				// record shows Bearbeiten. Both are disabled while editing.
				buNeu.Visible = fibuParameter.IsNew;
				buNeu.Enabled = fibuParameter.IsNew && !editiermodus;
				buBearbeiten.Visible = !fibuParameter.IsNew;
				buBearbeiten.Enabled = !editiermodus;
				buNummern.Enabled = !editiermodus;
				buLöschen.Enabled = !editiermodus;

				// Save and Discard follow the record's Modified flag. This is why paths that load
				// data clear Modified before calling here.
				buVerwerfen.Enabled = fibuParameter.Modified;
				buSpeichern.Enabled = fibuParameter.Modified;
			}
			else
			{
				// fibuParameter is null in this branch, so the first-setup button is shown.
				buNeu.Visible = true;
				buNeu.Text = "Erste Einrichtung".Translate();
				buBearbeiten.Enabled = false;
				buVerwerfen.Enabled = false;
				buSpeichern.Enabled = false;
				buNummern.Enabled = false;
				buLöschen.Enabled = false;
		}

			// Im Editiermodus dürfen neue Mahnstufen hinzugefügt werden
			if (editiermodus)
			{
				cobMahnStufe.HinzufügenErlauben = true;
				cobMahnStufe.HinzufügenOhneFrage = true;
			}
		}


		/// <summary>
		/// Hands the record to the base form, which uses it for its generic record handling.
		/// </summary>
		protected override IDatensatz Datensatz
		{
			get
			{
				return fibuParameter;
			}
		}


		/// <summary>
		/// Daten in die Bildschirmmaske laden
		/// </summary>
		protected override void MaskenLaden()
		{
		  try
		  {
			// Nothing is loaded unless both the record and the current period exist, so the
			// controls keep their previous content otherwise.
			if	(fibuParameter != null && aktPeriode != null)
			{
				// isLoading stays set while values are assigned, so cobSKR_SelectedIndexChanged
				// only records the index and the stage handler does not save a label.
				isLoading = true;
				// The stage texts always start at stage 1. This matches the text assigned to
				// cobMahnStufe further down.
				aktMahnStufe = fibuParameter.MahnStufe1;
				cobDatev.SelectedItem = fibuParameter.DatevSchnittstelle;
				cobAufteilung.SelectedItem = fibuParameter.AufteilungBuchung;
				// The index is the enum value cast to int, and Speichern casts back. For example,
				// Maske value 2 selects the third list entry.
				cobMaske.SelectedIndex = (int) fibuParameter.Maske;
				cobUSTVoranmeldung.SelectedIndex = (int) fibuParameter.UStVoranmeldung;
				cbKST.Checked = fibuParameter.KSTRechnung;
				cbKTR.Checked = fibuParameter.KTRRechnung;
				cbRumpf.Checked = fibuParameter.RumpfJahr;
				cbNullBelegeVerbuchen.Checked = fibuParameter.NullBelegeVerbuchen;
				dateBeginn.Value = fibuParameter.DateBeginnJahr;
				dateEnde.Value = fibuParameter.DateEndeJahr;
				ucAktPeriode.BuchPeriode = aktPeriode;
				// Maps the flag to the list order. For example, SollBesteuerung false selects
				// index 1, "Istbesteuerung".
				cobSollIst.SelectedIndex = fibuParameter.SollBesteuerung ? 0 : 1 ;
				cobEinzelnGesamt.SelectedIndex = fibuParameter.BelegeEinzelnVerbuchen ? 0 : 1 ;
				cobNachKomma.SelectedIndex = fibuParameter.NachkommaStelle;
				ucStSchlEinkauf.Steuerschlüssel = fibuParameter.SteuerschlüsselEinkauf;
				ucStSchlVerkauf.Steuerschlüssel = fibuParameter.SteuerschlüsselVerkauf;
				cobSKR.SelectedItem = fibuParameter.SKR;
				ucErlöse.Konto = fibuParameter.Erlöskonto;
				ucForderungen.Konto = fibuParameter.Forderungenkonto;
				ucHauptkasse.Konto = fibuParameter.Hauptkassekonto;
				ucKasse.Konto = fibuParameter.Kassekonto;
				ucKosten.Konto = fibuParameter.Kostenkonto;
				ucKuSkonti.Konto = fibuParameter.KuSkontikonto;
				ucLiSkonti.Konto = fibuParameter.LiSkontikonto;
				ucMwSt.Konto = fibuParameter.MwStkonto;
				ucPosten.Konto = fibuParameter.Postenkonto;
				ucSaldenvortragKu.Konto = fibuParameter.SaldenvortragKukonto;
				ucSaldenvortragLi.Konto = fibuParameter.SaldenvortragLikonto;
				ucSaldenvortragSK.Konto = fibuParameter.SaldenvortragSKkonto;
				ucVerbindlichkeiten.Konto = fibuParameter.Verbindlichkeitenkonto;
				ucVorsteuer.Konto = fibuParameter.Vorsteuerkonto;
				ucAufwKurs.Konto=fibuParameter.AufwendungenKurskonto;
				ucErträgeKurs.Konto=fibuParameter.ErträgeKurskonto;
				// A record with no account number length yet shows S4P5 instead of leaving the
				// combo empty.
				cobKontonummern.SelectedItem = fibuParameter.Kontonummern != null ? fibuParameter.Kontonummern : Kontonummern.S4P5; 
				tbRhythmus.Value = fibuParameter.MahnRhythmus ;
				tbZahlungsfrist.Value = fibuParameter.Zahlungsfrist;
                tbMinBetrag.Value = fibuParameter.MinBetrag;
				tbGebühr1.Value = fibuParameter.MahnStufe1.Gebühr;
				tbGebühr2.Value = fibuParameter.MahnStufe2.Gebühr;
				tbGebühr3.Value = fibuParameter.MahnStufe3.Gebühr;
				// The stage numbers are written as text because the editable combos are read back
				// with int.Parse in Speichern.
				cobMaxMahnSt.Text = fibuParameter.MaxMahnStufe.ToString();
				cobZinsMahnSt.Text = fibuParameter.ZinsenMahnStufe.ToString();
				cobMahnStufe.Text = fibuParameter.MahnStufe1.MahnStufeNr.ToString();
				tbZinssatz.Value = fibuParameter.MahnStufeZinsen.Zinssatz;
				tbKulanz1.Value = fibuParameter.MahnStufe1.Kulanztage;
				tbKulanz2.Value = fibuParameter.MahnStufe2.Kulanztage;
				tbKulanz3.Value = fibuParameter.MahnStufe3.Kulanztage;					
				// Runs after cobMahnStufe.Text is set, because TexteLaden skips loading while that
				// box is empty.
				TexteLaden(aktMahnStufe);
				cbMahnungenArchivierenAb.Checked = fibuParameter.Mahnwesen.AutomatischArchivieren;
				tbMahnungenArchivierenAb.Value = fibuParameter.Mahnwesen.ArchivierenAb; 
				dateStartFiBu.ZephirValue = fibuParameter.StartFibu;
				cobKennzeichen.SelectedItem = fibuParameter.KennzeichenEinstellung;
				tbKreditlimitJahre.Value = fibuParameter.KreditlimitJahre;

				tbZMTeilnehmernummer.Text = fibuParameter.ZM_Teilnehmernummer;

				isLoading = false;
			}		
		}
			catch(ApplicationException e)
			{
				isLoading = false;
				ZephirEvents.Notification(e);
			}
		}


		/// <summary>
		/// Texte laden und aktualisieren
		/// </summary>
		private void TexteLaden(MahnStufe aktMahnStufe)
		{
			// Detaches the text tab's change handler while texts are assigned, so showing another
			// stage does not count as an edit.
			isLoading = true;
			ChangedHandlerDeinstallieren(tabSprachen);
			// With an empty stage box, the label and texts are left as they are.
			if (!cobMahnStufe.Text.Equals(""))
			{
				tbBezeichnung.Text = aktMahnStufe.Bezeichnung;
				tabSprachen.MehrsprachenText = aktMahnStufe.MahnText;
                // Selects the last language tab after every load.
                tabSprachen.SelectedTab = tabSprachen.TabPages[tabSprachen.TabPages.Count - 1];
			}
			ChangedHandlerInstallieren(tabSprachen);
			isLoading = false;
		}


		private void ComboBoxUpdate()
		{
			// Refills the three stage combos from the MahnStufe table, showing Nummer and keyed by
			// MahnStufeID. isLoading covers selection events raised by the refill.
			isLoading = true;
			cobMahnStufe.SetContent("MahnStufe", dbConn, "MahnStufe","MahnStufeID","Nummer");
			cobMaxMahnSt.SetContent("MahnStufe", dbConn, "MahnStufe","MahnStufeID","Nummer");
			cobZinsMahnSt.SetContent("MahnStufe", dbConn, "MahnStufe","MahnStufeID","Nummer");
			isLoading = false;
		}



		/// <summary>
		/// Neuer Parametersatz
		/// </summary>
		protected override void Neu()
		{
			// Only the visible and enabled first-setup button may start a new record.
			if (!buNeu.Enabled)
				return;

			// Maske mit Defaultwerten laden
			MaskenLaden();

			// On first setup only the short-year box, the period and Soll/Ist are protected. The
			// account number length and the decimal places stay editable, unlike in Bearbeiten.
			Editiermodus(true);
			cbRumpf.Protected = true;
			ucAktPeriode.Protected = true;
			cobSollIst.Protected = true;
			// Marks the new record as changed so UpdateButtons enables Save and Discard.
			fibuParameter.Modified = true;
			UpdateButtons();
		}


		/// <summary>
		/// Editiermodus
		/// </summary>
		protected override void Bearbeiten()
		{
			// Returns early when the button is disabled or the record is already in edit mode, so
			// repeated clicks do nothing.
			if (!buBearbeiten.Enabled)
				return;

			if(fibuParameter.Editiermodus)
				return;

			try
			{
				// Test, ob sich jemand anders in diesem Datensatz aufhält
				if(fibuParameter.QueryEditmode())
					MaskenLaden();

				// Besides the fields that Neu protects, an existing record also locks the account
				// number length and the decimal places.
				Editiermodus(true);
				cbRumpf.Protected = true;
				ucAktPeriode.Protected = true;
				cobSollIst.Protected = true;
				cobKontonummern.Protected = true;
				cobNachKomma.Protected = true;
				UpdateButtons();
			}
			catch(ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
			}
		}


		/// <summary>
		/// Daten speichern
		/// </summary>
		protected override bool Speichern()
		{
            // The first page that fails validation stops the save before any value is copied.
            foreach (TabPage tp in tcFormular.TabPages)  // Es wird zunächst die Validierung der einzelnen TabPages vorgenommen
			{
				if (!ValidateAllControls(tp))
					return false;
			}

			if	(fibuParameter != null)
			{
				// A picker reporting StSchlID -1 blocks the save. Focus always goes to the
				// purchase picker, even when only the sales key is missing.
				if(ucStSchlEinkauf.StSchlID == -1 || ucStSchlVerkauf.StSchlID == -1)
				{
					ZephirEvents.Notification("Wählen Sie bitte den Standardsteuerschlüssel".Translate());
					tcFormular.SelectedTab = tpAllgemein;
					ucStSchlEinkauf.Focus();
					return false;
				}
				// A negative index means no account number length is selected in the sorted list.
				if(cobKontonummern.SelectedIndex<0)
				{
					ZephirEvents.Notification("Bitte korrigieren Sie Ihre Eingabe.\nDie zulässige Kontonummernlänge: 4/5 - 8/9".Translate());
					tcFormular.SelectedTab = tpSKR;
					cobKontonummern.Focus();
					return false;
				}
				// Automatic archiving needs at least one month. Values of 0 or less are rejected
				// only while the checkbox is ticked.
				if(cbMahnungenArchivierenAb.Checked && tbMahnungenArchivierenAb.Value < 1)
				{
					ZephirEvents.Notification("Bitte geben Sie eine Anzahl der Monate ein".Translate());
					tcFormular.SelectedTab = tpMahnwesen;
					tbMahnungenArchivierenAb.Focus();
					return false;
				}
				// Grace days for the second reminder must not be below the payment term. For
				// example, a term of 14 with 10 grace days is rejected. The first reminder's grace
				// days are not checked.
				if(tbKulanz2.Value < tbZahlungsfrist.Value)
				{
					ZephirEvents.Notification("Kulanztage dürfen nicht weniger als die Zahlungsfrist sein".Translate());
					tcFormular.SelectedTab = tpMahnwesen;
					tbKulanz2.Focus();
					return false;
				}
				if(tbKulanz3.Value < tbZahlungsfrist.Value)
				{
					ZephirEvents.Notification("Kulanztage dürfen nicht weniger als die Zahlungsfrist sein".Translate());
					tcFormular.SelectedTab = tpMahnwesen;
					tbKulanz3.Focus();
					return false;
				}
				// Same rule for the dunning interval. For example, a term of 14 with an interval
				// of 7 stops the save.
				if(tbRhythmus.Value < tbZahlungsfrist.Value)
				{
					ZephirEvents.Notification("Der MahnRhythmus darf nicht weniger als die Zahlungsfrist sein".Translate());
					tcFormular.SelectedTab = tpMahnwesen;
					tbRhythmus.Focus();
					return false;
				}
				// Checks the fiscal-year dates and can ask the user questions. Answering No
				// cancels the save before anything is written.
				if(!DatenPrüfen())
					return false;

				try
				{
					// From here on, values are copied into the record. An exception part way
					// through leaves earlier fields already changed in memory.
					fibuParameter.DatevSchnittstelle = (DatevSchnittstelle) cobDatev.SelectedItem;
					fibuParameter.AufteilungBuchung = (AufteilungsTyp) cobAufteilung.SelectedItem;
					fibuParameter.Maske = (Maske) cobMaske.SelectedIndex;
					fibuParameter.UStVoranmeldung = Abrechnungsintervall.GetByID(cobUSTVoranmeldung.SelectedIndex);
					fibuParameter.KSTRechnung = cbKST.Checked;
					fibuParameter.KTRRechnung = cbKTR.Checked; 
					fibuParameter.RumpfJahr = cbRumpf.Checked;
					fibuParameter.NullBelegeVerbuchen = cbNullBelegeVerbuchen.Checked;
					fibuParameter.NachkommaStelle = cobNachKomma.SelectedIndex;
					fibuParameter.DateBeginnJahr = dateBeginn.Value;
					fibuParameter.DateEndeJahr = dateEnde.Value;
					fibuParameter.SKR = (SachKontoRahmen) cobSKR.SelectedItem;
					// The reverse of MaskenLaden: index 0 stores true.
					fibuParameter.SollBesteuerung = (cobSollIst.SelectedIndex == 0) ? true : false;
					fibuParameter.BelegeEinzelnVerbuchen = (cobEinzelnGesamt.SelectedIndex == 0) ? true : false;
					fibuParameter.SteuerschlüsselEinkauf = ucStSchlEinkauf.Steuerschlüssel;
					fibuParameter.SteuerschlüsselVerkauf = ucStSchlVerkauf.Steuerschlüssel;
					fibuParameter.StartFibu = dateStartFiBu.ZephirValue;
					fibuParameter.Erlöskonto = ucErlöse.Konto;					
					fibuParameter.Forderungenkonto = ucForderungen.Konto;
					fibuParameter.Hauptkassekonto = ucHauptkasse.Konto;
					fibuParameter.Kassekonto = ucKasse.Konto;
					fibuParameter.Kostenkonto = ucKosten.Konto;
					fibuParameter.KuSkontikonto = ucKuSkonti.Konto;
					fibuParameter.LiSkontikonto = ucLiSkonti.Konto;
					fibuParameter.MwStkonto = ucMwSt.Konto;
					fibuParameter.Postenkonto = ucPosten.Konto;
					fibuParameter.Verbindlichkeitenkonto = ucVerbindlichkeiten.Konto;
					fibuParameter.Vorsteuerkonto = ucVorsteuer.Konto;
					fibuParameter.SaldenvortragKukonto = ucSaldenvortragKu.Konto;
					fibuParameter.SaldenvortragLikonto = ucSaldenvortragLi.Konto;
					fibuParameter.SaldenvortragSKkonto = ucSaldenvortragSK.Konto;
					fibuParameter.AufwendungenKurskonto=ucAufwKurs.Konto;
					fibuParameter.ErträgeKurskonto=ucErträgeKurs.Konto;
					fibuParameter.Kontonummern = (Kontonummern) cobKontonummern.SelectedItem;
					fibuParameter.ZM_Teilnehmernummer = tbZMTeilnehmernummer.Text;

					fibuParameter.MahnRhythmus = tbRhythmus.Value;
                    fibuParameter.Zahlungsfrist = tbZahlungsfrist.Value;
                    fibuParameter.MinBetrag = tbMinBetrag.Value;
					// int.Parse throws a FormatException on empty or non-numeric text. That
					// exception is caught below and reported.
					fibuParameter.MaxMahnStufe = int.Parse(cobMaxMahnSt.Text);
					fibuParameter.ZinsenMahnStufe = int.Parse(cobZinsMahnSt.Text);

					// The three fixed stages are read from the record and saved one by one below.
					MahnStufe ms1 = fibuParameter.MahnStufe1;
					MahnStufe ms2 = fibuParameter.MahnStufe2;
					MahnStufe ms3 = fibuParameter.MahnStufe3;

					ms1.Gebühr = tbGebühr1.Value;
					ms2.Gebühr = tbGebühr2.Value;
					ms3.Gebühr = tbGebühr3.Value;
					ms1.Kulanztage = tbKulanz1.Value;
					ms2.Kulanztage = tbKulanz2.Value;
					ms3.Kulanztage = tbKulanz3.Value;
					fibuParameter.Mahnwesen.AutomatischArchivieren = cbMahnungenArchivierenAb.Checked;
					fibuParameter.Mahnwesen.ArchivierenAb = tbMahnungenArchivierenAb.Value;
					fibuParameter.KennzeichenEinstellung = KennzeichenEinstellung.GetByID(cobKennzeichen.SelectedIndex);
					fibuParameter.KreditlimitJahre = tbKreditlimitJahre.Value;

					// Interest applies from the interest stage upward. For example, with stage 2
					// the first stage gets 0 and the second and third get the entered rate.
					int zistu = fibuParameter.ZinsenMahnStufe;
					ms1.Zinssatz = zistu <= 1 ? tbZinssatz.Value : 0;
					ms2.Zinssatz = zistu <= 2 ? tbZinssatz.Value : 0;
					ms3.Zinssatz = zistu <= 3 ? tbZinssatz.Value : 0;
					fibuParameter.MahnStufeZinsen.Zinssatz = tbZinssatz.Value;
					// The stage shown in the text tab is saved first with the label typed into
					// tbBezeichnung.
					aktMahnStufe.Bezeichnung = tbBezeichnung.Text;
					aktMahnStufe.Save();
					// When the shown stage is 1, 2 or 3, its label is copied into the matching
					// stage object too, so that object's Save below carries the same label.
					if (aktMahnStufe.MahnStufeNr.ToString() == cobMahnStufe.Text)
					{
						if (cobMahnStufe.Text == "1")
							ms1.Bezeichnung = tbBezeichnung.Text;
						if (cobMahnStufe.Text == "2")
							ms2.Bezeichnung = tbBezeichnung.Text;
						if (cobMahnStufe.Text == "3")
							ms3.Bezeichnung = tbBezeichnung.Text;
					}

					// Every stage at or above the highest stage is flagged. For example, with
					// MaxMahnStufe 2, ms1 gets false and ms2 and ms3 get true.
					ms1.MaxMahnStufe = 1 >= fibuParameter.MaxMahnStufe;
					ms2.MaxMahnStufe = 2 >= fibuParameter.MaxMahnStufe;
					ms3.MaxMahnStufe = 3 >= fibuParameter.MaxMahnStufe;		

					ms1.Save();
					ms2.Save();
					ms3.Save();

					// Weitere vorhandene Mahnstufen übernehmen die Werte der 3. Mahnstufe
					int maxVorhanden = ms3.MaxVorhandeneMahnSt;
					// Stages 4 up to the highest stored stage take stage 3's fee. For example,
					// with stages up to 6, stages 4, 5 and 6 are rewritten.
					if (maxVorhanden > 3)
					{
						for (int nr = 4; nr <= maxVorhanden; nr++)
						{
							MahnStufe ms = new MahnStufe(user, nr);
							ms.Gebühr = ms3.Gebühr;
							// Uses the same threshold as the first three stages. For example, with
							// ZinsenMahnStufe 5, stage 4 gets 0 and stage 5 gets the rate.
							ms.Zinssatz = fibuParameter.ZinsenMahnStufe > nr ? 0 : tbZinssatz.Value;
							ms.MaxMahnStufe = ms.MahnStufeNr >= fibuParameter.MaxMahnStufe;
							ms.Save();
						}
					}

					// Once saved, the record counts as set up, so the constructor opens it
					// read-only next time.
					fibuParameter.Eingerichtet = true;

					fibuParameter.Save();
					tabSprachen.Speichern();
					// The current period is fetched again after the save, since the new
					// fiscal-year dates may change it.
					aktPeriode = BuchungPeriode.GetAktBuchungsPeriode();
					ucAktPeriode.BuchPeriode = aktPeriode;
					// Cleared before UpdateButtons, so Save and Discard turn off.
					fibuParameter.Modified = false;

					UpdateButtons();

					return true;
		  }
				catch(ApplicationException ex)
				{
					ZephirEvents.Notification(ex);
					return false;
				}
				catch(FormatException)
				{
					ZephirEvents.Notification("Eingabe hat das falsche Format!".Translate());
					return false;
				}
			}
			else
				return false;
		}

		/// <summary>
		/// Letzte Änderungen verwerfen
		/// </summary>
		protected override void Verwerfen()
		{
			// Without a record there is nothing to discard.
			if(fibuParameter == null)
				return;

			// Rejects the pending changes of the shown stage, then reloads every control from the
			// record.
			aktMahnStufe.Reject();
			fibuParameter.Modified = false;
			MaskenLaden();
			BearbeitenVerlassen(true);
			cobMahnStufe.Protected = false;
		}

		/// <summary>
		/// rücksetzen der FiBu
		/// </summary>
		protected override void Löschen()
		{
			// Checks the delete permission on "47" before anything else. NummernkreisErweiterung
			// and UmstellungSKR make the same call.
			Benutzerverwaltung.User.Current.RolePermissionEx("47", RoleAccess.Delete);
			// Stops when there is no record, the button is disabled, or Speicherabfrage returns
			// false.
			if (fibuParameter == null || !buLöschen.Enabled || !Speicherabfrage())
				return;


			try
			{
				// More than one session in this database stops the reset. UserTest counts this
				// session too, so 1 means the user is alone.
				if(this.UserTest() > 1)
				{
					MessageBox.Show("Während dieses Vorgangs müssen ALLE anderen Nutzer das Programm verlassen.".Translate(), "Achtung".Translate(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				// Needs two Yes answers, and both dialogs default to No.
				if (MessageBox.Show("Möchten Sie die Finanzbuchhaltung für den aktuellen Mandant rücksetzen?".Translate(), "Achtung".Translate(), MessageBoxButtons.YesNo, MessageBoxIcon.Question,MessageBoxDefaultButton.Button2) == DialogResult.Yes
					&& MessageBox.Show("Das FiBuRücksetzen ist nicht widerrufbar!\nFolgende Werte werden gelöscht:\n- Umsatzdaten für Kunden Lieferanten Sachkonten Kostenstellen Kostenträger\n- Offene Posten\n- Buchungssätze\n- Gebucht-Status in Belege wird zurückgesetzt\n\nMöchten Sie wirklich die Finanzbuchhaltung für den aktuellen Mandant rücksetzen?".Translate(), "Achtung".Translate(), MessageBoxButtons.YesNo, MessageBoxIcon.Question,MessageBoxDefaultButton.Button2) == DialogResult.Yes)
				{
					BearbeitenVerlassen(true);
					cobMahnStufe.Protected = false;
					if(fibuParameter.QueryEditmode())
						MaskenLaden();

					// Delete runs first. FiBuRücksetzen runs only if the user also agrees to reset
					// the parameters.
					fibuParameter.Delete();
					if (MessageBox.Show("Möchten Sie alle FiBu-Parameter für den aktuellen Mandant zurücksetzen?".Translate(), "Achtung".Translate(), MessageBoxButtons.YesNo, MessageBoxIcon.Question,MessageBoxDefaultButton.Button2) == DialogResult.Yes)
						fibuParameter.FiBuRücksetzen();
					// Loads the record again and saves it through Speichern, so it passes the same
					// checks and is stored as set up.
					fibuParameter = FiBuParameter.GetFibuParameter(user);
					aktPeriode = BuchungPeriode.GetAktBuchungsPeriode();
					MaskenLaden();
					Speichern();
					UpdateButtons();

					fibuParameter.LeaveEditmode();
				}
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex);
			}
			finally
			{
				// Edit mode is left whether the reset finished, was cancelled or threw.
				fibuParameter.LeaveEditmode();
			}
		}

		/// <summary>
		/// Daten schnell drucken
		/// </summary>
		protected override void Schnelldrucken()
		{ }

		/// <summary>
		/// Daten über Listenfenster drucken
		/// </summary>
		protected override void Drucken()
		{
		}

		#region Hilfsfunktionen
		/// <summary>
		/// Prüft den eingegebenen Zeitraum des Wirtschaftsjahres und weist auf die DATEV-Einstellung hin
		/// </summary>
		private bool DatenPrüfen()
		{
			// Without a record the dates are not checked.
			if (fibuParameter == null)
				return true;
			
			bool Ergebnis;
	
			// The period is only checked when a date differs from the stored one. Unchanged dates
			// pass even if they break the rules below.
			if (dateEnde.Value != fibuParameter.DateEndeJahr || dateBeginn.Value != fibuParameter.DateBeginnJahr)
			{
				// The first day of the begin month one year later. For example, a begin of
				// 2023-04-15 gives 2024-04-01, so the last allowed end is 2024-03-31.
				DateTime test = new DateTime(dateBeginn.Value.AddYears(1).Year,dateBeginn.Value.AddYears(1).Month,1);
				string txt1 = "Das Wirtschaftsjahr wird einen Zeitraum von 12 Monaten umfassen.";
				string txt2 = "Das Wirtschaftsjahr wird einen Zeitraum von weniger als 12 Monaten umfassen (Geschäftseröffnung, " +
					"Erwerbung, Veräußerung usw.)";
				// An end before the begin is rejected without a question.
				if (dateEnde.Value < dateBeginn.Value)
				{
					MessageBox.Show("Der Zeitraum ist unzulässig.".Translate(), "Achtung".Translate(), MessageBoxButtons.OK, MessageBoxIcon.Information);
					Ergebnis = false;	
				}
				else if (dateEnde.Value < test.AddDays(-1))
				{
					// An end before the limit is a short fiscal year and needs confirmation. For
					// example, 2023-04-15 to 2023-12-31.
					if (MessageBox.Show("{0}\nMöchten Sie wirklich das Rumpfwirtschaftsjahr bilden?".Translate(txt2), "Achtung".Translate(), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
						Ergebnis = true;	
					else
						Ergebnis = false;
				}
				else if  (dateEnde.Value > test.AddDays(-1) )
				{
					// An end after the limit is rejected. For example, a begin in April 2023 with
					// an end of 2024-04-30.
					MessageBox.Show("Das Wirtschaftsjahr soll einen Zeitraum von maximal 12 Monaten umfassen.".Translate(), "Achtung".Translate(), MessageBoxButtons.OK, MessageBoxIcon.Information);
					Ergebnis = false;	
				}
				else if (dateEnde.Value.Month != 12 && dateBeginn.Value.Month != 1)// 12 Monate AddDays 365 funktioniert nicht da in Anhagssituation nicht immer 365 Tage 
				{
					// An end exactly on the limit that is not January to December needs
					// confirmation as a non-calendar year. For example, 2023-04-01 to 2024-03-31
					// gives months 3 and 4.
					if (MessageBox.Show("{0}\nMöchten Sie wirklich das abweichendes Wirtschaftsjahr bilden?".Translate(txt1), "Achtung".Translate(), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
						Ergebnis = true;	
					else
						Ergebnis = false;
				}
				else
					Ergebnis = true;
			}
			else
				Ergebnis = true;

			// On failure the end date gets focus so the user can correct it.
			if(!Ergebnis)
			{
				dateEnde.Focus();

			}			

			// The DATEV notice appears on first setup or when the DATEV setting changed, unless
			// all bookings are selected. It is only a notice and does not change the result.
			if  (!fibuParameter.Eingerichtet || (DatevSchnittstelle) cobDatev.SelectedItem != fibuParameter.DatevSchnittstelle)

			{
				if ((DatevSchnittstelle) cobDatev.SelectedItem != DatevSchnittstelle.alleBuchungen)
					ZephirEvents.Notification("Bitte beachten Sie dass die Auslagerung nur für die Buchungen erfolgen kann\ndie nach der Aktivierung der DATEV – Schnittstelle erzeugt wurden.".Translate(), "Achtung".Translate());
			}

			return Ergebnis;
		}
		
		
		/// <summary>
		/// Umstellung der External SKR Nummer  
		/// </summary>
		private void UmstellungSKR()
		{
			Benutzerverwaltung.User.Current.RolePermissionEx("47", RoleAccess.Delete);
			try
			{
				// Acts only when the selection differs from the last accepted index.
				if (cobSKR.SelectedIndex != ltzSKR)
				{
					// A client with bookings or documents keeps its chart of accounts.
					if (fibuParameter.MandantBebucht || fibuParameter.BelegeVorhanden)
					{
						ZephirEvents.Notification("Der Mandant ist bebucht oder Belege sind vorhanden.\nEine Änderung des Sachkontenrahmens ist nicht möglich!".Translate());
						// Setting the item back raises SelectedIndexChanged again. The index then
						// equals ltzSKR, so the nested call only reloads the mask.
						cobSKR.SelectedItem = fibuParameter.SKR;
						return;
					}
					 else
					{
						DialogResult ergebnis = MessageBox.Show("Wenn Sie die Änderung des Sachkontenrahmens vornehmen,\nwerden alle Sachkonten und Steuerschlüssel auf den neuen SKR umgestellt.\nWollen Sie diese Umstellung wirklich ausführen?".Translate(),"Achtung".Translate(),MessageBoxButtons.YesNo, MessageBoxIcon.Question);
						if (ergebnis == DialogResult.Yes)
						{
							try
							{
								// Switches all accounts and tax keys to the chosen chart. The
								// record's IsNew state is passed along, and the mask is then
								// reloaded from the changed record.
								fibuParameter.UmstellungSKR((SachKontoRahmen) cobSKR.SelectedItem, fibuParameter.IsNew);								
								ltzSKR = cobSKR.SelectedIndex;
								MaskenLaden();
								ZephirEvents.Notification("Die Umstellung wurde erfolgreich.\nBitte aktualisieren Sie Ihre Plandaten (Kostenstellen, Kostenträger, Sachkonten).".Translate());
								UpdateButtons();
							}
							catch (ApplicationException exc)
							{
								ZephirEvents.Notification(exc);
								cobSKR.SelectedItem = fibuParameter.SKR;
							}
						}
						else
							cobSKR.SelectedItem = fibuParameter.SKR;
					}
				}

				// Whatever happened above, the shown selection becomes the accepted one and the
				// mask is reloaded.
				ltzSKR = cobSKR.SelectedIndex;
				MaskenLaden();
			}
			catch (Exception e)
			{
				ZephirEvents.Notification(e);
			}
		}


		private int UserTest()
		{
			// Counts the sessions in this client's database that belong to a known user.
			IList mylist = Lizenzen.GetUserList(user.Mandant.Datenbank);
			string users = "";
            foreach (ArrayList a in mylist)
			{
				long connId;
				// The third column of each row holds the connection id. Rows whose value is not a
				// number are skipped.
				if (long.TryParse(a[2].ToString(), out connId))
					users += connId.ToString() + ',';
			}
			if (users.Length > 0)
			{
				// Drops the trailing comma. For example, "12,15," becomes "12,15" for the IN list.
				users = users.Substring(0, users.Length -1);
				ZephirDataTable dt = new ZephirDataTable(dbConn, "SELECT u.aUsername,CONCAT(u.aVName,' ',u.aName),u.dateEingeloggt,u.UserID,u.CurrentPort FROM User u, DbVerbindungen v WHERE v.ConnID in (" + users + ") AND u.UserID=v.UserID");
				return dt.RowCount;
			}
			// Returns 1 when no connection id was found, so callers treat the user as alone.
			return 1;
		}



		/// <summary>
		/// Erweiterung des Nummernkreises
		/// </summary>
		private void NummernkreisErweiterung()
		{
			Benutzerverwaltung.User.Current.RolePermissionEx("47", RoleAccess.Delete);

			try
			{
				// Stops when the button is disabled or the user declines the save prompt.
				if (!buNummern.Enabled)
					return;
					
				if (!Speicherabfrage())
					return;

				// S8P9 is the longest length, so there is nothing further to extend to.
				if (fibuParameter.Kontonummern == Kontonummern.S8P9)
				{
					ZephirEvents.Notification("Eine Vergrößerung der Kontenlänge ist nicht mehr möglich!".Translate());
					return;
				}
				// Other sessions block the change. See UserTest.
				if(this.UserTest() > 1)
				{
					MessageBox.Show("Während der Umstellung von Kontonummern müssen ALLE anderen Nutzer das Programm verlassen.".Translate(), "Achtung".Translate(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				// Two confirmations, both defaulting to No, because the extension cannot be
				// undone.
				if (MessageBox.Show("Möchten Sie auf längere Kontonummern umstellen?".Translate(), "Achtung".Translate(), MessageBoxButtons.YesNo, MessageBoxIcon.Question,MessageBoxDefaultButton.Button2) == DialogResult.Yes
					&& MessageBox.Show("Die Umstellung ist nicht widerrufbar!\nEine Verkleinerung der Kontenlänge ist nicht mehr möglich!\nDie weiteren Ziffern werden am Ende der Kontonummer angefügt.\nFolgende Nummern werden umgestellt:\n- Sachkonten\n- Personenkonten\n\nMöchten Sie wirklich die Umstellung für den aktuellen Mandant durchführen?".Translate(), "Achtung".Translate(), MessageBoxButtons.YesNo, MessageBoxIcon.Question,MessageBoxDefaultButton.Button2) == DialogResult.Yes)
				{
					BearbeitenVerlassen(true);
					cobMahnStufe.Protected = false;
					if(fibuParameter.QueryEditmode())
						MaskenLaden();
					// The extension runs for the record's chart of accounts, and the mask is
					// reloaded to show the new numbers.
					fibuParameter.NummernkreisErweiterung(true, 10, fibuParameter.SKR.ID);
					MaskenLaden();
					UpdateButtons();

					fibuParameter.LeaveEditmode();
				}
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex);
			}
			finally
			{
				fibuParameter.LeaveEditmode();
			}
		}


		#endregion


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FiBuEinrichtungDialog));
			this.tcFormular = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.tpAllgemein = new System.Windows.Forms.TabPage();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.ucAktPeriode = new FiBuModul.Buchungsperiode.BuchPeriodePicker();
			this.label45 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label20 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label44 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dateEnde = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.cbRumpf = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.label39 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dateBeginn = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobUSTVoranmeldung = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.label18 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.dateStartFiBu = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label55 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbKreditlimitJahre = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.label53 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cbNullBelegeVerbuchen = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.label47 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobKennzeichen = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.label46 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobNachKomma = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.cobEinzelnGesamt = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.cobSollIst = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.label40 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label43 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label42 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label41 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucStSchlVerkauf = new FiBuModul.SteuerschlüsselPicker();
			this.ucStSchlEinkauf = new FiBuModul.SteuerschlüsselPicker();
			this.label38 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label37 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cbKTR = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbKST = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.label36 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobMaske = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.cobAufteilung = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.cobDatev = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.label19 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label17 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tpSKR = new System.Windows.Forms.TabPage();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbZMTeilnehmernummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label54 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label56 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucAufwKurs = new FiBuModul.Sachkonto.SachKontoPicker();
			this.ucErträgeKurs = new FiBuModul.Sachkonto.SachKontoPicker();
			this.cobKontonummern = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.label48 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label22 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label21 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label15 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label16 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label14 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label13 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label12 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucErlöse = new FiBuModul.Sachkonto.SachKontoPicker();
			this.ucForderungen = new FiBuModul.Sachkonto.SachKontoPicker();
			this.ucHauptkasse = new FiBuModul.Sachkonto.SachKontoPicker();
			this.ucKasse = new FiBuModul.Sachkonto.SachKontoPicker();
			this.ucKosten = new FiBuModul.Sachkonto.SachKontoPicker();
			this.ucKuSkonti = new FiBuModul.Sachkonto.SachKontoPicker();
			this.ucLiSkonti = new FiBuModul.Sachkonto.SachKontoPicker();
			this.ucMwSt = new FiBuModul.Sachkonto.SachKontoPicker();
			this.ucPosten = new FiBuModul.Sachkonto.SachKontoPicker();
			this.ucSaldenvortragKu = new FiBuModul.Sachkonto.SachKontoPicker();
			this.ucSaldenvortragLi = new FiBuModul.Sachkonto.SachKontoPicker();
			this.ucSaldenvortragSK = new FiBuModul.Sachkonto.SachKontoPicker();
			this.ucVerbindlichkeiten = new FiBuModul.Sachkonto.SachKontoPicker();
			this.ucVorsteuer = new FiBuModul.Sachkonto.SachKontoPicker();
			this.cobSKR = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tpMahnwesen = new System.Windows.Forms.TabPage();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.label50 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label51 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbMahnungenArchivierenAb = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.cbMahnungenArchivierenAb = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.gbArchivierung = new System.Windows.Forms.GroupBox();
			this.buArchiv = new System.Windows.Forms.Button();
			this.rbArchivAufheb = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.rbArchivTrue = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.label49 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dateAbschlussBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.label52 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dateAbschlussVon = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.gbÜbersetzung = new WindowsControlLibrary.FocusableGroupBox();
			this.tabSprachen = new WindowsControlLibrary.SpecialControls.MehrsprachenTextTab();
			this.gbMahntexte = new System.Windows.Forms.GroupBox();
			this.tbBezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.cobMahnStufe = new WindowsControlLibrary.SpecialControls.EditableComboBox();
			this.label29 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.gbGebühr = new System.Windows.Forms.GroupBox();
			this.cobZinsMahnSt = new WindowsControlLibrary.SpecialControls.EditableComboBox();
			this.tbGebühr3 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbGebühr2 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbGebühr1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbZinssatz = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label23 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label24 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label25 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label26 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label27 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.gbAllgemein = new System.Windows.Forms.GroupBox();
			this.tbZahlungsfrist = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.label32 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobMaxMahnSt = new WindowsControlLibrary.SpecialControls.EditableComboBox();
			this.tbKulanz3 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.label35 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbKulanz2 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.label34 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbKulanz1 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.label33 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbRhythmus = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.label28 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label30 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbMinBetrag = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label31 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.buNummern = new System.Windows.Forms.ToolBarButton();
			this.imageList2 = new System.Windows.Forms.ImageList(this.components);
			this.tcFormular.SuspendLayout();
			this.tpAllgemein.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.tpSKR.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tpMahnwesen.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.gbArchivierung.SuspendLayout();
			this.gbÜbersetzung.SuspendLayout();
			this.gbMahntexte.SuspendLayout();
			this.gbGebühr.SuspendLayout();
			this.gbAllgemein.SuspendLayout();
			this.SuspendLayout();
			// 
            // buAbbrechen 
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(211, 379);
            this.buAbbrechen.Size = new System.Drawing.Size(96, 25);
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
			this.imageList.Images.SetKeyName(15, "Info2.gif");
			this.imageList.Images.SetKeyName(16, "");
			this.imageList.Images.SetKeyName(17, "");
			this.imageList.Images.SetKeyName(18, "Historie.gif");
			this.imageList.Images.SetKeyName(19, "reload.gif");
			this.imageList.Images.SetKeyName(20, "lkw2.gif");
			// 
			// toolBar
			// 
            this.toolBar.Buttons.Add(this.buNummern);
			this.toolBar.Size = new System.Drawing.Size(736, 50);
			// 
			// buBearbeiten
			// 
			this.buBearbeiten.ToolTipText = "Bearbeiten der FiBueinrichtung";
			// 
			// buDrucken
			// 
			this.buDrucken.ToolTipText = "Ausdrucken die FiBueinrichtung";
			// 
			// buLöschen
			// 
			this.buLöschen.Text = "FiBu rücksetzen";
			this.buLöschen.ToolTipText = "Rücksetzen der Finanzbuchhaltung";
            
            // 
			// buNeu
			// 
			this.buNeu.ToolTipText = "Erstellen  eine neue FiBu - Einrichtung";
			// 
			// buSpeichern
			// 
			this.buSpeichern.ToolTipText = "Speichern die FiBueinrichtung";
			// 
			// buVerwerfen
			// 
			this.buVerwerfen.ToolTipText = "Verwerfen alle Änderungen seit dem letzten Speichern";
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(2, 465);
			this.buErweitern.Size = new System.Drawing.Size(38, 25);
			this.buErweitern.Visible = false;
			// 
            // buOK 
            // 
            this.buOK.Location = new System.Drawing.Point(106, 379);
            this.buOK.Size = new System.Drawing.Size(96, 25);
            // 
			// tcFormular
			// 
			this.tcFormular.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.tcFormular.ControlGuid = new System.Guid("b40822c1-5588-47f7-b58e-3de20fdb7788");
			this.tcFormular.Controls.Add(this.tpAllgemein);
			this.tcFormular.Controls.Add(this.tpSKR);
			this.tcFormular.Controls.Add(this.tpMahnwesen);
			this.tcFormular.Location = new System.Drawing.Point(0, 52);
			this.tcFormular.Name = "tcFormular";
			this.tcFormular.SelectedIndex = 0;
			this.tcFormular.Size = new System.Drawing.Size(726, 589);
			this.tcFormular.TabIndex = 0;
			// 
			// tpAllgemein
			// 
			this.tpAllgemein.Controls.Add(this.groupBox3);
			this.tpAllgemein.Controls.Add(this.groupBox2);
			this.tpAllgemein.Location = new System.Drawing.Point(4, 24);
			this.tpAllgemein.Name = "tpAllgemein";
			this.tpAllgemein.Size = new System.Drawing.Size(718, 561);
			this.tpAllgemein.TabIndex = 0;
			this.tpAllgemein.Text = "Allgemein";
			this.tpAllgemein.UseVisualStyleBackColor = true;
			// 
			// groupBox3
			// 
			this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.groupBox3.Controls.Add(this.ucAktPeriode);
			this.groupBox3.Controls.Add(this.label45);
			this.groupBox3.Controls.Add(this.label20);
			this.groupBox3.Controls.Add(this.label44);
			this.groupBox3.Controls.Add(this.dateEnde);
			this.groupBox3.Controls.Add(this.cbRumpf);
			this.groupBox3.Controls.Add(this.label39);
			this.groupBox3.Controls.Add(this.dateBeginn);
			this.groupBox3.Controls.Add(this.label5);
			this.groupBox3.Controls.Add(this.cobUSTVoranmeldung);
			this.groupBox3.Controls.Add(this.label18);
			this.groupBox3.Location = new System.Drawing.Point(8, 402);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(704, 151);
			this.groupBox3.TabIndex = 1;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Geschäftsjahr";
			// 
			// ucAktPeriode
			// 
			this.ucAktPeriode.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ucAktPeriode.BuchPeriode = null;
			this.ucAktPeriode.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.ucAktPeriode.Location = new System.Drawing.Point(344, 88);
			this.ucAktPeriode.Name = "ucAktPeriode";
			this.ucAktPeriode.PeriodeID = 0;
			this.ucAktPeriode.Protected = false;
			this.ucAktPeriode.Size = new System.Drawing.Size(288, 21);
			this.ucAktPeriode.TabIndex = 76;
			// 
			// label45
			// 
			this.label45.Location = new System.Drawing.Point(309, 24);
			this.label45.Name = "label45";
			this.label45.Size = new System.Drawing.Size(27, 21);
			this.label45.TabIndex = 75;
			this.label45.Text = "von";
			this.label45.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label20
			// 
			this.label20.Location = new System.Drawing.Point(8, 88);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(155, 21);
			this.label20.TabIndex = 74;
			this.label20.Text = "Aktuelle Buchungsperiode";
			this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label44
			// 
			this.label44.Location = new System.Drawing.Point(513, 24);
			this.label44.Name = "label44";
			this.label44.Size = new System.Drawing.Size(24, 21);
			this.label44.TabIndex = 69;
			this.label44.Text = "bis";
			this.label44.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateEnde
			// 
			this.dateEnde.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dateEnde.Location = new System.Drawing.Point(544, 24);
			this.dateEnde.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateEnde.MinDate = new System.DateTime(1, 12, 1, 0, 0, 0, 0);
			this.dateEnde.Name = "dateEnde";
			this.dateEnde.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.dateEnde.Size = new System.Drawing.Size(88, 21);
			this.dateEnde.TabIndex = 2;
			this.dateEnde.Validating += new System.ComponentModel.CancelEventHandler(this.dateEnde_Validating);
			// 
			// cbRumpf
			// 
			this.cbRumpf.Location = new System.Drawing.Point(344, 56);
			this.cbRumpf.Name = "cbRumpf";
			this.cbRumpf.Size = new System.Drawing.Size(28, 21);
			this.cbRumpf.TabIndex = 5;
			// 
			// label39
			// 
			this.label39.Location = new System.Drawing.Point(8, 56);
			this.label39.Name = "label39";
			this.label39.Size = new System.Drawing.Size(296, 21);
			this.label39.TabIndex = 65;
			this.label39.Text = "Rumpfwirtschaftsjahr: dauert weniger als 12 Monate";
			this.label39.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateBeginn
			// 
			this.dateBeginn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dateBeginn.Location = new System.Drawing.Point(344, 24);
			this.dateBeginn.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateBeginn.MinDate = new System.DateTime(1, 12, 1, 0, 0, 0, 0);
			this.dateBeginn.Name = "dateBeginn";
			this.dateBeginn.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.dateBeginn.Size = new System.Drawing.Size(88, 21);
			this.dateBeginn.TabIndex = 1;
			this.dateBeginn.Validating += new System.ComponentModel.CancelEventHandler(this.dateBeginn_Validating);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 24);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(160, 21);
			this.label5.TabIndex = 63;
			this.label5.Text = "Das aktuelle Geschäftsjahr";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobUSTVoranmeldung
			// 
			this.cobUSTVoranmeldung.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cobUSTVoranmeldung.BackColor = System.Drawing.SystemColors.Window;
			this.cobUSTVoranmeldung.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobUSTVoranmeldung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobUSTVoranmeldung.ItemHeight = 15;
			this.cobUSTVoranmeldung.Location = new System.Drawing.Point(344, 120);
			this.cobUSTVoranmeldung.Name = "cobUSTVoranmeldung";
			this.cobUSTVoranmeldung.Size = new System.Drawing.Size(288, 23);
			this.cobUSTVoranmeldung.TabIndex = 8;
			// 
			// label18
			// 
			this.label18.Location = new System.Drawing.Point(8, 120);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(174, 21);
			this.label18.TabIndex = 60;
			this.label18.Text = "Umsatzsteuer - Voranmeldung";
			this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.dateStartFiBu);
			this.groupBox2.Controls.Add(this.zephirLabel1);
			this.groupBox2.Controls.Add(this.label55);
			this.groupBox2.Controls.Add(this.tbKreditlimitJahre);
			this.groupBox2.Controls.Add(this.label53);
			this.groupBox2.Controls.Add(this.cbNullBelegeVerbuchen);
			this.groupBox2.Controls.Add(this.label47);
			this.groupBox2.Controls.Add(this.cobKennzeichen);
			this.groupBox2.Controls.Add(this.label46);
			this.groupBox2.Controls.Add(this.cobNachKomma);
			this.groupBox2.Controls.Add(this.cobEinzelnGesamt);
			this.groupBox2.Controls.Add(this.cobSollIst);
			this.groupBox2.Controls.Add(this.label40);
			this.groupBox2.Controls.Add(this.label43);
			this.groupBox2.Controls.Add(this.label42);
			this.groupBox2.Controls.Add(this.label41);
			this.groupBox2.Controls.Add(this.ucStSchlVerkauf);
			this.groupBox2.Controls.Add(this.ucStSchlEinkauf);
			this.groupBox2.Controls.Add(this.label38);
			this.groupBox2.Controls.Add(this.label37);
			this.groupBox2.Controls.Add(this.cbKTR);
			this.groupBox2.Controls.Add(this.cbKST);
			this.groupBox2.Controls.Add(this.label36);
			this.groupBox2.Controls.Add(this.label4);
			this.groupBox2.Controls.Add(this.cobMaske);
			this.groupBox2.Controls.Add(this.cobAufteilung);
			this.groupBox2.Controls.Add(this.cobDatev);
			this.groupBox2.Controls.Add(this.label19);
			this.groupBox2.Controls.Add(this.label17);
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Location = new System.Drawing.Point(8, 0);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(704, 402);
			this.groupBox2.TabIndex = 0;
			this.groupBox2.TabStop = false;
			// 
			// dateStartFiBu
			// 
			this.dateStartFiBu.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dateStartFiBu.Location = new System.Drawing.Point(344, 369);
			this.dateStartFiBu.MaxDate = new System.DateTime(2200, 1, 1, 0, 0, 0, 0);
			this.dateStartFiBu.MinDate = new System.DateTime(1980, 1, 1, 0, 0, 0, 0);
			this.dateStartFiBu.Name = "dateStartFiBu";
			this.dateStartFiBu.Size = new System.Drawing.Size(86, 21);
			this.dateStartFiBu.TabIndex = 63;
			// 
			// zephirLabel1
			// 
			this.zephirLabel1.AutoSize = true;
			this.zephirLabel1.Location = new System.Drawing.Point(8, 372);
			this.zephirLabel1.Name = "zephirLabel1";
			this.zephirLabel1.Size = new System.Drawing.Size(215, 15);
			this.zephirLabel1.TabIndex = 65;
			this.zephirLabel1.Text = "Start der Finanzbuchhaltung (optional)";
			this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label55
            // 
            this.label55.AutoSize = true;
            this.label55.Location = new System.Drawing.Point(384, 340);
            this.label55.Name = "label55";
            this.label55.Size = new System.Drawing.Size(53, 15);
            this.label55.TabIndex = 64;
            this.label55.Text = "Jahr(en)"; 
            this.label55.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbKreditlimitJahre
			// 
			this.tbKreditlimitJahre.BackColor = System.Drawing.SystemColors.Window;
			this.tbKreditlimitJahre.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKreditlimitJahre.Location = new System.Drawing.Point(344, 337);
			this.tbKreditlimitJahre.MaxLength = 10;
			this.tbKreditlimitJahre.MinValue = 0;
			this.tbKreditlimitJahre.Name = "tbKreditlimitJahre";
			this.tbKreditlimitJahre.Size = new System.Drawing.Size(32, 21);
			this.tbKreditlimitJahre.TabIndex = 64;
			// 
			// label53
            // 
            this.label53.AutoSize = true;
            this.label53.Location = new System.Drawing.Point(8, 340);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(222, 15);
            this.label53.TabIndex = 61;
            this.label53.Text = "Liefersperre automatisch setzen nach";
            this.label53.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbNullBelegeVerbuchen
            // 
            this.cbNullBelegeVerbuchen.Location = new System.Drawing.Point(344, 305);
			this.cbNullBelegeVerbuchen.Name = "cbNullBelegeVerbuchen";
			this.cbNullBelegeVerbuchen.Size = new System.Drawing.Size(16, 21);
			this.cbNullBelegeVerbuchen.TabIndex = 60;
			// 
            // label47
            // 
            this.label47.AutoSize = true;
            this.label47.Location = new System.Drawing.Point(8, 308);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(204, 15);
            this.label47.TabIndex = 59;
            this.label47.Text = "Belege mit 0 - Gesamtwerte buchen";
            this.label47.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobKennzeichen
			// 
			this.cobKennzeichen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.cobKennzeichen.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobKennzeichen.Location = new System.Drawing.Point(344, 209);
			this.cobKennzeichen.Name = "cobKennzeichen";
			this.cobKennzeichen.Size = new System.Drawing.Size(288, 23);
			this.cobKennzeichen.TabIndex = 57;
			// 
			// label46
            // 
            this.label46.AutoSize = true;
            this.label46.Location = new System.Drawing.Point(8, 212);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(173, 15);
            this.label46.TabIndex = 58;
            this.label46.Text = "Einstellung Kontokennzeichen";
            this.label46.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobNachKomma
			// 
			this.cobNachKomma.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobNachKomma.Location = new System.Drawing.Point(344, 241);
			this.cobNachKomma.Name = "cobNachKomma";
			this.cobNachKomma.Size = new System.Drawing.Size(96, 23);
			this.cobNachKomma.TabIndex = 8;
			// 
			// cobEinzelnGesamt
			// 
			this.cobEinzelnGesamt.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cobEinzelnGesamt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobEinzelnGesamt.Location = new System.Drawing.Point(344, 177);
			this.cobEinzelnGesamt.Name = "cobEinzelnGesamt";
			this.cobEinzelnGesamt.Size = new System.Drawing.Size(288, 23);
			this.cobEinzelnGesamt.TabIndex = 7;
			// 
			// cobSollIst
			// 
			this.cobSollIst.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cobSollIst.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobSollIst.Location = new System.Drawing.Point(344, 145);
			this.cobSollIst.Name = "cobSollIst";
			this.cobSollIst.Size = new System.Drawing.Size(288, 23);
			this.cobSollIst.TabIndex = 6;
			// 
			// label40
            // 
            this.label40.AutoSize = true;
            this.label40.Location = new System.Drawing.Point(8, 180);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(127, 15);
            this.label40.TabIndex = 56;
            this.label40.Text = "Belegverbuchungsart ";
            this.label40.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label43
            // 
            this.label43.AutoSize = true;
            this.label43.Location = new System.Drawing.Point(490, 276);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(47, 15);
            this.label43.TabIndex = 55;
            this.label43.Text = "Verkauf";
            this.label43.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label42
            // 
            this.label42.AutoSize = true;
            this.label42.Location = new System.Drawing.Point(288, 276);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(48, 15);
            this.label42.TabIndex = 54;
            this.label42.Text = "Einkauf";
            this.label42.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label41
            // 
            this.label41.AutoSize = true;
            this.label41.Location = new System.Drawing.Point(8, 276);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(146, 15);
            this.label41.TabIndex = 53;
            this.label41.Text = "Standardsteuerschlüssel";
            this.label41.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucStSchlVerkauf
			// 
			this.ucStSchlVerkauf.Location = new System.Drawing.Point(544, 273);
			this.ucStSchlVerkauf.Name = "ucStSchlVerkauf";
			this.ucStSchlVerkauf.NullZulässig = false;
			this.ucStSchlVerkauf.Size = new System.Drawing.Size(88, 21);
			this.ucStSchlVerkauf.TabIndex = 10;
			// 
			// ucStSchlEinkauf
			// 
			this.ucStSchlEinkauf.Location = new System.Drawing.Point(344, 273);
			this.ucStSchlEinkauf.Name = "ucStSchlEinkauf";
			this.ucStSchlEinkauf.NullZulässig = false;
			this.ucStSchlEinkauf.Size = new System.Drawing.Size(96, 21);
			this.ucStSchlEinkauf.TabIndex = 9;
			// 
			// label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(477, 20);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(130, 15);
            this.label38.TabIndex = 52;
            this.label38.Text = "Kostenträgerrechnung";
            this.label38.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(8, 20);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(135, 15);
            this.label37.TabIndex = 51;
            this.label37.Text = "Kostenstellenrechnung";
            this.label37.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbKTR
			// 
			this.cbKTR.Location = new System.Drawing.Point(616, 18);
			this.cbKTR.Name = "cbKTR";
			this.cbKTR.Size = new System.Drawing.Size(16, 21);
			this.cbKTR.TabIndex = 2;
			// 
			// cbKST
			// 
			this.cbKST.Location = new System.Drawing.Point(344, 18);
			this.cbKST.Name = "cbKST";
			this.cbKST.Size = new System.Drawing.Size(16, 21);
			this.cbKST.TabIndex = 1;
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(8, 148);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(99, 15);
            this.label36.TabIndex = 50;
            this.label36.Text = "Besteuerungsart";
            this.label36.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(8, 244);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(257, 15);
            this.label4.TabIndex = 49;
            this.label4.Text = "Nachkommastellen für Rundungsgenauigkeit";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobMaske
			// 
			this.cobMaske.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cobMaske.BackColor = System.Drawing.SystemColors.Window;
			this.cobMaske.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobMaske.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobMaske.Location = new System.Drawing.Point(344, 113);
			this.cobMaske.Name = "cobMaske";
			this.cobMaske.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cobMaske.Size = new System.Drawing.Size(288, 23);
			this.cobMaske.TabIndex = 5;
			// 
			// cobAufteilung
			// 
			this.cobAufteilung.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cobAufteilung.BackColor = System.Drawing.SystemColors.Window;
			this.cobAufteilung.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobAufteilung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobAufteilung.Location = new System.Drawing.Point(344, 81);
			this.cobAufteilung.Name = "cobAufteilung";
			this.cobAufteilung.Size = new System.Drawing.Size(288, 23);
			this.cobAufteilung.TabIndex = 4;
			// 
			// cobDatev
			// 
			this.cobDatev.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cobDatev.BackColor = System.Drawing.SystemColors.Window;
			this.cobDatev.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobDatev.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobDatev.Location = new System.Drawing.Point(344, 49);
			this.cobDatev.Name = "cobDatev";
			this.cobDatev.Size = new System.Drawing.Size(288, 23);
			this.cobDatev.TabIndex = 3;
			// 
			// label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(8, 84);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(240, 15);
            this.label19.TabIndex = 47;
            this.label19.Text = "Mode für Splitting- und Aufteilungsbuchung";
            this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(8, 116);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(318, 15);
            this.label17.TabIndex = 48;
            this.label17.Text = "Maskenhandling nach Buchung - Folgende Felder leeren";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(8, 52);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(121, 15);
            this.label3.TabIndex = 46;
            this.label3.Text = "DATEV - Schnittstelle";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tpSKR
			// 
			this.tpSKR.Controls.Add(this.groupBox5);
			this.tpSKR.Controls.Add(this.groupBox1);
			this.tpSKR.Controls.Add(this.cobSKR);
			this.tpSKR.Controls.Add(this.label1);
			this.tpSKR.Location = new System.Drawing.Point(4, 24);
			this.tpSKR.Name = "tpSKR";
			this.tpSKR.Size = new System.Drawing.Size(718, 561);
			this.tpSKR.TabIndex = 1;
            this.tpSKR.Text = "Sachkontenrahmen / ZM";
			this.tpSKR.UseVisualStyleBackColor = true;
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.tbZMTeilnehmernummer);
			this.groupBox5.Controls.Add(this.zephirLabel2);
			this.groupBox5.Location = new System.Drawing.Point(8, 454);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(696, 57);
			this.groupBox5.TabIndex = 4;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Zusammenfassende Meldung"; 
			//
			// tbZMTeilnehmernummer
			//
			this.tbZMTeilnehmernummer.BackColor = System.Drawing.SystemColors.Window;
			this.tbZMTeilnehmernummer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbZMTeilnehmernummer.Location = new System.Drawing.Point(256, 21);
			this.tbZMTeilnehmernummer.MaxLength = 8;
			this.tbZMTeilnehmernummer.Name = "tbZMTeilnehmernummer";
			this.tbZMTeilnehmernummer.Size = new System.Drawing.Size(88, 21);
			this.tbZMTeilnehmernummer.TabIndex = 70;
			// 
			// zephirLabel2
			// 
			this.zephirLabel2.Location = new System.Drawing.Point(16, 20);
			this.zephirLabel2.Name = "zephirLabel2";
			this.zephirLabel2.Size = new System.Drawing.Size(202, 22);
			this.zephirLabel2.TabIndex = 69;
			this.zephirLabel2.Text = "Teilnehmernummer";
			this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label54);
			this.groupBox1.Controls.Add(this.label56);
			this.groupBox1.Controls.Add(this.ucAufwKurs);
			this.groupBox1.Controls.Add(this.ucErträgeKurs);
			this.groupBox1.Controls.Add(this.cobKontonummern);
			this.groupBox1.Controls.Add(this.label48);
			this.groupBox1.Controls.Add(this.label22);
			this.groupBox1.Controls.Add(this.label21);
			this.groupBox1.Controls.Add(this.label15);
			this.groupBox1.Controls.Add(this.label16);
			this.groupBox1.Controls.Add(this.label14);
			this.groupBox1.Controls.Add(this.label13);
			this.groupBox1.Controls.Add(this.label12);
			this.groupBox1.Controls.Add(this.label11);
			this.groupBox1.Controls.Add(this.label10);
			this.groupBox1.Controls.Add(this.label9);
			this.groupBox1.Controls.Add(this.label8);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.ucErlöse);
			this.groupBox1.Controls.Add(this.ucForderungen);
			this.groupBox1.Controls.Add(this.ucHauptkasse);
			this.groupBox1.Controls.Add(this.ucKasse);
			this.groupBox1.Controls.Add(this.ucKosten);
			this.groupBox1.Controls.Add(this.ucKuSkonti);
			this.groupBox1.Controls.Add(this.ucLiSkonti);
			this.groupBox1.Controls.Add(this.ucMwSt);
			this.groupBox1.Controls.Add(this.ucPosten);
			this.groupBox1.Controls.Add(this.ucSaldenvortragKu);
			this.groupBox1.Controls.Add(this.ucSaldenvortragLi);
			this.groupBox1.Controls.Add(this.ucSaldenvortragSK);
			this.groupBox1.Controls.Add(this.ucVerbindlichkeiten);
			this.groupBox1.Controls.Add(this.ucVorsteuer);
			this.groupBox1.Location = new System.Drawing.Point(8, 48);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(696, 400);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Pflichtkonten Finanzbuchhaltung";
			// 
			// label54
			// 
			this.label54.Location = new System.Drawing.Point(368, 315);
			this.label54.Name = "label54";
			this.label54.Size = new System.Drawing.Size(202, 32);
			this.label54.TabIndex = 69;
			this.label54.Text = "Konto Aufwendungen aus Kursdifferenzen";
			this.label54.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label56
			// 
			this.label56.Location = new System.Drawing.Point(16, 320);
			this.label56.Name = "label56";
			this.label56.Size = new System.Drawing.Size(202, 22);
			this.label56.TabIndex = 68;
			this.label56.Text = "Konto Erträge aus Kursdifferenzen";
			this.label56.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucAufwKurs
			// 
			this.ucAufwKurs.Location = new System.Drawing.Point(576, 320);
			this.ucAufwKurs.Name = "ucAufwKurs";
			this.ucAufwKurs.Size = new System.Drawing.Size(88, 21);
			this.ucAufwKurs.TabIndex = 16;
			this.ucAufwKurs.TextBoxVisible = true;
			// 
			// ucErträgeKurs
			// 
			this.ucErträgeKurs.Location = new System.Drawing.Point(256, 320);
			this.ucErträgeKurs.Name = "ucErträgeKurs";
			this.ucErträgeKurs.Size = new System.Drawing.Size(88, 21);
			this.ucErträgeKurs.TabIndex = 7;
			this.ucErträgeKurs.TextBoxVisible = false;
			// 
			// cobKontonummern
			// 
			this.cobKontonummern.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobKontonummern.Location = new System.Drawing.Point(256, 360);
			this.cobKontonummern.Name = "cobKontonummern";
			this.cobKontonummern.Size = new System.Drawing.Size(296, 23);
			this.cobKontonummern.Sorted = true;
			this.cobKontonummern.TabIndex = 8;
			// 
			// label48
			// 
			this.label48.Location = new System.Drawing.Point(16, 360);
			this.label48.Name = "label48";
			this.label48.Size = new System.Drawing.Size(144, 23);
			this.label48.TabIndex = 65;
			this.label48.Text = "Kontonummernkreis";
			this.label48.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label22
			// 
			this.label22.Location = new System.Drawing.Point(368, 280);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(202, 22);
			this.label22.TabIndex = 41;
			this.label22.Text = "Konto Kunden Saldenvortrag ";
			this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label21
			// 
			this.label21.Location = new System.Drawing.Point(16, 280);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(202, 22);
			this.label21.TabIndex = 34;
			this.label21.Text = "Konto Lieferanten Saldenvortrag";
			this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(16, 240);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(202, 21);
			this.label15.TabIndex = 33;
			this.label15.Text = "Konto Sachkonto Saldenvortrag";
			this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(368, 240);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(202, 21);
			this.label16.TabIndex = 40;
			this.label16.Text = "Konto Lieferantenskonti";
			this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(16, 80);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(202, 21);
			this.label14.TabIndex = 29;
			this.label14.Text = "Konto Verbindlichkeiten";
			this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(16, 120);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(202, 22);
			this.label13.TabIndex = 30;
			this.label13.Text = "Konto durchlfd. Posten";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(16, 160);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(202, 21);
			this.label12.TabIndex = 31;
			this.label12.Text = "Konto Hauptkasse";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(16, 200);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(202, 22);
			this.label11.TabIndex = 32;
			this.label11.Text = "Konto Kasse 1";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(368, 40);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(202, 22);
			this.label10.TabIndex = 35;
			this.label10.Text = "Konto Erlöse";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(368, 120);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(202, 22);
			this.label9.TabIndex = 37;
			this.label9.Text = "Konto Mehrwertsteuer";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(368, 80);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(202, 21);
			this.label8.TabIndex = 36;
			this.label8.Text = "Konto Kosten";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(368, 200);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(202, 22);
			this.label7.TabIndex = 39;
			this.label7.Text = "Konto Kundenskonti";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(368, 160);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(202, 21);
			this.label6.TabIndex = 38;
			this.label6.Text = "Konto Vorsteuer";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(202, 22);
			this.label2.TabIndex = 28;
			this.label2.Text = "Konto Forderungen";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucErlöse
			// 
			this.ucErlöse.Location = new System.Drawing.Point(576, 40);
			this.ucErlöse.Name = "ucErlöse";
			this.ucErlöse.Size = new System.Drawing.Size(88, 21);
			this.ucErlöse.TabIndex = 9;
			this.ucErlöse.TextBoxVisible = false;
			// 
			// ucForderungen
			// 
			this.ucForderungen.Location = new System.Drawing.Point(256, 40);
			this.ucForderungen.Name = "ucForderungen";
			this.ucForderungen.Size = new System.Drawing.Size(88, 21);
			this.ucForderungen.TabIndex = 0;
			this.ucForderungen.TextBoxVisible = false;
			// 
			// ucHauptkasse
			// 
			this.ucHauptkasse.Location = new System.Drawing.Point(256, 160);
			this.ucHauptkasse.Name = "ucHauptkasse";
			this.ucHauptkasse.Size = new System.Drawing.Size(88, 21);
			this.ucHauptkasse.TabIndex = 3;
			this.ucHauptkasse.TextBoxVisible = false;
			// 
			// ucKasse
			// 
			this.ucKasse.Location = new System.Drawing.Point(256, 200);
			this.ucKasse.Name = "ucKasse";
			this.ucKasse.Size = new System.Drawing.Size(88, 21);
			this.ucKasse.TabIndex = 4;
			this.ucKasse.TextBoxVisible = false;
			// 
			// ucKosten
			// 
			this.ucKosten.Location = new System.Drawing.Point(576, 80);
			this.ucKosten.Name = "ucKosten";
			this.ucKosten.Size = new System.Drawing.Size(88, 21);
			this.ucKosten.TabIndex = 10;
			this.ucKosten.TextBoxVisible = false;
			// 
			// ucKuSkonti
			// 
			this.ucKuSkonti.Location = new System.Drawing.Point(576, 200);
			this.ucKuSkonti.Name = "ucKuSkonti";
			this.ucKuSkonti.Size = new System.Drawing.Size(88, 21);
			this.ucKuSkonti.TabIndex = 13;
			this.ucKuSkonti.TextBoxVisible = false;
			// 
			// ucLiSkonti
			// 
			this.ucLiSkonti.Location = new System.Drawing.Point(576, 240);
			this.ucLiSkonti.Name = "ucLiSkonti";
			this.ucLiSkonti.Size = new System.Drawing.Size(88, 21);
			this.ucLiSkonti.TabIndex = 14;
			this.ucLiSkonti.TextBoxVisible = false;
			// 
			// ucMwSt
			// 
			this.ucMwSt.Location = new System.Drawing.Point(576, 120);
			this.ucMwSt.Name = "ucMwSt";
			this.ucMwSt.Size = new System.Drawing.Size(88, 21);
			this.ucMwSt.TabIndex = 11;
			this.ucMwSt.TextBoxVisible = false;
			// 
			// ucPosten
			// 
			this.ucPosten.Location = new System.Drawing.Point(256, 120);
			this.ucPosten.Name = "ucPosten";
			this.ucPosten.Size = new System.Drawing.Size(88, 21);
			this.ucPosten.TabIndex = 2;
			this.ucPosten.TextBoxVisible = false;
			// 
			// ucSaldenvortragKu
			// 
			this.ucSaldenvortragKu.Location = new System.Drawing.Point(576, 280);
			this.ucSaldenvortragKu.Name = "ucSaldenvortragKu";
			this.ucSaldenvortragKu.Size = new System.Drawing.Size(88, 21);
			this.ucSaldenvortragKu.TabIndex = 15;
			this.ucSaldenvortragKu.TextBoxVisible = true;
			// 
			// ucSaldenvortragLi
			// 
			this.ucSaldenvortragLi.Location = new System.Drawing.Point(256, 280);
			this.ucSaldenvortragLi.Name = "ucSaldenvortragLi";
			this.ucSaldenvortragLi.Size = new System.Drawing.Size(88, 21);
			this.ucSaldenvortragLi.TabIndex = 6;
			this.ucSaldenvortragLi.TextBoxVisible = false;
			// 
			// ucSaldenvortragSK
			// 
			this.ucSaldenvortragSK.Location = new System.Drawing.Point(256, 240);
			this.ucSaldenvortragSK.Name = "ucSaldenvortragSK";
			this.ucSaldenvortragSK.Size = new System.Drawing.Size(88, 21);
			this.ucSaldenvortragSK.TabIndex = 5;
			this.ucSaldenvortragSK.TextBoxVisible = false;
			// 
			// ucVerbindlichkeiten
			// 
			this.ucVerbindlichkeiten.Location = new System.Drawing.Point(256, 80);
			this.ucVerbindlichkeiten.Name = "ucVerbindlichkeiten";
			this.ucVerbindlichkeiten.Size = new System.Drawing.Size(88, 21);
			this.ucVerbindlichkeiten.TabIndex = 1;
			this.ucVerbindlichkeiten.TextBoxVisible = false;
			// 
			// ucVorsteuer
			// 
			this.ucVorsteuer.Location = new System.Drawing.Point(576, 160);
			this.ucVorsteuer.Name = "ucVorsteuer";
			this.ucVorsteuer.Size = new System.Drawing.Size(88, 21);
			this.ucVorsteuer.TabIndex = 12;
			this.ucVorsteuer.TextBoxVisible = false;
			// 
			// cobSKR
			// 
			this.cobSKR.BackColor = System.Drawing.SystemColors.Window;
			this.cobSKR.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobSKR.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobSKR.Location = new System.Drawing.Point(264, 17);
			this.cobSKR.MaxLength = 10;
			this.cobSKR.Name = "cobSKR";
			this.cobSKR.Size = new System.Drawing.Size(88, 23);
			this.cobSKR.TabIndex = 0;
			this.cobSKR.SelectedIndexChanged += new System.EventHandler(this.cobSKR_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(24, 19);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(157, 17);
			this.label1.TabIndex = 3;
			this.label1.Text = "Sachkontenrahmen";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tpMahnwesen
			// 
			this.tpMahnwesen.Controls.Add(this.groupBox4);
			this.tpMahnwesen.Controls.Add(this.gbArchivierung);
			this.tpMahnwesen.Controls.Add(this.gbÜbersetzung);
			this.tpMahnwesen.Controls.Add(this.gbMahntexte);
			this.tpMahnwesen.Controls.Add(this.gbGebühr);
			this.tpMahnwesen.Controls.Add(this.gbAllgemein);
			this.tpMahnwesen.Location = new System.Drawing.Point(4, 24);
			this.tpMahnwesen.Name = "tpMahnwesen";
			this.tpMahnwesen.Size = new System.Drawing.Size(718, 561);
			this.tpMahnwesen.TabIndex = 2;
			this.tpMahnwesen.Text = "Mahnwesen";
			this.tpMahnwesen.UseVisualStyleBackColor = true;
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.label50);
			this.groupBox4.Controls.Add(this.label51);
			this.groupBox4.Controls.Add(this.tbMahnungenArchivierenAb);
			this.groupBox4.Controls.Add(this.cbMahnungenArchivierenAb);
			this.groupBox4.Location = new System.Drawing.Point(344, 416);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(368, 96);
			this.groupBox4.TabIndex = 10;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Automatische Archivierung bei Monatsabschluss";
			// 
			// label50
			// 
			this.label50.Location = new System.Drawing.Point(53, 49);
			this.label50.Name = "label50";
			this.label50.Size = new System.Drawing.Size(255, 21);
			this.label50.TabIndex = 28;
			this.label50.Text = "automatisch archivieren";
			this.label50.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label51
			// 
			this.label51.Location = new System.Drawing.Point(274, 25);
			this.label51.Name = "label51";
			this.label51.Size = new System.Drawing.Size(58, 21);
			this.label51.TabIndex = 27;
			this.label51.Text = "Monat(e)";
            this.label51.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbMahnungenArchivierenAb
			// 
			this.tbMahnungenArchivierenAb.BackColor = System.Drawing.SystemColors.Window;
			this.tbMahnungenArchivierenAb.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbMahnungenArchivierenAb.Location = new System.Drawing.Point(236, 25);
			this.tbMahnungenArchivierenAb.MaxLength = 10;
			this.tbMahnungenArchivierenAb.MinValue = 0;
			this.tbMahnungenArchivierenAb.Name = "tbMahnungenArchivierenAb";
			this.tbMahnungenArchivierenAb.Size = new System.Drawing.Size(32, 21);
			this.tbMahnungenArchivierenAb.TabIndex = 26;
			// 
			// cbMahnungenArchivierenAb
			// 
			this.cbMahnungenArchivierenAb.Location = new System.Drawing.Point(36, 25);
			this.cbMahnungenArchivierenAb.Name = "cbMahnungenArchivierenAb";
			this.cbMahnungenArchivierenAb.Size = new System.Drawing.Size(200, 21);
			this.cbMahnungenArchivierenAb.TabIndex = 25;
			this.cbMahnungenArchivierenAb.Text = "Gedruckte Mahnungen älter als";
			// 
			// gbArchivierung
			// 
			this.gbArchivierung.Controls.Add(this.buArchiv);
			this.gbArchivierung.Controls.Add(this.rbArchivAufheb);
			this.gbArchivierung.Controls.Add(this.rbArchivTrue);
			this.gbArchivierung.Controls.Add(this.label49);
			this.gbArchivierung.Controls.Add(this.dateAbschlussBis);
			this.gbArchivierung.Controls.Add(this.label52);
			this.gbArchivierung.Controls.Add(this.dateAbschlussVon);
			this.gbArchivierung.Location = new System.Drawing.Point(8, 416);
			this.gbArchivierung.Name = "gbArchivierung";
			this.gbArchivierung.Size = new System.Drawing.Size(328, 96);
			this.gbArchivierung.TabIndex = 9;
			this.gbArchivierung.TabStop = false;
			this.gbArchivierung.Text = "Archivierung";
			// 
			// buArchiv
			// 
			this.buArchiv.Location = new System.Drawing.Point(208, 56);
			this.buArchiv.Name = "buArchiv";
			this.buArchiv.Size = new System.Drawing.Size(112, 23);
			this.buArchiv.TabIndex = 16;
			this.buArchiv.Text = "Jetzt durchführen";
			this.buArchiv.Click += new System.EventHandler(this.buArchiv_Click);
			// 
			// rbArchivAufheb
			// 
			this.rbArchivAufheb.Location = new System.Drawing.Point(96, 56);
			this.rbArchivAufheb.Name = "rbArchivAufheb";
			this.rbArchivAufheb.Size = new System.Drawing.Size(112, 24);
			this.rbArchivAufheb.TabIndex = 20;
			this.rbArchivAufheb.Text = "Archiv aufheben";
			// 
			// rbArchivTrue
			// 
			this.rbArchivTrue.Location = new System.Drawing.Point(8, 56);
			this.rbArchivTrue.Name = "rbArchivTrue";
			this.rbArchivTrue.Size = new System.Drawing.Size(96, 24);
			this.rbArchivTrue.TabIndex = 19;
			this.rbArchivTrue.Text = "Archivieren";
			// 
			// label49
			// 
			this.label49.Location = new System.Drawing.Point(200, 24);
			this.label49.Name = "label49";
			this.label49.Size = new System.Drawing.Size(24, 21);
			this.label49.TabIndex = 15;
			this.label49.Text = "bis";
			this.label49.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateAbschlussBis
			// 
			this.dateAbschlussBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dateAbschlussBis.Location = new System.Drawing.Point(224, 24);
			this.dateAbschlussBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateAbschlussBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dateAbschlussBis.Name = "dateAbschlussBis";
			this.dateAbschlussBis.Size = new System.Drawing.Size(86, 21);
			this.dateAbschlussBis.TabIndex = 14;
			// 
			// label52
			// 
			this.label52.Location = new System.Drawing.Point(8, 24);
			this.label52.Name = "label52";
			this.label52.Size = new System.Drawing.Size(96, 21);
			this.label52.TabIndex = 13;
			this.label52.Text = "Mahndatum von";
			this.label52.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateAbschlussVon
			// 
			this.dateAbschlussVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dateAbschlussVon.Location = new System.Drawing.Point(104, 24);
			this.dateAbschlussVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateAbschlussVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dateAbschlussVon.Name = "dateAbschlussVon";
			this.dateAbschlussVon.Size = new System.Drawing.Size(86, 21);
			this.dateAbschlussVon.TabIndex = 12;
			// 
			// gbÜbersetzung
			// 
			this.gbÜbersetzung.Controls.Add(this.tabSprachen);
			this.gbÜbersetzung.ForeColor = System.Drawing.Color.Black;
			this.gbÜbersetzung.Location = new System.Drawing.Point(344, 48);
			this.gbÜbersetzung.Name = "gbÜbersetzung";
			this.gbÜbersetzung.Size = new System.Drawing.Size(368, 368);
			this.gbÜbersetzung.TabIndex = 4;
			this.gbÜbersetzung.TabStop = false;
			this.gbÜbersetzung.Text = "Übersetzung";
			// 
			// tabSprachen
			// 
			this.tabSprachen.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
			this.tabSprachen.ControlGuid = new System.Guid("2cd67d8f-a0ed-4269-bf0d-72cf9796210e");
			this.tabSprachen.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabSprachen.ItemSize = new System.Drawing.Size(52, 18);
			this.tabSprachen.Location = new System.Drawing.Point(3, 17);
			this.tabSprachen.MehrsprachenText = null;
			this.tabSprachen.Name = "tabSprachen";
			this.tabSprachen.Protected = false;
			this.tabSprachen.SelectedIndex = 0;
			this.tabSprachen.Size = new System.Drawing.Size(362, 348);
			this.tabSprachen.TabIndex = 1;
			this.tabSprachen.Text = "MehrsprachenTextTab";
			this.tabSprachen.User = null;
			this.tabSprachen.Leave += new System.EventHandler(this.tabSprachen_Leave);
			// 
			// gbMahntexte
			// 
			this.gbMahntexte.Controls.Add(this.tbBezeichnung);
			this.gbMahntexte.Controls.Add(this.cobMahnStufe);
			this.gbMahntexte.Controls.Add(this.label29);
			this.gbMahntexte.Location = new System.Drawing.Point(344, 0);
			this.gbMahntexte.Name = "gbMahntexte";
			this.gbMahntexte.Size = new System.Drawing.Size(368, 48);
			this.gbMahntexte.TabIndex = 2;
			this.gbMahntexte.TabStop = false;
			this.gbMahntexte.Text = "Mahntexte festlegen";
			// 
			// tbBezeichnung
			// 
			this.tbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
			this.tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBezeichnung.Location = new System.Drawing.Point(134, 16);
			this.tbBezeichnung.Name = "tbBezeichnung";
			this.tbBezeichnung.Size = new System.Drawing.Size(212, 21);
			this.tbBezeichnung.TabIndex = 1;
			// 
			// cobMahnStufe
			// 
			this.cobMahnStufe.BackColor = System.Drawing.SystemColors.Window;
			this.cobMahnStufe.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobMahnStufe.IsReadOnly = false;
			this.cobMahnStufe.Location = new System.Drawing.Point(77, 16);
			this.cobMahnStufe.MaxLength = 2;
			this.cobMahnStufe.Name = "cobMahnStufe";
			this.cobMahnStufe.Size = new System.Drawing.Size(48, 23);
			this.cobMahnStufe.Sorted = true;
			this.cobMahnStufe.TabIndex = 0;
			this.cobMahnStufe.SelectedIndexChanged += new System.EventHandler(this.cobMahnStufe_SelectedIndexChanged);
			this.cobMahnStufe.TextChanged += new System.EventHandler(this.cobMahnstufe_TextChanged);
			// 
			// label29
			// 
			this.label29.Location = new System.Drawing.Point(10, 16);
			this.label29.Name = "label29";
			this.label29.Size = new System.Drawing.Size(76, 21);
			this.label29.TabIndex = 19;
			this.label29.Text = "Mahnstufe";
			this.label29.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbGebühr
			// 
			this.gbGebühr.Controls.Add(this.cobZinsMahnSt);
			this.gbGebühr.Controls.Add(this.tbGebühr3);
			this.gbGebühr.Controls.Add(this.tbGebühr2);
			this.gbGebühr.Controls.Add(this.tbGebühr1);
			this.gbGebühr.Controls.Add(this.tbZinssatz);
			this.gbGebühr.Controls.Add(this.label23);
			this.gbGebühr.Controls.Add(this.label24);
			this.gbGebühr.Controls.Add(this.label25);
			this.gbGebühr.Controls.Add(this.label26);
			this.gbGebühr.Controls.Add(this.label27);
			this.gbGebühr.Location = new System.Drawing.Point(8, 240);
			this.gbGebühr.Name = "gbGebühr";
			this.gbGebühr.Size = new System.Drawing.Size(328, 176);
			this.gbGebühr.TabIndex = 1;
			this.gbGebühr.TabStop = false;
			this.gbGebühr.Text = "Gebühren und Zinsen";
			// 
			// cobZinsMahnSt
			// 
			this.cobZinsMahnSt.BackColor = System.Drawing.SystemColors.Window;
			this.cobZinsMahnSt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobZinsMahnSt.IsReadOnly = false;
			this.cobZinsMahnSt.Location = new System.Drawing.Point(216, 16);
			this.cobZinsMahnSt.MaxLength = 2;
			this.cobZinsMahnSt.Name = "cobZinsMahnSt";
			this.cobZinsMahnSt.Size = new System.Drawing.Size(48, 23);
			this.cobZinsMahnSt.Sorted = true;
			this.cobZinsMahnSt.TabIndex = 0;
			this.cobZinsMahnSt.Validated += new System.EventHandler(this.cobZinsMahnSt_Validated);
			// 
			// tbGebühr3
			// 
			this.tbGebühr3.BackColor = System.Drawing.SystemColors.Window;
			this.tbGebühr3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbGebühr3.Location = new System.Drawing.Point(216, 144);
			this.tbGebühr3.MaxValue = new decimal(new int[] {
            999999,
            0,
            0,
            0});
			this.tbGebühr3.MinValue = new decimal(new int[] {
            999999999,
            0,
            0,
            -2147483648});
			this.tbGebühr3.Name = "tbGebühr3";
			this.tbGebühr3.Size = new System.Drawing.Size(96, 21);
			this.tbGebühr3.TabIndex = 4;
			this.tbGebühr3.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// tbGebühr2
			// 
			this.tbGebühr2.BackColor = System.Drawing.SystemColors.Window;
			this.tbGebühr2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbGebühr2.Location = new System.Drawing.Point(216, 112);
			this.tbGebühr2.MaxValue = new decimal(new int[] {
            999999,
            0,
            0,
            0});
			this.tbGebühr2.MinValue = new decimal(new int[] {
            999999999,
            0,
            0,
            -2147483648});
			this.tbGebühr2.Name = "tbGebühr2";
			this.tbGebühr2.Size = new System.Drawing.Size(96, 21);
			this.tbGebühr2.TabIndex = 3;
			this.tbGebühr2.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// tbGebühr1
			// 
			this.tbGebühr1.BackColor = System.Drawing.SystemColors.Window;
			this.tbGebühr1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbGebühr1.Location = new System.Drawing.Point(216, 80);
			this.tbGebühr1.MaxValue = new decimal(new int[] {
            999999,
            0,
            0,
            0});
			this.tbGebühr1.MinValue = new decimal(new int[] {
            999999999,
            0,
            0,
            -2147483648});
			this.tbGebühr1.Name = "tbGebühr1";
			this.tbGebühr1.Size = new System.Drawing.Size(96, 21);
			this.tbGebühr1.TabIndex = 2;
			this.tbGebühr1.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// tbZinssatz
			// 
			this.tbZinssatz.BackColor = System.Drawing.SystemColors.Window;
			this.tbZinssatz.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbZinssatz.Location = new System.Drawing.Point(216, 48);
			this.tbZinssatz.MaxValue = new decimal(new int[] {
            999999,
            0,
            0,
            0});
			this.tbZinssatz.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbZinssatz.Name = "tbZinssatz";
			this.tbZinssatz.Size = new System.Drawing.Size(96, 21);
			this.tbZinssatz.TabIndex = 1;
			this.tbZinssatz.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// label23
			// 
			this.label23.Location = new System.Drawing.Point(8, 144);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(197, 21);
			this.label23.TabIndex = 10;
			this.label23.Text = "Gebühr 3. Mahnung und folgende";
			this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label24
			// 
			this.label24.Location = new System.Drawing.Point(8, 112);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(180, 21);
			this.label24.TabIndex = 9;
			this.label24.Text = "Gebühr 2. Mahnung ";
			this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label25
			// 
			this.label25.Location = new System.Drawing.Point(8, 80);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(180, 21);
			this.label25.TabIndex = 8;
			this.label25.Text = "Gebühr 1. Mahnung ";
			this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label26
			// 
			this.label26.Location = new System.Drawing.Point(8, 48);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(180, 21);
			this.label26.TabIndex = 7;
			this.label26.Text = "Zinssatz in Prozent";
			this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label27
			// 
			this.label27.Location = new System.Drawing.Point(8, 16);
			this.label27.Name = "label27";
			this.label27.Size = new System.Drawing.Size(180, 21);
			this.label27.TabIndex = 6;
			this.label27.Text = "Zinsberechnung ab Mahnstufe";
			this.label27.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbAllgemein
			// 
			this.gbAllgemein.Controls.Add(this.tbZahlungsfrist);
			this.gbAllgemein.Controls.Add(this.label32);
			this.gbAllgemein.Controls.Add(this.cobMaxMahnSt);
			this.gbAllgemein.Controls.Add(this.tbKulanz3);
			this.gbAllgemein.Controls.Add(this.label35);
			this.gbAllgemein.Controls.Add(this.tbKulanz2);
			this.gbAllgemein.Controls.Add(this.label34);
			this.gbAllgemein.Controls.Add(this.tbKulanz1);
			this.gbAllgemein.Controls.Add(this.label33);
			this.gbAllgemein.Controls.Add(this.tbRhythmus);
			this.gbAllgemein.Controls.Add(this.label28);
			this.gbAllgemein.Controls.Add(this.label30);
			this.gbAllgemein.Controls.Add(this.tbMinBetrag);
			this.gbAllgemein.Controls.Add(this.label31);
			this.gbAllgemein.Location = new System.Drawing.Point(8, 0);
			this.gbAllgemein.Name = "gbAllgemein";
			this.gbAllgemein.Size = new System.Drawing.Size(328, 240);
			this.gbAllgemein.TabIndex = 0;
			this.gbAllgemein.TabStop = false;
			this.gbAllgemein.Text = "Parameter";
			// 
			// tbZahlungsfrist
			// 
			this.tbZahlungsfrist.BackColor = System.Drawing.SystemColors.Window;
			this.tbZahlungsfrist.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbZahlungsfrist.Location = new System.Drawing.Point(216, 208);
			this.tbZahlungsfrist.MaxLength = 2;
			this.tbZahlungsfrist.MaxValue = 99;
			this.tbZahlungsfrist.MinValue = 0;
			this.tbZahlungsfrist.Name = "tbZahlungsfrist";
			this.tbZahlungsfrist.Size = new System.Drawing.Size(48, 21);
			this.tbZahlungsfrist.TabIndex = 7;
			// 
			// label32
			// 
			this.label32.Location = new System.Drawing.Point(10, 208);
			this.label32.Name = "label32";
			this.label32.Size = new System.Drawing.Size(160, 21);
			this.label32.TabIndex = 20;
			this.label32.Text = "Zahlungsfrist in Tagen";
			this.label32.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobMaxMahnSt
			// 
			this.cobMaxMahnSt.BackColor = System.Drawing.SystemColors.Window;
			this.cobMaxMahnSt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobMaxMahnSt.IsReadOnly = false;
			this.cobMaxMahnSt.Location = new System.Drawing.Point(216, 48);
			this.cobMaxMahnSt.MaxLength = 2;
			this.cobMaxMahnSt.Name = "cobMaxMahnSt";
			this.cobMaxMahnSt.Size = new System.Drawing.Size(48, 23);
			this.cobMaxMahnSt.Sorted = true;
			this.cobMaxMahnSt.TabIndex = 2;
			this.cobMaxMahnSt.Validated += new System.EventHandler(this.cobMaxMahnSt_Validated);
			// 
			// tbKulanz3
			// 
			this.tbKulanz3.BackColor = System.Drawing.SystemColors.Window;
			this.tbKulanz3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKulanz3.Location = new System.Drawing.Point(216, 144);
			this.tbKulanz3.MaxLength = 2;
			this.tbKulanz3.MaxValue = 99;
			this.tbKulanz3.MinValue = 0;
			this.tbKulanz3.Name = "tbKulanz3";
			this.tbKulanz3.Size = new System.Drawing.Size(48, 21);
			this.tbKulanz3.TabIndex = 5;
			// 
			// label35
			// 
			this.label35.Location = new System.Drawing.Point(10, 144);
			this.label35.Name = "label35";
			this.label35.Size = new System.Drawing.Size(160, 21);
			this.label35.TabIndex = 18;
			this.label35.Text = "Kulanztage 3.Mahnung";
			this.label35.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbKulanz2
			// 
			this.tbKulanz2.BackColor = System.Drawing.SystemColors.Window;
			this.tbKulanz2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKulanz2.Location = new System.Drawing.Point(216, 112);
			this.tbKulanz2.MaxLength = 2;
			this.tbKulanz2.MaxValue = 99;
			this.tbKulanz2.MinValue = 0;
			this.tbKulanz2.Name = "tbKulanz2";
			this.tbKulanz2.Size = new System.Drawing.Size(48, 21);
			this.tbKulanz2.TabIndex = 4;
			// 
			// label34
			// 
			this.label34.Location = new System.Drawing.Point(10, 112);
			this.label34.Name = "label34";
			this.label34.Size = new System.Drawing.Size(160, 21);
			this.label34.TabIndex = 16;
			this.label34.Text = "Kulanztage 2.Mahnung";
			this.label34.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbKulanz1
			// 
			this.tbKulanz1.BackColor = System.Drawing.SystemColors.Window;
			this.tbKulanz1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKulanz1.Location = new System.Drawing.Point(216, 80);
			this.tbKulanz1.MaxLength = 2;
			this.tbKulanz1.MaxValue = 99;
			this.tbKulanz1.MinValue = 0;
			this.tbKulanz1.Name = "tbKulanz1";
			this.tbKulanz1.Size = new System.Drawing.Size(48, 21);
			this.tbKulanz1.TabIndex = 3;
			// 
			// label33
			// 
			this.label33.Location = new System.Drawing.Point(10, 80);
			this.label33.Name = "label33";
			this.label33.Size = new System.Drawing.Size(160, 21);
			this.label33.TabIndex = 14;
			this.label33.Text = "Kulanztage 1.Mahnung";
			this.label33.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbRhythmus
			// 
			this.tbRhythmus.BackColor = System.Drawing.SystemColors.Window;
			this.tbRhythmus.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbRhythmus.Location = new System.Drawing.Point(216, 176);
			this.tbRhythmus.MaxLength = 2;
			this.tbRhythmus.MaxValue = 99;
			this.tbRhythmus.MinValue = 0;
			this.tbRhythmus.Name = "tbRhythmus";
			this.tbRhythmus.Size = new System.Drawing.Size(48, 21);
			this.tbRhythmus.TabIndex = 6;
			// 
			// label28
			// 
			this.label28.Location = new System.Drawing.Point(10, 176);
			this.label28.Name = "label28";
			this.label28.Size = new System.Drawing.Size(160, 21);
			this.label28.TabIndex = 12;
			this.label28.Text = "Mahnrhythmus in Tagen";
			this.label28.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label30
			// 
			this.label30.Location = new System.Drawing.Point(10, 48);
			this.label30.Name = "label30";
			this.label30.Size = new System.Drawing.Size(160, 21);
			this.label30.TabIndex = 9;
			this.label30.Text = "Höchste Mahnstufe";
			this.label30.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbMinBetrag
			// 
			this.tbMinBetrag.BackColor = System.Drawing.SystemColors.Window;
			this.tbMinBetrag.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbMinBetrag.Location = new System.Drawing.Point(216, 16);
			this.tbMinBetrag.MaxValue = new decimal(new int[] {
            999999999,
            0,
            0,
            0});
			this.tbMinBetrag.MinValue = new decimal(new int[] {
            999999999,
            0,
            0,
            -2147483648});
			this.tbMinBetrag.Name = "tbMinBetrag";
			this.tbMinBetrag.Size = new System.Drawing.Size(96, 21);
			this.tbMinBetrag.TabIndex = 1;
			this.tbMinBetrag.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// label31
			// 
			this.label31.Location = new System.Drawing.Point(10, 16);
			this.label31.Name = "label31";
			this.label31.Size = new System.Drawing.Size(160, 21);
			this.label31.TabIndex = 6;
			this.label31.Text = "Mahnmindestbetrag in EUR";
			this.label31.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buNummern
			// 
			this.buNummern.Name = "buNummern";
			this.buNummern.Text = "Nummernkreis";
			// 
			// imageList2
			// 
			this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer) (resources.GetObject("imageList2.ImageStream")));
			this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList2.Images.SetKeyName(0, "");
			// 
			// FiBuEinrichtungDialog
			// 
			this.ClientSize = new System.Drawing.Size(736, 646);
			this.Controls.Add(this.tcFormular);
			this.Icon = ((System.Drawing.Icon) (resources.GetObject("$this.Icon")));
			this.Name = "FiBuEinrichtungDialog";
			this.Text = "FiBu - Einrichtung";
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.Controls.SetChildIndex(this.tcFormular, 0);
			this.tcFormular.ResumeLayout(false);
			this.tpAllgemein.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.tpSKR.ResumeLayout(false);
			this.groupBox5.ResumeLayout(false);
			this.groupBox5.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.tpMahnwesen.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.gbArchivierung.ResumeLayout(false);
			this.gbÜbersetzung.ResumeLayout(false);
			this.gbMahntexte.ResumeLayout(false);
			this.gbMahntexte.PerformLayout();
			this.gbGebühr.ResumeLayout(false);
			this.gbGebühr.PerformLayout();
			this.gbAllgemein.ResumeLayout(false);
			this.gbAllgemein.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion


		/// <summary>
		/// Steuerung der Menü
		/// </summary>
		protected override void OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
		{
			// The base class handles the standard buttons first.
			base.OnToolbarButtonClick (e);

			// The number extension runs only after Speichern succeeds. Failed validation therefore
			// stops it.
			if (e.Button == buNummern && Speichern())
			{
				NummernkreisErweiterung();
			}
		}

		#region Ereignisse
		private void cobSKR_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// During loading, the index is only remembered as the accepted one, so filling the
			// mask never starts a chart switch.
			if (isLoading)
			{
				ltzSKR = cobSKR.SelectedIndex;
				return;
			}			
			UmstellungSKR();		
		}

		/// <summary>
		/// Validierung der Eingabe der Mahnstufe
		/// </summary>
		private void cobMaxMahnSt_Leave(object sender, System.EventArgs e)
		{
			try
			{
				if (int.Parse(cobMaxMahnSt.Text) <= 10)
				{
					mahnStufeMax = new MahnStufe(user,int.Parse(cobMaxMahnSt.Text));
				}
				else
				{
					ZephirEvents.Notification("Eingegebene Mahnstufe ist nicht zulässig!".Translate());
					cobMaxMahnSt.Text = fibuParameter.MaxMahnStufe.ToString();
				}
			}
			catch (FormatException)
			{
				ZephirEvents.Notification("Eingabe hat das falsche Format!".Translate());
				cobMaxMahnSt.Focus();
			}
		    ComboBoxUpdate();
		}


		/// <summary>
		/// Validierung der Eingabe Zinssatzberechnung ab Mahnstufe
		/// </summary>
		private void cobZinsMahnSt_Leave(object sender, System.EventArgs e)
		{
			try
			{				
				fibuParameter.MahnStufeZinsen = new MahnStufe(user,int.Parse(cobZinsMahnSt.Text));
				tbZinssatz.Value = fibuParameter.MahnStufeZinsen.Zinssatz;
			}
			catch (FormatException)
			{
				ZephirEvents.Notification("Eingabe hat das falsche Format!".Translate());
				cobZinsMahnSt.Focus();
			}
		    ComboBoxUpdate();
		}

		/// <summary>
		/// aktuelle Mahnstufe Texte speichern 
		/// </summary>
		private void tabSprachen_Leave(object sender, System.EventArgs e)
		{
			// In edit mode, leaving the text tab saves the shown stage's texts at once,
			// independent of the main save.
			if (editiermodus)
				tabSprachen.Speichern();
		}


		/// <summary>
		/// Aktualisiert anhand der aktuellen Mahnstufenziffer den anzuzeigenden
		/// Text
		/// </summary>
		private void cobMahnstufe_TextChanged(object sender, System.EventArgs e)
		{
			// Typing a stage number in edit mode is handled like picking one from the list.
			if (editiermodus)
				cobMahnStufe_SelectedIndexChanged( sender, e); 

		}
		/// <summary>
		/// Bezeichnung der bisherigen Mahnstufe speichern und Texte der gewählten Mahnstufe laden
		/// </summary>
		private void cobMahnStufe_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The stage shown is not loaded again when the refilled stage box selects it again
			// (ComboBoxUpdate on the checks of Speichern): its typed label would be lost.
			if (!cobMahnStufe.Text.Equals("") && (aktMahnStufe == null || aktMahnStufe.MahnStufeNr.ToString() != cobMahnStufe.Text))
			{
				try
				{
					// The stage may be at most 10.
					if (int.Parse(cobMahnStufe.Text) <= 10)
					{
						// Outside loading, the previous stage keeps the label typed for it before
						// the dialog switches to another stage.
						if(!isLoading)
						{
							aktMahnStufe.Bezeichnung = tbBezeichnung.Text;
							aktMahnStufe.Save();
						}
						// Loads the chosen stage from its number and shows its texts.
						aktMahnStufe = new MahnStufe(user, int.Parse(cobMahnStufe.Text));
						TexteLaden(aktMahnStufe);
					}
					else
					{
						ZephirEvents.Notification("Eingegebene Mahnstufe ist nicht zulässig!".Translate());
						// A number above 10 is reported and the box falls back to the current
						// stage. That fallback matches aktMahnStufe, so the handler raised again
						// does nothing.
						cobMahnStufe.Text = aktMahnStufe.MahnStufeNr.ToString();
					}
				}
				catch (FormatException)
				{
					ZephirEvents.Notification("Eingabe hat das falsche Format!".Translate());
					cobMahnStufe.Focus();
				}
			}
		}


		/// <summary>
		/// Validierung der Eingabe Stufe für Zinssatzberechnung
		/// </summary>
		private void cobZinsMahnSt_Validated(object sender, System.EventArgs e)
		{
			try
			{
				// The interest stage may not exceed the highest stage. For example, with a highest
				// stage of 3, entering 4 is reported and the stored value comes back.
				if (int.Parse(cobZinsMahnSt.Text) <= int.Parse(cobMaxMahnSt.Text))
				{
					fibuParameter.MahnStufeZinsen = new MahnStufe(user,int.Parse(cobZinsMahnSt.Text));
				}
				else
				{
					ZephirEvents.Notification("Eingegebene Mahnstufe ist nicht zulässig!".Translate());
					// The interest-stage box is reset to the stored value.
					cobZinsMahnSt.Text = fibuParameter.ZinsenMahnStufe.ToString();
				}
			}
			catch (FormatException)
			{
				ZephirEvents.Notification("Eingabe hat das falsche Format!".Translate());
				cobZinsMahnSt.Focus();
			}
		    // The stage combos are refilled after every check, whether it succeeded or not.
		    ComboBoxUpdate();
		}

		
	
		/// <summary>
		/// Validierung der Eingabe Mahnungsstufen 
		/// </summary>
		private void cobMaxMahnSt_Validated(object sender, System.EventArgs e)
		{
			try
			{
				// Accepts a highest stage of up to 10. Larger values fall back to the stored
				// value, and text that is not a number keeps focus in the box.
				if (int.Parse(cobMaxMahnSt.Text) <= 10)
				{
					mahnStufeMax = new MahnStufe(user,int.Parse(cobMaxMahnSt.Text));
				}
				else
				{
					ZephirEvents.Notification("Eingegebene Mahnstufe ist nicht zulässig!".Translate());
					cobMaxMahnSt.Text = fibuParameter.MaxMahnStufe.ToString();
				}
			}
			catch (FormatException)
			{
				ZephirEvents.Notification("Eingabe hat das falsche Format!".Translate());
				cobMaxMahnSt.Focus();
			}
		    ComboBoxUpdate();
		}

		private void dateBeginn_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
            try
            {
                // The booking checks run only when the user edits, not while the mask is being
                // filled.
                if (!isLoading && editiermodus)
                {
                    DateTime date = dateEnde.Value;
                    // Marks the begin date as changed. The flag is cleared below when the value
                    // ends up equal to the stored one.
                    fibuParameter.DateBeginnJahrGeändert = true;
                    // For a client with bookings, the begin may change only if the end date lies
                    // in the current period's month and year. Otherwise the stored begin is
                    // restored.
                    if (fibuParameter.MandantBebucht && dateBeginn.Value != fibuParameter.DateBeginnJahr && aktPeriode != null)
                    {
                        //wenn nicht in der gleichen Peride geändert wird nicht zulässig
                        if (aktPeriode.Jahr != date.Year || aktPeriode.Monat != date.Month)
                        {
                            MessageBox
                                .Show("Der Mandant ist bebucht.\nEine Änderung des Datums ist nicht möglich!".Translate(), "Achtung".Translate(), MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
                            dateBeginn.Value = fibuParameter.DateBeginnJahr;
                        }
                    }
                }
                if (dateBeginn.Value == fibuParameter.DateBeginnJahr)
                    fibuParameter.DateBeginnJahrGeändert = false;
                // Subtracts the span from DateTime.MinValue to the begin date from the end date.
                // For example, 2023-01-01 to 2023-06-30 gives 0001-06-30, so Year 1 and Month 6
                // tick the short-year box. An end before the begin throws and is ignored.
                DateTime difference = dateEnde.Value.Subtract(dateBeginn.Value - DateTime.MinValue);
                cbRumpf.Checked = difference.Year == 1 && difference.Month < 12;
            }
            catch (Exception)
            {
                
                // ignore
            }
            
		}


		private void dateEnde_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
            try
            {
                if (!isLoading && editiermodus)
                {
                    // For a client with bookings, the end may not be moved before the current
                    // period. For example, with the period at March 2013 an end in February 2013
                    // is refused, while August 2013 passes.
                    DateTime date = dateEnde.Value;
                    //wenn Mandant bebucht dann darf aktuelles Endedatum nur in der
                    //aktuellen Buchperiode verändert werden und nicht außerhalb
                    //also von März 2013 auf August 2013 erlaubt
                    // von März 2013 auf April 2015 nicht erlaubt
                    if (fibuParameter.MandantBebucht && dateEnde.Value != fibuParameter.DateEndeJahr && aktPeriode != null &&
                        (aktPeriode.Jahr > date.Year || (aktPeriode.Jahr == date.Year && aktPeriode.Monat > date.Month)))
                    {
                        MessageBox
                            .Show("Die aktuelle Buchungsperiode liegt außerhalb des Geschäftsjahres".Translate(), "Achtung".Translate(), MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
                        dateEnde.Value = fibuParameter.DateEndeJahr;
                        return;
                    }
                    // If the new end falls in the current period and the next period already has
                    // bookings, the stored end is restored.
                    BuchungPeriode nextPeriode = new BuchungPeriode(Benutzerverwaltung.User.Current, BPStatus.Folgeperiode);
                    // Without a current period this check is skipped.
                    if (aktPeriode != null && date.Month == aktPeriode.Monat && date.Year == aktPeriode.Jahr && nextPeriode != null && nextPeriode.PeriodeBebucht)
                    {
                        MessageBox
                            .Show("Die Folgeperiode ist bebucht.\nÄnderung des Datums ist nicht möglich!".Translate(), "Achtung".Translate(), MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
                        dateEnde.Value = fibuParameter.DateEndeJahr;
                        return;
                    }
                    //Wenn ein neues Endedatum gesetzt wurde, wird es auf den letzten Tag des Monats gesetzt.
                    if (editiermodus)
                    {
                        // Moves a changed end date to the month's last day. For example,
                        // 2023-06-10 becomes 2023-06-30.
                        if (date != fibuParameter.DateEndeJahr || dateBeginn.Value != fibuParameter.DateBeginnJahr)
                            dateEnde.Value = new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month));
                    }
                }
                // Same short-year test as in dateBeginn_Validating, run on the possibly adjusted
                // end date.
                DateTime duration = dateEnde.Value.Subtract(dateBeginn.Value - DateTime.MinValue);
                cbRumpf.Checked = duration.Year == 1 && duration.Month < 12;
            }
            catch (Exception)
            {

                // ignore
            }
            
        }

		#endregion


		private void buArchiv_Click(object sender, System.EventArgs e)
		{
			if (fibuParameter != null && fibuParameter != null)
			{
				// The radio button picks the direction: archive, or restore from the archive. The
				// dunning-date range limits which reminders are affected, and the returned count
				// is reported.
				int anzahl = fibuParameter.Mahnwesen.ArchiviereMahnungen(rbArchivTrue.Checked, dateAbschlussVon.ZephirValue, dateAbschlussBis.ZephirValue);
				if (rbArchivTrue.Checked)
				{
					MessageBox.Show("{0} Mahnung(en) archiviert.".Translate(anzahl));
				}
				else
				{
					MessageBox.Show("{0} Mahnung(en) aus dem Archiv geholt.".Translate(anzahl));
				}
			}
		}
	}
}
