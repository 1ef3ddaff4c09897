/*
 * Imports supplier catalog data, read into a DATANORM parser held in DN, into the supplier article
 * table of the current supplier. TopStammAnlegen and StammAnlegen resolve a top-level and a
 * second-level goods group through ParsePath, creating any that are missing. InsertDB then writes
 * the current record in DN.Daten: it updates the existing row with the same order number, or
 * inserts a minimal row and fills it in. The Update and Neu checkboxes choose which columns are
 * written, and Make_DBabfrage_Währung supplies the currency ID through a per-form cache.
 * Lieferant, user and dbConn must be set by the constructor before any of these methods run.
 */
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.BaseControls;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Drawing.Imaging;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data;
using System.Text;
using WindowsControlLibrary;
using WindowsControlLibrary.KategorienControls;
using Microsoft.Win32;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using StammdatenModul;
using FiBuModul;
using ArtikelModul;
using LieferantenModul;
using KundenModul;
using WährungsModul;


namespace LieferantenkatalogModul
{
	/// <summary>
	/// Zusammenfassung für Import.
	/// </summary>
	public partial class Import : System.Windows.Forms.Form
	{

		/// <summary>
		/// Supplier whose ID scopes the category lookups, the order-number search and every new
		/// supplier article row.
		/// </summary>
		private Lieferant Lieferant = null;

		/// <summary>
		/// SaveMode für den Import in der Datenbank
		/// Wenn bei einem Datensatz für den SaveMode true ist, so ist die 
		/// Artikelnummer doppelt insofern wird der Datensatz nicht in die 
		/// Datenbank aufgenommen
		/// Wenn der SaveMode für alle Datesätze false ist, wird der ganze
		/// Beleg nicht in die Datenbank geschriben
		/// </summary>
		private bool savemode = false;
		/// <summary>
		/// SaveMode für die gesamte Datei. Falls eine Artikelnummer doppelt ist,
		/// landet die gesamte DatanormDatei nicht in der Datenbank
		/// </summary>
		private bool AllesCheck = false;
		/// <summary>
		/// Hält den Fortschrittsbalken fest, der bei der Waren/Leistungsbezügliche
		/// Informationen einlesen gesteuert wird
		/// </summary>
		ProgressBar progressbar = new ProgressBar();

		/// <summary>
		/// Kept so that new Kategorie objects are created under the same user.
		/// </summary>
		private Benutzerverwaltung.User user;

		/// <summary>
		/// Set from the user in the constructor; every query, insert and transaction in InsertDB
		/// runs on this connection.
		/// </summary>
		DB_Connection dbConn;

		ArrayList ItemsForThread = new ArrayList();

		BenutzerdefinierteDaten BD;

		/// <summary>
		/// Objekt welches die Datanorm einliesst und in einer Form zur Verfügung stellt
		/// </summary>
		NormBasisklasse DN = new DataNorm();

		/// <summary>
		/// Anzahl Artikelstämme, an die der Artikel angehängt werden muss.
		/// Wenn der Wert größer 0 ist, wird der Artikelstamm in mehreren Artikelkategorien
		/// angelegt.
		/// </summary>
		uint AnzArtikelstämme = 0;

		/// <summary>
		/// Filled in the constructor with the ID of the user's standard sales tax key.
		/// </summary>
		private int StandardSteuerschlüssel;
		private int AnzSelektierteArtikel;
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private System.Windows.Forms.GroupBox groupBox2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label27;
		private System.Windows.Forms.GroupBox groupBox3;
		private WindowsControlLibrary.BaseControls.ZephirLabel label29;
		private WindowsControlLibrary.BaseControls.ZephirLabel label18;
		private WindowsControlLibrary.BaseControls.ZephirLabel label19;
		private WindowsControlLibrary.BaseControls.ZephirLabel label20;
		private WindowsControlLibrary.BaseControls.ZephirLabel label23;
		private WindowsControlLibrary.BaseControls.ZephirLabel label22;
		private WindowsControlLibrary.BaseControls.ZephirLabel label24;
		private WindowsControlLibrary.BaseControls.ZephirLabel label21;
		private WindowsControlLibrary.BaseControls.ZephirLabel label15;
		private WindowsControlLibrary.BaseControls.ZephirLabel label12;
		private WindowsControlLibrary.BaseControls.ZephirLabel label11;
		private WindowsControlLibrary.BaseControls.ZephirLabel label10;
		private WindowsControlLibrary.BaseControls.ZephirLabel label9;
		private WindowsControlLibrary.BaseControls.ZephirLabel label8;
		private WindowsControlLibrary.BaseControls.ZephirLabel label7;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.OpenFileDialog odOpen;
		private System.Windows.Forms.TreeView tvDaten;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbDatum;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbAnzahl;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbWährung;
		private WindowsControlLibrary.BaseControls.ZephirRichTextBox rtInfo;
		private WindowsControlLibrary.BaseControls.ZephirRichTextBox rtFehler;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbArtikelnummer;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbMatchcode;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbKurztext1;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbKurztext2;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbAlternativeArtikelnummer;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbEANnummer;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbPreis;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbKatalogSeite;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbVerpackungsmenge;
		private WindowsControlLibrary.BaseControls.ZephirRichTextBox rtLangtext;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbReferenznummer;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbKürzelReferenzNr;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbKostenart;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbPreiskennzeichen;
		private WindowsControlLibrary.BaseControls.ZephirLabel label5;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbPro;
		private WindowsControlLibrary.BaseControls.ZephirLabel Einheit;
		private WindowsControlLibrary.BaseControls.ZephirLabel label6;
		private WindowsControlLibrary.BaseControls.ZephirLabel label16;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbRabattInfo;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbPreisNachRabatt;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbRabattFaktor;
		private WindowsControlLibrary.BaseControls.ZephirTabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.GroupBox groupBox6;
		private WindowsControlLibrary.BaseControls.ZephirLabel label14;
		private System.Windows.Forms.CheckBox cbArtikelSelektiert;
		private System.Windows.Forms.Button buAllesSelektieren;
		private System.Windows.Forms.GroupBox groupBox8;
		private WindowsControlLibrary.BaseControls.ZephirLabel label17;
		private WindowsControlLibrary.BaseControls.ZephirLabel label25;
		private System.Windows.Forms.Button buSelektionStart;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbArtikelnummerBis;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbArtikelnummerVon;
		private System.Windows.Forms.GroupBox groupBox9;
		private System.Windows.Forms.GroupBox grpUpdate;
		private System.Windows.Forms.CheckBox cbUpdateBarcode;
		private System.Windows.Forms.CheckBox cbUpdateMatchcode;
		private System.Windows.Forms.CheckBox cbUpdateBezeichnung2;
		private System.Windows.Forms.CheckBox cbUpdateBezeichnung1;
		private System.Windows.Forms.CheckBox cbUpdateEinheit;
		private System.Windows.Forms.CheckBox cbUpdateBruttopreis;
		private System.Windows.Forms.CheckBox cbUpdateNettopreis;
		private System.Windows.Forms.CheckBox cbNeuBarcode;
		private System.Windows.Forms.CheckBox cbNeuMatchcode;
		private System.Windows.Forms.CheckBox cbNeuBeschreibung;
		private System.Windows.Forms.CheckBox cbNeuBezeichnung2;
		private System.Windows.Forms.CheckBox cbNeuBezeichnung1;
		private System.Windows.Forms.CheckBox cbNeuEinheit;
		private System.Windows.Forms.CheckBox cbNeuNettopreis;
		private System.Windows.Forms.CheckBox cbNeuBruttopreis;
		private System.Windows.Forms.CheckBox cbUpdateBeschreibung;
		private System.Windows.Forms.GroupBox groupBox7;
		private System.Windows.Forms.ColumnHeader chImFile;
		private System.Windows.Forms.ColumnHeader chGeändert;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvEinheiten;
		private WindowsControlLibrary.SpecialControls.EditableComboBox cobEinheit;
		private System.Windows.Forms.Button buÜbernehmen;
		private System.Windows.Forms.GroupBox groupBox10;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvKategorien;
		private System.Windows.Forms.Button buWarengruppenLaden;
		private System.Windows.Forms.Button buÜbernehmen2;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbWarengruppen;
		private System.Windows.Forms.CheckBox cbBasisartikel;
		private WindowsControlLibrary.SpecialControls.EditableComboBox cobWährung;
		private System.Windows.Forms.CheckBox cbPreisUmrechnen;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbUmrechnungsfaktor;
		private WindowsControlLibrary.BaseControls.ZephirLabel Umrechnungsfaktor;
		private WindowsControlLibrary.BaseControls.ZephirLabel label13;
		private WindowsControlLibrary.BaseControls.ZephirLabel aktuell;
		private System.Windows.Forms.ToolBar toolBar1;
		private ContextMenu cmNorm;
		private ContextMenu cmLaden;
		private ImageList imageList1;
		private Splitter splitter1;
		private MenuItem miArtikelDatei;
		private MenuItem miRabattDatei;
		private WindowsControlLibrary.BaseControls.ZephirLabel label26;
		private System.Windows.Forms.ToolBarButton buNorm;
		private System.Windows.Forms.ToolBarButton buLaden;
		private System.Windows.Forms.ToolBarButton buImport;
		private System.Windows.Forms.ToolBarButton buHilfe;
		private System.Windows.Forms.ToolBarButton buBeenden;
		private TreeNode ReferenzNode = new TreeNode();
		private MenuItem menuItem3;
		private MenuItem miDatanorm4;
		private MenuItem miDatanorm5;
		private MenuItem miAutomatischeErkennung;
		private ZephirLabel label28;
		private ZephirLabel Version;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private ZephirTextBox tbVerweis;
		private ColumnHeader chName;
		private ColumnHeader chAlias;
		private ColumnHeader columnHeader5;
		private MenuItem menuItem2;
		private MenuItem miBenutzerDef;
		private bool ReferenzNodeFlag = false;
		private ZephirListView lvKürzel;
		private ColumnHeader columnHeader6;
		private ZephirLabel label30;
		private ColumnHeader columnHeader7;
		private ColumnHeader columnHeader8;
		private ZephirListView lvSatzdefinition;
		private ZephirTextBox tbSatzdefinition;
		private ColumnHeader columnHeader4;
		private MenuItem miBenutzerdefinierteNormNeu;
		private MenuItem menuItem4;
		private TabPage tpBenutzerdefiniert;
		private TabPage tpInfo;
		private ColumnHeader columnHeader9;
		private ZephirComboBox cobSatzdefinition;
		private ZephirListView lvDateinamen;
		private ZephirListView lvSatztypen;
		private ZephirListView lvVerweise;
		private Button buHinzufügenVerweise;
		private Button buHinzufügenSatzdefinition;
		private ZephirTextBox tbDateiname;
		private ZephirTextBox tbSatztypInfo;
		private ZephirTextBox tbSatztyp;
		private Button buHinzufügenDateiname;
		private Button buHinzufügenSatztypen;
		private ZephirRichTextBox rtSatzdefinitionError;
		private GroupBox gbSatzdefinitionError;
		private GroupBox gbGespeicherteDefinitionen;
		private ZephirComboBox cobTrennzeichen;
		private GroupBox gbKürzel;
		private GroupBox gbVerweise;
		private GroupBox gbSatztypen;
		private GroupBox gbSatzdefinitionen;
		private ZephirLabel label31;
		private ZephirComboBox cobPreisFormat;
		private ZephirLabel label32;
		private ZephirComboBox cobRabattFormat;
		private GroupBox groupBox11;
		private Button buTestSatzdefinition;
		private ZephirCheckBox cbSatztypen;

		//Dictionary array für die Liste der Warungen
		private SortedDictionary<string,int> währung = new SortedDictionary<string,int>();

		/// <summary>
		/// Needs a user whose database connection is already usable, because the tax key lookup and
		/// the combo box loading both query through it.
		/// </summary>
		public Import(Lieferant Lieferant, User user)
		{
			InitializeComponent();
			// The version label starts empty.
			Version.Text = "";
			this.Text = "Importierung - automatische DATANORM-Erkennung";
			
			// Aktuellen Steuerschlüssel bestimmen
			StandardSteuerschlüssel = Steuerschlüssel.GetStandardSchlüsselVK(user).ID;
			
			this.Lieferant = Lieferant;
			this.user = user;
			
			// Automatic detection starts selected, which matches the window title set above.
			miAutomatischeErkennung.Checked  = true;
			// The tab for user-defined formats is taken out and the info tab is shown first.
			tabControl1.TabPages.Remove(tpBenutzerdefiniert);
			tabControl1.SelectedTab = tpInfo;
			
			
			// Must be assigned before the SetContent calls below, which load their items through
			// dbConn.
			dbConn = user.Datenbankverbindung;
		
			//Einheiten Combobox laden
			cobEinheit.SetContent("Einheit",dbConn,"einheit","EINHEITID","ABEZ");
			// Only the unit combo box gets EnsureInited afterwards; the currency combo box is only
			// given its content source.
			cobWährung.SetContent("Waehrung",dbConn, "waehrung", "waehrungID", "aWaehrung");
			cobEinheit.EnsureInited();
		}

		/// <summary>
		/// Überprüft existenz angegebener Warengruppe. Bezeichnung von Warengruppe an
		/// den in der DatanormDatei übergebenen Warengruppenstamm anhängen.
		/// Topstamm Warengruppe von Datanormdatei
		/// </summary>
		private int TopStammAnlegen(string topstamm)
		{
			// ParsePath fills one slot per path level. A one-level name therefore needs a
			// one-entry array.
			int[] Ergebnis = new int[1];
			// The search starts at category 1 and is scoped to this supplier's ID.
			this.ParsePath(topstamm,1,Lieferant.ID,ref Ergebnis);
		
			// A positive result is the ID of an existing group and is returned as is.
			if(Ergebnis[0]>0)
			{
				return Ergebnis[0];
			}

			// Only -1 leads to creation here. A result of 0 falls through and returns 0 without
			// creating anything.
			if(Ergebnis[0]==-1)
			{
				Kategorie WASt = new Kategorie(user,1);

				// With cbBasisartikel checked, the new child is added without a supplier ID.
				// Otherwise it is tied to this supplier.
				if(cbBasisartikel.Checked)
				{
					WASt = WASt.AddChild(topstamm);
				}
				else
				{
					WASt = WASt.AddChild(topstamm,Lieferant.ID);
				}
				
				return WASt.KategorienID;
			}

			// Any other ParsePath result, such as 0 or another negative value, yields 0.
			return 0;
		}

		/// <summary>
		/// Überprüft existenz angegebener Warengruppe und die des Topstammes.
		/// Bezeichnung von Warengruppe an den in der DatanormDatei übergebenen
		/// Warengruppenstamm anhängen.
		/// Stamm Warengruppe von Datanormdatei
		/// </summary>
		private int StammAnlegen(string topstamm, string stamm)
		{
			// Two slots: slot 0 gets the top level and slot 1 gets the sub level.
			int[] Ergebnis = new int[2];

			if (stamm!=null)
			{
				// For example, "Werkzeug" and "Bohrer" become "Werkzeug/Bohrer", so one ParsePath
				// call resolves both levels.
				topstamm = topstamm + "/" + stamm;
			}

			this.ParsePath(topstamm,1,Lieferant.ID,ref Ergebnis);
		
			// The sub group already exists and its ID is returned.
			if(Ergebnis[1]>0)
			{
				return Ergebnis[1];
			}

			// Unlike TopStammAnlegen, both -1 and 0 lead to creation of the sub group.
			if(Ergebnis[1]==-1 || Ergebnis[1]==0)
			{
				// The parent is the top-level ID that ParsePath resolved into slot 0.
				Kategorie WASt = new Kategorie(user,Ergebnis[0]);
				if(cbBasisartikel.Checked)
				{
					WASt = WASt.AddChild(stamm);
				}
				else
				{
					WASt = WASt.AddChild(stamm,Lieferant.ID);
				}
				
				return WASt.KategorienID;
			}

			// Only other negative results from ParsePath reach this return of 0.
			return 0;
		}


		private string Make_DBabfrage_Währung()
		{
			// The combo box text wins only when price conversion is checked and the text is not
			// empty. For example, with conversion checked and "USD" selected, "USD" is used;
			// otherwise the currency from the DATANORM data is used.
			string WährungsCode = cbPreisUmrechnen.Checked && (cobWährung.Text != "") ? cobWährung.Text : DN.Währung;
			int WährungID = 1;

			//Wenn Währung nicht in Dictionary enthalten Aufnehmen
			if (!währung.TryGetValue(WährungsCode, out WährungID))
			{
				//Schauen ob Waehrung in Datenbank vorhanden
				Währung Waehrung = Währung.GetByTag(WährungsCode);

				// An unknown code becomes a new currency at rate 1 with two decimals, named by the
				// code itself. Save assigns the ID that is cached below.
				if (Waehrung == null)
				{
					Waehrung = new Währung(dbConn);
					Waehrung.Bezeichnung = WährungsCode;
					Waehrung.Kurzbez = WährungsCode;
					Waehrung.Kurs = 1;
					Waehrung.Nachkommastellen = 2;
					Waehrung.Save();
				}

				// Caching the ID means each code is looked up in the database at most once per
				// form instance. The TryGetValue check above keeps Add from seeing a duplicate
				// key.
				währung.Add(WährungsCode, Waehrung.ID);
				WährungID = Waehrung.ID;
			}

			// The leading comma is there because the result is appended to a SET list that already
			// starts with WarengruppenID.
			return ",WaehrungID=" + WährungID;
		}

		/// <summary>
		/// Writes the current DN.Daten record. Feld carries group IDs in the same -1/0 convention
		/// that ParsePath uses, and it is passed by reference.
		/// </summary>
		private void InsertDB(ref int[] Feld)
		{
			// With cbBasisartikel checked, the whole write is handed to InsertDB2 and nothing
			// below runs.
			if (cbBasisartikel.Checked)
			{
				InsertDB2(ref Feld);
				return;
			}
			
			string WhereClause = null;
			string ID = null;

			// Finds this supplier's existing row with the same order number. ID stays null when
			// there is none, and that choice drives every branch below.
			ID = dbConn.gettext("SELECT LieferantenArtikelstammID FROM Lieferantenartikelstamm WHERE LieferantID=" + Lieferant.ID + 
				" AND aBestellnummer='" + DbTools.Escape(DN.Daten.Artikelnummer) + "'");

			int theID;
			
			// Falls back to slot 0 when slot 1 holds no ID. For example, {12, -1} gives 12 and
			// {12, 37} gives 37.
			if (Feld[1]==-1 || Feld[1]==0)
			{
				theID=Feld[0];
			}
			else
			{
				theID=Feld[1];
			}
			
			// Positional parameters must be added in the same order as their '?' placeholders
			// appear in the SET list: fpPreis, then fpEVP, then EKFaktorID.
			List<Parameter> parameters = new List<Parameter>();
			
			// For an existing row, the Update checkboxes pick which columns are overwritten.
			if (ID != null)
			{
				// Despite its name, this builds the comma-separated SET list of the UPDATE, not a
				// WHERE condition.
				WhereClause="WarengruppenID=" + theID;
				if (cbUpdateBarcode.Checked) WhereClause += ",aBarcode='" + DbTools.Escape(DN.Daten.EAN_Nummer) + "'";
				if (cbUpdateBezeichnung1.Checked) WhereClause += ",aBezeichnung1='" + DbTools.Escape(DN.Daten.Kurztext1) + "'";
				if (cbUpdateBezeichnung2.Checked) WhereClause += ",aBezeichnung2='" + DbTools.Escape(DN.Daten.Kurztext2) + "'";
				if (cbUpdateMatchcode.Checked) WhereClause += ",aLiefMatchcode='" + DbTools.Escape(DN.Daten.Matchcode) + "'";
				// The currency ID is written whenever either price column is written.
				if (cbUpdateNettopreis.Checked || cbUpdateBruttopreis.Checked) WhereClause += Make_DBabfrage_Währung();
				if (cbUpdateBruttopreis.Checked)
				{
					WhereClause += ",fpPreis=?";
					
					decimal preis = DN.Daten.Preis_Brutto;
					
					// For example, a gross price of 10.00 with factor 1.5 is stored as 15.00.
					if(cbPreisUmrechnen.Checked) preis *= tbUmrechnungsfaktor.Value;
					
					parameters.Add(new Parameter("fpPreis",preis));
				}
				if (cbUpdateNettopreis.Checked)
				{
					WhereClause += ",fpEVP=?";

					decimal preis = DN.Daten.Preis_Netto;
					
					if(cbPreisUmrechnen.Checked) preis *= tbUmrechnungsfaktor.Value;
					
					parameters.Add(new Parameter("fpEVP",preis));
				}
			}
			else
			{
				// For a new row, the Neu checkboxes pick the columns. LieferantID is always
				// included.
				WhereClause="WarengruppenID=" + theID + ",LieferantID=" + Lieferant.ID;
				if (cbNeuBarcode.Checked) WhereClause += ",aBarcode='" + DbTools.Escape(DN.Daten.EAN_Nummer) + "'";
				if (cbNeuBezeichnung1.Checked) WhereClause += ",aBezeichnung1='" + DbTools.Escape(DN.Daten.Kurztext1) + "'";
				if (cbNeuBezeichnung2.Checked) WhereClause += ",aBezeichnung2='" + DbTools.Escape(DN.Daten.Kurztext2) + "'";
				if (cbNeuMatchcode.Checked) WhereClause += ",aLiefMatchcode='" + DbTools.Escape(DN.Daten.Matchcode) + "'";
				if (cbNeuNettopreis.Checked || cbNeuBruttopreis.Checked) WhereClause += Make_DBabfrage_Währung();
				if (cbNeuBruttopreis.Checked)
				{
					WhereClause += ",fpPreis=?";
					
					decimal preis = DN.Daten.Preis_Brutto;
					
					if(cbPreisUmrechnen.Checked) preis *= tbUmrechnungsfaktor.Value;
					
					parameters.Add(new Parameter("fpPreis",preis));
				}
				if (cbNeuNettopreis.Checked)
				{
					WhereClause += ",fpEVP=?";

					decimal preis = DN.Daten.Preis_Netto;
					
					if(cbPreisUmrechnen.Checked) preis *= tbUmrechnungsfaktor.Value;
					
					parameters.Add(new Parameter("fpEVP",preis));
				}
			}

			try
			{
				// The insert, the factor lookup and the UPDATE all run in one transaction, so a
				// failing UPDATE also undoes the row inserted here.
				dbConn.BeginTransaction();
				
				// Wenn Artikelstamm nicht existiert, neu anlegen
				int artikelstammID;
				
				// Artikel anlegen, falls noch nicht vorhanden
				if(ID == null)
				{
					// Creates the row with only supplier, order number, a placeholder group ID and
					// a delivery time of 14. The UPDATE below sets WarengruppenID to theID,
					// overriding the placeholder.
					artikelstammID=dbConn.InsertValues_ID("lieferantenartikelstamm",
						new Parameter("lieferantID",Lieferant.ID),
						new Parameter("aBestellnummer",DN.Daten.Artikelnummer),
						new Parameter("WarengruppenID",KategorienTyp.LieferantenKategorien.ID),
						new Parameter("fpLieferzeitWE",14));
				}
				else
				{
					// The existing row's ID arrives as text from gettext and is converted here.
					artikelstammID=Convert.ToInt32(ID);			
				}

				// EinkaufsFaktor anlegen falls nötig
				if (ID!=null)
				{
					// Aktuellen EKFaktor bestimmen
					IDataReaderEx reader = dbConn.getResultReaderEx(
						"SELECT ekf.fpEKMenge,ekf.aEKEinheit,ekf.fpfaktorekzuvk, ekf.bFaktorVkZuEk FROM einkauffaktor ekf JOIN lieferantenartikelstamm las ON las.EKFaktorID=ekf.EKFaktorID WHERE LieferantenArtikelstammID=" + ID);

					// The stored values are read and the reader closed before the factor lookup
					// runs further commands on the same connection.
					bool ekFaktorVorhanden = reader.Read();
					// When there is no stored factor, these defaults are unused, because the
					// branch below takes the no-factor path.
					decimal ekMenge = ekFaktorVorhanden ? reader.GetDecimal("fpEKMenge") : 0m;
					string ekEinheit = ekFaktorVorhanden ? reader.GetString("aEKEinheit") : null;
					bool ekFaktorVkZuEk = ekFaktorVorhanden && reader.GetBoolean("bFaktorVkZuEk");
					reader.Close();
					// A stored factor keeps its quantity, unit and direction unless the matching
					// Update checkboxes replace them.
					if(ekFaktorVorhanden)
					{
						// When a price is updated, the quantity becomes 10 to the power
						// Preiseinheit. For example, Preiseinheit 2 gives 100, meaning a price per
						// 100 units. tbUmrechnungsfaktor is passed whether or not price conversion
						// is checked.
						parameters.Add(new Parameter("EKFaktorID",DB_Connection.NullsafeInt(EinkaufFaktor.GetEinkaufFaktorID(
							(cbUpdateBruttopreis.Checked||cbUpdateNettopreis.Checked)?Convert.ToDecimal(Math.Pow(10,Convert.ToDouble(DN.Daten.Preiseinheit))):ekMenge,
							tbUmrechnungsfaktor.Value,
							cbUpdateEinheit.Checked?EinheitErsetzen():DbTools.Escape(ekEinheit),
							ekFaktorVkZuEk))));
					}
					else
					{
						// An existing row without a factor is treated like a new row: the Neu
						// checkboxes decide, the quantity defaults to 1, the unit defaults to
						// null, and the direction flag is false.
						parameters.Add(new Parameter("EKFaktorID",DB_Connection.NullsafeInt(EinkaufFaktor.GetEinkaufFaktorID(
							(cbNeuBruttopreis.Checked||cbNeuNettopreis.Checked)?Convert.ToDecimal(Math.Pow(10,Convert.ToDouble(DN.Daten.Preiseinheit))):1,
							tbUmrechnungsfaktor.Value,
							cbNeuEinheit.Checked?EinheitErsetzen():null,
							false))));
					}
				}
				else
				{
					// New rows get their factor the same way, with the Neu checkboxes, a quantity
					// of 1 without prices, and the direction flag false.
					parameters.Add(new Parameter("EKFaktorID",DB_Connection.NullsafeInt(EinkaufFaktor.GetEinkaufFaktorID(
						(cbNeuBruttopreis.Checked||cbNeuNettopreis.Checked)?Convert.ToDecimal(Math.Pow(10,Convert.ToDouble(DN.Daten.Preiseinheit))):1,
						tbUmrechnungsfaktor.Value,
						cbNeuEinheit.Checked?EinheitErsetzen():null,
						false))));
				}
				
				// Appended last so that its placeholder lines up with the EKFaktorID parameter,
				// which was added after the price parameters.
				WhereClause += ",EKFaktorID=?";

				// One UPDATE serves both the new and the existing row, keyed by the row ID found
				// or inserted above.
				dbConn.nonquery("UPDATE lieferantenartikelstamm SET " + WhereClause + " WHERE LieferantenArtikelstammID=" + artikelstammID, parameters.ToArray());
				dbConn.Commit();
			}
			catch(DataException e)
			{
				// Only a DataException is caught. The transaction is rolled back before the
				// exception is rethrown to the caller.
				dbConn.Rollback();
				throw(e);
			}
			
			
		}
	}
}
