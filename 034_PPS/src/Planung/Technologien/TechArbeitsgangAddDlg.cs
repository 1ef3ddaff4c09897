/*
 * A Windows Forms dialog for editing one technology position (a work step) inside a technology, or
 * for entering a new one. The first constructor opens an existing position: it loads its data into
 * the form, unlocks the main input controls and disables the previous or next buttons at the ends
 * of the technology's position list. The second constructor prepares a new position under a given
 * position number: it hides navigation, labels OK as "Weiter" and keeps the main controls locked.
 * Both constructors skip all setup beyond building the controls when no user is logged in. The
 * helper methods build, list and update conditions between positions in lvBedingungen, and offer
 * follow-on articles as extra material positions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.Dal;
using FormularModul;
using PPS.Organisationseinheiten;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Arbeitsgänge.Interface;
using PPS.Planung.Technologien.Controls;
using PPS.Planung.Technologien.PositionenUndCollections;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Artikelstamm.Folgeverarbeitung;
using WaWi.Artikel.Rabatte;
using WaWi.Artikel.Rabatte.Ansichten;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.TreeListView;
using static WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItemCollection;
using WindowsControlLibrary.ZephirEinrichtung;
using Fenvito;
using Fenvito.Dal;

namespace PPS.Planung.Technologien;

public partial class TechArbeitsgangAddDlg : ZephirBaseDialog
{
	/// <summary>
	/// Set to Aktion.None by both constructors before any controls are built.
	/// </summary>
	private Aktion eAktion;

	/// <summary>
	/// Both constructors set this to true before InitializeComponent runs.
	/// </summary>
	private bool cbEigenFremd_CheckedChanged_Enabled;

	private BedingungPosition currentBedingungPos;

	private Arbeitsgang letzterArbeitsgang;

	private AusschussObjekt ausschussObjektKopie;

	/// <summary>
	/// Exposed read-only through GelöschteTechIDs, so callers get this same dictionary instance.
	/// </summary>
	private Dictionary<int, int> gelöschteTechIDs;

	private Hashtable zuLöschendeMatPositionen;

	private Dictionary<int, BaugruppenPosition> zuLöschendeTechPositionen;

	private Hashtable zuLöschendeTPMZ;

	private Technologie aktTechnologie;

	private TechnologiePosition techPos;

	private Zeitobjekt zeitObjektKopie;

	private ZephirEinrichtung aktPPSEinrichtung;

	/// <summary>
	/// Both constructors start this at 1, as does tbMengeVarValue below.
	/// </summary>
	private decimal tbMengeFixValue;

	private decimal tbMengeVarValue;

	private MenuItem miPALöschen;

	private MenuItem miPANeu;

	private MenuItem miPAZuorden;

	private MenuItem miRabattAktualisieren;

	private MenuItem miRabattHinzufügen;

	private User user;

	private bool closedByKey;

	private bool isFertigungsauftrag;

	private bool isLoading;

	/// <summary>
	/// Only the second constructor sets this, to false. BedingungenShow returns without doing
	/// anything while it is false.
	/// </summary>
	private bool isPositionEdit;

	private bool modified;

	private bool PreisanfragenGeladen;

	private bool readOnly;

	private bool textChanged;

	private bool zeitenLaden;

	/// <summary>
	/// Set from the position number passed to the second constructor. It can be read and changed
	/// through AktPosNum.
	/// </summary>
	private int aktPosNummer;

	private string letzteArtikelnummer;

	private IContainer components;

	private FremdleistungsArtikelStaffelpreiseControl ucFremdleistungArtikelAnbieterliste;

	private ArtikelPicker ucArtikel;

	private AusschussControl ucAusschuss;

	private BeistellListView lvBeistellungen;

	private BeistellListView lvHalbzeug;

	private Button buAbbrechen;

	private Button buOK;

	private Button buVor;

	private Button buZurück;

	private ColumnHeader chBedingungB;

	private ColumnHeader chBelegnummer;

	private ColumnHeader chBez;

	private ColumnHeader chBezeichnung;

	private ColumnHeader chBezeichnungB;

	private ColumnHeader chEinzelpreis;

	private ColumnHeader chGesamtpreis;

	private ColumnHeader chLieferant;

	private ColumnHeader chLiefertermin;

	private ColumnHeader chMatBez;

	private ColumnHeader chMatBez2;

	private ColumnHeader chMatKBS;

	private ColumnHeader chMatMengeFix;

	private ColumnHeader chMatMengeVar;

	private ColumnHeader chMatNr;

	private ColumnHeader chMatOptional;

	private ColumnHeader chMatPosNr;

	private ColumnHeader chMaxTransport;

	private ColumnHeader chMenge;

	private ColumnHeader chPosNr;

	private ColumnHeader chPosNrB;

	private ColumnHeader chRabatt;

	private ColumnHeader chÜbergabemenge;

	private ColumnHeader chZahlungsbedingungen;

	private DecimalTextBox tbFixeKosten;

	private DecimalTextBox tbMengeFix;

	private DecimalTextBox tbMengeVar;

	private DecimalTextBox tbProz;

	private EditableListView lvMaterialZuordnung;

	private EditableTechnologieTreeView lvTechnologieZuordnung;

	private EinheitenControl ucBearbeitungsmenge;

	private EinheitenControl ucBenötigteMenge;

	private EinheitenControl ucMaxTransport;

	private EinheitenControl ucÜbergabemenge;

	private ErrorProvider errorProvider;

	private FocusableGroupBox fgBaugruppen;

	private FocusableGroupBox gbMaterial;

	private GroupBox gbAG;

	private GroupBox gbAGDaten;

	private GroupBox gbDef;

	private GroupBox gbMoeglichkeiten;

	private GroupBox gpAusschuss;

	private GroupBox gpFaktura;

	private GroupBox gpFremdleistung;

	private GroupBox gpKurztext;

	private GroupBox gpRessourcen;

	private ImageList ilCheckbox;

	private ImageList imageList1;

	private IntegerTextBox tbPosition;

	private Label label5;

	private Label label9;

	private MenuItem miStückliste;

	private ProduktionZeitEingabeControl ucDurchlaufZyklus;

	private RessourcenControl ucRessourcen;

	private TabPage tabAnfragen;

	private TabPage tabBaugruppen;

	private TabPage tabBedingung;

	private TabPage tabEigenleistung;

	private TabPage tabFremdleistung;

	private TabPage tabMaterial;

	private TabPage tabPreise;

	private TabPage tabRessourcen;

	private TabPage tabUebersicht;

	private TabPage tbBeistellungen;

	private TabPage tbHalbzeug;

	private TechnologiePositionlPicker ucTechnologiePosition;

	private ZephirButton buAdd;

	private ZephirButton buLangtext;

	private ZephirButton buPreisanfrage;

	private ZephirButton buRemove;

	private ZephirCheckBox cbBerücksichtigen;

	private ZephirCheckBox cbEigen;

	private ZephirCheckBox cbFremd;

	private ZephirCheckBox cbKalkSperre;

	private ZephirDatePicker dateDatum;

	private ZephirLabel label1;

	private ZephirLabel label2;

	private ZephirLabel label3;

	private ZephirLabel label4;

	private ZephirLabel label6;

	private ZephirLabel label7;

	private ZephirLabel label8;

	private ZephirLabel laMaxTransport;

	private ZephirLabel laÜbergabemenge;

	private ZephirLabel laWert;

	private ZephirLabel lbBetriebsmittel;

	private ZephirLabel lBemerkung;

	private ZephirLabel lEinheit;

	private ZephirLabel lMengeFix;

	private ZephirLabel lMengeVar;

	private ZephirLabel zephirLabel1;

	private ZephirLabel zephirLabel2;

	private ZephirLabel zephirLabel3;

	private ZephirLabel zephirLabel4;

	private ZephirListView lvBedingungen;

	private ZephirListView lvPosition;

	private ZephirListView lvPreisanfragen;

	private ZephirRadioButton rbGleich;

	private ZephirRadioButton rbProz;

	private ZephirRichTextBox rtbArtikelBemerkung;

	private ZephirRichTextBox rtbBemerkung;

	private ZephirTabControl tabControl1;

	private ZephirTabControl tabControl2;

	private ZephirTabControl tabControlFL;

	private ZephirTabControl tabFL;

	private ZephirTextBox tbArtikelBezeichnung;

	private ZephirTextBox tbArtikelBezeichnung2;

	private ZephirTextBox tbVersion;

	private ZephirTextBox tbZeichnungsnummer;

	private OrganisationseinheitPicker ucWerkbereich;

	private ZephirLabel lbWerkbereich;

	private ZephirCheckBox cbLBSinPreisanfrage;

	private ZephirTextBox tbReferenzdaten;

	private ZephirLabel laReferenzdaten;

	private EinheitenControl ucDurchschnittDauer;

	private ZephirLabel zephirLabel6;

	private ZephirCheckBox cbIsoptional;

	private ZephirCheckBox cbTechRabatte;

	private ColumnHeader chAngebot;

	private ZephirComboBox cobFertigungskonzept;

	private ZephirLabel laFertigungskonzept;

	private ZephirComboBox cobVerwendungsart;

	private TreeListViewItemCollectionComparer treeListViewItemCollectionComparer1;

	protected override IDatensatz Datensatz => aktTechnologie;

	public override IDatabaseRow Record => techPos;

	/// <summary>
	/// Fetched from ZephirEinrichtung.GetEinrichtung on first use and then kept. A null result is
	/// fetched again on the next access.
	/// </summary>
	private ZephirEinrichtung PPSEinrichtung => aktPPSEinrichtung ?? (aktPPSEinrichtung = ZephirEinrichtung.GetEinrichtung());

	public TechnologiePosition TechPos => techPos;

	public Dictionary<int, int> GelöschteTechIDs => gelöschteTechIDs;

	public Hashtable ZuLöschendeTPMZ => zuLöschendeTPMZ;

	/// <summary>
	/// True if the dialog itself or the resources control reports a change, so edits made only in
	/// ucRessourcen still count.
	/// </summary>
	public bool IsModified => modified || ucRessourcen.isModified;

	public bool TechnologiePositionNurEinmalAuswählen
	{
		get
		{
			return ucTechnologiePosition.NurEinmalAuswählen;
		}
		set
		{
			ucTechnologiePosition.NurEinmalAuswählen = value;
		}
	}

	public int AktPosNum
	{
		get
		{
			return aktPosNummer;
		}
		set
		{
			aktPosNummer = value;
		}
	}

	public int PosNummer
	{
		get
		{
			// int.Parse throws if tbPosition holds empty or non-numeric text.
			return int.Parse(tbPosition.Text);
		}
		set
		{
			tbPosition.Text = value.ToString();
		}
	}

	public int SelectedMainTab
	{
		get
		{
			return tabControl1.SelectedIndex;
		}
		set
		{
			// Accepts only indexes from 0 to TabPages.Count - 1. Anything else, including -1,
			// throws an ArgumentException.
			if (value < tabControl1.TabPages.Count && value > -1)
			{
				tabControl1.SelectedTab = tabControl1.TabPages[value];
				// Calls the handler directly, because WinForms raises SelectedIndexChanged only
				// when the index actually changes. Without this call, reselecting the current tab
				// would skip its update.
				tabControl1_SelectedIndexChanged(null, EventArgs.Empty);
				return;
			}
			throw new ArgumentException(Sprachtools.Translate("Der Property TechArbeitsgangAddDlg.SelectedMainTab wurde ein ungültiger Index zugewiesen."));
		}
	}

	public int SelectedSubTab
	{
		get
		{
			return tabControl2.SelectedIndex;
		}
		set
		{
			if (value < tabControl2.TabPages.Count && value > -1)
			{
				// Unlike SelectedMainTab, this setter does not call a change handler itself.
				tabControl2.SelectedTab = tabControl2.TabPages[value];
				return;
			}
			throw new ArgumentException(Sprachtools.Translate("Der Property TechArbeitsgangAddDlg.SelectedSubTab wurde ein ungültiger Index zugewiesen."));
		}
	}

	/// <summary>
	/// Builds a .NET numeric format string from the configured number of decimal places, for
	/// example 3 gives "n3", used as ToString("n3").
	/// </summary>
	private string anzahlNachkomma => "n" + PPSEinrichtung.MengenAngabenNKS_PPS;

	private string anzahlNachkommaEinzelpreis => "n" + PPSEinrichtung.EinzelpreiseNKS_PPS;

	private string anzahlNachkommaWährung => "n" + PPSEinrichtung.WährungsangabenNKS;

	public TechArbeitsgangAddDlg(Technologie AktTechnologie, TechnologiePosition Pos, bool IsFertigungsauftrag)
	{
		eAktion = Aktion.None;
		cbEigenFremd_CheckedChanged_Enabled = true;
		tbMengeFixValue = decimal.One;
		tbMengeVarValue = decimal.One;
		letzteArtikelnummer = "";
		// Without a current user, only the controls and rich-text fonts are set up. The position,
		// the technology and the remaining fields stay unset.
		if (User.Current == null)
		{
			InitializeComponent();
			InitializeSchriftartRTB();
		}
		else
		{
			user = User.Current;
			InitializeCustomizing(Fenvito.Dal.Schema.Tables.Techposition);
			closedByKey = false;
			techPos = Pos;
			aktTechnologie = AktTechnologie;
			// techPos and aktTechnologie must already be assigned here, because
			// KopiereZeitUndAusschuss runs before InitializeComponent and is handed no arguments.
			KopiereZeitUndAusschuss();
			isFertigungsauftrag = IsFertigungsauftrag;
			InitializeComponent();
			InitializeSchriftartRTB();
			InitVLsort();
			Init();
			Init2();
			MaskenLaden(Pos);
			ucTechnologiePosition.Protected = true;
			base.Text = Sprachtools.Translate("Technologieposition bearbeiten");
			buOK.Text = Sprachtools.Translate("OK");
			toolTip.SetToolTip(lEinheit, Sprachtools.Translate("Benötigte Menge von Erzeugnissen des Arbeitsganges, die für die Herstellung der Losgröße der Technologie ({0}) notwendig ist.", techPos.Technologie.Losgröße.ToString("n2")));
			// Marks the loaded position as existing, since this constructor is for editing a
			// position.
			techPos.IsNew = false;
			base.Customizing.RecordChanged();
			// Article data caching is switched on only while the material list and the assembly
			// tree are filled. The finally block restores the previous setting even if filling
			// throws.
			bool cacheDataFromDB = Artikel.CacheDataFromDB;
			try
			{
				Artikel.CacheDataFromDB = true;
				FillMaterialListView();
				UpdateBaugruppenTreeView();
			}
			finally
			{
				Artikel.CacheDataFromDB = cacheDataFromDB;
			}
			tbMengeVar.Focus();
			tbMengeVar.Select();
			// In edit mode the main inputs are unlocked at once. The new-position constructor
			// locks them instead.
			ActivateMainControls(BActivate: true);
			ZephirDialogHelper.ChangedHandlerInstallieren(this, DatensatzWurdeVerändert);
			// With three positions, the first disables Zurück and the last disables Vor. With a
			// single position, both buttons are disabled, since its ID matches both the first and
			// the last entry.
			if (aktTechnologie.Positioncollection.Count > 0)
			{
				if (aktTechnologie.Positioncollection[0].ID == Pos.ID)
				{
					buZurück.Enabled = false;
				}
				if (aktTechnologie.Positioncollection[aktTechnologie.Positioncollection.Count - 1].ID == Pos.ID)
				{
					buVor.Enabled = false;
				}
			}
			// Tells the resources control which context it runs in: 2 for a production order, 1
			// for a technology.
			if (isFertigungsauftrag)
			{
				ucRessourcen.herkunft = 2;
			}
			else
			{
				ucRessourcen.herkunft = 1;
			}
		}
	}

	public TechArbeitsgangAddDlg(TechnologiePosition TechPos, Technologie AktTechnologie, int Posnummer, bool IsFertigungsauftrag)
	{
		eAktion = Aktion.None;
		cbEigenFremd_CheckedChanged_Enabled = true;
		tbMengeFixValue = decimal.One;
		tbMengeVarValue = decimal.One;
		letzteArtikelnummer = "";
		// Same no-user case as in the first constructor, but this one returns early, so no
		// navigation, position-number or resource setup happens.
		if (User.Current == null)
		{
			InitializeComponent();
			InitializeSchriftartRTB();
			return;
		}
		user = User.Current;
		InitializeCustomizing(Fenvito.Dal.Schema.Tables.Techposition);
		closedByKey = false;
		techPos = TechPos;
		aktTechnologie = AktTechnologie;
		KopiereZeitUndAusschuss();
		isFertigungsauftrag = IsFertigungsauftrag;
		InitializeComponent();
		InitializeSchriftartRTB();
		// Here Init2 runs before InitVLsort and Init, the reverse of the first constructor's
		// order. MaskenLaden is not called, so no existing position data is loaded into the form.
		Init2();
		buVor.Visible = false;
		buZurück.Visible = false;
		InitVLsort();
		Init();
		base.Customizing.RecordChanged();
		tbPosition.Text = Posnummer.ToString();
		aktPosNummer = Posnummer;
		// Leaves the conditions list unfilled while a new position is being entered, because
		// BedingungenShow checks this flag.
		isPositionEdit = false;
		buOK.Text = Sprachtools.Translate("Weiter");
		toolTip.SetToolTip(lEinheit, Sprachtools.Translate("Die benötigte Menge von Erzeugnissen dieses Arbeitsganges, die für die Herstellung der Losgröße der Technologie ({0}) notwendig ist.", techPos.Technologie.Losgröße.ToString("n2")));
		FillMaterialListView();
		UpdateBaugruppenTreeView();
		ucTechnologiePosition.Focus();
		ucTechnologiePosition.Select();
		// Keeps quantities, the own and external work checkboxes, costs and remarks locked until
		// they are unlocked again with true. The focus goes to the position picker instead.
		ActivateMainControls(BActivate: false);
		ZephirDialogHelper.ChangedHandlerInstallieren(this, DatensatzWurdeVerändert);
		if (isFertigungsauftrag)
		{
			ucRessourcen.herkunft = 2;
		}
		else
		{
			ucRessourcen.herkunft = 1;
		}
		// The usage type combo box is hidden only when a new position is added.
		cobVerwendungsart.Visible = false;
	}

	private void InitializeSchriftartRTB()
	{
		rtbArtikelBemerkung.FontVorgabe(SchriftartVoreinstellungen.ArtikelTexte);
		rtbBemerkung.FontVorgabe(SchriftartVoreinstellungen.ArtikelTexte);
	}

	/// <summary>
	/// Sets Protected on each main input to the opposite of BActivate.
	/// </summary>
	private void ActivateMainControls(bool BActivate)
	{
		tbMengeVar.Protected = !BActivate;
		tbMengeFix.Protected = !BActivate;
		ucBenötigteMenge.Protected = !BActivate;
		ucBearbeitungsmenge.Protected = !BActivate;
		cbEigen.Protected = !BActivate;
		cbFremd.Protected = !BActivate;
		cbKalkSperre.Protected = !BActivate;
		// The optional checkbox also stays protected in a production order, even when the other
		// controls are unlocked.
		cbIsoptional.Protected = (!BActivate || isFertigungsauftrag);
		tbFixeKosten.Protected = !BActivate;
		buLangtext.Protected = !BActivate;
		rtbBemerkung.Protected = !BActivate;
	}

	/// <summary>
	/// Returns true if at least one follow-on article was added as a material position, otherwise
	/// false.
	/// </summary>
	private bool AddFolgeartikel(IFolgeartikelZuordnung Zuo)
	{
		bool result = false;
		// An article with ID 1 returns false at once, without looking up any follow-on articles.
		if (Zuo.Artikel.ID == 1)
		{
			return result;
		}
		foreach (Folgeartikel item in EigenleistungMaterial.FolgeArtikel(Zuo))
		{
			// Follow-on articles marked NieVorschlagen are skipped entirely.
			if (item.FolgeartikelAnwendung != FolgeartikelAnwendung.NieVorschlagen)
			{
				string text = Sprachtools.Translate("Soll der Folgeartikel '{0}' als Material mit in die Technologie übernommen werden?", item.FolgeArtikel.Artikelnummer + " - " + item.FolgeArtikel.Bezeichnung);
				string caption = Sprachtools.Translate("Folgeartikel für {0}", Zuo.Artikel.Artikelnummer + " - " + Zuo.Artikel.Bezeichnung);
				// Short-circuit: for any usage other than ImmerVorschlagen, the article is added
				// without asking. Only for ImmerVorschlagen is the Yes/No message box shown, and
				// only a Yes adds it.
				if (item.FolgeartikelAnwendung != FolgeartikelAnwendung.ImmerVorschlagen || MessageBox.Show(this, text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					EigenleistungMaterial eigenleistungMaterial = EigenleistungMaterial.CreateFolgeartikelEigenleistungMaterial(Zuo, item);
					// The true argument is passed on for every follow-on article added here.
					EigenleistungMaterialZuMaterialpositionUmwandeln(eigenleistungMaterial, true);
					result = true;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Builds a new condition from the first selected entry in lvPosition and the radio buttons.
	/// With nothing selected, SelectedItems[0] throws.
	/// </summary>
	private BedingungPosition BedingungAusDialog()
	{
		BedingungPosition bedingungPosition = new BedingungPosition();
		bedingungPosition.PositionID = ((TechnologiePosition)lvPosition.SelectedItems[0].Tag).PosID;
		bedingungPosition.PosNummer = ((TechnologiePosition)lvPosition.SelectedItems[0].Tag).PositionsNummer;
		bedingungPosition.Bezeichnung = ((TechnologiePosition)lvPosition.SelectedItems[0].Tag).Arbeitsgang.Bezeichnung;
		// If neither radio button is checked, BedTyp keeps whatever default the new
		// BedingungPosition has.
		if (rbGleich.Checked)
		{
			bedingungPosition.BedTyp = BedingungsTyp.Gleichzeitig;
		}
		if (rbProz.Checked)
		{
			// The percentage, handover quantity and maximum transport are taken only for the
			// percent-complete type. decimal.Parse uses the current culture and throws on empty or
			// invalid text in tbProz.
			bedingungPosition.BedTyp = BedingungsTyp.ProzentFertig;
			bedingungPosition.BedWertProzent = decimal.Parse(tbProz.Text);
			bedingungPosition.Übergabemenge = ucÜbergabemenge.WertEinheit;
			bedingungPosition.MaxTransport = ucMaxTransport.WertEinheit;
		}
		return bedingungPosition;
	}

	private void BedingungAusListView(BedingungPosition BP)
	{
		// Removes the selected row rather than searching for a given object, so a row must be
		// selected. PositionenShow then refreshes the position list.
		lvBedingungen.SelectedItems[0].Remove();
		PositionenShow();
	}

	/// <summary>
	/// Rebuilds the conditions list from techPos.BedingungCollection, one row per condition.
	/// </summary>
	private void BedingungenShow()
	{
		if (!isPositionEdit)
		{
			return;
		}
		lvBedingungen.Items.Clear();
		foreach (BedingungPosition bedingung in techPos.BedingungCollection)
		{
			// Each row is created with one empty subitem per column, so cells can be addressed by
			// each column header's Index regardless of column order.
			ListViewItem listViewItem = new ListViewItem(new string[lvBedingungen.Columns.Count]);
			listViewItem.SubItems[chPosNrB.Index].Text = bedingung.PosNummer.ToString();
			listViewItem.SubItems[chBezeichnungB.Index].Text = bedingung.Bezeichnung;
			if (bedingung.BedTyp == BedingungsTyp.Gleichzeitig)
			{
				listViewItem.SubItems[chBedingungB.Index].Text = BedingungsTyp.Gleichzeitig.Bezeichnung;
			}
			if (bedingung.BedTyp == BedingungsTyp.ProzentFertig)
			{
				// For percent-complete, the cell shows the number followed by the type's name, for
				// example 50 becomes "50" plus that name. Only this type fills the handover and
				// transport columns.
				listViewItem.SubItems[chBedingungB.Index].Text = bedingung.BedWertProzent.ToString() + BedingungsTyp.ProzentFertig.Bezeichnung;
				listViewItem.SubItems[chÜbergabemenge.Index].Text = bedingung.Übergabemenge.ToString();
				listViewItem.SubItems[chMaxTransport.Index].Text = bedingung.MaxTransport.ToString();
			}
			listViewItem.Tag = bedingung;
			lvBedingungen.Items.Add(listViewItem);
		}
	}

	private void BedingungUpdateInListView(BedingungPosition BP)
	{
		ListViewItem listViewItem = null;
		// Linear search through the rows. With duplicate tags, the last matching row is used.
		for (int i = 0; i < lvBedingungen.Items.Count; i++)
		{
			if (BP == lvBedingungen.Items[i].Tag as BedingungPosition)
			{
				listViewItem = lvBedingungen.Items[i];
			}
		}
		// If no row carries BP, nothing is updated.
		if (listViewItem != null)
		{
			listViewItem.SubItems[chPosNrB.Index].Text = BP.PosNummer.ToString();
			listViewItem.SubItems[chBezeichnungB.Index].Text = BP.Bezeichnung;
			// First writes the type's name. For percent-complete, the next step overwrites it with
			// the percentage followed by that name.
			listViewItem.SubItems[chBedingungB.Index].Text = BP.BedTyp.Bezeichnung;
			if (BP.BedTyp == BedingungsTyp.ProzentFertig)
			{
				listViewItem.SubItems[chBedingungB.Index].Text = BP.BedWertProzent.ToString() + BedingungsTyp.ProzentFertig.Bezeichnung;
			}
			if (BP.BedTyp == BedingungsTyp.ProzentFertig)
			{
				// The quantity cells come from the dialog's unit controls, not from BP. A null
				// value leaves the existing cell text as it was.
				if (ucÜbergabemenge.WertEinheit != null)
				{
					listViewItem.SubItems[chÜbergabemenge.Index].Text = ucÜbergabemenge.WertEinheit.ToString();
				}
				if (ucMaxTransport.WertEinheit != null)
				{
					listViewItem.SubItems[chMaxTransport.Index].Text = ucMaxTransport.WertEinheit.ToString();
				}
			}
		}
	}
}
