/*
 * Search panel for cost areas: the user picks a field in the combo and types a term, and the panel
 * builds a SQL query and loads the hits into a virtual list view. Text and combo changes are
 * forwarded to the base class through OnBenutzereingabe. The public SucheBeginnen reads both
 * controls and runs the query, which needs a connection set first through DataBase or User. The
 * string constants serve both as combo entries and as switch labels, and Nummer is also used as a
 * column name in the SQL.
 */
using WindowsControlLibrary.BaseControls.ListViewControl;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Globalization;

namespace FiBuModul.Kostenstelle.Kostenbereiche
{
	public class KostenbereichSuchPanel : WindowsControlLibrary.SuchPanel
	{
        // Such-Combo
        private const string AlleFelder = "Alle Felder";
		/// <summary>
		/// These strings are shown in the combo and matched in the switch of the private
		/// SucheBeginnen, and Nummer is also the SQL column name, so changing the text changes all
		/// of these.
		/// </summary>
		private const string Nummer = "Nummer";
		private const string Bezeichnung = "Bezeichnung";
        private const string GKF = "GKF";
        		
        private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Panel panel1;
		public System.Windows.Forms.GroupBox gbSuche;
		private WindowsControlLibrary.SpecialControls.SuchergebnisLabel tbSearchResult;
		public WindowsControlLibrary.BaseControls.ZephirTextBox tbSuchText;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobSuchFelder;
		private WindowsControlLibrary.BaseControls.ZephirTabControl tabControl1;
		private System.Windows.Forms.TabPage tabKostenbereich;
		private System.Windows.Forms.ColumnHeader chUSTSpalte;
		private System.Windows.Forms.ColumnHeader chUSTZeile;
		private System.Windows.Forms.ColumnHeader chBereich;
		private System.Windows.Forms.ColumnHeader chUSTID;
		private System.Windows.Forms.GroupBox gbKostenbereiche;
		private WindowsControlLibrary.SpecialControls.ZephirVirtualListView lvKostenbereiche;
		private System.Windows.Forms.ColumnHeader chNummer;
		private System.Windows.Forms.ColumnHeader chBezeichnung;
		private System.Windows.Forms.ColumnHeader chGKF;

		public KostenbereichSuchPanel()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // Three types for the three columns added in InitializeComponent: Nummer, Bezeichnung
            // and GKF, in that order.
            this.KostenbereichListView.SetColumnTypes(new ZephirColumnTypes[] {ZephirColumnTypes.Decimal,ZephirColumnTypes.Text,ZephirColumnTypes.GKF});

            // Combo mit Inhalt füllen
            this.cobSuchFelder.Items.Add(AlleFelder);
            this.cobSuchFelder.Items.Add(Nummer);
            this.cobSuchFelder.Items.Add(Bezeichnung);
            this.cobSuchFelder.Items.Add(GKF);
            // Setting Text selects the matching entry; the TextChanged handler is already wired by
            // InitializeComponent, so this goes through OnBenutzereingabe too.
            this.cobSuchFelder.Text = AlleFelder;

		}

		#region Properties

		public DatabaseLibrary.DB_Connection DataBase
		{
			set
			{
				// Without a connection the private SucheBeginnen returns before querying.
				dbConn = value;
			}
		}

		public ZephirListView KostenbereichListView
		{
			get
			{
                return lvKostenbereiche;
			}
		}

		#endregion
		
		#region Methoden

		public override void SuchfeldFokussieren()
		{
			this.tbSuchText.Focus();
			this.tbSuchText.Select();
		}

		public override void SucheBeginnen()
		{
			// The combo's display text acts as the field selector and is matched against the
			// constants.
			SucheBeginnen(this.tbSuchText.Text, this.cobSuchFelder.Text);
		}

		/// <summary>
		/// Sucht nach der Nummer (leer: nach allen Kostenbereichen).
		/// </summary>
		public void VorauswahlSetzen(string nummer)
		{
			// Example: "12" selects Nummer with text "12"; both assignments fire the change
			// handlers, so the preselection is treated like user input.
			this.cobSuchFelder.Text = string.IsNullOrEmpty(nummer) ? AlleFelder : Nummer;
			this.tbSuchText.Text = string.IsNullOrEmpty(nummer) ? "*" : nummer;
		}

		public override void Listenwechsel()
		{
            // Toggles focus: from the list back to the search field, otherwise into the list.
            if (this.gbKostenbereiche.ContainsFocus)
            {
				this.SuchfeldFokussieren();
            }
			else 
			{
				EnsureListViewSelected(ActiveListView);
            }
		}

		#endregion

		#region Propertys


		public override ZephirListView ActiveListView
		{
			get
			{
                return lvKostenbereiche;
			}
		}

		public override Benutzerverwaltung.User User
		{
			set
			{
				user=value;
				// A null user leaves the previous dbConn in place.
				if (value!=null)
				{
					dbConn=user.Datenbankverbindung;
				}
			}
        }

		#endregion

		#region protected Methods
		/// <summary>
		/// Sucht nach search im Feld searchLocation
		/// </summary>
		/// <param name="search">Suchbegriff</param>
		/// <param name="searchLocation">Such-Feld</param>
        private void SucheBeginnen(string search, string searchLocation)
        {
            // Without a connection nothing is queried and the list and result label keep their old
            // contents.
            if (dbConn == null)
                return;

            // Suchen-SQL-String aufbauen
            string Felder = "select Nummer, aBezeichnung, fpGKF, KostenbereichID";
            // The where clause starts with "1 = 1 and", so the condition from GetSuchString can
            // always follow the fixed "and".
            string SuchString = " from Kostenbereich where 1 = 1 and ";

            // An empty term becomes the wildcard "*", so a cleared text box still yields a search
            // condition.
            if (search == "")
                search = "*";

            switch (searchLocation)
            {
                    // Suche, alle Felder
                case AlleFelder:
                    // The Nummer constant doubles as the column name here, next to the literal
                    // aBezeichnung and fpGKF columns.
                    SuchString += SucheToolkit.GetSuchString(new string[] { Nummer, "aBezeichnung", "fpGKF" }, search);
                    break;

                    // Suchfenster Nummer
                case Nummer:
                    SuchString += SucheToolkit.GetSuchString(new string[] { Nummer }, search);
                    break;

                    // Suchfenster Bezeichnung
                case Bezeichnung:
                    SuchString += SucheToolkit.GetSuchString(new string[] { "aBezeichnung" }, search);
                    break;

                    // Suche, GKF
                case GKF:
                    try
                    {
                        // If the text is not a decimal, the parse exception is swallowed and the
                        // raw text is searched in fpGKF.
                        search = DB_Connection.DecimalToDBDecimal(decimal.Parse(search));
                    }
                    catch (Exception)
                    { }
                    SuchString += SucheToolkit.GetSuchString(new string[] { "fpGKF" }, search);
                    break;

            }

            // Kopf
            this.lvKostenbereiche.SetSortingColumn("Nummer asc, KostenbereichID", true);
            // KostenbereichID is selected as a fourth field that has no column header; it is
            // passed as the list's key column.
            this.lvKostenbereiche.Init(dbConn, Felder + SuchString, "KostenbereichID", 500);
            // Shows the hit count from the freshly initialised list through the translated label
            // text.
            this.tbSearchResult.Text = Sprachtools.Translate("Datensätze: {0}", lvKostenbereiche.ItemCount.ToString());
        }
        #endregion

        #region events
        private void cobSuch_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            // The combo's TextChanged is wired to this handler, so selecting a field is treated as
            // user input.
            OnBenutzereingabe(sender, e);
        }

		private void tbSuchText_TextChanged(object sender, System.EventArgs e)
		{
            OnBenutzereingabe(sender, e);
        }
		#endregion

        #region Diposal

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Only chNummer, chBezeichnung and chGKF are added to lvKostenbereiche, matching the three
		/// column types set in the constructor.
		/// </summary>
		private void InitializeComponent()
		{
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbSuche = new System.Windows.Forms.GroupBox();
            this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
            this.tbSuchText = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobSuchFelder = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.tabControl1 = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tabKostenbereich = new System.Windows.Forms.TabPage();
            this.gbKostenbereiche = new System.Windows.Forms.GroupBox();
            this.lvKostenbereiche = new WindowsControlLibrary.SpecialControls.ZephirVirtualListView();
            this.chNummer = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chGKF = new System.Windows.Forms.ColumnHeader();
            this.chUSTSpalte = new System.Windows.Forms.ColumnHeader();
            this.chUSTZeile = new System.Windows.Forms.ColumnHeader();
            this.chBereich = new System.Windows.Forms.ColumnHeader();
            this.chUSTID = new System.Windows.Forms.ColumnHeader();
            this.panel1.SuspendLayout();
            this.gbSuche.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabKostenbereich.SuspendLayout();
            this.gbKostenbereiche.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbSuche);
            this.panel1.Controls.Add(this.tabControl1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(456, 504);
            this.panel1.TabIndex = 18;
            // 
            // gbSuche
            // 
            this.gbSuche.Controls.Add(this.tbSearchResult);
            this.gbSuche.Controls.Add(this.tbSuchText);
            this.gbSuche.Controls.Add(this.label1);
            this.gbSuche.Controls.Add(this.cobSuchFelder);
            this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbSuche.Location = new System.Drawing.Point(0, 0);
            this.gbSuche.Name = "gbSuche";
            this.gbSuche.Size = new System.Drawing.Size(456, 80);
            this.gbSuche.TabIndex = 23;
            this.gbSuche.TabStop = false;
            this.gbSuche.Text = "Suche";
            // 
            // tbSearchResult
            // 
            this.tbSearchResult.Location = new System.Drawing.Point(8, 56);
            this.tbSearchResult.Name = "tbSearchResult";
            this.tbSearchResult.Size = new System.Drawing.Size(424, 16);
            this.tbSearchResult.TabIndex = 12;
            // 
            // tbSuchText
            // 
            this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
            this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuchText.Location = new System.Drawing.Point(88, 24);
            this.tbSuchText.Name = "tbSuchText";
            this.tbSuchText.Size = new System.Drawing.Size(216, 21);
            this.tbSuchText.TabIndex = 1;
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
            this.cobSuchFelder.Location = new System.Drawing.Point(312, 24);
            this.cobSuchFelder.Name = "cobSuchFelder";
            this.cobSuchFelder.Size = new System.Drawing.Size(120, 23);
            this.cobSuchFelder.TabIndex = 1;
            this.cobSuchFelder.TextChanged += new System.EventHandler(this.cobSuch_SelectedIndexChanged);
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left));
            this.tabControl1.ControlGuid = new System.Guid("9e4e05cc-2bb3-4631-9c67-01db291247f8");
            this.tabControl1.Controls.Add(this.tabKostenbereich);
            this.tabControl1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tabControl1.ItemSize = new System.Drawing.Size(141, 20);
            this.tabControl1.Location = new System.Drawing.Point(0, 80);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(456, 424);
            this.tabControl1.TabIndex = 22;
            // 
            // tabKostenbereich
            // 
            this.tabKostenbereich.Controls.Add(this.gbKostenbereiche);
            this.tabKostenbereich.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tabKostenbereich.Location = new System.Drawing.Point(4, 24);
            this.tabKostenbereich.Name = "tabKostenbereich";
            this.tabKostenbereich.Size = new System.Drawing.Size(448, 396);
            this.tabKostenbereich.TabIndex = 0;
            this.tabKostenbereich.Text = "Kostenbereiche";
            // 
            // gbKostenbereiche
            // 
            this.gbKostenbereiche.Controls.Add(this.lvKostenbereiche);
            this.gbKostenbereiche.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbKostenbereiche.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.gbKostenbereiche.Location = new System.Drawing.Point(0, 0);
            this.gbKostenbereiche.Name = "gbKostenbereiche";
            this.gbKostenbereiche.Size = new System.Drawing.Size(448, 396);
            this.gbKostenbereiche.TabIndex = 0;
            this.gbKostenbereiche.TabStop = false;
            // 
            // lvKostenbereiche
            // 
            this.lvKostenbereiche.AllowColumnReorder = true;
            this.lvKostenbereiche.BackColor = System.Drawing.SystemColors.Window;
            this.lvKostenbereiche.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] 
            {this.chNummer,
                                                                                                               this.chBezeichnung,
                                                                                                               this.chGKF});
            this.lvKostenbereiche.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvKostenbereiche.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lvKostenbereiche.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvKostenbereiche.FullRowSelect = true;
            this.lvKostenbereiche.GridLines = true;
            this.lvKostenbereiche.HideSelection = false;
            this.lvKostenbereiche.Location = new System.Drawing.Point(3, 17);
            this.lvKostenbereiche.Name = "lvKostenbereiche";
            this.lvKostenbereiche.Protected = false;
            this.lvKostenbereiche.SekundärSortierung = null;
            this.lvKostenbereiche.Size = new System.Drawing.Size(442, 376);
            this.lvKostenbereiche.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvKostenbereiche.TabIndex = 0;
            this.lvKostenbereiche.UseCompatibleStateImageBehavior = false;
            this.lvKostenbereiche.View = System.Windows.Forms.View.Details;
            // 
            // chNummer
            // 
            this.chNummer.Text = "Nr.";
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 308;
            // 
            // chGKF
            // 
            this.chGKF.Text = "GKF";
            this.chGKF.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chGKF.Width = 73;
            // 
            // chUSTSpalte
            // 
            this.chUSTSpalte.Text = "Spalte";
            this.chUSTSpalte.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chUSTZeile
            // 
            this.chUSTZeile.Text = "Zeile";
            this.chUSTZeile.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chBereich
            // 
            this.chBereich.Text = "Bezeichnung";
            this.chBereich.Width = 255;
            // 
            // chUSTID
            // 
            this.chUSTID.Text = "Pos./ KZ";
            this.chUSTID.Width = 65;
            // 
            // KostenbereichSuchPanel
            // 
            this.Controls.Add(this.panel1);
            this.Name = "KostenbereichSuchPanel";
            this.Size = new System.Drawing.Size(456, 504);
            this.panel1.ResumeLayout(false);
            this.gbSuche.ResumeLayout(false);
            this.gbSuche.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabKostenbereich.ResumeLayout(false);
            this.gbKostenbereiche.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
	}
}
