/*
 * Dialog that edits one stock variant's minimum, norm and maximum quantities, remark, blocked
 * flag, default flag and preferred storage place, and shows its stock, ordered, committed and
 * reserved quantities read-only. At construction, Maskenladen copies the variant into the
 * controls. OnClosing rejects an OK whose limits contradict each other. OnClosed then writes the
 * edited values back into the same LagerVariante object passed in, so the caller sees the changes
 * only after an OK. Both constructors return before anything is loaded when there is no current
 * user.
 */
using WindowsControlLibrary.FenvitoEinrichtung;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Windows.Forms;


using WindowsControlLibrary;

using WindowsControlLibrary.Globalization;

using StammdatenModul;
using LagerModul;
using WindowsControlLibrary.SpecialControls;

namespace ArtikelModul
{
	/// <summary>
	/// Summary description for LagerVariantenDlg.
	/// </summary>
	public class LagerVariantenDlg : FenvitoBaseDialog
	{
		/// <summary>
		/// Supplies MengenangabenNKS, the number of decimal places for quantities; for example, a
		/// value of 3 gives the format "n3", so 12.5 shows as 12.500.
		/// </summary>
		FenvitoEinrichtung waWiEinrichtung = FenvitoEinrichtung.GetEinrichtung();
		/// <summary>
		/// Only read and written through VKP_Einheit; the vkeinheit constructor argument goes
		/// straight to the label and is not stored here.
		/// </summary>
		string vkp_einheit = "";
    public LagerVariantenDlg( LagerVariante lagerVariante )
    {
      InitializeComponent();

      // Without a logged-in user the dialog stays empty: lagerVariante is not assigned and
      // Maskenladen is not called.
      if( Benutzerverwaltung.User.Current == null ) return;

      this.lagerVariante = lagerVariante;

			Maskenladen();
      // The storage place controls are only hidden when place management is off; the combo's
      // selection is still written back in OnClosed.
      laLagerplatz.Visible = lagerVariante.Artikel.BasisArtikel.LagerplatzFührung;
      cobLagerplatz.Visible = lagerVariante.Artikel.BasisArtikel.LagerplatzFührung;
    }

    public LagerVariantenDlg( LagerVariante lagerVariante, string vkeinheit)
    {
  		InitializeComponent();

  		if( Benutzerverwaltung.User.Current == null ) return;

  		this.lagerVariante = lagerVariante;

  		Maskenladen();
  		laLagerplatz.Visible = lagerVariante.Artikel.BasisArtikel.LagerplatzFührung;
  		cobLagerplatz.Visible = lagerVariante.Artikel.BasisArtikel.LagerplatzFührung;
      // For a usable auxiliary store the default box is locked, in addition to any lock
      // Maskenladen applied for a customer-supplied store.
      if(LagerModul.LagerBereich.IstVerwendbaresHilfslager(this.lagerVariante.LagerBereich))
     cbStandardlager.Protected = true;
      // For vkeinheit "Stk" the label reads the translated "Lager/VK-Einheit" followed by ":
      // Stk".
      laLagereinheit.Text = Sprachtools.Translate("Lager/VK-Einheit") +":   "+ vkeinheit;
    }

    private void Maskenladen()
    {
      // A customer-supplied stock area can never be the default, so the box is locked and cleared
      // and the stored flag is not applied to it below.
      if( lagerVariante.LagerBereich.LagerTyp == LagerTyp.Kundenbeistelllager ) {
        cbStandardlager.Protected = true;
        cbStandardlager.Checked = false;
      }

      tbLager.Text = lagerVariante.LagerBereich.FullName;
			tbMin.Value = lagerVariante.Min;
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
      cbStandardlager.Checked = lagerVariante.IsDefault && lagerVariante.LagerBereich.LagerTyp != LagerTyp.Kundenbeistelllager;
      cobLagerplatz.Items.Clear();
      foreach( LagerPlatz l in lagerVariante.LagerBereich.Lagerplätze) {
        // Only places that are free or already assigned to this variant's article are offered;
        // places bound to another article are left out.
        if( l.Artikel == null || DatabaseLibrary.Base.DatensatzToolkit.Vergleich( l.Artikel, lagerVariante.Artikel ) ) {
          // The stock area's default place stands for "no specific place" and is listed as "- kein
          // -".
          string bez = l.IsDefault ? "- kein -" : l.Nummer +" - "+ l.Bezeichnung;
          cobLagerplatz.Items.Add( new ComboItem( bez, l ));
          // Selects the entry matching the variant's current place by ID; if none matches,
          // SelectedIndex stays -1 after the Clear, and OnClosed then stores null.
          if( l.ID == lagerVariante.LagerPlatz.ID ) cobLagerplatz.SelectedIndex = cobLagerplatz.Items.Count - 1;
        }
      }
    }

    protected override void OnClosing( System.ComponentModel.CancelEventArgs e )
    {
      base.OnClosing( e );

      if( DialogResult == DialogResult.OK ) {
        // A zero limit counts as unset, so each pair is compared only when both values are
        // nonzero. Min 5, norm 0, max 3 is rejected because 5 > 3, while min 5, norm 0, max 0
        // passes.
        if( ( tbMin.Value != 0 && tbNorm.Value != 0 && tbNorm.Value < tbMin.Value ) ||
            ( tbMin.Value != 0 && tbMax.Value != 0 && tbMin.Value > tbMax.Value ) ||
            ( tbMax.Value != 0 && tbNorm.Value != 0 && tbNorm.Value > tbMax.Value ) ) {
          FenvitoEvents.Notification( Sprachtools.Translate( "Bitte geben Sie gültige Werte bei dem Min-Norm- und Maxbestand ein." ) );
          // Cancelling keeps the dialog open with the user's entries, so OnClosed does not write
          // anything back.
          e.Cancel = true;
        }
      }
    }

    protected override void OnClosed( EventArgs e )
    {
      // Runs only after OnClosing let the close through; closing with Abbrechen leaves the variant
      // untouched.
      if( DialogResult == DialogResult.OK ) {
        lagerVariante.Min = tbMin.Value;
        lagerVariante.Max = tbMax.Value;
        lagerVariante.Norm = tbNorm.Value;
				lagerVariante.Bemerkung = tbBezeichnung.Text;
        lagerVariante.Gesperrt = cbGesperrt.Checked;
        lagerVariante.IsDefault = cbStandardlager.Checked;
        if( cobLagerplatz.SelectedIndex == -1 ) lagerVariante.LagerPlatz = null;
        else lagerVariante.LagerPlatz = ((ComboItem)cobLagerplatz.SelectedItem).LagerPlatz;
      }

      base.OnClosed( e );
    }


    private void cbStandardlager_CheckedChanged(object sender, EventArgs e)
    {
      // Setting Checked to false raises this handler again, but the first condition is then false,
      // so it does not recurse.
      if( cbStandardlager.Checked && LagerModul.LagerBereich.IstHilfslager( lagerVariante.LagerBereich ) && !LagerModul.LagerBereich.IstVerwendbaresHilfslager( lagerVariante.LagerBereich )  ) {
        cbStandardlager.Checked = false;
        FenvitoEvents.Notification( Sprachtools.Translate( "Hilfslager dürfen nicht als Standardlager festgelegt werden." ) );
      }
    }

		public string VKP_Einheit
		{
			set{vkp_einheit = value;}
			get {return vkp_einheit;}
		}
		#region Componenten generiert

    /// <summary>
    /// Pairs a storage place with its display text; the combo box shows ToString, and OnClosed
    /// reads LagerPlatz from the selected item.
    /// </summary>
    private class ComboItem
    {
      string bez;
      LagerPlatz platz;

      public LagerPlatz LagerPlatz { get { return platz; } }

      public ComboItem( string bez, LagerPlatz platz )
      {
        this.bez = bez;
        this.platz = platz;
      }

      public override string ToString()
      {
        return bez;
      }
    }

		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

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

		#region Vom Windows Form-Designer generierter Code
    private LagerVariante lagerVariante;
    private WindowsControlLibrary.FenvitoLabel label1;
    private DecimalTextBox tbMin;
    private FenvitoLabel label2;
    private DecimalTextBox tbMax;
    private DecimalTextBox tbNorm;
    private FenvitoLabel label3;
    private DecimalTextBox tbBestand;
    private FenvitoLabel label4;
    private DecimalTextBox tbBestellt;
    private FenvitoLabel label5;
    private FenvitoLabel label6;
    private DecimalTextBox tbVerfügt;
    private System.Windows.Forms.Button buAbbrechen;
    private System.Windows.Forms.Button buOK;
    private WindowsControlLibrary.FenvitoCheckBox cbStandardlager;
    private WindowsControlLibrary.FenvitoTextBox tbBezeichnung;
    private WindowsControlLibrary.FenvitoLabel label7;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.CheckBox cbGesperrt;
    private FenvitoLabel label8;
    private WindowsControlLibrary.FenvitoTextBox tbLager;
    private WindowsControlLibrary.FenvitoLabel laLagerplatz;
    private WindowsControlLibrary.FenvitoComboBox cobLagerplatz;
    private FenvitoLabel label9;
    private DecimalTextBox tbReserviert;
    private Label laLagereinheit;

    /// <summary>
    /// Erforderliche Designermethode - Ändern Sie nicht den
    /// Inhalt der Designermethode mit dem Code-Editor.
    /// </summary>
    private void InitializeComponent()
    {
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.tbMin = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label2 = new WindowsControlLibrary.FenvitoLabel();
			this.tbMax = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbNorm = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label3 = new WindowsControlLibrary.FenvitoLabel();
			this.tbBestand = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label4 = new WindowsControlLibrary.FenvitoLabel();
			this.tbBestellt = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label5 = new WindowsControlLibrary.FenvitoLabel();
			this.label6 = new WindowsControlLibrary.FenvitoLabel();
			this.tbVerfügt = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.buOK = new System.Windows.Forms.Button();
			this.cbStandardlager = new WindowsControlLibrary.FenvitoCheckBox();
			this.tbBezeichnung = new WindowsControlLibrary.FenvitoTextBox();
			this.label7 = new WindowsControlLibrary.FenvitoLabel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.laLagereinheit = new System.Windows.Forms.Label();
			this.tbReserviert = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label9 = new WindowsControlLibrary.FenvitoLabel();
			this.laLagerplatz = new WindowsControlLibrary.FenvitoLabel();
			this.cobLagerplatz = new WindowsControlLibrary.FenvitoComboBox();
			this.tbLager = new WindowsControlLibrary.FenvitoTextBox();
			this.cbGesperrt = new System.Windows.Forms.CheckBox();
			this.label8 = new WindowsControlLibrary.FenvitoLabel();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(6, 97);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(88, 16);
			this.label1.TabIndex = 2;
			this.label1.Text = "Minimum";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbMin
			// 
			this.tbMin.BackColor = System.Drawing.SystemColors.Window;
			this.tbMin.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbMin.Location = new System.Drawing.Point(94, 97);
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
			this.tbMin.Size = new System.Drawing.Size(96, 21);
			this.tbMin.TabIndex = 3;
			this.tbMin.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(6, 161);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(88, 16);
			this.label2.TabIndex = 6;
			this.label2.Text = "Maximum";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbMax
			// 
			this.tbMax.BackColor = System.Drawing.SystemColors.Window;
			this.tbMax.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbMax.Location = new System.Drawing.Point(94, 161);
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
			this.tbMax.Size = new System.Drawing.Size(96, 21);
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
			this.tbNorm.Location = new System.Drawing.Point(94, 129);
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
			this.tbNorm.Size = new System.Drawing.Size(96, 21);
			this.tbNorm.TabIndex = 7;
			this.tbNorm.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(6, 129);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(88, 16);
			this.label3.TabIndex = 10;
			this.label3.Text = "Norm";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBestand
			// 
			this.tbBestand.BackColor = System.Drawing.Color.Beige;
			this.tbBestand.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBestand.Location = new System.Drawing.Point(294, 97);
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
			this.tbBestand.Size = new System.Drawing.Size(96, 21);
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
			this.label4.Location = new System.Drawing.Point(222, 97);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(72, 23);
			this.label4.TabIndex = 4;
			this.label4.Text = "Bestand";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBestellt
			// 
			this.tbBestellt.BackColor = System.Drawing.Color.Beige;
			this.tbBestellt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBestellt.Location = new System.Drawing.Point(294, 129);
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
			this.tbBestellt.Size = new System.Drawing.Size(96, 21);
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
			this.label5.Location = new System.Drawing.Point(222, 129);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(72, 23);
			this.label5.TabIndex = 8;
			this.label5.Text = "Bestellt";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(222, 161);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(72, 23);
			this.label6.TabIndex = 12;
			this.label6.Text = "Verfügt";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbVerfügt
			// 
			this.tbVerfügt.BackColor = System.Drawing.Color.Beige;
			this.tbVerfügt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbVerfügt.Location = new System.Drawing.Point(294, 161);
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
			this.tbVerfügt.Size = new System.Drawing.Size(96, 21);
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
			this.buAbbrechen.Location = new System.Drawing.Point(346, 289);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(75, 23);
			this.buAbbrechen.TabIndex = 28;
			this.buAbbrechen.Text = "Abbrechen";
			// 
			// buOK
			// 
			this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buOK.Location = new System.Drawing.Point(258, 289);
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
			this.tbBezeichnung.Size = new System.Drawing.Size(296, 21);
			this.tbBezeichnung.TabIndex = 24;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(6, 225);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(88, 16);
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
			this.groupBox1.Size = new System.Drawing.Size(426, 284);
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
			this.tbReserviert.Location = new System.Drawing.Point(294, 193);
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
			this.tbReserviert.Size = new System.Drawing.Size(96, 21);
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
			this.label9.Location = new System.Drawing.Point(222, 193);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(72, 23);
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
			this.cobLagerplatz.Location = new System.Drawing.Point(94, 193);
			this.cobLagerplatz.Name = "cobLagerplatz";
			this.cobLagerplatz.Size = new System.Drawing.Size(96, 23);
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
			this.tbLager.Size = new System.Drawing.Size(296, 21);
			this.tbLager.TabIndex = 1;
			this.tbLager.TabStop = false;
			// 
			// cbGesperrt
			// 
			this.cbGesperrt.AutoSize = true;
			this.cbGesperrt.Location = new System.Drawing.Point(206, 257);
			this.cbGesperrt.Name = "cbGesperrt";
			this.cbGesperrt.Size = new System.Drawing.Size(74, 19);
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
			this.ClientSize = new System.Drawing.Size(426, 318);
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
		#endregion
	}
}
