/*
 * Shows the purchase, sales and production history of one article or parts list in a tab control,
 * plus an extra tab for outside services that is added or removed to suit the current article. The
 * constructor restores saved user settings, attaches this form to each mask and loads the selected
 * tab, and it calls UpdatePPSControls first with null and then with the real article so that the
 * extra tab matches that article. Later tab changes, toolbar clicks and shortcut keys work only on
 * the selected tab's mask, using the shared fields variante, stückliste, isartikel and user.
 * OnClosing writes the filter flags and the tab choice back to the user settings.
 */
using FiBuModul.Base;
using FormularModul;
using System;
using System.Windows.Forms;
using WaWi.Artikel.Artikelstamm;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WaWi.Artikel.Lagerverwaltung.Lagerhistory;
using System.Data;
using DatabaseLibrary;
using DatabaseLibrary.JSON;
using WindowsControlLibrary.Misc;
using System.ComponentModel;
using IPPSContainer = WaWi.Artikel.Artikelstamm.IPPSContainer;
using WaWi.Stückliste;

namespace WaWi.Artikel.Auswertung.Historie
{
	public partial class HistorieFormular : WindowsControlLibrary.Base.ZephirBaseWindow, IPPSContainer
	{
		/// <summary>
		/// Starts true, is set false wherever the outside-service tab is taken out of tcFormular,
		/// and is set true again when InstallUCFremdleistung adds it back.
		/// </summary>
		private bool hatFremdleistung = true;

		/// <summary>
		/// The user passed to the constructor, handed on to every mask's Init call.
		/// </summary>
		private WindowsControlLibrary.Benutzerverwaltung.User user;
		private DatabaseLibrary.DB_Connection dbConn;
		/// <summary>
		/// Created by ObjectLoader from a type name in the PPS library, and only when
		/// GetUCFremdleistung's conditions hold. Elsewhere it is cast to Control and to
		/// HistorieMaske, so the loaded object must be both.
		/// </summary>
		private WaWi.Artikel.Artikelstamm.IPPSFremdleistungHistorieMaske ucFremdleistung;

		/// <summary>
		/// Kept so that a second F3 or toolbar click brings the open stock movement window to the
		/// front instead of opening another one.
		/// </summary>
		private LagerModul.LagerBewegungForm lagerbewegungFormular;
		/// <summary>
		/// The article whose history is shown. Null means no article is chosen, and
		/// UpdatePPSControls overwrites it on every call.
		/// </summary>
		private WaWi.Artikel.Artikelstamm.Artikel variante;
		public Stückliste.Stückliste stückliste;
		/// <summary>
		/// True in article mode, false in parts list mode. It chooses the window title and is
		/// passed to every mask's Init.
		/// </summary>
		private bool isartikel;
		/// <summary>
		/// Set by tcFormular_Selecting when it cancels a selection, so that the following
		/// SelectedIndexChanged skips loading once and clears the flag again.
		/// </summary>
		private bool artikelIsEmpty;

		/// <summary>
		/// Builds the controls only. It passes no argument to the base constructor and does none of
		/// the wiring, settings or mask loading that the other constructor does.
		/// </summary>
		protected HistorieFormular()
		{
			InitializeComponent();

			User User = WindowsControlLibrary.Benutzerverwaltung.User.Current;
		}

		/// <summary>
		/// The order matters here: settings and back-references are set before LeereMaskenLaden
		/// initializes the selected mask, and the final UpdatePPSControls call then fits the
		/// outside-service tab to the given article.
		/// </summary>
		protected HistorieFormular(WindowsControlLibrary.Benutzerverwaltung.User User, WaWi.Artikel.Artikelstamm.Artikel Variante, Stückliste.Stückliste SL, bool ISArtikel) : base(WindowsControlLibrary.Base.Helper.HandBuchTyp.Stellteufelchen)
		{
			InitializeComponent();

			ActiveControl = ucEinkauf;

			// Hooked before the early return below, so a cancelled tab selection is handled even
			// when no user is logged in.
			tcFormular.Selecting += new TabControlCancelEventHandler(this.tcFormular_Selecting);


			// Without a current user, the form keeps its designed tabs and its masks get no Init
			// call.
			if (User.Current == null)
				return;

			// The parts list subclass never shows outside services, so that tab is removed and the
			// second tab (sales) is selected.
			if (this is StücklistenHistorieFormular && tcFormular.TabPages.Contains(tabFremdleistung))
			{
				int selectedIndex = tcFormular.SelectedIndex;
				tcFormular.TabPages.Remove(tabFremdleistung);
				HatFremdleistung = false;
				tcFormular.SelectedIndex = 1;
			}

			// With no license of this type, the production tab is removed entirely.
			if (CallaTia.Lizenzen.GetLicenseCount(CallaTia.LizenzTyp.Stellteufelchen) == 0)
				tcFormular.TabPages.Remove(tabProduktion);

			ucEinkauf.AuswertungFormular = this;
			ucVerkauf.AuswertungFormular = this;

			// Read per form type, with true as the default when nothing is saved yet; OnClosing
			// writes these values back.
			ucEinkauf.NurOffene = WindowsControlLibrary.Benutzerverwaltung.User.Current.GetBoolValue(GetType(), "nurOffeneEinkauf", true);
			ucVerkauf.NurOffene = WindowsControlLibrary.Benutzerverwaltung.User.Current.GetBoolValue(GetType(), "nurOffeneVerkauf", true);

			user = User;
			dbConn = user.Datenbankverbindung;

			stückliste = SL;

			// Called while variante is still unset. With null it only removes the outside-service
			// tab if that tab is present, and it resets variante to null before the real article
			// is assigned below.
			UpdatePPSControls(null);

			variante = Variante;
			isartikel = ISArtikel;
			int defaultValue = 1;
			// The tab index saved by OnClosing, defaulting to 1 (sales).
			int tagPageControlHistory = WindowsControlLibrary.Benutzerverwaltung.User.Current.GetIntValue(GetType(), "tagPageControlHistory", defaultValue);
			ucFremdleistung = GetUCFremdleistung();
			if (ucFremdleistung != null)
				InstallUCFremdleistung();

			// Bounds the saved index to 0..1, or to 0..2 when an article and an outside-service
			// mask exist. A saved 1, for example, reopens the sales tab.
			tcFormular.SelectedIndex = variante == null || ucFremdleistung == null ? WindowsControlLibrary.FMath.Clamp(0, 1, tagPageControlHistory) : WindowsControlLibrary.FMath.Clamp(0, 2, tagPageControlHistory);
			// Raised through CallOnTabChangedWhenTabHaveAnError from tcFormular_Selecting, and
			// shows the hint asking the user to choose an article.
			tcFormular.OnTabChangedWhenTabHaveAnError += OnTabChangedWithoutProduktionArtikel;

			// Each mask gets a reference back to this form.
			ucVerkauf.Form = this;
			ucEinkauf.Form = this;
			ucFertigungUndTechnologie.Form = this;

			// These text boxes and labels are hidden on the purchase mask only; the sales mask
			// keeps them.
			ucEinkauf.tbRohGes.Visible = false;
			ucEinkauf.tbRohlfdJahr.Visible = false;
			ucEinkauf.tbRohlfdMon.Visible = false;
			ucEinkauf.tbRohVJ.Visible = false;
			ucEinkauf.tbRohVMon.Visible = false;
			ucEinkauf.label25.Visible = false;
			ucEinkauf.label26.Visible = false;
			ucEinkauf.label27.Visible = false;
			ucEinkauf.label28.Visible = false;
			ucEinkauf.label29.Visible = false;
			ucEinkauf.label30.Visible = false;

			ucEinkauf.gbZusammenfassung.Text = Sprachtools.Translate("Zusammenfassung Einkauf");
			ucVerkauf.gbZusammenfassung.Text = Sprachtools.Translate("Zusammenfassung Verkauf");

			// Initializes only the mask of the tab that is selected now; the other tabs are loaded
			// when they are selected.
			LeereMaskenLaden();
			Text = isartikel ? Sprachtools.Translate("Artikelauskunft") : Sprachtools.Translate("Stücklistenauskunft");

			// Now, with the real article, this adds the outside-service tab and loads its data, or
			// removes the tab when the article does not qualify.
			UpdatePPSControls(variante);
		}

		public WaWi.Artikel.Artikelstamm.Artikel Variante
		{
			get { return variante; }
			set { variante = value; }
		}


		/// <summary>
		/// Only UpdatePPSControls, InstallUCFremdleistung and the constructor set this flag.
		/// </summary>
		public bool HatFremdleistung
		{
			get { return hatFremdleistung; }
			set { hatFremdleistung = value; }
		}
		#region usercontrol munipulating

		/// <summary>
		/// Builds a string-only table from the production list's current SQL, one row per record
		/// read. The date is shortened, the status is mapped through
		/// FertigungsauftragStatus.GetByID and the work area text is read as ZJson in the user's
		/// language.
		/// </summary>
		void DatasetDrucken()
		{
			string sqlQry = ucFertigungUndTechnologie.vlvProduktion.SQL;

			System.Data.DataSet ds = new System.Data.DataSet("DataSetProduktion");
			System.Data.DataTable dt = new System.Data.DataTable("DataTableProduktion");

			DataColumn Bezeichnung = dt.Columns.Add("Bezeichnung", typeof(string));
			DataColumn Datum = dt.Columns.Add("Datum", typeof(string));
			DataColumn Status = dt.Columns.Add("Status", typeof(string));
			DataColumn Version = dt.Columns.Add("Version", typeof(string));
			DataColumn Werkbereich = dt.Columns.Add("Werkbereich", typeof(string));

			DataColumn Ausschuss = dt.Columns.Add("Ausschuss", typeof(string));
			DataColumn Eingelagertam = dt.Columns.Add("Eingelagertam", typeof(string));
			DataColumn AuftragNr = dt.Columns.Add("AuftragNr", typeof(string));

			ds.Tables.Add(dt);

			using (DataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(sqlQry))
			{

				// With more than 25 records the user must confirm first. For example, 30 rows
				// brings up the prompt, and answering No returns before any row is added.
				if (dr.Rows > 25 && System.Windows.Forms.MessageBox.Show(this, Sprachtools.Translate("Sie möchten {0} Datensätze Drucken, dieser Vorgang dauert eventuell einige Minuten. \n\r Möchten sie dies dennoch tun?", dr.Rows), WindowsControlLibrary.Globalization.Sprachtools.S_Achtung, System.Windows.Forms.MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
					return;

				int IndexZahl = 0;
				while (dr.Read())
				{
					DataRow row = dt.NewRow();
					IndexZahl++;
					row[Datum] = dr.GetDateTime("dateAngelegtAm").ToShortDateString();
					row[Bezeichnung] = dr.GetNullsafeString("ABEZEICHNUNG");
					row[Status] = WindowsControlLibrary.Interfaces.FertigungsauftragStatus.GetByID(dr.GetInt32("eStatus")).Bezeichnung;
					row[Version] = dr.GetNullsafeString("aBelegPositionsNummer");
					row[Werkbereich] = new ZJson(User.Current.ISO639_2B, dr.GetString("aBeschreibung")).ToString();

					row[Version] = dr.GetInt32("Version").ToString();

					// The reject quantity, storage and order number columns are filled only when
					// the query returns an order number column; otherwise they stay empty.
					if (dr.TryGetOrdinal("aAuftragnummer") > -1)
					{
						row[Ausschuss] = WindowsControlLibrary.Misc.Format.NKSMinAnzeige(dr.GetDecimal("fpAusschuss"));
						row[Eingelagertam] = dr.GetNullsafeString("fpEingelagert");
						row[AuftragNr] = dr.GetInt32("aAuftragnummer").ToString();
					}

					dt.Rows.Add(row);
				}
			}
		}

		/// <summary>
		/// Fills one string row per document position returned by Query, then shows the data set in
		/// a modal print preview. It is virtual, so derived forms can supply their own layout.
		/// </summary>
		protected virtual void DatasetDrucken(string Query)
		{
			System.Data.DataSet ds = new System.Data.DataSet("DataSetEinkauf");
			System.Data.DataTable dt = new System.Data.DataTable("DataTableEinkauf");

			DataColumn Index = dt.Columns.Add("Index", typeof(string));
			DataColumn Datum = dt.Columns.Add("Datum", typeof(string));
			DataColumn BelegNr1 = dt.Columns.Add("BelegNr1", typeof(string));
			DataColumn BelegNr2 = dt.Columns.Add("BelegNr2", typeof(string));
			DataColumn Position = dt.Columns.Add("Position", typeof(string));
			DataColumn ArtikelNr = dt.Columns.Add("ArtikelNr", typeof(string));
			DataColumn ArtikelNr2 = dt.Columns.Add("ArtikelNr2", typeof(string));
			DataColumn ZeichnungsNr = dt.Columns.Add("ZeichnungsNr", typeof(string));
			DataColumn Version = dt.Columns.Add("Version", typeof(string));
			DataColumn Menge = dt.Columns.Add("Menge", typeof(string));
			DataColumn Einheit = dt.Columns.Add("Einheit", typeof(string));
			DataColumn LieferantNr = dt.Columns.Add("LieferantNr", typeof(string));
			DataColumn Name = dt.Columns.Add("Name", typeof(string));
			DataColumn Gesamtpreis = dt.Columns.Add("Gesamtpreis", typeof(string));
			DataColumn Einzelpreis = dt.Columns.Add("Einzelpreis", typeof(string));
			DataColumn Rabatt = dt.Columns.Add("Rabatt", typeof(string));
			DataColumn StlNr = dt.Columns.Add("StlNr", typeof(string));
			DataColumn AusAuZuUeberfuehren = dt.Columns.Add("AusAuZuUeberfuehren", typeof(string));
			DataColumn BruttoNetto = dt.Columns.Add("BruttoNetto", typeof(string));
			DataColumn StlPos = dt.Columns.Add("StlPos", typeof(string));
			DataColumn StlEinzelpreis = dt.Columns.Add("StlEinzelpreis", typeof(string));
			DataColumn StlGesamtpreis = dt.Columns.Add("StlGesamtpreis", typeof(string));
			DataColumn Bezeichnung1 = dt.Columns.Add("Bezeichnung1", typeof(string));
			DataColumn Bezeichnung2 = dt.Columns.Add("Bezeichnung2", typeof(string));
			DataColumn BelegRabatt = dt.Columns.Add("BelegRabatt", typeof(string));

			ds.Tables.Add(dt);

			using (DataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(Query))
			{
				// Same confirmation as above: above 25 rows, answering No ends the method with no
				// preview.
				if (dr.Rows > 25 && System.Windows.Forms.MessageBox.Show(this, Sprachtools.Translate("Sie möchten {0} Datensätze Drucken, dieser Vorgang dauert eventuell einige Minuten. \n\r Möchten sie dies dennoch tun?", dr.Rows), WindowsControlLibrary.Globalization.Sprachtools.S_Achtung, System.Windows.Forms.MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
					return;

				ISOcode iso = User.Current.ISO639_2B;
				int IndexZahl = 0;
				while (dr.Read())
				{
					DataRow row = dt.NewRow();
					IndexZahl++;
					// A running 1-based counter, so the third record gets "3".
					row[Index] = IndexZahl.ToString();
					row[Datum] = dr.GetDateTime("dateAusgang").ToShortDateString();
					row[BelegNr1] = dr.GetNullsafeString("BelegNummer");
					row[BelegNr2] = dr.GetNullsafeString("BelegNummer2");
					row[Position] = dr.GetNullsafeString("aBelegPositionsNummer");
					// Queries without an aArtikelNummer column, as for parts lists, put the parts
					// list number into the article number column instead.
					row[ArtikelNr] = dr.TryGetOrdinal("aArtikelNummer") == -1 ? dr.GetNullsafeString("StlNummer") : dr.GetNullsafeString("aArtikelNummer");
					row[ZeichnungsNr] = dr.GetNullsafeString("aZeichnungsnummer");
					row[Version] = dr.GetNullsafeString("aVersion");
					row[Menge] = dr.GetNullsafeString("fpMenge");
					// The purchase unit is stored as ZJson and is resolved to the user's language
					// code read before the loop.
					row[Einheit] = new ZJson(iso, dr.GetNullsafeString("aEKEinheit")).GetString();
					row[LieferantNr] = dr.GetNullsafeString("Kundennummer");
					row[Name] = dr.GetNullsafeString("aLieferantenBez");
					row[Gesamtpreis] = dr.GetNullsafeString("fpGesamtPreis");
					row[Einzelpreis] = dr.GetNullsafeString("fpEinzelpreis");
					row[Rabatt] = dr.GetNullsafeString("fpRabatt");
					row[StlNr] = dr.GetNullsafeString("StlNummer");
					row[AusAuZuUeberfuehren] = dr.GetNullsafeString("Warenrest");
					// A stored 1 prints "Netto", and every other value prints "Brutto".
					row[BruttoNetto] = dr.GetNullsafeInt("ebruttonetto") == 1 ? "Netto" : "Brutto";

					// The second article number, parts list position and prices, and the two
					// descriptions exist only in article queries, so for parts lists these cells
					// are left unset.
					if (dr.TryGetOrdinal("aArtikelNummer") > -1)
					{
						row[ArtikelNr2] = dr.GetNullsafeString("aArtikelNummer2");
						row[StlPos] = dr.GetNullsafeString("StlPos");
						row[StlEinzelpreis] = dr.GetNullsafeString("StlEP");
						row[StlGesamtpreis] = dr.GetNullsafeString("StlGP");
						row[Bezeichnung1] = dr.GetNullsafeString("aBez1");
						row[Bezeichnung2] = dr.GetNullsafeString("aBez2");
					}
					row[BelegRabatt] = dr.GetNullsafeString("BelegRabatt");

					dt.Rows.Add(row);
				}
			}

			if (ds == null)
				return;

			// The preview uses the stock module's stock movement layout with this data set and is
			// disposed after the modal dialog closes.
			using (PreviewForm form = new PreviewForm(WindowsControlLibrary.Benutzerverwaltung.User.Current, FormularModul.ModulNummer.LagerModul, FormularModul.Formular.Maske.LagerbewegungMaske, FormularModul.Formular.SubMaske.Vorschau, 0, true, null, -1, ds))
			{
				form.ShowDialog(this);
			}
		}

		/// <summary>
		/// Printing takes the generator query of the purchase or sales mask, depending on which of
		/// those two tabs is selected.
		/// </summary>
		private void Drucken()
		{
			if (tcFormular.SelectedTab == tabEinkauf)
			{
				DatasetDrucken(ucEinkauf.BelegPositionsGeneratorQuery);
			}
			else if (tcFormular.SelectedTab == tabVerkauf)
			{
				DatasetDrucken(ucVerkauf.BelegPositionsGeneratorQuery);
			}
			else
			{
				TabPage selectedTab = tcFormular.SelectedTab;
				TabPage tagPageProf = tabProduktion;
			}
		}

		/// <summary>
		/// Returns null unless the form is in article mode, has an article, the base article is a
		/// production article, a license exists and the article ID is above 1. UpdatePPSControls
		/// tests the same conditions, so both places must stay in step.
		/// </summary>
		private WaWi.Artikel.Artikelstamm.IPPSFremdleistungHistorieMaske GetUCFremdleistung()
		{
			if (!isartikel || variante == null || variante.BasisArtikel.ArtikelTyp != ArtikelTyp.Produktionsartikel || CallaTia.Lizenzen.GetLicenseCount(CallaTia.LizenzTyp.Stellteufelchen) == 0 || variante.ID <= 1)
				return null;
			WaWi.Artikel.Artikelstamm.IPPSFremdleistungHistorieMaske ucFremdleistung = (WaWi.Artikel.Artikelstamm.IPPSFremdleistungHistorieMaske)WindowsControlLibrary.Interfaces.ObjectSupport.ObjectLoader(WindowsControlLibrary.Interfaces.Dlls.PPS, "PPS.Produktionsartikel.FremdleistungArtikelHistorieMaske");
			return ucFremdleistung;
		}


		/// <summary>
		/// Adds the mask to the tab page only once, then puts the tab back into tcFormular if it
		/// was removed. The selected index is kept if it is still valid; otherwise it falls back to
		/// 1.
		/// </summary>
		private void InstallUCFremdleistung()
		{
			if (!tabFremdleistung.Contains((Control)ucFremdleistung))
			{
				tabFremdleistung.Controls.Add((Control)ucFremdleistung);
				((Control)ucFremdleistung).Dock = DockStyle.Fill;
				((HistorieMaske)ucFremdleistung).IstInitialisiert = false;
				((Control)ucFremdleistung).Location = new System.Drawing.Point(0, 0);
				tabFremdleistung.Text = Sprachtools.Translate("Fremdleistungsartikel");
				Sprachtools.ControlÜbersetzen(tabFremdleistung);
			}
			if (!tcFormular.TabPages.Contains(tabFremdleistung))
			{
				int selectedIndex = tcFormular.SelectedIndex;
				tcFormular.TabPages.Add(tabFremdleistung);
				HatFremdleistung = true;
				// Example: index 2 selected with three tabs gives four tabs after Add, and index 2
				// stays selected. A selectedIndex of -1 becomes 1.
				tcFormular.SelectedIndex = selectedIndex >= 0 && selectedIndex < tcFormular.TabPages.Count ? selectedIndex : 1;
				Sprachtools.ControlÜbersetzen(tabFremdleistung);
			}
		}

		/// <summary>
		/// Reuses a visible stock movement window. Otherwise it opens a new MDI child that searches
		/// for the purchase mask's article when the purchase tab is selected, and for the sales
		/// mask's article on every other tab.
		/// </summary>
		private void Lagerbewegungen()
		{
			if (lagerbewegungFormular != null && lagerbewegungFormular.Visible)
			{
				lagerbewegungFormular.BringToFront();
				return;
			}

			lagerbewegungFormular = new LagerModul.LagerBewegungForm(WindowsControlLibrary.Benutzerverwaltung.User.Current);

			#region eigene Funktion EcLagerbewegungen
			if (tcFormular.SelectedTab == tabEinkauf)
			{
				lagerbewegungFormular.Suchen(ucEinkauf.Artikel, null);
			}
			else
			{
				lagerbewegungFormular.Suchen(ucVerkauf.Artikel, null);
			}
			#endregion

			WindowsControlLibrary.Base.MdiHelper.AddChild(lagerbewegungFormular, this);
		}

		/// <summary>
		/// Clears the selected mask's initialized flag, marks it as a constructor call and runs
		/// Init with false as the last argument. Printing is enabled for purchase and sales and
		/// disabled for outside services; the production tab is left alone.
		/// </summary>
		public void LeereMaskenLaden()
		{
			if (tcFormular.SelectedTab == tabEinkauf)
			{
				ucEinkauf.IstInitialisiert = false;
				ucEinkauf.Konstruktorauftruf = true;
				ucEinkauf.Init(user, FiBuModul.Base.WaWiBereich.Einkauf, variante, stückliste, isartikel, false);
				tsDrucken.Enabled = true;
			}
			else if (tcFormular.SelectedTab == tabVerkauf)
			{

				ucVerkauf.IstInitialisiert = false;
				ucVerkauf.Konstruktorauftruf = true;
				ucVerkauf.Init(user, FiBuModul.Base.WaWiBereich.Verkauf, variante, stückliste, isartikel, false);
				tsDrucken.Enabled = true;
			}
			else if (tcFormular.SelectedTab == tabFremdleistung && ucFremdleistung != null)
			{
				((HistorieMaske)ucFremdleistung).IstInitialisiert = false;
				((HistorieMaske)ucFremdleistung).Konstruktorauftruf = true;
				((HistorieMaske)ucFremdleistung).Init(user, FiBuModul.Base.WaWiBereich.Einkauf, variante, stückliste, isartikel, false);
				tsDrucken.Enabled = false;
			}
		}

		/// <summary>
		/// Runs Init with true for the selected mask, sets the "not yet transferred" column header
		/// and syncs the mask's article with variante. The outside-service mask also refreshes its
		/// display, and the production tab only receives the article.
		/// </summary>
		public void MaskenLaden()
		{
			if (tcFormular.SelectedTab == tabEinkauf)
			{
				ucEinkauf.Init(user, FiBuModul.Base.WaWiBereich.Einkauf, variante, stückliste, isartikel, true);
				ucEinkauf.SetTextColumnHeaderÜberführt(Sprachtools.Translate("noch nicht überführt"));

				// The article is assigned only when it differs, so an equal article is not set
				// again.
				if (ucEinkauf.UcArtikel.Artikel != variante)
					ucEinkauf.UcArtikel.Artikel = variante;

				tsDrucken.Enabled = true;
			}
			else if (tcFormular.SelectedTab == tabVerkauf)
			{
				ucVerkauf.Init(user, FiBuModul.Base.WaWiBereich.Verkauf, variante, stückliste, isartikel, true);
				ucVerkauf.SetTextColumnHeaderÜberführt(Sprachtools.Translate("noch nicht überführt"));

				if (ucVerkauf.UcArtikel.Artikel != variante)
					ucVerkauf.UcArtikel.Artikel = variante;

				tsDrucken.Enabled = true;
			}
			else if (tcFormular.SelectedTab == tabFremdleistung && ucFremdleistung != null)
			{
				HistorieMaske historieMaske = ucFremdleistung as HistorieMaske;
				historieMaske.Init(user, FiBuModul.Base.WaWiBereich.Einkauf, variante, stückliste, isartikel, true);
				historieMaske.SetTextColumnHeaderÜberführt(Sprachtools.Translate("noch nicht überführt"));

				if (historieMaske.UcArtikel.Artikel != variante)
					historieMaske.UcArtikel.Artikel = variante;

				tsDrucken.Enabled = false;
				((HistorieMaske)ucFremdleistung).UpdateAnzeige(true);
			}
			else if(tcFormular.SelectedTab == tabProduktion)
                {
				ucFertigungUndTechnologie.UcArtikel.Artikel = variante;
            }
		}

		/// <summary>
		/// Shows the wait cursor while the selected tab reloads its list. The production tab starts
		/// its own search instead of calling UpdateAnzeige.
		/// </summary>
		protected void Suchen()
		{
			Cursor = Cursors.WaitCursor;

			if (tcFormular.SelectedTab == tabEinkauf)
			{
				ucEinkauf.UpdateAnzeige(true);
			}
			else if (tcFormular.SelectedTab == tabVerkauf)
			{
				ucVerkauf.UpdateAnzeige(true);
			}
			else if (tcFormular.SelectedTab == tabFremdleistung && ucFremdleistung != null)
			{
				((HistorieMaske)ucFremdleistung).UpdateAnzeige(true);
			}
			else if(tcFormular.SelectedTab == tabProduktion)
            {
				ucFertigungUndTechnologie.StarteSuchen();
			}

			Cursor = Cursors.Default;
		}
		#endregion

		/// <summary>
		/// Stores the given article and fits the outside-service tab to it. A qualifying article
		/// installs the mask and loads its data, a non-qualifying article removes the tab and
		/// selects index 1, and null removes the tab while keeping the old index if it is still
		/// valid.
		/// </summary>
		public void UpdatePPSControls(WaWi.Artikel.Artikelstamm.Artikel Variante)
		{
			variante = Variante;

			if (variante != null)
			{
				if (!isartikel || variante.BasisArtikel.ArtikelTyp != ArtikelTyp.Produktionsartikel || CallaTia.Lizenzen.GetLicenseCount(CallaTia.LizenzTyp.Stellteufelchen) == 0 || variante.ID <= 1)
				{
					if (tcFormular.TabPages.Contains(tabFremdleistung))
					{
						tcFormular.TabPages.Remove(tabFremdleistung);
						HatFremdleistung = false;
						tcFormular.SelectedIndex = 1;
					}
				}
				else
				{
					// The mask may still be null when the constructor found no qualifying article,
					// so it is loaded on first need.
					if (ucFremdleistung == null)
						ucFremdleistung = GetUCFremdleistung();

					InstallUCFremdleistung();
					ucFremdleistung.LadenProdArtDaten(variante);
				}
			}
			else if (tcFormular.TabPages.Contains(tabFremdleistung))
			{
				int selectedIndex = tcFormular.SelectedIndex;
				tcFormular.TabPages.Remove(tabFremdleistung);
				HatFremdleistung = false;
				tcFormular.ResumeLayout();
				// Example: with four tabs and the last one (index 3) selected, removing it leaves
				// three tabs, so the selection falls back to 0.
				tcFormular.SelectedIndex = selectedIndex >= 0 && selectedIndex < tcFormular.TabCount ? selectedIndex : 0;
			}
		}

		/// <summary>
		/// A selection is cancelled when the control has no selected tab. The flag set here makes
		/// the next SelectedIndexChanged skip loading, and the error event shows the hint.
		/// </summary>
		private void tcFormular_Selecting(object sender, TabControlCancelEventArgs e)
		{
			if ((sender as TabControl).SelectedTab == null)
			{
				e.Cancel = true;
				artikelIsEmpty = true;
				tcFormular.CallOnTabChangedWhenTabHaveAnError();
			}
		}

		private void OnTabChangedWithoutProduktionArtikel(object sender, EventArgs e)
		{
			System.Windows.Forms.MessageBox.Show(this, Sprachtools.Translate("Bitte wählen Sie einen Artikel aus, um die zugehörigen Fremdleistungen anzuzeigen."), WindowsControlLibrary.Globalization.Sprachtools.S_Hinweis, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
		}

		/// <summary>
		/// Saves both "only open" filters and the tab choice, where any tab after the first is
		/// stored as 1; so closing on production (index 2) reopens on sales. The shared progress
		/// bar is disposed before the base handler runs.
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			if (ucEinkauf != null)
				WindowsControlLibrary.Benutzerverwaltung.User.Current.SetBoolValue(GetType(), "nurOffeneEinkauf", ucEinkauf.NurOffene);

			if (ucVerkauf != null)
				WindowsControlLibrary.Benutzerverwaltung.User.Current.SetBoolValue(GetType(), "nurOffeneVerkauf", ucVerkauf.NurOffene);

			if (tcFormular != null)
				WindowsControlLibrary.Benutzerverwaltung.User.Current.SetIntValue(GetType(), "tagPageControlHistory", tcFormular.SelectedIndex > 0 ? 1 : 0);

			ProgressDialogAsync.DisposeProgressbar();

			base.OnClosing(e);
		}

		#region Shortcuts
		/// <summary>
		/// The key for each action is looked up in ZephirTastenBelegung on every key press: F3
		/// opens stock movements, F7 or F4 reloads the selected tab, and every other key goes to
		/// the base class.
		/// </summary>
		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
		{
			if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.F3))
			{
				Lagerbewegungen();
				return true;
			}

			if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.F7) || keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.F4))
			{
				Suchen();
				return true;
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}

		#endregion

		/// <summary>
		/// Skips one change after a cancelled selection. Otherwise it clears the purchase mask's
		/// constructor flag, runs the empty load first when no mask has an article yet, and then
		/// loads the selected tab fully.
		/// </summary>
		private void tcFormular_SelectedIndexChanged(object sender, EventArgs e)
		{
			if ((sender as TabControl).SelectedTab == null || artikelIsEmpty)
			{
				artikelIsEmpty = false;
				return;
			}

			this.ucEinkauf.Konstruktorauftruf = false;
			if (ucEinkauf.Artikel == null && ucVerkauf.Artikel == null && ucFertigungUndTechnologie.UcArtikel.Artikel == null)
				this.LeereMaskenLaden();
			this.MaskenLaden();
		}

		/// <summary>
		/// Sends each toolbar button to its action; Close starts OnClosing, which saves the
		/// settings.
		/// </summary>
		private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			if (e.ClickedItem == tsEnde)
			{
				Close();
			}
			else if (e.ClickedItem == tsRefresh)
			{
				Suchen();
			}
			else if (e.ClickedItem == tsLagerbewegungen)
			{
				Lagerbewegungen();
			}
			else if (e.ClickedItem == tsDrucken)
			{
				Drucken();
			}
			else if (e.ClickedItem == tsHilfe)
			{
				Hilfe();
			}
		}
	}
}
