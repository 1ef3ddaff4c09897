/*
 * Shows and edits one fixed asset (Anlagengut) at a time, picked from a search panel and spread
 * over several tabs. The constructor builds the controls, fills the lookup lists and column types,
 * and starts the search. MaskenLaden copies the current record into the tabs: normally only into
 * the selected tab, but into all of them while bearbeiten is set. Neu, Bearbeiten and Kopieren
 * replace or unlock aktAnlagengut, set bearbeiten and reload the mask, so they depend on that
 * field and on the edit-mode flags staying in step.
 */
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.BaseControls;
using System;
using WindowsControlLibrary.Misc;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using FiBuModul.Base;
using CallaTia;
using DatabaseLibrary;
using AnlagenBuchhaltung.Abschreibungsplan;
using AnlagenBuchhaltung.AnlagenGüter;
using AnlagenBuchhaltung.AbuEinrichtung;
using GeschäftspartnerModul;
using PersonalModul;
using FiBuModul;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Dokumentenverwaltung;
using LieferantenModul;
using Unternehmensstruktur;

namespace AnlagenBuchhaltung
{
	/// <summary>
	/// Zusammenfassung für AnlagengutForm.
	/// </summary>
	public partial class AnlagenGutForm : ZephirBaseForm
	{
		/// <summary>
		/// Record currently shown in the mask; when null, MaskenLaden loads an empty mask and
		/// clears the depreciation graphic instead of reading any fields.
		/// </summary>
		private Anlagengut aktAnlagengut = null;
		/// <summary>
		/// True only around the InsertNewItem call in Neu and Kopieren, and reset right after it,
		/// so it marks just the moment the new row enters the list.
		/// </summary>
		private bool inserting = false;
		/// <summary>
		/// While true, MaskenLaden fills every tab instead of only the selected one; Neu sets it
		/// directly and Kopieren sets it through Bearbeiten.
		/// </summary>
		private bool bearbeiten = false;
		/// <summary>
		/// Set to true after MaskenLaden has run in Neu and Bearbeiten.
		/// </summary>
		private bool geladen = false;
		/// <summary>
		/// Set after the notification dialog has appeared once. From then on ShowNotifications
		/// returns early, and nothing in this form sets it back to false.
		/// </summary>
		private bool supressNotifyWin = false;

		private System.ComponentModel.IContainer components;
		private ContextMenu cmDrucken;
		private MenuItem miDruckenListe;
		private MenuItem miDruckenDatensatz;
		private LieferantenPicker ucLieferant;
		private ZephirLabel label8;
		private TabPage tabKalkulatorisch;
		private GroupBox groupBox1;
		private IntegerTextBox tbNutzungsdauerKalkul;
		private ZephirLabel label7;
		private DecimalTextBox tbSchrottwert;
		private ZephirLabel label6;
		private DecimalTextBox tbWBW;
		private ZephirLabel label2;
		private ZephirLabel label9;
		private ZephirButton zephirButton1;
		private FocusableGroupBox gbAkVeränderungen;
		private EditableListView lvAKVeränderungen;
		private ColumnHeader chDatum;
		private ColumnHeader chBezeichnNAK;
		private ColumnHeader chArtAkVeraenderung;
		private ColumnHeader chEinkaufspreisHK;
		private ColumnHeader chBelegNr;
		private ZephirLabel label10;
		private ZephirTextBox tbSeriennummer;
		private ZephirLabel label11;
		private AnlagenGutSuchPanel ucSuchPanel;	
		private TabPage tabAllgemein;
		private TabPage tabAbschreibung;
		private TabPage tabSonderabschr;
		private TabPage tabFaktura;
		private ZephirTextBox tbBelegNr;
		private ZephirLabel laBelegNr;
		private ZephirLabel laKaufdatum;
		private ZephirLabel laANK;
		private ZephirLabel laVerkaufspreis;
		private ZephirLabel laEinkaufspreis;
		private ZephirLabel laVerkaufsdatum;
		private ZephirLabel laHersteller;
		private ZephirLabel laPreisnachlass;
		private ZephirLabel label1;
		private GroupBox gbStammdaten;
		private ZephirLabel laNutzer;
		private ZephirLabel laKategorie;
		private ZephirLabel laKonto;
		private ZephirLabel laBemerkung;
		private ZephirLabel laStandort;
		private ZephirLabel laBezeichnung;
		private ZephirLabel laInventarNr;
		private ZephirTextBox tbBemerkung;
		private ZephirTextBox tbBezeichnung;
		private ZephirTextBox tbInventarNr;
		private GroupBox gbKaufdaten;
		private FocusableGroupBox gbAbschr;
		private ZephirDatePicker DateKaufdatum;
		private ZephirDatePicker DateVerkaufsdatum;
		private EditableComboBox cobKategorie;
		private ZephirTabControl tcFormular;
		private DecimalTextBox tbEinkaufspreis;
		private DecimalTextBox tbANK;
		private DecimalTextBox tbVerkaufspreis;
		private ToolBarButton buBuchen;
		private TabPage tabDokumente;
		private DecimalTextBox tbPreisnachlassProzent;
		private DecimalTextBox tbPreisnachlassBetrag;
		private ZephirLabel label3;
		private ZephirLabel laGWG;
		private PictureHolder foto;
		private FocusableGroupBox gbDokumente;
		private DocControl docControl1;
		private ToolBarButton buAnlagespiegel;
		private FocusableGroupBox gbBestandteile;
		private ZephirListView lvBestandteile;
		private ColumnHeader chBezeichnung2;
		private ColumnHeader chHersteller2;
		private ColumnHeader chKaufdatum2;
		private ColumnHeader chEinkaufspreis2;
		private ColumnHeader chVerkaufsdatum2;
		private ColumnHeader chVerkaufspreis2;
		private EditableListView lvAbZuschreibung;
		private ColumnHeader chArtAbZu;
		private ColumnHeader chDatumAbZu;
		private ColumnHeader chBetragAbZu;
		private ColumnHeader chGrund;
		private ZephirComboBox cobNutzer;
		private GeschäftspartnerPicker ucGeschäftspartner;
		private LeiharbeiterPicker ucLeiharbeiter;
		private PersonalPicker ucPersonal;
		private UserPicker ucBenutzer;
		private ZephirRadioButton raGrafisch;
		private ZephirRadioButton raTabellarisch;
		private GroupBox gbAbschrPlanDarst;
		private EditableComboBox cobRaum;
		private ZephirLabel label4;
		private SachKontoPicker ucAnlagenkonto;
		private GroupBox gbAbschreibung;
		private DecimalTextBox tbAK;
		private ZephirDatePicker dateAbschrDatum;
		private ZephirLabel laAbschrDatum;
		private ZephirLabel laAK;
		private DecimalTextBox tbLeistungJahr;
		private DecimalTextBox tbGesamtleistung;
		private ZephirLabel laLeistungJahr;
		private ZephirLabel laGesamtleistung;
		private ZephirLabel laAfaSatz;
		private ZephirRadioButton raLinear;
		private ZephirRadioButton raDegressiv;
		private ZephirRadioButton raLeistung;
		private ZephirLabel laAbschrMethode1;
		private ZephirCheckBox cbRWRedBemessung;
		private DecimalTextBox tbErinnerungsRestwert;
		private ZephirLabel laErinnerungsRestwert;
		private SachKontoPicker ucAbschreibungskonto;
		private ZephirLabel laAbschrKonto;
		private IntegerTextBox tbNutzungsd;
		private ZephirLabel laNutzungsd;
		private ZephirButton buAfA_Tabelle;
		private BereichePicker bereichePicker1;
		private ZephirLabel label5;
		private ArbeitplatzPicker ucArbeitsplatz;
		private ZephirDatePicker dateFertiggestellt;
		private ZephirDatePicker dateBegonnen;
		private ZephirLabel laBegonnen;
		private GroupBox gbAbschrPlan;
		private GrafikAbschreibung grafikAbschreibung;
		private AbschreibungsplanControl ucAbschreibungsplan;
		private ZephirSplitter splNotizenUndDokumente;
		private GroupBox gbText;
		private ZephirTextBox tbNotizen;
		private MenuItem miAbschreibungsplanJ;
		private MenuItem miAbschreibungsplanM;
		private Panel paAbschreibungsmethode;
		private DecimalTextBox tbAfaSatzLinear;
		private Panel paLeistung;
		private ZephirLabel zephirLabel1;
		private DecimalTextBox tbAfaSatzDegressiv;
		private ZephirLabel zephirLabel2;
		private Panel paAfaSätze;
		private ZephirRadioButton raKeineAbschreibung;
		private ZephirRadioButton raSofortabschreibungGWG;
		private ZephirLabel zephirLabel3;
		private IntegerTextBox tbWechselJahr;
		private ZephirLabel laFertiggestellt;
		private ToolBarButton buBerichte;
		private System.Windows.Forms.ContextMenu cmBerichte;
		private MenuItem miVerschrottungsliste;
		private ZephirRadioButton raGWGseit2008;
		private ZephirLabel laAbschrMethode2;
		private bool preisnachlassTextBoxUpdating = false;
		private MenuItem miZugänge;
		private MenuItem miVerschrottungsprotokoll;

		#region Suordnen - Erstellen einer Anlagengut form
		/// <summary>
		/// Passes on with no search mode and an empty preselection number.
		/// </summary>
		public AnlagenGutForm(User user) : this(user, false, "")
		{ }

		public AnlagenGutForm(User user, bool suche) : this(user, suche, "")
		{ }

		/// <summary>
		/// InitializeComponent must run first, because InitZephirBaseClass and InitForm both use
		/// the controls it creates.
		/// </summary>
		public AnlagenGutForm(User user, bool suche, string nummer) : base(user, LizenzTyp.AnlagenVerwaltung, "2B")
		{
			InitializeComponent();
			InitZephirBaseClass(ucSuchPanel, tcFormular, suche);

			this.user = user;
			InitForm();
			// The NutzerTyp values are the combo items, so TabAllgemeinLaden can assign
			// aktAnlagengut.NutzerTyp directly as SelectedItem.
			cobNutzer.Items.AddRange(NutzerTyp.GetValues());
			cobRaum.SetContent("aBezeichnung", User.Current.Datenbankverbindung, "Raum", "RaumID", "aBezeichnung");

			DocPfad docPath = new DocPfad(user);
			docControl1.Initialize("anlagengutdokumente", 1, docPath.Anlagengut);

			// The form starts read-only; the override below also protects the account pickers and
			// computed fields.
			Editiermodus(false);
			
			buDrucken.Visible = true;
			buAnlagespiegel.Visible = true;
			//Rest für Nutzer wird ohnehin erst bei Klick auf Tandort angezeigt
			ucGeschäftspartner.Visible = false;
			ucBenutzer.Visible = false;
			ucPersonal.Visible = false;
			ucLeiharbeiter.Visible = false;

			// The number given to the constructor is passed to the search panel before the search
			// starts.
			ucSuchPanel.VorauswahlSetzen(nummer);
			ucSuchPanel.SucheBeginnen();
			
			ucLieferant.Typ = LieferantenTyp.Lieferant;

			// Each type array must match the number and order of its list's columns. For example,
			// the parts list has six headers, which become Text, Text, DateTime, Money, DateTime,
			// Money.
			lvBestandteile.SetColumnTypes(new ZephirColumnTypes[]{ZephirColumnTypes.Text,ZephirColumnTypes.Text,ZephirColumnTypes.DateTime,ZephirColumnTypes.Money,ZephirColumnTypes.DateTime,ZephirColumnTypes.Money});
			lvAKVeränderungen.SetColumnTypes(new ZephirColumnTypes[]{ZephirColumnTypes.DateTime,ZephirColumnTypes.Text,ZephirColumnTypes.Text,ZephirColumnTypes.Money,ZephirColumnTypes.Text});
			lvAbZuschreibung.SetColumnTypes(new ZephirColumnTypes[]{ZephirColumnTypes.DateTime,ZephirColumnTypes.Text,ZephirColumnTypes.Money,ZephirColumnTypes.Text});

			// The parts list is sorted by its third column, typed DateTime; the two change lists
			// are sorted by their first, date-typed column.
			this.lvBestandteile.SortBy(2,true);
			this.lvAbZuschreibung.SortBy(0,true);
			this.lvAKVeränderungen.SortBy(0,true);
		}

		#endregion
		#region Initialisierung der Masken

		/// <summary>
		/// Read-only view of aktAnlagengut; TabAbschreibungLaden and TabDokumenteLaden read the
		/// record through it.
		/// </summary>
		public Anlagengut AktAnlagengut
		{
			get { return aktAnlagengut; }
		}

		/// <summary>
		/// Objektvariablen wieder auf Ausgangslage setzen und Datenbankabfrage starten
		/// </summary>
		private void InitForm()
		{
			// dbConn must be assigned before the category combo is filled, because SetContent
			// queries through it.
			ucAbschreibungskonto.User = User.Current;
			dbConn = User.Current.Datenbankverbindung;
			// The where clause leaves out the category row whose key is 1.
			cobKategorie.SetContent("Kategorie", dbConn, "AnlagenKategorien", "KategorieID", "aKategorieName", "where KategorieID <>" + 1);

			LeereMaskeLaden(tcFormular);

			// Change handlers are installed on the whole tab control and then removed from
			// tabAbschreibung again. This order is required, because reversing it would leave that
			// tab tracked; instead, TabAbschreibungLaden reports its changes itself.
			ChangedHandlerInstallieren(tcFormular);
			ChangedHandlerDeinstallieren(tabAbschreibung);

			// InitForm runs once from the constructor, so these list handlers are attached only
			// once.
			ucSuchPanel.AnlageGutListView.SelectedIndexChanged += new EventHandler(this.AnlageGutListView_SelectedIndexChanged);
			ucSuchPanel.AnlageGutListView.ItemActivate += new EventHandler(AnlageGutListView_ItemActivate);
			
			ButtonStart();
			
			laGWG.Text = Sprachtools.Translate("");
		}
		#region Editfunktionen
		/// <summary>
		/// Rebuilds the toolbar in a fixed order and enables only the buttons that need no selected
		/// record; the record-specific buttons stay disabled here.
		/// </summary>
		private void ButtonStart()
		{

			toolBar.Buttons.Clear();
			toolBar.Buttons.AddRange(new ToolBarButton[] {	
															 buNeu,
															 buBearbeiten,
															 buKopieren,
															 buSpeichern,
															 buVerwerfen,
															 buLöschen,
															 buBuchen,
															 buAnlagespiegel,
															 buBerichte,
															 buDrucken,
															 buHilfe,
															 buBeenden});
			buNeu.Enabled = true;
			buBearbeiten.Enabled = false;
			buKopieren.Enabled = false;
			buSpeichern.Enabled = false;
			buVerwerfen.Enabled = false;
			buLöschen.Enabled = false;
			buBuchen.Enabled = false;
			buAnlagespiegel.Enabled = true;
			buBerichte.Enabled = true;
			buHilfe.Enabled = true;
			buBeenden.Enabled = true;
		}

		#endregion
		/// <summary>
		/// MaskenLaden calls this on every load, whichever tab is selected.
		/// </summary>
		private void TabKalkulatorischLaden()
		{
			tbWBW.Value = aktAnlagengut.Wiederbeschaffungswert;
			tbSchrottwert.Value = aktAnlagengut.Schrottwert;
			tbNutzungsdauerKalkul.Value = aktAnlagengut.NutzungsdauerKalkulatorisch;
		}

		private void TabAbschreibungLaden()
		{
			// The end date is saved before the plan loads, because loading the plan can overwrite
			// aktAnlagengut.EndeAbschreibung and the comparison below needs the earlier value.
			DateTime endeAbschr = aktAnlagengut.EndeAbschreibung;

			ucAbschreibungsplan.Laden(AktAnlagengut);
			// The graphic is refreshed only while the graphical display is chosen.
			if (raGrafisch.Checked)
				AfAGrafikAktualisieren();

			// Wenn hier die Werte überrschrieben wurden muss das als Änderung gelten
			// damit der Benutzer die gespeicherten Werte kriegt
			if (aktAnlagengut.EndeAbschreibung != endeAbschr)
				DatensatzWurdeVerändert();

			ShowNotifications();
		}

		private void ShowNotifications()
		{
			if (supressNotifyWin)
				return;

			// Messages are joined with CRLF after each one, so "A" and "B" become "A\r\nB\r\n".
			// The dialog appears only when at least one message exists, and the using block
			// disposes it.
			ArrayList notifications = AbschreibungsplanListe.Notifications();
			if (notifications.Count > 0)
			{
				string notification = "";
				foreach (string s in notifications)
					notification += s + "\r\n";

				using (EventLogWindow notificationWindow = new EventLogWindow(notification))
				{
					notificationWindow.ShowDialog(this);
				}

				// wenn der User Absichtlich die Abschreibung über die Vorgabewerte gesetzt hät, soll ab hier
				// das Fenster nicht mehr angezeigt werden
				supressNotifyWin = true;
			}
		}

		private void TabAllgemeinLaden()
		{
			tbBezeichnung.Text = aktAnlagengut.Bezeichnung;
			tbInventarNr.Text = aktAnlagengut.InventarNr;
			// With no category, SelectedIndex -1 clears the combo so it doesn't keep the previous
			// record's value.
			if (aktAnlagengut.Kategorie != null)
				cobKategorie.SetSelectedValueDBKey(aktAnlagengut.Kategorie.ID);
			else
				cobKategorie.SelectedIndex = -1;

			tbBemerkung.Text = aktAnlagengut.Bemerkung;
			foto.ImageData = aktAnlagengut.ImageData;

			bereichePicker1.BereichsID = aktAnlagengut.StandortID;
			ucArbeitsplatz.DatensatzID = aktAnlagengut.ArbeitsplatzID;
			cobRaum.Text = aktAnlagengut.Raum;

			cobNutzer.SelectedItem = aktAnlagengut.NutzerTyp;
			tbSeriennummer.Text = aktAnlagengut.Seriennummer;

			// Only the picker that matches NutzerTyp receives NutzerID; pickers for the other user
			// types are left as they were.
			if ( aktAnlagengut.NutzerTyp == NutzerTyp.Geschäftspartner)
				ucGeschäftspartner.DatensatzID = aktAnlagengut.NutzerID;
			else if ( aktAnlagengut.NutzerTyp == NutzerTyp.Benutzer)
				ucBenutzer.UserID = aktAnlagengut.NutzerID;
			else if ( aktAnlagengut.NutzerTyp == NutzerTyp.Personal)
				ucPersonal.PersID = aktAnlagengut.NutzerID;
			else if ( aktAnlagengut.NutzerTyp == NutzerTyp.Fremdpersonal)
				ucLeiharbeiter.LeihArbID = aktAnlagengut.NutzerID;
		}

		private void TabFakturaLaden()
		{
			tbEinkaufspreis.Value = aktAnlagengut.Einkaufspreis;
			tbVerkaufspreis.Value = aktAnlagengut.Verkaufspreis;

			this.ucLieferant.Lieferant = aktAnlagengut.Lieferant;
			this.tbBelegNr.Text = aktAnlagengut.BelegNr;

			// With a purchase date, the construction-period fields are hidden. Without one, they
			// are shown, and a date on 1/1/0001 (DateTime.MinValue's date) is displayed as empty.
			if (aktAnlagengut.DateKaufdatum != null)
			{
				laBegonnen.Visible = dateBegonnen.Visible = laFertiggestellt.Visible = dateFertiggestellt.Visible = false;
				DateKaufdatum.ZephirValue = aktAnlagengut.DateKaufdatum;
			}
			else
			{
				laBegonnen.Visible = dateBegonnen.Visible = laFertiggestellt.Visible = dateFertiggestellt.Visible = true;
				dateBegonnen.ZephirValue = (aktAnlagengut.DateBaubeginn == null || aktAnlagengut.DateBaubeginn.Date == new DateTime(1,1,1)) ? null : aktAnlagengut.DateBaubeginn;
				dateFertiggestellt.ZephirValue = (aktAnlagengut.DateBauende == null || aktAnlagengut.DateBauende.Date == new DateTime(1,1,1)) ? null : aktAnlagengut.DateBauende;
			}

			DateVerkaufsdatum.ZephirValue = aktAnlagengut.DateVerkaufsdatum;
			tbANK.Value = aktAnlagengut.Anschaffungsnebenkosten;
			tbNutzungsd.Value = aktAnlagengut.Nutzungsdauer;
			tbPreisnachlassBetrag.Value = aktAnlagengut.Preisnachlass;
			tbLeistungJahr.Value = aktAnlagengut.LeistungImJahr;
			tbGesamtleistung.Value = aktAnlagengut.Gesamtleistung;

			tbErinnerungsRestwert.Value = aktAnlagengut.Restwert;
			tbNutzungsd.Value = aktAnlagengut.Nutzungsdauer;
			// The field shows the sum of the two computed amounts; for example, acquisition costs
			// of 1000 plus changes of 200 display as 1200.
			tbAK.Value = aktAnlagengut.AnschaffungskostenBerechnen() + AHKÄnderungBerechnen();
			if (aktAnlagengut.DateKaufdatum != null && aktAnlagengut.DateBauende == null)
				DateKaufdatum.ZephirValue = aktAnlagengut.DateKaufdatum;

			dateAbschrDatum.ZephirValue = aktAnlagengut.BeginnAbschreibung;

			// A method that matches none of these branches leaves all the radio buttons as they
			// were.
			AbschreibungsMethode methode = aktAnlagengut.AbschreibungsMethode;
			if (methode == AbschreibungsMethode.linear)
				raLinear.Checked = true;
			else if (methode == AbschreibungsMethode.degressiv)
				raDegressiv.Checked = true;
			else if (methode == AbschreibungsMethode.nachLeistung)
				raLeistung.Checked = true;
			else if (methode == AbschreibungsMethode.keineAbschreibung)
				raKeineAbschreibung.Checked = true;
			else if (methode == AbschreibungsMethode.SofortabschreibungGWG)
				raSofortabschreibungGWG.Checked = true;
			else if (methode == AbschreibungsMethode.AbschreibungGWGseit2008)
				raGWGseit2008.Checked = true;

			AfaSatz_Bestimmen();
			tbWechselJahr.Value = aktAnlagengut.WechseljahrDegNachLin;
		}

		private void TabDokumenteLaden()
		{
			// Documents are activated only for a record that isn't new, using its ID both as the
			// key and as the string label.
			if( ! aktAnlagengut.IsNew)
			{	
				docControl1.Activate(aktAnlagengut.ID, aktAnlagengut.ID.ToString());
			}

			tbNotizen.Text = AktAnlagengut.Notizen;
		}
		#endregion Initialisierung der Masken

		/// <summary>
		/// Maske mit dem aktuell selektierten Datensatz in der Liste laden
		/// </summary>
		protected override void MaskenLaden()
		{
			if(aktAnlagengut == null)
			{
				LeereMaskeLaden(tcFormular);
				grafikAbschreibung.Init(null);
				return;
			}

			isLoading = true;

			if(tcFormular.SelectedTab == tabAllgemein || bearbeiten)
			{
				TabAllgemeinLaden();
			}

			if (tcFormular.SelectedTab == tabFaktura || bearbeiten)
			{
				TabFakturaLaden();
			}

			if(tcFormular.SelectedTab == tabAbschreibung || bearbeiten)
			{
				TabAbschreibungLaden();

				// The depreciation tab is made editable only when it is the visible tab, not when
				// it is loaded because bearbeiten is set.
				if (tcFormular.SelectedTab==tabAbschreibung)
					SetEditable(tabAbschreibung, true);			
			}

			TabKalkulatorischLaden();

			Update_lvAnlageTeile();
			Update_lvAKVeränderungen();
			Update_lvAbZuschreibungen();

			if(tcFormular.SelectedTab == tabDokumente || bearbeiten)
			{
				TabDokumenteLaden();
			}			
			cobKategorie_SelectedIndexChanged(this,EventArgs.Empty);
			isLoading = false;
		}

		/// <summary>
		/// schaltet die Eingabefelder in den Editiermodus
		/// bzw. zurück in den Lesezugriff
		/// </summary>
		/// <param name="editable"></param>
		protected override void Editiermodus(bool editable)
		{
			base.Editiermodus(editable);
			
			ucAbschreibungskonto.Protected = true;
			ucAnlagenkonto.Protected = true;
			tbAK.Protected = true;
			tbAfaSatzDegressiv.Protected = true;
			tbAfaSatzLinear.Protected = true;
		}


		#region Neu anlegen

		/// <summary>
		/// Anlegen eines neuen Datensatzes
		/// </summary>
		protected override void Neu()
		{
			// Nothing happens if the button is disabled or the save prompt declines; otherwise the
			// steps below run in the order they depend on.
			if(!buNeu.Enabled || !Speicherabfrage())
				return;

			try
			{
				BearbeitenVerlassen(true);
				tcFormular.SelectedTab = tabAllgemein;

				// neues Anlagengut anlegen
				aktAnlagengut = new Anlagengut();

				// A new record has to be in the list before the mask is loaded, so the list
				// selection and aktAnlagengut refer to the same record.
				inserting = true;
				ucSuchPanel.ActiveListView.InsertNewItem(aktAnlagengut.ID);
				inserting = false;

				LeereMaskeLaden(tcFormular);
				Editiermodus(true);	

				DatensatzWurdeVerändert();
				// bearbeiten is set before MaskenLaden, so all tabs are filled from the new
				// record.
				bearbeiten = true;
				
				MaskenLaden();
				geladen = true;

				// Erinnerungswert, mit 1,- oder 0,-, laden
				tbErinnerungsRestwert.Value = AbuParameter.GetAbuParameter().Erinnerungswert ? (decimal)1.0 : (decimal)0.0; 		

				tbInventarNr.Focus();
				UpdateButtons();
			}
			catch(ApplicationException ex)
			{
				// Only ApplicationException is caught here; any other exception passes up to the
				// caller.
				ZephirEvents.Notification(ex, Sprachtools.Translate("Fehler beim Anlegen"));
			}
		}
		#endregion

		#region Bearbeiten
		/// <summary>
		/// Bearbeiten..
		/// </summary>
		protected override void Bearbeiten()
		{
			if(!buBearbeiten.Enabled || aktAnlagengut == null)
				return;

			try
			{
				// If QueryEditmode throws an ApplicationException, bearbeiten is left unchanged,
				// the mask isn't reloaded and the form stays read-only.
				aktAnlagengut.QueryEditmode();
				bearbeiten = true;
				MaskenLaden();
				geladen = true;

				Editiermodus(true);
				tbInventarNr.Focus();
			}
			catch(ApplicationException aex)
			{
				ZephirEvents.Notification(aex);
			}
			// This runs after the try/catch, so the parts list is protected even when entering
			// edit mode failed.
			lvBestandteile.Protected = true;
		}
		#endregion

		#region Kopieren
		/// <summary>
		/// Anlagengut kopieren
		/// </summary>
		protected override void Kopieren()
		{
			// Nothing happens if the button is disabled or the save prompt declines.
			if(!buKopieren.Enabled)
				return;
			if(!Speicherabfrage())
				return;

			try
			{
				BearbeitenVerlassen(true);

				// The copy is built from the record currently shown, and aktAnlagengut then points
				// to the copy.
				aktAnlagengut = new Anlagengut(aktAnlagengut);

				inserting = true;
				ucSuchPanel.AnlageGutListView.InsertNewItem(aktAnlagengut.ID);
				inserting = false;

				// This first load still uses the previous bearbeiten value; Bearbeiten reloads
				// every tab once it has set the flag.
				MaskenLaden();

				cobKategorie_SelectedIndexChanged(null,null);
				// Bearbeiten has its own check on buBearbeiten.Enabled, so if that button is
				// disabled the copy isn't put into edit mode. The copy is still marked as changed
				// afterwards.
				Bearbeiten();
				DatensatzWurdeVerändert();
			}
			catch(ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
			}
		}
		#endregion
	}
}
