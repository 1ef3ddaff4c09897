/*
 * Search panel for inventory records. The user types terms and picks a field from a drop-down.
 * After a short delay the panel builds a query over the Inventur table joined with the user table,
 * loads at most DisplayMax rows into the list view and shows the hit count in a status label.
 * Typing starts a timer whose tick runs the search, while changing the field runs it at once. A
 * connection must be handed in through DataBase first; until then every search returns at once.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;

namespace InventurModul
{
	public class InventurSuchPanel : WindowsControlLibrary.SuchPanel
	{
		#region Felder der ComboBox

		/// <summary>
		/// These strings are the drop-down entries, the texts of several column headers and the
		/// switch labels in SucheBeginnen, so changing one changes all three uses.
		/// </summary>
		private const string AlleFelder  = "Alle Felder";
		private const string Vorgang     = "Vorgang";
		private const string Nummer      = "Nummer";
		private const string Bearbeiter  = "Bearbeiter";
		private const string Bezeichnung = "Bezeichnung";
		private const string Status      = "Status";

		#endregion


		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panel1;
		public WindowsControlLibrary.FocusableGroupBox groupBox1;
		public WindowsControlLibrary.BaseControls.ZephirTextBox tbSuchText;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		public WindowsControlLibrary.BaseControls.ZephirComboBox cobSuchFelder;
		private WindowsControlLibrary.SpecialControls.SuchergebnisLabel tbSearchResult;
		public WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView InventurListView;
		private System.Windows.Forms.ColumnHeader chNummer;
		private System.Windows.Forms.ColumnHeader chVorgang;
		private System.Windows.Forms.ColumnHeader chBezeichnung;
		private System.Windows.Forms.ColumnHeader chBearbeiter;
		private System.Windows.Forms.ColumnHeader chStatus;
		private System.Windows.Forms.ColumnHeader chStart;
		private System.Windows.Forms.ColumnHeader chAbschluss;
		public WindowsControlLibrary.FocusableGroupBox InventurGroupBox;
		private System.Windows.Forms.Timer suchVerzögerungsTimer;
		/// <summary>
		/// Translated labels indexed by the numeric eArt value (0 to 3) read from the database; sta
		/// below does the same for eStatus (0 to 2).
		/// </summary>
		private string[] vga;
		private string[] sta; 

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.panel1 = new System.Windows.Forms.Panel();
			this.InventurGroupBox = new WindowsControlLibrary.FocusableGroupBox();
			this.InventurListView = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chNummer = new System.Windows.Forms.ColumnHeader();
			this.chVorgang = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chBearbeiter = new System.Windows.Forms.ColumnHeader();
			this.chStatus = new System.Windows.Forms.ColumnHeader();
			this.chStart = new System.Windows.Forms.ColumnHeader();
			this.chAbschluss = new System.Windows.Forms.ColumnHeader();
			this.groupBox1 = new WindowsControlLibrary.FocusableGroupBox();
			this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
			this.tbSuchText = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobSuchFelder = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(this.components);
			this.panel1.SuspendLayout();
			this.InventurGroupBox.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.InventurGroupBox);
			this.panel1.Controls.Add(this.groupBox1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(400, 640);
			this.panel1.TabIndex = 18;
			// 
			// InventurGroupBox
			// 
			this.InventurGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.InventurGroupBox.Controls.Add(this.InventurListView);
			this.InventurGroupBox.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.InventurGroupBox.ForeColor = System.Drawing.Color.Black;
			this.InventurGroupBox.Location = new System.Drawing.Point(0, 80);
			this.InventurGroupBox.Name = "InventurGroupBox";
			this.InventurGroupBox.Size = new System.Drawing.Size(400, 560);
			this.InventurGroupBox.TabIndex = 1;
			this.InventurGroupBox.TabStop = false;
			this.InventurGroupBox.Text = "Inventur";
			// 
			// InventurListView
			// 
			this.InventurListView.AllowColumnReorder = true;
			this.InventurListView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.InventurListView.BackColor = System.Drawing.SystemColors.Window;
			this.InventurListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								this.chNummer,
																								this.chVorgang,
																								this.chBezeichnung,
																								this.chBearbeiter,
																								this.chStatus,
																								this.chStart,
																								this.chAbschluss});
			this.InventurListView.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.InventurListView.ForeColor = System.Drawing.SystemColors.ControlText;
			this.InventurListView.FullRowSelect = true;
			this.InventurListView.GridLines = true;
			this.InventurListView.HideSelection = false;
			this.InventurListView.Location = new System.Drawing.Point(8, 16);
			this.InventurListView.Name = "InventurListView";
			this.InventurListView.Protected = false;
			this.InventurListView.Size = new System.Drawing.Size(384, 536);
			this.InventurListView.TabIndex = 0;
			this.InventurListView.UseCompatibleStateImageBehavior = false;
			this.InventurListView.View = System.Windows.Forms.View.Details;
			// 
			// chNummer
			// 
			this.chNummer.Text = Nummer;
			// 
			// chVorgang
			// 
			this.chVorgang.Text = Vorgang;
			this.chVorgang.Width = 85;
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = Bezeichnung;
			this.chBezeichnung.Width = 85;
			// 
			// chBearbeiter
			// 
			this.chBearbeiter.Text = Bearbeiter;
			this.chBearbeiter.Width = 85;
			// 
			// chStatus
			// 
			this.chStatus.Text = Status;
			this.chStatus.Width = 85;
			// 
			// chStart
			// 
			this.chStart.Text = "Start";
			this.chStart.Width = 85;
			// 
			// chAbschluss
			// 
			this.chAbschluss.Text = "Abschluss";
			this.chAbschluss.Width = 85;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.tbSearchResult);
			this.groupBox1.Controls.Add(this.tbSuchText);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.cobSuchFelder);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.ForeColor = System.Drawing.Color.Black;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(400, 80);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Suche";
			// 
			// tbSearchResult
			// 
			this.tbSearchResult.Location = new System.Drawing.Point(8, 56);
			this.tbSearchResult.Name = "tbSearchResult";
			this.tbSearchResult.Size = new System.Drawing.Size(376, 16);
			this.tbSearchResult.TabIndex = 18;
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
			this.cobSuchFelder.Location = new System.Drawing.Point(288, 24);
			this.cobSuchFelder.Name = "cobSuchFelder";
			this.cobSuchFelder.Size = new System.Drawing.Size(104, 23);
			this.cobSuchFelder.TabIndex = 1;
			this.cobSuchFelder.SelectedIndexChanged += new System.EventHandler(this.cobSuchFelder_SelectedIndexChanged);
			// 
			// suchVerzögerungsTimer
			// 
			this.suchVerzögerungsTimer.Tick += new System.EventHandler(this.suchVerzögerungsTimer_Tick);
			// 
			// InventurSuchPanel
			// 
			this.Controls.Add(this.panel1);
			this.Name = "InventurSuchPanel";
			this.Size = new System.Drawing.Size(400, 640);
			this.panel1.ResumeLayout(false);
			this.InventurGroupBox.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
		
		public override WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView ActiveListView
		{
			get
			{
				return InventurListView;
			}
		}
      
      /// <summary>
      /// Upper bound on rows put into the list; the query asks for one more row so an overflow can
      /// be detected.
      /// </summary>
      private int displayMax = 5000;
      
      public InventurSuchPanel()
      {
         //
         // Required for Windows Form Designer support
         //
         InitializeComponent();

         cobSuchFelder.Items.Add(AlleFelder);
         cobSuchFelder.Items.Add(Nummer);
         cobSuchFelder.Items.Add(Vorgang);
         cobSuchFelder.Items.Add(Bezeichnung);
         cobSuchFelder.Items.Add(Bearbeiter);
         cobSuchFelder.Items.Add(Status);

         //ListView-CustomColumnSorting:
         InventurListView.SetColumnTypes(new ZephirColumnTypes[]{ZephirColumnTypes.Long, ZephirColumnTypes.String, ZephirColumnTypes.String,
                                                               ZephirColumnTypes.String, ZephirColumnTypes.String, ZephirColumnTypes.Date,
                                                               ZephirColumnTypes.Date});
         // Loading the stored sort column needs the current user's connection, so it is skipped
         // when no user is set.
         if(User.Current != null)//nur für die Fenstervorschau beim Vorschaubutton
            InventurListView.Load_CustomSortColumn(User.Current.Datenbankverbindung, false);

         vga = new string[]{ Sprachtools.Translate("Normalinventur"), Sprachtools.Translate("Nullinventur"), 
                           Sprachtools.Translate("Bewertungsinventur"), Sprachtools.Translate("Lagerbuchung")};
         sta = new string[]{ Sprachtools.Translate("Fertig"), Sprachtools.Translate("Laufend"), Sprachtools.Translate("in Bearbeitung") };
         // With the DropDownList style this selects the matching item; the search that
         // SelectedIndexChanged then starts returns early because no connection is set yet.
         cobSuchFelder.Text = AlleFelder;

      }

      public int DisplayMax
      {
         get { return displayMax; }
         set { displayMax = value; }
      }

      #region Suchmethoden
      public override void SucheBeginnen()
      { SucheBeginnen(tbSuchText.Text,cobSuchFelder.Text); }

      #endregion

      /// <summary>
      /// Write-only; until it is set, SucheBeginnen returns without even clearing the list.
      /// </summary>
      public DB_Connection DataBase
      {
         set{dbConn = value;}
      }

      /// <summary>
      /// Moves focus to the list, or back to the search box when the list already has it.
      /// </summary>
      public override void Listenwechsel()
      {
         if(!InventurListView.Focused)
            InventurListView.Focus();
         else
            tbSuchText.Focus();
      }

      public override void SuchfeldFokussieren()
      {
         tbSuchText.Focus();
      }
      #region NeueMethoden
      /// <summary>
      /// Searches the Nummer field only, whatever the drop-down shows.
      /// </summary>
      public void SucheBeginnen(string search)
      {
         SucheBeginnen(search,Nummer);
      }

      private void SucheBeginnen(string search, string searchLocation)
      {
         if(dbConn == null){ return; }

         //Spezialzeichen ersetzen oder markieren
         search = search.Replace("\\","\\\\");
         // Backslashes are doubled in the step above, so the backslashes added here for _ and %
         // are not doubled again; single quotes are doubled for the SQL string literal.
         search = search.Replace("_","\\_");
         search = search.Replace(' ', ' ');
         search = search.Replace("%", "\\%");
         search = search.Replace("'", "''");
         search = search.Replace("\"","\\\"");
               
         //Suchmuster ersetzen, '*' wird zu '%' (beliebige Zeichenanzahl) und '?' wird zu '_' (EIN Zeichen)
         search = search.Replace('*', '%');
         // This runs after the escaping, so typed * and ? become bare wildcards while a typed % or
         // _ stays literal.
         search = search.Replace('?', '_');

         // Cleared before the query runs, so a search with no hits leaves the list empty.
         InventurListView.Items.Clear();

         string abfrage = " FROM Inventur i " +
				 			          " LEFT JOIN " + User.table + " u ON i.BearbeiterID=u.UserID " +
                          " WHERE 1=1 ";
			
         string[] argument = search.Split('/');
         for(int j=0; j<argument.Length; j++){
            string anlage = argument[j];
            int art = -1;
            // This local hides the sta field for the rest of the loop body; the reading loop
            // further down uses the field array again.
            int sta = -1;
            // A part that equals an Art member name, ignoring case, sets art to that code; a part
            // that matches none leaves -1 in the condition.
            if(searchLocation==AlleFelder || searchLocation==Vorgang)
            {  //Alle Felder ist bei diesen standardmäßig aktiv
               if(string.Compare(anlage, Art.Bewertungsinventur.ToString(), true)==0){ art=2; }
               if(string.Compare(anlage, Art.Lagerbuchung.ToString(), true)==0){ art=3; }
               if(string.Compare(anlage, Art.Normalinventur.ToString(), true)==0){ art=0; }
               if(string.Compare(anlage, Art.Nullinventur.ToString(), true)==0){ art=1; }
            }
            if(searchLocation==AlleFelder || searchLocation==Status)
            {
               if(string.Compare(anlage, StatusTyp.Bearbeitung.ToString(), true)==0){ sta=2; }
               if(string.Compare(anlage, StatusTyp.Fertig.ToString(), true)==0){ sta=0; }
               if(string.Compare(anlage, StatusTyp.Laufend.ToString(), true)==0){ sta=1; }
            }
            abfrage += " and(";

            switch(searchLocation){
               case AlleFelder:
                  // Under Alle Felder a row matches a part if its type, number prefix, name prefix
                  // or status matches; the user columns are not searched here.
                  abfrage += "i.eArt = '" + art + "' or i.aNummer like '"+anlage+"%' or i.aBezeichnung like '"+anlage+"%' or i.eStatus=" + sta;
                  break;               
               case Vorgang:
                  abfrage += "i.eArt='" + art + "'";
                  break;
               case Nummer:
                  abfrage += "i.aNummer like '"+anlage+"%'";
                  break;
               case Bezeichnung:
                  abfrage += "i.aBezeichnung like '"+anlage+"%'";
                  break;
               case Bearbeiter:
                  // Matches the editor by either first or last name prefix.
                  abfrage += "u.aVName like '"+anlage+"%' or u.aName like '"+anlage+"%'";
                  break;
               case Status:
                  abfrage += "i.eStatus='" + sta + "'";
                  break;
            }
            abfrage += ")";
         }
         //Nur maximal DisplayMax Einträge werden in der Suche angezeigt, um hahgs zu verhindern.
         using(DataReaderEx result = dbConn.getResultReaderEx("SELECT InventurID,i.aNummer,i.eArt,i.aBezeichnung,i.BearbeiterID,i.eStatus,IF(i.dateStart<'1900-01-01',NULL,i.dateStart) AS dateStart,IF(i.dateAbschluss<'1900-01-01',NULL,i.dateAbschluss) AS dateAbschluss,IFNULL(u.aName,'') AS Username " +abfrage+ " LIMIT " + (DisplayMax + 1)))
         {
            // The LIMIT of DisplayMax + 1 caps the rows returned, so a count above DisplayMax
            // means rows were left out.
            DisplayResultStatus(result.Rows);

            // Stops at DisplayMax items, so the extra row fetched for that check is never shown.
            while(InventurListView.Items.Count < DisplayMax && result.Read())
            {
               // Subitems are addressed through each header's Index instead of fixed positions;
               // Tag keeps the InventurID for callers.
               ListViewItem item = new ListViewItem(new string[InventurListView.Columns.Count]);
               item.SubItems[chNummer.Index].Text       = result.GetString(1);
               item.SubItems[chVorgang.Index].Text      = vga[result.GetInt32(2)];
               item.SubItems[chBezeichnung.Index].Text  = result.GetString(3);
               item.SubItems[chBearbeiter.Index].Text   = result.GetString(8);
               item.SubItems[chStatus.Index].Text       = sta[result.GetInt32(5)];
               // Dates before 1900 come back as NULL from the query's IF expressions.
               item.SubItems[chStart.Index].Text        = ZephirDate.ToShortDateString(result.GetZephirDate(6));
               item.SubItems[chAbschluss.Index].Text    = ZephirDate.ToShortDateString(result.GetZephirDate(7));
               item.Tag                                 = result.GetInt32(0);
               InventurListView.Items.Add(item);            
            }
         }
         // Applies the list's current sort to the freshly loaded items.
         InventurListView.SortBy();

      }
      public void SelectFirst()
      {
         // Does nothing on an empty list.
         if(InventurListView.Items.Count != 0)
            InventurListView.Items[0].Selected = true;
      }
      /// <summary>
      /// With DisplayMax 5000 and a count of 5001, the text names 5001 and says only the first 5000
      /// are shown. A count of 0 gives the no-records text; any other count is shown as is.
      /// </summary>
      private void DisplayResultStatus(int count){
         if(count > DisplayMax)
         {
            this.tbSearchResult.Text = Sprachtools.Translate("Zu viele Datensätze gefunden(" + count +"). Es werden nur die ersten {0} angezeigt.", displayMax);            
         }
         else
         {           
            if(count == 0)
            {
               this.tbSearchResult.Text = Sprachtools.Translate("Keine Datensätze gefunden.");
            }
            else
            {              
               this.tbSearchResult.Text = Sprachtools.Translate("Datensätze: {0}",count);
            }
         }
      }
      #endregion

      /// <summary>
      /// A new field choice searches immediately, without the typing delay.
      /// </summary>
      private void cobSuchFelder_SelectedIndexChanged(object sender, System.EventArgs e)
      {
         SucheBeginnen();
      }

      private void tbSuchText_TextChanged(object sender, System.EventArgs e)
      {
         tbSearchResult.Text = "";
         // The timer only starts if it is not already running, so later keystrokes do not restart
         // it. The search runs 500 ms after the first keystroke of a burst, using whatever text is
         // there then.
         if(!suchVerzögerungsTimer.Enabled)
         {
            suchVerzögerungsTimer.Interval = 500;
            suchVerzögerungsTimer.Start();
         }
      }

      private void suchVerzögerungsTimer_Tick(object sender, System.EventArgs e)
      {
         // Stopped first so each started burst triggers exactly one search.
         suchVerzögerungsTimer.Stop();
         SucheBeginnen();
      }

   }
}
