/*
 * Provides a search panel for sessions, with a session list above a list of the bookings that
 * belong to the selected session. Typing in the search box, changing the field selection or
 * switching between open and all sessions all lead to SucheBeginnen. That method builds one SQL
 * filter, counts the matching rows and then reloads the session list with the same filter.
 * SitzungBuchungFüllen fills the booking list for one session ID, which the session rows carry in
 * their Tag. Both queries use the dbConn inherited from SuchPanel, and a search returns without
 * doing anything while it is null.
 */
using FiBuModul.Base;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.BaseControls;
using System;
using System.Collections;
using System.Windows.Forms;

using WindowsControlLibrary.Globalization;

using DatabaseLibrary;

using WindowsControlLibrary.SpecialControls;


namespace WindowsControlLibrary
{
	public class SitzungSuchPanel : SuchPanel
	{
		#region Felder-Typen
		/// <summary>
		/// These texts serve several purposes at once: combo box entries, switch case labels in
		/// SucheBeginnen, column header captions and, for Bezeichnung, the SQL alias read back from
		/// the reader. Renaming one changes all of these uses.
		/// </summary>
		private const string Betrag = "Betrag";
		private const string AlleFelder = "Alle Felder";
		private const string Datum = "Datum";
		private const string Bearbeiter = "Bearbeiter";
		private const string Bezeichnung = "Bezeichnung";
		private const string Sitzung = "Sitzung-Nummer";
		private const string Kontonummer = "Kto.Nummer";
		#endregion
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panel1;
		public System.Windows.Forms.GroupBox groupBox1;
		public ZephirTextBox tbSuchText;
		private ZephirLabel label1;
		private ZephirComboBox cobSuchFelder;
		private System.Windows.Forms.Timer suchVerzögerungsTimer;
		public ZephirTabControl tabControl1;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.GroupBox gbSitzung;
		private System.Windows.Forms.ColumnHeader chAnfangDatum;
		private System.Windows.Forms.ColumnHeader chDatumEnde;
		private System.Windows.Forms.ColumnHeader chSitzungID;
		private System.Windows.Forms.ColumnHeader chBezeichnung;
		private System.Windows.Forms.ColumnHeader chBearbeiter;
		private ZephirListView lvSitzungListView;
		public System.Windows.Forms.TabPage tabSitzung;
		public System.Windows.Forms.RadioButton raOffenSitzungen;
		private System.Windows.Forms.RadioButton raalleSitzung;
		private ZephirSplitter splSitzung;
		private System.Windows.Forms.GroupBox gbBuchungen;
		private ZephirListView lvBuchungListView;
		private System.Windows.Forms.ColumnHeader chBearbeiterE;
		private System.Windows.Forms.ColumnHeader chPeriode;
		private System.Windows.Forms.ColumnHeader chStatus;
		private System.Windows.Forms.ColumnHeader chBNummer;
		private System.Windows.Forms.ColumnHeader chBDatum;
		private System.Windows.Forms.ColumnHeader chKontoSoll;
		private System.Windows.Forms.ColumnHeader chKontoHaben;
		private System.Windows.Forms.ColumnHeader chText;
		private System.Windows.Forms.ColumnHeader chSTSchl;
		private System.Windows.Forms.ColumnHeader chBetrag;
		public SuchergebnisLabel tbSearchResult;
		private Button buErweitern;

		/// <summary>
		/// components owns the delay timer, because the timer is created with components as its
		/// container, so disposing it here also disposes the timer.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			panel1 = new System.Windows.Forms.Panel();
			groupBox3 = new System.Windows.Forms.GroupBox();
			tabControl1 = new ZephirTabControl();
			tabSitzung = new System.Windows.Forms.TabPage();
			gbBuchungen = new System.Windows.Forms.GroupBox();
			lvBuchungListView = new ZephirListView();
			chBNummer = new System.Windows.Forms.ColumnHeader();
			chBDatum = new System.Windows.Forms.ColumnHeader();
			chKontoSoll = new System.Windows.Forms.ColumnHeader();
			chKontoHaben = new System.Windows.Forms.ColumnHeader();
			chText = new System.Windows.Forms.ColumnHeader();
			chSTSchl = new System.Windows.Forms.ColumnHeader();
			chBetrag = new System.Windows.Forms.ColumnHeader();
			splSitzung = new ZephirSplitter();
			gbSitzung = new System.Windows.Forms.GroupBox();
			lvSitzungListView = new ZephirListView();
			chSitzungID = new System.Windows.Forms.ColumnHeader();
			chBezeichnung = new System.Windows.Forms.ColumnHeader();
			chPeriode = new System.Windows.Forms.ColumnHeader();
			chStatus = new System.Windows.Forms.ColumnHeader();
			chAnfangDatum = new System.Windows.Forms.ColumnHeader();
			chBearbeiter = new System.Windows.Forms.ColumnHeader();
			chDatumEnde = new System.Windows.Forms.ColumnHeader();
			chBearbeiterE = new System.Windows.Forms.ColumnHeader();
			groupBox1 = new System.Windows.Forms.GroupBox();
			buErweitern = new Button();
			tbSearchResult = new SuchergebnisLabel();
			raOffenSitzungen = new System.Windows.Forms.RadioButton();
			raalleSitzung = new System.Windows.Forms.RadioButton();
			tbSuchText = new ZephirTextBox();
			label1 = new ZephirLabel();
			cobSuchFelder = new ZephirComboBox();
			suchVerzögerungsTimer = new System.Windows.Forms.Timer( components );
			panel1.SuspendLayout();
			groupBox3.SuspendLayout();
			tabControl1.SuspendLayout();
			tabSitzung.SuspendLayout();
			gbBuchungen.SuspendLayout();
			gbSitzung.SuspendLayout();
			groupBox1.SuspendLayout();
			SuspendLayout();
			// 
			// panel1
			// 
			panel1.Controls.Add( groupBox3 );
			panel1.Controls.Add( groupBox1 );
			panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			panel1.Location = new System.Drawing.Point( 0, 0 );
			panel1.Name = "panel1";
			panel1.Size = new System.Drawing.Size( 432, 568 );
			panel1.TabIndex = 18;
			// 
			// groupBox3
			// 
			groupBox3.Controls.Add( tabControl1 );
			groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
			groupBox3.Location = new System.Drawing.Point( 0, 104 );
			groupBox3.Name = "groupBox3";
			groupBox3.Size = new System.Drawing.Size( 432, 464 );
			groupBox3.TabIndex = 1;
			groupBox3.TabStop = false;
			// 
			// tabControl1
			// 
			tabControl1.ControlGuid = new System.Guid( "13b646c7-510c-4b0e-919f-22d09e9be844" );
			tabControl1.Controls.Add( tabSitzung );
			tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			tabControl1.ItemSize = new System.Drawing.Size( 86, 18 );
			tabControl1.Location = new System.Drawing.Point( 3, 17 );
			tabControl1.Name = "tabControl1";
			tabControl1.SelectedIndex = 0;
			tabControl1.Size = new System.Drawing.Size( 426, 444 );
			tabControl1.TabIndex = 15;
			// 
			// tabSitzung
			// 
			tabSitzung.Controls.Add( gbBuchungen );
			tabSitzung.Controls.Add( splSitzung );
			tabSitzung.Controls.Add( gbSitzung );
			tabSitzung.Location = new System.Drawing.Point( 4, 22 );
			tabSitzung.Name = "tabSitzung";
			tabSitzung.Size = new System.Drawing.Size( 418, 418 );
			tabSitzung.TabIndex = 1;
			tabSitzung.Text = "Sitzungen";
			// 
			// gbBuchungen
			// 
			gbBuchungen.Controls.Add( lvBuchungListView );
			gbBuchungen.Dock = System.Windows.Forms.DockStyle.Fill;
			gbBuchungen.Location = new System.Drawing.Point( 0, 196 );
			gbBuchungen.Name = "gbBuchungen";
			gbBuchungen.Size = new System.Drawing.Size( 418, 222 );
			gbBuchungen.TabIndex = 24;
			gbBuchungen.TabStop = false;
			gbBuchungen.Text = "Buchungen";
			// 
			// lvBuchungListView
			// 
			lvBuchungListView.AllowColumnReorder = true;
			lvBuchungListView.BackColor = System.Drawing.SystemColors.Window;
			lvBuchungListView.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
																							chBNummer,
																							chBDatum,
																							chKontoSoll,
																							chKontoHaben,
																							chText,
																							chSTSchl,
																							chBetrag} );
			lvBuchungListView.Dock = System.Windows.Forms.DockStyle.Fill;
			lvBuchungListView.ForeColor = System.Drawing.SystemColors.ControlText;
			lvBuchungListView.FullRowSelect = true;
			lvBuchungListView.GridLines = true;
			lvBuchungListView.HideSelection = false;
			lvBuchungListView.Location = new System.Drawing.Point( 3, 17 );
			lvBuchungListView.Name = "lvBuchungListView";
			lvBuchungListView.Protected = false;
			lvBuchungListView.Size = new System.Drawing.Size( 412, 202 );
			lvBuchungListView.TabIndex = 15;
			lvBuchungListView.UseCompatibleStateImageBehavior = false;
			lvBuchungListView.View = System.Windows.Forms.View.Details;
			// 
			// chBNummer
			// 
			chBNummer.Text = "Nr.";
			chBNummer.Width = 30;
			// 
			// chBDatum
			// 
			chBDatum.Text = Datum;
			chBDatum.Width = 50;
			// 
			// chKontoSoll
			// 
			chKontoSoll.Text = "Kto. Soll";
			chKontoSoll.Width = 63;
			// 
			// chKontoHaben
			// 
			chKontoHaben.Text = "Kto.Haben";
			chKontoHaben.Width = 63;
			// 
			// chText
			// 
			chText.Text = "Buchungstext";
			chText.Width = 96;
			// 
			// chSTSchl
			// 
			chSTSchl.Text = "SL";
			chSTSchl.Width = 25;
			// 
			// chBetrag
			// 
			chBetrag.Text = Betrag;
			chBetrag.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			chBetrag.Width = 80;
			// 
			// splSitzung
			// 
			splSitzung.Dock = System.Windows.Forms.DockStyle.Top;
			splSitzung.Location = new System.Drawing.Point( 0, 180 );
			splSitzung.MinExtra = 50;
			splSitzung.MinSize = 50;
			splSitzung.Name = "splSitzung";
			splSitzung.Size = new System.Drawing.Size( 418, 16 );
			splSitzung.TabIndex = 23;
			splSitzung.TabStop = false;
			// 
			// gbSitzung
			// 
			gbSitzung.Controls.Add( lvSitzungListView );
			gbSitzung.Dock = System.Windows.Forms.DockStyle.Top;
			gbSitzung.Location = new System.Drawing.Point( 0, 0 );
			gbSitzung.Name = "gbSitzung";
			gbSitzung.Size = new System.Drawing.Size( 418, 180 );
			gbSitzung.TabIndex = 2;
			gbSitzung.TabStop = false;
			gbSitzung.Text = "Sitzungen";
			// 
			// lvSitzungListView
			// 
			lvSitzungListView.AllowColumnReorder = true;
			lvSitzungListView.BackColor = System.Drawing.SystemColors.Window;
			lvSitzungListView.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
																							chSitzungID,
																							chBezeichnung,
																							chPeriode,
																							chStatus,
																							chAnfangDatum,
																							chBearbeiter,
																							chDatumEnde,
																							chBearbeiterE} );
			lvSitzungListView.Dock = System.Windows.Forms.DockStyle.Fill;
			lvSitzungListView.ForeColor = System.Drawing.SystemColors.ControlText;
			lvSitzungListView.FullRowSelect = true;
			lvSitzungListView.GridLines = true;
			lvSitzungListView.HideSelection = false;
			lvSitzungListView.Location = new System.Drawing.Point( 3, 17 );
			lvSitzungListView.Name = "lvSitzungListView";
			lvSitzungListView.Protected = false;
			lvSitzungListView.Size = new System.Drawing.Size( 412, 160 );
			lvSitzungListView.TabIndex = 0;
			lvSitzungListView.UseCompatibleStateImageBehavior = false;
			lvSitzungListView.View = System.Windows.Forms.View.Details;
			// 
			// chSitzungID
			// 
			chSitzungID.Text = "Nr.";
			chSitzungID.Width = 30;
			// 
			// chBezeichnung
			// 
			chBezeichnung.Text = Bezeichnung;
			chBezeichnung.Width = 84;
			// 
			// chPeriode
			// 
			chPeriode.Text = "Buch.Periode";
			chPeriode.Width = 80;
			// 
			// chStatus
			// 
			chStatus.Text = "Status";
			// 
			// chAnfangDatum
			// 
			chAnfangDatum.Text = "Geöffnet am";
			chAnfangDatum.Width = 70;
			// 
			// chBearbeiter
			// 
			chBearbeiter.Text = Bearbeiter;
			chBearbeiter.Width = 100;
			// 
			// chDatumEnde
			// 
			chDatumEnde.Text = "Beendet am";
			chDatumEnde.Width = 70;
			// 
			// chBearbeiterE
			// 
			chBearbeiterE.Text = "Beendet von";
			chBearbeiterE.Width = 100;
			// 
			// groupBox1
			// 
			groupBox1.Controls.Add( buErweitern );
			groupBox1.Controls.Add( tbSearchResult );
			groupBox1.Controls.Add( raOffenSitzungen );
			groupBox1.Controls.Add( raalleSitzung );
			groupBox1.Controls.Add( tbSuchText );
			groupBox1.Controls.Add( label1 );
			groupBox1.Controls.Add( cobSuchFelder );
			groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			groupBox1.Location = new System.Drawing.Point( 0, 0 );
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new System.Drawing.Size( 432, 104 );
			groupBox1.TabIndex = 0;
			groupBox1.TabStop = false;
			groupBox1.Text = "Suche";
			// 
			// buErweitern
			// 
			buErweitern.Location = new System.Drawing.Point( 280, 72 );
			buErweitern.Name = "buErweitern";
			buErweitern.Size = new System.Drawing.Size( 75, 23 );
			buErweitern.TabIndex = 23;
			buErweitern.Text = "Erweitern";
			buErweitern.Click += new EventHandler( buErweitern_Click );
			// 
			// tbSearchResult
			// 
			tbSearchResult.Location = new System.Drawing.Point( 8, 80 );
			tbSearchResult.Name = "tbSearchResult";
			tbSearchResult.Size = new System.Drawing.Size( 264, 14 );
			tbSearchResult.TabIndex = 22;
			// 
			// raOffenSitzungen
			// 
			raOffenSitzungen.Location = new System.Drawing.Point( 136, 48 );
			raOffenSitzungen.Name = "raOffenSitzungen";
			raOffenSitzungen.Size = new System.Drawing.Size( 136, 24 );
			raOffenSitzungen.TabIndex = 19;
			raOffenSitzungen.Text = "offene Sitzungen";
			raOffenSitzungen.CheckedChanged += new System.EventHandler( raSitzung_CheckedChanged );
			// 
			// raalleSitzung
			// 
			raalleSitzung.Location = new System.Drawing.Point( 280, 48 );
			raalleSitzung.Name = "raalleSitzung";
			raalleSitzung.Size = new System.Drawing.Size( 104, 24 );
			raalleSitzung.TabIndex = 18;
			raalleSitzung.Text = "alle Sitzungen";
			raalleSitzung.CheckedChanged += new System.EventHandler( raSitzung_CheckedChanged );
			// 
			// tbSuchText
			// 
			tbSuchText.BackColor = System.Drawing.SystemColors.Window;
			tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
			tbSuchText.Location = new System.Drawing.Point( 90, 24 );
			tbSuchText.Name = "tbSuchText";
			tbSuchText.Size = new System.Drawing.Size( 182, 21 );
			tbSuchText.TabIndex = 0;
			tbSuchText.TextChanged += new System.EventHandler( tbSuchText_TextChanged );
			// 
			// label1
			// 
			label1.Location = new System.Drawing.Point( 8, 24 );
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size( 80, 24 );
			label1.TabIndex = 17;
			label1.Text = "Suchbegriffe";
			label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobSuchFelder
			// 
			cobSuchFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			cobSuchFelder.Location = new System.Drawing.Point( 280, 24 );
			cobSuchFelder.Name = "cobSuchFelder";
			cobSuchFelder.Size = new System.Drawing.Size( 104, 23 );
			cobSuchFelder.TabIndex = 1;
			cobSuchFelder.SelectedIndexChanged += new System.EventHandler( cobSuchFelder_SelectedIndexChanged );
			// 
			// suchVerzögerungsTimer
			// 
			suchVerzögerungsTimer.Tick += new System.EventHandler( suchVerzögerungsTimer_Tick );
			// 
			// SitzungSuchPanel
			// 
			Controls.Add( panel1 );
			Name = "SitzungSuchPanel";
			Size = new System.Drawing.Size( 432, 568 );
			panel1.ResumeLayout( false );
			groupBox3.ResumeLayout( false );
			tabControl1.ResumeLayout( false );
			tabSitzung.ResumeLayout( false );
			gbBuchungen.ResumeLayout( false );
			gbSitzung.ResumeLayout( false );
			groupBox1.ResumeLayout( false );
			groupBox1.PerformLayout();
			ResumeLayout( false );

		}
		#endregion

		int displayMax = 5000;

		#region Properties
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

		public ZephirListView BuchungListView
		{
			get
			{
				return lvBuchungListView;
			}
		}

		public ZephirListView SitzungListView
		{
			get
			{
				return lvSitzungListView;
			}
		}
		#endregion

		public SitzungSuchPanel()
		{
			InitializeComponent();

			// Setting Text on a DropDownList combo selects the matching entry and raises
			// SelectedIndexChanged, so a search is triggered. If no connection is set yet, that
			// search returns at once because of the dbConn check.
			cobSuchFelder.Items.Clear();
			cobSuchFelder.Items.Add( AlleFelder );
			cobSuchFelder.Items.Add( Datum );
			cobSuchFelder.Items.Add( Sitzung );
			cobSuchFelder.Items.Add( Bearbeiter );
			cobSuchFelder.Items.Add( Bezeichnung );
			cobSuchFelder.Text = AlleFelder;

			// Column types are matched by position to the Columns arrays built in
			// InitializeComponent, which have seven booking columns and eight session columns.
			// Reordering columns there requires the same change here so that sorting stays
			// correct.
			BuchungListView.SetColumnTypes( new ZephirColumnTypes[] { ZephirColumnTypes.ZNZahl, ZephirColumnTypes.ZDatum, ZephirColumnTypes.ZSortAlphaNum, ZephirColumnTypes.ZSortAlphaNum, ZephirColumnTypes.ZSortAlphaNum, ZephirColumnTypes.ZSortAlphaNum, ZephirColumnTypes.ZSortAlphaNum } );
			lvSitzungListView.SetColumnTypes( new ZephirColumnTypes[] { ZephirColumnTypes.ZNZahl, ZephirColumnTypes.ZSortAlphaNum, ZephirColumnTypes.ZSortAlphaNum, ZephirColumnTypes.ZSortAlphaNum, ZephirColumnTypes.ZDatum, ZephirColumnTypes.ZSortAlphaNum, ZephirColumnTypes.ZDatum, ZephirColumnTypes.ZSortAlphaNum } );
		}

		public override void SuchfeldFokussieren()
		{
			tbSuchText.Focus();
		}

		/// <summary>
		/// Toggles keyboard focus between the two lists and selects their first row if one exists.
		/// If the session list does not have focus, it receives focus; otherwise the booking list
		/// does.
		/// </summary>
		public override void Listenwechsel()
		{
			if ( !lvSitzungListView.Focused )
			{
				lvSitzungListView.Focus();
				lvSitzungListView.Select();
				if ( lvSitzungListView.Items.Count > 0 )
					lvSitzungListView.Items[ 0 ].Selected = true;
			}
			else
			{
				lvBuchungListView.Focus();
				lvBuchungListView.Select();
				if ( lvBuchungListView.Items.Count > 0 )
				{
					lvBuchungListView.Items[ 0 ].Selected = true;
				}
			}
		}

		/// <summary>
		/// Returns the session list only while it has focus. In every other case, including when
		/// neither list has focus, it returns the booking list.
		/// </summary>
		public override ZephirListView ActiveListView
		{
			get
			{
				if ( lvSitzungListView.Focused )
				{
					return lvSitzungListView;
				}
				return lvBuchungListView;
			}
		}

		public override void SucheBeginnen()
		{
			SucheBeginnen( tbSuchText.Text, cobSuchFelder.Text );
		}

		/// <summary>
		/// Builds a shared FROM/WHERE tail and uses it for both the count query and the row query,
		/// so that the count shown always matches the rows that are loaded.
		/// </summary>
		private void SucheBeginnen( string search, string searchLocation )
		{
			if ( dbConn == null )
				return;
			string sqlquery = " from Sitzung si " +
				" left join user ua on si.AnfangBearbeiterID = ua.UserID " +
				" left join user ue on si.EndeBearbeiterID = ue.UserID " +
				" left join buchungsperiode bp on si.PeriodeID = bp.PeriodeID ";
			// Callers in role "47" see sessions from every user. All other callers see only the
			// sessions they opened themselves. Both branches end in "and" so that the condition
			// from SucheToolkit can be appended directly.
			if ( User.IsInRole( "47" ) )
				sqlquery += " where  1=1 and ";
			else
				sqlquery += " where  AnfangBearbeiterID =" + User.UserID + " and ";

			// The chosen combo text selects which columns GetSuchString matches against. For "Alle
			// Felder", the date, number, description and opener name columns are combined.
			switch ( searchLocation )
			{
				case AlleFelder:
					sqlquery += SucheToolkit.GetSuchString( new string[] { "dateAnfang", "si.Nummer", "si.aBezeichnung", "ua.aName", "ua.aVname", "ua.aUsername" }, search );
					break;

				case Datum:
					sqlquery += SucheToolkit.GetSuchString( new string[] { "si.dateAnfang" }, search );
					break;

				case Sitzung:
					sqlquery += SucheToolkit.GetSuchString( new string[] { "si.Nummer" }, search );
					break;

				case Bearbeiter:
					sqlquery += SucheToolkit.GetSuchString( new string[] { "ua.aName", "ua.aVname", "ua.aUsername" }, search );
					break;

				case Bezeichnung:
					sqlquery += SucheToolkit.GetSuchString( new string[] { "si.aBezeichnung" }, search );
					break;
			}

			// The open-sessions radio button restricts the result to rows where baktiv is 1. When
			// the all-sessions button is checked, no extra filter is added.
			if ( raOffenSitzungen.Checked )
				sqlquery += " and si.baktiv=1";

			// The count result is returned as text and parsed, so a non-numeric result would throw
			// a FormatException.
			int suchsum = int.Parse( dbConn.gettext( "select count(si.SitzungID) " + sqlquery ) );

			string selectKonto = " select SitzungID,si.Nummer as Nummer, si.aBezeichnung as Bezeichnung, " +
				" Monat, Jahr, bAktiv, dateAnfang, ua.aVname as AVname, ua.aName as AName, " +
				" dateEnde, " +
				" ue.aVname as EVname, ue.aName EName ";

			ArrayList items = new ArrayList( 100 );
			// Above 100 hits the label shows a fixed message containing the count, so 250 hits
			// produce the text with "(250)" in it. At 100 or fewer, DisplayResultStatus writes the
			// label.
			if ( suchsum > 100 )
			{
				tbSearchResult.Text = "Zu viele Datensätze gefunden(" + suchsum + "). Es werden nur 100 angezeigt.";
			}
			else
			{
				DisplayResultStatus( tbSearchResult, suchsum );
			}

			using ( IDataReaderEx reader = dbConn.getResultReaderEx( selectKonto + sqlquery + " order by si.Nummer" ) )
			{
				while ( reader.Read() )
				{
					// Each item starts with one empty subitem per column, and the cells are then
					// filled by column Index rather than by position. The order of the assignments
					// therefore does not matter.
					ListViewItem item = new ListViewItem( new string[ lvSitzungListView.Columns.Count ] );
					// A session that has not yet opened or ended has a null date, and those cells
					// stay empty instead of throwing.
					item.SubItems[ chAnfangDatum.Index ].Text = reader.GetZephirDate( "dateAnfang" ) == null ? "" : reader.GetZephirDate( "dateAnfang" ).Date.ToShortDateString();
					item.SubItems[ chBearbeiter.Index ].Text = Sprachtools.Translate( "{0}{1}", reader.GetString( "AVname" ), reader.GetString( "AName" ) );
					item.SubItems[ chBearbeiterE.Index ].Text = Sprachtools.Translate( "{0}{1}", reader.GetString( "EVname" ), reader.GetString( "EName" ) );
					item.SubItems[ chBezeichnung.Index ].Text = reader.GetString( Bezeichnung );
					item.SubItems[ chDatumEnde.Index ].Text = reader.GetZephirDate( "dateEnde" ) == null ? "" : reader.GetZephirDate( "dateEnde" ).Date.ToShortDateString();
					item.SubItems[ chPeriode.Index ].Text = Sprachtools.Translate( "{0} / {1}", reader.GetString( "Monat" ), reader.GetString( "Jahr" ) );
					item.SubItems[ chStatus.Index ].Text = reader.GetBoolean( "bAktiv" ) ? "Aktiv" : "Beendet";
					item.SubItems[ chSitzungID.Index ].Text = reader.GetString( "Nummer" );
					// The Tag holds the numeric SitzungID, which is the value SitzungBuchungFüllen
					// expects.
					item.Tag = reader.GetInt32( "SitzungID" );
					items.Add( item );
				}
			}

			// The rows are read completely into an ArrayList first, so the list is cleared and
			// refilled in one AddRange after the reader has been closed.
			lvSitzungListView.Items.Clear();
			lvSitzungListView.BeginUpdate();

			lvSitzungListView.Items.AddRange( ( ListViewItem[] ) items.ToArray( typeof( ListViewItem ) ) );
			lvSitzungListView.EndUpdate();
		}

		/// <summary>
		/// Loads every booking of one session, in the order the database returns them, and replaces
		/// the contents of the booking list.
		/// </summary>
		public void SitzungBuchungFüllen( int SitzungID )
		{
			string selectBuchung = " select BuchungID, dateBelegdatum, KontoSoll, " +
				" KontoHaben,aBuchungText, ss.Nummer as StSchl , " +
				" fpBetrag, eKontoArtSoll, eKontoArtHaben, b.Nummer as Nummer " +
				" from buchung b " +
				" left join steuerschluessel ss on b.SteuerschluesselID1 = ss.steuerschluesselID " +
				" where b.sitzungID =";
			selectBuchung += SitzungID;
			ArrayList items = new ArrayList( 100 );
			using ( IDataReaderEx reader = dbConn.getResultReaderEx( selectBuchung ) )
				while ( reader.Read() )
				{
					ListViewItem item = new ListViewItem( new string[ lvBuchungListView.Columns.Count ] );
					item.SubItems[ chBNummer.Index ].Text = reader.GetString( "Nummer" );
					// The n2 format uses the current culture, so 1234.5 appears as "1,234.50" in
					// en-US and as "1.234,50" in de-DE.
					item.SubItems[ chBetrag.Index ].Text = reader.GetDecimal( "fpBetrag" ).ToString( "n2" );
					// The account cells are built by passing the KontoArt entry for the stored
					// type ID and the account number through the "{0}{1}" pattern.
					item.SubItems[ chKontoHaben.Index ].Text = Sprachtools.Translate( "{0}{1}", KontoArt.GetByID( reader.GetInt32( "eKontoArtHaben" ) ), reader.GetString( "KontoHaben" ) );
					item.SubItems[ chKontoSoll.Index ].Text = Sprachtools.Translate( "{0}{1}", KontoArt.GetByID( reader.GetInt32( "eKontoArtSoll" ) ), reader.GetString( "KontoSoll" ) );
					// Unlike the session dates, the document date is used without a null check.
					item.SubItems[ chBDatum.Index ].Text = reader.GetZephirDate( "dateBelegdatum" ).Date.ToShortDateString();
					item.SubItems[ chSTSchl.Index ].Text = reader.GetString( "StSchl" );
					item.SubItems[ chText.Index ].Text = reader.GetString( "aBuchungText" );
					item.Tag = reader.GetInt32( "BuchungID" );
					items.Add( item );
				}

			lvBuchungListView.Items.Clear();
			lvBuchungListView.BeginUpdate();
			lvBuchungListView.Items.AddRange( ( ListViewItem[] ) items.ToArray( typeof( ListViewItem ) ) );
			lvBuchungListView.EndUpdate();
		}

		private void cobSuchFelder_SelectedIndexChanged( object sender, System.EventArgs e )
		{
			SucheBeginnen();
		}

		/// <summary>
		/// The first change starts a 500 ms timer, and later changes made while it runs do not
		/// restart it. The search therefore runs 500 ms after the first keystroke of a burst and
		/// uses whatever text is present at that moment.
		/// </summary>
		private void tbSuchText_TextChanged( object sender, System.EventArgs e )
		{
			if ( !suchVerzögerungsTimer.Enabled )
			{
				suchVerzögerungsTimer.Interval = 500;
				suchVerzögerungsTimer.Start();
			}
		}

		/// <summary>
		/// The timer is stopped before searching so that each burst produces exactly one search and
		/// the next change can start the timer again.
		/// </summary>
		private void suchVerzögerungsTimer_Tick( object sender, System.EventArgs e )
		{
			suchVerzögerungsTimer.Stop();
			SucheBeginnen();
		}

		private void lvBuchungListView_SelectedIndexChanged( object sender, System.EventArgs e )
		{
			int i = BuchungListView.SelectedIndices.Count;
		}

		private void raSitzung_CheckedChanged( object sender, EventArgs e )
		{
			SucheBeginnen();
		}

		private void buErweitern_Click( object sender, EventArgs e )
		{
			Erweitern();
		}

		/// <summary>
		/// Keeps keyboard and programmatic calls consistent with the button, because OnErweitern is
		/// raised only while the button is visible.
		/// </summary>
		public override void Erweitern()
		{
			if ( buErweitern.Visible )
				OnErweitern( buErweitern );
		}
	}
}
