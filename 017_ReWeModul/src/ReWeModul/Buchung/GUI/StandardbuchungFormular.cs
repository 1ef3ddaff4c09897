/*
 * Builds the form for entering and searching standard bookings, both general two-account postings
 * and postings against open items. The constructor wires the account, session and open-item
 * pickers to their selection handlers, makes every tab read-only and loads an empty mask. It then
 * reads the ledger parameters, which decide which controls and list columns stay visible:
 * withholding tax, the collective account and the DATEV export fields. Finally it picks the
 * starting tab by where the form was opened from and starts a new booking. aktBuchung is the
 * record the base form works on through Datensatz.
 */
using System;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul;
using FiBuModul.Base;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Sachkonto;
using FiBuModul.Steuerschlüssel;
using FiBuModul.Steuerschlüssel.Quellensteuerschlüssel;
using ReWeModul.Buchung.Data;
using OffenePosten = BuchungModul.OffenePosten;
using ReWeModul.Sitzung;
using WaWi.Belege;
using WaWi.Belege.BaseGUI;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;
using CallaTia;

namespace ReWeModul.Buchung.GUI;

public partial class StandardbuchungFormular : ZephirBaseForm2
{
	private OffenePosten aktOP;

	private OffenePosten tmpOP;

	private ZahlungsArt zahlungsart;

	/// <summary>
	/// Ledger settings read once in the constructor; they decide which tabs, controls and columns
	/// are shown.
	/// </summary>
	private FiBuParameter fibuParameter;

	/// <summary>
	/// Booking currently shown in the mask; handed to the base form through Datensatz and checked
	/// by QStGwStManuellmöglich.
	/// </summary>
	private Standardbuchung aktBuchung;

	private Sitzung.Sitzung aktSitzung;

	private IBeleg aktBeleg;

	private AufteilenBuchen aktAufteilen;

	private RestbetragDialogResult opBuchungDialogResult;

	/// <summary>
	/// Where the form was opened from; chooses the start tab and whether the open-item tab is
	/// removed.
	/// </summary>
	private Herkunft herkunftBuchung;

	private bool bezahlt;

	private bool erstenEintraglöschen;

	private bool erstenEintraglöschen2;

	private bool extended;

	private bool inserting;

	private bool kSTBuchenDialogAufgerufen;

	private bool kontenKonstellation;

	private bool währungenladen;

	private int originalHeight;

	private decimal opBetrag;

	private decimal skonto;

	/// <summary>
	/// Static, so one value is shared by every instance of this form and read through
	/// AktuelleBuchung.
	/// </summary>
	private static Standardbuchung statBuchung;

	/// <summary>
	/// Starts as true for every new form.
	/// </summary>
	private bool tbzahlungvalidieren = true;

	/// <summary>
	/// The two payment-type entries, built from the translated keys "Z" and "G" when each instance
	/// is created and added to cobZahlungsart in that order, so index 0 is the "Z" entry and index
	/// 1 the "G" entry.
	/// </summary>
	public string[] ZahlungGutschrift = new string[2]
	{
		Sprachtools.TranslateDom(Domain.Fibu, "Z"),
		Sprachtools.TranslateDom(Domain.Fibu, "G")
	};

	private IContainer components;

	private ErrorProvider errorProvider1;

	private ContextMenu contextMenu1;

	private MenuItem neueBuchung;

	private MenuItem neueSitzung;

	private ImageList imageList1;

	private MenuItem menuItem1;

	private MenuItem menuItem2;

	private BuchungSuchPanel1 ucSuchPanel;

	private TabPage tabOP;

	private GroupBox gbOPInfo;

	private ZephirLabel label47;

	private ZephirLabel label48;

	private ZephirLabel label50;

	private ZephirLabel label52;

	private GroupBox gbPersKonto;

	private GroupBox gbSachkonto;

	private ZephirTextBox tbPersKontoArt;

	private ZephirTextBox tbAnzeigePersKonto;

	private ZephirTextBox tbPersKontoBezeichnung;

	private ZephirTextBox tbSachKontoArt;

	private ZephirTextBox tbAnzeigeSachKonto;

	private ZephirTextBox tbSachKontoBezeichnung;

	private SitzungPicker ucSitzung2;

	private ZephirTabControl tcFormular;

	private ToolStripButton tsValuta;

	private ToolStripButton tsSitzungEnde;

	private ToolStripButton tsAufteilen;

	private ZephirTextBox tbBearbeiterOP;

	private ZephirLabel label1;

	private ImageList imageList2;

	private GroupBox gbEingabe;

	private Button buErweiternOP;

	private BetragAnzeigePicker tbRestbetrag;

	private ZephirLabel label30;

	private ZephirLabel label38;

	private ZephirDatePicker dateBeleg;

	private DecimalTextBox tbZahlungsbetrag;

	private KontoPicker ucPersKonto;

	private SachKontoPicker ucSachkonto;

	private ZephirLabel label42;

	private ZephirLabel label43;

	private ZephirLabel label44;

	private ZephirTextBox tbBeleg2;

	private ZephirLabel label5;

	private EditableComboBox cobBuText;

	private ZephirLabel label41;

	private ZephirTextBox tbBeleg1;

	private ZephirLabel label49;

	private ToolStripButton tsOhneOP;

	private ToolStripButton tsSkonto;

	private OffenePostenSuchPanel opSuchPanel;

	private ZephirComboBox cobZahlungsart;

	private Button buOPBuchen;

	private ZephirLabel label2;

	private ZephirLabel label7;

	private ZephirLabel label34;

	private ZephirLabel label36;

	private ZephirLabel label37;

	private ZephirLabel label40;

	private ZephirLabel label45;

	private ZephirLabel label46;

	private ZephirLabel label53;

	private ZephirLabel label54;

	private ZephirLabel label55;

	private ZephirLabel label57;

	private BetragAnzeigePicker tbPVortragVorj;

	private BetragAnzeigePicker tbPSaldoVorj;

	private BetragAnzeigePicker tbPVortrag;

	private DecimalTextBox tbPHaben;

	private DecimalTextBox tbPSoll;

	private DecimalTextBox tbPHabenVorj;

	private DecimalTextBox tbPSollVorj;

	private BetragAnzeigePicker tbSVortragVorj;

	private BetragAnzeigePicker tbSSaldoVorj;

	private BetragAnzeigePicker tbSSaldo;

	private BetragAnzeigePicker tbSVortrag;

	private DecimalTextBox tbSHaben;

	private DecimalTextBox tbSSoll;

	private DecimalTextBox tbSHabenVorj;

	private DecimalTextBox tbSSollVorj;

	private BetragAnzeigePicker tbPSaldo;

	private ZephirLabel label4;

	private TabPage tabStandard;

	private GroupBox gbSitzung1;

	private ZephirLabel label56;

	private ZephirDatePicker dateFällig;

	private DecimalTextBox tbSkonto;

	private ZephirLabel label39;

	private GroupBox gbKontoSoll;

	private ZephirTextBox tbSoKontoArt;

	private ZephirTextBox tbAnzeigeKontoSoll;

	private ZephirLabel label32;

	private ZephirTextBox tbKontoSollBezeichnung;

	private ZephirLabel label15;

	private ZephirLabel label14;

	private ZephirLabel label13;

	private ZephirLabel label12;

	private ZephirLabel label10;

	private ZephirLabel label6;

	private ZephirLabel label9;

	private ZephirTextBox tbBearbeiter;

	private ZephirLabel label51;

	private GroupBox gbKontoHaben;

	private GroupBox gbBuchung;

	private ZephirTextBox tbHaKontoArt;

	private KontoPicker ucKontoHaben;

	private KontoPicker ucKontoSoll;

	private ZephirLabel label11;

	private ZephirDatePicker tbBelegdatum;

	private ZephirLabel label35;

	private DecimalTextBox tbBetrag;

	private DecimalTextBox tbSteuer;

	private EditableComboBox cobBuchText;

	private ZephirLabel label29;

	private ZephirCheckBox cbPeriodischbuchen;

	private ZephirLabel label28;

	private ZephirLabel label27;

	private EditableComboBox cobDatevSchlüssel;

	private ZephirLabel label26;

	private ZephirLabel label25;

	private ZephirTextBox tbBelegNr2;

	private ZephirTextBox tbBelegNr1;

	private ZephirLabel label24;

	private ZephirLabel label23;

	private ZephirLabel label22;

	private SitzungPicker ucSitzung1;

	private BetragAnzeigePicker tbSoVorjVortrag;

	private BetragAnzeigePicker tbSoVorjSald;

	private BetragAnzeigePicker tbSoAktJSaldo;

	private BetragAnzeigePicker tbSoAktJVortrag;

	private DecimalTextBox tbSoAktJHaben;

	private DecimalTextBox tbSoAktJSoll;

	private DecimalTextBox tbSoVorjHaben;

	private DecimalTextBox tbSoVorjSoll;

	private ZephirLabel label21;

	private ZephirLabel label31;

	private Button buStBuchen;

	private SteuerschlüsselPicker ucStSchl1;

	private BetragAnzeigePicker tbHaAktJSaldo;

	private BetragAnzeigePicker tbHaAktJVortrag;

	private BetragAnzeigePicker tbHaVorjSaldo;

	private BetragAnzeigePicker tbHaVorjVortrag;

	private DecimalTextBox tbHaVorjHaben;

	private DecimalTextBox tbHaVorjSoll;

	private DecimalTextBox tbHaAktJHaben;

	private DecimalTextBox tbHaAktJSoll;

	private ZephirLabel label20;

	private ZephirLabel label16;

	private ZephirLabel label17;

	private ZephirLabel label18;

	private ZephirLabel label19;

	private ZephirTextBox tbAnzeigeKontoHaben;

	private ZephirLabel label33;

	private SteuerschlüsselPicker ucStSchl2;

	private ZephirTextBox tbKontoHabenBezeichnung;

	private ZephirLabel label3;

	private ZephirLabel label8;

	private ZephirLabel label58;

	private BelegPicker ucProforma;

	private ZephirLabel laSV;

	private DecimalTextBox tbKurs;

	private DecimalTextBox tbKursOP;

	private ZephirLabel laWährung;

	private ZephirLabel laWährungOP;

	private ZephirLabel laWährungBez1;

	private ZephirLabel laWährungBez2;

	private ZephirCheckBox cbDatevexport;

	private GroupBox gbSitzung2;

	private ZephirButton buKurs;

	private ZephirButton buKursOP;

	private TabPage tabQuellensteuer;

	private QuellensSteuerPanel ucQuellensteuer;

	private QuellenSteuerschlüsselPicker ucQStGwSt;

	private QuellenSteuerschlüsselPicker ucQStMwSt;

	private QuellenSteuerschlüsselPicker ucQStGewinn;

	private ZephirLabel lQStGwSt;

	private ZephirLabel lQStMwSt;

	private ZephirLabel lQStGewinn;

	private Button buQstGwStmanuell;

	private ZephirLabel lSammelkonto;

	private FiBuModul.Sachkonto.SachKontoPicker ucSammelkonto;

	/// <summary>
	/// Gives the base form the current booking as its record, so the base class edits aktBuchung.
	/// </summary>
	protected override IDatensatz Datensatz => aktBuchung;

	/// <summary>
	/// Static access to the shared statBuchung, readable without a form instance.
	/// </summary>
	public static Standardbuchung AktuelleBuchung => statBuchung;

	/// <summary>
	/// True only when both accounts are set, exactly one side's pairing qualifies (a person account
	/// against a non-money account) and no GwSt withholding key is chosen yet.
	/// </summary>
	private bool QStGwStManuellmöglich
	{
		get
		{
			// Example: a person account on the debit side and an expense account with another
			// function on the credit side qualify. If the credit side is a money account, the
			// second test must hold instead, with the credit side a person account and the debit
			// side not a money account.
			if (aktBuchung.KontoSoll != null && aktBuchung.KontoHaben != null && ((aktBuchung.KontoSoll is PersonKonto && aktBuchung.KontoHaben.Funktion != KontoFunktion.Geldkonto) || (aktBuchung.KontoHaben is PersonKonto && aktBuchung.KontoSoll.Funktion != KontoFunktion.Geldkonto)))
			{
				// Even with a qualifying pairing, a chosen GwSt key turns the manual option off.
				return ucQStGwSt.QuellenSteuerschlüssel == null;
			}
			return false;
		}
	}

	/// <summary>
	/// Opens the form without the search mode by passing false for Suche.
	/// </summary>
	public StandardbuchungFormular(User User, Herkunft Herkunft, Sitzung.Sitzung Sitzung)
		: this(User, Herkunft, false, Sitzung)
	{
	}

	/// <summary>
	/// Passes the user, two license-type values and a string argument to the base form before any
	/// of this form's own setup runs.
	/// </summary>
	public StandardbuchungFormular(User User, Herkunft Herkunft, bool Suche, Sitzung.Sitzung Sitzung)
		: base(User, new CallaTia.LizenzTyp[2]
		{
			(CallaTia.LizenzTyp)34078820,
			(CallaTia.LizenzTyp)67634162
		}, "20")
	{
		// Both fields must be set before InitializeComponent and the setup below, which read them.
		user = User;
		herkunftBuchung = Herkunft;
		InitializeComponent();
		// With no current user the constructor stops right after creating the controls. No
		// handlers are wired and no mask is loaded.
		if (User.Current == null)
		{
			return;
		}
		// Shows the client's currency code, or its short name when the code is empty, beside both
		// exchange-rate boxes.
		laWährungBez1.Text = ((user.Mandant.Währung.WKZ != "") ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez);
		laWährungBez2.Text = ((user.Mandant.Währung.WKZ != "") ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez);
		// Both rates start at 1, the client's own currency.
		tbKurs.Value = 1.000000m;
		tbKursOP.Value = 1.000000m;
		// The base class gets the search panel and tab control before OnInit and before any
		// handler is attached.
		base.InitZephirBaseClass(ucSuchPanel, tcFormular, Suche);
		OnInit(herkunftBuchung);
		ucProforma.User = user;
		ucKontoSoll.user = user;
		ucKontoSoll.GrößeVerändern(4);
		ucKontoHaben.user = user;
		ucKontoHaben.GrößeVerändern(4);
		ucPersKonto.user = user;
		ucSachkonto.User = user;
		ucSitzung1.User = user;
		ucSitzung2.User = user;
		ucStSchl1.User = user;
		ucStSchl2.User = user;
		// Both tax-key pickers accept an empty selection, so a booking may have no tax key.
		ucStSchl1.NullZulässig = true;
		ucStSchl2.NullZulässig = true;
		// The bank/cash picker on the open-item tab is limited to money accounts, and the
		// personal-account picker to person accounts.
		ucSachkonto.Funktion = KontoFunktion.Geldkonto;
		ucPersKonto.SetKontoArt();
		ucKontoSoll.SetKontoArt();
		ucKontoHaben.SetKontoArt();
		ucPersKonto.NurPersonKonto = true;
		opSuchPanel.DataBase = user.Datenbankverbindung;
		cobZahlungsart.Items.AddRange(ZahlungGutschrift);
		// DATEV tax keys are loaded with numbers above zero, ordered by number.
		cobDatevSchlüssel.SetContent("Nummer", dbConn, "DatevSteuerschluessel", "DatevStSchlID", "Nummer", "where Nummer >0 order by nummer");
		cobDatevSchlüssel.SortInteger = true;
		buKursOP.Tag = user.Mandant.Währung;
		laWährungOP.Tag = true;
		buKurs.Tag = user.Mandant.Währung;
		laWährung.Tag = true;
		// Every control handler is attached here, after the pickers have their user and filters,
		// so no handler fires on a half-set-up picker.
		ucSuchPanel.BuchungListView.ItemActivate += BuchungListView_ItemActivate;
		ucSuchPanel.BuchungListView.SelectedIndexChanged += BuchungListView_SelectedIndexChanged;
		ucKontoSoll.AuswahlGeändert += KontoSollAusgewählt;
		ucKontoHaben.AuswahlGeändert += KontoHabenAusgewählt;
		ucPersKonto.AuswahlGeändert += PersKontoAusgewählt;
		ucSachkonto.AuswahlGeändert += SachKontoAusgewählt;
		ucSitzung1.AuswahlGeändert += SitzungAusgewählt1;
		ucSitzung2.AuswahlGeändert += SitzungAusgewählt2;
		opSuchPanel.OPListView.SelectedIndexChanged += OPListView_SelectedIndexChanged;
		opSuchPanel.OPListView.ItemActivate += OPListView_ItemActivate;
		tbBetrag.Enter += tbBetrag_Enter;
		tbZahlungsbetrag.Validated += tbZahlungsbetrag_Validated;
		// Each tab gets change tracking and starts read-only. LeereMaskeLaden then clears the
		// whole tab control.
		foreach (TabPage tabPage in tcFormular.TabPages)
		{
			ChangedHandlerInstallieren(tabPage);
			SetEditable(tabPage, false);
		}
		LeereMaskeLaden(tcFormular, true, true);
		ucSuchPanel.SuchfeldFokussieren();
		// Any exception from here on, such as a missing ledger setup or a failed search, ends in
		// the catch below. There the user is told, and only the New button is disabled.
		try
		{
			// With a given session, the search panel is filtered to that session's ID and searched
			// at once.
			if (Sitzung != null)
			{
				ucSuchPanel.SitzungID = Sitzung.ID;
				ucSuchPanel.SucheBeginnen();
			}
			fibuParameter = FiBuParameter.GetFibuParameter(user);
			// A null fibuParameter is treated like a ledger that is not set up. The resulting
			// exception lands in the same catch as the setup message.
			if (fibuParameter == null || !fibuParameter.Eingerichtet)
			{
				throw new ApplicationException(Sprachtools.Translate("Richten Sie bitte die Finanzbuchhaltung unter Rechnungswesen->Einrichtung->Finanzbuchhaltung ein!"));
			}
			// Both booking-text lists use the same table and are filtered by whether the SKR
			// Kolumbien chart is set. Neither asks before a new text is added.
			cobBuchText.SetContent("Buchungstext", dbConn, "Buchungstext", "textID", "aText", "WHERE bSKR98eingestellt = " + fibuParameter.SKRKolumbienEingestellt + " ORDER BY aText");
			cobBuText.SetContent("Buchungstext", dbConn, "Buchungstext", "textID", "aText", "WHERE bSKR98eingestellt = " + fibuParameter.SKRKolumbienEingestellt + " ORDER BY aText");
			cobBuchText.FragenObHinzufügen = false;
			cobBuText.FragenObHinzufügen = false;
			cobBuchText.SKRKolumbienEingestellt = fibuParameter.SKRKolumbienEingestellt;
			cobBuText.SKRKolumbienEingestellt = fibuParameter.SKRKolumbienEingestellt;
			// Without withholding tax, its tab, key pickers, labels and the manual button are
			// removed or hidden. The matching columns in the three search-panel lists are hidden
			// too, and each one's index is marked with 1 in SpaltenGeschützt.
			if (!fibuParameter.Quellensteuermöglich)
			{
				tcFormular.TabPages.Remove(tabQuellensteuer);
				lQStGewinn.Visible = false;
				lQStMwSt.Visible = false;
				lQStGwSt.Visible = false;
				buQstGwStmanuell.Visible = false;
				ucQStGewinn.Visible = false;
				ucQStMwSt.Visible = false;
				ucQStGwSt.Visible = false;
				ucSuchPanel.Buchungnachweis.HideColumn(ucSuchPanel.chQStSchlüsselGewinn);
				ucSuchPanel.Buchungnachweis.HideColumn(ucSuchPanel.chQStSchlüsselMwSt);
				ucSuchPanel.Buchungnachweis.HideColumn(ucSuchPanel.chQStSchlüsselGwSt);
				ucSuchPanel.Buchungnachweis.HideColumn(ucSuchPanel.chOrt);
				ucSuchPanel.Buchungnachweis.SpaltenGeschützt[ucSuchPanel.chQStSchlüsselGewinn.Index] = 1;
				ucSuchPanel.Buchungnachweis.SpaltenGeschützt[ucSuchPanel.chQStSchlüsselMwSt.Index] = 1;
				ucSuchPanel.Buchungnachweis.SpaltenGeschützt[ucSuchPanel.chQStSchlüsselGwSt.Index] = 1;
				ucSuchPanel.Buchungnachweis.SpaltenGeschützt[ucSuchPanel.chOrt.Index] = 1;
				ucSuchPanel.BuchungListView.HideColumn(ucSuchPanel.chQStGewinnbetrag);
				ucSuchPanel.BuchungListView.HideColumn(ucSuchPanel.chQStMwStbetrag);
				ucSuchPanel.BuchungListView.HideColumn(ucSuchPanel.chQStGwStbetrag);
				ucSuchPanel.BuchungListView.HideColumn(ucSuchPanel.chQStGesamtbetrag);
				ucSuchPanel.BuchungListView.SpaltenGeschützt[ucSuchPanel.chQStGewinnbetrag.Index] = 1;
				ucSuchPanel.BuchungListView.SpaltenGeschützt[ucSuchPanel.chQStMwStbetrag.Index] = 1;
				ucSuchPanel.BuchungListView.SpaltenGeschützt[ucSuchPanel.chQStGwStbetrag.Index] = 1;
				ucSuchPanel.BuchungListView.SpaltenGeschützt[ucSuchPanel.chQStGesamtbetrag.Index] = 1;
				ucSuchPanel.VorgangListView.HideColumn(ucSuchPanel.chQStSchlüsselGewinnBV);
				ucSuchPanel.VorgangListView.HideColumn(ucSuchPanel.chQStSchlüsselMwStBV);
				ucSuchPanel.VorgangListView.HideColumn(ucSuchPanel.chQStSchlüsselGwStBV);
				ucSuchPanel.VorgangListView.HideColumn(ucSuchPanel.chOrtBV);
				ucSuchPanel.VorgangListView.SpaltenGeschützt[ucSuchPanel.chQStSchlüsselGewinnBV.Index] = 1;
				ucSuchPanel.VorgangListView.SpaltenGeschützt[ucSuchPanel.chQStSchlüsselMwStBV.Index] = 1;
				ucSuchPanel.VorgangListView.SpaltenGeschützt[ucSuchPanel.chQStSchlüsselGwStBV.Index] = 1;
				ucSuchPanel.VorgangListView.SpaltenGeschützt[ucSuchPanel.chOrtBV.Index] = 1;
			}
			else
			{
				// With withholding tax allowed, each of the three pickers is tied to its own key
				// type: profit, VAT and GwSt.
				ucQStGewinn.QuellenSchlüsselart = SchlüsselArt.QuellensteuerGewinn;
				ucQStMwSt.QuellenSchlüsselart = SchlüsselArt.QuellensteuerMwSt;
				ucQStGwSt.QuellenSchlüsselart = SchlüsselArt.QuellensteuerGwSt;
			}
			// The collective-account picker and its label appear only with the SKR Kolumbien
			// chart, and only then is the picker limited to collective accounts.
			lSammelkonto.Visible = fibuParameter.SKRKolumbienEingestellt;
			ucSammelkonto.Visible = fibuParameter.SKRKolumbienEingestellt;
			if (fibuParameter.SKRKolumbienEingestellt)
			{
				ucSammelkonto.Funktion = KontoFunktion.Sammelkonto;
				lSammelkonto.Text = Sprachtools.Translate("Sammelkonto");
			}
			// The DATEV export checkbox shows only when the interface is set to all bookings and
			// the Kolumbien chart is off. The DATEV key list and its label are hidden only under
			// the Kolumbien chart.
			if (fibuParameter.DatevSchnittstelle != DatevSchnittstelle.alleBuchungen || fibuParameter.SKRKolumbienEingestellt)
			{
				cbDatevexport.Visible = false;
				if (fibuParameter.SKRKolumbienEingestellt)
				{
					cobDatevSchlüssel.Visible = false;
					label26.Visible = false;
				}
			}
			else
			{
				cbDatevexport.Visible = true;
			}
			// Opened from a debtor, the form starts on the open-item tab. Otherwise it starts on
			// the standard tab.
			if (herkunftBuchung == Herkunft.VonDebitor)
			{
				tcFormular.SelectedTab = tabOP;
				// The tab-change handler is called directly with null sender and arguments, so it
				// must cope with nulls. Neu() then starts a new booking before the given session
				// is put into that tab's picker.
				tcFormular_SelectedIndexChanged(null, null);
				Neu();
				ucSitzung2.Sitzung = Sitzung;
			}
			else
			{
				tcFormular.SelectedTab = tabStandard;
				tcFormular_SelectedIndexChanged(null, null);
				Neu();
				ucSitzung1.Sitzung = Sitzung;
				// Opened from the asset tool, the open-item tab is removed after the new booking
				// has started on the standard tab.
				if (herkunftBuchung == Herkunft.AnlagenToolFullVersiont)
				{
					tcFormular.TabPages.Remove(tabOP);
				}
			}
		}
		catch (Exception ex)
		{
			// Only the message is shown. The form stays open, and disabling tsNeu prevents new
			// bookings.
			MessageBox.Show(this, ex.Message, Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			tsNeu.Enabled = false;
		}
	}
}
