/*
 * Shows a dialog in which the user picks the external supplier, or one of its price tiers, for an
 * outsourced service in a calculation. The constructor fills two lists from the passed discount
 * entries. One list has one row per supplier. The other has, for each supplier, a header row
 * followed by one row per tier with EK and PPS-unit prices. The "Staffelpreise auflisten" checkbox
 * decides which list is visible and, like the fixed-supplier checkbox, is stored per user. Callers
 * read the result through LieferantenZuordnung, FixerLieferant and PreiseEinzeln.
 */
using WaWi.Geschäftspartner;
using WaWi.Artikel.Rabatte;
using FenvitoTastenBelegung = WindowsControlLibrary.Misc.ZephirTastenBelegung;
using FenvitoKeyActions = WindowsControlLibrary.Misc.ZephirKeyActions;
namespace PPS.Planung.Technologien.Kalkulation2.Controls
{
	using WindowsControlLibrary.Misc;
	using System;
	using System.Drawing;
	using System.Collections;
	using System.Windows.Forms;
	using DatabaseLibrary;
	using WindowsControlLibrary.Globalization;
	using WindowsControlLibrary;
	using WindowsControlLibrary.Benutzerverwaltung;
    using ArtikelModul.Rabatte;
    using GeschäftspartnerModul;

	public class FremdleisterAuswahlDialog : WindowsControlLibrary.FenvitoDialog
	{
		private System.ComponentModel.IContainer components;
        private WindowsControlLibrary.FenvitoLabel fenvitoLabel1;
        private FenvitoLabel lFremdleistung;
        private FenvitoLabel fenvitoLabel2;
        private FenvitoCheckBox cbPreiseEinzeln;
        private FenvitoCheckBox cbFesterLieferant;
        private ColumnHeader chLieferant;
        private WindowsControlLibrary.BaseControls.FenvitoRadioListView rlvRabatte;
        private ColumnHeader chrLieferant;
        private ColumnHeader chrBezeichnung;
        private ColumnHeader chrMenge;
        private ColumnHeader chrMengePPSE;
        private ColumnHeader chrLieferzeit;
        private ColumnHeader chrBemerkung;
        private ColumnHeader chrVon;
        private ColumnHeader chrBis;
        private ColumnHeader chrPreisPro;
        private ColumnHeader chrPreis;
        private ColumnHeader chrPreisProPPSE;
        private WindowsControlLibrary.BaseControls.FenvitoRadioListView rlvLieferanten;
        /// <summary>
        /// Supplier ID to mark initially; InitLieferantenListBox compares it with each
        /// Lieferant.ID.
        /// </summary>
        int defaultLieferant;
        /// <summary>
        /// Numeric format string for prices, "n" followed by the decimal places from the settings,
        /// so two places give "n2".
        /// </summary>
        string curnks;
        /// <summary>
        /// Numeric format string for quantities and delivery times, built the same way from the
        /// quantity decimal places.
        /// </summary>
        string nks;
        /// <summary>
        /// Required quantity in PPS units; it is compared with each tier's threshold, converted to
        /// PPS units, to flag tiers that do not apply.
        /// </summary>
        decimal ppsMenge;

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

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.fenvitoLabel1 = new WindowsControlLibrary.FenvitoLabel();
            this.rlvLieferanten = new WindowsControlLibrary.BaseControls.FenvitoRadioListView();
            this.chLieferant = new System.Windows.Forms.ColumnHeader();
            this.lFremdleistung = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel2 = new WindowsControlLibrary.FenvitoLabel();
            this.cbPreiseEinzeln = new WindowsControlLibrary.FenvitoCheckBox();
            this.cbFesterLieferant = new WindowsControlLibrary.FenvitoCheckBox();
            this.rlvRabatte = new WindowsControlLibrary.BaseControls.FenvitoRadioListView();
            this.chrLieferant = new System.Windows.Forms.ColumnHeader();
            this.chrBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chrMenge = new System.Windows.Forms.ColumnHeader();
            this.chrMengePPSE = new System.Windows.Forms.ColumnHeader();
            this.chrPreis = new System.Windows.Forms.ColumnHeader();
            this.chrPreisPro = new System.Windows.Forms.ColumnHeader();
            this.chrPreisProPPSE = new System.Windows.Forms.ColumnHeader();
            this.chrLieferzeit = new System.Windows.Forms.ColumnHeader();
            this.chrBemerkung = new System.Windows.Forms.ColumnHeader();
            this.chrVon = new System.Windows.Forms.ColumnHeader();
            this.chrBis = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // fenvitoLabel1
            // 
            this.fenvitoLabel1.BackColor = System.Drawing.Color.White;
            this.fenvitoLabel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.fenvitoLabel1.Location = new System.Drawing.Point(0, 0);
            this.fenvitoLabel1.Name = "fenvitoLabel1";
            this.fenvitoLabel1.Size = new System.Drawing.Size(418, 58);
            this.fenvitoLabel1.TabIndex = 1007;
            this.fenvitoLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rlvLieferanten
            // 
            this.rlvLieferanten.AllowColumnReorder = true;
            this.rlvLieferanten.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rlvLieferanten.BackColor = System.Drawing.SystemColors.Window;
            this.rlvLieferanten.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chLieferant});
            this.rlvLieferanten.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rlvLieferanten.FullRowSelect = true;
            this.rlvLieferanten.GridLines = true;
            this.rlvLieferanten.HideSelection = false;
            this.rlvLieferanten.Location = new System.Drawing.Point(0, 58);
            this.rlvLieferanten.Name = "rlvLieferanten";
            this.rlvLieferanten.Protected = false;
            this.rlvLieferanten.Size = new System.Drawing.Size(418, 134);
            this.rlvLieferanten.TabIndex = 5;
            this.rlvLieferanten.UseCompatibleStateImageBehavior = false;
            this.rlvLieferanten.View = System.Windows.Forms.View.Details;
            // 
            // chLieferant
            // 
            this.chLieferant.Text = "Lieferant";
            this.chLieferant.Width = 406;
            // 
            // lFremdleistung
            // 
            this.lFremdleistung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lFremdleistung.BackColor = System.Drawing.Color.White;
            this.lFremdleistung.Location = new System.Drawing.Point(12, 33);
            this.lFremdleistung.Name = "lFremdleistung";
            this.lFremdleistung.Size = new System.Drawing.Size(491, 13);
            this.lFremdleistung.TabIndex = 1013;
            this.lFremdleistung.Text = "fenvitoLabel3";
            this.lFremdleistung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel2
            // 
            this.fenvitoLabel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fenvitoLabel2.AutoSize = true;
            this.fenvitoLabel2.BackColor = System.Drawing.Color.White;
            this.fenvitoLabel2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fenvitoLabel2.Location = new System.Drawing.Point(12, 9);
            this.fenvitoLabel2.Name = "fenvitoLabel2";
            this.fenvitoLabel2.Size = new System.Drawing.Size(243, 15);
            this.fenvitoLabel2.TabIndex = 1012;
            this.fenvitoLabel2.Text = "Lieferantenauswahl für die Fremdleistung";
            this.fenvitoLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbPreiseEinzeln
            // 
            this.cbPreiseEinzeln.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbPreiseEinzeln.Location = new System.Drawing.Point(4, 196);
            this.cbPreiseEinzeln.Name = "cbPreiseEinzeln";
            this.cbPreiseEinzeln.Size = new System.Drawing.Size(145, 19);
            this.cbPreiseEinzeln.TabIndex = 1017;
            this.cbPreiseEinzeln.Text = "Staffelpreise auflisten";
            this.cbPreiseEinzeln.UseVisualStyleBackColor = true;
            // 
            // cbFesterLieferant
            // 
            this.cbFesterLieferant.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbFesterLieferant.Checked = true;
            this.cbFesterLieferant.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbFesterLieferant.Location = new System.Drawing.Point(4, 216);
            this.cbFesterLieferant.Name = "cbFesterLieferant";
            this.cbFesterLieferant.Size = new System.Drawing.Size(412, 19);
            this.cbFesterLieferant.TabIndex = 1018;
            this.cbFesterLieferant.Text = "Diesen Lieferanten für den selben FL-Artikel in allen Staffeln verwenden";
            this.cbFesterLieferant.UseVisualStyleBackColor = true;
            // 
            // rlvRabatte
            // 
            this.rlvRabatte.AllowColumnReorder = true;
            this.rlvRabatte.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rlvRabatte.BackColor = System.Drawing.SystemColors.Window;
            this.rlvRabatte.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chrLieferant,
            this.chrBezeichnung,
            this.chrMenge,
            this.chrMengePPSE,
            this.chrPreis,
            this.chrPreisPro,
            this.chrPreisProPPSE,
            this.chrLieferzeit,
            this.chrBemerkung,
            this.chrVon,
            this.chrBis});
            this.rlvRabatte.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rlvRabatte.FullRowSelect = true;
            this.rlvRabatte.GridLines = true;
            this.rlvRabatte.HideSelection = false;
            this.rlvRabatte.Location = new System.Drawing.Point(0, 58);
            this.rlvRabatte.Name = "rlvRabatte";
            this.rlvRabatte.Protected = false;
            this.rlvRabatte.Size = new System.Drawing.Size(418, 134);
            this.rlvRabatte.TabIndex = 1016;
            this.rlvRabatte.UseCompatibleStateImageBehavior = false;
            this.rlvRabatte.View = System.Windows.Forms.View.Details;
            // 
            // chrLieferant
            // 
            this.chrLieferant.Text = "Lieferant";
            this.chrLieferant.Width = 120;
            // 
            // chrBezeichnung
            // 
            this.chrBezeichnung.Text = "Nr. und Bez.";
            this.chrBezeichnung.Width = 120;
            // 
            // chrMenge
            // 
            this.chrMenge.Text = "Menge in EK-Einh.";
            this.chrMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chrMenge.Width = 120;
            // 
            // chrMengePPSE
            // 
            this.chrMengePPSE.Text = "Menge in PPS-Einh.";
            this.chrMengePPSE.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chrMengePPSE.Width = 120;
            // 
            // chrPreis
            // 
            this.chrPreis.Text = "Preis EK";
            this.chrPreis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chrPreisPro
            // 
            this.chrPreisPro.Text = "Preis pro";
            this.chrPreisPro.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chrPreisPro.Width = 90;
            // 
            // chrPreisProPPSE
            // 
            this.chrPreisProPPSE.Text = "Preis pro PPS-Einh.";
            this.chrPreisProPPSE.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chrPreisProPPSE.Width = 120;
            // 
            // chrLieferzeit
            // 
            this.chrLieferzeit.Text = "Lieferzeit";
            this.chrLieferzeit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chrLieferzeit.Width = 80;
            // 
            // chrBemerkung
            // 
            this.chrBemerkung.Text = "Bemerkungen";
            this.chrBemerkung.Width = 150;
            // 
            // chrVon
            // 
            this.chrVon.Text = "gilt ab";
            this.chrVon.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chrVon.Width = 90;
            // 
            // chrBis
            // 
            this.chrBis.Text = "gilt bis";
            this.chrBis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chrBis.Width = 90;
            // 
            // FremdleisterAuswahlDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(418, 277);
            this.Controls.Add(this.rlvRabatte);
            this.Controls.Add(this.cbFesterLieferant);
            this.Controls.Add(this.cbPreiseEinzeln);
            this.Controls.Add(this.lFremdleistung);
            this.Controls.Add(this.fenvitoLabel2);
            this.Controls.Add(this.rlvLieferanten);
            this.Controls.Add(this.fenvitoLabel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Name = "FremdleisterAuswahlDialog";
            this.Text = "FL - Anbieter für Kalkulation wählen...";
            this.Controls.SetChildIndex(this.fenvitoLabel1, 0);
            this.Controls.SetChildIndex(this.rlvLieferanten, 0);
            this.Controls.SetChildIndex(this.fenvitoLabel2, 0);
            this.Controls.SetChildIndex(this.lFremdleistung, 0);
            this.Controls.SetChildIndex(this.cbPreiseEinzeln, 0);
            this.Controls.SetChildIndex(this.cbFesterLieferant, 0);
            this.Controls.SetChildIndex(this.rlvRabatte, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

        public FremdleisterAuswahlDialog(ArrayList rabatte, string caption, string text, int defaultLieferantID, decimal ppsMenge)
            : base()			
		{			
			InitializeComponent();

            // Without a current user the dialog stays empty: no settings, lists or texts are
            // loaded, because everything below reads user settings.
            if (User.Current == null)
                return;

            this.curnks = "n" + WindowsControlLibrary.FenvitoEinrichtung.FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS;
            this.nks = "n" + WindowsControlLibrary.FenvitoEinrichtung.FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS;
            this.ppsMenge = ppsMenge;

            // The types are stored by column position, so each header's Index places its type, and
            // the array must be as long as the column count.
            FenvitoColumnTypes[] types = new FenvitoColumnTypes[this.rlvRabatte.Columns.Count];
            types[this.chrLieferant.Index] = FenvitoColumnTypes.String;
            types[this.chrBezeichnung.Index] = FenvitoColumnTypes.String;
            types[this.chrMenge.Index] = FenvitoColumnTypes.Double;
            types[this.chrMengePPSE.Index] = FenvitoColumnTypes.Double;
            types[this.chrPreisPro.Index] = FenvitoColumnTypes.Double;
            types[this.chrPreis.Index] = FenvitoColumnTypes.Double;
            types[this.chrPreisProPPSE.Index] = FenvitoColumnTypes.Double;
            types[this.chrLieferzeit.Index] = FenvitoColumnTypes.Integer;
            types[this.chrBis.Index] = FenvitoColumnTypes.Date;
            types[this.chrVon.Index] = FenvitoColumnTypes.Date;
            types[this.chrBemerkung.Index] = FenvitoColumnTypes.String;
            this.rlvRabatte.SetColumnTypes(types);

            // These values are set before the CheckedChanged handlers are attached, so loading the
            // stored settings neither writes them back nor toggles visibility a second time.
            this.cbPreiseEinzeln.Checked = PreiseEinzelnChecked;
            this.cbFesterLieferant.Text = this.cbPreiseEinzeln.Checked ? Sprachtools.Translate("Diesen Preis für den selben FL-Artikel in allen Staffeln verwenden") : Sprachtools.Translate("Diesen Lieferanten für den selben FL-Artikel in allen Staffeln verwenden");
            // Both lists have the same location and size, so exactly one is visible at a time.
            if (this.cbPreiseEinzeln.Checked)
                this.rlvLieferanten.Visible = false;
            else
                this.rlvRabatte.Visible = false;
            this.cbFesterLieferant.Checked = User.Current.GetBoolValue(this.GetType(), "FesterLieferant", true);
            this.cbPreiseEinzeln.CheckedChanged += new EventHandler(cbPreiseEinzeln_CheckedChanged);
            this.cbFesterLieferant.CheckedChanged += new EventHandler(cbFesterLieferant_CheckedChanged);

            this.defaultLieferant = defaultLieferantID;
			// Must run after defaultLieferant is set, because the initial mark depends on it.
			this.InitLieferantenListBox(rabatte);

            this.Text = caption;
			// For example, ppsMenge 1500 appears as "Menge: 1,500 ST", using the group separator
			// of the current culture.
			this.Fremdleistung = text + "  Menge: " + ppsMenge.ToString("n0") + " ST";
		}

        public bool FixerLieferant { get { return this.cbFesterLieferant.Checked; } }
        public bool PreiseEinzeln { get { return this.cbPreiseEinzeln.Checked; } }
        /// <summary>
        /// In tier mode this returns the Tag of the marked tier row, which is either a supplier
        /// header's assignment built with zeros or a specific tier's assignment. Otherwise it
        /// builds a new assignment holding only the marked supplier's ID.
        /// </summary>
        public LieferantenZuordnung LieferantenZuordnung
        {
            get
            {
                LieferantenZuordnung lz = new LieferantenZuordnung();
                if (this.cbPreiseEinzeln.Checked)
                {
                    // A marked row without a Tag yields an empty assignment.
                    if (this.rlvRabatte.GetMarkedItem().Tag == null) return lz;
                    return (LieferantenZuordnung)this.rlvRabatte.GetMarkedItem().Tag;
                }
                else
                {
                    lz.LieferantID = ((Lieferant)this.rlvLieferanten.GetMarkedItem().Tag).ID;
                }                
                return lz;
            }
        }


        /// <summary>
        /// The value is stored per user under the dialog type; the instance handler writes the same
        /// key through GetType().
        /// </summary>
        public static bool PreiseEinzelnChecked
        {
            get { return User.Current.GetBoolValue(typeof(FremdleisterAuswahlDialog), "PreiseEinzeln", false); }
            set { User.Current.SetBoolValue(typeof(FremdleisterAuswahlDialog), "PreiseEinzeln", value); }
        }

		/// <summary>
		/// Fills both lists in one pass over rabatte and skips entries that have no supplier or
		/// whose supplier has Auftragssperre set. The first entry of each supplier adds a header
		/// row to rlvRabatte and a row to rlvLieferanten. Every accepted entry adds one tier row.
		/// </summary>
		private void InitLieferantenListBox(ArrayList rabatte)
		{
			bool vorhandenerLieferant = false;
			bool defaultZugewiesen = false;
			ListViewItem lastEinkaufsLI = null;
            // Currency of the Mandant, in which the price per PPS unit is shown.
            string cur = User.Current.Mandant.Währung.WKZ;


            foreach (Rabatt einkaufsrabatt in rabatte)
			{
				vorhandenerLieferant = false;
                if (einkaufsrabatt.Lieferant != null && !einkaufsrabatt.Lieferant.Auftragssperre)
				{
					// Duplicate suppliers are found by ID among the rows already in the supplier
					// list. A new supplier's row is added at the end of the same iteration, so
					// later entries of that supplier find it.
					foreach (ListViewItem li in this.rlvLieferanten.Items)
					{
                        if (((Lieferant)li.Tag).ID == einkaufsrabatt.Lieferant.ID)
						{
							vorhandenerLieferant = true;
							break;
						}
					}
					if (!vorhandenerLieferant)
					{						
                        // Header row for the supplier, placed before its first tier. It is sized
                        // to the column count so every subitem index exists.
                        lastEinkaufsLI = new ListViewItem(new string[this.rlvRabatte.Columns.Count]);
                        lastEinkaufsLI.SubItems[this.chrLieferant.Index].Text = einkaufsrabatt.Lieferant.FirmBez1;
                        lastEinkaufsLI.SubItems[this.chrBemerkung.Index].Text = Sprachtools.Translate("Staffel automatisch wählen");
                        lastEinkaufsLI.SubItems[this.chrMenge.Index].Text = Sprachtools.Translate("automatisch");
                        lastEinkaufsLI.Tag = new LieferantenZuordnung(einkaufsrabatt.Lieferant.ID, 0, 0);
                        lastEinkaufsLI.ImageIndex = 0;
                        lastEinkaufsLI.BackColor = FenvitoColors.ProtectedBackColor;
                        this.rlvRabatte.Items.Add(lastEinkaufsLI);
                    }
                    ArtikelfaktorenInfo info = einkaufsrabatt.ArtikelfaktorenInfo(false);
                    // A catalog article (KatalogartikelID not 0) uses the catalog price unit and
                    // factors; otherwise the master data values are used.
                    decimal pPreisProEinheitEm = (info.KatalogartikelID == 0) ? info.PreisProEkStamm : info.PreisProKat;
                    // Converts EK units to PPS units: the EK-to-VK factor times the VK-to-PPS
                    // factor.
                    decimal faktorEkProPPSE = (info.KatalogartikelID == 0) ? info.FaktorEkZuVkStammZurBerechnung * info.FaktorVkZuPPS : info.FaktorEkZuVkKatZurBerechnung * info.FaktorVkZuPPS;
                    decimal kursEinkauf = info.WährungKat.Kurs;
                    string curEinkauf = info.WährungKat.WKZ;

                    ListViewItem li2 = new ListViewItem(new string[this.rlvRabatte.Columns.Count]);
                    li2.SubItems[this.chrLieferant.Index].Text = einkaufsrabatt.Lieferant.FirmBez1;
                    li2.SubItems[this.chrBezeichnung.Index].Text = info.NummerUndBezeichnung;
                    li2.SubItems[this.chrPreis.Index].Text = einkaufsrabatt.Preisliste[0].ToString(this.curnks) + " " + curEinkauf;
                    // Converts the first list price into the Mandant currency per PPS unit as
                    // price / (price unit × EK-to-PPS factor × rate). For example, 100 per 1 EK
                    // unit with factor 10 and rate 1 gives 10 per PPS unit.
                    li2.SubItems[this.chrPreisProPPSE.Index].Text = (einkaufsrabatt.Preisliste[0] / (pPreisProEinheitEm * faktorEkProPPSE * kursEinkauf)).ToString(this.curnks) + " " + cur;
                    li2.SubItems[this.chrPreisPro.Index].Text = einkaufsrabatt.MengeProPreis.ToString(this.nks);
                    li2.SubItems[this.chrMenge.Index].Text = Rabatt.MengeFormat(einkaufsrabatt.Menge, einkaufsrabatt.RabattTyp) + " " + einkaufsrabatt.Einheit; 
                    li2.SubItems[this.chrMengePPSE.Index].Text = Rabatt.MengeFormat(einkaufsrabatt.Menge * faktorEkProPPSE, einkaufsrabatt.RabattTyp) + " " + info.EinheitPPS.MatchCode;
                    li2.SubItems[this.chrBemerkung.Index].Text = einkaufsrabatt.Bemerkung;	
                    li2.SubItems[this.chrLieferzeit.Index].Text = einkaufsrabatt.Lieferzeit.ToString(this.nks);
                    li2.ImageIndex = 0;
                    // Yellow marks a tier that the required quantity does not meet: a
                    // from-quantity tier above ppsMenge, or an up-to tier below it. For example, a
                    // tier from 50 EK units with factor 2 starts at 100 PPS units, so ppsMenge 80
                    // turns the row yellow. Such rows get an assignment without tier type and
                    // quantity.
                    if ((einkaufsrabatt.RabattTypMengeAb && ppsMenge < einkaufsrabatt.Menge * faktorEkProPPSE)
                        || (!einkaufsrabatt.RabattTypMengeAb && ppsMenge > einkaufsrabatt.Menge * faktorEkProPPSE))
                    {
                        li2.BackColor = Color.Yellow;
                        li2.Tag = new LieferantenZuordnung(einkaufsrabatt.Lieferant.ID, 0, einkaufsrabatt.ID);
                    }
                    else
                        li2.Tag = new LieferantenZuordnung(einkaufsrabatt.Lieferant.ID, 0, einkaufsrabatt.ID, einkaufsrabatt.RabattTypMengeAb, einkaufsrabatt.Menge);
                    // Only dates after year 1 are shown. A start date in the future or an end date
                    // in the past turns the row red, which overrides yellow but leaves the Tag
                    // unchanged.
                    if (einkaufsrabatt.DateVon != null)
                        if (einkaufsrabatt.DateVon.Date.Year > 1)
                        {
                            li2.SubItems[this.chrVon.Index].Text = einkaufsrabatt.DateVon.Date.ToShortDateString();
                            if (einkaufsrabatt.DateVon.Date > DateTime.Now.Date)
                                li2.BackColor = Color.Red;
                        }
                    if (einkaufsrabatt.DateBis != null)
                        if (einkaufsrabatt.DateBis.Date.Year > 1)
                        {
                            li2.SubItems[this.chrBis.Index].Text = einkaufsrabatt.DateBis.Date.ToShortDateString();
                            if (einkaufsrabatt.DateBis.Date < DateTime.Now.Date)
                                li2.BackColor = Color.Red;
                        }
                    this.rlvRabatte.Items.Add(li2);
					// Here lastEinkaufsLI is the header created earlier in this iteration, so the
					// header and the supplier row share the default mark. Only the first supplier
					// matching defaultLieferant is marked.
					if (!vorhandenerLieferant)
					{						
                        ListViewItem li = new ListViewItem(new string[this.rlvLieferanten.Columns.Count]);
                        li.SubItems[this.chLieferant.Index].Text = einkaufsrabatt.Lieferantenbezeichnung;
                        li.Tag = einkaufsrabatt.Lieferant;
                        if (einkaufsrabatt.Lieferant.ID == this.defaultLieferant && !defaultZugewiesen)
                        {
                            li.ImageIndex = 1;
                            lastEinkaufsLI.ImageIndex = 1;
                            defaultZugewiesen = true;
                        }
                        else
                        {
                            li.ImageIndex = 0;
                            lastEinkaufsLI.ImageIndex = 0;
                        }
                        this.rlvLieferanten.Items.Add(li);
					}
				}
			}
			// If no default was found, the first row of each list is marked. In rlvRabatte that
			// row is always a header, because the first accepted entry adds its header before its
			// tier.
			if (this.rlvLieferanten.Items.Count != 0 && !defaultZugewiesen) this.rlvLieferanten.Items[0].ImageIndex = 1;			
            if (this.rlvRabatte.Items.Count != 0 && !defaultZugewiesen) this.rlvRabatte.Items[0].ImageIndex = 1;			
            // One initial step plus one step per unmarked row ahead of the first marked row moves
            // the selection onto that row. For example, a mark at row 2 takes three steps.
            this.rlvLieferanten.SelectNextItem();
			foreach (ListViewItem li in this.rlvLieferanten.Items)
			{
				if (li.ImageIndex != 0) break;
				this.rlvLieferanten.SelectNextItem();
			}
			
			this.rlvRabatte.SelectNextItem();
			foreach (ListViewItem li in this.rlvRabatte.Items)
			{
				if (li.ImageIndex != 0) break;
				this.rlvRabatte.SelectNextItem();
			}
            // Sorting runs last, after all rows and the selection are set.
            this.rlvRabatte.SortBy();
        }

		/// <summary>
		/// Handles the OK key and keyboard navigation in the supplier list, moving the radio mark
		/// along with the selection. Keys pressed in other controls fall through to the base class.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData) 
		{
			if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.OKSpeichern))
			{
				// Focus moves to the OK button before the click.
				this.OkButton.Focus();
				this.OkButton.PerformClick();
				return true; 
			}	
			if (keyData == Keys.Space || keyData == Keys.Down)
			{
				if (this.rlvLieferanten.Focused)
				{
					// If the selection cannot advance, it steps back once per row to wrap around
					// to the top.
					if (!this.rlvLieferanten.SelectNextItem())
					{
						for (int i = 0; i <= this.rlvLieferanten.Items.Count - 1; i ++)
						{
							this.rlvLieferanten.SelectPrevItem();
						}
					}
					// Exactly the selected row ends up marked, and returning true stops any
					// further handling of the key.
					foreach (ListViewItem li in this.rlvLieferanten.Items)
					{
						li.ImageIndex = 0;
					}
					if (this.rlvLieferanten.SelectedItems.Count > 0)
						this.rlvLieferanten.SelectedItems[0].ImageIndex = 1;
					return true;
				}
			}
			if (keyData == Keys.Up)
			{
                if (this.rlvLieferanten.Focused)
				{
					// Up does not wrap around at the first row.
					this.rlvLieferanten.SelectPrevItem();
					foreach (ListViewItem li in this.rlvLieferanten.Items)
					{
						li.ImageIndex = 0;
					}
					if (this.rlvLieferanten.SelectedItems.Count > 0)
						this.rlvLieferanten.SelectedItems[0].ImageIndex = 1;
					return true;
				}
			}
			return base.ProcessCmdKey (ref msg, keyData);
		}

        /// <summary>
        /// Switches the fixed-option label between price and supplier wording, stores the choice
        /// and shows the matching list. The hidden list keeps its marks.
        /// </summary>
        private void cbPreiseEinzeln_CheckedChanged(object sender, System.EventArgs e)
        {
            this.cbFesterLieferant.Text = this.cbPreiseEinzeln.Checked ? Sprachtools.Translate("Diesen Preis für den selben FL-Artikel in allen Staffeln verwenden") : Sprachtools.Translate("Diesen Lieferanten für den selben FL-Artikel in allen Staffeln verwenden");
            User.Current.SetBoolValue(this.GetType(), "PreiseEinzeln", this.cbPreiseEinzeln.Checked);
            this.rlvLieferanten.Visible = !this.cbPreiseEinzeln.Checked;
            this.rlvRabatte.Visible = this.cbPreiseEinzeln.Checked;
        }
        /// <summary>
        /// Stores the fixed-supplier choice per user; the constructor reads it back with true as
        /// the default.
        /// </summary>
        private void cbFesterLieferant_CheckedChanged(object sender, System.EventArgs e)
        {
            User.Current.SetBoolValue(this.GetType(), "FesterLieferant", this.cbFesterLieferant.Checked);
        }

		/// <summary>
		/// Text of the header label that names the service and the quantity.
		/// </summary>
		public string Fremdleistung
		{
            get { return this.lFremdleistung.Text; }
            set { this.lFremdleistung.Text = value; }
        }
	}
}
