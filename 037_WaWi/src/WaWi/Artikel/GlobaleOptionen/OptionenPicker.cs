/*
 * Two WinForms controls for picking a global option. OptionenPicker holds one GlobaleOption and
 * copies its number and description into two text boxes. It builds the option from a typed number
 * on validation, or from a search dialog, and raises a change notification after every assignment.
 * OptionenSuchPanel2 is a search panel that rebuilds a SQL query over GlobaleOptionen, joined to
 * Kunden and Kategorien, and refills its list view. Typing starts a delay timer. A change of the
 * field combo or of the manufacturer picker searches at once. Searches need a current user, so
 * that Init has wired the handlers, and a connection given through DataBase.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WaWi.Artikel.GlobaleOptionen
{
	/// <summary>
	/// Summary description for OptionenPicker.
	/// </summary>
	public class OptionenPicker : BasePicker
	{
		/// <summary>
		/// Backing field for the selection. Null means nothing is selected, and GlobaleOptionID
		/// then reports 0.
		/// </summary>
		private GlobaleOption globaleOption;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public OptionenPicker()
            : base (true)
		{
			// This call is required by the Windows.Forms Form Designer.
			InitializeComponent();

			User user = User.Current;
		}

		public GlobaleOption Option
		{
			get
			{
				return globaleOption;
			}

			// Every assignment, null or unchanged, refreshes both text boxes and then calls
			// OnAuswahlGeändert, so listeners are notified even when the value did not change.
			set
			{
				globaleOption = value;

				if (value != null)
				{
					tbNummer.Text = value.Nummer.Nummer;
					tbBezeichnung.Text = value.Bezeichnung;
				}
				else
				{
					tbNummer.Text = "";
					tbBezeichnung.Text = "";
				}

				OnAuswahlGeändert();
			}
		}

		/// <summary>
		/// Hidden keeps the designer from writing this property into InitializeComponent. Otherwise
		/// it would build a GlobaleOption from the database at design time.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int GlobaleOptionID
		{
			get
			{
				if (globaleOption != null)
					return globaleOption.ID;

				return 0;
			}

			// 0 is the "no option" value. Any other ID is loaded with the current User and goes
			// through Option, so the text boxes and the change event follow.
			set
			{
				if (value == 0)
				{
					Option = null;
					return;
				}

				Option = new GlobaleOption(User, value);
			}
		}

		/// <summary>
		/// When the number box is emptied, the selection is cleared. Otherwise the option is looked
		/// up by the typed number text.
		/// </summary>
		protected override void PickerValidating()
		{
			if (tbNummer.Text == "")
			{
				Option = null;
				return;
			}

			Option = new GlobaleOption(User, tbNummer.Text);
		}

		/// <summary>
		/// Opens OptionenFormular2 pre-filled with the current number. OK adopts its Option and
		/// returns true. Any other result leaves the selection unchanged and returns false. The
		/// using block disposes the dialog either way.
		/// </summary>
		protected override bool Suchen()
		{
			using (OptionenFormular2 of = new OptionenFormular2(User, true, this.tbNummer.Text))
			{
				if (of.ShowDialog(this) == DialogResult.OK)
				{
					Option = of.Option;
					return true;
				}
			}

			return false;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components owns designer-created components, so disposing it releases them along
			// with the control.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            ((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
            this.SuspendLayout();
            // 
            // OptionenPicker
            // 
            this.Name = "OptionenPicker";
            ((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion
	}

	public class OptionenSuchPanel2 : WindowsControlLibrary.SuchPanel
	{

        /// <summary>
        /// Translated once when the type is initialised. SucheBeginnen compares the combo text
        /// against these same strings, so combo items and comparisons must come from these fields.
        /// </summary>
        private static readonly string AlleFelder = WindowsControlLibrary.Globalization.Sprachtools.Translate("Alle Felder");
        private static readonly string Bezeichnung = WindowsControlLibrary.Globalization.Sprachtools.Translate("Bezeichnung");
        private static readonly string Hersteller = WindowsControlLibrary.Globalization.Sprachtools.Translate("Hersteller");
        private static readonly string Nummer = WindowsControlLibrary.Globalization.Sprachtools.Translate("Nummer");
        private static readonly string Warengruppe = WindowsControlLibrary.Globalization.Sprachtools.Translate("Artikelkategorie");

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.GroupBox gbSuche;
		private WindowsControlLibrary.FocusableGroupBox gbOptionen;
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbSuchText;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvOptionen;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobSuchfelder;
		private System.Windows.Forms.ColumnHeader chNummer;
		private System.Windows.Forms.ColumnHeader chBezeichnung;
		private System.Windows.Forms.ColumnHeader chHersteller;
		private System.Windows.Forms.ColumnHeader chWarengruppe;
        private System.Windows.Forms.Timer suchVerzögerungsTimer;
        private WaWi.Geschäftspartner.LieferantenPicker ucHersteller;
        private WindowsControlLibrary.BaseControls.ZephirLabel label2;


		#region Konstruktor, 

		/// <summary>
		/// Initializes a new instance of the OptionenSuchPanel2 class.
		/// </summary>
		public OptionenSuchPanel2()
		{
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();
            // Without a logged-in user (for example in the designer), Init is skipped. No event
            // handlers are then wired, and the timer keeps its designer interval.
            if (WindowsControlLibrary.Benutzerverwaltung.User.Current != null)
            {
                Init();
            }

            
		}

        #endregion

        public override WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView ActiveListView
        {
            get { return lvOptionen; }
        }

        /// <summary>
        /// Write-only. SucheBeginnen queries through dbConn, so this must be set before the first
        /// search.
        /// </summary>
        public DatabaseLibrary.DB_Connection DataBase
        {
            set { dbConn = value; }
        }

        public WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView OptionenListView
        {
            get { return this.lvOptionen; }
        }

        private void Init()
        {
            user = WindowsControlLibrary.Benutzerverwaltung.User.Current;
            // Timer.Interval is in milliseconds, so the profile value is the delay between typing
            // and searching.
            suchVerzögerungsTimer.Interval = user.Profile.Suchverzögerung;
            // Suchfelder initialisieren
            this.cobSuchfelder.Items.Clear();
            this.cobSuchfelder.Items.Add(AlleFelder);
            this.cobSuchfelder.Items.Add(Bezeichnung);
            this.cobSuchfelder.Items.Add(Nummer);
            this.cobSuchfelder.Items.Add(Hersteller);
            this.cobSuchfelder.Items.Add(Warengruppe);
            // This is set before the SelectedIndexChanged handler is attached below, so
            // initialisation does not trigger a search.
            this.cobSuchfelder.SelectedIndex = 0;
            tbSuchText.TextChanged += new System.EventHandler(tbSuchText_TextChanged);
            suchVerzögerungsTimer.Tick += new System.EventHandler(suchVerzögerungsTimer_Tick);

            ucHersteller.ContentChanged += new System.EventHandler(ucHersteller_ContentChanged);
            cobSuchfelder.SelectedIndexChanged += new System.EventHandler(cobSuchfelder_SelectedIndexChanged);
        }

        /// <summary>
        /// Clears the previous selection first, so only LVI ends up selected. LVI is expected to
        /// belong to lvOptionen.
        /// </summary>
        public void SelectItem(System.Windows.Forms.ListViewItem LVI)
        {
            lvOptionen.SelectedItems.Clear();
            LVI.Selected = true;
        }

        public override void SucheBeginnen()
        {
            SucheBeginnen(this.tbSuchText.Text, this.cobSuchfelder.Text);
        }
        #region SucheBeginnen(string Search, string SearchLocation)
        /// <summary>
        /// Fills "SELECT {0} FROM {1} WHERE {2}" with columns, joins and a condition. Example:
        /// field "Nummer" with text "A1" builds the condition from GetSuchString over go.aNummer
        /// only. An unrecognised field text yields " 1=1", which matches every row. A chosen
        /// manufacturer is then appended with AND.
        /// </summary>
        private void SucheBeginnen(string Search, string SearchLocation)
        {
            if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
            {
                return;
            }

            string db_query = "SELECT {0} FROM {1} WHERE {2}";

           // Both joined tables have aBez, so the aliases OptBez and KatBez keep them apart. They
           // are read back by those names below.
           string dbSpalten = "go.OptionenID,go.aBez AS OptBez,go.aNummer,k.aFirm1,kat.aBez AS KatBez";

            // LEFT JOINs keep options that have no manufacturer or category in the result.
            string dbTabellen = "GlobaleOptionen go LEFT JOIN Kunden k ON go.HerstellerID=k.KundenID LEFT JOIN Kategorien kat ON go.WarengruppeID=kat.KategorienID";

            string dbWerte = "";

            if (SearchLocation == AlleFelder)
            {
                dbWerte += WindowsControlLibrary.SucheToolkit
                    .GetSuchString(
                    new string[] { "go.aNummer", "go.aBez", "kat.aBez", "k.aFirm1" },
                    Search);
            }
            else if (SearchLocation == Nummer)
            {
                dbWerte += WindowsControlLibrary.SucheToolkit
                    .GetSuchString(
                    new string[] { "go.aNummer" },
                    Search);
            }
            else if (SearchLocation == Bezeichnung)
            {
                dbWerte += WindowsControlLibrary.SucheToolkit
                    .GetSuchString(
                    new string[] { "go.aBez" },
                    Search);
            }
            else if (SearchLocation == Hersteller)
            {
                dbWerte += WindowsControlLibrary.SucheToolkit
                    .GetSuchString(
                    new string[] { "k.aFirm1" },
                    Search);
            }
            else if (SearchLocation == Warengruppe)
            {
                dbWerte += WindowsControlLibrary.SucheToolkit
                    .GetSuchString(
                    new string[] { "kat.aBez" },
                    Search);
            }
            else
            {
                dbWerte += " 1=1";
            }

            if (ucHersteller.Lieferant != null)
            {
                // The manufacturer ID is appended as an integer, which narrows any of the text
                // conditions above.
                dbWerte += " AND go.HerstellerID=" + ucHersteller.LieferantID.ToString();
            }


            lvOptionen.Items.Clear();

            // Rows are collected first and added in one AddRange between BeginUpdate and
            // EndUpdate, so the list redraws once rather than per row.
            System.Collections.Generic.List<System.Windows.Forms.ListViewItem> lvis = new System.Collections.Generic.List<System.Windows.Forms.ListViewItem>();

            using (IDataReaderEx rd = dbConn.getResultReaderEx(string.Format(
                db_query, dbSpalten, dbTabellen, dbWerte)))
            {
                // The user's language code is read once per search and used to resolve each
                // category name.
                WindowsControlLibrary.Globalization.ISOcode isoCode = WindowsControlLibrary.Benutzerverwaltung.User.Current.ISO639_2B;
                while (rd.Read())
                {
                    // The item is sized to the column count, so every SubItems index exists. Cells
                    // are addressed by each header's Index in the Columns collection, which stays
                    // fixed when the user reorders columns on screen.
                    ListViewItem lvi = new ListViewItem(new string[this.lvOptionen.Columns.Count]);
                    lvi.SubItems[chNummer.Index].Text = rd.GetString("aNummer");
                    lvi.SubItems[chBezeichnung.Index].Text = rd.GetString("OptBez");
                    lvi.SubItems[chHersteller.Index].Text = rd.GetString("aFirm1");
                    // The stored category text is passed through ZJson with the user's ISO 639-2B
                    // code to get the string that is shown.
                    lvi.SubItems[chWarengruppe.Index].Text = new DatabaseLibrary.JSON.ZJson(isoCode, rd.GetString("KatBez")).GetString();
                    // Tag carries the OptionenID as an int, so callers can load the selected
                    // option from the row.
                    lvi.Tag = rd.GetInt32("OptionenID");

                    lvis.Add(lvi);
                }
            }

            this.lvOptionen.BeginUpdate();
            this.lvOptionen.Items.AddRange(lvis.ToArray());
            this.lvOptionen.EndUpdate();
        }
        #endregion

        public override void SuchfeldFokussieren()
        {
            tbSuchText.Focus();
        }

        /// <summary>
        /// Refreshes the first selected row from an edited option without querying again. With no
        /// selection nothing happens. A missing manufacturer shows empty. A WarengruppeID of 0, or
        /// one equal to the ArtikelKategorien type value, shows empty. Otherwise the Kategorie is
        /// loaded for its name.
        /// </summary>
        public void UpdateSelectedLVI(GlobaleOption GB)
        {
            if (lvOptionen.SelectedItems.Count > 0)
            {
                ListViewItem lvi = lvOptionen.SelectedItems[0];
                lvi.SubItems[chNummer.Index].Text = GB.Nummer.Nummer;
                lvi.SubItems[chBezeichnung.Index].Text = GB.Bezeichnung;
                lvi.SubItems[chHersteller.Index].Text = GB.Hersteller == null ? string.Empty : GB.Hersteller.FirmBez1;
                lvi.SubItems[chWarengruppe.Index].Text = GB.WarengruppeID == 0 || GB.WarengruppeID == (int)WindowsControlLibrary.KategorienControls.KategorienTyp.ArtikelKategorien ?
                    "" :
                    new WindowsControlLibrary.KategorienControls.Kategorie(this.user, GB.WarengruppeID).Bezeichnung;
            }
        }

        #region VorauswahlSetzen(string Search)
        /// <summary>
        /// Null or empty becomes "*". Setting Text raises TextChanged, so once Init has wired it,
        /// the search runs after the timer delay.
        /// </summary>
        public void VorauswahlSetzen(string Search)
        {
            tbSuchText.Text = (string.IsNullOrEmpty(Search) ? "*" : Search);
        }
        #endregion

        #region cobSuchfelder_SelectedIndexChanged
        /// <summary>
        /// Searches immediately and stops any pending timer, so the same search does not run a
        /// second time when it ticks.
        /// </summary>
        private void cobSuchfelder_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.suchVerzögerungsTimer.Enabled)
            {
                this.suchVerzögerungsTimer.Stop();
            }
            this.SucheBeginnen();
        }
        #endregion

        #region suchVerzögerungsTimer_Tick
        /// <summary>
        /// Stopping first makes the timer one-shot. It only runs again when the next keystroke
        /// starts it.
        /// </summary>
        private void suchVerzögerungsTimer_Tick(object sender, System.EventArgs e)
        {
            this.suchVerzögerungsTimer.Stop();
            this.SucheBeginnen();
        }
        #endregion

        #region tbSuchText_TextChanged
        /// <summary>
        /// A running timer is not restarted, so the search fires one interval after the first
        /// keystroke, not the last. Example with 500 ms: keys at 0 and 300 ms search at 500 with
        /// both characters. A key at 600 starts the timer again, and that search follows at 1100.
        /// </summary>
        private void tbSuchText_TextChanged(object sender, System.EventArgs e)
        {
            if (!this.suchVerzögerungsTimer.Enabled)
            {
                this.suchVerzögerungsTimer.Start();
            }
        }
        #endregion

        #region ucHersteller_ContentChanged
        /// <summary>
        /// A manufacturer change searches immediately and drops any pending delayed search.
        /// </summary>
        private void ucHersteller_ContentChanged(object sender, System.EventArgs e)
        {
            if (this.suchVerzögerungsTimer.Enabled)
            {
                this.suchVerzögerungsTimer.Stop();
            }
            this.SucheBeginnen();
        }
        #endregion


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			// components owns suchVerzögerungsTimer, so disposing it stops and releases the timer
			// together with the panel.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.gbSuche = new System.Windows.Forms.GroupBox();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucHersteller = new WaWi.Geschäftspartner.LieferantenPicker();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbSuchText = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.cobSuchfelder = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.gbOptionen = new WindowsControlLibrary.FocusableGroupBox();
            this.lvOptionen = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chNummer = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chHersteller = new System.Windows.Forms.ColumnHeader();
            this.chWarengruppe = new System.Windows.Forms.ColumnHeader();
            this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(this.components);
            this.gbSuche.SuspendLayout();
            this.gbOptionen.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbSuche
            // 
            this.gbSuche.Controls.Add(this.label2);
            this.gbSuche.Controls.Add(this.ucHersteller);
            this.gbSuche.Controls.Add(this.label1);
            this.gbSuche.Controls.Add(this.tbSuchText);
            this.gbSuche.Controls.Add(this.cobSuchfelder);
            this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbSuche.Location = new System.Drawing.Point(0, 0);
            this.gbSuche.Name = "gbSuche";
            this.gbSuche.Size = new System.Drawing.Size(376, 96);
            this.gbSuche.TabIndex = 0;
            this.gbSuche.TabStop = false;
            this.gbSuche.Text = "Suche";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 64);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(72, 23);
            this.label2.TabIndex = 3;
            this.label2.Text = "Hersteller";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucHersteller
            // 
            this.ucHersteller.Location = new System.Drawing.Point(88, 64);
            this.ucHersteller.InStaffelpreiseRabatte = false;
            this.ucHersteller.Name = "ucHersteller";
            this.ucHersteller.Size = new System.Drawing.Size(280, 21);
            this.ucHersteller.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "Suchbegriffe";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbSuchText
            // 
            this.tbSuchText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
            this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuchText.Location = new System.Drawing.Point(88, 32);
            this.tbSuchText.MaxLength = 32767;
            this.tbSuchText.Name = "tbSuchText";
            this.tbSuchText.Size = new System.Drawing.Size(168, 21);
            this.tbSuchText.TabIndex = 0;
            // 
            // cobSuchfelder
            // 
            this.cobSuchfelder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cobSuchfelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSuchfelder.Location = new System.Drawing.Point(264, 32);
            this.cobSuchfelder.Name = "cobSuchfelder";
            this.cobSuchfelder.SelectedID = 0;
            this.cobSuchfelder.Size = new System.Drawing.Size(104, 23);
            this.cobSuchfelder.TabIndex = 1;
            // 
            // gbOptionen
            // 
            this.gbOptionen.Controls.Add(this.lvOptionen);
            this.gbOptionen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbOptionen.ForeColor = System.Drawing.Color.Black;
            this.gbOptionen.Location = new System.Drawing.Point(0, 96);
            this.gbOptionen.Name = "gbOptionen";
            this.gbOptionen.Size = new System.Drawing.Size(376, 464);
            this.gbOptionen.TabIndex = 1;
            this.gbOptionen.TabStop = false;
            this.gbOptionen.Text = "Optionen";
            // 
            // lvOptionen
            // 
            this.lvOptionen.AllowColumnReorder = true;
            this.lvOptionen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lvOptionen.BackColor = System.Drawing.SystemColors.Window;
            this.lvOptionen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNummer,
            this.chBezeichnung,
            this.chHersteller,
            this.chWarengruppe});
            this.lvOptionen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvOptionen.FullRowSelect = true;
            this.lvOptionen.GridLines = true;
            this.lvOptionen.HideSelection = false;
            this.lvOptionen.Location = new System.Drawing.Point(8, 29);
            this.lvOptionen.Name = "lvOptionen";
            this.lvOptionen.Protected = false;
            this.lvOptionen.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.lvOptionen.RecoverConditions = new bool[] {
        false,
        false,
        false,
        false,
        false};
            this.lvOptionen.RecoverIndexes = new int[] {
        -1,
        -1};
            this.lvOptionen.RecoverText = "";
            this.lvOptionen.Size = new System.Drawing.Size(360, 427);
            this.lvOptionen.SpalteAnpassen = true;
            this.lvOptionen.SpaltenGeschützt = new int[] {
        0,
        0,
        0,
        0};
            this.lvOptionen.TabIndex = 0;
            this.lvOptionen.UseCompatibleStateImageBehavior = false;
            this.lvOptionen.View = System.Windows.Forms.View.Details;
            // 
            // chNummer
            // 
            this.chNummer.Text = "Nummer";
            this.chNummer.Width = 68;
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 120;
            // 
            // chHersteller
            // 
            this.chHersteller.Text = "Hersteller";
            this.chHersteller.Width = 74;
            // 
            // chWarengruppe
            // 
            this.chWarengruppe.Text = "Artikelkategorie";
            this.chWarengruppe.Width = 108;
            // 
            // OptionenSuchPanel2
            // 
            this.Controls.Add(this.gbOptionen);
            this.Controls.Add(this.gbSuche);
            this.Name = "OptionenSuchPanel2";
            this.Size = new System.Drawing.Size(376, 560);
            this.gbSuche.ResumeLayout(false);
            this.gbSuche.PerformLayout();
            this.gbOptionen.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
