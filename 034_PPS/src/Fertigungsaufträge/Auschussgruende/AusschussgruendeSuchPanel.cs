/*
 * Search panel that lists reject reasons from the ausschussgrund table, showing their code and
 * description, in a list view. Typing in the search box starts a 500 ms timer. The timer's tick
 * runs the search with the current text and the field chosen in the combo box. The search empties
 * the list, builds one FROM/WHERE clause, uses it first for a count shown in the result label and
 * then for the rows themselves. A code handed in through VorauswahlSetzen is selected when its row
 * appears, then cleared, so it affects one search only. The connection must be set through
 * DataBase before any search fills the list.
 */
using WindowsControlLibrary;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls;

namespace PPS.Fertigungsaufträge.Auschussgruende
{
	/// <summary>
	/// Suchpanel für Ausschussgründe.
	/// </summary>
	public class AusschussgruendeSuchPanel : SuchPanel
	{
        /// <summary>
        /// Equals the initial aText value of a new Ausschussgrund, which lets SuchEindeutigkeit
        /// recognise a record whose text was never set.
        /// </summary>
        private const string checkFirstTime = "first time";
        /// <summary>
        /// Code to select during the next search; null means no preselection.
        /// </summary>
        private string auschussgrund;

		#region Membervariablen
		/// <summary>
		/// Language ID used in the join condition on sprachtext.
		/// </summary>
		private int defaultSprachID = 1;
		private int displayMax = 5000;
		private string AlleFelder = Sprachtools.Translate("Alle Felder");
		private string Bezeichnung = Sprachtools.Translate("Bezeichnung");
		private string Code = Sprachtools.Translate("Code");
		#endregion

		#region Konstruktor
		public AusschussgruendeSuchPanel()
		{
			InitializeComponent();

			// Without a current user the combo box stays empty, so no search field can be chosen.
			if (User.Current == null)
				return;

			cobSuchFelder.Items.Add(AlleFelder);
			cobSuchFelder.Items.Add(Code);
			cobSuchFelder.Items.Add(Bezeichnung);
			cobSuchFelder.Text = AlleFelder;
		}
		#endregion

		#region Eigenschaften
		public DB_Connection DataBase
		{
			// Write-only; while dbConn is null, every search returns before the list is touched.
			set { dbConn = value; }
		}

		public override ZephirListView ActiveListView
		{
			get { return AuschussgrundeListView; }
		}

		public ZephirListView AuschussgrundesListView
		{
			get { return AuschussgrundeListView; }
		}

		public int DisplayMax
		{
			get { return displayMax; }
			set { displayMax = value; }
		}
		#endregion

		#region Suche
		public override void Listenwechsel()
		{
			base.Listenwechsel();
		}

		public override void SucheBeginnen()
		{
			SucheBeginnen(tbSuchText.Text, cobSuchFelder.Text);
		}

		private void SucheBeginnen(string Search, string SearchLocation)
		{
			if (dbConn == null)
				return;

			AuschussgrundeListView.Items.Clear();

			// With defaultSprachID 1 the join condition ends in "t.SprachID=1", and the search
			// condition is appended after WHERE.
			string sqlFromWhere = " FROM ausschussgrund l LEFT JOIN sprachtext t ON l.AusschussgrundID=t.TexteID AND t.SprachID=" + defaultSprachID.ToString() + " WHERE ";

			// The combo text is compared with the translated labels added in the constructor:
			// "Code" restricts the search to l.aCode, and any text matching no label falls through
			// to 1=1, which matches every row.
			if (SearchLocation == AlleFelder)
				sqlFromWhere += SucheToolkit.GetSuchString(new string[] { "l.aCode", "l.aBez" }, Search);
			else if (SearchLocation == Code)
				sqlFromWhere += SucheToolkit.GetSuchString(new string[] { "l.aCode" }, Search);
			else if (SearchLocation == Bezeichnung)
				sqlFromWhere += SucheToolkit.GetSuchString(new string[] { "l.aBez" }, Search);
			else
				sqlFromWhere += " 1=1 ";

			// The count uses the same clause as the row query, so the result label reflects the
			// filter before the rows are loaded.
			int anzahl = Convert.ToInt32(dbConn.gettext("SELECT COUNT(l.AusschussgrundID) " + sqlFromWhere));
			DisplayResultStatus(tbSearchResult, anzahl);

			// Columns are 0 = ID, 1 = code, 2 = description; GROUP BY keeps one list row per ID
			// even if the left join yields several.
			foreach (IList row in dbConn.getmore("SELECT l.AusschussgrundID,l.aCode,l.aBez " + sqlFromWhere + " GROUP BY l.AusschussgrundID"))
			{
				ListViewItem lvi = new ListViewItem(row[1].ToString());
				lvi.SubItems.Add(row[2].ToString());
				// The ID is stored as an int in Tag, and a row with ID 0 is drawn in blue.
				lvi.Tag = int.Parse(row[0].ToString());
				if ((int)lvi.Tag == 0)
				{
					lvi.ForeColor = System.Drawing.Color.Blue;
					}
					AuschussgrundeListView.Items.Add(lvi);
					
					#region Fahnenstange auf ersten Eintrag setzen
					// Case-insensitive match on the code column; a null preselection never equals
					// a row's text, so nothing is selected then.
					if(String.Compare(lvi.SubItems[chCode.Index].Text, auschussgrund, true) == 0)
					{
						lvi.Selected = true;
					}
					#endregion
				}
            AuschussgrundeListView.SortBy();

            #region Vorauswahl verwerfen
            // Clears the preselection so that later searches do not select that code again.
            auschussgrund = null;
			#endregion
			
		}
		#endregion

		#region Suchfelder
			
		/// <summary>
		/// Setzt den Fokus auf das Suchfeld.
		/// </summary>
		public override void SuchfeldFokussieren()
		{
			this.ActiveControl = tbSuchText;
		}
	
		#endregion

        /// <summary>
        /// Takes effect only if called before the next SucheBeginnen, which consumes it.
        /// </summary>
        public void VorauswahlSetzen(string Ausschussgrund)
        {
            auschussgrund = Ausschussgrund;
        }

        #region Suche auf eindeutigkeit überprüfen
        /// <summary>
        ///  überprüft den Code und Bezeichnung eines Ausschussgrundes auf Eindeutigkeit, Code muss eindeutig sein die Bezeichnung gleichzeitig noch eindeutig sein
        /// </summary>
        /// <param name="aCodeSuch">Code der eindeutig sein muss</param>
        /// <returns>true bei Eindeutigkeit, false bei Eindeutigkeitsproblemen</returns>
        public bool SuchEindeutigkeit(string aCodeSuch, string besch, bool editModus,bool bearbEindeutigkeit, Ausschussgrund kopieASCGrund)
        {
            
            ListView lvCode = new ListView();
            // Only the first listed item whose code matches aCodeSuch, ignoring case, decides the
            // result, because every branch below returns. With no match the code counts as unique.
            foreach (ListViewItem lvi in AuschussgrundeListView.Items)
            {
                if (lvi.SubItems[0].Text.ToLower() == aCodeSuch.ToLower())
                {

                    // This comparison is case-sensitive. A listed code that differs only in case
                    // from the record's own code returns false.
                    if (kopieASCGrund.Code.ToString() == aCodeSuch)
                    {
                        if (bearbEindeutigkeit == true)
                        {
                            // A new record whose text still holds the initial marker is reported
                            // as not unique.
                            if (kopieASCGrund.ATextAG.ToString() == checkFirstTime && kopieASCGrund.IsNew == true)
                            {
                                return false;
                            }
                            // Reads Texte[0], so SprachenAG must hold at least one text by the
                            // time this point is reached.
                            if (kopieASCGrund.SprachenAG.Texte[0].Text != null)
                            {
                                foreach (SprachText spT in kopieASCGrund.SprachenAG.Texte)
                                {
                                    // When the description equals one of the texts, the result is
                                    // true for a stored record and false for a new one.
                                    if (kopieASCGrund.Bezeichnung.ToString() == spT.Text.ToString())
                                    {
                                        if (kopieASCGrund.IsNew == false)
                                        {
                                            return true;
                                        }
                                        return false;
                                    }
                                }
                            }
                            return true;
                        }                      
                    }
                    return false;
                 }
            }
            // No listed code matched, so the code is unique.
            return true;
        }
        #endregion


        #region Suchpanel Events

        private void cobSuchFelder_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Searches immediately with the current text and AlleFelder, which covers code and
			// description whatever the combo shows.
			this.SucheBeginnen(tbSuchText.Text, AlleFelder);
		}
		
		private void suchVerzögerungsTimer_Tick(object sender, System.EventArgs e)
		{
			// Stopped before searching so the next keystroke can start a new delay.
			suchVerzögerungsTimer.Stop();
			this.SucheBeginnen();
		}
		
		private void tbSuchText_TextChanged(object sender, System.EventArgs e)
		{
			tbSearchResult.Text = "";
			// A running timer is not restarted, so the search runs 500 ms after the first
			// keystroke of a burst and uses whatever text is there by then.
			if (!suchVerzögerungsTimer.Enabled)
			{
				suchVerzögerungsTimer.Interval = 500;
				suchVerzögerungsTimer.Start();
			}
		}
		#endregion

		#region ComponentDesigner
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Timer suchVerzögerungsTimer;
		public System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.SpecialControls.SuchergebnisLabel tbSearchResult;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		public WindowsControlLibrary.FocusableGroupBox AuschussgrundGroupBox;
		public WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView AuschussgrundeListView;
		private System.Windows.Forms.ColumnHeader chCode;
		private System.Windows.Forms.ColumnHeader chBeschreibung;
		public WindowsControlLibrary.BaseControls.ZephirComboBox cobSuchFelder;
		public WindowsControlLibrary.BaseControls.ZephirTextBox tbSuchText;


		/// <summary>
		/// Bereinigen der verwendeten Ressourcen.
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
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cobSuchFelder = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.tbSuchText = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
            this.AuschussgrundGroupBox = new WindowsControlLibrary.FocusableGroupBox();
            this.AuschussgrundeListView = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chCode = new System.Windows.Forms.ColumnHeader();
            this.chBeschreibung = new System.Windows.Forms.ColumnHeader();
            this.groupBox1.SuspendLayout();
            this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(this.components);
            this.AuschussgrundGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // suchVerzoegerungsTimer
            // 
            this.suchVerzögerungsTimer.Tick += new System.EventHandler(this.suchVerzögerungsTimer_Tick);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cobSuchFelder);
            this.groupBox1.Controls.Add(this.tbSuchText);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.tbSearchResult);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(395, 80);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Suche";
            // 
            // cobSuchFelder
            // 
            this.cobSuchFelder.BackColor = System.Drawing.SystemColors.Window;
            this.cobSuchFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSuchFelder.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cobSuchFelder.Location = new System.Drawing.Point(280, 24);
            this.cobSuchFelder.Name = "cobSuchFelder";
            this.cobSuchFelder.SelectedID = 0;
            this.cobSuchFelder.Size = new System.Drawing.Size(104, 23);
            this.cobSuchFelder.TabIndex = 2;
            // 
            // tbSuchText
            // 
            this.tbSuchText.TextChanged += new System.EventHandler(this.tbSuchText_TextChanged);
            this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
            this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuchText.Location = new System.Drawing.Point(96, 24);
            this.tbSuchText.MaxLength = 100;
            this.tbSuchText.Name = "tbSuchText";
            this.tbSuchText.Size = new System.Drawing.Size(184, 21);
            this.tbSuchText.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 24);
            this.label1.TabIndex = 0;
            this.label1.Text = "Suchbegriffe";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbSearchResult
            // 
            this.tbSearchResult.Location = new System.Drawing.Point(8, 56);
            this.tbSearchResult.Name = "tbSearchResult";
            this.tbSearchResult.Size = new System.Drawing.Size(304, 16);
            this.tbSearchResult.TabIndex = 3;
            // 
            // AuschussgrundGroupBox
            // 
            this.AuschussgrundGroupBox.Controls.Add(this.AuschussgrundeListView);
            this.AuschussgrundGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AuschussgrundGroupBox.ForeColor = System.Drawing.Color.Black;
            this.AuschussgrundGroupBox.Location = new System.Drawing.Point(0, 80);
            this.AuschussgrundGroupBox.Name = "AuschussgrundGroupBox";
            this.AuschussgrundGroupBox.Size = new System.Drawing.Size(395, 288);
            this.AuschussgrundGroupBox.TabIndex = 2;
            this.AuschussgrundGroupBox.TabStop = false;
            this.AuschussgrundGroupBox.Text = "Ausschussgründe";
            // 
            // AuschussgrundeListView
            // 
            this.AuschussgrundeListView.AllowColumnReorder = true;
            this.AuschussgrundeListView.BackColor = System.Drawing.SystemColors.Window;
            this.AuschussgrundeListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {this.chCode, this.chBeschreibung});
            this.AuschussgrundeListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AuschussgrundeListView.ForeColor = System.Drawing.SystemColors.ControlText;
            this.AuschussgrundeListView.FullRowSelect = true;
            this.AuschussgrundeListView.GridLines = true;
            this.AuschussgrundeListView.HideSelection = false;
            this.AuschussgrundeListView.Location = new System.Drawing.Point(3, 17);
            this.AuschussgrundeListView.Name = "LieferbedingungListView";
            this.AuschussgrundeListView.Protected = false;
            this.AuschussgrundeListView.Size = new System.Drawing.Size(389, 268);
            this.AuschussgrundeListView.SpalteAnpassen = true;
            this.AuschussgrundeListView.SpaltenGeschützt = new int[2];
            this.AuschussgrundeListView.TabIndex = 0;
            this.AuschussgrundeListView.UseCompatibleStateImageBehavior = false;
            this.AuschussgrundeListView.View = System.Windows.Forms.View.Details;
            // 
            // chCode
            // 
            this.chCode.Text = "Code";
            this.chCode.Width = 85;
            // 
            // chBeschreibung
            // 
            this.chBeschreibung.Text = "Bezeichnung";
            this.chBeschreibung.Width = 135;
            // 
            // AusschussgruendeSuchPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.AuschussgrundGroupBox);
            this.Controls.Add(this.groupBox1);
            this.Name = "AuschussgruendeSuchPanel";
            this.Size = new System.Drawing.Size(395, 368);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.AuschussgrundGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }

		#endregion

		#endregion
	}
}
