/*
 * Dialog for editing one article's stock entry in a storage area: the entry's minimum, norm and
 * maximum quantities, remark, lock flag, default-store flag and preferred storage place. A
 * constructor copies the entry into the controls through Maskenladen, and the on-hand, ordered,
 * committed and reserved quantities are shown read-only. OnClosing validates the three limits when
 * the dialog ends with OK and can cancel the close. OnClosed then writes the editable values back
 * onto the same entry object, so nothing is written on Cancel or after a failed validation.
 */
namespace WaWi.Artikel.Artikelstamm
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using WindowsControlLibrary.Globalization;
	using WindowsControlLibrary.Misc;
	using WindowsControlLibrary.Benutzerverwaltung;
	using WindowsControlLibrary.ZephirEinrichtung;
	using WindowsControlLibrary.Base;
	using DatabaseLibrary.Base;

	public class LagerVariantenDlg : WindowsControlLibrary.Base.ZephirBaseDialog
	{
		private WaWi.Artikel.Lagerverwaltung.LagerVariante lagerVariante;
        /// <summary>
        /// Settings are fetched once per dialog instance; only the quantity decimal places are read
        /// from them, in Maskenladen.
        /// </summary>
        WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung waWiEinrichtung = WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung();

		private System.ComponentModel.IContainer components;
    private WindowsControlLibrary.BaseControls.ZephirLabel label1;
    private WindowsControlLibrary.SpecialControls.DecimalTextBox tbMin;
    private WindowsControlLibrary.BaseControls.ZephirLabel label2;
    private WindowsControlLibrary.SpecialControls.DecimalTextBox tbMax;
    private WindowsControlLibrary.SpecialControls.DecimalTextBox tbNorm;
    private WindowsControlLibrary.BaseControls.ZephirLabel label3;
    private WindowsControlLibrary.SpecialControls.DecimalTextBox tbBestand;
    private WindowsControlLibrary.BaseControls.ZephirLabel label4;
    private WindowsControlLibrary.SpecialControls.DecimalTextBox tbBestellt;
    private WindowsControlLibrary.BaseControls.ZephirLabel label5;
    private WindowsControlLibrary.BaseControls.ZephirLabel label6;
    private WindowsControlLibrary.SpecialControls.DecimalTextBox tbVerfügt;
    private System.Windows.Forms.Button buAbbrechen;
    private System.Windows.Forms.Button buOK;
    private WindowsControlLibrary.BaseControls.ZephirCheckBox cbStandardlager;
    private WindowsControlLibrary.BaseControls.ZephirTextBox tbBezeichnung;
    private WindowsControlLibrary.BaseControls.ZephirLabel label7;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.CheckBox cbGesperrt;
    private WindowsControlLibrary.BaseControls.ZephirLabel label8;
    private WindowsControlLibrary.BaseControls.ZephirTextBox tbLager;
    private WindowsControlLibrary.BaseControls.ZephirLabel laLagerplatz;
    private WindowsControlLibrary.BaseControls.ZephirComboBox cobLagerplatz;
    private WindowsControlLibrary.BaseControls.ZephirLabel label9;
    private WindowsControlLibrary.SpecialControls.DecimalTextBox tbReserviert;
    private System.Windows.Forms.Label laLagereinheit;

    private string vkp_einheit = "";

		#region private class ComboItem ++++++++++++++++++++++++++++++++++++++++++
		/// <summary>
		/// Pairs the text shown in the place combo box with its place object; the combo box
		/// displays items through ToString, and OnClosed reads the chosen place back through
		/// LagerPlatz.
		/// </summary>
		private class ComboItem
		{
			string bez;
			WaWi.Artikel.Lagerverwaltung.LagerPlatz platz;

			public ComboItem(string Bez, WaWi.Artikel.Lagerverwaltung.LagerPlatz Platz)
			{
				bez = Bez;
				platz = Platz;
			}

			public WaWi.Artikel.Lagerverwaltung.LagerPlatz LagerPlatz
			{
				get { return platz; }
			}

			public override string ToString()
			{
				return bez;
			}
		}
		#endregion

		public LagerVariantenDlg(WaWi.Artikel.Lagerverwaltung.LagerVariante LagerVariante)
		{
			InitializeComponent();
			// Without a current user only the designer layout is built: no entry is stored and no
			// data is loaded.
			if(User.Current == null)
				return;

			lagerVariante = LagerVariante;
			Maskenladen();
      // The place selector and its label are shown only when the base article manages storage
      // places.
      laLagerplatz.Visible = lagerVariante.Artikel.BasisArtikel.LagerplatzFührung;
      cobLagerplatz.Visible = lagerVariante.Artikel.BasisArtikel.LagerplatzFührung;

		}

		public LagerVariantenDlg(WaWi.Artikel.Lagerverwaltung.LagerVariante LagerVariante, string VKeinheit)
		{
			InitializeComponent();
			if(User.Current == null)
				return;

			lagerVariante = LagerVariante;
			Maskenladen();
      laLagerplatz.Visible = lagerVariante.Artikel.BasisArtikel.LagerplatzFührung;
      cobLagerplatz.Visible = lagerVariante.Artikel.BasisArtikel.LagerplatzFührung;

      // wenn Lager Hilfslager ist natürlich so setzen
      if (WaWi.Artikel.Lagerverwaltung.LagerBereich.IstVerwendbaresHilfslager(lagerVariante.LagerBereich))
      {
        // Only this constructor does this; for a usable auxiliary store the default-store checkbox
        // is set Protected, keeping whatever value Maskenladen loaded.
        cbStandardlager.Protected = true;
      }

      // The unit is shown only when it is passed in; the first constructor keeps the designer
      // text.
      laLagereinheit.Text = Sprachtools.Translate("Lager/VK-Einheit") + ":   " + VKeinheit;
		}

    public string VKP_Einheit
    {
      get { return vkp_einheit; }
      set { vkp_einheit = value; }
    }

		/// <summary>
		/// Must run after lagerVariante is set, because every line reads from it.
		/// </summary>
		private void Maskenladen()
		{
      // Wenn das Lager ein Kundenbeistelllager ist, dann natürlich so einstellen
      if(lagerVariante.LagerBereich.LagerTyp == WaWi.Artikel.Lagerverwaltung.LagerTyp.Kundenbeistelllager)
      {
        cbStandardlager.Protected = true;
        cbStandardlager.Checked = false;
      }

			tbLager.Text = lagerVariante.LagerPlatz.FullName;
			tbMin.Value = lagerVariante.Min;
      // The configured decimal places are appended to the standard "n" numeric format, so a
      // setting of 3 gives "n3" and shows 1234.5 as 1,234.500 in the current culture.
      tbMin.Format = "n" + waWiEinrichtung.MengenangabenNKS;
			tbMax.Value = lagerVariante.Max;
      tbMax.Format = "n" + waWiEinrichtung.MengenangabenNKS;
			tbNorm.Value = lagerVariante.Norm;
      tbNorm.Format = "n" + waWiEinrichtung.MengenangabenNKS;
			tbBestand.Value = lagerVariante.Bestand;
      tbBestand.Format = "n" + waWiEinrichtung.MengenangabenNKS;
			tbVerfügt.Value = lagerVariante.Verfügt;
			tbVerfügt.Format = "n" + waWiEinrichtung.MengenangabenNKS;
			tbBestellt.Value = lagerVariante.Bestellt;
			tbBestellt.Format = "n" + waWiEinrichtung.MengenangabenNKS;
      tbReserviert.Value = lagerVariante.Reserviert;
      tbReserviert.Format = "n" + waWiEinrichtung.MengenangabenNKS;
			tbBezeichnung.Text = lagerVariante.Bemerkung;
      cbGesperrt.Checked = lagerVariante.Gesperrt;
			// A customer-supplied store stays cleared by the check above.
			cbStandardlager.Checked = lagerVariante.IsDefault && lagerVariante.LagerBereich.LagerTyp != WaWi.Artikel.Lagerverwaltung.LagerTyp.Kundenbeistelllager;

			cobLagerplatz.Items.Clear();
			// Only places with no article of their own, or with this entry's article, are offered;
			// the default place is listed as the translated "- kein -" instead of its number and
			// name.
			foreach(WaWi.Artikel.Lagerverwaltung.LagerPlatz tLagerPlatz in lagerVariante.LagerBereich.Lagerplätze)
			{
				if(tLagerPlatz.Artikel == null || DatabaseLibrary.Base.DatensatzToolkit.Vergleich(tLagerPlatz.Artikel, lagerVariante.Artikel))
				{
					string item = tLagerPlatz.IsDefault ? Sprachtools.Translate("- kein -") : tLagerPlatz.Nummer + " - " + tLagerPlatz.Bezeichnung;
          cobLagerplatz.Items.Add(new ComboItem(item, tLagerPlatz));
					// The matching place becomes the selection; if no offered place has the
					// entry's place ID, the index stays -1 and OnClosed keeps the entry's current
					// place.
					if(tLagerPlatz.ID == lagerVariante.LagerPlatz.ID)
						cobLagerplatz.SelectedIndex = cobLagerplatz.Items.Count - 1;
				}
			}
		}

		private void cbStandardlager_CheckedChanged(object sender, System.EventArgs e)
		{
			// Ticking default is undone for an auxiliary store that is not usable; setting Checked
			// to false raises this handler again, but the first condition then fails, so it does
			// not loop.
			if(cbStandardlager.Checked && WaWi.Artikel.Lagerverwaltung.LagerBereich.IstHilfslager(lagerVariante.LagerBereich) &&
				!WaWi.Artikel.Lagerverwaltung.LagerBereich.IstVerwendbaresHilfslager(lagerVariante.LagerBereich))
			{
				cbStandardlager.Checked = false;
				ZephirEvents.Notification(Sprachtools.Translate("Hilfslager dürfen nicht als Standardlager festgelegt werden."));
			}
		}

		/// <summary>
		/// Runs after OnClosing has accepted the close, so on OK the limits written here have
		/// passed validation; the read-only quantities are never written back.
		/// </summary>
		protected override void OnClosed(System.EventArgs e)
		{
			if(DialogResult == DialogResult.OK)
			{
				lagerVariante.Min = tbMin.Value;
				lagerVariante.Max = tbMax.Value;
				lagerVariante.Norm = tbNorm.Value;
				lagerVariante.Bemerkung = tbBezeichnung.Text;
        lagerVariante.Gesperrt = cbGesperrt.Checked;
				lagerVariante.IsDefault = cbStandardlager.Checked;
				if(cobLagerplatz.SelectedIndex != -1)
					lagerVariante.LagerPlatz = ((ComboItem)cobLagerplatz.SelectedItem).LagerPlatz;
			}
			base.OnClosed (e);
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing (e);
			// A zero limit counts as unset, so each pair is compared only when both values are
			// non-zero, and && binds tighter than ||. Example: Min 5, Norm 3, Max 0 fails the Norm
			// < Min test and cancels the close, while Min 5, Norm 0, Max 0 passes.
			if(DialogResult == DialogResult.OK)
			{
				if(tbMin.Value != 0 && tbNorm.Value != 0 && tbNorm.Value < tbMin.Value ||
					tbMin.Value != 0 && tbMax.Value != 0 && tbMin.Value > tbMax.Value ||
					tbMax.Value != 0 && tbNorm.Value != 0 && tbNorm.Value > tbMax.Value)
				{
					ZephirEvents.Notification(Sprachtools.Translate("Bitte geben Sie gültige Werte bei dem Min-, Norm- und Maxbestand ein."));
					e.Cancel = true;
				}
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are released only on an explicit Dispose; the base class is disposed in
			// both cases.
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
      this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.tbMin = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
      this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.tbMax = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
      this.tbNorm = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
      this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.tbBestand = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
      this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.tbBestellt = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
      this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.tbVerfügt = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
      this.buAbbrechen = new System.Windows.Forms.Button();
      this.buOK = new System.Windows.Forms.Button();
      this.cbStandardlager = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
      this.tbBezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.laLagereinheit = new System.Windows.Forms.Label();
      this.tbReserviert = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
      this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.laLagerplatz = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.cobLagerplatz = new WindowsControlLibrary.BaseControls.ZephirComboBox();
      this.tbLager = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.cbGesperrt = new System.Windows.Forms.CheckBox();
      this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      // 
      // label1
      // 
      this.label1.Location = new System.Drawing.Point(6, 95);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(88, 21);
      this.label1.TabIndex = 2;
      this.label1.Text = "Minimum";
      this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tbMin
      // 
      this.tbMin.BackColor = System.Drawing.SystemColors.Window;
      this.tbMin.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbMin.Location = new System.Drawing.Point(94, 95);
      this.tbMin.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
      this.tbMin.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
      this.tbMin.Name = "tbMin";
      this.tbMin.Size = new System.Drawing.Size(125, 21);
      this.tbMin.TabIndex = 3;
      this.tbMin.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
      // 
      // label2
      // 
      this.label2.Location = new System.Drawing.Point(6, 159);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(88, 21);
      this.label2.TabIndex = 6;
      this.label2.Text = "Maximum";
      this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tbMax
      // 
      this.tbMax.BackColor = System.Drawing.SystemColors.Window;
      this.tbMax.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbMax.Location = new System.Drawing.Point(94, 159);
      this.tbMax.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
      this.tbMax.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
      this.tbMax.Name = "tbMax";
      this.tbMax.Size = new System.Drawing.Size(125, 21);
      this.tbMax.TabIndex = 11;
      this.tbMax.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
      // 
      // tbNorm
      // 
      this.tbNorm.BackColor = System.Drawing.SystemColors.Window;
      this.tbNorm.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbNorm.Location = new System.Drawing.Point(94, 127);
      this.tbNorm.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
      this.tbNorm.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
      this.tbNorm.Name = "tbNorm";
      this.tbNorm.Size = new System.Drawing.Size(125, 21);
      this.tbNorm.TabIndex = 7;
      this.tbNorm.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
      // 
      // label3
      // 
      this.label3.Location = new System.Drawing.Point(6, 127);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(88, 21);
      this.label3.TabIndex = 10;
      this.label3.Text = "Norm";
      this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tbBestand
      // 
      this.tbBestand.BackColor = System.Drawing.Color.Beige;
      this.tbBestand.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbBestand.Location = new System.Drawing.Point(319, 95);
      this.tbBestand.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
      this.tbBestand.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
      this.tbBestand.Name = "tbBestand";
      this.tbBestand.Protected = true;
      this.tbBestand.ReadOnly = true;
      this.tbBestand.Size = new System.Drawing.Size(125, 21);
      this.tbBestand.TabIndex = 5;
      this.tbBestand.TabStop = false;
      this.tbBestand.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
      // 
      // label4
      // 
      this.label4.Location = new System.Drawing.Point(247, 95);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(72, 21);
      this.label4.TabIndex = 4;
      this.label4.Text = "Bestand";
      this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tbBestellt
      // 
      this.tbBestellt.BackColor = System.Drawing.Color.Beige;
      this.tbBestellt.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbBestellt.Location = new System.Drawing.Point(319, 127);
      this.tbBestellt.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
      this.tbBestellt.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
      this.tbBestellt.Name = "tbBestellt";
      this.tbBestellt.Protected = true;
      this.tbBestellt.ReadOnly = true;
      this.tbBestellt.Size = new System.Drawing.Size(125, 21);
      this.tbBestellt.TabIndex = 9;
      this.tbBestellt.TabStop = false;
      this.tbBestellt.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
      // 
      // label5
      // 
      this.label5.Location = new System.Drawing.Point(247, 127);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(72, 21);
      this.label5.TabIndex = 8;
      this.label5.Text = "Bestellt";
      this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label6
      // 
      this.label6.Location = new System.Drawing.Point(247, 159);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(72, 21);
      this.label6.TabIndex = 12;
      this.label6.Text = "Verfügt";
      this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tbVerfügt
      // 
      this.tbVerfügt.BackColor = System.Drawing.Color.Beige;
      this.tbVerfügt.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbVerfügt.Location = new System.Drawing.Point(319, 159);
      this.tbVerfügt.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
      this.tbVerfügt.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
      this.tbVerfügt.Name = "tbVerfügt";
      this.tbVerfügt.Protected = true;
      this.tbVerfügt.ReadOnly = true;
      this.tbVerfügt.Size = new System.Drawing.Size(125, 21);
      this.tbVerfügt.TabIndex = 13;
      this.tbVerfügt.TabStop = false;
      this.tbVerfügt.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
      // 
      // buAbbrechen
      // 
      this.buAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buAbbrechen.Location = new System.Drawing.Point(383, 289);
      this.buAbbrechen.Name = "buAbbrechen";
      this.buAbbrechen.Size = new System.Drawing.Size(75, 23);
      this.buAbbrechen.TabIndex = 28;
      this.buAbbrechen.Text = "Abbrechen";
      // 
      // buOK
      // 
      this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.buOK.Location = new System.Drawing.Point(295, 289);
      this.buOK.Name = "buOK";
      this.buOK.Size = new System.Drawing.Size(75, 23);
      this.buOK.TabIndex = 27;
      this.buOK.Text = "OK";
      // 
      // cbStandardlager
      // 
      this.cbStandardlager.AutoSize = true;
      this.cbStandardlager.Location = new System.Drawing.Point(94, 257);
      this.cbStandardlager.Name = "cbStandardlager";
      this.cbStandardlager.Size = new System.Drawing.Size(104, 19);
      this.cbStandardlager.TabIndex = 25;
      this.cbStandardlager.Text = "Standardlager";
      this.cbStandardlager.CheckedChanged += new System.EventHandler(this.cbStandardlager_CheckedChanged);
      // 
      // tbBezeichnung
      // 
      this.tbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
      this.tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbBezeichnung.Location = new System.Drawing.Point(94, 225);
      this.tbBezeichnung.MaxLength = 100;
      this.tbBezeichnung.Name = "tbBezeichnung";
      this.tbBezeichnung.Size = new System.Drawing.Size(350, 21);
      this.tbBezeichnung.TabIndex = 24;
      // 
      // label7
      // 
      this.label7.Location = new System.Drawing.Point(6, 225);
      this.label7.Name = "label7";
      this.label7.Size = new System.Drawing.Size(88, 21);
      this.label7.TabIndex = 14;
      this.label7.Text = "Bemerkungen";
      this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.laLagereinheit);
      this.groupBox1.Controls.Add(this.tbReserviert);
      this.groupBox1.Controls.Add(this.label9);
      this.groupBox1.Controls.Add(this.laLagerplatz);
      this.groupBox1.Controls.Add(this.cobLagerplatz);
      this.groupBox1.Controls.Add(this.tbLager);
      this.groupBox1.Controls.Add(this.tbBezeichnung);
      this.groupBox1.Controls.Add(this.tbVerfügt);
      this.groupBox1.Controls.Add(this.tbNorm);
      this.groupBox1.Controls.Add(this.label3);
      this.groupBox1.Controls.Add(this.label2);
      this.groupBox1.Controls.Add(this.tbMax);
      this.groupBox1.Controls.Add(this.label6);
      this.groupBox1.Controls.Add(this.label1);
      this.groupBox1.Controls.Add(this.label5);
      this.groupBox1.Controls.Add(this.label7);
      this.groupBox1.Controls.Add(this.cbStandardlager);
      this.groupBox1.Controls.Add(this.tbBestand);
      this.groupBox1.Controls.Add(this.label4);
      this.groupBox1.Controls.Add(this.tbBestellt);
      this.groupBox1.Controls.Add(this.tbMin);
      this.groupBox1.Controls.Add(this.cbGesperrt);
      this.groupBox1.Controls.Add(this.label8);
      this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
      this.groupBox1.Location = new System.Drawing.Point(0, 0);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(463, 284);
      this.groupBox1.TabIndex = 0;
      this.groupBox1.TabStop = false;
      // 
      // laLagereinheit
      // 
      this.laLagereinheit.AutoSize = true;
      this.laLagereinheit.Location = new System.Drawing.Point(6, 67);
      this.laLagereinheit.Name = "laLagereinheit";
      this.laLagereinheit.Size = new System.Drawing.Size(102, 15);
      this.laLagereinheit.TabIndex = 27;
      this.laLagereinheit.Text = "Lager/VK-Einheit:";
      // 
      // tbReserviert
      // 
      this.tbReserviert.BackColor = System.Drawing.Color.Beige;
      this.tbReserviert.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbReserviert.Location = new System.Drawing.Point(319, 191);
      this.tbReserviert.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
      this.tbReserviert.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
      this.tbReserviert.Name = "tbReserviert";
      this.tbReserviert.Protected = true;
      this.tbReserviert.ReadOnly = true;
      this.tbReserviert.Size = new System.Drawing.Size(125, 21);
      this.tbReserviert.TabIndex = 23;
      this.tbReserviert.TabStop = false;
      this.tbReserviert.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
      // 
      // label9
      // 
      this.label9.Location = new System.Drawing.Point(247, 191);
      this.label9.Name = "label9";
      this.label9.Size = new System.Drawing.Size(72, 21);
      this.label9.TabIndex = 22;
      this.label9.Text = "Reserviert";
      this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // laLagerplatz
      // 
      this.laLagerplatz.Location = new System.Drawing.Point(6, 185);
      this.laLagerplatz.Name = "laLagerplatz";
      this.laLagerplatz.Size = new System.Drawing.Size(88, 32);
      this.laLagerplatz.TabIndex = 21;
      this.laLagerplatz.Text = "Bevorzugter Lagerplatz";
      this.laLagerplatz.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // cobLagerplatz
      // 
      this.cobLagerplatz.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cobLagerplatz.Location = new System.Drawing.Point(94, 190);
      this.cobLagerplatz.Name = "cobLagerplatz";
      this.cobLagerplatz.SelectedID = 0;
      this.cobLagerplatz.Size = new System.Drawing.Size(125, 23);
      this.cobLagerplatz.TabIndex = 20;
      // 
      // tbLager
      // 
      this.tbLager.BackColor = System.Drawing.Color.Beige;
      this.tbLager.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbLager.Location = new System.Drawing.Point(96, 32);
      this.tbLager.MaxLength = 100;
      this.tbLager.Name = "tbLager";
      this.tbLager.Protected = true;
      this.tbLager.ReadOnly = true;
      this.tbLager.Size = new System.Drawing.Size(350, 21);
      this.tbLager.TabIndex = 1;
      this.tbLager.TabStop = false;
      // 
      // cbGesperrt
      // 
      this.cbGesperrt.Location = new System.Drawing.Point(263, 257);
      this.cbGesperrt.Name = "cbGesperrt";
      this.cbGesperrt.Size = new System.Drawing.Size(128, 19);
      this.cbGesperrt.TabIndex = 26;
      this.cbGesperrt.Text = "Gesperrt";
      this.cbGesperrt.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      // 
      // label8
      // 
      this.label8.Location = new System.Drawing.Point(6, 32);
      this.label8.Name = "label8";
      this.label8.Size = new System.Drawing.Size(88, 16);
      this.label8.TabIndex = 0;
      this.label8.Text = "Lager";
      this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // LagerVariantenDlg
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
      this.CancelButton = this.buAbbrechen;
      this.ClientSize = new System.Drawing.Size(463, 318);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.buAbbrechen);
      this.Controls.Add(this.buOK);
      this.Name = "LagerVariantenDlg";
      this.Text = "Lagereinstellungen";
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.ResumeLayout(false);

		}
		#endregion
	}
}
