/*
 * Dialog in which a position's share is split among several representatives, either equally or by
 * hand. The constructor fills the grid with one row per passed Anteil, reading each name from the
 * vertreter table. It then appends every other active representative as a gray row whose Tag is
 * the int ID and whose value comes from BelegImport.vertreterAnteilZuordnung. The radio buttons
 * decide, through AnteilZuordnung_CheckedChanged, whether the total field or the grid can be
 * edited. When the dialog is closed with OK, OnClosed writes the shares back into the passed
 * Anteil objects in row order, and in manual mode stores the gray rows' values in the shared
 * dictionary.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;

using ProvisionsgruppenModul;
namespace WaWi.Geschäftspartner.ProvisionsgruppenModul
{
  /// <summary>
  /// Der Anteil.
  /// </summary>
  public class Anteil
  {
    public int vertreterID;
    /// <summary>
    /// Percentage share of the representative; the dialog overwrites it in place when closed with
    /// OK.
    /// </summary>
    public int anteil;
    public KonditionenVerknüpfungsTyp VerknüpfungsTyp;
    public int VertreterKonditionID;
  }

  /// <summary>
  /// The passed Anteil objects are changed in place on OK, while the public properties read the
  /// current choices straight from the controls.
  /// </summary>
  public class AnteilZuordnungsDlg : ZephirDialog
	{
    /// <summary>
    /// Editor the grid uses for cells of the share column, limited in the constructor to 0 to 100
    /// with at most three characters.
    /// </summary>
    private IntegerTextBox tbAnteil = new IntegerTextBox();

    /// <summary>
    /// Same array the caller passed; its order matches the first rows of the grid, which OnClosed
    /// relies on when it reads rows by index.
    /// </summary>
    private Anteil[] anteil;

		private System.ComponentModel.Container components = null;

    private WindowsControlLibrary.SpecialControls.ZephirHyperGrid lvVertreter;
    private System.Windows.Forms.ColumnHeader chVertreter;
    private System.Windows.Forms.ColumnHeader chAnteil;
    private WindowsControlLibrary.BaseControls.ZephirLabel labHinweis;
    private WindowsControlLibrary.BaseControls.ZephirLabel label1;
    private WindowsControlLibrary.BaseControls.ZephirLabel label2;
    private System.Windows.Forms.CheckBox cbJedePositionEinzelnAbfragen;
    private WindowsControlLibrary.BaseControls.ZephirRadioButton cbAnteilManuellZuordnen;
    private WindowsControlLibrary.BaseControls.ZephirRadioButton cbAnteilGleichAufteilen;
    private WindowsControlLibrary.SpecialControls.DecimalTextBox tbGesamtprozent;

    /// <summary>
    /// Der Gesamtprozentsatz
    /// </summary>
    public decimal GesamtProzentsatz
    {
      get
      {
        return this.tbGesamtprozent.Value;
      }
    }

    /// <summary>
    /// Die AnteilZuordnung.
    /// </summary>
    public AnteilZuordnung AnteilZuordnung
    {
      get
      {
        // Any state other than the equal-split button being checked, including neither button
        // checked, counts as manual.
        if (this.cbAnteilGleichAufteilen.Checked)
          return AnteilZuordnung.GleichAufteilen;
        else
          return AnteilZuordnung.ManuellZuordnen;
      }
      set
      {
        // A value other than the two named ones leaves both buttons unchecked, which the getter
        // then reads as manual.
        this.cbAnteilGleichAufteilen.Checked = (value == AnteilZuordnung.GleichAufteilen);
        this.cbAnteilManuellZuordnen.Checked = (value == AnteilZuordnung.ManuellZuordnen);
      }
    }

    /// <summary>
    /// True wenn jede Position einzeln abgerfagt wird.
    /// </summary>
    public bool JedePositionEinzelnAbfragen
    {
      get
      {
        return this.cbJedePositionEinzelnAbfragen.Checked;
      }
      set
      {
        this.cbJedePositionEinzelnAbfragen.Checked = value;
      }
    }

    public AnteilZuordnungsDlg(Anteil[] anteil, decimal gesamtProzent, string text)
		{
			InitializeComponent();
      // Each representative can take at most 100 percent, so the total is capped at 100 times the
      // count, e.g. 300 for three representatives; an empty array gives a maximum of 0.
      this.tbGesamtprozent.MaxValue = 100 * anteil.Length;
      this.tbGesamtprozent.MinValue = 0;
      // A larger passed total is clipped to the maximum rather than rejected, so 350 with three
      // representatives becomes 300.
      this.tbGesamtprozent.Value = (gesamtProzent > this.tbGesamtprozent.MaxValue) ? this.tbGesamtprozent.MaxValue : gesamtProzent;

      this.lvVertreter.ShowNeuItem = false;
      this.tbAnteil.MaxLength = 3;
      this.tbAnteil.MaxValue = 100;
      this.tbAnteil.MinValue = 0;
      this.lvVertreter.SetColumnControl(this.chAnteil, this.tbAnteil);

      this.Text = text;

      this.anteil = anteil;

      // Rows for the passed shares come first and in array order, with the Anteil object itself as
      // Tag.
      foreach (Anteil a in anteil)
      {
        // One query per representative; the name for the row is read from its result.
        ZephirDataTable dt = new ZephirDataTable(User.Current.Datenbankverbindung, "SELECT aName FROM vertreter WHERE vertreterID = " + a.vertreterID);
        ListViewItem lvi1 = new ListViewItem(new string[this.lvVertreter.Columns.Count]);
        lvi1.SubItems[this.chVertreter.Index].Text = dt.GetString("aName");
        lvi1.SubItems[this.chAnteil.Index].Text = a.anteil.ToString();
        this.lvVertreter.Items.Add(lvi1);
        lvi1.Tag = a;
      }

      // Every active representative not already among the passed shares is appended after them.
      using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT VertreterID, aName FROM vertreter where bAktiv=1"))
      {
        while (reader.Read())
        {
          int vertreterID = reader.GetInt32("vertreterID");
          bool hinzufügen = true;
          foreach (Anteil a in anteil) //Wenn der VertreterID in der Liste noch nicht verwendet wurde, dann hinzufügen
          {
            if (a.vertreterID == vertreterID)
            {
              hinzufügen = false;
              break;
            }
          }

          if (hinzufügen == true)
          {
            // A representative seen for the first time gets 0 in the shared dictionary, so the
            // lookup for the row text below always finds a key.
            if (!BelegImport.vertreterAnteilZuordnung.ContainsKey(vertreterID)) //Falls in der Liste noch nicht vorhanden, anlegen
            {
              BelegImport.vertreterAnteilZuordnung[vertreterID] = 0;
            }

            //Dann der Tabelle hinzufügen (aber ausgegraut)
            ListViewItem lvi = new ListViewItem(new string[this.lvVertreter.Columns.Count]);
            lvi.SubItems[this.chVertreter.Index].Text = reader.GetString("aName");
            lvi.SubItems[this.chAnteil.Index].Text = BelegImport.vertreterAnteilZuordnung[vertreterID].ToString();
            this.lvVertreter.Items.Add(lvi);
            // An int Tag marks these extra rows; the drawing handler and OnClosed tell them apart
            // from Anteil rows by this type.
            lvi.Tag = vertreterID;
            lvi.ForeColor = System.Drawing.Color.Gray;
          }
        }
      }

      // Applies the protection of the total field and the grid for the radio button state at
      // start.
      AnteilZuordnung_CheckedChanged(this, EventArgs.Empty);
    }

    protected override void OnClosed(System.EventArgs e)
    {
      base.OnClosed (e);

      // Only OK writes anything back; any other result leaves the Anteil objects and the
      // dictionary unchanged.
      if (this.DialogResult == System.Windows.Forms.DialogResult.OK)
      {
        int i = 0;
        foreach (Anteil a in this.anteil)
        {
          // In equal mode each share is the total divided by the count and rounded; Math.Round on
          // a decimal rounds halves to even, so 100 over 3 gives 33 each and 250 over 4, which is
          // 62.5, gives 62.
          if (this.AnteilZuordnung == AnteilZuordnung.ManuellZuordnen)
          {
            // Index i points at the row the constructor filled for the same Anteil.
            string anteilStr = this.lvVertreter.Items[i].SubItems[this.chAnteil.Index].Text;
            if (anteilStr == String.Empty || anteilStr == null)
              a.anteil = Convert.ToSByte(0);
            else
              a.anteil = Convert.ToSByte(int.Parse(anteilStr));
          }
          else
            a.anteil = (int)System.Math.Round((this.GesamtProzentsatz / anteil.Length));
          i++;
        }

        //Speichere die Anteile der einzelnen Vertreter, damit die Einstellungen bei erneutem Import berücksichtigt werden)
        if (this.AnteilZuordnung == AnteilZuordnung.ManuellZuordnen)
        {      
          // Only the gray extra rows are stored here; rows of the passed shares carry an Anteil
          // Tag and are skipped.
          foreach (ListViewItem item in this.lvVertreter.Items)
          {
            if (item.Tag is int)
            {
              BelegImport.vertreterAnteilZuordnung[(int)item.Tag] = Convert.ToInt32(item.SubItems[this.chAnteil.Index].Text);
            }
          }
        }
      }
    }

    private void AnteilZuordnung_CheckedChanged(object sender, System.EventArgs e)
    {
      // Manual mode locks the total field and unlocks the grid; equal mode does the opposite,
      // since there the total is what gets divided.
      this.tbGesamtprozent.Protected = (this.AnteilZuordnung == AnteilZuordnung.ManuellZuordnen);
      this.lvVertreter.Protected = (this.AnteilZuordnung == AnteilZuordnung.GleichAufteilen);
    }

    private void lvVertreter_DrawListViewItem(object Sender,
                                              System.Windows.Forms.DrawItemEventArgs e)
    {
      // Index -1 means there is no item to draw.
      if (e.Index == -1)
        return;

      System.Drawing.Color foreColor = e.ForeColor;

      //Prüfen ob der Vertreter schon eine Zuordnung in dem Dialog hat, falls nicht dann in grau anzeigen.
      if (this.lvVertreter.Items[e.Index].Tag is int)
      {
        // Extra rows with an int Tag get a light gray background instead of the normal one.
        e.Graphics.FillRectangle(Brushes.LightGray, e.Bounds);
      }
      else
      {
        e.DrawBackground();
      }

      using (SolidBrush foreBrush = new System.Drawing.SolidBrush(foreColor))
      using (StringFormat format = new StringFormat(StringFormat.GenericDefault))
      {
        // Only the first two subitems are drawn: the name within the first column's width, then
        // the share within the second column's width, starting where the first column ends.
        e.Graphics.DrawString(this.lvVertreter.Items[e.Index].SubItems[0].Text,
                              e.Font,
                              foreBrush,
                              new Rectangle(new Point(e.Bounds.Location.X, e.Bounds.Location.Y),
                                            new Size(this.lvVertreter.Columns[0].Width, e.Bounds.Height)));

        // The right alignment affects only the second call, the only one that is given this
        // format.
        format.Alignment = StringAlignment.Far;

        e.Graphics.DrawString(this.lvVertreter.Items[e.Index].SubItems[1].Text,
                              e.Font,
                              foreBrush,
                              new Rectangle(new Point(this.lvVertreter.Columns[0].Width, e.Bounds.Top),
                                            new Size(this.lvVertreter.Columns[1].Width, e.Bounds.Height)),
                              format);
      }

      e.DrawFocusRectangle();
    }

    private void lvVertreter_UpdateItem(System.Windows.Forms.ListViewItem lvi)
    {
      // Runs after a cell edit: empty or whitespace text becomes 0, and a value above 100 is reset
      // to 0 after a message.
      if (!string.IsNullOrWhiteSpace(lvi.SubItems[this.chAnteil.Index].Text))
      {
        if (int.Parse(lvi.SubItems[this.chAnteil.Index].Text) > 100)
        {
          System.Windows.Forms.MessageBox.Show(this, Sprachtools.Translate("Die einzelnen Anteile dürfen 100% nicht überschreiten"),
            Sprachtools.S_Information, System.Windows.Forms.MessageBoxButtons.OK,
            System.Windows.Forms.MessageBoxIcon.Asterisk);
          lvi.SubItems[this.chAnteil.Index].Text = "0";
          return;
        }
      }
      else
      {
        lvi.SubItems[this.chAnteil.Index].Text = "0";
      }
    }
    

		protected override void Dispose( bool disposing )
		{
			// Designer components are disposed only on an explicit Dispose, not when called from a
			// finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form Designer generierter Code
		/// <summary>
		/// Designer layout; the grid's UpdateItem and DrawListViewItem events and both radio
		/// buttons' CheckedChanged events are wired to the handlers above.
		/// </summary>
		private void InitializeComponent()
		{
      this.cbJedePositionEinzelnAbfragen = new System.Windows.Forms.CheckBox();
      this.lvVertreter = new WindowsControlLibrary.SpecialControls.ZephirHyperGrid();
      this.chVertreter = new System.Windows.Forms.ColumnHeader();
      this.chAnteil = new System.Windows.Forms.ColumnHeader();
      this.cbAnteilManuellZuordnen = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
      this.cbAnteilGleichAufteilen = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
      this.labHinweis = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.tbGesamtprozent = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
      this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.buttonPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // buAbbrechen
      // 
      this.buAbbrechen.Location = new System.Drawing.Point(340, 8);
      // 
      // buOK
      // 
      this.buOK.Location = new System.Drawing.Point(252, 8);
      // 
      // buttonPanel
      // 
      this.buttonPanel.Location = new System.Drawing.Point(0, 327);
      this.buttonPanel.Size = new System.Drawing.Size(426, 40);
      // 
      // cbJedePositionEinzelnAbfragen
      // 
      this.cbJedePositionEinzelnAbfragen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.cbJedePositionEinzelnAbfragen.Location = new System.Drawing.Point(16, 336);
      this.cbJedePositionEinzelnAbfragen.Name = "cbJedePositionEinzelnAbfragen";
      this.cbJedePositionEinzelnAbfragen.Size = new System.Drawing.Size(224, 24);
      this.cbJedePositionEinzelnAbfragen.TabIndex = 1002;
      this.cbJedePositionEinzelnAbfragen.Text = "Bei jeder Position einzeln abfragen";
      // 
      // lvVertreter
      // 
      this.lvVertreter.AllowColumnReorder = true;
      this.lvVertreter.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.lvVertreter.BackColor = System.Drawing.SystemColors.Window;
      this.lvVertreter.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chVertreter,
            this.chAnteil});
      this.lvVertreter.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
      this.lvVertreter.ForeColor = System.Drawing.SystemColors.WindowText;
      this.lvVertreter.FullRowSelect = true;
      this.lvVertreter.GridLines = true;
      this.lvVertreter.HideSelection = false;
      this.lvVertreter.Location = new System.Drawing.Point(16, 184);
      this.lvVertreter.MultiSelect = true;
      this.lvVertreter.Name = "lvVertreter";
      this.lvVertreter.Protected = false;
      this.lvVertreter.RecoverBackgroundColor = System.Drawing.Color.Empty;
      this.lvVertreter.RecoverConditions = new bool[] {
        false,
        false,
        false,
        false,
        false};
      this.lvVertreter.RecoverIndexes = new int[] {
        -1,
        -1};
      this.lvVertreter.RecoverText = "";
      this.lvVertreter.ShowNeuItem = false;
      this.lvVertreter.Size = new System.Drawing.Size(392, 128);
      this.lvVertreter.SpalteAnpassen = true;
      this.lvVertreter.SpaltenGeschützt = new int[] {
        0,
        0};
      this.lvVertreter.TabIndex = 1001;
      this.lvVertreter.UseCompatibleStateImageBehavior = false;
      this.lvVertreter.View = System.Windows.Forms.View.Details;
      this.lvVertreter.UpdateItem += new WindowsControlLibrary.SpecialControls.UpdateItemEventHandler(this.lvVertreter_UpdateItem);
      this.lvVertreter.DrawListViewItem += new System.Windows.Forms.DrawItemEventHandler(this.lvVertreter_DrawListViewItem);
      // 
      // chVertreter
      // 
      this.chVertreter.Text = "Vertreter";
      this.chVertreter.Width = 208;
      // 
      // chAnteil
      // 
      this.chAnteil.Text = "Anteil in %";
      this.chAnteil.Width = 76;
      // 
      // cbAnteilManuellZuordnen
      // 
      this.cbAnteilManuellZuordnen.Location = new System.Drawing.Point(16, 152);
      this.cbAnteilManuellZuordnen.Name = "cbAnteilManuellZuordnen";
      this.cbAnteilManuellZuordnen.Size = new System.Drawing.Size(240, 24);
      this.cbAnteilManuellZuordnen.TabIndex = 1003;
      this.cbAnteilManuellZuordnen.Text = "Anteil manuell zuordnen";
      this.cbAnteilManuellZuordnen.CheckedChanged += new System.EventHandler(this.AnteilZuordnung_CheckedChanged);
      // 
      // cbAnteilGleichAufteilen
      // 
      this.cbAnteilGleichAufteilen.Location = new System.Drawing.Point(16, 80);
      this.cbAnteilGleichAufteilen.Name = "cbAnteilGleichAufteilen";
      this.cbAnteilGleichAufteilen.Size = new System.Drawing.Size(240, 24);
      this.cbAnteilGleichAufteilen.TabIndex = 1003;
      this.cbAnteilGleichAufteilen.Text = "Anteil gleich aufteilen";
      this.cbAnteilGleichAufteilen.CheckedChanged += new System.EventHandler(this.AnteilZuordnung_CheckedChanged);
      // 
      // labHinweis
      // 
      this.labHinweis.Location = new System.Drawing.Point(8, 8);
      this.labHinweis.Name = "labHinweis";
      this.labHinweis.Size = new System.Drawing.Size(400, 56);
      this.labHinweis.TabIndex = 1004;
      this.labHinweis.Text = "Die Position konnte mehreren Vertretern zugeordnet werden! Wollen Sie die Anteile " +
          "manuell zuordnen, oder soll automatisch jedem Vertreter der gleiche Anteil zugeo" +
          "rdnet werden?  ";
      this.labHinweis.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // tbGesamtprozent
      // 
      this.tbGesamtprozent.Format = "n0";
      this.tbGesamtprozent.Location = new System.Drawing.Point(224, 112);
      this.tbGesamtprozent.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
      this.tbGesamtprozent.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
      this.tbGesamtprozent.Name = "tbGesamtprozent";
      this.tbGesamtprozent.Size = new System.Drawing.Size(80, 21);
      this.tbGesamtprozent.TabIndex = 1005;
      this.tbGesamtprozent.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
      // 
      // label1
      // 
      this.label1.Location = new System.Drawing.Point(304, 112);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(16, 23);
      this.label1.TabIndex = 1006;
      this.label1.Text = "%";
      this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label2
      // 
      this.label2.Location = new System.Drawing.Point(144, 112);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(80, 23);
      this.label2.TabIndex = 1006;
      this.label2.Text = "Von Gesamt:";
      this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // AnteilZuordnungsDlg
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
      this.ClientSize = new System.Drawing.Size(426, 367);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.tbGesamtprozent);
      this.Controls.Add(this.labHinweis);
      this.Controls.Add(this.cbAnteilManuellZuordnen);
      this.Controls.Add(this.cbJedePositionEinzelnAbfragen);
      this.Controls.Add(this.lvVertreter);
      this.Controls.Add(this.cbAnteilGleichAufteilen);
      this.Controls.Add(this.label2);
      this.Name = "AnteilZuordnungsDlg";
      this.Text = "Anteile zuweisen";
      this.Controls.SetChildIndex(this.buttonPanel, 0);
      this.Controls.SetChildIndex(this.label2, 0);
      this.Controls.SetChildIndex(this.cbAnteilGleichAufteilen, 0);
      this.Controls.SetChildIndex(this.lvVertreter, 0);
      this.Controls.SetChildIndex(this.cbJedePositionEinzelnAbfragen, 0);
      this.Controls.SetChildIndex(this.cbAnteilManuellZuordnen, 0);
      this.Controls.SetChildIndex(this.labHinweis, 0);
      this.Controls.SetChildIndex(this.tbGesamtprozent, 0);
      this.Controls.SetChildIndex(this.label1, 0);
      this.buttonPanel.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();

		}
		#endregion
	}
}
