/*
 * A search panel for tax keys (Steuerschlüssel) that lists matching rows from the steuerschluessel
 * table. The user types a search text and picks a field in the combo box. A text change starts a
 * 500 ms timer, and its tick runs the search. A combo change searches at once. SucheBeginnen
 * builds one shared from/where clause. It uses that clause for a count, which sets the status
 * label, and for the row query. For each row it loads a Steuerschlüssel object to fill the account
 * columns, then swaps the list contents in one batch. No search runs until DataBase has set the
 * connection.
 */
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.BaseControls;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Globalization;

namespace FiBuModul
{
	/// <summary>
	/// Suchpanel für Steuerschlüssel.
	/// </summary>
	public class SteuerschlüsselSuchPanel : SuchPanel
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.GroupBox groupBox3;
		public System.Windows.Forms.GroupBox groupBox1;
		private SuchergebnisLabel tbSearchResult;
		public ZephirTextBox tbSuchText;
		private ZephirLabel label1;
		private ZephirComboBox cobSuchFelder;
		/// <summary>
		/// These strings are both combo entries and switch labels in SucheBeginnen, so the text the
		/// combo shows must equal one of them for a search branch to apply.
		/// </summary>
		private const string AlleFelder = "Alle Felder";
		private const string Nummer = "Steuerschlüssel-Nr."; 
		private const string StSchlBez = "Bezeichnung";
		private const string Mwst = "Mehrwertsteuer";
		private const string Vst = "Vorsteuer";
		private System.Windows.Forms.Timer suchVerzögerungsTimer;
		private ZephirListView lvSteuerschlüsselListView;
		private System.Windows.Forms.ColumnHeader chStSchlID;
		private System.Windows.Forms.ColumnHeader chStSchlBez;
		private System.Windows.Forms.ColumnHeader chSteuersatz;
		private System.Windows.Forms.ColumnHeader chKostenKonto;
		private System.Windows.Forms.ColumnHeader chErlösKonto;
		private System.Windows.Forms.ColumnHeader chMwStKonto;
		private System.Windows.Forms.ColumnHeader chMwStNFKonto;
		private System.Windows.Forms.ColumnHeader chVstKonto;
		private System.Windows.Forms.ColumnHeader chSkontoKonto;
		/// <summary>
		/// Limit used by DisplayResultStatus when it words the status text. Changing it does not
		/// cap how many rows SucheBeginnen loads.
		/// </summary>
		private int displayMax = 5000;

		/// <summary>
		/// true, solange der Dialog die Vorauswahl setzt (keine Eingabe des Benutzers).
		/// </summary>
		public bool laden;

		/// <summary>
		/// true, wenn der Dialog für die Aktualisierung des Sachkontenrahmens geöffnet wurde.
		/// </summary>
		public bool skraktualisierung;

		/// <summary>
		/// Setting cobSuchFelder.Text selects the matching item in the drop-down list, which fires
		/// SelectedIndexChanged and a search. That search returns at once because no connection is
		/// set yet during construction.
		/// </summary>
		public SteuerschlüsselSuchPanel()
		{
			InitializeComponent();

			cobSuchFelder.Items.Add( AlleFelder + "" );
			cobSuchFelder.Items.Add( Nummer + "" );
			cobSuchFelder.Items.Add( StSchlBez + "" );
			cobSuchFelder.Items.Add( SchlüsselArt.Mehrwertsteuer );
			cobSuchFelder.Items.Add( SchlüsselArt.Vorsteuer );
			cobSuchFelder.Text = AlleFelder;
			// Nine types, one per column in the order the designer adds them. The first is Integer
			// so the Nr. column sorts numerically.
			SteuerschlüsselListView.SetColumnTypes( new ZephirColumnTypes[] { 
				ZephirColumnTypes.Integer, 
				ZephirColumnTypes.String, 
				ZephirColumnTypes.String,
				ZephirColumnTypes.String,
				ZephirColumnTypes.String,
				ZephirColumnTypes.String,
				ZephirColumnTypes.String,
				ZephirColumnTypes.String,
				ZephirColumnTypes.String } );
		}

		/// <summary>
		/// With a number, the panel searches only the Nummer field for it. With null or an empty
		/// string, it searches all fields for the translated "*". Setting the text starts the delay
		/// timer, and changing the combo selection may already search immediately.
		/// </summary>
		public void VorauswahlSetzen( string nummer )
		{
			if( nummer != null &&
				nummer != "" )
			{
				SuchText.Text = nummer;
				cobSuchFelder.Text = Nummer;
			}
			else
			{
				SuchText.Text = Sprachtools.Translate( "*" );
				cobSuchFelder.Text = AlleFelder;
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

		/// <summary>
		/// Stores the connection in the inherited dbConn. Until this is set, every call to
		/// SucheBeginnen does nothing.
		/// </summary>
		public DB_Connection DataBase
		{
			set
			{
				dbConn = value;
			}
		}

		public ZephirListView SteuerschlüsselListView
		{
			get
			{
				return lvSteuerschlüsselListView;
			}
		}

		public TextBox SuchText
		{
			get
			{
				return tbSuchText;
			}
		}

		/// <summary>
		/// Selects a SchlüsselArt item added in the constructor. A changed selection raises
		/// SelectedIndexChanged and so starts a search.
		/// </summary>
		public SchlüsselArt Schlüsselart
		{
			set
			{
				cobSuchFelder.SelectedItem = value;
			}
		}

		public override ZephirListView ActiveListView
		{
			get{return this.lvSteuerschlüsselListView;}
		}

		public ComboBox SuchFelder
		{
			get{return this.cobSuchFelder;}
		}

		public override void SuchfeldFokussieren()
		{
			this.SuchText.Focus();
			this.SuchText.Select();
		}

		public override void SucheBeginnen()
		{
			SucheBeginnen( tbSuchText.Text, cobSuchFelder.Text );
		}

		/// <summary>
		/// The where clause always excludes the null key type. It ends with "and ", so the fragment
		/// from SucheToolkit completes it. The Mwst and Vst branches also match only the Nummer
		/// field, then restrict by key type.
		/// </summary>
		private void SucheBeginnen( string search, string searchLocation )
		{
			if( dbConn == null)
			{
				return;
			}

			// whereStr starts with " from", so the count query and the row query share the same
			// filter.
			string selStr = " select s.* ";
			string whereStr = " from steuerschluessel s where " +
							  " s.eSchluesselart <> " + SchlüsselArt.NullSchlüssel.ID + " and " ;

			switch( searchLocation )
			{
				case AlleFelder:
					whereStr += SucheToolkit.GetSuchString( new string [] { "s.Nummer", 
																		   "s.aBezeichnung",
                                                                           "s.fpSteuersatz"}, search );
					break;
				
				case Nummer:
					whereStr += SucheToolkit.GetSuchString( new string [] { "s.Nummer" }, search );
					break;
				
				case StSchlBez:
					whereStr += SucheToolkit.GetSuchString( new string [] { "s.aBezeichnung" }, search );
					break;
				
				case Mwst:
					whereStr += SucheToolkit.GetSuchString( new string [] { "s.Nummer" }, search );
					whereStr += " and s.eSchluesselart = " + SchlüsselArt.Mehrwertsteuer.ID;
					break;
				case Vst:
					whereStr += SucheToolkit.GetSuchString( new string [] { "s.Nummer" }, search );
					whereStr += " and s.eSchluesselart = " + SchlüsselArt.Vorsteuer.ID;
					break;
			}

			// The count is fetched before the rows so the status label can be set first.
			int count = int.Parse( dbConn.gettext( "select count( s.SteuerschluesselID) " + whereStr ) );
			if( count > 100)
			{
				tbSearchResult.Text = "Zu viele Datensätze gefunden(" + count + "). Es werden nur 100 angezeigt.";
			}
			else
			{
				tbSearchResult.Text = Sprachtools.Translate( "Datensätze: {0}", count.ToString() );
			}
						
			ArrayList steuerschlüssel = new ArrayList( 100 );
			using ( IDataReaderEx data = dbConn.getResultReaderEx( selStr + whereStr + " order by s.Nummer" ) )
			{
				Steuerschlüssel.Steuerschlüssel tempSchlüssel;

				while( data.Read() )
				{
					// A Steuerschlüssel object is loaded for every row, which means a further
					// lookup per row, to read its linked accounts. Each account that is null
					// leaves its cell empty.
					tempSchlüssel = new Steuerschlüssel.Steuerschlüssel( user, data.GetInt32( "SteuerschluesselID" ) );

					// One empty string per column creates a subitem for each column, so the
					// subitems can be addressed by each header's Index.
					ListViewItem item = new ListViewItem( new string[ SteuerschlüsselListView.Columns.Count ] );
					item.SubItems[ chStSchlID.Index ].Text = data.GetInt32( "Nummer" ).ToString();
					item.SubItems[ chStSchlBez.Index ].Text = data.GetString( "aBezeichnung" );
					// "n2" gives two decimals in the current culture, so 19 appears as 19.00 or
					// 19,00.
					item.SubItems[ chSteuersatz.Index  ].Text = data.GetDecimal( "fpSteuersatz" ).ToString( "n2" );
					item.SubItems[ this.chErlösKonto.Index ].Text = tempSchlüssel.Erlöskonto != null ? tempSchlüssel.Erlöskonto.KontoNr.ToString() : "";
					item.SubItems[ this.chKostenKonto.Index ].Text = tempSchlüssel.Kostenkonto != null ? tempSchlüssel.Kostenkonto.KontoNr.ToString() : "";
					item.SubItems[ this.chMwStKonto.Index ].Text = tempSchlüssel.MwStKonto != null ? tempSchlüssel.MwStKonto.KontoNr.ToString() : "";
					item.SubItems[ this.chMwStNFKonto.Index ].Text = tempSchlüssel.MwStNFKonto != null ? tempSchlüssel.MwStNFKonto.KontoNr.ToString() : "";
					item.SubItems[ this.chSkontoKonto.Index ].Text = tempSchlüssel.SkontoKonto != null ? tempSchlüssel.SkontoKonto.KontoNr.ToString() : "";
					item.SubItems[ this.chVstKonto.Index ].Text = tempSchlüssel.VstKonto != null ? tempSchlüssel.VstKonto.KontoNr.ToString() : "";
					// Tag holds the database ID and not the displayed Nummer.
					item.Tag = data.GetInt32( "SteuerschluesselID"); 
					steuerschlüssel.Add( item );
				}
			}
			// The old items are cleared and the new set is added in one AddRange between
			// BeginUpdate and EndUpdate. This avoids a redraw per item.
			lvSteuerschlüsselListView.Items.Clear();
			SteuerschlüsselListView.BeginUpdate();
			lvSteuerschlüsselListView.Items.AddRange( ( ListViewItem[] )steuerschlüssel.ToArray( typeof( ListViewItem ) ) );
			SteuerschlüsselListView.EndUpdate();
		}

		/// <summary>
		/// A count above DisplayMax, zero, or anything else each produces its own translated
		/// message.
		/// </summary>
		private void DisplayResultStatus( int count )
		{
			if ( count > this.DisplayMax )
			{
				this.tbSearchResult.Text = Sprachtools.Translate( "Zu viele Datensätze gefunden(" + count + "). Es werden nur die ersten {0} angezeigt.", this.DisplayMax );
			}
			else
			{
				if ( count == 0 )
					this.tbSearchResult.Text = Sprachtools.Translate( "Keine Datensätze gefunden." );
				else
					this.tbSearchResult.Text = Sprachtools.Translate( "Datensätze: {0}", count );
			}
		}
		private void cobSuchFelder_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SucheBeginnen( tbSuchText.Text, cobSuchFelder.Text );
		}

		/// <summary>
		/// The status is cleared right away. If the timer is already running, it is not restarted,
		/// so the search fires 500 ms after the first keystroke of a burst, not after the last.
		/// </summary>
		private void tbSuchText_TextChanged(object sender, System.EventArgs e)
		{
          this.tbSearchResult.Text = "";
          if ( !this.suchVerzögerungsTimer.Enabled )
          {
              this.suchVerzögerungsTimer.Interval = 500;
              this.suchVerzögerungsTimer.Start();
          }
		}

		/// <summary>
		/// The timer is stopped first so that each burst of typing triggers only one search.
		/// </summary>
		private void suchVerzögerungsTimer_Tick(object sender, System.EventArgs e)
		{
			suchVerzögerungsTimer.Stop();
			SucheBeginnen( );
		}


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
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.lvSteuerschlüsselListView = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chStSchlID = new System.Windows.Forms.ColumnHeader();
            this.chStSchlBez = new System.Windows.Forms.ColumnHeader();
            this.chSteuersatz = new System.Windows.Forms.ColumnHeader();
            this.chErlösKonto = new System.Windows.Forms.ColumnHeader();
            this.chKostenKonto = new System.Windows.Forms.ColumnHeader();
            this.chMwStKonto = new System.Windows.Forms.ColumnHeader();
            this.chVstKonto = new System.Windows.Forms.ColumnHeader();
            this.chSkontoKonto = new System.Windows.Forms.ColumnHeader();
            this.chMwStNFKonto = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
            this.tbSuchText = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobSuchFelder = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(this.components);
            this.panel1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupBox3);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(552, 504);
            this.panel1.TabIndex = 0;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.lvSteuerschlüsselListView);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox3.Location = new System.Drawing.Point(0, 80);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(552, 424);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Steuerschlüssel";
            // 
            // lvSteuerschlüsselListView
            // 
            this.lvSteuerschlüsselListView.AllowColumnReorder = true;
            this.lvSteuerschlüsselListView.BackColor = System.Drawing.SystemColors.Window;
            this.lvSteuerschlüsselListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chStSchlID,
            this.chStSchlBez,
            this.chSteuersatz,
            this.chErlösKonto,
            this.chKostenKonto,
            this.chMwStKonto,
            this.chVstKonto,
            this.chSkontoKonto,
            this.chMwStNFKonto});
            this.lvSteuerschlüsselListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvSteuerschlüsselListView.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvSteuerschlüsselListView.FullRowSelect = true;
            this.lvSteuerschlüsselListView.GridLines = true;
            this.lvSteuerschlüsselListView.HideSelection = false;
            this.lvSteuerschlüsselListView.Location = new System.Drawing.Point(3, 17);
            this.lvSteuerschlüsselListView.Name = "lvSteuerschlüsselListView";
            this.lvSteuerschlüsselListView.Protected = false;
            this.lvSteuerschlüsselListView.Size = new System.Drawing.Size(546, 404);
            this.lvSteuerschlüsselListView.TabIndex = 0;
            this.lvSteuerschlüsselListView.UseCompatibleStateImageBehavior = false;
            this.lvSteuerschlüsselListView.View = System.Windows.Forms.View.Details;
            // 
            // chStSchlID
            // 
            this.chStSchlID.Text = "Nr.";
            this.chStSchlID.Width = 30;
            // 
            // chStSchlBez
            // 
            this.chStSchlBez.Text = "Bezeichnung";
            this.chStSchlBez.Width = 150;
            // 
            // chSteuersatz
            // 
            this.chSteuersatz.Text = "Satz in %";
            this.chSteuersatz.Width = 55;
            // 
            // chErlösKonto
            // 
            this.chErlösKonto.Text = "Erlöskonto";
            this.chErlösKonto.Width = 65;
            // 
            // chKostenKonto
            // 
            this.chKostenKonto.Text = "Kostenkonto";
            this.chKostenKonto.Width = 72;
            // 
            // chMwStKonto
            // 
            this.chMwStKonto.Text = "MwSt. Konto";
            this.chMwStKonto.Width = 73;
            // 
            // chVstKonto
            // 
            this.chVstKonto.Text = "Vst-Konto";
            this.chVstKonto.Width = 59;
            // 
            // chSkontoKonto
            // 
            this.chSkontoKonto.Text = "Skonto";
            this.chSkontoKonto.Width = 53;
            // 
            // chMwStNFKonto
            // 
            this.chMwStNFKonto.Text = "MwSt NF";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tbSearchResult);
            this.groupBox1.Controls.Add(this.tbSuchText);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.cobSuchFelder);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(552, 80);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Suche";
            // 
            // tbSearchResult
            // 
            this.tbSearchResult.Location = new System.Drawing.Point(8, 56);
            this.tbSearchResult.Name = "tbSearchResult";
            this.tbSearchResult.Size = new System.Drawing.Size(376, 16);
            this.tbSearchResult.TabIndex = 12;
            // 
            // tbSuchText
            // 
            this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
            this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuchText.Location = new System.Drawing.Point(88, 24);
            this.tbSuchText.Name = "tbSuchText";
            this.tbSuchText.Size = new System.Drawing.Size(192, 21);
            this.tbSuchText.TabIndex = 0;
            this.tbSuchText.TextChanged += new System.EventHandler(this.tbSuchText_TextChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 24);
            this.label1.TabIndex = 17;
            this.label1.Text = "Suchbegriffe";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobSuchFelder
            // 
            this.cobSuchFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSuchFelder.Location = new System.Drawing.Point(280, 24);
            this.cobSuchFelder.Name = "cobSuchFelder";
            this.cobSuchFelder.Size = new System.Drawing.Size(104, 23);
            this.cobSuchFelder.TabIndex = 1;
            this.cobSuchFelder.SelectedIndexChanged += new System.EventHandler(this.cobSuchFelder_SelectedIndexChanged);
            // 
            // suchVerzögerungsTimer
            // 
            this.suchVerzögerungsTimer.Tick += new System.EventHandler(this.suchVerzögerungsTimer_Tick);
            // 
            // SteuerschlüsselSuchPanel
            // 
            this.Controls.Add(this.panel1);
            this.Name = "SteuerschlüsselSuchPanel";
            this.Size = new System.Drawing.Size(552, 504);
            this.panel1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
