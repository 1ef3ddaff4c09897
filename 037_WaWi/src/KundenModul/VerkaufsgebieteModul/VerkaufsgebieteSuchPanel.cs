/*
 * Searches sales areas in the database and lists them. Typing in the search box starts a 500 ms
 * timer, and its tick runs the search with the box text and the field chosen in the combo box. The
 * search escapes SQL special characters, turns * and ? into SQL wildcards and ANDs one prefix
 * condition per space-separated word. It then counts the matches for the status label and loads at
 * most DisplayMax rows into the list view. Nothing is searched until a connection is given through
 * DataBase.
 */
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.BaseControls;
using System;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;

namespace KundenModul.VerkaufsgebieteModul
{
	/// <summary>
	/// Summary description for VerkaufsgebieteSuchPanel.
	/// </summary>
	public class VerkaufsgebieteSuchPanel : SuchPanel
	{
		/// <summary>
		/// Serve both as combo box entries and as switch labels in SucheBeginnen, so the text shown
		/// in the combo box decides which columns are searched.
		/// </summary>
		private const string AlleFelder = "AlleFelder";
		private const string Bezeichnung = "Bezeichnung";

		private System.ComponentModel.IContainer components;
		private WindowsControlLibrary.FocusableGroupBox grpSuche;

		public WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvVerkaufsgebiete;
		private WindowsControlLibrary.FocusableGroupBox grpVerkaufsgebiete;
		private System.Windows.Forms.ColumnHeader chNummer;
		private System.Windows.Forms.ColumnHeader chBezeichnung;
        private ColumnHeader chBeschreibung;
		private ZephirLabel label1;
		private ZephirLabel lbSearchResult;
		private ZephirTextBox tbSuchText;
		private ZephirComboBox cobSuchFelder;
        private System.Windows.Forms.Timer suchVerzögerungsTimer;
        
		/// <summary>
		/// Caps the rows loaded by the LIMIT clause and is the threshold above which the status
		/// label reports a truncated result.
		/// </summary>
		private int displayMax = 5000;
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
		public DB_Connection DataBase
		{
			set
			{
				this.dbConn = value;
			}
		}

		public VerkaufsgebieteSuchPanel()
		{
			InitializeComponent();
			this.cobSuchFelder.Items.Add(AlleFelder);
			this.cobSuchFelder.Items.Add(Bezeichnung);

            this.cobSuchFelder.Text = AlleFelder;
            // Setting the text raises TextChanged, so if the translation is not empty the delay
            // timer starts and a first search runs when it fires.
            this.tbSuchText.Text = Sprachtools.Translate("*");
		}
		
		public override void SuchfeldFokussieren()
		{
			this.tbSuchText.Focus();
		}

		public override void Listenwechsel()
		{
			this.lvVerkaufsgebiete.Focus();
		}
		
		public override ZephirListView ActiveListView
		{
			get
			{
				return lvVerkaufsgebiete;
			}
		}

		public ZephirListView VerkaufsgebieteListView
		{
			get
			{
				return lvVerkaufsgebiete;
			}

		}

		public override void SucheBeginnen()
		{
			SucheBeginnen(this.tbSuchText.Text, this.cobSuchFelder.Text);
		}

		private void SucheBeginnen(string search, string searchLocation)
		{
            if (dbConn == null)
                return;

            // Only the exact inputs "" and " " clear the list; other whitespace goes on to the
            // query, and the status label is left as it was.
            if (search == "" || search == " ")
            {
                this.lvVerkaufsgebiete.Items.Clear();
                return;
            }

            // unbenötigte SQL-Sonderzeichen behandeln
            search = search.Replace("\\", "\\\\");
            // Escaping runs before the wildcard conversion, so a typed % or _ matches literally
            // while * and ? become wildcards; e.g. "ab_*" becomes "ab\_%".
            search = search.Replace("_", "\\_");
            search = search.Replace("%", "\\%");
            search = search.Replace("'", "''");
            search = search.Replace("\"", "\\\"");

            // Konvertierung der WinDOS-Wildcards in MySQL-Wildcards: '*' und '?'
            search = search.Replace('*', '%');
            search = search.Replace('?', '_');

            lvVerkaufsgebiete.Items.Clear();

            System.Collections.IList daten = null;
            string queryString = " from verkaufsgebiete where verkaufsgebietID > 0 and ";

            // einzelnen Suchworte behandeln
            string[] words = search.Split(' ');
            bool firstWord = true;
            foreach (string word in words)
            {
                if (!firstWord)
                    queryString += " and ";
                firstWord = false;
                queryString += "(";
                switch (searchLocation)
                {
                    case AlleFelder:
                    default:
                        // Each word is a prefix match, e.g. "Nord" becomes like 'Nord%'; in this
                        // branch verkaufsgebietID is matched as text as well as aBezeichnung.
                        queryString += "verkaufsgebietID like '" + word + "%' " +
                                       "or aBezeichnung like '" + word + "%'";
                        break;
                    case Bezeichnung:
                        queryString += "aBezeichnung like '" + word + "%'";
                        break;
                }
                queryString += ")";
            }

            // The count covers all matches, while the next query is cut at DisplayMax, so the
            // label can report more rows than the list shows.
            int resultcount = int.Parse(dbConn.gettext(" select count(distinct verkaufsgebietID) " + queryString));
            DisplayResultStatus(resultcount);
            daten = dbConn.getmore(" select verkaufsgebietID, aBezeichnung, aBeschreibung, nummer" + queryString + 
                                    " group by verkaufsgebietID limit " + DisplayMax);

            foreach (System.Collections.IList ort in daten)
            {
                // Columns follow the select order: nummer is shown first, aBezeichnung and
                // aBeschreibung follow, and verkaufsgebietID is stored in Tag as an int.
                ListViewItem item = new ListViewItem(ort[3].ToString());
                item.SubItems.Add(ort[1].ToString());
                item.SubItems.Add(ort[2].ToString());
                item.Tag = int.Parse(ort[0].ToString());

                lvVerkaufsgebiete.Items.Add(item);
            }
		}

        /// <summary>
        /// Zeigt in der Suchpanel-Überschrift den Suchstatus an.
        /// </summary>
        /// <param name="count">Zahl der gefundenen Datensätze</param>
        private void DisplayResultStatus(int count)
        {
            // E.g. DisplayMax 5000 and 6200 matches: the label names 6200 and says only the first
            // 5000 are shown.
            if (count > DisplayMax)
                lbSearchResult.Text = Sprachtools.Translate("Zu viele Datensätze gefunden(" + count + "). Es werden nur die ersten {0} angezeigt.", DisplayMax);
            else if (count == 0)
                lbSearchResult.Text = Sprachtools.Translate("Keine Datensätze gefunden.");
            else
                lbSearchResult.Text = Sprachtools.Translate("Datensätze: {0}", count);
           
        }

		private void tbSuchText_TextChanged(object sender, System.EventArgs e)
		{
            // Clearing the box does not start the timer, so an empty box leaves the current list
            // in place.
            if (tbSuchText.Text.Length > 0)
			{
                lbSearchResult.Text = Sprachtools.Translate("");
                // A running timer is not restarted, so the search fires 500 ms after the first
                // keystroke of a burst, not after the last one.
                if (!suchVerzögerungsTimer.Enabled)
                {
                    suchVerzögerungsTimer.Interval = 500;
                    suchVerzögerungsTimer.Start();
                }
			}
		}

        private void suchVerzögerungsTimer_Tick(object sender, System.EventArgs e)
        {
            // Stopped first so each started interval yields exactly one search; the next keystroke
            // can start it again.
            suchVerzögerungsTimer.Stop();
            SucheBeginnen();
        }



		#region Component Designer generated code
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
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.grpSuche = new WindowsControlLibrary.FocusableGroupBox();
            this.lbSearchResult = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbSuchText = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.cobSuchFelder = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.grpVerkaufsgebiete = new WindowsControlLibrary.FocusableGroupBox();
            this.lvVerkaufsgebiete = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chNummer = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chBeschreibung = new System.Windows.Forms.ColumnHeader();
            this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(this.components);
            this.grpSuche.SuspendLayout();
            this.grpVerkaufsgebiete.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpSuche
            // 
            this.grpSuche.Controls.Add(this.lbSearchResult);
            this.grpSuche.Controls.Add(this.tbSuchText);
            this.grpSuche.Controls.Add(this.cobSuchFelder);
            this.grpSuche.Controls.Add(this.label1);
            this.grpSuche.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpSuche.ForeColor = System.Drawing.Color.Black;
            this.grpSuche.Location = new System.Drawing.Point(0, 0);
            this.grpSuche.Name = "grpSuche";
            this.grpSuche.Size = new System.Drawing.Size(392, 80);
            this.grpSuche.TabIndex = 0;
            this.grpSuche.TabStop = false;
            this.grpSuche.Text = "Suche";
            // 
            // lbSearchResult
            // 
            this.lbSearchResult.Location = new System.Drawing.Point(8, 56);
            this.lbSearchResult.Name = "lbSearchResult";
            this.lbSearchResult.Size = new System.Drawing.Size(360, 16);
            this.lbSearchResult.TabIndex = 19;
            this.lbSearchResult.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbSuchText
            // 
            this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
            this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuchText.Location = new System.Drawing.Point(88, 24);
            this.tbSuchText.Name = "tbSuchText";
            this.tbSuchText.Size = new System.Drawing.Size(184, 21);
            this.tbSuchText.TabIndex = 0;
            this.tbSuchText.TextChanged += new System.EventHandler(this.tbSuchText_TextChanged);
            // 
            // cobSuchFelder
            // 
            this.cobSuchFelder.Location = new System.Drawing.Point(280, 24);
            this.cobSuchFelder.Name = "cobSuchFelder";
            this.cobSuchFelder.Size = new System.Drawing.Size(104, 23);
            this.cobSuchFelder.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 24);
            this.label1.TabIndex = 18;
            this.label1.Text = "Suchbegriffe";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // grpVerkaufsgebiete
            // 
            this.grpVerkaufsgebiete.Controls.Add(this.lvVerkaufsgebiete);
            this.grpVerkaufsgebiete.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpVerkaufsgebiete.ForeColor = System.Drawing.Color.Black;
            this.grpVerkaufsgebiete.Location = new System.Drawing.Point(0, 80);
            this.grpVerkaufsgebiete.Name = "grpVerkaufsgebiete";
            this.grpVerkaufsgebiete.Size = new System.Drawing.Size(392, 320);
            this.grpVerkaufsgebiete.TabIndex = 1;
            this.grpVerkaufsgebiete.TabStop = false;
            this.grpVerkaufsgebiete.Text = "Verkaufsgebiete";
            // 
            // lvVerkaufsgebiete
            // 
            this.lvVerkaufsgebiete.AllowColumnReorder = true;
            this.lvVerkaufsgebiete.BackColor = System.Drawing.SystemColors.Window;
            this.lvVerkaufsgebiete.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNummer,
            this.chBezeichnung,
            this.chBeschreibung});
            this.lvVerkaufsgebiete.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvVerkaufsgebiete.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvVerkaufsgebiete.FullRowSelect = true;
            this.lvVerkaufsgebiete.GridLines = true;
            this.lvVerkaufsgebiete.HideSelection = false;
            this.lvVerkaufsgebiete.Location = new System.Drawing.Point(3, 17);
            this.lvVerkaufsgebiete.Name = "lvVerkaufsgebiete";
            this.lvVerkaufsgebiete.Protected = false;
            this.lvVerkaufsgebiete.Size = new System.Drawing.Size(386, 300);
            this.lvVerkaufsgebiete.TabIndex = 0;
            this.lvVerkaufsgebiete.UseCompatibleStateImageBehavior = false;
            this.lvVerkaufsgebiete.View = System.Windows.Forms.View.Details;
            // 
            // chNummer
            // 
            this.chNummer.Text = "Nr.";
            this.chNummer.Width = 62;
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 104;
            // 
            // chBeschreibung
            // 
            this.chBeschreibung.Text = "Beschreibung";
            this.chBeschreibung.Width = 109;
            // 
            // suchVerzögerungsTimer
            // 
            this.suchVerzögerungsTimer.Tick += new System.EventHandler(this.suchVerzögerungsTimer_Tick);
            // 
            // VerkaufsgebieteSuchPanel
            // 
            this.Controls.Add(this.grpVerkaufsgebiete);
            this.Controls.Add(this.grpSuche);
            this.Name = "VerkaufsgebieteSuchPanel";
            this.Size = new System.Drawing.Size(392, 400);
            this.grpSuche.ResumeLayout(false);
            this.grpSuche.PerformLayout();
            this.grpVerkaufsgebiete.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
		#endregion
	}
}
