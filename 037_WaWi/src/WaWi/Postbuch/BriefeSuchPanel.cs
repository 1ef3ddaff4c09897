/*
 * Searches stored letter documents in the database and lists the hits in a virtual list view. Each
 * search builds one SQL statement from the search text, the chosen search field and the filter
 * controls (archive, dates, contact type, address type, optional document ID) and hands it to
 * lvBriefe.Init. The list view then calls lvBriefe_QueryItem for each row to fill its cells.
 * Filter controls start a search directly, while text and search-field changes go through
 * OnBenutzereingabe. The Initialisierung flag makes the first search request after construction do
 * nothing.
 */
using WindowsControlLibrary;
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Interfaces;
using DatabaseLibrary;
using WindowsControlLibrary.Änderungsverfolgung;
using ProjektModul;

namespace WaWi.Postbuch
{
	/// <summary>
	/// Zusammenfassung für BriefeSuchPanel.
	/// </summary>
	public class BriefeSuchPanel : WindowsControlLibrary.SuchPanel
	{
		/// <summary>
		/// Row limit passed to lvBriefe.Init for every search; the default is 500.
		/// </summary>
		private int displayMax = 500;
		#region Globale Variablen

		/// <summary>
		/// These translated labels are both the items of cobSuchFelder and the keys SucheBeginnen
		/// compares the combo text against, so a label and its item must stay the same string.
		/// </summary>
		private static readonly string AlleFelder = Sprachtools.Translate("Alle Felder");
		private static readonly string Nummer = Sprachtools.Translate("Nummer");
		private static readonly string Empfänger = Sprachtools.Translate("Empfänger");
		private static readonly string Betreff = Sprachtools.Translate("Betreff");
		private static readonly string Bearbeiter = Sprachtools.Translate("Bearbeiter");
		private static readonly string Projekt = Sprachtools.Translate("Projekt");

		/// <summary>
		/// Lets cobTyp_SelectedIndexChanged skip its first call when the combo is still empty.
		/// </summary>
		private bool ersterAufruf = true;
		/// <summary>
		/// While true, the next call to the private SucheBeginnen only clears this flag and returns
		/// without querying.
		/// </summary>
		public bool Initialisierung = true;
		/// <summary>
		/// Gates SucheBeginnenBeimSpeichern; the parameterless SucheBeginnen sets it back to true.
		/// </summary>
		public bool SucheBeimSpeichern = true;

		#endregion

		#region Initialisierung
		public BriefeSuchPanel()
		{
			InitializeComponent();

			// während der Designerphase Datenbankverbindung nicht nutzen
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
				return;

			// Selecting AlleFelder makes an untouched panel search all columns; the
			// SelectedIndexChanged handler for this combo is already wired in InitializeComponent.
			cobSuchFelder.Items.Clear();
			cobSuchFelder.Items.Add(AlleFelder);
			cobSuchFelder.Items.Add(Nummer);
			cobSuchFelder.Items.Add(Betreff);			cobSuchFelder.Items.Add(Empfänger);
			cobSuchFelder.Items.Add(Bearbeiter);
			cobSuchFelder.Items.Add(Projekt);
			cobSuchFelder.SelectedItem = AlleFelder;

			// The array is indexed by each header's Index rather than by position, so the types
			// stay with their columns whatever the column order.
			ZephirColumnTypes[] fcT = new ZephirColumnTypes[lvBriefe.Columns.Count];
			fcT[chNummer.Index] = ZephirColumnTypes.STRING_INTEGER;
			fcT[chBearbeiter.Index] = ZephirColumnTypes.STRING_IGNORE_CASE;
			fcT[chBetreff.Index] = ZephirColumnTypes.STRING_IGNORE_CASE;
			fcT[chEmpfänger.Index] = ZephirColumnTypes.STRING_IGNORE_CASE;			fcT[chErstellt.Index] = ZephirColumnTypes.DATUM;
			fcT[chFirma.Index] = ZephirColumnTypes.STRING_IGNORE_CASE;
			fcT[chProjekt.Index] = ZephirColumnTypes.STRING_IGNORE_CASE;
			fcT[chGeändert.Index] = ZephirColumnTypes.DATUM;
			fcT[chStatus.Index] = ZephirColumnTypes.STRING_IGNORE_CASE;

			lvBriefe.SetColumnTypes(fcT);

			lvBriefe.MappingerstellenEnumwrapper(chStatus.Index, StatusTyp.GetValues());

			// The contact types come from the kontaktart table, and an empty entry is inserted at
			// index 0 so that no type filter can be chosen; empty text skips the type condition in
			// the query.
			cobTyp.SetContent("Kontaktart", WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung, "kontaktart", "KontaktartID", "aKontaktart");
			cobTyp.Items.Insert(0, "");

			// Sonstige cannot be chosen as a filter, although the query's s4 join still covers it
			// for display.
			cobAdresstyp.Items.AddRange(PostAdresstyp.GetValues());
			cobAdresstyp.Items.Remove(PostAdresstyp.Sonstige);
			cobAdresstyp.DropDownStyle = ComboBoxStyle.DropDownList;

			// These handlers start a search immediately on every change, bypassing
			// OnBenutzereingabe.
			dateGeändert.ContentChanged += new System.EventHandler(dateGeändert_ContentChanged);
			dateErstellt.ContentChanged+=new EventHandler(dateErstellt_ContentChanged);
			cobAdresstyp.SelectedIndexChanged += new EventHandler(cobAdresstyp_SelectedIndexChanged);
			cobTyp.SelectedIndexChanged += new EventHandler(cobTyp_SelectedIndexChanged);

			cbErstellt.CheckedChanged += new EventHandler(cbErstellt_CheckedChanged);
            cbGeändert.CheckedChanged += new EventHandler(cbGeändert_CheckedChanged);
		}

		/// <summary>
		/// Gives the base panel access to the result list.
		/// </summary>
		public override ZephirListView ActiveListView
		{
			get
			{
				return lvBriefe;
			}
		}
		public ZephirListView BriefeListView
		{
			get
			{
				return lvBriefe;
			}
		}

		public int DisplayMax
		{
			get
			{
				return displayMax;
			}
			set
			{
				displayMax = value;
			}
		}
		#endregion
		#region Suche

		/// <summary>
		/// Name: SucheBeginnen
		/// Beschreibung: Die Suche nach Postausgängen wird initiiert.
		/// </summary>
		public override void SucheBeginnen()
		{
			// Re-enables searches requested through SucheBeginnenBeimSpeichern.
			SucheBeimSpeichern = true;
			SucheBeginnen(tbSuchText.Text, cobSuchFelder.Text, 0);
		}

		/// <summary>
		/// Name: SucheBeginnen
		/// Beschreibung: Die Suche nach Postausgängen wird initiiert.
		/// </summary>
		public void SucheBeginnen(int ID)
		{
			// The ID limits the result to one document; any exception while focusing the first row
			// is ignored, so an empty result leaves the panel unchanged.
			SucheBeginnen(tbSuchText.Text, cobSuchFelder.Text, ID);
			try { lvBriefe.SetFocusSelection(0, true); }catch { }
		}

		private void SucheBeginnen(string Suchstring, string Spalte, int ID)
		{
			// Returns without a query when there is no connection or while Initialisierung is
			// still set; the first call after construction only clears the flag.
			if (dbConn == null || Initialisierung)
			{
				if (Initialisierung)
					Initialisierung = false;
				return;
			}

			// The nested IFs pick the recipient name by eAdresstyp: 5 gives first and last name
			// from s4, 4 gives s4's first firm line, 2 uses s1, 3 uses s2, and 1 or 0 use s3's
			// firm lines. Example: eAdresstyp 3 yields s2.aVName plus a space plus s2.aName. The
			// firma column falls back to s4's firm lines when s3 gives null.
			string strSQL = "SELECT b.Nummer, b.dateErstellt, b.dateGeaendert, " +
				"IF(b.eAdresstyp=5,CONCAT(s4.aVName,' ',s4.aName), " +
				"IF( b.eAdresstyp=4,s4.aFirmBez1, " +
				"IF(b.eAdresstyp=2,CONCAT(s1.aVName,' ',s1.aName), " +
				"IF(b.eAdresstyp=3,CONCAT(s2.aVName,' ',s2.aName), " +
				"IF((b.eAdresstyp=1 OR b.eAdresstyp=0),CONCAT(s3.afirm1,' ',s3.aFirm2), '')))))" +
				"AS eName, IFNULL(CONCAT(s3.afirm1,' ',s3.aFirm2), " +
				"IF(s4.kundenid IS NULL,s4.aFirmBez2,CONCAT(s4.afirmBez1,' ',s4.aFirmBez2)) )" +
				"AS firma ," +
				"b.aBetreff, u.aName,  " +
				"p.aBezeichnung, p.eStatus,  " +
				"b.briefdokumentID,   " +
				"b.eAdresstyp, s3.nummer , ku.nummer ";

			// Each recipient join also tests the address type, so a row gets a match in at most
			// the join meant for its type; ku is the customer of the s4 contact. The WHERE clause
			// is completed below.
			string strTabellen =
				"FROM briefdokumente b " +
				"LEFT JOIN projekte p ON p.ProjektID=b.projektID " +
				"LEFT JOIN kontaktart k ON k.kontaktartID=b.brieftypID " +
				"LEFT JOIN personal s1 ON b.eAdresstyp="+PostAdresstyp.Personal.ID.ToString()+" AND s1.persID=b.EmpfaengerID " +
				"LEFT JOIN leiharbeiter s2 ON b.eAdresstyp="+PostAdresstyp.Leiharbeiter.ID.ToString()+" AND s2.leihArbID=b.EmpfaengerID " +
				"LEFT JOIN ansprechpartner s4 ON (b.eAdresstyp="+PostAdresstyp.Ansprechpartner.ID.ToString()+" OR b.eAdresstyp="+PostAdresstyp.Sonstige.ID.ToString()+") AND s4.anspID=b.EmpfaengerID " +
				"LEFT JOIN kunden ku ON s4.KundenID= ku.KundenID " +
				"LEFT JOIN kunden s3 ON (b.eAdresstyp="+PostAdresstyp.LieferantHersteller.ID.ToString()+" OR b.eAdresstyp="+PostAdresstyp.KundeInteressent.ID.ToString()+") AND s3.kundenID=b.EmpfaengerID " +
				"LEFT JOIN user u ON u.UserID=b.bearbeiterID "+
				"WHERE ";

			// An empty search text becomes "*" and an empty field choice becomes all fields before
			// the condition is built.
			if (Suchstring == string.Empty)
				Suchstring = "*";
			if (Spalte == string.Empty)
				Spalte = AlleFelder;

			if (Spalte == Betreff)
			{
				strTabellen += SucheToolkit.GetSuchString(new string[] { "b.aBetreff" }, Suchstring);
			}
			else if (Spalte == Nummer)
			{
				strTabellen += SucheToolkit.GetSuchString(new string[] { "b.Nummer" }, Suchstring);
			}
			else if (Spalte == Projekt)
			{
				strTabellen += SucheToolkit.GetSuchString(new string[] { "p.aBezeichnung" }, Suchstring);
			}
			else if (Spalte == Bearbeiter)
			{
				strTabellen += SucheToolkit.GetSuchString(new string[] { "u.aName" }, Suchstring);
			}
			else if (Spalte == Empfänger)
			{
				// A recipient search covers every recipient source, including the customer numbers
				// of s3 and ku.
				strTabellen += SucheToolkit.GetSuchString(new string[] {"CONCAT(s1.aVName,' ',s1.aName)","CONCAT(s2.aVName,' ',s2.aName)","CONCAT(s3.afirm1,' ',s3.aFirm2)","CONCAT(s4.aVName,' ',s4.aName)", "s3.Nummer", "ku.Nummer","CONCAT(s4.afirmBez1,' ',s4.aFirmBez2)"}, Suchstring);
			}
			else
			{
				// Any field text that matches no label, including AlleFelder, searches all of
				// these expressions together.
				strTabellen += SucheToolkit.GetSuchString(new string[] { "b.Nummer", "u.aName", "b.aBetreff", "p.aBezeichnung", "p.eStatus", "s3.Nummer", "ku.Nummer", "CONCAT(s1.aVName,' ',s1.aName)", "CONCAT(s2.aVName,' ',s2.aName)", "CONCAT(s3.afirm1,' ',s3.aFirm2)", "CONCAT(s4.aVName,' ',s4.aName)", "CONCAT(s4.afirmBez1,' ',s4.aFirmBez2)" }, Suchstring);
			}

			// Archived letters are left out unless the archive box is checked.
			if (!cbArchiv.Checked)
				strTabellen += " AND b.bArchiv = 0";
			
			// A date filter applies only when its checkbox is checked and a value is set, and it
			// matches that exact day.
			if (dateErstellt.ZephirValue != null && cbErstellt.Checked )
				strTabellen += " AND b.dateErstellt = '" + DB_Connection.DateToDBString(dateErstellt.ZephirValue.Date) + "'";
            if (dateGeändert.ZephirValue != null &&  cbGeändert.Checked)
				strTabellen += " AND b.dateGeaendert = '" + DB_Connection.DateToDBString(dateGeändert.ZephirValue.Date)+"'";
			// No type condition is added when the text is empty or equals the translated "alle".
			// Backslashes and single quotes are doubled before the text is placed inside the SQL
			// literal.
			if (cobTyp.Text != "" && cobTyp.Text != Sprachtools.Translate("alle"))
				strTabellen += " AND k.aKontaktart = '" + cobTyp.Text.Replace("\\", "\\\\").Replace("'", "''")  + "'";
			// The selected item is cast to PostAdresstyp, so any non-empty text must come from a
			// PostAdresstyp entry.
			if (cobAdresstyp.Text != "")
				strTabellen += " AND b.eAdresstyp = " + ((PostAdresstyp)(cobAdresstyp.SelectedItem)).ID.ToString();
			if (ID != 0)
				strTabellen += " AND b.BriefdokumentID = " + ID;
			// Rows with eRecht of 2 or more are shown only when the current user is their
			// bearbeiter.
			strTabellen +=" AND(eRecht < 2 OR u.UserID=" + WindowsControlLibrary.Benutzerverwaltung.User.Current.ID + ") ";
			// The row limit passed here is displayMax, which callers set through DisplayMax.
			lvBriefe.Init(dbConn, strSQL + strTabellen, "briefdokumentID", displayMax);

			// Shows the number of loaded rows.
			DisplayResultStatus(tbSearchResult, lvBriefe.ItemCount);

			// Applies the list view's current sort to the reloaded rows.
			lvBriefe.SortBy();
		}

		public void SucheBeginnenBeimSpeichern()
		{
			// Lets a caller suppress the search on save by clearing SucheBeimSpeichern.
			if (SucheBeimSpeichern)
				SucheBeginnen();
		}

		public override void SuchfeldFokussieren()
		{
			tbSuchText.Focus();
		}
		#endregion

		#region Benutzereingabe

		private void cbArchiv_CheckedChanged(object sender, EventArgs e)
		{
			OnBenutzereingabe(sender, e);
		}

		public void CbArchivSetzen(bool ArchivAnzeigen)
		{
			// Setting Checked raises cbArchiv_CheckedChanged only when the value actually changes.
			cbArchiv.Checked = ArchivAnzeigen;
		}

		private void cbErstellt_CheckedChanged(object sender, EventArgs e)
		{
			SucheBeginnen();
		}

		private void cbGeändert_CheckedChanged(object sender, System.EventArgs e)
		{
			SucheBeginnen();
		}

		private void cobAdresstyp_SelectedIndexChanged(object sender, EventArgs e)
		{
			SucheBeginnen();
		}

		private void cobSuchFelder_SelectedIndexChanged(object sender, EventArgs e)
		{
			OnBenutzereingabe(sender, e);
		}

		private void cobTyp_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The first call is dropped only if cobTyp is empty. The flag is cleared either way,
			// so every later change searches.
			if (ersterAufruf)
			{
				ersterAufruf = false;
                if (string.IsNullOrEmpty(cobTyp.Text))
                    return;
			}
			SucheBeginnen();
		}
		private void dateErstellt_ContentChanged(object sender, EventArgs e)
		{
			SucheBeginnen();
		}

		private void dateGeändert_ContentChanged(object sender, System.EventArgs e)
		{
			SucheBeginnen();
		}
		
		private void lvBriefe_HeaderClicked(object sender, EventArgs e)
		{
			// Recipient and firm are computed by SQL expressions, so sorting by either column runs
			// the query again; other header clicks leave the loaded result as it is.
			if (lvBriefe.SortColumn == chEmpfänger.Index || lvBriefe.SortColumn == chFirma.Index)
				SucheBeginnen();
		}


		/// <summary>
		/// Called by the virtual list view for each row it shows; cells are addressed through the
		/// header indexes.
		/// </summary>
		private void lvBriefe_QueryItem(ListViewItem LVI, DataRecordEx RD)
		{
			LVI.SubItems[chNummer.Index].Text =  RD.GetString("Nummer");
			LVI.SubItems[chErstellt.Index].Text = RD.GetZephirDate("dateErstellt").Date.ToShortDateString();
			LVI.SubItems[chGeändert.Index].Text = RD.GetZephirDate("dateGeaendert").Date.ToShortDateString();
			LVI.SubItems[chBetreff.Index].Text = RD.GetString("aBetreff");
			LVI.SubItems[chBearbeiter.Index].Text =   RD.GetString("aName");
			LVI.SubItems[chProjekt.Index].Text = RD.GetString("aBezeichnung");
			int tmp = RD.GetNullsafeInt("eStatus");
			// A status of 0 leaves the cell empty; any other value is looked up in StatusTyp for
			// its Bezeichnung.
			LVI.SubItems[chStatus.Index].Text = (tmp == 0)? "": StatusTyp.GetByID(RD.GetNullsafeInt("eStatus")).Bezeichnung;

			PostAdresstyp adresse = PostAdresstyp.GetByID(RD.GetInt32("eAdresstyp"));
			LVI.SubItems[chEmpfänger.Index].Text =  RD.GetString("eName");
			// Personal and Leiharbeiter recipients have no firm, so their Firma cell stays unset.
			if (adresse != PostAdresstyp.Personal && adresse != PostAdresstyp.Leiharbeiter)
				LVI.SubItems[chFirma.Index].Text =  RD.GetString("firma");

			// The document ID in Tag identifies the letter behind the row.
			LVI.Tag = RD.GetInt32("briefdokumentID");
			// A row whose number equals the search text, ignoring case, is selected automatically;
			// for example, searching "123" selects letter 123.
			if (String.Compare(LVI.SubItems[chNummer.Index].Text, this.tbSuchText.Text, true) == 0)
				LVI.Selected = true;
		}

		private void tbSuchText_TextChanged(object sender, EventArgs e)
		{
			OnBenutzereingabe(sender, e);
		}

		private void buErweitern_Click(object sender, EventArgs e)
		{
			// Passes the button itself to the base class.
			OnErweitern(buErweitern);
		}

		#endregion

		#region Vom Windows.Form-Designer generierter Code
		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
        private  System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox gbSuche;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobSuchFelder;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbSuchText;
		private WindowsControlLibrary.BaseControls.ZephirLabel laSuche;
		private System.Windows.Forms.GroupBox gbBriefe;
		private WindowsControlLibrary.SpecialControls.ZephirVirtualListView lvBriefe;
		protected internal System.Windows.Forms.ColumnHeader chEmpfänger;
		protected internal System.Windows.Forms.ColumnHeader chBetreff;
		protected internal System.Windows.Forms.ColumnHeader chBearbeiter;
		protected internal System.Windows.Forms.ColumnHeader chProjekt;
		protected internal System.Windows.Forms.ColumnHeader chStatus;
		protected internal System.Windows.Forms.ColumnHeader chErstellt;
		protected internal System.Windows.Forms.ColumnHeader chGeändert;
		private WindowsControlLibrary.BaseControls.ZephirButton buErweitern;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateErstellt;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateGeändert;
		private WindowsControlLibrary.BaseControls.ZephirLabel laErstellt;
		private WindowsControlLibrary.BaseControls.ZephirLabel laGeändert;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobAdresstyp;
		private WindowsControlLibrary.SpecialControls.EditableComboBox cobTyp;
		private WindowsControlLibrary.BaseControls.ZephirLabel laTyp;
		private WindowsControlLibrary.BaseControls.ZephirLabel laAdresstyp;
		private System.Windows.Forms.CheckBox cbErstellt;
		private System.Windows.Forms.CheckBox cbGeändert;
		private System.Windows.Forms.ColumnHeader chFirma;
		private WindowsControlLibrary.SpecialControls.SuchergebnisLabel tbSearchResult;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbArchiv;
		private System.Windows.Forms.ColumnHeader chNummer;

		/// <summary> 
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only managed components are released when disposing; the base class always runs
			// afterwards.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			cobTyp = new WindowsControlLibrary.SpecialControls.EditableComboBox();
			gbSuche = new global::System.Windows.Forms.GroupBox();
			cbArchiv = new global::WindowsControlLibrary.BaseControls.ZephirCheckBox();
			tbSearchResult = new global::WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
			cbGeändert = new global::System.Windows.Forms.CheckBox();
			cbErstellt = new global::System.Windows.Forms.CheckBox();
			laAdresstyp = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
			laTyp = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
			cobAdresstyp = new global::WindowsControlLibrary.BaseControls.ZephirComboBox();
			laGeändert = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
			laErstellt = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
			dateGeändert = new global::WindowsControlLibrary.BaseControls.ZephirDatePicker();
			dateErstellt = new global::WindowsControlLibrary.BaseControls.ZephirDatePicker();
			buErweitern = new global::WindowsControlLibrary.BaseControls.ZephirButton();
			cobSuchFelder = new global::WindowsControlLibrary.BaseControls.ZephirComboBox();
			tbSuchText = new global::WindowsControlLibrary.BaseControls.ZephirTextBox();
			laSuche = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
			gbBriefe = new global::System.Windows.Forms.GroupBox();
			lvBriefe = new global::WindowsControlLibrary.SpecialControls.ZephirVirtualListView();
			chNummer = new global::System.Windows.Forms.ColumnHeader();
			chErstellt = new global::System.Windows.Forms.ColumnHeader();
			chGeändert = new global::System.Windows.Forms.ColumnHeader();
			chEmpfänger = new global::System.Windows.Forms.ColumnHeader();
			chFirma = new global::System.Windows.Forms.ColumnHeader();
			chBetreff = new global::System.Windows.Forms.ColumnHeader();
			chBearbeiter = new global::System.Windows.Forms.ColumnHeader();
			chProjekt = new global::System.Windows.Forms.ColumnHeader();
			chStatus = new global::System.Windows.Forms.ColumnHeader();
			gbSuche.SuspendLayout();
			gbBriefe.SuspendLayout();
			SuspendLayout();
			// 
			// cobTyp
			// 
			cobTyp.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
			cobTyp.Items.AddRange(new object[] { "" });
			cobTyp.Location = new global::System.Drawing.Point(656, 24);
			cobTyp.Name = "cobTyp";
			cobTyp.SelectedID = 0;
			cobTyp.Size = new global::System.Drawing.Size(136, 23);
			cobTyp.Sorted = true;
			cobTyp.TabIndex = 35;
			cobTyp.ZJsonSupport = true;
			// 
			// gbSuche
			// 
			gbSuche.Controls.Add(cbArchiv);
			gbSuche.Controls.Add(tbSearchResult);
			gbSuche.Controls.Add(cbGeändert);
			gbSuche.Controls.Add(cbErstellt);
			gbSuche.Controls.Add(cobTyp);
			gbSuche.Controls.Add(laAdresstyp);
			gbSuche.Controls.Add(laTyp);
			gbSuche.Controls.Add(cobAdresstyp);
			gbSuche.Controls.Add(laGeändert);
			gbSuche.Controls.Add(laErstellt);
			gbSuche.Controls.Add(dateGeändert);
			gbSuche.Controls.Add(dateErstellt);
			gbSuche.Controls.Add(buErweitern);
			gbSuche.Controls.Add(cobSuchFelder);
			gbSuche.Controls.Add(tbSuchText);
			gbSuche.Controls.Add(laSuche);
			gbSuche.Dock = global::System.Windows.Forms.DockStyle.Top;
			gbSuche.Location = new global::System.Drawing.Point(0, 0);
			gbSuche.Name = "gbSuche";
			gbSuche.Size = new global::System.Drawing.Size(800, 88);
			gbSuche.TabIndex = 1;
			gbSuche.TabStop = false;
			gbSuche.Text = "Suche";
			// 
			// cbArchiv
			// 
			cbArchiv.Location = new global::System.Drawing.Point(376, 59);
			cbArchiv.Name = "cbArchiv";
			cbArchiv.Size = new global::System.Drawing.Size(192, 24);
			cbArchiv.TabIndex = 39;
			cbArchiv.Text = "Archiv einbeziehen";
			cbArchiv.CheckedChanged += new global::System.EventHandler(cbArchiv_CheckedChanged);
			// 
			// tbSearchResult
			// 
			tbSearchResult.Location = new global::System.Drawing.Point(8, 56);
			tbSearchResult.Name = "tbSearchResult";
			tbSearchResult.Size = new global::System.Drawing.Size(168, 16);
			tbSearchResult.TabIndex = 38;
			// 
			// cbGeändert
			// 
			cbGeändert.Location = new global::System.Drawing.Point(376, 35);
			cbGeändert.Name = "cbGeändert";
			cbGeändert.Size = new global::System.Drawing.Size(16, 24);
			cbGeändert.TabIndex = 37;
			// 
			// cbErstellt
			// 
			cbErstellt.Location = new global::System.Drawing.Point(376, 11);
			cbErstellt.Name = "cbErstellt";
			cbErstellt.Size = new global::System.Drawing.Size(16, 24);
			cbErstellt.TabIndex = 36;
			// 
			// laAdresstyp
			// 
			laAdresstyp.Location = new global::System.Drawing.Point(589, 56);
			laAdresstyp.Name = "laAdresstyp";
			laAdresstyp.Size = new global::System.Drawing.Size(64, 23);
			laAdresstyp.TabIndex = 34;
			laAdresstyp.Text = "Adresstyp";
			laAdresstyp.TextAlign = global::System.Drawing.ContentAlignment.MiddleRight;
			// 
			// laTyp
			// 
			laTyp.Location = new global::System.Drawing.Point(589, 24);
			laTyp.Name = "laTyp";
			laTyp.Size = new global::System.Drawing.Size(64, 23);
			laTyp.TabIndex = 33;
			laTyp.Text = "Typ";
			laTyp.TextAlign = global::System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cobAdresstyp
			// 
			cobAdresstyp.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
			cobAdresstyp.Items.AddRange(new object[] { "" });
			cobAdresstyp.Location = new global::System.Drawing.Point(656, 56);
			cobAdresstyp.Name = "cobAdresstyp";
			cobAdresstyp.SelectedID = 0;
			cobAdresstyp.Size = new global::System.Drawing.Size(136, 23);
			cobAdresstyp.Sorted = true;
			cobAdresstyp.TabIndex = 32;
			// 
			// laGeändert
			// 
			laGeändert.Location = new global::System.Drawing.Point(392, 35);
			laGeändert.Name = "laGeändert";
			laGeändert.Size = new global::System.Drawing.Size(80, 23);
			laGeändert.TabIndex = 31;
			laGeändert.Text = "geändert am: ";
			laGeändert.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laErstellt
			// 
			laErstellt.Location = new global::System.Drawing.Point(392, 11);
			laErstellt.Name = "laErstellt";
			laErstellt.Size = new global::System.Drawing.Size(82, 23);
			laErstellt.TabIndex = 30;
			laErstellt.Text = "erstellt am: ";
			laErstellt.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateGeändert
			// 
			dateGeändert.Font = new global::System.Drawing.Font("Arial", 12F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Pixel, 0);
			dateGeändert.Location = new global::System.Drawing.Point(480, 35);
			dateGeändert.MaxDate = new global::System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			dateGeändert.MinDate = new global::System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			dateGeändert.Name = "dateGeändert";
			dateGeändert.Size = new global::System.Drawing.Size(88, 21);
			dateGeändert.TabIndex = 29;
			dateGeändert.Uhrzeit = global::System.TimeSpan.Parse("00:00:00");
			dateGeändert.Uhrzeitmöglich = false;
			// 
			// dateErstellt
			// 
			dateErstellt.Font = new global::System.Drawing.Font("Arial", 12F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Pixel, 0);
			dateErstellt.Location = new global::System.Drawing.Point(480, 11);
			dateErstellt.MaxDate = new global::System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			dateErstellt.MinDate = new global::System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			dateErstellt.Name = "dateErstellt";
			dateErstellt.Size = new global::System.Drawing.Size(88, 21);
			dateErstellt.TabIndex = 28;
			dateErstellt.Uhrzeit = global::System.TimeSpan.Parse("00:00:00");
			dateErstellt.Uhrzeitmöglich = false;
			// 
			// buErweitern
			// 
			buErweitern.Location = new global::System.Drawing.Point(248, 56);
			buErweitern.Name = "buErweitern";
			buErweitern.Size = new global::System.Drawing.Size(104, 23);
			buErweitern.TabIndex = 8;
			buErweitern.Text = "Erweitern";
			buErweitern.Click += new global::System.EventHandler(buErweitern_Click);
			// 
			// cobSuchFelder
			// 
			cobSuchFelder.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
			cobSuchFelder.Location = new global::System.Drawing.Point(248, 24);
			cobSuchFelder.Name = "cobSuchFelder";
			cobSuchFelder.SelectedID = 0;
			cobSuchFelder.Size = new global::System.Drawing.Size(104, 23);
			cobSuchFelder.TabIndex = 4;
			cobSuchFelder.SelectedIndexChanged += new global::System.EventHandler(cobSuchFelder_SelectedIndexChanged);
			// 
			// tbSuchText
			// 
			tbSuchText.BackColor = global::System.Drawing.SystemColors.Window;
			tbSuchText.ForeColor = global::System.Drawing.SystemColors.ControlText;
			tbSuchText.Location = new global::System.Drawing.Point(73, 24);
			tbSuchText.MaxLength = 32767;
			tbSuchText.Name = "tbSuchText";
			tbSuchText.Size = new global::System.Drawing.Size(169, 21);
			tbSuchText.TabIndex = 2;
			tbSuchText.TextChanged += new global::System.EventHandler(tbSuchText_TextChanged);
			// 
			// laSuche
			// 
			laSuche.Location = new global::System.Drawing.Point(8, 24);
			laSuche.Name = "laSuche";
			laSuche.Size = new global::System.Drawing.Size(59, 21);
			laSuche.TabIndex = 1;
			laSuche.Text = "Suche";
			laSuche.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbBriefe
			// 
			gbBriefe.Controls.Add(lvBriefe);
			gbBriefe.Dock = global::System.Windows.Forms.DockStyle.Fill;
			gbBriefe.Location = new global::System.Drawing.Point(0, 88);
			gbBriefe.Name = "gbBriefe";
			gbBriefe.Size = new global::System.Drawing.Size(800, 280);
			gbBriefe.TabIndex = 2;
			gbBriefe.TabStop = false;
			gbBriefe.Text = "Briefe";
			// 
			// lvBriefe
			// 
			lvBriefe.AllowColumnReorder = true;
			lvBriefe.BackColor = global::System.Drawing.SystemColors.Window;
			lvBriefe.Columns.AddRange(new global::System.Windows.Forms.ColumnHeader[] { chNummer, chErstellt, chGeändert, chEmpfänger, chFirma, chBetreff, chBearbeiter, chProjekt, chStatus });
			lvBriefe.Dock = global::System.Windows.Forms.DockStyle.Fill;
			lvBriefe.ForeColor = global::System.Drawing.SystemColors.ControlText;
			lvBriefe.FullRowSelect = true;
			lvBriefe.GridLines = true;
			lvBriefe.HideSelection = false;
			lvBriefe.Location = new global::System.Drawing.Point(3, 17);
			lvBriefe.Name = "lvBriefe";
			lvBriefe.Protected = false;
			lvBriefe.RecoverBackgroundColor = global::System.Drawing.Color.Empty;
			lvBriefe.RecoverConditions = new bool[5];
			lvBriefe.RecoverIndexes = new int[] { -1, -1 };
			lvBriefe.RecoverText = "";
			lvBriefe.SekundärSortierung = null;
			lvBriefe.Size = new global::System.Drawing.Size(794, 260);
			lvBriefe.Sorting = global::System.Windows.Forms.SortOrder.Ascending;
			lvBriefe.SpalteAnpassen = true;
			lvBriefe.SpaltenGeschützt = new int[9];
			lvBriefe.TabIndex = 0;
			lvBriefe.UseCompatibleStateImageBehavior = false;
			lvBriefe.View = global::System.Windows.Forms.View.Details;
			lvBriefe.ZweiteSortierungZulassen = true;
			lvBriefe.QueryItem += new global::WindowsControlLibrary.SpecialControls.QueryItemHandler(lvBriefe_QueryItem);
			lvBriefe.HeaderClicked += new global::System.EventHandler(lvBriefe_HeaderClicked);
			// 
			// chNummer
			// 
			chNummer.Text = "Nr.";
			chNummer.TextAlign = global::System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chErstellt
			// 
			chErstellt.Text = "Erstellt";
			chErstellt.Width = 74;
			// 
			// chGeändert
			// 
			chGeändert.Text = "Geändert";
			chGeändert.Width = 80;
			// 
			// chEmpfänger
			// 
			chEmpfänger.Text = "Empfänger";
			chEmpfänger.Width = 102;
			// 
			// chFirma
			// 
			chFirma.Text = "Firma";
			chFirma.Width = 133;
			// 
			// chBetreff
			// 
			chBetreff.Text = "Betreff";
			chBetreff.Width = 141;
			// 
			// chBearbeiter
			// 
			chBearbeiter.Text = "Bearbeiter";
			chBearbeiter.Width = 118;
			// 
			// chProjekt
			// 
			chProjekt.Text = "Projekt";
			chProjekt.Width = 94;
			// 
			// chStatus
			// 
			chStatus.Text = "Projektstatus";
			chStatus.Width = 89;
			// 
			// BriefeSuchPanel
			// 
			Controls.Add(gbBriefe);
			Controls.Add(gbSuche);
			Name = "BriefeSuchPanel";
			Size = new global::System.Drawing.Size(800, 368);
			gbSuche.ResumeLayout(false);
			gbSuche.PerformLayout();
			gbBriefe.ResumeLayout(false);
			ResumeLayout(false);
		}
		#endregion
		#endregion
	}
}
