/*
 * Searches stored documents for one business area and shows them in two virtual lists: unposted
 * ones (bVerbucht = 0) on the first tab and posted ones (bVerbucht = 1, joined to Buchung) on the
 * second. Search text, search kind and the optional range fields are turned into SQL text, which
 * the active list receives through Init and then fills row by row through lvBelege_QueryItem.
 * Setting User supplies the database connection, and setting Bereich starts the first search.
 * Until isLoading is false and both dbConn and wawiBereich are set, every load request returns
 * without querying. Changes to any input control are forwarded to the base class through
 * OnBenutzereingabe.
 */
using KontoPicker = FiBuModul.KontoPicker;
using WindowsControlLibrary;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul.Base;
using FiBuModul.FiBuEinrichtung;
using ReWeModul.Buchung.GUI;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interop;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;

namespace BelegVerbuchen;

/// <summary>
/// Search panel for documents, split into an unposted tab and a posted tab that share filters,
/// column layout and row filling.
/// </summary>
public class BelegeSuchPanel : SuchPanel
{
	private IContainer components;

	private ImageList imageList1;

	private GroupBox gbSuche;

	private ColumnHeader chBelegnr1;

	private ColumnHeader chBelegNr1Gebucht;

	private ColumnHeader chBelegnr2;

	private ColumnHeader chBelegnr2Gebucht;

	public SuchergebnisLabel tbSearchResult;

	private KontoPicker ucPickerVon;

	private KontoPicker ucPickerBis;

	private ColumnHeader chVertreter1;

	private ColumnHeader chVertreter11;

	private ColumnHeader chVertreter21;

	private ColumnHeader chVertreter2;

	private ColumnHeader chAbgeschlossen;

	private ColumnHeader chAbgeschlossen1;

	/// <summary>
	/// The following translated strings are both the combo box items and the values that
	/// cobSuchArt.Text is compared against in the query builders, so each item text and its
	/// comparison must come from the same field.
	/// </summary>
	private string AlleAbgBelege = Sprachtools.Translate("Abgeschl.Belege");

	private string AlleFelder = Sprachtools.Translate("Alle Felder");

	private string BelegNummer = Sprachtools.Translate("Belegnummer 1+2");

	private string Betrag = Sprachtools.Translate("Betrag");

	private string Datum = Sprachtools.Translate("Datum");

	private string Faellig = Sprachtools.Translate("Fällig");

	/// <summary>
	/// Display text for a true flag in the printed and closed columns; false shows an empty string.
	/// </summary>
	private string ja = Sprachtools.S_Ja;

	private string KST = Sprachtools.Translate("KST 1+2+3");

	private string Kunden = Sprachtools.Translate("Kunden");

	private string Lieferanten = Sprachtools.Translate("Lieferanten");

	/// <summary>
	/// Tooltip text shown for the previous mouse position, passed as Oldtext so the tooltip helper
	/// can compare old and new text.
	/// </summary>
	private string strText = "";

	private WaWiBereich wawiBereich;

	private IKontoInterface KontoBis;

	private IKontoInterface KontoVon;

	/// <summary>
	/// Accounting start date read in the constructor; when null, both queries skip the lower bound
	/// on p.dateErstellung.
	/// </summary>
	private ZephirDate FiBuStart;

	private GroupBox groupBox1;

	private Button buErweitern;

	public ZephirComboBox cobSuchArt;

	public ZephirTextBox tbSuche;

	private ZephirLabel laSuche;

	private ZephirTabControl tabControl1;

	private ZephirVirtualListView lvBelege;

	private ZephirLabel label3;

	private ZephirLabel label4;

	private ZephirLabel label7;

	private ZephirLabel label8;

	private ColumnHeader chKL;

	private ColumnHeader chName;

	private ColumnHeader chWert;

	private ColumnHeader chDatum;

	private ZephirLabel label9;

	private ZephirLabel label2;

	private ZephirDatePicker tbDatumBis;

	private ZephirDatePicker tbdatumvon;

	private ZephirTextBox tbBelegNrVon;

	private ZephirTextBox tbBelegNrBis;

	private ZephirVirtualListView lvgebuchteBelege;

	private ZephirCheckBox cbaktPeriode;

	private TabPage tabBelege;

	private TabPage tabVerbuchteBelege;

	private ColumnHeader chBelegTyp;

	private ColumnHeader chFällig;

	private ColumnHeader chRabatt;

	private ColumnHeader chZuschlag;

	private ColumnHeader chDruck;

	private ColumnHeader chBearbeiter;

	private ColumnHeader chKst1;

	private ColumnHeader chKst2;

	private ColumnHeader chKst3;

	private ColumnHeader chBelegTyp1;

	private ColumnHeader chKL1;

	private ColumnHeader chName1;

	private ColumnHeader chWert1;

	private ColumnHeader chDatum1;

	private ColumnHeader chFällig1;

	private ColumnHeader chRabatt1;

	private ColumnHeader chZuschlag1;

	private ColumnHeader chDruck1;

	private ColumnHeader chBearbeiter1;

	private ColumnHeader chKst11;

	private ColumnHeader chKst21;

	private ZephirListView lvBelege2;

	private UserPicker ucBearbeiter;

	private Label label1;

	private ColumnHeader chKst31;

	private bool extended = true;

	/// <summary>
	/// Der Listviewcontrol, der im derzeit gewählten Tab liegt
	/// </summary>
	public override ZephirListView ActiveListView
	{
		get
		{
			// Any tab other than tabBelege counts as the posted tab.
			if (tabControl1.SelectedTab == tabBelege)
			{
				return lvBelege;
			}
			return lvgebuchteBelege;
		}
	}

	/// <summary>
	/// Das Suchergebnis aller nicht gebuchten Belege
	/// </summary>
	public ZephirVirtualListView BelegeListView => lvBelege;

	/// <summary>
	/// Das Suchergebnis aller gebuchten Belege
	/// </summary>
	public ZephirVirtualListView GebuchteBelegeListView => lvgebuchteBelege;

	/// <summary>
	/// Der Tab-Control, der die Listen enthält.
	/// </summary>
	public TabControl TabControl => tabControl1;

	public override User User
	{
		set
		{
			// The account pickers get the same user; the connection and account kinds are
			// refreshed only for a non-null user, so assigning null keeps the previous dbConn.
			user = value;
			ucPickerVon.user = value;
			ucPickerBis.user = value;
			if (value != null)
			{
				dbConn = user.Datenbankverbindung;
				ucPickerBis.SetKontoArt();
				ucPickerVon.SetKontoArt();
			}
		}
	}

	public WaWiBereich Bereich
	{
		set
		{
			wawiBereich = value;
			// Assigning the area immediately runs a search for the selected tab, because loads are
			// refused while wawiBereich is null.
			SucheBeginnen();
		}
	}

	public BelegeSuchPanel()
	{
		// Kept true while controls are built and filled, so the change events fired by setup (for
		// example SelectedIndex below) reach no load method.
		isLoading = true;
		InitializeComponent();
		// Without a current user the constructor stops here, and isLoading stays true, so later
		// load calls return at once.
		if (User.Current == null)
		{
			return;
		}
		cbaktPeriode.Checked = true;
		ucPickerBis.ShowComboBox = false;
		ucPickerBis.SetKontoArt();
		ucPickerVon.SetKontoArt();
		ucPickerVon.NurPersonKonto = true;
		ucPickerBis.NurPersonKonto = true;
		// Item order fixes the indexes: index 1 is "Alle Felder", which becomes the default search
		// kind.
		cobSuchArt.Items.Add(AlleAbgBelege);
		cobSuchArt.Items.Add(AlleFelder);
		cobSuchArt.Items.Add(BelegNummer);
		cobSuchArt.Items.Add(Betrag);
		cobSuchArt.Items.Add(Datum);
		cobSuchArt.Items.Add(Faellig);
		cobSuchArt.Items.Add(KST);
		cobSuchArt.SelectedIndex = 1;
		// One array sized from lvBelege's 18 columns is applied to both lists; this works only
		// because both lists add their columns in the same order. Entries not set here keep the
		// enum's default value.
		ZephirColumnTypes[] spaltenTypen = new ZephirColumnTypes[lvBelege.Columns.Count];
		spaltenTypen[chBelegnr1.Index] = ZephirColumnTypes.String;
		spaltenTypen[chBelegnr2.Index] = ZephirColumnTypes.String;
		spaltenTypen[chDatum.Index] = ZephirColumnTypes.Datum;
		spaltenTypen[chFällig.Index] = ZephirColumnTypes.Datum;
		spaltenTypen[chKL.Index] = ZephirColumnTypes.String;
		spaltenTypen[chKst1.Index] = ZephirColumnTypes.String;
		spaltenTypen[chKst2.Index] = ZephirColumnTypes.String;
		spaltenTypen[chKst3.Index] = ZephirColumnTypes.String;
		spaltenTypen[chRabatt.Index] = ZephirColumnTypes.Decimal;
		spaltenTypen[chZuschlag.Index] = ZephirColumnTypes.Decimal;
		spaltenTypen[chVertreter1.Index] = ZephirColumnTypes.String;
		spaltenTypen[chVertreter2.Index] = ZephirColumnTypes.String;
		spaltenTypen[chWert.Index] = ZephirColumnTypes.Decimal;
		lvBelege.SetColumnTypes(spaltenTypen);
		lvgebuchteBelege.SetColumnTypes(spaltenTypen);
		lvBelege.QueryItem += lvBelege_QueryItem;
		lvgebuchteBelege.QueryItem += lvBelege_QueryItem;
		ucPickerBis.AuswahlGeändert += KontoBisAusgewählt;
		ucPickerVon.AuswahlGeändert += KontoVonAusgewählt;
		isLoading = false;
		// Maps stored flag values 0 and 1 to an empty cell and the translated yes text.
		lvBelege.MappingerstellenAllgemein(chDruck.Index, new int[2] { 0, 1 }, new string[2] { "", ja });
		lvBelege.MappingerstellenAllgemein(chAbgeschlossen.Index, new int[2] { 0, 1 }, new string[2] { "", ja });
		lvBelege.MappingerstellenBelegtypen(chBelegTyp.Index, BelegTypenEnum.GetValues());
		lvgebuchteBelege.MappingerstellenAllgemein(chDruck1.Index, new int[2] { 0, 1 }, new string[2] { "", ja });
		lvgebuchteBelege.MappingerstellenAllgemein(chAbgeschlossen1.Index, new int[2] { 0, 1 }, new string[2] { "", ja });
		lvgebuchteBelege.MappingerstellenBelegtypen(chBelegTyp1.Index, BelegTypenEnum.GetValues());
		FiBuStart = FiBuParameter.GetFibuParameter().StartFibu;
	}

	/// <summary>
	/// Suche die Belege und lade sie in den Listviewcontrol der aktiven Tabpage.
	/// </summary>
	public void BelegeLaden(string Search, string Art)
	{
		// Search and Art are not read here; the query text comes from tbSuche and cobSuchArt
		// inside GetAlleBelegeQueryString.
		if (isLoading || dbConn == null || wawiBereich == null)
		{
			return;
		}
		string qry = GetAlleBelegeQueryString(NurID: false);
		lvgebuchteBelege.SetSortingColumn("BelegNummer asc,BelegID", aufsteigend: true);
		// Hands the SQL, the key column belegID and the value 500 to the virtual list; rows are
		// then built through lvBelege_QueryItem.
		lvBelege.Init(dbConn, qry, "belegID", 500);
		tbSearchResult.Text = Sprachtools.Translate("Datensätze: {0}", lvBelege.ItemCount.ToString());
	}

	/// <summary>
	/// Returns extra conditions from the extended filter fields, each starting with " and ", so the
	/// result can be appended directly after the main predicate. An empty string means no extra
	/// filter. Example: accounts 10000 to 19999 give " and l.Nummer &gt;= 10000 and l.Nummer &lt;=
	/// 19999".
	/// </summary>
	public string ErweiterungAbfragen()
	{
		string bedingungen = "";
		if (extended && !isLoading && wawiBereich != null)
		{
			if (ucPickerVon.Konto != null)
			{
				bedingungen = bedingungen + " and l.Nummer >= " + ucPickerVon.Konto.KontoNr;
			}
			if (ucPickerBis.Konto != null)
			{
				bedingungen = bedingungen + " and l.Nummer <= " + ucPickerBis.Konto.KontoNr;
			}
			if (tbdatumvon.ZephirValue != null)
			{
				bedingungen = bedingungen + " and p.dateAusgang >= '" + DB_Connection.DateTimeToDBString(tbdatumvon.ZephirValue.Date) + "'";
			}
			if (tbDatumBis.ZephirValue != null)
			{
				// The upper date bound gets " 23:59:59" appended so that documents from any time
				// on the last day still match.
				bedingungen = bedingungen + " and p.dateAusgang <= '" + DB_Connection.DateTimeToDBString(tbDatumBis.ZephirValue.Date) + " 23:59:59'";
			}
			if (tbBelegNrVon.Text != "")
			{
				bedingungen = bedingungen + " and p.BelegNummer >= " + DbTools.ValueToDBValue(tbBelegNrVon.Text);
			}
			if (tbBelegNrBis.Text != "")
			{
				bedingungen = bedingungen + " and p.BelegNummer <= " + DbTools.ValueToDBValue(tbBelegNrBis.Text);
			}
			// The processing user is matched by first and last name in the joined user table, not
			// by an ID.
			if (ucBearbeiter.Mitarbeiter != null)
			{
				bedingungen = bedingungen + " and u.aVName =" + DbTools.ValueToDBValue(ucBearbeiter.Mitarbeiter.Vorname);
				bedingungen = bedingungen + " and u.aName =" + DbTools.ValueToDBValue(ucBearbeiter.Mitarbeiter.Nachname);
			}
		}
		return bedingungen;
	}

	/// <summary>
	/// Builds the full select for unposted documents. With NurID true only p.BelegID is selected;
	/// the filter is the same either way. Each condition piece ends in " and ", and the search-kind
	/// branch supplies the final predicate (a search expression or " 1=1 "), so every branch must
	/// add one. Example for Verkauf with "Alle Felder": where p.bVerbucht = 0 and [date bound and]
	/// l.eTyp=... and BelegTyp in(...) and [non-zero total and] search expression, followed by the
	/// extension conditions.
	/// </summary>
	public string GetAlleBelegeQueryString(bool NurID)
	{
		string suchString = tbSuche.Text;
		string abfrage = "select ";
		if (!NurID)
		{
			// The column names selected here must include those read in lvBelege_QueryItem,
			// because that callback fills rows for this query as well.
			abfrage += "p.BelegTyp, p.BelegNummer, p.BelegNummer2, l.Nummer, ConCat(l.aFirm1,' ', l.aFirm2) as Bezeichnung, fpGesamtwert+fpSteuerBetrag as Betrag, dateAusgang, dateFaellig,  fpRabatt, fpEnergieZuschlag, ConCat(u.aVName,' ',u.aName) as Username, druckstatus, kst1.nummer as Kostenstelle1, kst2.nummer as Kostenstelle2, kst3.nummer as Kostenstelle3, vert1.nummer as Vertr1, vert2.nummer as Vertr2, bGebucht, ";
		}
		abfrage = abfrage + "p.BelegID from EinkaufBeleg p left join Kunden l on l.KundenID=p.GeschaeftspartnerID left join kostenstelle kst1 on p.defaultkostenstelleID = kst1.kostenstelleID left join kostenstelle kst2 on p.defaultkostenstelleID2 = kst2.kostenstelleID left join kostenstelle kst3 on p.defaultkostenstelleID3 = kst3.kostenstelleID left join vertreter vert1 on p.defaultVertreterID1 = vert1.vertreterID left join vertreter vert2 on p.defaultVertreterID2 = vert2.vertreterID left join " + User.Current.table + " u on p.bearbeiterID = u.userID";
		string bedingung = " where p.bVerbucht = 0 and ";
		if (FiBuStart != null)
		{
			bedingung = bedingung + "p.dateErstellung >= " + DbTools.ValueToDBValue(FiBuStart) + " and ";
		}
		// Einkauf and Verkauf each restrict the partner type and allow three document type codes;
		// any other area adds no type filter.
		if (wawiBereich == WaWiBereich.Einkauf)
		{
			bedingung += string.Format("l.eTyp={0} and BelegTyp in({1},{2},{3}) and ", (int)GeschäftspartnerTyp.Lieferant, 1610612741, 1073741831, 1610612744);
		}
		else if (wawiBereich == WaWiBereich.Verkauf)
		{
			bedingung += string.Format("l.eTyp={0} and BelegTyp in({1},{2},{3}) and ", (int)GeschäftspartnerTyp.Kunde, 536870917, 7, 536870920);
		}
		// Unless the accounting parameters allow posting zero-value documents, documents whose
		// total including tax is 0 are hidden.
		if (!FiBuParameter.GetFibuParameter(User.Current).NullBelegeVerbuchen)
		{
			bedingung += " fpGesamtwert+fpSteuerBetrag <> 0 and ";
		}
		if (cobSuchArt.Text == AlleFelder)
		{
			bedingung += SucheToolkit.GetSuchString(new string[8] { "l.Nummer", "l.aFirm1", "l.aFirm2", "p.BelegNummer", "p.aLieferantenBez", "fpGesamtwert", "dateAusgang", "fpGesamtwert+fpSteuerBetrag" }, suchString);
		}
		else if (cobSuchArt.Text == AlleAbgBelege)
		{
			// Same fields as "Alle Felder", but limited to documents with bGebucht = 1.
			bedingung += " p.bGebucht = 1 and ";
			bedingung += SucheToolkit.GetSuchString(new string[8] { "l.Nummer", "l.aFirm1", "l.aFirm2", "p.BelegNummer", "p.aLieferantenBez", "fpGesamtwert", "dateAusgang", "fpGesamtwert+fpSteuerBetrag" }, suchString);
		}
		else if (cobSuchArt.Text == Datum)
		{
			// If the text does not parse as a date, the exception is swallowed and the raw text is
			// searched as typed.
			try
			{
				suchString = DB_Connection.DateTimeToDBString(DateTime.Parse(suchString));
			}
			catch (Exception)
			{
			}
			bedingung += SucheToolkit.GetSuchString(new string[1] { "dateAusgang" }, suchString);
		}
		else if (cobSuchArt.Text == Faellig)
		{
			try
			{
				suchString = DB_Connection.DateTimeToDBString(DateTime.Parse(suchString));
			}
			catch (Exception)
			{
			}
			bedingung += SucheToolkit.GetSuchString(new string[1] { "dateFaellig" }, suchString);
		}
		else if (cobSuchArt.Text == Betrag)
		{
			try
			{
				// A parsed amount is converted to database decimal format; unparseable text is
				// searched unchanged.
				suchString = DB_Connection.DecimalToDBDecimal(decimal.Parse(suchString));
			}
			catch (Exception)
			{
			}
			bedingung += SucheToolkit.GetSuchString(new string[3] { "fpGesamtwert+fpSteuerBetrag", " fpGesamtwert", "fpSteuerBetrag" }, suchString);
		}
		else if (cobSuchArt.Text == BelegNummer)
		{
			bedingung += SucheToolkit.GetSuchString(new string[2] { "BelegNummer", "BelegNummer2" }, suchString);
		}
		else if (cobSuchArt.Text == KST)
		{
			bedingung += SucheToolkit.GetSuchString(new string[3] { "kst1.nummer", "kst2.nummer", "kst3.nummer" }, suchString);
		}
		else
		{
			bedingung += " 1=1 ";
		}
		// The extended range filters are appended last, after the search predicate has closed the
		// " and " chain.
		bedingung += ErweiterungAbfragen();
		return abfrage + bedingung;
	}

	public override void Listenwechsel()
	{
		// Moves focus in a cycle: from the search box to the active list, from the unposted tab to
		// the posted list, otherwise back to the search box.
		if (gbSuche.ContainsFocus)
		{
			EnsureListViewSelected(ActiveListView);
		}
		else if (tabControl1.SelectedTab == tabBelege)
		{
			EnsureListViewSelected(lvgebuchteBelege);
		}
		else
		{
			SuchfeldFokussieren();
		}
	}

	public override void SucheBeginnen()
	{
		if (tabControl1.SelectedTab == tabBelege)
		{
			BelegeLaden(tbSuche.Text, cobSuchArt.Text);
		}
		else
		{
			VerbuchteBelegeLaden(tbSuche.Text, cobSuchArt.Text);
		}
	}

	public override void SuchfeldFokussieren()
	{
		base.ActiveControl = tbSuche;
	}

	/// <summary>
	/// Aktualisiert den eingegebenen Belegeintrag im Listview, falls er sich auf der aktuell geladenen Seite befindet.
	/// Wird aufgerufen von außen nach einer Belegänderung.
	/// </summary>
	public void UpdateListViewItem(IBeleg AktBeleg)
	{
		// Refreshes a single unposted row from a changed document object, using the same column
		// formatting as lvBelege_QueryItem, so the row matches a freshly loaded one.
		if (AktBeleg == null)
		{
			return;
		}
		// Looks the row up by the document ID stored in the row tag; documents not currently
		// loaded in lvBelege are left alone.
		ListViewItem belegZeile = lvBelege.FindByTag(AktBeleg.ID);
		if (belegZeile == null)
		{
			return;
		}
		belegZeile.SubItems[chName.Index].Text = AktBeleg.Geschäftspartner.Firmenname;
		belegZeile.SubItems[chBelegnr1.Index].Text = AktBeleg.BelegNummer.ToString();
		belegZeile.SubItems[chBelegnr2.Index].Text = AktBeleg.BelegNummer2.ToString();
		belegZeile.SubItems[chBelegTyp.Index].Text = BelegeToolkit.BelegTypKurzzeichen(AktBeleg.BelegTyp);
		belegZeile.SubItems[chKL.Index].Text = AktBeleg.Geschäftspartner.KontoNr.ToString();
		belegZeile.SubItems[chDatum.Index].Text = AktBeleg.BelegDatum.Date.ToShortDateString();
		belegZeile.SubItems[chWert.Index].Text = (AktBeleg.Gesamtwert + AktBeleg.SteuerBetrag).ToString("n2");
		belegZeile.SubItems[chFällig.Index].Text = AktBeleg.FälligkeitsDatum.Date.ToShortDateString();
		belegZeile.SubItems[chRabatt.Index].Text = AktBeleg.BelegRabatt.ToString("n2");
		belegZeile.SubItems[chZuschlag.Index].Text = AktBeleg.EnergiekostenZuschlag.ToString("n2");
		belegZeile.SubItems[chKst1.Index].Text = ((AktBeleg.DefaultKostenstelle != null) ? AktBeleg.DefaultKostenstelle.Nummer.ToString() : "");
		belegZeile.SubItems[chKst2.Index].Text = ((AktBeleg.DefaultKostenstelle2 != null) ? AktBeleg.DefaultKostenstelle2.Nummer.ToString() : "");
		belegZeile.SubItems[chKst3.Index].Text = ((AktBeleg.DefaultKostenstelle3 != null) ? AktBeleg.DefaultKostenstelle3.Nummer.ToString() : "");
		belegZeile.SubItems[chBearbeiter.Index].Text = AktBeleg.Bearbeiter.VollName;
		belegZeile.SubItems[chDruck.Index].Text = (AktBeleg.Ausgedruckt ? Sprachtools.S_Ja : "");
		belegZeile.SubItems[chVertreter1.Index].Text = ((AktBeleg.DefaultVertreter1 != null) ? AktBeleg.DefaultVertreter1.Nummer : "");
		belegZeile.SubItems[chVertreter2.Index].Text = ((AktBeleg.DefaultVertreter2 != null) ? AktBeleg.DefaultVertreter2.Nummer : "");
		belegZeile.SubItems[chAbgeschlossen.Index].Text = (AktBeleg.Abgeschlossen ? Sprachtools.S_Ja : "");
		try
		{
			// An ArgumentException from setting the icon index is swallowed, so the text columns
			// stay updated even if the icon cannot be set.
			belegZeile.ImageIndex = (AktBeleg.Abgeschlossen ? 1 : 0);
		}
		catch (ArgumentException)
		{
		}
	}

	/// <summary>
	/// Suche die Belege und lade sie in den Listviewcontrol der aktiven Tabpage.
	/// </summary>
	public void VerbuchteBelegeLaden(string Search, string Art)
	{
		if (isLoading || dbConn == null || wawiBereich == null)
		{
			return;
		}
		// The inner join to Buchung can return one row per posting of the same document; DISTINCT
		// collapses these duplicates to one row per document.
		string abfrage = "select DISTINCT p.BelegTyp, p.BelegNummer, p.BelegNummer2, l.Nummer, ConCat(l.aFirm1,' ', l.aFirm2) as Bezeichnung, fpGesamtwert+fpSteuerBetrag as betrag, dateAusgang, dateFaellig, fpRabatt, fpEnergieZuschlag, ConCat(u.aVName,' ',u.aName) as username, druckstatus, kst1.nummer as kostenstelle1, kst2.nummer as kostenstelle2, kst3.nummer as kostenstelle3, vert1.nummer as vertr1, vert2.nummer as vertr2, bGebucht, p.BelegID from EinkaufBeleg p join Buchung b on b.urBelegID = p.BelegID left join Kunden l on l.KundenID=p.GeschaeftspartnerID left join Buchungsperiode bp on b.periodeID= bp.periodeiD left join kostenstelle kst1 on p.defaultkostenstelleID = kst1.kostenstelleID left join kostenstelle kst2 on p.defaultkostenstelleID2 = kst2.kostenstelleID left join kostenstelle kst3 on p.defaultkostenstelleID3 = kst3.kostenstelleID left join vertreter vert1 on p.defaultVertreterID1 = vert1.vertreterID left join vertreter vert2 on p.defaultVertreterID2 = vert2.vertreterID left join " + User.Current.table + " u on p.bearbeiterID = u.userID ";
		string bedingung = " where p.bVerbucht=1 and ";
		if (FiBuStart != null)
		{
			bedingung = bedingung + "p.dateErstellung >= " + DbTools.ValueToDBValue(FiBuStart) + " and ";
		}
		if (wawiBereich == WaWiBereich.Einkauf)
		{
			bedingung += string.Format("l.eTyp={0} and BelegTyp in({1},{2},{3}) and ", (int)GeschäftspartnerTyp.Lieferant, 1610612741, 1073741831, 1610612744);
		}
		else if (wawiBereich == WaWiBereich.Verkauf)
		{
			bedingung += string.Format("l.eTyp={0} and BelegTyp in({1},{2},{3}) and ", (int)GeschäftspartnerTyp.Kunde, 536870917, 7, 536870920);
		}
		// When checked, only documents posted in a period whose status is Aktuell are listed.
		if (cbaktPeriode.Checked)
		{
			bedingung = bedingung + " b.PeriodeID = bp.PeriodeID and bp.eStatus =" + BPStatus.Aktuell.ID + " and ";
		}
		if (cobSuchArt.Text == AlleFelder)
		{
			bedingung += SucheToolkit.GetSuchString(new string[6] { "l.Nummer", "p.BelegNummer", "p.aLieferantenBez", "fpGesamtwert", "dateAusgang", "fpGesamtwert+fpSteuerBetrag" }, Search);
		}
		else if (cobSuchArt.Text == AlleAbgBelege)
		{
			bedingung += " p.bGebucht = 1 and ";
			bedingung += SucheToolkit.GetSuchString(new string[6] { "l.Nummer", "p.BelegNummer", "p.aLieferantenBez", "fpGesamtwert", "dateAusgang", "fpGesamtwert+fpSteuerBetrag" }, Search);
		}
		else if (cobSuchArt.Text == Betrag)
		{
			try
			{
				Search = DbTools.ValueToDBValue(decimal.Parse(Search));
			}
			catch (Exception)
			{
			}
			bedingung += SucheToolkit.GetSuchString(new string[3] { "fpGesamtwert+fpSteuerBetrag", " fpGesamtwert", "fpSteuerBetrag" }, Search);
		}
		else if (cobSuchArt.Text == Datum)
		{
			try
			{
				Search = DB_Connection.DateTimeToDBString(DateTime.Parse(Search));
			}
			catch (Exception)
			{
			}
			// Date search on posted documents also checks dateBelegdatum, and the document number
			// search below also checks aBelegNr1 and aBelegNr2.
			bedingung += SucheToolkit.GetSuchString(new string[2] { "dateAusgang", "dateBelegdatum" }, Search);
		}
		else if (cobSuchArt.Text == Faellig)
		{
			try
			{
				Search = DB_Connection.DateTimeToDBString(DateTime.Parse(Search));
			}
			catch (Exception)
			{
			}
			bedingung += SucheToolkit.GetSuchString(new string[1] { "dateFaellig" }, Search);
		}
		else if (cobSuchArt.Text == BelegNummer)
		{
			bedingung += SucheToolkit.GetSuchString(new string[4] { "BelegNummer", "BelegNummer2", "aBelegNr1", "aBelegNr2" }, Search);
		}
		else if (cobSuchArt.Text == KST)
		{
			bedingung += SucheToolkit.GetSuchString(new string[3] { "kst1.nummer", "kst2.nummer", "kst3.nummer" }, Search);
		}
		else
		{
			bedingung += " 1=1 ";
		}
		bedingung += ErweiterungAbfragen();
		// Sorted by document number and then by BelegID, which keeps the order stable for equal
		// numbers.
		lvgebuchteBelege.SetSortingColumn("BelegNummer asc,BelegID", aufsteigend: true);
		lvgebuchteBelege.Init(dbConn, abfrage + bedingung, "belegID", 500);
		tbSearchResult.Text = Sprachtools.Translate("Datensätze: {0}", lvgebuchteBelege.ItemCount.ToString());
	}

	/// <summary>
	/// The base class switches the extended state; when the button afterwards reads "Verringern",
	/// the panel is made 12 pixels narrower.
	/// </summary>
	private void buErweitern_Click(object sender, EventArgs e)
	{
		OnErweitern(buErweitern);
		if (buErweitern.Text == Sprachtools.Translate("Verringern"))
		{
			base.Size = new Size(base.Size.Width - 12, base.Size.Height);
		}
	}

	private void cbaktPeriode_CheckedChanged(object sender, EventArgs e)
	{
		OnBenutzereingabe(sender, e);
	}

	private void cobSuchArt_SelectedIndexChanged(object sender, EventArgs e)
	{
		OnBenutzereingabe(sender, e);
	}

	/// <summary>
	/// Stores the picked account and searches only once both ends of the account range are set.
	/// </summary>
	private void KontoBisAusgewählt(object sender, EventArgs e)
	{
		KontoBis = ucPickerBis.Konto;
		if (ucPickerVon.Konto != null && ucPickerBis.Konto != null)
		{
			SucheBeginnen();
		}
	}

	private void KontoVonAusgewählt(object sender, EventArgs e)
	{
		KontoVon = ucPickerVon.Konto;
		if (ucPickerVon.Konto != null && ucPickerBis.Konto != null)
		{
			SucheBeginnen();
		}
	}

	private void lvBelege_MouseMove(object sender, MouseEventArgs e)
	{
		OnMouseMove(e);
	}

	/// <summary>
	/// Fills one virtual row from a record; shared by both lists, so both queries must provide
	/// every column read here. Icon 0 marks an open document and icon 1 a closed one (bGebucht),
	/// matching the two images in imageList1.
	/// </summary>
	private void lvBelege_QueryItem(ListViewItem LVI, DataRecordEx DR)
	{
		BelegTyp belegTyp = (BelegTyp)DR.GetInt32("BelegTyp");
		bool abgeschlossen = DR.GetBoolean("bGebucht");
		LVI.SubItems[chName.Index].Text = DR.GetString("Bezeichnung");
		LVI.SubItems[chBelegnr1.Index].Text = DR.GetString("BelegNummer");
		LVI.SubItems[chBelegnr2.Index].Text = DR.GetString("BelegNummer2");
		LVI.SubItems[chBelegTyp.Index].Text = BelegeToolkit.BelegTypKurzzeichen(belegTyp);
		LVI.SubItems[chKL.Index].Text = DR.GetString("Nummer");
		LVI.SubItems[chDatum.Index].Text = DR.GetDateTime("dateAusgang").ToShortDateString();
		LVI.SubItems[chWert.Index].Text = DR.GetDecimal("betrag").ToString("n2");
		LVI.SubItems[chFällig.Index].Text = DR.GetDateTime("dateFaellig").ToShortDateString();
		LVI.SubItems[chRabatt.Index].Text = DR.GetDecimal("fpRabatt").ToString("n2");
		LVI.SubItems[chZuschlag.Index].Text = DR.GetDecimal("fpEnergieZuschlag").ToString("n2");
		LVI.SubItems[chKst1.Index].Text = DR.GetString("kostenstelle1");
		LVI.SubItems[chKst2.Index].Text = DR.GetString("kostenstelle2");
		LVI.SubItems[chKst3.Index].Text = DR.GetString("kostenstelle3");
		LVI.SubItems[chBearbeiter.Index].Text = DR.GetString("username");
		LVI.SubItems[chDruck.Index].Text = (DR.GetBoolean("druckstatus") ? ja : "");
		LVI.SubItems[chVertreter1.Index].Text = DR.GetString("vertr1");
		LVI.SubItems[chVertreter2.Index].Text = DR.GetString("vertr2");
		LVI.SubItems[chAbgeschlossen.Index].Text = (DR.GetBoolean("bGebucht") ? ja : "");
		if (!abgeschlossen)
		{
			LVI.ImageIndex = 0;
		}
		else
		{
			LVI.ImageIndex = 1;
		}
	}

	/// <summary>
	/// Shows a tooltip with the open or closed state when the mouse is over the first 34 pixels of
	/// a row in lvBelege.
	/// </summary>
	protected override void OnMouseMove(MouseEventArgs e)
	{
		if (lvBelege.ItemCount == 0)
		{
			return;
		}
		// Derives the row under the cursor from the vertical scroll position, a 21 pixel header
		// and 19 pixel rows. Example: scroll position 40 and Y = 80 give 40 + 59 / 19 = 43.
		int iNewIndex = Win32.GetScrollPos(lvBelege.Handle, 1) + (e.Y - 21) / 19;
		if (iNewIndex < 0 || iNewIndex >= lvBelege.ItemCount)
		{
			return;
		}
		ListViewItem belegZeile = lvBelege.Items2[iNewIndex];
		if (belegZeile != null && e.X < 34)
		{
			string tooltipText = "";
			RequestToolTipEventArgs requestToolTipEventArgs = new RequestToolTipEventArgs(belegZeile);
			// The state is read again from the database using the BelegID stored in the row tag,
			// not taken from the row's own cells.
			using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx("select bGebucht from einkaufbeleg where belegID=" + ((int)belegZeile.Tag).ToString()))
			{
				if (reader.Read())
				{
					tooltipText = ((!reader.GetBoolean("bGebucht")) ? Sprachtools.Translate("Beleg ist nicht abgeschlossen") : Sprachtools.Translate("Beleg ist abgeschlossen"));
				}
			}
			requestToolTipEventArgs.Oldtext = strText;
			requestToolTipEventArgs.SetToolTip(tooltipText);
			strText = tooltipText;
		}
		else
		{
			// Outside the icon area the tooltip is cleared and the remembered text is reset.
			new RequestToolTipEventArgs(belegZeile)
			{
				Oldtext = ""
			}.SetToolTip(null);
			strText = "";
		}
	}

	/// <summary>
	/// Each of the following handlers passes the change to the base class as user input.
	/// </summary>
	private void tbBelegNrBis_TextChanged(object sender, EventArgs e)
	{
		OnBenutzereingabe(sender, e);
	}

	private void tbBelegNrVon_TextChanged(object sender, EventArgs e)
	{
		OnBenutzereingabe(sender, e);
	}

	private void tbDatumBis_Validated(object sender, EventArgs e)
	{
		OnBenutzereingabe(sender, e);
	}

	private void tbdatumvon_Validated(object sender, EventArgs e)
	{
		OnBenutzereingabe(sender, e);
	}

	private void tbSuche_TextChanged(object sender, EventArgs e)
	{
		OnBenutzereingabe(sender, e);
	}

	private void ucBearbeiter_AuswahlGeändert(object sender, EventArgs e)
	{
		OnBenutzereingabe(sender, e);
	}

	private void ucPickerBis_AuswahlGeändert(object sender, EventArgs e)
	{
		OnBenutzereingabe(sender, e);
	}

	private void ucPickerVon_AuswahlGeändert(object sender, EventArgs e)
	{
		OnBenutzereingabe(sender, e);
	}

	/// <summary>
	/// Disposes the component container (which owns imageList1) before the base class disposes the
	/// controls.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Builds the search group on top and the two tab pages below. Both lists get 18 columns in the
	/// same order, which the constructor's shared column types and mappings depend on. A tab change
	/// is wired to the combo box handler, so switching tabs counts as user input.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BelegeSuchPanel));
		this.imageList1 = new System.Windows.Forms.ImageList(this.components);
		this.gbSuche = new System.Windows.Forms.GroupBox();
		this.label1 = new System.Windows.Forms.Label();
		this.ucBearbeiter = new WindowsControlLibrary.Benutzerverwaltung.UserPicker();
		this.ucPickerVon = new FiBuModul.KontoPicker();
		this.ucPickerBis = new FiBuModul.KontoPicker();
		this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
		this.tbBelegNrBis = new WindowsControlLibrary.BaseControls.ZephirTextBox();
		this.tbBelegNrVon = new WindowsControlLibrary.BaseControls.ZephirTextBox();
		this.buErweitern = new System.Windows.Forms.Button();
		this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
		this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
		this.tbDatumBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
		this.tbdatumvon = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
		this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
		this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
		this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
		this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
		this.cobSuchArt = new WindowsControlLibrary.BaseControls.ZephirComboBox();
		this.tbSuche = new WindowsControlLibrary.BaseControls.ZephirTextBox();
		this.laSuche = new WindowsControlLibrary.BaseControls.ZephirLabel();
		this.tabControl1 = new WindowsControlLibrary.BaseControls.ZephirTabControl();
		this.tabBelege = new System.Windows.Forms.TabPage();
		this.lvBelege = new WindowsControlLibrary.SpecialControls.ZephirVirtualListView();
		this.chBelegTyp = new System.Windows.Forms.ColumnHeader();
		this.chBelegnr1 = new System.Windows.Forms.ColumnHeader();
		this.chBelegnr2 = new System.Windows.Forms.ColumnHeader();
		this.chKL = new System.Windows.Forms.ColumnHeader();
		this.chName = new System.Windows.Forms.ColumnHeader();
		this.chWert = new System.Windows.Forms.ColumnHeader();
		this.chDatum = new System.Windows.Forms.ColumnHeader();
		this.chFällig = new System.Windows.Forms.ColumnHeader();
		this.chRabatt = new System.Windows.Forms.ColumnHeader();
		this.chZuschlag = new System.Windows.Forms.ColumnHeader();
		this.chBearbeiter = new System.Windows.Forms.ColumnHeader();
		this.chDruck = new System.Windows.Forms.ColumnHeader();
		this.chKst1 = new System.Windows.Forms.ColumnHeader();
		this.chKst2 = new System.Windows.Forms.ColumnHeader();
		this.chKst3 = new System.Windows.Forms.ColumnHeader();
		this.chVertreter1 = new System.Windows.Forms.ColumnHeader();
		this.chVertreter2 = new System.Windows.Forms.ColumnHeader();
		this.chAbgeschlossen = new System.Windows.Forms.ColumnHeader();
		this.tabVerbuchteBelege = new System.Windows.Forms.TabPage();
		this.cbaktPeriode = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
		this.lvgebuchteBelege = new WindowsControlLibrary.SpecialControls.ZephirVirtualListView();
		this.chBelegTyp1 = new System.Windows.Forms.ColumnHeader();
		this.chBelegNr1Gebucht = new System.Windows.Forms.ColumnHeader();
		this.chBelegnr2Gebucht = new System.Windows.Forms.ColumnHeader();
		this.chKL1 = new System.Windows.Forms.ColumnHeader();
		this.chName1 = new System.Windows.Forms.ColumnHeader();
		this.chWert1 = new System.Windows.Forms.ColumnHeader();
		this.chDatum1 = new System.Windows.Forms.ColumnHeader();
		this.chFällig1 = new System.Windows.Forms.ColumnHeader();
		this.chRabatt1 = new System.Windows.Forms.ColumnHeader();
		this.chZuschlag1 = new System.Windows.Forms.ColumnHeader();
		this.chBearbeiter1 = new System.Windows.Forms.ColumnHeader();
		this.chDruck1 = new System.Windows.Forms.ColumnHeader();
		this.chKst11 = new System.Windows.Forms.ColumnHeader();
		this.chKst21 = new System.Windows.Forms.ColumnHeader();
		this.chKst31 = new System.Windows.Forms.ColumnHeader();
		this.chVertreter11 = new System.Windows.Forms.ColumnHeader();
		this.chVertreter21 = new System.Windows.Forms.ColumnHeader();
		this.chAbgeschlossen1 = new System.Windows.Forms.ColumnHeader();
		this.groupBox1 = new System.Windows.Forms.GroupBox();
		this.gbSuche.SuspendLayout();
		this.tabControl1.SuspendLayout();
		this.tabBelege.SuspendLayout();
		this.tabVerbuchteBelege.SuspendLayout();
		this.groupBox1.SuspendLayout();
		base.SuspendLayout();
		this.imageList1.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("imageList1.ImageStream");
		this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
		this.imageList1.Images.SetKeyName(0, "");
		this.imageList1.Images.SetKeyName(1, "");
		this.gbSuche.Controls.Add(this.label1);
		this.gbSuche.Controls.Add(this.ucBearbeiter);
		this.gbSuche.Controls.Add(this.ucPickerVon);
		this.gbSuche.Controls.Add(this.ucPickerBis);
		this.gbSuche.Controls.Add(this.tbSearchResult);
		this.gbSuche.Controls.Add(this.tbBelegNrBis);
		this.gbSuche.Controls.Add(this.tbBelegNrVon);
		this.gbSuche.Controls.Add(this.buErweitern);
		this.gbSuche.Controls.Add(this.label2);
		this.gbSuche.Controls.Add(this.label9);
		this.gbSuche.Controls.Add(this.tbDatumBis);
		this.gbSuche.Controls.Add(this.tbdatumvon);
		this.gbSuche.Controls.Add(this.label8);
		this.gbSuche.Controls.Add(this.label7);
		this.gbSuche.Controls.Add(this.label4);
		this.gbSuche.Controls.Add(this.label3);
		this.gbSuche.Controls.Add(this.cobSuchArt);
		this.gbSuche.Controls.Add(this.tbSuche);
		this.gbSuche.Controls.Add(this.laSuche);
		this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
		this.gbSuche.Location = new System.Drawing.Point(0, 0);
		this.gbSuche.Name = "gbSuche";
		this.gbSuche.Size = new System.Drawing.Size(1000, 104);
		this.gbSuche.TabIndex = 0;
		this.gbSuche.TabStop = false;
		this.gbSuche.Text = "Suche";
		this.label1.Location = new System.Drawing.Point(523, 73);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(196, 20);
		this.label1.TabIndex = 26;
		this.label1.Text = "Bearbeiter";
		this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		this.ucBearbeiter.Location = new System.Drawing.Point(723, 73);
		this.ucBearbeiter.Name = "ucBearbeiter";
		this.ucBearbeiter.Size = new System.Drawing.Size(274, 21);
		this.ucBearbeiter.TabIndex = 25;
		this.ucBearbeiter.AuswahlGeändert += new System.EventHandler(ucBearbeiter_AuswahlGeändert);
		this.ucPickerVon.BezeichnungVisible = false;
		this.ucPickerVon.Konto = null;
		this.ucPickerVon.Location = new System.Drawing.Point(538, 20);
		this.ucPickerVon.Name = "ucPickerVon";
		this.ucPickerVon.ShowComboBox = false;
		this.ucPickerVon.Sichtbar = true;
		this.ucPickerVon.Size = new System.Drawing.Size(88, 24);
		this.ucPickerVon.TabIndex = 24;
		this.ucPickerVon.user = null;
		this.ucPickerBis.BezeichnungVisible = false;
		this.ucPickerBis.Konto = null;
		this.ucPickerBis.Location = new System.Drawing.Point(538, 46);
		this.ucPickerBis.Name = "ucPickerBis";
		this.ucPickerBis.ShowComboBox = false;
		this.ucPickerBis.Sichtbar = true;
		this.ucPickerBis.Size = new System.Drawing.Size(88, 24);
		this.ucPickerBis.TabIndex = 23;
		this.ucPickerBis.user = null;
		this.tbSearchResult.Location = new System.Drawing.Point(8, 62);
		this.tbSearchResult.Name = "tbSearchResult";
		this.tbSearchResult.Size = new System.Drawing.Size(248, 14);
		this.tbSearchResult.TabIndex = 21;
		this.tbBelegNrBis.BackColor = System.Drawing.SystemColors.Window;
		this.tbBelegNrBis.ForeColor = System.Drawing.SystemColors.ControlText;
		this.tbBelegNrBis.Location = new System.Drawing.Point(909, 46);
		this.tbBelegNrBis.MaxLength = 32767;
		this.tbBelegNrBis.Name = "tbBelegNrBis";
		this.tbBelegNrBis.Size = new System.Drawing.Size(88, 21);
		this.tbBelegNrBis.TabIndex = 9;
		this.tbBelegNrBis.TextChanged += new System.EventHandler(tbBelegNrBis_TextChanged);
		this.tbBelegNrVon.BackColor = System.Drawing.SystemColors.Window;
		this.tbBelegNrVon.ForeColor = System.Drawing.SystemColors.ControlText;
		this.tbBelegNrVon.Location = new System.Drawing.Point(909, 20);
		this.tbBelegNrVon.MaxLength = 32767;
		this.tbBelegNrVon.Name = "tbBelegNrVon";
		this.tbBelegNrVon.Size = new System.Drawing.Size(88, 21);
		this.tbBelegNrVon.TabIndex = 8;
		this.tbBelegNrVon.TextChanged += new System.EventHandler(tbBelegNrVon_TextChanged);
		this.buErweitern.Location = new System.Drawing.Point(313, 52);
		this.buErweitern.Name = "buErweitern";
		this.buErweitern.Size = new System.Drawing.Size(130, 24);
		this.buErweitern.TabIndex = 2;
		this.buErweitern.Text = "Erweitert  ";
		this.buErweitern.Click += new System.EventHandler(buErweitern_Click);
		this.label2.Location = new System.Drawing.Point(825, 20);
		this.label2.Name = "label2";
		this.label2.Size = new System.Drawing.Size(81, 21);
		this.label2.TabIndex = 20;
		this.label2.Text = "Beleg-Nr. von";
		this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		this.label9.Location = new System.Drawing.Point(458, 20);
		this.label9.Name = "label9";
		this.label9.Size = new System.Drawing.Size(77, 21);
		this.label9.TabIndex = 19;
		this.label9.Text = "Konto von";
		this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		this.tbDatumBis.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
		this.tbDatumBis.Location = new System.Drawing.Point(723, 46);
		this.tbDatumBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
		this.tbDatumBis.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
		this.tbDatumBis.Name = "tbDatumBis";
		this.tbDatumBis.Size = new System.Drawing.Size(88, 21);
		this.tbDatumBis.TabIndex = 7;
		this.tbDatumBis.Uhrzeit = System.TimeSpan.Parse("00:00:00");
		this.tbDatumBis.Uhrzeitmöglich = false;
		this.tbDatumBis.Validated += new System.EventHandler(tbDatumBis_Validated);
		this.tbdatumvon.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
		this.tbdatumvon.Location = new System.Drawing.Point(723, 20);
		this.tbdatumvon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
		this.tbdatumvon.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
		this.tbdatumvon.Name = "tbdatumvon";
		this.tbdatumvon.Size = new System.Drawing.Size(88, 21);
		this.tbdatumvon.TabIndex = 6;
		this.tbdatumvon.Uhrzeit = System.TimeSpan.Parse("00:00:00");
		this.tbdatumvon.Uhrzeitmöglich = false;
		this.tbdatumvon.Validated += new System.EventHandler(tbdatumvon_Validated);
		this.label8.Location = new System.Drawing.Point(632, 46);
		this.label8.Name = "label8";
		this.label8.Size = new System.Drawing.Size(87, 20);
		this.label8.TabIndex = 17;
		this.label8.Text = "bis";
		this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		this.label7.Location = new System.Drawing.Point(629, 20);
		this.label7.Name = "label7";
		this.label7.Size = new System.Drawing.Size(90, 21);
		this.label7.TabIndex = 16;
		this.label7.Text = "Datum von";
		this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		this.label4.Location = new System.Drawing.Point(828, 46);
		this.label4.Name = "label4";
		this.label4.Size = new System.Drawing.Size(78, 21);
		this.label4.TabIndex = 13;
		this.label4.Text = "bis";
		this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		this.label3.Location = new System.Drawing.Point(461, 46);
		this.label3.Name = "label3";
		this.label3.Size = new System.Drawing.Size(74, 20);
		this.label3.TabIndex = 8;
		this.label3.Text = "bis";
		this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		this.cobSuchArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.cobSuchArt.Location = new System.Drawing.Point(314, 20);
		this.cobSuchArt.Name = "cobSuchArt";
		this.cobSuchArt.SelectedID = 0;
		this.cobSuchArt.Size = new System.Drawing.Size(128, 23);
		this.cobSuchArt.TabIndex = 1;
		this.cobSuchArt.SelectedIndexChanged += new System.EventHandler(cobSuchArt_SelectedIndexChanged);
		this.tbSuche.BackColor = System.Drawing.SystemColors.Window;
		this.tbSuche.ForeColor = System.Drawing.SystemColors.ControlText;
		this.tbSuche.Location = new System.Drawing.Point(96, 22);
		this.tbSuche.MaxLength = 32767;
		this.tbSuche.Name = "tbSuche";
		this.tbSuche.Size = new System.Drawing.Size(212, 21);
		this.tbSuche.TabIndex = 0;
		this.tbSuche.TextChanged += new System.EventHandler(tbSuche_TextChanged);
		this.laSuche.Location = new System.Drawing.Point(8, 22);
		this.laSuche.Name = "laSuche";
		this.laSuche.Size = new System.Drawing.Size(75, 21);
		this.laSuche.TabIndex = 0;
		this.laSuche.Text = "Suchbegriffe";
		this.laSuche.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.tabControl1.ControlGuid = new System.Guid("5ccaf9a6-83b4-4e7e-9ca4-f7531fc47631");
		this.tabControl1.Controls.Add(this.tabBelege);
		this.tabControl1.Controls.Add(this.tabVerbuchteBelege);
		this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
		this.tabControl1.Location = new System.Drawing.Point(3, 17);
		this.tabControl1.Name = "tabControl1";
		this.tabControl1.SelectedIndex = 0;
		this.tabControl1.Size = new System.Drawing.Size(994, 492);
		this.tabControl1.TabIndex = 7;
		this.tabControl1.TabStop = false;
		this.tabControl1.SelectedIndexChanged += new System.EventHandler(cobSuchArt_SelectedIndexChanged);
		this.tabBelege.Controls.Add(this.lvBelege);
		this.tabBelege.Location = new System.Drawing.Point(4, 24);
		this.tabBelege.Name = "tabBelege";
		this.tabBelege.Size = new System.Drawing.Size(986, 464);
		this.tabBelege.TabIndex = 2;
		this.tabBelege.Text = "unverbuchte Belege";
		this.lvBelege.AllowColumnReorder = true;
		this.lvBelege.BackColor = System.Drawing.SystemColors.Window;
		this.lvBelege.Columns.AddRange(new System.Windows.Forms.ColumnHeader[18] { this.chBelegTyp, this.chBelegnr1, this.chBelegnr2, this.chKL, this.chName, this.chWert, this.chDatum, this.chFällig, this.chRabatt, this.chZuschlag, this.chBearbeiter, this.chDruck, this.chKst1, this.chKst2, this.chKst3, this.chVertreter1, this.chVertreter2, this.chAbgeschlossen });
		this.lvBelege.Dock = System.Windows.Forms.DockStyle.Fill;
		this.lvBelege.ForeColor = System.Drawing.SystemColors.ControlText;
		this.lvBelege.FullRowSelect = true;
		this.lvBelege.GridLines = true;
		this.lvBelege.HideSelection = false;
		this.lvBelege.Location = new System.Drawing.Point(0, 0);
		this.lvBelege.Name = "lvBelege";
		this.lvBelege.Protected = false;
		this.lvBelege.RecoverBackgroundColor = System.Drawing.Color.Empty;
		this.lvBelege.RecoverConditions = new bool[5];
		this.lvBelege.RecoverIndexes = new int[2] { -1, -1 };
		this.lvBelege.RecoverText = "";
		this.lvBelege.SekundärSortierung = null;
		this.lvBelege.Size = new System.Drawing.Size(986, 464);
		this.lvBelege.SmallImageList = this.imageList1;
		this.lvBelege.Sorting = System.Windows.Forms.SortOrder.Ascending;
		this.lvBelege.SpalteAnpassen = true;
		this.lvBelege.SpaltenGeschützt = new int[17];
		this.lvBelege.TabIndex = 1;
		this.lvBelege.UseCompatibleStateImageBehavior = false;
		this.lvBelege.View = System.Windows.Forms.View.Details;
		this.lvBelege.ZweiteSortierungZulassen = true;
		this.lvBelege.MouseMove += new System.Windows.Forms.MouseEventHandler(lvBelege_MouseMove);
		this.chBelegTyp.Text = "Typ";
		this.chBelegTyp.Width = 35;
		this.chBelegnr1.Text = "Belegnr. 1";
		this.chBelegnr1.Width = 70;
		this.chBelegnr2.Text = "Belegnr. 2";
		this.chBelegnr2.Width = 70;
		this.chKL.Text = "Lief./Kunde";
		this.chKL.Width = 76;
		this.chName.Text = "Name";
		this.chName.Width = 100;
		this.chWert.Text = "Gesamtwert";
		this.chWert.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		this.chWert.Width = 80;
		this.chDatum.Text = "Datum";
		this.chDatum.Width = 75;
		this.chFällig.Text = "Fällig";
		this.chRabatt.Text = "Rabatt %";
		this.chRabatt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		this.chZuschlag.Text = "Zuschlag %";
		this.chZuschlag.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		this.chBearbeiter.Text = "Bearbeiter";
		this.chDruck.Text = "Ausgedruckt";
		this.chKst1.Text = "KST1";
		this.chKst2.Text = "KST2";
		this.chKst3.Text = "KST3";
		this.chVertreter1.Text = "Vertr1";
		this.chVertreter2.Text = "Vertr2";
		this.chAbgeschlossen.Text = "Abgeschlossen";
		this.tabVerbuchteBelege.Controls.Add(this.cbaktPeriode);
		this.tabVerbuchteBelege.Controls.Add(this.lvgebuchteBelege);
		this.tabVerbuchteBelege.Location = new System.Drawing.Point(4, 24);
		this.tabVerbuchteBelege.Name = "tabVerbuchteBelege";
		this.tabVerbuchteBelege.Size = new System.Drawing.Size(1002, 464);
		this.tabVerbuchteBelege.TabIndex = 3;
		this.tabVerbuchteBelege.Text = "gebuchte Belege";
		this.cbaktPeriode.Location = new System.Drawing.Point(8, 8);
		this.cbaktPeriode.Name = "cbaktPeriode";
		this.cbaktPeriode.Size = new System.Drawing.Size(113, 21);
		this.cbaktPeriode.TabIndex = 3;
		this.cbaktPeriode.Text = "aktuelle Periode";
		this.cbaktPeriode.CheckedChanged += new System.EventHandler(cbaktPeriode_CheckedChanged);
		this.lvgebuchteBelege.AllowColumnReorder = true;
		this.lvgebuchteBelege.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.lvgebuchteBelege.BackColor = System.Drawing.SystemColors.Window;
		this.lvgebuchteBelege.Columns.AddRange(new System.Windows.Forms.ColumnHeader[18]
		{
			this.chBelegTyp1, this.chBelegNr1Gebucht, this.chBelegnr2Gebucht, this.chKL1, this.chName1, this.chWert1, this.chDatum1, this.chFällig1, this.chRabatt1, this.chZuschlag1,
			this.chBearbeiter1, this.chDruck1, this.chKst11, this.chKst21, this.chKst31, this.chVertreter11, this.chVertreter21, this.chAbgeschlossen1
		});
		this.lvgebuchteBelege.ForeColor = System.Drawing.SystemColors.ControlText;
		this.lvgebuchteBelege.FullRowSelect = true;
		this.lvgebuchteBelege.GridLines = true;
		this.lvgebuchteBelege.HideSelection = false;
		this.lvgebuchteBelege.Location = new System.Drawing.Point(0, 32);
		this.lvgebuchteBelege.Name = "lvgebuchteBelege";
		this.lvgebuchteBelege.Protected = false;
		this.lvgebuchteBelege.RecoverBackgroundColor = System.Drawing.Color.Empty;
		this.lvgebuchteBelege.RecoverConditions = new bool[5];
		this.lvgebuchteBelege.RecoverIndexes = new int[2] { -1, -1 };
		this.lvgebuchteBelege.RecoverText = "";
		this.lvgebuchteBelege.SekundärSortierung = null;
		this.lvgebuchteBelege.Size = new System.Drawing.Size(1002, 429);
		this.lvgebuchteBelege.Sorting = System.Windows.Forms.SortOrder.Ascending;
		this.lvgebuchteBelege.SpalteAnpassen = true;
		this.lvgebuchteBelege.SpaltenGeschützt = new int[17];
		this.lvgebuchteBelege.TabIndex = 2;
		this.lvgebuchteBelege.UseCompatibleStateImageBehavior = false;
		this.lvgebuchteBelege.View = System.Windows.Forms.View.Details;
		this.lvgebuchteBelege.ZweiteSortierungZulassen = true;
		this.chBelegTyp1.Text = "Typ";
		this.chBelegTyp1.Width = 35;
		this.chBelegNr1Gebucht.Text = "Belegnr. 1";
		this.chBelegNr1Gebucht.Width = 68;
		this.chBelegnr2Gebucht.Text = "Belegnr. 2";
		this.chBelegnr2Gebucht.Width = 75;
		this.chKL1.Text = "Lief./Kunde";
		this.chKL1.Width = 76;
		this.chName1.Text = "Name";
		this.chName1.Width = 100;
		this.chWert1.Text = "Gesamtwert";
		this.chWert1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		this.chWert1.Width = 80;
		this.chDatum1.Text = "Datum";
		this.chDatum1.Width = 75;
		this.chFällig1.Text = "Fällig";
		this.chRabatt1.Text = "Rabatt %";
		this.chRabatt1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		this.chZuschlag1.Text = "Zuschlag %";
		this.chZuschlag1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		this.chBearbeiter1.Text = "Bearbeiter";
		this.chDruck1.Text = "Ausgedruckt";
		this.chKst11.Text = "KST1";
		this.chKst21.Text = "KST2";
		this.chKst31.Text = "KST3";
		this.chVertreter11.Text = "Vertr1";
		this.chVertreter21.Text = "Vertr2";
		this.chAbgeschlossen1.Text = "Abgeschlossen";
		this.groupBox1.Controls.Add(this.tabControl1);
		this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
		this.groupBox1.Location = new System.Drawing.Point(0, 104);
		this.groupBox1.Name = "groupBox1";
		this.groupBox1.Size = new System.Drawing.Size(1000, 512);
		this.groupBox1.TabIndex = 1;
		this.groupBox1.TabStop = false;
		base.Controls.Add(this.groupBox1);
		base.Controls.Add(this.gbSuche);
		base.Name = "BelegeSuchPanel";
		base.Size = new System.Drawing.Size(1000, 616);
		this.gbSuche.ResumeLayout(false);
		this.gbSuche.PerformLayout();
		this.tabControl1.ResumeLayout(false);
		this.tabBelege.ResumeLayout(false);
		this.tabVerbuchteBelege.ResumeLayout(false);
		this.groupBox1.ResumeLayout(false);
		base.ResumeLayout(false);
	}
}
