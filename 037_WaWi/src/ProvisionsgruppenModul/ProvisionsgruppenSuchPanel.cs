/*
 * Searches commission groups and lists number and description, with each row's database id kept in
 * its Tag. Typing starts a 500 ms timer whose tick runs the search with the current text and field
 * choice. Changing the field in the combo box searches immediately. A search needs the connection
 * set through DataBase. It builds a WHERE clause for the chosen columns, counts all matches for
 * the status label and then loads at most DisplayMax rows.
 */
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.BaseControls;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;


namespace ProvisionsgruppenModul
{
  public class ProvisionsgruppenSuchPanel : SuchPanel
  {
    private Container components = null;
    private Panel panel1;
    public GroupBox groupBox1;
    private ZephirLabel label1;
    private Timer suchVerzögerungsTimer;
    private const string AlleFelder = "Alle Felder";
    private const string Nummer = "Nummer";
    private const string Bezeichnung = "Bezeichnung";
    public FocusableGroupBox grpProvisionsgruppen;
    /// <summary>
    /// Upper limit of rows loaded per search, adjustable through DisplayMax; the status label still
    /// reports the full match count.
    /// </summary>
    private int displayMax = 5000;
    private ZephirListView lvProvisionsgruppe;
    private ColumnHeader chNummer;
    private ColumnHeader chBezeichnung;
    public ZephirTextBox tbSuchText;
    private ZephirComboBox cobSuchFelder;
    private ZephirLabel lbSearchResult;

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
      this.components = new System.ComponentModel.Container();
      this.panel1 = new System.Windows.Forms.Panel();
      this.grpProvisionsgruppen = new WindowsControlLibrary.FocusableGroupBox();
      this.lvProvisionsgruppe = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
      this.chNummer = new System.Windows.Forms.ColumnHeader();
      this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.lbSearchResult = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.tbSuchText = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.cobSuchFelder = new WindowsControlLibrary.BaseControls.ZephirComboBox();
      this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(this.components);
      this.panel1.SuspendLayout();
      this.grpProvisionsgruppen.SuspendLayout();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.grpProvisionsgruppen);
      this.panel1.Controls.Add(this.groupBox1);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel1.Location = new System.Drawing.Point(0, 0);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(392, 504);
      this.panel1.TabIndex = 18;
      // 
      // grpProvisionsgruppen
      // 
      this.grpProvisionsgruppen.Controls.Add(this.lvProvisionsgruppe);
      this.grpProvisionsgruppen.Dock = System.Windows.Forms.DockStyle.Fill;
      this.grpProvisionsgruppen.ForeColor = System.Drawing.Color.Black;
      this.grpProvisionsgruppen.Location = new System.Drawing.Point(0, 80);
      this.grpProvisionsgruppen.Name = "grpProvisionsgruppen";
      this.grpProvisionsgruppen.Size = new System.Drawing.Size(392, 424);
      this.grpProvisionsgruppen.TabIndex = 1;
      this.grpProvisionsgruppen.TabStop = false;
      this.grpProvisionsgruppen.Text = "Provisionsgruppen";
      // 
      // lvProvisionsgruppe
      // 
      this.lvProvisionsgruppe.AllowColumnReorder = true;
      this.lvProvisionsgruppe.BackColor = System.Drawing.SystemColors.Window;
      this.lvProvisionsgruppe.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNummer,
            this.chBezeichnung});
      this.lvProvisionsgruppe.Dock = System.Windows.Forms.DockStyle.Fill;
      this.lvProvisionsgruppe.ForeColor = System.Drawing.SystemColors.ControlText;
      this.lvProvisionsgruppe.FullRowSelect = true;
      this.lvProvisionsgruppe.GridLines = true;
      this.lvProvisionsgruppe.HideSelection = false;
      this.lvProvisionsgruppe.Location = new System.Drawing.Point(3, 17);
      this.lvProvisionsgruppe.Name = "lvProvisionsgruppe";
      this.lvProvisionsgruppe.Protected = false;
      this.lvProvisionsgruppe.Size = new System.Drawing.Size(386, 404);
      this.lvProvisionsgruppe.TabIndex = 15;
      this.lvProvisionsgruppe.UseCompatibleStateImageBehavior = false;
      this.lvProvisionsgruppe.View = System.Windows.Forms.View.Details;
      // 
      // chNummer
      // 
      this.chNummer.Text = "Nummer";
      this.chNummer.Width = 80;
      // 
      // chBezeichnung
      // 
      this.chBezeichnung.Text = "Bezeichnung";
      this.chBezeichnung.Width = 200;
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.lbSearchResult);
      this.groupBox1.Controls.Add(this.tbSuchText);
      this.groupBox1.Controls.Add(this.label1);
      this.groupBox1.Controls.Add(this.cobSuchFelder);
      this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
      this.groupBox1.Location = new System.Drawing.Point(0, 0);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(392, 80);
      this.groupBox1.TabIndex = 0;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Suche";
      // 
      // lbSearchResult
      // 
      this.lbSearchResult.Location = new System.Drawing.Point(8, 56);
      this.lbSearchResult.Name = "lbSearchResult";
      this.lbSearchResult.Size = new System.Drawing.Size(256, 16);
      this.lbSearchResult.TabIndex = 18;
      this.lbSearchResult.Text = "label2";
      this.lbSearchResult.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tbSuchText
      // 
      this.tbSuchText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
      this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbSuchText.Location = new System.Drawing.Point(88, 24);
      this.tbSuchText.Name = "tbSuchText";
      this.tbSuchText.Size = new System.Drawing.Size(176, 21);
      this.tbSuchText.TabIndex = 0;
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
      this.cobSuchFelder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.cobSuchFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cobSuchFelder.Location = new System.Drawing.Point(272, 24);
      this.cobSuchFelder.Name = "cobSuchFelder";
      this.cobSuchFelder.Size = new System.Drawing.Size(104, 23);
      this.cobSuchFelder.TabIndex = 1;
      this.cobSuchFelder.SelectedIndexChanged += new System.EventHandler(this.cobSuchFelder_SelectedIndexChanged);
      // 
      // suchVerzögerungsTimer
      // 
      this.suchVerzögerungsTimer.Tick += new System.EventHandler(this.suchVerzögerungsTimer_Tick);
      // 
      // ProvisionsgruppenSuchPanel
      // 
      this.Controls.Add(this.panel1);
      this.Name = "ProvisionsgruppenSuchPanel";
      this.Size = new System.Drawing.Size(392, 504);
      this.panel1.ResumeLayout(false);
      this.grpProvisionsgruppen.ResumeLayout(false);
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.ResumeLayout(false);

    }
    #endregion

    public override void SuchfeldFokussieren()
    {
      this.tbSuchText.Focus();
    }

    public override void Listenwechsel()
    {
      this.ProvisionsgruppenListView.Focus();
    }
    public override WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView ActiveListView
    {
      get { return this.ProvisionsgruppenListView; }
    }

    public ProvisionsgruppenSuchPanel()
    {
      InitializeComponent();

      this.cobSuchFelder.Items.Add(AlleFelder);
      this.cobSuchFelder.Items.Add(Nummer);
      this.cobSuchFelder.Items.Add(Bezeichnung);
      // The combo's text selects the branch in SucheBeginnen, so items must stay equal to the
      // three constants.
      this.cobSuchFelder.Text = AlleFelder;

      // One column type per column, in column order.
      this.ProvisionsgruppenListView.SetColumnTypes(
        ZephirColumnTypes.Text,
        ZephirColumnTypes.Text);
    }
    public int DisplayMax
    {
      get { return displayMax; }
      set { displayMax = value; }
    }
    public DatabaseLibrary.DB_Connection DataBase
    {
      set
      {
        // Until a connection is assigned here, every search returns at once.
        this.dbConn = value;
      }
    }
    public ZephirListView ProvisionsgruppenListView
    {
      get
      {
        return this.lvProvisionsgruppe;
      }
    }
    public void VorauswahlSetzen(string nummer)
    {
      // A non-empty number goes into the text box and triggers the delayed search through
      // TextChanged. Otherwise all groups are searched at once by number with the "*" pattern.
      if (nummer != null && nummer != "")
      {
        this.tbSuchText.Text = nummer;
      }
      else
      {
        this.SucheBeginnen("*", Nummer);
      }
    }
    public override void SucheBeginnen()
    {
      this.SucheBeginnen(this.tbSuchText.Text, this.cobSuchFelder.Text);
    }
    private void SucheBeginnen(string search, string searchLocation)
    {
      if (this.dbConn == null)
        return;

      string selectString = " select p.ProvisionsgruppenID, p.aBezeichnung, p.nummer ";
      // The "1=1 and" prefix lets the toolkit's condition always be appended directly after "and".
      string fromString = " from provisionsgruppen p  where 1=1 and ";

      // An empty search text becomes "*", the same pattern VorauswahlSetzen passes to list all
      // groups.
      if (search == "")
        search = "*";

      switch (searchLocation)
      {
        case AlleFelder:
          fromString += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "nummer", "aBezeichnung" }, search);
          break;

        case Nummer:
          fromString += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "nummer" }, search);
          break;

        case Bezeichnung:
          fromString += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "aBezeichnung" }, search);
          break;
      }

      // The count reuses the same FROM and WHERE text, so it covers every match, not only the rows
      // loaded below.
      int count = int.Parse(this.dbConn.gettext("select count(distinct p.ProvisionsgruppenID) " + fromString));
      DisplayResultStatus(count);

      ArrayList arr = new ArrayList(100);

      using (IDataReaderEx reader = this.dbConn.getResultReaderEx(selectString + fromString))
      {
        // The loop stops at DisplayMax: with 7000 matches and the default 5000, the label reports
        // 7000 and exactly 5000 rows are loaded.
        while (arr.Count < this.DisplayMax && reader.Read())
        {
          ListViewItem item = new ListViewItem(new string[this.lvProvisionsgruppe.Columns.Count]);
          item.SubItems[this.chNummer.Index].Text = reader.GetString("nummer");
          item.SubItems[this.chBezeichnung.Index].Text = reader.GetString("aBezeichnung");
          // The id in Tag lets callers map a selected row back to its commission group.
          item.Tag = reader.GetInt32("ProvisionsgruppenID");

          arr.Add(item);
        }
      }

      lvProvisionsgruppe.Items.Clear();
      this.lvProvisionsgruppe.BeginUpdate();
      this.lvProvisionsgruppe.Items.AddRange((ListViewItem[])arr.ToArray(typeof(ListViewItem)));
      this.lvProvisionsgruppe.EndUpdate();
    }

    private void DisplayResultStatus(int count)
    {
      // A count exactly equal to DisplayMax falls through to the plain record-count message.
      if (count > this.DisplayMax)
      {
        // The actual count is concatenated into the text before translation, while DisplayMax is
        // passed as the {0} argument.
        this.lbSearchResult.Text = Sprachtools.Translate("Zu viele Datensätze gefunden(" + count + "). Es werden nur die ersten {0} angezeigt.", this.DisplayMax);
      }
      else if (count == 0)
      {
        this.lbSearchResult.Text = Sprachtools.Translate("Keine Datensätze gefunden.");
      }
      else
      {
        this.lbSearchResult.Text = Sprachtools.Translate("Datensätze: {0}", count);
      }
    }
    private void cobSuchFelder_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      this.SucheBeginnen(this.tbSuchText.Text, this.cobSuchFelder.Text);
    }

    private void tbSuchText_TextChanged(object sender, System.EventArgs e)
    {
      // A running timer is not restarted, so the search fires 500 ms after the first keystroke of
      // a burst, not after the last one.
      if (!this.suchVerzögerungsTimer.Enabled)
      {
        this.suchVerzögerungsTimer.Interval = 500;
        this.suchVerzögerungsTimer.Start();
      }
    }
    private void suchVerzögerungsTimer_Tick(object sender, System.EventArgs e)
    {
      // Stopping first makes each tick run the search once; the next text change starts the timer
      // again.
      this.suchVerzögerungsTimer.Stop();
      SucheBeginnen();
    }
  }
}
