/*
 * A Windows Forms editor for temporary workers built on FenvitoBaseForm3. The main constructor
 * links a search panel to a tabbed detail area, swaps designer placeholders for contact,
 * appointment and supplier-picker controls loaded at runtime from the WaWi library, and uses role
 * checks to decide which tabs and search columns are shown. The selected record lives in the
 * leiharbeiter field, which the Leiharbeiter property and the Datensatz override both hand out.
 * The parameterless constructor also lets Personal_Admin users remove departed workers one by one,
 * with one confirmation dialog per worker.
 */
using WindowsControlLibrary;
using Betriebskalender.SchichtModell;
using DatabaseLibrary.Base;
using FiBuModul.Kostenstelle;
using FormularModul;
using PersonalModul.Ausstattung;
using PersonalModul.Unternehmensstruktur;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.KategorienControls;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Dokumentenverwaltung;
using CallaTia;

namespace PersonalModul.Leiharbeiter
{
	public partial class LeiharbeiterFormular : FenvitoBaseForm3
	{
		/// <summary>
		/// Record currently shown; null while none is selected. AusgeschiedeneLeiharbeiter sets it
		/// briefly for each worker it removes and then clears it again.
		/// </summary>
		private Leiharbeiter leiharbeiter;
		/// <summary>
		/// Appointment and contact controls loaded from WaWi, held through their interfaces once
		/// the constructor has swapped them into the form.
		/// </summary>
		private ITermineControl termine;
		private IKontaktControl kontakte;
		/// <summary>
		/// Supplier picker loaded from WaWi at runtime; the constructor throws ApplicationException
		/// if loading returns null, so the form cannot be built without it.
		/// </summary>
		private BasePicker ucLieferantenPicker;
		private object objKontakte;
		/// <summary>
		/// Menu entry labelled with the translated "Reaktivieren" that calls Verschieben, the same
		/// action as tsVerschieben; both start hidden.
		/// </summary>
		private MenuItem miVerschieben;

		private bool inserting;
		/// <summary>
		/// Copy of the constructor's Suche argument; combined with the search permission it
		/// disables expansion and hides the tab control.
		/// </summary>
		private bool suche;
		private bool tabDokumenteLoaded;
		private bool tabFakturadatenLoaded;
		private bool tabKontakteLoaded;
		private bool tabPersonalLoaded;
		private bool tabVertraulichesLoaded;
		private bool tabZeiterfassungLoaded;
		private IContainer components;
		private InputHelperCombo cobFaxVorw;
		private FenvitoTextBox tbSozialversicherungsnummer;
		private GroupBox grpLohndaten;
		private FenvitoTabControl tcFormular;
		private InputHelperCombo cobVorw;
		private TabPage tabPagePersonal;
		private FenvitoLabel label2;
		private FenvitoLabel label3;
		private FenvitoLabel label4;
		private FenvitoLabel label5;
		private FenvitoLabel label12;
		private FenvitoLabel label21;
		private FenvitoTextBox tbVorname;
		private FenvitoTextBox tbNachname;
		private FenvitoLabel label47;
		private GroupBox groupBox8;
		private FenvitoLabel label53;
		private FenvitoLabel label52;
		private FenvitoLabel label57;
		private FenvitoLabel label98;

		private FenvitoLabel label99;
		private EditableComboBox cobAnrede;
		private EditableComboBox cobTitel;
		private EditableComboBox cobFunktion;
		private FenvitoTextBox tbHandy;
		private FenvitoTextBox tbFax;
		private FenvitoTextBox tbTel;
		private EditableComboBox cobPersonenGruppe;
		private FenvitoLabel label18;
		private FenvitoLabel label49;
		private EditableComboBox cobHandyVorw;
		private PictureHolder passbild;
		private FenvitoTextBox tbPager;
		private GroupBox GroupBox;
		private GroupBox grpText;
		private GroupBox GroupBox4;
		private AnschriftsFeld ucAnschrift;
		private FenvitoTextBox tbPrivPager;
		private FenvitoLabel label1;
		private InputHelperCombo cobPrivFaxVorw;
		private EditableComboBox cobPrivHandyVorw;
		private InputHelperCombo cobPrivVorw;
		private FenvitoLabel label51;
		private FenvitoTextBox tbPrivFax;
		private FenvitoTextBox tbPrivHandy;
		private FenvitoTextBox tbPrivTel;
		private FenvitoLabel label11;
		private FenvitoLabel label9;
		private FenvitoTextBox tbMatchcode;
		private FenvitoLabel label34;
		private GroupBox grpSchicht;
		private SchichtModellPicker ucSM;
		private FenvitoLabel label43;
		private FenvitoLabel laKeinAufbau;
		private FenvitoComboBox cobSchichtArt;
		private FenvitoLabel label37;
		private TabPage tabPageFakturadaten;
		private TabPage tabPageZeiterfassung;
		private TabPage tabPageVertrauliches;
		private TabPage tabPageDokumente;
		private FenvitoLabel label35;
		private FenvitoLabel label36;
		private KostenstellePicker ucKstPicker;
		private KostenstellePicker ucKtrPicker;

		private GroupBox PersönlichesGroupBox;
		private FocusableGroupBox grpKategorien;
		private KategorienListenAnzeige ucKategorienListe;
		private FocusableGroupBox AusleiheGroupBox;
		private FenvitoCheckBox cbPPS;
		private EditableComboBox cobPagerVorw;
		private EditableComboBox cobPrivPagerVorw;
		private FenvitoDatePicker dateAustritt;
		private EditableComboBox cobAustrittsGrund;
		private FenvitoLabel label59;
		private FenvitoDatePicker dateEintritt;
		private FenvitoLabel label14;
		private FenvitoLabel label15;
		private IntegerTextBox tbLeiharbeiterNummer;
		public LeiharbeiterSuchPanel ucSuchPanel;
		private FenvitoLabel label6;
		private FenvitoLabel label8;
		private IntegerTextBox tbLieferantPersNr;
		private FenvitoLabel label10;
		private FenvitoLabel label13;
		private FenvitoLabel label16;
		private FenvitoComboBox cobKostenPro;
		private DecimalTextBox tbKostensatz;
		/// <summary>
		/// Designer placeholder that only marks where ucLieferantenPicker goes; it is hidden and
		/// then replaced through SwapControls.
		/// </summary>
		private BasePicker LieferantenPickerDummy;
		private EditableListView lvAusleihe;
		private System.Windows.Forms.ColumnHeader chBezeichnung;
		private System.Windows.Forms.ColumnHeader chAusleihdatum;
		private System.Windows.Forms.ColumnHeader chRückgabefrist;
		private System.Windows.Forms.ColumnHeader chGesamtmenge;
		private System.Windows.Forms.ColumnHeader chAusgebucht;
		private System.Windows.Forms.ColumnHeader chRestmenge;
		private System.Windows.Forms.ColumnHeader chBemerkungen;
		private FenvitoTextBox tbText;
		private GroupBox groupBox1;
		private FenvitoLabel label7;
		private DecimalTextBox tbÜberstunden;
		private System.Windows.Forms.ColumnHeader chRückgabedatum;
		private FenvitoLinkControl linkEmail;
		private FenvitoLinkControl linkEmailPriv;
		private FenvitoLinkControl linkWeb;
		private FenvitoTextBox tbWeb;
		private BereichePicker ucBereich;
		private FenvitoLabel laBereich;
		private FocusableGroupBox fgbdocControl;
		private DocControl docControl1;
		private FenvitoSplitter splTextUndDokumente;
		private FocusableGroupBox PlanungGroupBox;
		private EditableListView lvSchichtModell;
		private System.Windows.Forms.ColumnHeader chPos;
		private System.Windows.Forms.ColumnHeader chSchichtmodellNr;
		private System.Windows.Forms.ColumnHeader chName;
		private System.Windows.Forms.ColumnHeader chDVon;
		private System.Windows.Forms.ColumnHeader chDBis;
		private System.Windows.Forms.ColumnHeader chAnfangsschicht;
		private FocusableGroupBox QualiGroupBox;
		private EditableListView lvQualifikation;
		private System.Windows.Forms.ColumnHeader chQualifikationsart;
		private System.Windows.Forms.ColumnHeader chQualifikationstyp;
		private System.Windows.Forms.ColumnHeader chBez;
		private System.Windows.Forms.ColumnHeader chAbschluss;
		private System.Windows.Forms.ColumnHeader chVon;
		private System.Windows.Forms.ColumnHeader chBis;
		private System.Windows.Forms.ColumnHeader chDauer;
		private System.Windows.Forms.ColumnHeader chBewertung;
		private System.Windows.Forms.ColumnHeader chBemerkung;
		private FenvitoSplitter splPersonalQualifTermine;
		private TabPage tabPageKontakte;
		private FocusableGroupBox fgbTermine;
		private FenvitoUserControl ucTermineDummy;
		private FenvitoUserControl ucTermine;
		private FocusableGroupBox fgbKontakte;
		private FenvitoUserControl ucKontakteDummy;
		private FenvitoUserControl ucKontakte;
		private FenvitoSplitter splPersonalTermineKontakte;
		private System.Windows.Forms.ColumnHeader chArbeitsplatz;
		private System.Windows.Forms.GroupBox groupBox2;
		private EMailTextBox tbEmail;
		private EMailTextBox tbPrivEmail;
		private DecimalTextBox tbLohnkosten_min;
		private FenvitoListBoxLabel LabelDokArt;
		private FenvitoTextBox tbDokNr;
		private System.Windows.Forms.ToolStripButton tsVerschieben;
		private FenvitoTextBox tbSteuerID;
		private FenvitoLabel lSteuerID;

		/// <summary>
		/// Chains to the main constructor with the current user, search mode off and an empty
		/// search string, so every control is already set up when the admin check runs. The
		/// departed-worker dialogs are shown during construction, before the form itself appears.
		/// </summary>
		public LeiharbeiterFormular()
			: this(User.Current, false, "")
		{
			if (User.Current == null)
			{
				return;
			}
			// The user field used here was assigned by the chained constructor; without a
			// logged-on user the early return skips the admin check.
			if (user.IsInRole(Rolle.Personal_Admin))
			{
				this.AusgeschiedeneLeiharbeiter();
			}
			toolStripBase.Items.Remove(tsKopieren);
		}
		private FenvitoButton buArbeitshistorie;

		/// <summary>
		/// InitializeComponent must run first because everything below uses the designer fields.
		/// Without a current user the constructor stops right after it, leaving an uninitialised
		/// form.
		/// </summary>
		public LeiharbeiterFormular(User User, bool Suche, string Searchstring)
			: base(User, LizenzTyp.L17003824, Rolle.Personal_Fremdpersonal)
		{
			InitializeComponent();
			if (User.Current == null)
			{
				return;
			}
			// Registers the main role and the six tab-specific roles that later decide which tab
			// pages stay visible.
			RolleBeimStartFestlegen(Rolle.Personal_Fremdpersonal,
				Rolle.Personal_Fremdpersonal_Fremdpersonal,
				Rolle.Personal_Fremdpersonal_Planung,
				Rolle.Personal_Fremdpersonal_Faktura,
				Rolle.Personal_Fremdpersonal_Kontakte,
				Rolle.Personal_Fremdpersonal_Vertrauliches,
				Rolle.Personal_Fremdpersonal_Dokumente);
			lvAusleihe.NeuItem.Text = Sprachtools.Translate("Neu");
			lvQualifikation.NeuItem.Text = Sprachtools.Translate("Neu");

			// Hands the search panel and tab control to the base class; Suche controls its
			// search-only behaviour.
			InitFenvitoBaseClass(ucSuchPanel, tcFormular, Suche);
			ucAnschrift.PopUp.Vorwahl.ModifiedChanged += PopUp_ModifiedChanged;
			LieferantenPickerDummy.Visible = false;
			// The move button is placed at index 3 of the base toolstrip and hidden until some
			// later code shows it.
			toolStripBase.Items.Insert(3, tsVerschieben);
			tsVerschieben.Visible = false;
			miVerschieben = new MenuItem(Sprachtools.TranslateDom(Domain.personal, "Reaktivieren"), delegate { Verschieben(); });
			miVerschieben.Visible = false;

			// A second handler on the same checkbox is added further down
			// (NurAusgeschiedeneCheckedChanged); both run on every change, in subscription order.
			ucSuchPanel.cbNurAusgeschiedeneAnzeigen.CheckedChanged += cbNurAusgeschiedeneAnzeigen_CheckedChanged;
			toolStripBase.Items.Remove(tsKopieren);
			LabelDokArt.Itemssetzen(typeof(WindowsControlLibrary.Belege.DokArt));
			this.linkEmail.TextBox = this.tbEmail;
			this.linkEmail.TeilnehmerTyp = TeilnehmerTyp.Leiharbeiter;
			this.linkEmailPriv.TextBox = this.tbPrivEmail;
			this.linkEmailPriv.TeilnehmerTyp = TeilnehmerTyp.Leiharbeiter;
			this.linkWeb.TextBox = this.tbWeb;

			// The base class already received User; these fields keep the connection and user for
			// the lookups and child controls that follow.
			dbConn = User.Datenbankverbindung;
			user = User;
			suche = Suche;
			// Child controls get the user before any lookup content is loaded or search is
			// started.
			ucSuchPanel.User = user;
			ucAnschrift.User = user;
			ucKstPicker.User = user;
			ucKtrPicker.User = user;
			ucBereich.User = user;

			// The initial search text is only filled in here; the search itself starts near the
			// end of the constructor.
			ucSuchPanel.tbSuchText.Text = Searchstring;

			// Only the landline and fax prefix combos are registered with the address popup; the
			// mobile and pager prefix combos get their own lookup content instead.
			ucAnschrift.PopUp.AddVorwahlField(cobVorw);
			ucAnschrift.PopUp.AddVorwahlField(cobPrivVorw);
			ucAnschrift.PopUp.AddVorwahlField(cobFaxVorw);
			ucAnschrift.PopUp.AddVorwahlField(cobPrivFaxVorw);

			ucKstPicker.TextBoxVisible = true;
			ucKtrPicker.TextBoxVisible = true;
			ucKstPicker.Typ = KstKtrTyp.Kostenstelle;
			ucKtrPicker.Typ = KstKtrTyp.Kostenträger;

			// The contacts control is created from its type name in WaWi. The as-check guards only
			// the KontaktArt assignment; the later direct cast to IKontaktControl throws
			// InvalidCastException if the loaded control does not implement it.
			objKontakte = ObjectSupport.ObjectLoader(Dlls.WaWi, "WaWi.Geschäftspartner.MarketingModul.KontaktControl");
			ucKontakte = (FenvitoUserControl)objKontakte;
			IKontaktControl kontaktControl = this.ucKontakte as IKontaktControl;
			if (kontaktControl != null)
			{
				kontaktControl.KontaktArt = KontaktArt.Standard;
			}
			// The loaded control takes the placeholder's place in the layout.
			ObjectSupport.SwapControls(this.ucKontakteDummy, this.ucKontakte);
			kontakte = (IKontaktControl)ucKontakte;
			kontakte.TeilnehmerTyp = TeilnehmerTyp.Leiharbeiter;

			//termine
			ucTermine = (FenvitoUserControl)ObjectSupport.ObjectLoader(Dlls.WaWi, "WaWi.Geschäftspartner.TermineControl.TermineControl");
			// Appointments follow the same pattern: load by type name, swap in for the
			// placeholder, cast to the interface and set the participant type.
			ObjectSupport.SwapControls(this.ucTermineDummy, this.ucTermine);
			termine = (ITermineControl)ucTermine;
			termine.TeilnehmerTyp = TeilnehmerTyp.Leiharbeiter;

			// Aufbau der Anzeigeelemente
			chAbschluss.Text = Sprachtools.TranslateDom(Domain.personal, "Abschluss");
			// Each combo is bound to a lookup table through SetContent; the business and private
			// mobile combos share one table, as do both pager combos.
			cobAnrede.SetContent("Anrede", dbConn, "anrede", "AnredeID", "aAnrede");
			cobTitel.SetContent("Titel", dbConn, "titel", "TitelID", "aTitel");
			cobAustrittsGrund.SetContent("Austrittsgrund", dbConn, "austrittsgrund", "AusGrundID", "aAustrittsGrund");
			cobFunktion.SetContent("Funktionen", dbConn, "funktion", "FunkID", "aFunktion");
			cobPersonenGruppe.SetContent("Personengruppen", dbConn, "personengruppe", "PersGrupID", "aPersGrup");
			cobHandyVorw.SetContent("Handyvorwahlen", dbConn, "handy", "HandyID", "aVorwahl");

			cobPrivHandyVorw.SetContent("Handyvorwahlen", dbConn, "handy", "HandyID", "aVorwahl");
			cobPagerVorw.SetContent("Pagervorwahlen", dbConn, "pager", "PagerID", "aVorwahl");
			cobPrivPagerVorw.SetContent("Pagervorwahlen", dbConn, "pager", "PagerID", "aVorwahl");
			// The cost-rate unit combo is filled with the Kostensatzeinheit values instead of a
			// database table.
			cobKostenPro.Items.AddRange(Kostensatzeinheit.GetValues());

			// Selection and activation events of the search list and the detail lists are wired
			// here.
			ucSuchPanel.LeiharbeiterListView.SelectedIndexChanged += LeiharbeiterListView_SelectedIndexChanged;
			ucSuchPanel.LeiharbeiterListView.ItemActivate += LeiharbeiterListView_ItemActivate;
			ucBereich.AuswahlGeändert += ucBereich_AuswahlGeändert;
			lvQualifikation.SelectedIndexChanged += QualifikationListView_SelectedIndexChanged;
			lvAusleihe.SelectedIndexChanged += AusleiheListView_SelectedIndexChanged;
			lvSchichtModell.SelectedIndexChanged += lvSchichtModell_SelectedIndexChanged;

			// Evenhandler installieren, damit auf eine Änderung der Controls reagiert werden kann.
			ChangedHandlerInstallieren(tcFormular);

			// Evenhandler installieren, damit die Controls ausgetauscht werden können
			ucLieferantenPicker = (BasePicker)ObjectSupport.ObjectLoader(WindowsControlLibrary.Interfaces.Dlls.WaWi, "WaWi.Geschäftspartner.LieferantenPicker");
			// The loader can return null, and the form cannot work without the supplier picker, so
			// construction fails with a translated message.
			if (ucLieferantenPicker == null)
			{
				throw new ApplicationException(Sprachtools.Translate("Der Lieferantenpicker konnte nicht geladen werden."));
			}
			ObjectSupport.SwapControls(LieferantenPickerDummy, ucLieferantenPicker);
			// The picker gets its own ContentChanged and Validated handlers attached directly.
			ucLieferantenPicker.ContentChanged += ucLieferantenPicker_ContentChanged;
			ucLieferantenPicker.Validated += ucLieferantenPicker_Validated;
			// Focus tracking on the group boxes; ActiveListView reads QualiGroupBox.Activated to
			// choose its list.
			GotFocusHandlerInstallieren(ucSuchPanel, SuchPanel_GotFocus);
			GotFocusHandlerInstallieren(QualiGroupBox, QualiGroupBox_GotFocus);
			GotFocusHandlerInstallieren(AusleiheGroupBox, AusleiheGroupBox_GotFocus);
			GotFocusHandlerInstallieren(PlanungGroupBox, PlanungGroupBox_GotFocus);
			LostFocusHandlerInstallieren(QualiGroupBox, QualiGroupBox_LostFocus);
			LostFocusHandlerInstallieren(AusleiheGroupBox, AusleiheGroupBox_LostFocus);
			LostFocusHandlerInstallieren(PlanungGroupBox, PlanungGroupBox_LostFocus);
			this.ucSuchPanel.cbNurAusgeschiedeneAnzeigen.CheckedChanged += NurAusgeschiedeneCheckedChanged;

			// Each tab page gets an Enter handler.
			tabPagePersonal.Enter += tabPagePersonal_Enter;
			tabPageZeiterfassung.Enter += tabPageZeiterfassung_Enter;
			tabPageKontakte.Enter += tabPageKontakte_Enter;
			tabPageFakturadaten.Enter += tabPageFakturadaten_Enter;
			tabPageVertrauliches.Enter += tabPageVertrauliches_Enter;
			tabPageDokumente.Enter += tabPageDokumente_Enter;


			// Starts with no worker selected, focuses the search field and runs the search with
			// the string set earlier.
			KeinLeiharbeiterAusgewählt();
			ucSuchPanel.SuchfeldFokussieren();
			ucSuchPanel.SucheBeginnen();
			// The document control is tied to the temporary-staff path from DocPfad.
			DocPfad pfad = new DocPfad(user);
			docControl1.Initialize("LeiharbeiterDokumente", 1, pfad.Leihpersonal);
			// Order matters: the Personal permission check afterwards re-enables expansion and
			// columns, so a user holding both permissions in search mode ends up with buErweitern
			// enabled, while the tab control stays hidden because only this block changes it.
			if (suche && User.Current.RolePermission(Rolle.Personal_Fremdpersonal, RoleAccess.PersonalSuche))
			{
				buErweitern.Enabled = false;
				this.SetTabControlAnzeigen(false);
				ucSuchPanel.SpaltenAusblenden();
			}
			if (User.Current.RolePermission(Rolle.Personal_Fremdpersonal, RoleAccess.Personal))
			{
				buErweitern.Enabled = true;
				ucSuchPanel.SpaltenEinblenden();
			}
			// Six roles and six tab pages are passed as two lists in corresponding order (Planung
			// with Zeiterfassung, Faktura with Fakturadaten, and so on); both lists must stay
			// aligned when a tab is added.
			TabPagesAnzeigeAnpassen(tcFormular,
				Rolle.Personal_Fremdpersonal_Fremdpersonal,
				Rolle.Personal_Fremdpersonal_Planung,
				Rolle.Personal_Fremdpersonal_Faktura,
				Rolle.Personal_Fremdpersonal_Kontakte,
				Rolle.Personal_Fremdpersonal_Vertrauliches,
				Rolle.Personal_Fremdpersonal_Dokumente,
				tabPagePersonal,
				tabPageZeiterfassung,
				tabPageFakturadaten,
				tabPageKontakte,
				tabPageVertrauliches,
				tabPageDokumente);
			ucSuchPanel.SpaltenOhneRechtAusblenden();
			// Both currency labels show the currency code when it is non-empty and the short name
			// otherwise.
			label13.Text = (user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez);
			label98.Text = (user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez);
		}

		#region Gemeinsame Funktionen

		/// <summary>
		/// Only two lists are ever returned: qualifications while their group box is active,
		/// otherwise the search list; the loan and shift-model lists are never returned even when
		/// their boxes are active.
		/// </summary>
		public override ZephirListView ActiveListView
		{
			get
			{
				if (QualiGroupBox.Activated)
				{
					return lvQualifikation;
				}
				else
				{
					return ucSuchPanel.LeiharbeiterListView;
				}
			}
		}

		/// <summary>
		/// Read-only access to the same record the base class gets through Datensatz.
		/// </summary>
		public Leiharbeiter Leiharbeiter
		{
			get
			{
				return leiharbeiter;
			}
		}

		#endregion

		#region abstrakte Methoden - aus BaseClass

		/// <summary>
		/// DieMethode {Formular-Datensatz} liefert die DB-Instanz des Formulars, also die dem Formular zugrunde liegende DB-Struktur
		/// </summary>
		protected override DatabaseLibrary.Base.IDatensatz Datensatz
		{
			// Null while no worker is selected, so base-class code must cope with a missing
			// record.
			get
			{
				return leiharbeiter;
			}
		}

		#endregion

		#region nur fremdarbeiter

		// Sonderfunktionen der Fremdarbeiter

		#region AusgeschiedeneArbeiter

		private void AusgeschiedeneLeiharbeiter()
		{
			// Loads the departed workers and asks about each one in turn; No is the default
			// button, so pressing Enter keeps the worker. An empty list shows no dialog at all.
			List<Leiharbeiter> FremdarbeiterListe = PersonalModul.Leiharbeiter.Leiharbeiter.AusgeschiedenenListe(dbConn);
			foreach (Leiharbeiter FremdArbeiter in FremdarbeiterListe)
			{
				if (MessageBox.Show(this,
					Sprachtools.Translate("Sind Sie sicher dass folgender Leiharbeiter ausscheidet: {0}?", FremdArbeiter.VollName),
					Sprachtools.S_Achtung,
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question,
					MessageBoxDefaultButton.Button2) == DialogResult.Yes)
				{
					// Benutzer will Leiharbeiter löschen
					leiharbeiter = FremdArbeiter;
					// LeiharbeiterLöschen takes no arguments, so the worker is handed over through
					// the field; clearing it afterwards leaves no departed worker selected.
					LeiharbeiterLöschen();
					leiharbeiter = null;
				}
			}
		}

		#endregion

		#region Ausleihe

		/// <summary>
		/// Opens the first selected loan entry by the ID stored in its Tag. It returns silently
		/// when nothing is selected or the Tag is null; any Tag that is not a boxed int makes the
		/// unboxing cast throw.
		/// </summary>
		private void AusleiheBearbeiten()
		{
			if (lvAusleihe.SelectedItems.Count == 0)
			{
				return;
			}
			if (lvAusleihe.SelectedItems[0].Tag == null)
			{
				return;
			}
			int AusleihID = (int)lvAusleihe.SelectedItems[0].Tag;
			// The dialog is modal and disposed by using once it closes; the list is not reloaded
			// here.
			using (AusstattungsFormular Fm = new AusstattungsFormular(user, AusleihID))
			{
				Fm.ShowDialog(this);
			}
		}

		/// <summary>
		/// Opens the equipment form without an ID for a new entry, modal and disposed on close.
		/// </summary>
		private void AusleiheNeu()
		{
			using (AusstattungsFormular Fm = new AusstattungsFormular(user))
			{
				Fm.ShowDialog(this);
			}
		}
		#endregion

		#endregion
	}
}
