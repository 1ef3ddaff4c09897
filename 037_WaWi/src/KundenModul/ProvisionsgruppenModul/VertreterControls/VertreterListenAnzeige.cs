/*
 * Shows, in a two-column list, the representatives and their commission groups that apply to
 * either a customer or a sales area, chosen by typ. The User setter supplies the database
 * connection, so it must run before a non-zero FremdID triggers VertreterAuflisten. A blue
 * "Bearbeiten" row is kept at the top while the control is unprotected. Activating any row opens
 * VertreterEditior with the last query result, and a dialog result of OK reloads the list.
 */
namespace WaWi.Geschäftspartner.ProvisionsgruppenModul.VertreterControls
{
  using global::ProvisionsgruppenModul;
using WindowsControlLibrary.BaseControls.ListViewControl;
  using KundenModul.ProvisionsgruppenModul.VertreterControls;
  using System;
  using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
  using System.Collections.Generic;
  using System.Text;
  using System.Windows.Forms;
  using System.Data;
  using System.ComponentModel;
  using WindowsControlLibrary.Benutzerverwaltung;
  using DatabaseLibrary;
  using WindowsControlLibrary;
  using WindowsControlLibrary.Globalization;

  public class VertreterListenAnzeige : System.Windows.Forms.UserControl, IProtectableControl
  {
    private System.ComponentModel.IContainer components;
    private ColumnHeader chName;
    private ZephirListView lvVertreter;
    private ColumnHeader chProvisionsgruppe;

    public AnzeigeTyp typ;
    private string kundennummer = "";
    /// <summary>
    /// Single shared row instance. Its Index of -1 shows it is not currently in the list.
    /// </summary>
    private ListViewItem neuItem;
    private User user;
    private DB_Connection dbConn;

    private int fremdID;
    private bool isProtected;
    ZephirDataTable zdt;



    public VertreterListenAnzeige()
    {
      typ = AnzeigeTyp.Kunde;

      // This call is required by the Windows Form Designer.
      InitializeComponent();

      neuItem = new ListViewItem(new string[] { "Bearbeiten" }, -1, System.Drawing.Color.Blue, System.Drawing.Color.Empty, null);
    }
    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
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

    #region Component Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.lvVertreter = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
        this.chName = new System.Windows.Forms.ColumnHeader();
        this.chProvisionsgruppe = new System.Windows.Forms.ColumnHeader();
        this.SuspendLayout();
        // 
        // lvVertreter
        // 
        this.lvVertreter.Alignment = System.Windows.Forms.ListViewAlignment.Default;
        this.lvVertreter.AllowColumnReorder = true;
        this.lvVertreter.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
        this.lvVertreter.BackColor = System.Drawing.SystemColors.Window;
        this.lvVertreter.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chName,
            this.chProvisionsgruppe});
        this.lvVertreter.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte) (0)));
        this.lvVertreter.ForeColor = System.Drawing.SystemColors.ControlText;
        this.lvVertreter.FullRowSelect = true;
        this.lvVertreter.GridLines = true;
        this.lvVertreter.HideSelection = false;
        this.lvVertreter.Location = new System.Drawing.Point(0, 0);
        this.lvVertreter.Name = "lvVertreter";
        this.lvVertreter.Protected = false;
        this.lvVertreter.Size = new System.Drawing.Size(168, 152);
        this.lvVertreter.TabIndex = 0;
        this.lvVertreter.UseCompatibleStateImageBehavior = false;
        this.lvVertreter.View = System.Windows.Forms.View.Details;
        this.lvVertreter.ItemActivate += new System.EventHandler(this.lvVertreter_ItemActivate);
        // 
        // chName
        // 
        this.chName.Text = "Name";
        this.chName.Width = 100;
        // 
        // chProvisionsgruppe
        // 
        this.chProvisionsgruppe.Text = "Provisionsgruppe";
        this.chProvisionsgruppe.Width = 100;
        // 
        // VertreterListenAnzeige
        // 
        this.Controls.Add(this.lvVertreter);
        this.Name = "VertreterListenAnzeige";
        this.Size = new System.Drawing.Size(168, 152);
        this.ResumeLayout(false);

    }
    #endregion

    #region Properties
    public AnzeigeTyp AnzeigeTyp
    {
      set 
      {
        typ = value;
      }
      get 
      {
        return typ;
      }
    }

    public bool Protected
    {
      set 
      {
        isProtected = value;
        // When protected, the edit row is removed. When unprotected, it is inserted only if
        // absent, so repeated false assignments never add a second copy.
        if(isProtected)
        {
          lvVertreter.Items.Remove(neuItem);
        }
        else
        {
          if(neuItem.Index==-1)
            lvVertreter.Items.Insert(0, neuItem);
        }

        lvVertreter.Protected = value;
      }
      get 
      {
        return isProtected;
      }
    }

    [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)] 
    public Benutzerverwaltung.User User
    {
      set
      {
        user = value;
        // Caches the user's connection; VertreterAuflisten reads dbConn rather than user.
        dbConn = user.Datenbankverbindung;
      }
    }
    [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)] 
    public int FremdID 
    {
      get 
      {
        return fremdID;
      }
      set
      {
        fremdID = value;
        // Zero triggers no listing, so the list keeps whatever it last showed.
        if(fremdID!=0)
          VertreterAuflisten(fremdID);
      }
    }
    #endregion

    #region Methoden
    public void VertreterAuflisten(int fremdID)
    {
      lvVertreter.BeginUpdate();
      // Clearing also removes neuItem, which is re-added after the load when unprotected.
      lvVertreter.Items.Clear();
      ListViewItem lvItem;
      string sql = null;

      switch(typ)
      {
        case AnzeigeTyp.Kunde:
          // Customer rows are found by the customer number, not the ID. Conditions cover a number
          // range, so customer number 1500 matches a condition with aObjektvon 1000 and aObjektbis
          // 1999.
          kundennummer = dbConn.gettext("SELECT nummer FROM kunden WHERE kundenID = " + fremdID);
          long kundennummerWert;
          // If the number is missing or not an integer, sql stays null and only the edit row
          // appears.
          if(kundennummer!=null && long.TryParse(kundennummer, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out kundennummerWert))
            sql = "SELECT a.vertreterID, a.aName, p.Nummer, p.aBezeichnung FROM vertreter a, vertreterkonditionen b, provisionsgruppen p WHERE b.eArt = " + KonditionenTyp.Kunde.ID + " AND a.vertreterID = b.vertreterID " + 
              " AND p.provisionsgruppenID = b.provisionsgruppenID " + 
              "AND b.aObjektvon <= " + kundennummerWert.ToString(System.Globalization.CultureInfo.InvariantCulture) + " AND b.aObjektbis >= " + kundennummerWert.ToString(System.Globalization.CultureInfo.InvariantCulture);
          break;
        case AnzeigeTyp.Verkaufsgebiet:
          // Sales-area conditions match the area ID directly through ObjektvonID, with no range
          // check.
          sql = "SELECT a.vertreterID, a.aName, p.Nummer, p.aBezeichnung FROM vertreter a, vertreterkonditionen b, provisionsgruppen p WHERE b.eArt = " + KonditionenTyp.Verkaufsgebiet.ID + " AND a.vertreterID = b.vertreterID" + 
              " AND p.provisionsgruppenID = b.provisionsgruppenID" +
              " AND b.ObjektvonID = " + fremdID;
          break;
      }
      if(sql!=null)
      {
        // Kept in a field because lvVertreter_ItemActivate passes this result to the editor.
        zdt = new ZephirDataTable(dbConn, sql);
        zdt.First();
        while(!zdt.EOF)
        {
          // Sub-items are sized to the column count so the column-index assignments below have a
          // slot.
          lvItem = new ListViewItem(new string[lvVertreter.Columns.Count]);
          // The representative ID is kept in Tag; the displayed text holds only the name.
          lvItem.Tag = zdt.GetInt32("vertreterID");
          lvItem.SubItems[chName.Index].Text = zdt.GetString("aName");
          // Joins group number and designation with a space, e.g. "3" and "Standard" give "3
          // Standard".
          lvItem.SubItems[chProvisionsgruppe.Index].Text = Sprachtools.Translate("{0} {1}", zdt.GetString("Nummer"), zdt.GetString("aBezeichnung"));
          lvVertreter.Items.Add(lvItem);
          zdt.Next();
        }
      }
      lvVertreter.EndUpdate();
      // Inserted after EndUpdate at index 0, so the edit row heads the freshly loaded list.
      if(!isProtected)
        lvVertreter.Items.Insert(0, neuItem);
    }

    #endregion

    private void lvVertreter_ItemActivate(object sender, System.EventArgs e)
    {
      // Protected mode makes every row inert, including the edit row.
      if(isProtected)
        return;
      VertreterEditior vertEd = new VertreterEditior(user, zdt, fremdID, (global::KundenModul.ProvisionsgruppenModul.VertreterControls.AnzeigeTyp)typ);
      if(vertEd.ShowDialog()==DialogResult.OK)
      {
        // Reloads with the stored fremdID so the list reflects the editor's changes.
        VertreterAuflisten(fremdID);
      }
    }
  }
}
