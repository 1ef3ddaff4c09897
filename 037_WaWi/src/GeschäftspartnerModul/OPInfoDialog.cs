/*
 * Shows the open items of one account in a read-only details list and closes on the configured
 * cancel key. The constructor builds the controls and then runs the query once, so the list is
 * never refreshed while the dialog is open. SucheBeginnen joins the open-items table with
 * customers and bookings and matches the customer number against kontoID. It skips items whose
 * remaining balance is zero, formats the rest into rows and adds them in one batch.
 */
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Base;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using WindowsControlLibrary;

namespace GeschäftspartnerModul
{
  /// <summary>
  /// Formular zur Anzeige der offenen Posten eines Kontos.
  /// </summary>
  public class OPInfoDialog : ZephirBaseDialog
  {
    private System.ComponentModel.Container components = null;
    private ZephirListView lvOPListView;
    private System.Windows.Forms.ColumnHeader chBelegNR;
    private System.Windows.Forms.ColumnHeader chBelDatum;
    private System.Windows.Forms.ColumnHeader chFoSkonto;
    private System.Windows.Forms.ColumnHeader chOP;
    private System.Windows.Forms.ColumnHeader chBuchText;
    private System.Windows.Forms.ColumnHeader chUrSoll;
    private System.Windows.Forms.ColumnHeader chUrHaben;
    private System.Windows.Forms.ColumnHeader chFmSkonto1;
    private System.Windows.Forms.ColumnHeader chFmSkonto2;
    private System.Windows.Forms.ColumnHeader chSkonto1;
    private System.Windows.Forms.ColumnHeader chSkonto2;
    private System.Windows.Forms.ColumnHeader chMStatus;
    private System.Windows.Forms.ColumnHeader chMahnstufe;
    private ColumnHeader chLtzMahn;


    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();

      base.Dispose(disposing);
    }

    #region Vom Komponenten-Designer generierter Code
    /// <summary>
    /// Erforderliche Methode für die Designerunterstützung. 
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OPInfoDialog));
      this.lvOPListView = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
      this.chBelegNR = new System.Windows.Forms.ColumnHeader();
      this.chBelDatum = new System.Windows.Forms.ColumnHeader();
      this.chFoSkonto = new System.Windows.Forms.ColumnHeader();
      this.chOP = new System.Windows.Forms.ColumnHeader();
      this.chBuchText = new System.Windows.Forms.ColumnHeader();
      this.chUrSoll = new System.Windows.Forms.ColumnHeader();
      this.chUrHaben = new System.Windows.Forms.ColumnHeader();
      this.chFmSkonto1 = new System.Windows.Forms.ColumnHeader();
      this.chFmSkonto2 = new System.Windows.Forms.ColumnHeader();
      this.chSkonto1 = new System.Windows.Forms.ColumnHeader();
      this.chSkonto2 = new System.Windows.Forms.ColumnHeader();
      this.chMStatus = new System.Windows.Forms.ColumnHeader();
      this.chMahnstufe = new System.Windows.Forms.ColumnHeader();
      this.chLtzMahn = new System.Windows.Forms.ColumnHeader();
      this.SuspendLayout();
      // 
      // lvOPListView
      // 
      this.lvOPListView.AllowColumnReorder = true;
      this.lvOPListView.BackColor = System.Drawing.Color.Beige;
      this.lvOPListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chBelegNR,
            this.chBelDatum,
            this.chFoSkonto,
            this.chOP,
            this.chBuchText,
            this.chUrSoll,
            this.chUrHaben,
            this.chFmSkonto1,
            this.chFmSkonto2,
            this.chSkonto1,
            this.chSkonto2,
            this.chMStatus,
            this.chMahnstufe,
            this.chLtzMahn});
      this.lvOPListView.Dock = System.Windows.Forms.DockStyle.Fill;
      this.lvOPListView.ForeColor = System.Drawing.SystemColors.ControlText;
      this.lvOPListView.FullRowSelect = true;
      this.lvOPListView.GridLines = true;
      this.lvOPListView.HideSelection = false;
      this.lvOPListView.Location = new System.Drawing.Point(1, 1);
      this.lvOPListView.MultiSelect = true;
      this.lvOPListView.Name = "lvOPListView";
      this.lvOPListView.Protected = true;
      this.lvOPListView.Size = new System.Drawing.Size(971, 464);
      this.lvOPListView.TabIndex = 18;
      this.lvOPListView.UseCompatibleStateImageBehavior = false;
      this.lvOPListView.View = System.Windows.Forms.View.Details;
      // 
      // chBelegNR
      // 
      this.chBelegNR.Text = "Belegnr.";
      this.chBelegNR.Width = 57;
      // 
      // chBelDatum
      // 
      this.chBelDatum.Text = "Belegdatum";
      this.chBelDatum.Width = 79;
      // 
      // chFoSkonto
      // 
      this.chFoSkonto.Text = "Fällig o.SK";
      this.chFoSkonto.Width = 71;
      // 
      // chOP
      // 
      this.chOP.Text = "OP-Betrag";
      this.chOP.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.chOP.Width = 69;
      // 
      // chBuchText
      // 
      this.chBuchText.Text = "Buchungstext";
      this.chBuchText.Width = 86;
      // 
      // chUrSoll
      // 
      this.chUrSoll.Text = "Urspr.Soll";
      this.chUrSoll.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.chUrSoll.Width = 66;
      // 
      // chUrHaben
      // 
      this.chUrHaben.Text = "Urspr.Haben";
      this.chUrHaben.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.chUrHaben.Width = 82;
      // 
      // chFmSkonto1
      // 
      this.chFmSkonto1.Text = "Fällig SK1";
      this.chFmSkonto1.Width = 68;
      // 
      // chFmSkonto2
      // 
      this.chFmSkonto2.Text = "Fällig SK2";
      this.chFmSkonto2.Width = 68;
      // 
      // chSkonto1
      // 
      this.chSkonto1.Text = "Skonto1";
      this.chSkonto1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.chSkonto1.Width = 58;
      // 
      // chSkonto2
      // 
      this.chSkonto2.Text = "Skonto2 ";
      this.chSkonto2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // chMStatus
      // 
      this.chMStatus.Text = "Mahnstatus";
      this.chMStatus.Width = 76;
      // 
      // chMahnstufe
      // 
      this.chMahnstufe.Text = "Mahnstufe";
      this.chMahnstufe.Width = 69;
      // 
      // chLtzMahn
      // 
      this.chLtzMahn.Text = "Ltz.Mahn";
      // 
      // OPInfoDialog
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
      this.ClientSize = new System.Drawing.Size(973, 466);
      this.Controls.Add(this.lvOPListView);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.IsMdiContainer = true;
      this.KeyPreview = true;
      this.MinimumSize = new System.Drawing.Size(688, 344);
      this.Name = "OPInfoDialog";
      this.Padding = new System.Windows.Forms.Padding(1);
      this.ShowInTaskbar = true;
      this.StartPosition = System.Windows.Forms.FormStartPosition.WindowsDefaultLocation;
      this.Text = "Offene Posten";
      this.ResumeLayout(false);

    }
    #endregion

    public OPInfoDialog(int kontoID)
    {
      InitializeComponent();
      // Runs only here, so the list reflects the data at the moment the dialog is created.
      SucheBeginnen(kontoID);
    }
        

    private void SucheBeginnen(int kontoID)
    {
      // Without a current user or with an invalid id, the method returns silently and the dialog
      // opens with an empty list.
      if (User.Current == null)
        return;

      if (!DatabaseLibrary.Base.DatensatzToolkit.IsValidID(kontoID))
        return;



      // Restbetrag is remaining Haben minus remaining Soll, so a debit item with Soll 100 and
      // Haben 0 yields -100 and is shown as -100.00.
      string selectString = "select k.Nummer as Nummer,op.*, b.aBuchungText as text, " +
            " op.fpUmsatzHaben - op.fpUmsatzSoll as opbetrag," +
            " op.fpRestbetragHaben - op.fpRestbetragSoll as Restbetrag";
      // The account number is concatenated into the SQL text as an integer. The WHERE on k.Nummer
      // drops items with no matching customer despite the left join.
      string fromString = " from offene_Posten op left join Kunden k on op.KundenID = k.KundenID " +
              " left join Buchung b on op.BuchungID = b.BuchungID where k.Nummer = " + kontoID;

      // The capacity of 1000 only preallocates; the list grows past it if more rows come back.
      List<ListViewItem> items = new List<ListViewItem>(1000);

      using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(selectString + fromString))
      {
        while (reader.Read())
        {
          decimal dRestbetrag1 = reader.GetDecimal("Restbetrag");

          // A remaining balance of exactly zero counts as settled, and the row is left out.
          if (dRestbetrag1 != 0)
          {
            // The string array has one slot per column, so every SubItems index below exists. Each
            // cell is addressed by its header's Index, which column reordering by the user does
            // not change.
            ListViewItem item = new ListViewItem(new string[this.lvOPListView.Columns.Count]);
            item.SubItems[this.chBelegNR.Index].Text = reader.GetString("aBelegNr1");
            // Both null and DateTime.MinValue mean no reminder yet and leave the cell empty.
            item.SubItems[this.chLtzMahn.Index].Text = reader.GetZephirDate("dateLtzMahn") == null || reader.GetZephirDate("dateLtzMahn") == DateTime.MinValue ? "" : reader.GetDateTime("dateLtzMahn").ToShortDateString();
            item.SubItems[this.chUrSoll.Index].Text = reader.GetDecimal("fpUmsatzSoll").ToString("n2");
            item.SubItems[this.chUrHaben.Index].Text = reader.GetDecimal("fpUmsatzHaben").ToString("n2");
            item.SubItems[this.chBuchText.Index].Text = reader.GetString("text");
            item.SubItems[this.chBelDatum.Index].Text = reader.GetDateTime("dateBelegDatum").ToShortDateString();
            item.SubItems[this.chFmSkonto1.Index].Text = reader.GetDateTime("datefaelligmitsk1").ToShortDateString();
            item.SubItems[this.chFmSkonto2.Index].Text = reader.GetDateTime("datefaelligmitsk2").ToShortDateString();
            item.SubItems[this.chFoSkonto.Index].Text = reader.GetDateTime("datefaelligohnesk").ToShortDateString();
            item.SubItems[this.chMahnstufe.Index].Text = reader.GetString("Mahnstufe");
            // A true flag leaves the cell blank; false shows the reminder-block text.
            item.SubItems[this.chMStatus.Index].Text = reader.GetBoolean("bMahnstatus") ? "" : "Mahnsperre";
            // "n2" uses the current culture with group separators and two decimals, e.g. 1234.5
            // becomes 1,234.50 under en-US.
            item.SubItems[this.chOP.Index].Text = dRestbetrag1.ToString("n2");
            item.SubItems[this.chSkonto1.Index].Text = reader.GetDecimal("fpSkontoBetrag1").ToString("n2");
            item.SubItems[this.chSkonto2.Index].Text = reader.GetDecimal("fpSkontoBetrag2").ToString("n2");

            items.Add(item);
          }
        }
      }

      lvOPListView.Items.Clear();
      // BeginUpdate/EndUpdate suppress repainting while the whole array is added at once.
      this.lvOPListView.BeginUpdate();
      this.lvOPListView.Items.AddRange(items.ToArray());
      this.lvOPListView.EndUpdate();

      // The guard is needed because EnsureVisible(-1) on an empty list would throw.
      if (lvOPListView.Items.Count > 0)
        lvOPListView.EnsureVisible(lvOPListView.Items.Count - 1);
    }

    protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
    {
      // The cancel key comes from the configurable key mapping; returning true stops the keystroke
      // from reaching child controls.
      if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Cancel))
      {
        this.DialogResult = DialogResult.Cancel;
        this.Close();
        return true;
      }

      return base.ProcessCmdKey(ref msg, keyData);
    }
  }
}
