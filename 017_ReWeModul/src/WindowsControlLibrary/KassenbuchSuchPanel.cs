/*
 * Searches cash books (Kassenbuch) in the database and lists them, with a second list showing the
 * sheets of one book. SucheBeginnen builds one FROM/WHERE clause from the search text, the field
 * chosen in cobSuchFelder and the open-only radio button. It runs that clause first as a count for
 * the status label and then as a row query that fills lvKassenbuchListView. KassenblätterFüllen
 * loads the sheets of a given book id into lvKassenblattListView. Text, combo and radio changes
 * only forward to the base class's OnBenutzereingabe, and both loaders return at once while the
 * inherited user is null.
 */
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.BaseControls;
using System;
using System.Data;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Zusammenfassung für KassenbuchSuchPanel.
	/// </summary>
	public class KassenbuchSuchPanel : WindowsControlLibrary.SuchPanel
	{
		private System.ComponentModel.IContainer components;
		private const string Betrag = "Betrag";

		/// <summary>
		/// These texts are both the combo entries and the switch labels in SucheBeginnen, so an
		/// entry only searches if its text matches a case exactly. Nummer and Bezeichnung are also
		/// the reader column names and must equal the SQL aliases "as Nummer" and "as Bezeichnung".
		/// </summary>
		private const string AlleFelder = "Alle Felder";
		private const string Datum = "Datum";
		private const string Bearbeiter = "Bearbeiter";
		private const string Bezeichnung = "Bezeichnung";
		private const string Nummer = "Nummer";
		private const string Kontonummer = "Kto.Nummer";


		public WindowsControlLibrary.SpecialControls.SuchergebnisLabel tbSearchResult;
		public System.Windows.Forms.RadioButton raOffeneBücher;
		private System.Windows.Forms.RadioButton raalleKassenbücher;
		private System.Windows.Forms.Button buErweitern;
		private System.Windows.Forms.GroupBox gbKassenbuch;
		private FocusableGroupBox gbKassenblatt;
		private ZephirListView lvKassenblattListView;
		private ZephirSplitter spKassenbuchKassenblatt;
		private ZephirListView lvKassenbuchListView;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private System.Windows.Forms.ColumnHeader columnHeader8;
		private System.Windows.Forms.ColumnHeader columnHeader9;
		private System.Windows.Forms.ColumnHeader columnHeader10;
		private System.Windows.Forms.ColumnHeader columnHeader11;
		private System.Windows.Forms.ColumnHeader columnHeader12;
		private System.Windows.Forms.ColumnHeader chKassenbuchNr;
		private System.Windows.Forms.ColumnHeader chBezeichnung;
		private System.Windows.Forms.ColumnHeader chKontoNr;
		private System.Windows.Forms.ColumnHeader chAnfangsbesatnd;
		private System.Windows.Forms.ColumnHeader chEinnahmen;
		private System.Windows.Forms.ColumnHeader chAusgaben;
		private System.Windows.Forms.ColumnHeader chEndbestand;
		private System.Windows.Forms.ColumnHeader chStatus;
		private System.Windows.Forms.ColumnHeader chEroeffnetDatum;
		private System.Windows.Forms.ColumnHeader chGeoeffnetVon;
		private System.Windows.Forms.ColumnHeader chDatumVerbucht;
		private System.Windows.Forms.ColumnHeader chVerbuchtVon;
		private System.Windows.Forms.Panel panel1;
		public System.Windows.Forms.GroupBox groupBox1;
		public WindowsControlLibrary.BaseControls.ZephirTextBox tbSuchText;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobSuchFelder;

		/// <summary>
		/// Read and written through DisplayMax and starts at 5000; the searches in this class
		/// compare against their own fixed count of 100.
		/// </summary>
		private int displayMax = 5000;

		public KassenbuchSuchPanel()
		{
			// Must run first, because the combo box and list views are created there.
			InitializeComponent();
			cobSuchFelder.Items.Clear();
			cobSuchFelder.Items.Add(AlleFelder);
			cobSuchFelder.Items.Add(Datum);
			cobSuchFelder.Items.Add(Nummer);
			cobSuchFelder.Items.Add(Bearbeiter);
			cobSuchFelder.Items.Add(Bezeichnung);
			// With DropDownList style, setting Text selects the matching item. Because the handler
			// is already attached, this raises cobSuchFelder_SelectedIndexChanged.
			cobSuchFelder.Text=AlleFelder;

			// The twelve types follow the designer order of the ch* headers: number, Bezeichnung,
			// KontoNr, four amounts, status, opening date, opened by, closing date, closed by.
			// Only the book list gets types here.
			lvKassenbuchListView.SetColumnTypes(
				ZephirColumnTypes.Int, ZephirColumnTypes.Text, ZephirColumnTypes.Text,
				ZephirColumnTypes.Float, ZephirColumnTypes.Float,
				ZephirColumnTypes.Float, ZephirColumnTypes.Float,
				ZephirColumnTypes.Text, ZephirColumnTypes.Date,
				ZephirColumnTypes.Text, ZephirColumnTypes.Date,
				ZephirColumnTypes.Text);
		}

	

		public int DisplayMax
		{
			set
			{
				displayMax = value;
			}
			get
			{
				return displayMax;
			}
		}

		/// <summary>
		/// ListView für Kassenbücher
		/// </summary>
		public ZephirListView KassenbuchListView
		{
			get
			{
				return lvKassenbuchListView;
			}
		}

		/// <summary>
		/// setzt den Focus in das Such-Textfeld
		/// </summary>
		public override void SuchfeldFokussieren()
		{
			tbSuchText.Focus();
		}

		/// <summary>
		/// sorgt für den richtigen Focus innerhalb von ListView und ein Suchfeld
		/// </summary>
		public override void Listenwechsel()
		{
			// gbKassenbuch holds both list views. When focus is outside them, it moves to the book
			// list and its first row is selected. When focus is in either list, it moves back to
			// the search text, so repeated calls toggle between the two.
			if(gbKassenbuch.ContainsFocus==false)
			{
				lvKassenbuchListView.Focus();
				lvKassenbuchListView.Select();
				if(lvKassenbuchListView.Items.Count>0)
				{
					lvKassenbuchListView.Items[0].Selected=true;
				}
			}	
			else
			{
				tbSuchText.Focus();
			}
		}

		/// <summary>
		/// liefert die aktive ListView zurück
		/// </summary>
		public override ZephirListView ActiveListView
		{
			get
			{
				return lvKassenbuchListView;
			}				
		}

		/// <summary>
		/// startet eine neue Suche
		/// </summary>
		public override void SucheBeginnen()
		{
			// The combo text chooses which columns the search text is matched against.
			SucheBeginnen(tbSuchText.Text,cobSuchFelder.Text);
		}


		private void SucheBeginnen(string search, string searchLocation)
		{
			// Without a user, no query runs and both lists keep their current rows.
			if (user == null)
				return;

			string SQLComm;
			// The aliases kb, s, ua (opened by) and ue (closed by) are the prefixes used in the
			// column lists of the switch below.
			SQLComm=" from Kassenbuch kb " +
				" left join sachkonto s on kb.KontoID = s.SachKontoID " +
				" left join user ua on kb.GeoeffnetUserID = ua.UserID " +
				" left join user ue on kb.AbgeschlossenUserID = ue.UserID ";
			// "1=1 and" lets the field condition follow unconditionally, and the open-only filter
			// is appended after it with its own "and".
			SQLComm+=" where " +
				" 1=1 and ";
			switch(searchLocation)
			{
				case AlleFelder:
					// Alle Felder matches across 13 columns, including the amounts, both dates and
					// the names of both users.
					SQLComm+=SucheToolkit.GetSuchString(new string[] {"dateEroeffnet", "kb.Nummer", "s.Nummer", "kb.aBezeichnung", "fpAnfangsbestand", "fpEndbestand", "fpEinnahme_Betrag", "fpAusgabe_Betrag", "dateAbgeschlossen" ,"ua.aName", "ua.aVname", "ue.aName", "ue.aVname" },search);
					break;
				case Datum:
					SQLComm+=SucheToolkit.GetSuchString(new string[] {"kb.dateEroeffnet" },search);
					break;
				case Nummer:
					SQLComm+=SucheToolkit.GetSuchString(new string[] {"kb.Nummer" },search);
					break;
				case Bearbeiter:
					// Bearbeiter searches the first names and usernames of both the opening and
					// the closing user.
					SQLComm+=SucheToolkit.GetSuchString(new string[] {"ue.aVname" ,"ue.aUsername", "ua.aVname", "ua.aUsername" },search);
					break;
				case Bezeichnung:
					SQLComm+=SucheToolkit.GetSuchString(new string[] {"kb.aBezeichnung" },search);
					break;
			}

			if(raOffeneBücher.Checked==true)
			{
				SQLComm=SQLComm+" and kb.bAbgeschlossen=0";
			}

			// The count uses the same FROM/WHERE clause as the row query, so the label reflects
			// exactly the rows matched.
			int nr=int.Parse(dbConn.gettext("select count(kb.KassenbuchID) "+SQLComm));

			string lSql =	" select KassenbuchID, kb.Nummer as Nummer, kb.aBezeichnung as Bezeichnung, " + 
				" s.Nummer as aKontoNr, fpAnfangsbestand, fpEndbestand, fpEinnahme_Betrag, fpAusgabe_Betrag, " + 
				" dateEroeffnet, dateAbgeschlossen, bAbgeschlossen, ua.aVname as AVname, ua.aName as AName, " + 
				" ue.aVname as EVname, ue.aName EName ";
			ArrayList listItems = new ArrayList(100);

			// For example, 250 matches set the text "Zu viele Datensätze gefunden(250). Es werden
			// nur 100 angezeigt."; 100 or fewer go to DisplayResultStatus.
			if (nr > 100) 
			{
				tbSearchResult.Text = "Zu viele Datensätze gefunden(" + nr + "). Es werden nur 100 angezeigt.";
			}
			else 
			{
				DisplayResultStatus(tbSearchResult, nr);
			}
			
			using (IDataReaderEx dr = dbConn.getResultReaderEx(lSql + SQLComm + " order by kb.Nummer")) 
			{
				while (dr.Read()) 
				{
					ListViewItem item =
						new ListViewItem(new string[lvKassenbuchListView.Columns.Count]);
					item.SubItems[chEroeffnetDatum.Index].Text = dr.GetZephirDate("dateEroeffnet") != null ? dr.GetZephirDate("dateEroeffnet").Date.ToShortDateString() : "";
					item.SubItems[chAnfangsbesatnd.Index].Text = dr.GetDecimal("fpAnfangsbestand").ToString ("n2");
					item.SubItems[chEndbestand.Index].Text = dr.GetDecimal("fpEndbestand").ToString ("n2");
					item.SubItems[chEinnahmen.Index].Text = dr.GetDecimal("fpEinnahme_Betrag").ToString ("n2");
					item.SubItems[chAusgaben.Index].Text = dr.GetDecimal("fpAusgabe_Betrag").ToString ("n2");
					item.SubItems[chGeoeffnetVon.Index].Text = Sprachtools.Translate("{0}{1}", dr.GetString("AVname"), dr.GetString("AName"));
					item.SubItems[chVerbuchtVon.Index].Text = Sprachtools.Translate("{0}{1}", dr.GetString("EVname"), dr.GetString("EName"));
					item.SubItems[chBezeichnung.Index].Text = dr.GetString(Bezeichnung);
					// A null date and DateTime(1,1,1) both show as blank, meaning the book has no
					// closing date yet.
					item.SubItems[chDatumVerbucht.Index].Text = 
						dr.GetZephirDate("dateAbgeschlossen") != null && dr.GetZephirDate("dateAbgeschlossen").Date != new DateTime(1, 1, 1) ?
						dr.GetZephirDate("dateAbgeschlossen").Date.ToShortDateString() : "";
					item.SubItems[chStatus.Index].Text = dr.GetBoolean("bAbgeschlossen") ? "Gebucht":"Offen";
					item.SubItems[chKassenbuchNr.Index].Text = dr.GetString(Nummer);
					// The account number is passed with the pattern "S{0}".
					item.SubItems[chKontoNr.Index].Text = Sprachtools.Translate("S{0}", dr.GetString("aKontoNr"));
					// Tag carries the KassenbuchID, so callers can get the database key from a
					// selected row.
					item.Tag = dr.GetInt32("KassenbuchID");
					listItems.Add(item);
				}
			}
			// Rows are collected first and then added in one batch between BeginUpdate and
			// EndUpdate, so the list repaints once rather than once per row.
			lvKassenbuchListView.Items.Clear();
			lvKassenbuchListView.BeginUpdate();
			lvKassenbuchListView.Items.AddRange((ListViewItem[])listItems.ToArray(typeof(ListViewItem)));
			lvKassenbuchListView.EndUpdate();
		}

		public void KassenblätterFüllen(int id)
		{
			if (user == null)
				return;

			string SQLComm;
			// Filtered only by the book id; the search text, field choice and open-only button do
			// not apply to sheets.
			SQLComm=" from Kassenblatt kbl " +
				" left join user ua on kbl.GeoeffnetBearbeiterID = ua.UserID " +
				" left join user ue on kbl.VerbuchtBearbeiterID = ue.UserID " +
				" where " +
				" KassenbuchID = "+id;

			string lSql =	" select KassenbuchID,kbl.Nummer as Nummer, kbl.aBezeichnung as Bezeichnung, " + 
				" aKontoNr, fpAnfangsbestand, fpEndbestand, fpEinnahme_Betrag, fpAusgabe_Betrag, " + 
				" dateEroeffnet, dateVerbucht, bVerbucht, ua.aVname as AVname, ua.aName as AName, " + 
				" ue.aVname as EVname, ue.aName EName ";
			
			ArrayList listItems = new ArrayList(1000);

			using (IDataReaderEx dr = dbConn.getResultReaderEx(lSql + SQLComm + " order by kbl.Nummer")) 
			{
				while (dr.Read()) 
				{
					ListViewItem item =
						new ListViewItem(new string[lvKassenblattListView.Columns.Count]);
					// The ch* indices belong to the book list. They address the right sheet
					// columns only because columnHeader1 to columnHeader12 are in the same order.
					item.SubItems[chEroeffnetDatum.Index].Text = dr.GetZephirDate("dateEroeffnet") != null ? dr.GetZephirDate("dateEroeffnet").Date.ToShortDateString() : "";
					item.SubItems[chAnfangsbesatnd.Index].Text = dr.GetDecimal("fpAnfangsbestand").ToString ("n2");
					item.SubItems[chEndbestand.Index].Text = dr.GetDecimal("fpEndbestand").ToString ("n2");
					item.SubItems[chEinnahmen.Index].Text = dr.GetDecimal("fpEinnahme_Betrag").ToString ("n2");
					item.SubItems[chAusgaben.Index].Text = dr.GetDecimal("fpAusgabe_Betrag").ToString ("n2");
					item.SubItems[chGeoeffnetVon.Index].Text = Sprachtools.Translate("{0}{1}", dr.GetString("AVname"), dr.GetString("AName"));
					item.SubItems[chVerbuchtVon.Index].Text = Sprachtools.Translate("{0}{1}", dr.GetString("EVname"), dr.GetString("EName"));
					item.SubItems[chBezeichnung.Index].Text = dr.GetString(Bezeichnung);
					item.SubItems[chDatumVerbucht.Index].Text = 
						dr.GetZephirDate("dateVerbucht") != null && dr.GetZephirDate("dateVerbucht").Date != new DateTime(1, 1, 1) ?
						dr.GetZephirDate("dateVerbucht").Date.ToShortDateString() : "";
					item.SubItems[chStatus.Index].Text = dr.GetBoolean("bVerbucht") ? "Gebucht":"Offen";
					item.SubItems[chKassenbuchNr.Index].Text = dr.GetString(Nummer);
					item.SubItems[chKontoNr.Index].Text = dr.GetString("aKontoNr");
					// The Tag gets the KassenbuchID of the parent book, which is the same value on
					// every row of this list.
					item.Tag = dr.GetInt32("KassenbuchID");
					listItems.Add(item);
				}
			}
			lvKassenblattListView.Items.Clear();
			lvKassenblattListView.BeginUpdate();
			lvKassenblattListView.Items.AddRange((ListViewItem[])listItems.ToArray(typeof(ListViewItem)));
			lvKassenblattListView.EndUpdate();
		}

	
		private void cobSuchFelder_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// All three input handlers only pass the event to the base class.
			base.OnBenutzereingabe(sender,e);
		}

		private void tbSuchText_TextChanged(object sender, System.EventArgs e)
		{
			base.OnBenutzereingabe(sender, e);
		}

		private void raKassenbuch_CheckedChanged(object sender, System.EventArgs e)
		{
			// Both radio buttons share this handler. Switching fires it twice: once for the button
			// that unchecks and once for the one that checks.
			base.OnBenutzereingabe(sender, e);
		}

	

		private void buErweitern_Click(object sender, System.EventArgs e)
		{
			Erweitern();
		}

		public override void Erweitern()
		{
			// Only acts while the button is visible, so calls from outside the button click honour
			// a hidden button.
			if(buErweitern.Visible==true)
			{
				base.OnErweitern(buErweitern);
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// Runs after the designer components are released, whether or not disposing is true.
			base.Dispose( disposing );
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.gbKassenbuch = new System.Windows.Forms.GroupBox();
			this.gbKassenblatt = new WindowsControlLibrary.FocusableGroupBox();
			this.lvKassenblattListView = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
			this.spKassenbuchKassenblatt = new WindowsControlLibrary.BaseControls.ZephirSplitter();
			this.lvKassenbuchListView = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chKassenbuchNr = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chKontoNr = new System.Windows.Forms.ColumnHeader();
			this.chAnfangsbesatnd = new System.Windows.Forms.ColumnHeader();
			this.chEinnahmen = new System.Windows.Forms.ColumnHeader();
			this.chAusgaben = new System.Windows.Forms.ColumnHeader();
			this.chEndbestand = new System.Windows.Forms.ColumnHeader();
			this.chStatus = new System.Windows.Forms.ColumnHeader();
			this.chEroeffnetDatum = new System.Windows.Forms.ColumnHeader();
			this.chGeoeffnetVon = new System.Windows.Forms.ColumnHeader();
			this.chDatumVerbucht = new System.Windows.Forms.ColumnHeader();
			this.chVerbuchtVon = new System.Windows.Forms.ColumnHeader();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.buErweitern = new System.Windows.Forms.Button();
			this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
			this.raOffeneBücher = new System.Windows.Forms.RadioButton();
			this.raalleKassenbücher = new System.Windows.Forms.RadioButton();
			this.tbSuchText = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobSuchFelder = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.panel1.SuspendLayout();
			this.gbKassenbuch.SuspendLayout();
			this.gbKassenblatt.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.gbKassenbuch);
			this.panel1.Controls.Add(this.groupBox1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(432, 568);
			this.panel1.TabIndex = 18;
			// 
			// gbKassenbuch
			// 
			this.gbKassenbuch.Controls.Add(this.gbKassenblatt);
			this.gbKassenbuch.Controls.Add(this.spKassenbuchKassenblatt);
			this.gbKassenbuch.Controls.Add(this.lvKassenbuchListView);
			this.gbKassenbuch.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbKassenbuch.Location = new System.Drawing.Point(0, 96);
			this.gbKassenbuch.Name = "gbKassenbuch";
			this.gbKassenbuch.Size = new System.Drawing.Size(432, 472);
			this.gbKassenbuch.TabIndex = 17;
			this.gbKassenbuch.TabStop = false;
			this.gbKassenbuch.Text = "Kassenbücher";
			// 
			// gbKassenblatt
			// 
			this.gbKassenblatt.Controls.Add(this.lvKassenblattListView);
			this.gbKassenblatt.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbKassenblatt.ForeColor = System.Drawing.Color.Black;
			this.gbKassenblatt.Location = new System.Drawing.Point(3, 200);
			this.gbKassenblatt.Name = "gbKassenblatt";
			this.gbKassenblatt.Size = new System.Drawing.Size(426, 269);
			this.gbKassenblatt.TabIndex = 4;
			this.gbKassenblatt.TabStop = false;
			this.gbKassenblatt.Text = "Kassenblätter";
			// 
			// lvKassenblattListView
			// 
			this.lvKassenblattListView.AllowColumnReorder = true;
			this.lvKassenblattListView.BackColor = System.Drawing.SystemColors.Window;
			this.lvKassenblattListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																									this.columnHeader1,
																									this.columnHeader2,
																									this.columnHeader3,
																									this.columnHeader4,
																									this.columnHeader5,
																									this.columnHeader6,
																									this.columnHeader7,
																									this.columnHeader8,
																									this.columnHeader9,
																									this.columnHeader10,
																									this.columnHeader11,
																									this.columnHeader12});
			this.lvKassenblattListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvKassenblattListView.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvKassenblattListView.FullRowSelect = true;
			this.lvKassenblattListView.GridLines = true;
			this.lvKassenblattListView.HideSelection = false;
			this.lvKassenblattListView.Location = new System.Drawing.Point(3, 17);
			this.lvKassenblattListView.MultiSelect = true;
			this.lvKassenblattListView.Name = "lvKassenblattListView";
			this.lvKassenblattListView.Protected = false;
			this.lvKassenblattListView.Size = new System.Drawing.Size(420, 249);
			this.lvKassenblattListView.TabIndex = 2;
			this.lvKassenblattListView.UseCompatibleStateImageBehavior = false;
			this.lvKassenblattListView.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Nummer";
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Bezeichnung";
			this.columnHeader2.Width = 84;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "KontoNr";
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Anfangsbestand";
			this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader4.Width = 80;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Einnahmen";
			this.columnHeader5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "Ausgaben";
			this.columnHeader6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// columnHeader7
			// 
			this.columnHeader7.Text = "Endbestand";
			this.columnHeader7.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// columnHeader8
			// 
			this.columnHeader8.Text = "Status";
			this.columnHeader8.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// columnHeader9
			// 
			this.columnHeader9.Text = "Geöffnet Datum";
			// 
			// columnHeader10
			// 
			this.columnHeader10.Text = "Geöffnet von";
			this.columnHeader10.Width = 100;
			// 
			// columnHeader11
			// 
			this.columnHeader11.Text = "Abgeschl. am";
			this.columnHeader11.Width = 70;
			// 
			// columnHeader12
			// 
			this.columnHeader12.Text = "Abgeschl. von";
			this.columnHeader12.Width = 100;
			// 
			// spKassenbuchKassenblatt
			// 
			this.spKassenbuchKassenblatt.Dock = System.Windows.Forms.DockStyle.Top;
			this.spKassenbuchKassenblatt.Location = new System.Drawing.Point(3, 184);
			this.spKassenbuchKassenblatt.MinExtra = 50;
			this.spKassenbuchKassenblatt.MinSize = 50;
			this.spKassenbuchKassenblatt.Name = "spKassenbuchKassenblatt";
			this.spKassenbuchKassenblatt.Size = new System.Drawing.Size(426, 16);
			this.spKassenbuchKassenblatt.TabIndex = 3;
			this.spKassenbuchKassenblatt.TabStop = false;
			// 
			// lvKassenbuchListView
			// 
			this.lvKassenbuchListView.AllowColumnReorder = true;
			this.lvKassenbuchListView.BackColor = System.Drawing.SystemColors.Window;
			this.lvKassenbuchListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																									this.chKassenbuchNr,
																									this.chBezeichnung,
																									this.chKontoNr,
																									this.chAnfangsbesatnd,
																									this.chEinnahmen,
																									this.chAusgaben,
																									this.chEndbestand,
																									this.chStatus,
																									this.chEroeffnetDatum,
																									this.chGeoeffnetVon,
																									this.chDatumVerbucht,
																									this.chVerbuchtVon});
			this.lvKassenbuchListView.Dock = System.Windows.Forms.DockStyle.Top;
			this.lvKassenbuchListView.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvKassenbuchListView.FullRowSelect = true;
			this.lvKassenbuchListView.GridLines = true;
			this.lvKassenbuchListView.HideSelection = false;
			this.lvKassenbuchListView.Location = new System.Drawing.Point(3, 17);
			this.lvKassenbuchListView.MultiSelect = true;
			this.lvKassenbuchListView.Name = "lvKassenbuchListView";
			this.lvKassenbuchListView.Protected = false;
			this.lvKassenbuchListView.Size = new System.Drawing.Size(426, 167);
			this.lvKassenbuchListView.TabIndex = 0;
			this.lvKassenbuchListView.UseCompatibleStateImageBehavior = false;
			this.lvKassenbuchListView.View = System.Windows.Forms.View.Details;
			// 
			// chKassenbuchNr
			// 
			this.chKassenbuchNr.Text = "Nummer";
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = "Bezeichnung";
			this.chBezeichnung.Width = 84;
			// 
			// chKontoNr
			// 
			this.chKontoNr.Text = "KontoNr";
			// 
			// chAnfangsbesatnd
			// 
			this.chAnfangsbesatnd.Text = "Anfangsbestand";
			this.chAnfangsbesatnd.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chAnfangsbesatnd.Width = 80;
			// 
			// chEinnahmen
			// 
			this.chEinnahmen.Text = "Einnahmen";
			this.chEinnahmen.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chAusgaben
			// 
			this.chAusgaben.Text = "Ausgaben";
			this.chAusgaben.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chEndbestand
			// 
			this.chEndbestand.Text = "Endbestand";
			this.chEndbestand.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chStatus
			// 
			this.chStatus.Text = "Status";
			this.chStatus.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// chEroeffnetDatum
			// 
			this.chEroeffnetDatum.Text = "Geöffnet Datum";
			// 
			// chGeoeffnetVon
			// 
			this.chGeoeffnetVon.Text = "Geöffnet von";
			this.chGeoeffnetVon.Width = 100;
			// 
			// chDatumVerbucht
			// 
			this.chDatumVerbucht.Text = "Abgeschl. am";
			this.chDatumVerbucht.Width = 70;
			// 
			// chVerbuchtVon
			// 
			this.chVerbuchtVon.Text = "Abgeschl. von";
			this.chVerbuchtVon.Width = 100;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.buErweitern);
			this.groupBox1.Controls.Add(this.tbSearchResult);
			this.groupBox1.Controls.Add(this.raOffeneBücher);
			this.groupBox1.Controls.Add(this.raalleKassenbücher);
			this.groupBox1.Controls.Add(this.tbSuchText);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.cobSuchFelder);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(432, 96);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Suche";
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(280, 64);
			this.buErweitern.Name = "buErweitern";
			this.buErweitern.Size = new System.Drawing.Size(104, 23);
			this.buErweitern.TabIndex = 23;
			this.buErweitern.Text = "Erweitern";
			this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
			// 
			// tbSearchResult
			// 
			this.tbSearchResult.Location = new System.Drawing.Point(8, 72);
			this.tbSearchResult.Name = "tbSearchResult";
			this.tbSearchResult.Size = new System.Drawing.Size(264, 14);
			this.tbSearchResult.TabIndex = 22;
			// 
			// raOffeneBücher
			// 
			this.raOffeneBücher.Location = new System.Drawing.Point(96, 40);
			this.raOffeneBücher.Name = "raOffeneBücher";
			this.raOffeneBücher.Size = new System.Drawing.Size(144, 24);
			this.raOffeneBücher.TabIndex = 19;
			this.raOffeneBücher.Text = "offene Kassenbücher";
			this.raOffeneBücher.CheckedChanged += new System.EventHandler(this.raKassenbuch_CheckedChanged);
			// 
			// raalleKassenbücher
			// 
			this.raalleKassenbücher.Location = new System.Drawing.Point(256, 40);
			this.raalleKassenbücher.Name = "raalleKassenbücher";
			this.raalleKassenbücher.Size = new System.Drawing.Size(128, 24);
			this.raalleKassenbücher.TabIndex = 18;
			this.raalleKassenbücher.Text = "alle Kassenbücher";
			this.raalleKassenbücher.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.raalleKassenbücher.CheckedChanged += new System.EventHandler(this.raKassenbuch_CheckedChanged);
			// 
			// tbSuchText
			// 
			this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuchText.Location = new System.Drawing.Point(90, 16);
			this.tbSuchText.Name = "tbSuchText";
			this.tbSuchText.Size = new System.Drawing.Size(182, 21);
			this.tbSuchText.TabIndex = 0;
			this.tbSuchText.TextChanged += new System.EventHandler(this.tbSuchText_TextChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 24);
			this.label1.TabIndex = 17;
			this.label1.Text = "Suchbegriffe";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobSuchFelder
			// 
			this.cobSuchFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobSuchFelder.Location = new System.Drawing.Point(280, 16);
			this.cobSuchFelder.Name = "cobSuchFelder";
			this.cobSuchFelder.Size = new System.Drawing.Size(104, 23);
			this.cobSuchFelder.TabIndex = 1;
			this.cobSuchFelder.SelectedIndexChanged += new System.EventHandler(this.cobSuchFelder_SelectedIndexChanged);
			// 
			// KassenbuchSuchPanel
			// 
			this.Controls.Add(this.panel1);
			this.Name = "KassenbuchSuchPanel";
			this.Size = new System.Drawing.Size(432, 568);
			this.panel1.ResumeLayout(false);
			this.gbKassenbuch.ResumeLayout(false);
			this.gbKassenblatt.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
