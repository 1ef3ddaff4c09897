/*
 * Two WinForms dialogs. The first keeps a quantity, a position price and a percentage in
 * proportion: when the user leaves one box, that value is clamped to its maximum and the other two
 * are recomputed from it. Its limits come from the constructor and from PostInit. The second lists
 * supplier-catalog entries with checkboxes and a unit-conversion text for each. On an OK close it
 * copies the checked entries into an array, which callers read together with the new-tiers
 * checkbox.
 */
namespace BelegeModul
{
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
	using System;
	using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
	using System.Drawing;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Windows.Forms;

	using WindowsControlLibrary.Globalization;

	using WindowsControlLibrary;

	public class ÜberführungsMengeDlg : ZephirBaseDialog
	{
		private System.ComponentModel.IContainer components;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox dtbPosMenge;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox dtbPosMengePrz;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox dtbPosPreis;
		private WindowsControlLibrary.BaseControls.ZephirLabel label14;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel2;
		private System.Windows.Forms.Button btOK;
		private System.Windows.Forms.Button btCancel;
		private WindowsControlLibrary.BaseControls.ZephirLabel lbMaxPreis;
		private WindowsControlLibrary.BaseControls.ZephirLabel lbMaxProzent;
		private WindowsControlLibrary.BaseControls.ZephirLabel lbMaxMenge;

		// Eingabewerte
		private decimal preis;
		/// <summary>
		/// Upper bound for the quantity box; when it is 0, the quantity and price handlers skip all
		/// recalculation.
		/// </summary>
		private decimal maxMenge;
		/// <summary>
		/// Set only in PostInit as preis * maxMenge, so it stays 0 before that call. While it is 0,
		/// the price handler does nothing and the percentage handler sets the price to 0.
		/// </summary>
		private decimal maxPreis;
		private decimal maxProzent;
		/// <summary>
		/// These four public fields are read only by PostInit to fill the limit labels, so callers
		/// assign them before calling PostInit.
		/// </summary>
		public decimal PosMenge = 0;
		public decimal PosPreis = 0;
		public string PosEinheit = "";
		public string PosWährung = "";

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

		#region Windows Form Designer generated code
		// Initialisierung der Windows-Designer
		private void InitializeComponent()
		{
			this.dtbPosMenge = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.dtbPosMengePrz = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.dtbPosPreis = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label14 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.btOK = new System.Windows.Forms.Button();
			this.btCancel = new System.Windows.Forms.Button();
			this.lbMaxPreis = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.lbMaxProzent = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.lbMaxMenge = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.SuspendLayout();
			// 
			// dtbPosMenge
			// 
			this.dtbPosMenge.BackColor = System.Drawing.SystemColors.Window;
			this.dtbPosMenge.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbPosMenge.Location = new System.Drawing.Point(108, 12);
			this.dtbPosMenge.MaxValue = new decimal(new int[] {
																  -727379969,
																  232,
																  0,
																  0});
			this.dtbPosMenge.MinValue = new decimal(new int[] {
																  -727379969,
																  232,
																  0,
																  -2147483648});
			this.dtbPosMenge.Name = "dtbPosMenge";
			this.dtbPosMenge.Size = new System.Drawing.Size(100, 21);
			this.dtbPosMenge.TabIndex = 7;
			this.dtbPosMenge.Value = new decimal(new int[] {
															   0,
															   0,
															   0,
															   131072});
			this.dtbPosMenge.Validated += new System.EventHandler(this.dtbPosMenge_Validated);
			// 
			// dtbPosMengePrz
			// 
			this.dtbPosMengePrz.BackColor = System.Drawing.SystemColors.Window;
			this.dtbPosMengePrz.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbPosMengePrz.Location = new System.Drawing.Point(109, 72);
			this.dtbPosMengePrz.MaxValue = new decimal(new int[] {
																	 -727379969,
																	 232,
																	 0,
																	 0});
			this.dtbPosMengePrz.MinValue = new decimal(new int[] {
																	 -727379969,
																	 232,
																	 0,
																	 -2147483648});
			this.dtbPosMengePrz.Name = "dtbPosMengePrz";
			this.dtbPosMengePrz.Size = new System.Drawing.Size(100, 21);
			this.dtbPosMengePrz.TabIndex = 8;
			this.dtbPosMengePrz.Value = new decimal(new int[] {
																  0,
																  0,
																  0,
																  131072});
			this.dtbPosMengePrz.Validated += new System.EventHandler(this.dtbPosMengePrz_Validated);
			// 
			// dtbPosPreis
			// 
			this.dtbPosPreis.BackColor = System.Drawing.SystemColors.Window;
			this.dtbPosPreis.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbPosPreis.Location = new System.Drawing.Point(109, 42);
			this.dtbPosPreis.MaxValue = new decimal(new int[] {
																  -727379969,
																  232,
																  0,
																  0});
			this.dtbPosPreis.MinValue = new decimal(new int[] {
																  -727379969,
																  232,
																  0,
																  -2147483648});
			this.dtbPosPreis.Name = "dtbPosPreis";
			this.dtbPosPreis.Size = new System.Drawing.Size(100, 21);
			this.dtbPosPreis.TabIndex = 9;
			this.dtbPosPreis.Value = new decimal(new int[] {
															   0,
															   0,
															   0,
															   131072});
			this.dtbPosPreis.Validated += new System.EventHandler(this.dtbPosPreis_Validated);
			// 
			// label14
			// 
			this.label14.FixedSize = true;
			this.label14.Location = new System.Drawing.Point(50, 12);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(52, 21);
			this.label14.TabIndex = 10;
			this.label14.Text = "Menge";
			this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// zephirLabel1
			// 
			this.zephirLabel1.FixedSize = true;
			this.zephirLabel1.Location = new System.Drawing.Point(21, 72);
			this.zephirLabel1.Name = "zephirLabel1";
			this.zephirLabel1.Size = new System.Drawing.Size(82, 21);
			this.zephirLabel1.TabIndex = 11;
			this.zephirLabel1.Text = "Prozent";
			this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// zephirLabel2
			// 
			this.zephirLabel2.FixedSize = true;
			this.zephirLabel2.Location = new System.Drawing.Point(9, 42);
			this.zephirLabel2.Name = "zephirLabel2";
			this.zephirLabel2.Size = new System.Drawing.Size(94, 21);
			this.zephirLabel2.TabIndex = 12;
			this.zephirLabel2.Text = "Positionspreis";
			this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// btOK
			// 
			this.btOK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.btOK.Location = new System.Drawing.Point(108, 108);
			this.btOK.Name = "btOK";
			this.btOK.Size = new System.Drawing.Size(100, 25);
			this.btOK.TabIndex = 14;
			this.btOK.Text = "Übernehmen";
			this.btOK.Click += new System.EventHandler(this.btOK_Click);
			// 
			// btCancel
			// 
			this.btCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btCancel.Location = new System.Drawing.Point(214, 108);
			this.btCancel.Name = "btCancel";
			this.btCancel.Size = new System.Drawing.Size(100, 25);
			this.btCancel.TabIndex = 15;
			this.btCancel.Text = "Abbrechen";
			// 
			// lbMaxPreis
			// 
			this.lbMaxPreis.Location = new System.Drawing.Point(211, 42);
			this.lbMaxPreis.Name = "lbMaxPreis";
			this.lbMaxPreis.Size = new System.Drawing.Size(115, 21);
			this.lbMaxPreis.TabIndex = 16;
			this.lbMaxPreis.Text = "0 ... 0,01 (2,33)";
			this.lbMaxPreis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbMaxProzent
			// 
			this.lbMaxProzent.Location = new System.Drawing.Point(211, 72);
			this.lbMaxProzent.Name = "lbMaxProzent";
			this.lbMaxProzent.Size = new System.Drawing.Size(115, 21);
			this.lbMaxProzent.TabIndex = 17;
			this.lbMaxProzent.Text = "0 ... 100,00%";
			this.lbMaxProzent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbMaxMenge
			// 
			this.lbMaxMenge.Location = new System.Drawing.Point(210, 12);
			this.lbMaxMenge.Name = "lbMaxMenge";
			this.lbMaxMenge.Size = new System.Drawing.Size(115, 21);
			this.lbMaxMenge.TabIndex = 18;
			this.lbMaxMenge.Text = "0 ... 0,00 (2,00)";
			this.lbMaxMenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ÜberführungsMengeDlg
			// 
			this.AcceptButton = this.btOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btCancel;
			this.ClientSize = new System.Drawing.Size(388, 144);
			this.Controls.Add(this.lbMaxMenge);
			this.Controls.Add(this.lbMaxProzent);
			this.Controls.Add(this.lbMaxPreis);
			this.Controls.Add(this.btCancel);
			this.Controls.Add(this.btOK);
			this.Controls.Add(this.zephirLabel2);
			this.Controls.Add(this.zephirLabel1);
			this.Controls.Add(this.label14);
			this.Controls.Add(this.dtbPosPreis);
			this.Controls.Add(this.dtbPosMengePrz);
			this.Controls.Add(this.dtbPosMenge);
			this.Name = "ÜberführungsMengeDlg";
			this.Text = "Überführungsmenge-Dialog";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public ÜberführungsMengeDlg()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Example: MaxMenge 10, Preis 2, MaxProzent 100 and StartMenge 4 give a price of 8 and 40
		/// percent. A start quantity above MaxMenge is clamped to MaxMenge.
		/// </summary>
		public ÜberführungsMengeDlg(
			decimal MaxProzent, 
			decimal MaxMenge, 
			decimal Preis, 
			decimal StartMenge) : this()
		{
			maxMenge = MaxMenge;
			preis = Preis;
			maxProzent = MaxProzent;
			// The limits must be stored before this point, because the quantity handler called
			// next reads maxMenge, preis and maxProzent to fill the price and percentage boxes.
			dtbPosMenge.Value = StartMenge;
			dtbPosMenge_Validated(dtbPosMenge, null);
		}
		/// <summary>
		/// Vervollständigung der Dialoginitialisierung nach Setzen der PosMenge, PosPreis, PosEinheit und PosWährung.
		/// </summary>
		public void PostInit()
		{
            ZephirEinrichtung einrichtung= ZephirEinrichtung.GetEinrichtung();

			lbMaxMenge.Text = string.Format("0 ... {0} ({1} {2})", maxMenge.ToString(einrichtung.MengenangabenFormat), PosMenge.ToString(einrichtung.MengenangabenFormat), PosEinheit);
            dtbPosMenge.Format = einrichtung.MengenangabenFormat;
			
			// Full price for the whole maximum quantity, e.g. preis 2.5 and maxMenge 4 give 10.
			// The price and percentage handlers scale against this value.
			maxPreis = preis * maxMenge;
			lbMaxPreis.Text = string.Format("0 ... {0} ({1} {2})", maxPreis.ToString(einrichtung.WährungsangabenFormat), PosPreis.ToString(einrichtung.WährungsangabenFormat), PosWährung);
            dtbPosPreis.Format = einrichtung.WährungsangabenFormat;

			// The percentage label always uses two decimals, while quantity and price use the
			// formats configured in ZephirEinrichtung.
			lbMaxProzent.Text = string.Format("0 ... {0:n2} %", maxProzent);
		}
		/// <summary>
		/// Nachnutzung des Dialogs für einzelne Werte.
		/// </summary>
		public decimal ÜbfMenge 
		{
			// Returns the current quantity box value, so callers can use the dialog just to ask
			// for a quantity.
			get { return (decimal)dtbPosMenge.Value; }
		}
			
		#region Trivialhandler
		/// <summary>
		/// Speichern der Eingaben.
		/// </summary>
		private void btOK_Click(object sender, System.EventArgs e)
		{
			Toolkit.Next(ActiveControl);
			this.DialogResult = DialogResult.OK;
		}
		#endregion

		/// <summary>
		/// Eingabe des Preises geändert:
		/// 1. noch neue Menge setzen.
		/// 2. neue Prozent berechnen.
		/// </summary>
		private void dtbPosPreis_Validated(object sender, System.EventArgs e)
		{
			// Skipped while maxPreis is 0, i.e. before PostInit or when the unit price or maximum
			// quantity is 0.
			if(maxPreis != 0)
			{
				// prof is the entered price as a fraction of the maximum. With maxPreis 10,
				// maxMenge 4 and an entered 5, prof is 0.5, the quantity becomes 2 and the
				// percentage becomes half of maxProzent.
				decimal prof = (decimal)dtbPosPreis.Value / maxPreis;
				decimal men = prof * maxMenge;

				// Preis muß immer kleiner/gleich dem maximalen Preis sein!
				if(men > maxMenge)
				{
					// A price above the maximum is reset to the full fraction, and the price box
					// is set to preis * maxMenge, the same value as maxPreis.
					prof = 1.0M;
					men = maxMenge;
					dtbPosPreis.Value = preis * maxMenge;
				}

				dtbPosMenge.Value = men;
				dtbPosMengePrz.Value = prof * maxProzent;
			}
		}

		/// <summary>
		/// Eingabe der Menge geändert:
		/// 1. neuen Preis setzen.
		/// 2. neue Prozent berechnen.
		/// </summary>
		private void dtbPosMenge_Validated(object sender, System.EventArgs e)
		{
			if(maxMenge != 0)
			{
				// A quantity above the maximum is written back to the box, so the values computed
				// next use the clamped amount.
				if(dtbPosMenge.Value > maxMenge)
					dtbPosMenge.Value = maxMenge;

				// Price is quantity times unit price, and percentage is the quantity's share of
				// maxMenge scaled to maxProzent. For example, quantity 1 with maxMenge 4 and
				// maxProzent 100 gives 25.
				dtbPosPreis.Value = dtbPosMenge.Value * preis;
				dtbPosMengePrz.Value = dtbPosMenge.Value * maxProzent / maxMenge;
			}
		}

		/// <summary>
		/// Eingabe der Prozent geändert:
		/// 1. neue Menge setzen
		/// 2. neuen Preis setzen
		/// </summary>
		private void dtbPosMengePrz_Validated(object sender, System.EventArgs e)
		{
			decimal prof;
			// This check runs before the zero test. With maxProzent 0, any positive entry sets
			// prof to 1, resets the box to 0 and sets quantity and price to their maxima.
			if(dtbPosMengePrz.Value > maxProzent)
			{
				prof = 1.0M;
				dtbPosMengePrz.Value = maxProzent;
			}
			else if(maxProzent != 0)
				prof = (decimal)dtbPosMengePrz.Value / maxProzent;
			else
				// A maximum percentage of 0 leaves quantity and price unchanged rather than
				// dividing by zero.
				return;

			// Both values scale from the maxima. Price uses maxPreis, so it becomes 0 if PostInit
			// has not run.
			dtbPosMenge.Value = maxMenge * prof;
			dtbPosPreis.Value = maxPreis * prof;
		}
	}
    public class PreisAktualisierenDialog : ZephirDialog
    {
        private IContainer components;
        private GroupBox groupBox;
        private Label label1;
        private ZephirListView lv;
        private ColumnHeader chBestellnummer;
        private ColumnHeader chBezeichnung1;
        private ColumnHeader chBezeichnung2;
        private ColumnHeader chFaktor;
        private ZephirCheckBox cbNeueStaffeln;

        /// <summary>
        /// Starts empty and is replaced only on an OK close, so after a cancel the property returns
        /// an empty array.
        /// </summary>
        LieferantenkatalogModul.Lieferantenkatalog[] lieferantenkatalog = new LieferantenkatalogModul.Lieferantenkatalog[] { };

        public PreisAktualisierenDialog(
            LieferantenkatalogModul.Lieferantenkatalog[] katartArray,
            LieferantenkatalogModul.Lieferantenkatalog ausgewählt)
        {

            InitializeComponent();
            // With no current user the dialog keeps its controls but the list stays empty.
            if (Benutzerverwaltung.User.Current == null)
            {
                return;
            }

            string faktor;
            foreach (LieferantenkatalogModul.Lieferantenkatalog k in katartArray)
            {
                faktor = "";
                // Entries without a master article get a note instead of a factor. Otherwise
                // bFaktorVkZuEk decides which unit is stated as one, and both texts show
                // FaktorEkZuVKZurAnzeige with the units swapped.
                if (k.Artikel == null)
                {
                    faktor = Sprachtools.Translate("kein Stammartikel");
                }
                else if (k.bFaktorVkZuEk)
                {
                    faktor = Sprachtools.Translate(
                        "{0} {1} (Lager) = {2} {3} (Kat.)",
                        Fenvito.Format.Menge(1),
                        k.Artikel.BasisArtikel.VKEinheit,
                        Fenvito.Format.Menge(k.FaktorEkZuVKZurAnzeige),
                        k.Einheit
                        );
                }
                else
                {
                    faktor = Sprachtools.Translate(
                        "{0} {1} (Kat.) = {2} {3} (Lager)",
                        Fenvito.Format.Menge(1),
                        k.Einheit ,
                        Fenvito.Format.Menge(k.FaktorEkZuVKZurAnzeige),
                        k.Artikel.BasisArtikel.VKEinheit
                        );
                }

                ListViewItem i = new ListViewItem(new string[] { k.Bestellnummer, k.Bezeichnung1, k.Bezeichnung2, faktor });
                i.Tag = k;
                // With no preselected entry every row starts checked; otherwise only rows with the
                // same ID as the preselected entry are checked.
                i.Checked = ausgewählt == null || ausgewählt.ID == k.ID;
                lv.Items.AddOptimiert(i);
            }
            lv.Items.ShowAddedListViewItems();
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            // base.OnClosing runs first so a handler that cancels the close is respected. The
            // result is collected only when closing goes ahead with OK, in list order.
            if (e.Cancel == false && this.DialogResult == DialogResult.OK)
            {
                List<LieferantenkatalogModul.Lieferantenkatalog> l = new List<LieferantenkatalogModul.Lieferantenkatalog>();
                foreach (ListViewItem i in lv.Items)
                {
                    if (i.Checked)
                    {
                        l.Add((LieferantenkatalogModul.Lieferantenkatalog)i.Tag);
                    }
                }
                lieferantenkatalog = l.ToArray();
            }
        }

        public LieferantenkatalogModul.Lieferantenkatalog[] Lieferantenkatalog
        {
            get { return lieferantenkatalog; }
        }

        /// <summary>
        /// Read from the checkbox each time it is accessed, not captured when the dialog closes.
        /// </summary>
        public bool NeueStaffelnAnlegen
        {
            get { return cbNeueStaffeln.Checked; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        ///  Erforderliche Methode für die Designerunterstützung.
        ///  Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            groupBox = new System.Windows.Forms.GroupBox();
            lv = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            chBestellnummer = new System.Windows.Forms.ColumnHeader();
            chBezeichnung1 = new System.Windows.Forms.ColumnHeader();
            chBezeichnung2 = new System.Windows.Forms.ColumnHeader();
            chFaktor = new System.Windows.Forms.ColumnHeader();
            label1 = new System.Windows.Forms.Label();
            cbNeueStaffeln = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox
            // 
            groupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            groupBox.Controls.Add(lv);
            groupBox.Controls.Add(label1);
            groupBox.Location = new System.Drawing.Point(2, 0);
            groupBox.Name = "groupBox";
            groupBox.Size = new System.Drawing.Size(711, 268);
            groupBox.TabIndex = 1001;
            groupBox.TabStop = false;
            // 
            // lv
            // 
            lv.AllowColumnReorder = true;
            lv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            lv.BackColor = System.Drawing.SystemColors.Window;
            lv.CheckBoxes = true;
            lv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            chBestellnummer,
            chBezeichnung1,
            chBezeichnung2,
            chFaktor});
            lv.ForeColor = System.Drawing.SystemColors.ControlText;
            lv.FullRowSelect = true;
            lv.GridLines = true;
            lv.HideSelection = false;
            lv.Location = new System.Drawing.Point(4, 36);
            lv.Name = "lv";
            lv.Protected = false;
            lv.Size = new System.Drawing.Size(703, 228);
            lv.TabIndex = 103;
            lv.UseCompatibleStateImageBehavior = false;
            lv.View = System.Windows.Forms.View.Details;
            // 
            // chBestellnummer
            // 
            chBestellnummer.Text = "Bestellnummer";
            chBestellnummer.Width = 130;
            // 
            // chBezeichnung1
            // 
            chBezeichnung1.Text = "Bezeichnung 1";
            chBezeichnung1.Width = 200;
            // 
            // chBezeichnung2
            // 
            chBezeichnung2.Text = "Bezeichnung 2";
            chBezeichnung2.Width = 150;
            // 
            // chFaktor
            // 
            chFaktor.Text = "Faktor EK zu VK";
            chFaktor.Width = 180;
            // 
            // label1
            // 
            label1.Location = new System.Drawing.Point(4, 12);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(668, 20);
            label1.TabIndex = 0;
            label1.Text = "Der Einzelpreis wurde geändert. Wählen Sie die Katalogartikel aus, für die der Staffelpreis aktualisiert werden soll.";
            // 
            // cbNeueStaffeln
            // 
            cbNeueStaffeln.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            cbNeueStaffeln.AutoSize = true;
            cbNeueStaffeln.Location = new System.Drawing.Point(10, 282);
            cbNeueStaffeln.Name = "cbNeueStaffeln";
            cbNeueStaffeln.Size = new System.Drawing.Size(403, 19);
            cbNeueStaffeln.TabIndex = 1002;
            cbNeueStaffeln.Text = "neue Staffeln anlegen, wenn Menge größer als nächstkleinere Staffel";
            cbNeueStaffeln.UseVisualStyleBackColor = true;
            // 
            // PreisAktualisierenDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(715, 315);
            this.Controls.Add(cbNeueStaffeln);
            this.Controls.Add(groupBox);
            this.Name = "PreisAktualisierenDialog";
            this.Text = "Katalogartikel aktualisieren";
            this.Controls.SetChildIndex(groupBox, 0);
            this.Controls.SetChildIndex(cbNeueStaffeln, 0);
            groupBox.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

    }
}
