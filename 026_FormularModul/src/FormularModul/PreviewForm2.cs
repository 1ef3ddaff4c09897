/*
 * Shows a report preview window in which the user picks one of several stored form variants and
 * can print, fax, mail or export it. A loading constructor or Laden runs Laden_, which builds the
 * controls, stores the data sources and then takes one of two paths: in quick-print mode it prints
 * at once through kbase.QuickPrint, and otherwise it fills cbFormulare with the forms in a
 * FormularID range and preselects the variant this user last used. Selecting an entry runs
 * Do_Load, which loads and prepares the report once per entry and caches it on the entry. On close
 * the cached reports are disposed and the zoom, the chosen variant and the window values are saved
 * for the next opening.
 */
using DatabaseLibrary;
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Text;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Mandanten;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using ZephirCR = CrystalDecisions.Shared;

using CrystalDecisions.Windows.Forms;

namespace FormularModul
{
  /// <summary>
  /// Zusammenfassung für PreviewForm.
  /// </summary>
  public class PreviewForm2 : Form, IPreviewForm, INativeForm
  {
    /// <summary>
    /// Backing delegate for ReportDocumentErzeugt; Laden_ also adds the handler passed to it, and
    /// Do_Load invokes it and hands it on to PrepareReport.
    /// </summary>
    private ReportDocumentErzeugtHandler u;
    bool firstTimeVisible = true;
    Benutzerverwaltung.User user;
    DB_Connection dbConn;
    ZephirDataTable zdt1;
    /// <summary>
    /// Starting at -1 means the first real selection always differs from currIdx and triggers a
    /// load.
    /// </summary>
    int currIdx = -1;//aktuell ausgewähltes Formular
    IKernel kbase;

    Fenvito.Mailing.MailMessage emailHeader;
    bool isEmail;//Email eingehend
    bool datenbankAnmeldung = true;
    /// <summary>
    /// -1 until Laden_ runs, then 1 for quick print and 0 for the normal preview; Show, ShowDialog
    /// and Schnelldruck test only for 1.
    /// </summary>
    int schnelldruck = -1;
    bool komplettesDataset;
    /// <summary>
    /// FormularID range read by Laden_, used for the form list query, the preference lookup and the
    /// preference save on close.
    /// </summary>
    Int32 min_id, max_id;
    string caption;
    /// <summary>
    /// faxFirstLoad and alteFaxNr let every fax run start from the fax number that was present on
    /// the first fax click.
    /// </summary>
    bool faxFirstLoad = true;
    string alteFaxNr = "";

    /// <summary>
    /// Column indexes into zdt1; iFormularID is not assigned and so stays 0, which matches
    /// FormularID as the first selected column.
    /// </summary>
    int iFormularID;
    int iName = 1;
    int iTimestamp = 2;
    int iFormCodes = 3;
    int iVersion = 4;
    int iBlobGeladen = 5;

    #region public event ReportDocumentErzeugtHandler ReportDocumentErzeugt
    /// <summary>
    /// Event wird ausgelöst, wenn ein ReportDocument erzeugt wurde
    /// </summary>
    new public event ReportDocumentErzeugtHandler ReportDocumentErzeugt
    {
      add
      {
        // The same handler can be added more than once and is then called once per addition.
        u += value;
      }
      remove
      {
        u -= value;
      }
    }
    #endregion

    /// <summary>
    /// Für Tests
    /// </summary>
    internal PreviewForm2() { }

    /// <summary>
    /// Konstruktor PreviewForm
    /// </summary>
    /// <param name="user">der aktuelle User</param>
    /// <param name="komplettesDataset">hält fest ob der Report mit einem DataSet geladen wird (Call-by-Value), in diesem Falle wird keine 
    /// Datenbankverbindung benutzt</param>
    /// <param name="ds">wenn komplettesDatenset=true dann muss das Argument gesetzt sein, enthält das gesamte Dataset des Reports</param>
#pragma warning disable 612,618
    internal PreviewForm2(Benutzerverwaltung.User user,
                          int ModulID,
                          int MaskeID,
                          int SubMaskeID,
                          int Variante,
                          bool komplettesDataset,
                          DataSet ds)
      : this(user, ModulID, MaskeID, SubMaskeID, Variante, null, null, ds, null, komplettesDataset, false, null, null)
    {
      // The DatenbankAnmeldung setter also rewrites komplettesDataset as its inverse, so the two
      // flags stay opposite.
      this.komplettesDataset = komplettesDataset;
      DatenbankAnmeldung = !komplettesDataset;
    }
#pragma warning restore 612,618

    /// <summary>
    /// Konstruktor PreviewForm
    /// </summary>
    /// <param name="user">der aktuelle User</param>
    /// <param name="DocParams">Formularparameter</param>
    internal PreviewForm2(Benutzerverwaltung.User user,
                          int ModulID,
                          int MaskeID,
                          int SubMaskeID,
                          int Variante,
                          ArrayList DocParams)
      : this(user, ModulID, MaskeID, SubMaskeID, Variante, DocParams, null, null, null, false, false, null, null) { }

    /// <summary>
    /// Konstruktor PreviewForm
    /// </summary>
    /// <param name="user">der aktuelle User</param>
    /// <param name="DocParams">Formularparameter</param>
    /// <param name="ds">Dataset</param>
    internal PreviewForm2(Benutzerverwaltung.User user,
                          int ModulID,
                          int MaskeID,
                          int SubMaskeID,
                          int Variante,
                          ArrayList DocParams,
                          DataSet ds)
      : this(user, ModulID, MaskeID, SubMaskeID, Variante, DocParams, null, ds, null, false, false, null, null) { }

    /// <summary>
    /// Konstruktor PreviewForm
    /// </summary>
    /// <param name="user">der aktuelle User</param>
    /// <param name="DocParams">Formularparameter</param>
    /// <param name="ds">Dataset</param>
    /// <param name="EMHeader">Wird für die E-Mail-Bearbeitung benutzt</param>
    /// <param name="reportDocumentErzeugt">Tritt ein wenn ein Report erzeugt wurde.</param>
    /// <param name="parms">Subreport-Datasources</param>
    internal PreviewForm2(Benutzerverwaltung.User user,
                          int ModulID,
                          int MaskeID,
                          int SubMaskeID,
                          int Variante,
                          ArrayList DocParams,
                          DataSet ds,
                          Fenvito.Mailing.MailMessage EMHeader,
                          ReportDocumentErzeugtHandler reportDocumentErzeugt,
                          params SubreportDataSource[] parms)
      : this(user, ModulID, MaskeID, SubMaskeID, Variante, DocParams, null, ds, EMHeader, false, false, reportDocumentErzeugt, parms) { }

    /// <summary>
    /// Konstruktor PreviewForm
    /// </summary>
    /// <param name="user">der aktuelle User</param>
    /// <param name="DocParams">Formularparameter</param>
    /// <param name="ds">Dataset</param>
    /// <param name="EMHeader">Wird für die E-Mail-Bearbeitung benutzt</param>
    /// <param name="komplettesDataset">hält fest ob der Report mit einem DataSet geladen wird (Call-by-Value), in diesem Falle wird keine 
    /// Datenbankverbindung benutzt</param>
    /// <param name="parms">Subreport-Datasources</param>
    internal PreviewForm2(Benutzerverwaltung.User user,
                          int ModulID,
                          int MaskeID,
                          int SubMaskeID,
                          int Variante,
                          ArrayList DocParams,
                          DataSet ds,
                          Fenvito.Mailing.MailMessage EMHeader,
                          bool komplettesDataset,
                          params SubreportDataSource[] parms)
      : this(user, ModulID, MaskeID, SubMaskeID, Variante, DocParams, null, ds, EMHeader, komplettesDataset, false, null, parms)
    {
      // Re-applies the flag after the chained constructor; the setter keeps komplettesDataset as
      // its inverse.
      DatenbankAnmeldung = !komplettesDataset;
    }

    /// <summary>
    /// Konstruktor PreviewForm
    /// </summary>
    /// <param name="user">der aktuelle User</param>
    /// <param name="DocParams">Formularparameter</param>
    /// <param name="ds">Dataset</param>
    /// <param name="EMHeader">Wird für die E-Mail-Bearbeitung benutzt</param>
    /// <param name="komplettesDataset">hält fest ob der Report mit einem DataSet geladen wird (Call-by-Value), in diesem Falle wird keine 
    /// Datenbankverbindung benutzt</param>
    /// <param name="bDirect">Wird nicht benutzt</param>
    /// <param name="reportDocumentErzeugt">Tritt ein wenn ein Report erzeugt wurde.</param>
    /// <param name="parms">Subreport-Datasources</param>
    internal PreviewForm2(Benutzerverwaltung.User user,
                          int ModulID,
                          int MaskeID,
                          int SubMaskeID,
                          int Variante,
                          ArrayList DocParams,
                          string Parameter,
                          DataSet ds,
                          Fenvito.Mailing.MailMessage EMHeader,
                          bool komplettesDataset,
                          bool bDirect,
                          ReportDocumentErzeugtHandler reportDocumentErzeugt,
                          params SubreportDataSource[] parms)
    {
      // Writes the field rather than the Parameter property, because the property also forwards to
      // crToolbar1, which InitializeComponent in Laden_ creates only afterwards; an empty string
      // is stored as null so the SQL uses IS NULL.
      if (string.IsNullOrEmpty(Parameter))
        parameter = null;
      else
        parameter = Parameter;
      
      DatenbankAnmeldung = !komplettesDataset;

      // The controls are built inside Laden_, so an instance made with the parameterless
      // constructor has no controls until Laden is called.
      Laden_(user, ModulID, MaskeID, SubMaskeID, Variante, DocParams, ds, EMHeader, komplettesDataset,reportDocumentErzeugt, parms);
    }

    #region Properties
    public bool IsEmail
    {
      get { return isEmail; }
      set { isEmail = value; }
    }

    /// <summary>
    /// Reloads for the current user and reuses the DataSet and KomplettesDataSet values already
    /// stored on the form.
    /// </summary>
    public void Laden(ModulNummer modulnummer,
                      int MaskeID, int SubMaskeID, int Variante,
                      ArrayList DocParams)
    {
      Laden_(Benutzerverwaltung.User.Current, (int)modulnummer,
             MaskeID, SubMaskeID, Variante, DocParams, DataSet, null, KomplettesDataSet, null,null);
    }

    public void Laden(Benutzerverwaltung.User user,
                      int ModulID,
                      int MaskeID,
                      int SubMaskeID,
                      int Variante,
                      ArrayList DocParams,
                      DataSet ds,
                      Fenvito.Mailing.MailMessage EMHeader,
                      bool komplettesDataset,
                      ReportDocumentErzeugtHandler reportDocumentErzeugt,
                      params SubreportDataSource[] parms)
    {
      Laden_(user, ModulID, MaskeID, SubMaskeID, Variante, DocParams, ds, EMHeader, komplettesDataset, reportDocumentErzeugt,parms);
    }

    /// <summary>
    /// Order matters: controls first, then data sources and kernel, then either quick print or the
    /// form list; selecting an index in the list starts the first report load.
    /// </summary>
    private void Laden_(Benutzerverwaltung.User user,
                        int ModulID,
                        int MaskeID,
                        int SubMaskeID,
                        int Variante,
                        ArrayList DocParams,
                        DataSet ds,
                        Fenvito.Mailing.MailMessage EMHeader,
                        bool komplettesDataset,
                        ReportDocumentErzeugtHandler reportDocumentErzeugt,
                        params SubreportDataSource[] parms)
    {
      warteWin ww = null;
      Cursor currentCursor = this.Cursor;
      // Read once per load; the same value later decides whether Show and ShowDialog display
      // anything.
      schnelldruck = ZephirBaseForm.Schnelldruck ? 1 : 0;
      // Each call adds the handler again, so loading twice with the same handler makes it fire
      // twice per report.
      if (reportDocumentErzeugt != null)
      {
        u += reportDocumentErzeugt;
      }
      try
      {
        this.Cursor = Cursors.WaitCursor;
        // The wait window is skipped in quick-print mode and is not shown while a debugger is
        // attached, though it is still created and its timer started.
        if (schnelldruck != 1)
        {
          ww = new warteWin("Die Druckvorschau wird erstellt ...");
          ww.timer1.Start();
          if (!System.Diagnostics.Debugger.IsAttached)
            ww.Show();
        }
        // Lets pending window messages run so the wait window and cursor are painted before the
        // slow work starts.
        Application.DoEvents();

        InitializeComponent();
        bool b1 = false, b2 = false, b3 = false;
        // The three flags come back from the call and are not used here.
        user.GetWindowValues(this.GetType(), this, ref b1, ref b2, ref b3);
        dataSet = ds;
        docParams = DocParams;
        emailHeader = EMHeader;
        subReportDataSources = parms;
        

        this.komplettesDataset = komplettesDataset;
        this.user = user;
        this.dbConn = user.Datenbankverbindung;
        kbase = KernelBase.CreateKernel(user);
        // If the mail header has no fax number, the value of the first FormParam named Faxnummer
        // is used; docParams must be non-null in this case because the loop walks it.
        if (emailHeader != null && string.IsNullOrEmpty(emailHeader.Fax))
        {
          foreach (FormParam p in docParams)
          {
            if (p.name == "Faxnummer")
            {
              emailHeader.Fax = (string)p.val;
              break;
            }
          }
        }
        kbase.EmailHeader = EMHeader;

        // Quick print passes everything to the kernel and returns without filling the combo box;
        // the finally block still restores the cursor.
        if (schnelldruck == 1)
        {
          // Encoded from three parts only, while the preview path below also includes Variante.
          int id = Tools.EncodeID(ModulID, MaskeID, SubMaskeID);
          kbase.QuickPrint(id,
            /*Parameter*/Parameter,
            /*DocParams*/docParams,
            /*DatabaseLogon*/ komplettesDataset == false,
            /*KompletesDataset*/ komplettesDataset,
            /*reportDocu...*/reportDocumentErzeugt,
            /*ds*/ds,
            /*parms*/parms,
            /*MailBetreff*/emailHeader == null ? "" : emailHeader.Betreff);
          return;
        }
        //Button-States im Toolbar anpassen
        int id1 = Tools.EncodeID(ModulID, MaskeID, SubMaskeID, Variante);
        crToolbar1.Init(kbase.CreateViewer(), kbase);
        crToolbar1.User = user;
        crToolbar1.DocParams = docParams;
        crToolbar1.EmailHeader = emailHeader;
        crToolbar1.Zoom = (short)Benutzerverwaltung.User.Current.GetIntValue(typeof(PreviewForm2), "FormularZoom", 100);
        
        // Variante 0 asks for the range of all variants of this mask; any other value narrows the
        // range to that one ID, e.g. min_id = max_id = id1.
        if (Variante == 0)
        {
          Tools.GetMinMaxVariante(id1, out min_id, out max_id);
        }
        else
        {
          max_id = min_id = id1;
        }
        //Die zuletzt vom Benutzer verwendete Variante aus der Datenbank lesen
        Int32 varid = 0;
        // Failures here are swallowed and leave varid at 0, so the list then falls back to its
        // first entry.
        try
        {
          dbConn.EnableExceptions();
          // The parameter is matched with IS NULL when empty, or with a quoted value passed
          // through EscapeSqlString.
          object obj = dbConn.getScalar("SELECT FormularID FROM formular_pref WHERE UserID=" +
                                         Benutzerverwaltung.User.Current.ID +
                                         " AND aParamName" +
                                        (parameter == null || parameter == "" ? " IS NULL" : "='" + EscapeSqlString(parameter) + "'") +
                                         " AND FormularID BETWEEN " + min_id + " AND " + max_id +
                                         " LIMIT 1");
          if (obj != null)
            varid = Convert.ToInt32(obj);
        }
        catch { }

        // Two extra columns are appended to the queried ones: a load flag and a blob field that is
        // not part of the SELECT.
        ColumnDescriptor[] columns = new ColumnDescriptor[2];

        columns[0] = new ColumnDescriptor("BlobGeladen", "tinyint");
        columns[1] = new ColumnDescriptor("blobDaten", "medium blob");

        // Rows whose bGesperrt is 1 are left out of the list.
        zdt1 = new ZephirDataTable(dbConn,
                                   "SELECT FormularID,aName,Timestamp,aFormCodes,Version FROM formulare WHERE FormularID BETWEEN " + min_id +
                                   " AND " + max_id+" AND bGesperrt != 1", columns);
        cbFormulare.BeginUpdate();
        // Removes the four placeholder strings set in InitializeComponent, so every item is a
        // FormZ2 and the casts in the handlers hold.
        cbFormulare.Items.Clear();
        zdt1.First();
        string name = "";
        while (!zdt1.EOF)
        {
          // Columns are read by fixed index: FormularID 0, aName 1, Timestamp 2, aFormCodes 3,
          // Version 4 follow the SELECT order, and BlobGeladen at 5 and blobDaten at 6 follow as
          // the columns added through the descriptors. Changing the SELECT list or the descriptor
          // order shifts these indexes.
          FormZ2 f2 = new FormZ2((int)zdt1[iFormularID], (string)zdt1[iName], (string)zdt1[iFormCodes], ((DateTime)zdt1[iTimestamp]), zdt1.GetNullsafeInt(iVersion));
          cbFormulare.Items.Add(f2);
          // The match is kept by name, not position, because the combo box is Sorted and positions
          // change as items are added.
          if (f2.id == varid)
            name = f2.Name;
          zdt1[iBlobGeladen] = false;//das Blob-Feld nur auslesen wenn es benutzt wird

          zdt1.Next();
        }
        int index = 0;
        // If no saved variant matched, or FindStringExact returns -1, the first sorted entry is
        // chosen; with two entries of the same name the first match wins.
        if (name != "")
          index = cbFormulare.FindStringExact(name);
        if (index < 0)
          index = 0;
        // Setting SelectedIndex raises SelectedIndexChanged, which loads the chosen form through
        // Do_Load; -1 for an empty list loads nothing.
        cbFormulare.SelectedIndex = zdt1.RowCount>0? index:-1;
        cbFormulare.EndUpdate();
        // With no forms the toolbar gets no document, and FormClosed later skips its preference
        // save because reading Document.FormID then throws into its catch.
        if (zdt1.RowCount == 0)
        {
          MessageBox.Show(Sprachtools.Translate("Es wurde leider kein passendes Formular gefunden."), Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
          crToolbar1.Document = null;
        }
      }
      finally
      {
        // Runs on every path, including the quick-print return and exceptions, so the wait window
        // is closed and the cursor restored; bDenyClosing is cleared before Close is called.
        if (null != ww)
        {
          ww.bDenyClosing = false;
          ww.Close();
        }
        this.Cursor = currentCursor;
      }
    }

    private static string EscapeSqlString(string value)
    {
      // Doubles backslashes and single quotes, e.g. a'b\c becomes a''b\\c.
      return value.Replace("\\", "\\\\").Replace("'", "''");
    }

    public new void Show()
    {
      // In quick-print mode the printing already happened during loading, so the form closes
      // instead of appearing.
      if (schnelldruck == 1)
      {
        Close();
        return;
      }
      base.Show();
    }
    new public DialogResult ShowDialog()
    {
      if (schnelldruck == 1)
      {
        // Reports OK to the caller without showing the dialog.
        DialogResult = DialogResult.OK;
        Close();
        return DialogResult;
      }
      return base.ShowDialog();
    }

    new public DialogResult ShowDialog(IWin32Window owner)
    {
      if (schnelldruck == 1)//quick-Option
      {
        DialogResult = DialogResult.OK;
        Close();
      }
      else
      {
        bool b1 = false, b2 = false, b3 = false;
        // The key ends in $Modal; FormClosed saves the window values under the same key when the
        // form is modal, so modal and modeless positions are stored apart.
        string winstring = this.GetType().FullName + "$Modal";
        Benutzerverwaltung.User.Current.GetWindowValuesEx(winstring, this, true, ref b1, ref b2, ref b3);
        ShowInTaskbar = true;
        MinimizeBox = false;
        DialogResult = base.ShowDialog(owner);
      }
      return DialogResult;
    }

    public bool Schnelldruck
    {
      // False before Laden_ has run, since schnelldruck is then -1.
      get { return schnelldruck == 1; }
    }

    public Fenvito.Mailing.MailMessage MailMessage
    {
      get { return emailHeader; }
      set { emailHeader = value; }
    }

    /// <summary>
    /// Hält das Dataset vor. Es wird erst benutzt wenn die Datenbankverbindung nicht benutzt wird.
    /// Siehe auch KomplettesDataset
    /// </summary>
    public DataSet DataSet
    {
      get { return dataSet; }
      set { dataSet = value; }
    }

    /// <summary>
    /// Hält fest ob das mitgelieferte DataSet das gesamte Dataset ist und ob die Datenbankverbindung nicht benutzt wird.
    /// </summary>
    public bool KomplettesDataSet
    {
      get { return komplettesDataset; }
      // The setter keeps datenbankAnmeldung as the inverse, mirrored by the DatenbankAnmeldung
      // setter below.
      set
      {
        komplettesDataset = value;
        datenbankAnmeldung = !komplettesDataset;
      }
    }

    /// <summary>
    /// Hält fest ob die Datenbankverbindung (über DBConnection) in Anspruch genommen wird. Siehe auch KomplettesDataset.
    /// </summary>
    public bool DatenbankAnmeldung
    {
      get { return datenbankAnmeldung; }
      set
      {
        datenbankAnmeldung = value;
        komplettesDataset = !datenbankAnmeldung;
      }
    }
    /// <summary>
    /// Hält den Parameter für dieses Form-Objekt
    /// </summary>
    private string parameter;
    /// <summary>
    /// These hold the inputs from Laden_ and are passed on unchanged to PrepareReport and StdPrint.
    /// </summary>
    private System.Collections.ArrayList docParams;
    private System.Data.DataSet dataSet;
    /// <summary>
    /// Can be null when a caller passes null for the params argument; Export_DataSets checks for
    /// that.
    /// </summary>
    private SubreportDataSource[] subReportDataSources;
    private GroupBox groupBox1;
    private Label label1;
    private ToolbarBase crToolbar1;
    private WindowsControlLibrary.BaseControls.ZephirComboBox cbFormulare;
    public string Parameter
    {
      get { return parameter; }
      // Also pushes the value to the toolbar, so this setter needs InitializeComponent to have
      // run.
      set
      {
        parameter = value;
        crToolbar1.Parameter = value;
      }
    }
    #endregion

    #region Windows Form Designer generated code
    /// <summary>
    /// Erforderliche Methode für die Designerunterstützung.
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PreviewForm2));
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.cbFormulare = new WindowsControlLibrary.BaseControls.ZephirComboBox();
      this.label1 = new System.Windows.Forms.Label();
      this.crToolbar1 = new ToolbarBase();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      // 
      // groupBox1
      // 
      this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.groupBox1.Controls.Add(this.cbFormulare);
      this.groupBox1.Controls.Add(this.label1);
      this.groupBox1.Location = new System.Drawing.Point(1, -5);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(850, 40);
      this.groupBox1.TabIndex = 2;
      this.groupBox1.TabStop = false;
      // 
      // cbFormulare
      // 
      this.cbFormulare.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.cbFormulare.DisplayMember = "Name";
      this.cbFormulare.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbFormulare.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4"});
      this.cbFormulare.Location = new System.Drawing.Point(137, 12);
      this.cbFormulare.Name = "cbFormulare";
      this.cbFormulare.Size = new System.Drawing.Size(708, 23);
      this.cbFormulare.Sorted = true;
      this.cbFormulare.TabIndex = 1;
      this.cbFormulare.SelectedIndexChanged += new System.EventHandler(this.cbFormulare_SelectedIndexChanged);
      // 
      // label1
      // 
      this.label1.Location = new System.Drawing.Point(6, 12);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(131, 22);
      this.label1.TabIndex = 0;
      this.label1.Text = "Verfügbare Formulare";
      this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // crToolbar1
      // 
      this.crToolbar1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.crToolbar1.Ausgedruckt = false;
      this.crToolbar1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
      this.crToolbar1.Location = new System.Drawing.Point(0, 39);
      this.crToolbar1.Name = "crToolbar1";
      this.crToolbar1.ShowExitButton = true;
      this.crToolbar1.ShowLoadButton = false;
      this.crToolbar1.Size = new System.Drawing.Size(852, 638);
      this.crToolbar1.TabIndex = 1;
      this.crToolbar1.CR_TS_Click += new ToolStripItemClickedEventHandler(this.crToolbar1_CR_TB_Click);
      this.crToolbar1.ChangeFocus += new ChangeFocus(this.crToolbar1_ChangeFocus);
      // 
      // PreviewForm2
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
      this.ClientSize = new System.Drawing.Size(852, 677);
      this.Controls.Add(this.crToolbar1);
      this.Controls.Add(this.groupBox1);
      this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.KeyPreview = true;
      this.MinimumSize = new System.Drawing.Size(600, 400);
      this.Name = "PreviewForm";
      this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
      this.Text = "Formularansicht";
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PreviewForm_FormClosed);
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PreviewForm_KeyDown);
      this.ResizeEnd += PreviewForm_ResizeEnd;
      this.groupBox1.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    /// <summary>
    /// Lets the toolbar hand keyboard focus back to the form list.
    /// </summary>
    private void crToolbar1_ChangeFocus(EventArgs e)
    {
      cbFormulare.Focus();
    }
    #endregion

    /// <summary>
    /// Gibt die Ressourcen des Fensters und des Toolbars frei.
    /// </summary>
    /// <param name="disposing"></param>
    protected override void Dispose(bool disposing)
    {
      // The null check covers instances from the parameterless constructor, where
      // InitializeComponent never ran.
      base.Dispose(disposing);
      if (crToolbar1 != null)
      {
        crToolbar1.Dispose();
      }
    }

    public bool Ausgedruckt
    {
      // Set by the print and fax branches of crToolbar1_CR_TB_Click from the result of StdPrint.
      get { return crToolbar1.Ausgedruckt; }
    }

    public bool NurAnsichtMöglich
    {
      get { return crToolbar1.NurAnsichtMöglich; }
      set { crToolbar1.NurAnsichtMöglich = value; }
    }

    public string Caption
    {
      get { return caption; }
      set
      {
        caption = value;
        // The window title is the translated pattern with the caption put in for {0}.
        Text = Sprachtools.Translate("Formularansicht: {0}", value);
      }
    }

    #region Email Stuff
    Fenvito.Mailing.EMailAdresse abs;
    Fenvito.Mailing.EMailAdresse empf;

    public Fenvito.Mailing.EMailAdresse EMailAbsender
    {
      get { return abs; }
      set { abs = value; }
    }

    public Fenvito.Mailing.EMailAdresse EMailEmpfänger
    {
      get { return empf; }
      set { empf = value; }
    }
    #endregion

    /// <summary>
    /// Eventhandler um das CR_Viewer control mit dem Formular in der Combobox auf den neusten Stand zu bringen
    /// Der such- und anzeigvorgang findet hier statt.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void cbFormulare_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Disabled while loading so the selection cannot change again during a slow report build.
      this.cbFormulare.Enabled = false;
      int index = this.cbFormulare.SelectedIndex;
      // Selecting the index already shown does nothing; currIdx changes only after Do_Load
      // returns, so a load that throws is retried on the next selection.
      if (index >= 0 && index != currIdx)
      {
        FormZ2 f = (FormZ2)cbFormulare.Items[index];        
        Do_Load(f);
        currIdx = index;
      }
      this.cbFormulare.Enabled = true;
      crToolbar1.SetFocus();
    }

    private bool Do_Load(FormZ2 f)
    {      
      // Start time handed to the kernel before loading begins.
      kbase.StartTick = System.DateTime.Now;
      System.Diagnostics.Trace.WriteLine("Do_Load 1");
      // Each entry is built and prepared only once; switching back to it reuses the cached holder
      // in f.RDH until FormClosed disposes it.
      if (f.RDH == null || f.RDH.ReportDoc == null)
      {
        System.Diagnostics.Trace.WriteLine("Do_Load 2");
        ReportDocumentHolder rdh = kbase.LoadFormular(f.id, f.timestamp, f.version);
        rdh.ParamName = Parameter;
        System.Diagnostics.Trace.WriteLine("Do_Load 4");
        // Subscribers see the new holder before PrepareReport, and the same delegate is also
        // passed into PrepareReport.
        if (u != null)
        {
          ReportDocumentErzeugtEventArgs eventargs = new ReportDocumentErzeugtEventArgs();
          eventargs.RDH = rdh;
          u(this, eventargs);
        }
        Export_DataSets(f);
        System.Diagnostics.Trace.WriteLine("Do_Load 5");
        // The mail attachment, if a header exists, is passed to PrepareReport; without a header it
        // stays null.
        string Anhang = null;
        if(emailHeader!=null)
        {
          Anhang = emailHeader.Anhang;
        }
        kbase.PrepareReport(rdh, DatenbankAnmeldung, komplettesDataset, u, dataSet, subReportDataSources, docParams, Anhang);
        f.RDH = rdh;
        System.Diagnostics.Trace.WriteLine("Do_Load 6");
      }
      crToolbar1.Document = f.RDH;
      crToolbar1.FormDate = f.timestamp;
      crToolbar1.FormCodes = f.formCodes;
      // The warning button appears only when the kernel has warnings and is not in preview mode;
      // returns true on every path that does not throw.
      crToolbar1.ShowWarningButton = kbase.Warnings != "" && !kbase.PreviewMode;
      return true;
    }

    public static string GetValidFilename(FormZ2 f)
    {
      // An empty name yields an empty string instead of a path.
      if (string.IsNullOrEmpty(f.Name))
      {
        return "";
      }
      else
      {
        // Worked case: name Rechnung with an ID decoding to 1, 2, 3 and 0 gives Rechnung 1-2-3-0
        // followed by the tenant's version, placed under Tools.DSExportPath.
        StringBuilder name = new StringBuilder(FileSupport.GetValidFilename(f.Name, '_'));
        Int32 Modul, MaskeID, SubMaskeID, Variante;
        Tools.DecodeID(f.id, out Modul, out MaskeID, out SubMaskeID, out Variante);
        name.AppendFormat(" {0}-{1}-{2}-{3} {4}", Modul, MaskeID, SubMaskeID, Variante, Benutzerverwaltung.User.Current.Mandant.ZephirVersion);
        string filepath = Path.Combine(Tools.DSExportPath, name.ToString());
        Trace.WriteLine(filepath, "Forms");
        return filepath;
      }
    }

    private void Export_DataSets(FormZ2 f)
    {
      // Does nothing unless the global export switch is on.
      if (!Tools.bExportDataSets)
        return;
      // The base path is computed at most once and shared by the main and subreport files.
      string filepath = null;
      if (dataSet != null)
      {
        filepath = GetValidFilename(f);
        try
        {
          // The main data set goes to the base path plus HB.xml, with its schema included.
          dataSet.WriteXml(filepath + " HB.xml", XmlWriteMode.WriteSchema);
        }
        catch (Exception ex)
        {
          Trace.WriteLine(ex.Message, "Export_DataSets");
        }
      }
      if (subReportDataSources != null && subReportDataSources.Length > 0)
      {
        if (filepath == null)
          filepath = GetValidFilename(f);
        // i advances for every source, including ones that are neither DataTable nor DataSet, so
        // UB numbers match the source positions; one try covers the whole loop, so an error stops
        // the remaining files.
        int i = 1;
        try
        {
          foreach (SubreportDataSource ds in subReportDataSources)
          {
            if (ds.DataSource is DataTable)
            {
              DataTable dt = ds.DataSource as DataTable;
              DataSet dataset = dt.DataSet;
              // A table that belongs to a DataSet writes its whole DataSet; a standalone table
              // writes only itself.
              if (dataset == null)
                dt.WriteXml(filepath + " UB" + i + ".xml", XmlWriteMode.WriteSchema);
              else
                dataset.WriteXml(filepath + " UB" + i + ".xml", XmlWriteMode.WriteSchema);
            }
            else if (ds.DataSource is DataSet)
            {
              DataSet dataset = ds.DataSource as DataSet;
              dataset.WriteXml(filepath + " UB" + i + ".xml", XmlWriteMode.WriteSchema);
            }
            i++;
          }
        }
        catch (Exception ex)
        {
          Trace.WriteLine(ex.Message, "Export_DataSets");
        }
      }
    }

    /// <summary>
    /// Esc schließt die Vorschau
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void PreviewForm_KeyDown(object sender, KeyEventArgs e)
    {
      // KeyPreview is set in InitializeComponent, so the form sees these keys before the focused
      // control.
      if (e.KeyData == Keys.Escape)
      {
        Close();
        return;
      }
      else if (e.KeyData == Keys.F8)
      {
        // F8 moves focus between the form list and the toolbar.
        Trace.WriteLine(e.KeyData);
        if (cbFormulare.Focused)
        {
          crToolbar1.SetFocus();
        }
        else
        {
          cbFormulare.Focus();
        }
        return;
      }
      else if (e.KeyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Drucken))
      {
        // Without any printer the print key falls back to sending the report as a PDF by mail.
        if (Printers2.Count == 0)
        {
          this.crToolbar1.Do_EMailPDF();
          return;
        }

        // The user setting picks the action, defaulting to Drucken; Fax2 faxes, Email mails and
        // any other value prints.
        switch (user.GetIntValue(typeof(PreviewForm2), "def_F9_Druckaktion", (int)DefDruckAksn.Drucken))
        {
          case (int)DefDruckAksn.Fax2:
            this.crToolbar1.Do_Fax();
            break;
          case (int)DefDruckAksn.Email:
            this.crToolbar1.Do_EMailPDF();
            break;
          default:
            this.crToolbar1.Do_Print();
            break;
        }
        return;
      }
      else if (e.KeyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Drucker_Einstellen))
      {
        crToolbar1.Do_PrintSetup();
        return;
      }
    }

    /// <summary>
    /// wird ausgelöst wenn ein Knopf aus dem Standard-Toolstrip aus der Druckvorschau geklickt wird
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void crToolbar1_CR_TB_Click(object sender, ToolStripItemClickedEventArgs e)
    {
      // Dispatches on the item's Name; names not listed here are ignored.
      string name = e.ClickedItem.Name;
      if (name == "tsDrucken")
      {
        //Formulardrucken:
        crToolbar1.Ausgedruckt = kbase.StdPrint(((FormZ2)cbFormulare.SelectedItem).id,
                                                Parameter,
                                                crToolbar1.Document,
                                                crToolbar1.Pages,
                                                crToolbar1.CurrentPage,
                                                docParams,
                                                datenbankAnmeldung,
                                                komplettesDataset, dataSet, subReportDataSources, false);
        this.Activate();
        crToolbar1.SetFocus();
        return;
      }
      else if (name == "tsFax")
      {
        // Without a configured fax printer the click does nothing.
        PrinterSettings printer = Printers2.GetPrinterSettings(Benutzerverwaltung.User.Current.Konfig.Faxdrucker);
        if (printer == null)
          return;
        // The first click remembers the header's fax number and later clicks put it back, so each
        // fax run starts from that number.
        if (kbase.EmailHeader != null && faxFirstLoad)
        {
          alteFaxNr = kbase.EmailHeader.Fax;
          faxFirstLoad = false;
        }
        else if (kbase.EmailHeader != null)
        {
          kbase.EmailHeader.Fax = alteFaxNr;
        }

        // Printer params are swapped for fax settings only for this print and restored in finally,
        // with WinToCR run after each swap so the report follows the current params.
        ReportDocumentHolder newRDH = crToolbar1.Document;
        PRINTER_PARAMS2 newpp = new PRINTER_PARAMS2(printer);
        PRINTER_PARAMS2 oldpp = newRDH.PP;

        newpp.Faxmodus = true;
        newRDH.PP = newpp;
        kbase.WinToCR(newRDH);

        try
        {
          crToolbar1.Ausgedruckt = kbase.StdPrint(((FormZ2)cbFormulare.SelectedItem).id,
                          Parameter,
                          /*RDH*/newRDH,
                          crToolbar1.Pages,
                          crToolbar1.CurrentPage,
                          docParams,
                          datenbankAnmeldung,
                          komplettesDataset,
                          dataSet,
                          subReportDataSources,
                          /*FaxMode*/true);
        }
        finally
        {
          newRDH.PP = oldpp;
          kbase.WinToCR(newRDH);
        }

        this.Activate();
        crToolbar1.SetFocus();
        return;
      }
      else if (name == "tsWarnung")
      {
        // Shows the kernel's warning text as one notification between BeginCacheEvents and
        // EndCacheEvents.
        ZephirEvents.BeginCacheEvents();
        ZephirEvents.Notification(kbase.Warnings);
        ZephirEvents.EndCacheEvents(this, true);
        return;
      }
      else if (name == "tsExit")
      {
        Close();
        return;
      }
    }

    protected override void OnVisibleChanged(EventArgs e)
    {
      base.OnVisibleChanged(e);
      // Gives the toolbar focus the first time the form becomes visible only.
      if (firstTimeVisible)
      {
        crToolbar1.Focus();
        firstTimeVisible = false;
      }
    }

    public bool ExportToDisk(ZephirCR.ExportFormatType formatType, string fileName)
    {
      // Converts the enum by its numeric value, so it depends on both enums sharing the same
      // numbers.
      return kbase.ExportToDisk(crToolbar1.Document, (ExportFormatType2)Enum.ToObject(typeof(ExportFormatType2), formatType), fileName);
    }

		private void PreviewForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Frees every cached report held by the list entries.
			for (int key = 0; key < cbFormulare.Items.Count; key++)
			{
				FormZ2 f = cbFormulare.Items[key] as FormZ2;
				if (f != null && f.RDH != null)
				kbase.DisposeDocument(ref f.RDH);
			}
			// Each save has its own catch, so a failed zoom save does not stop the variant and
			// window saves.
			try
			{
				Benutzerverwaltung.User.Current.SetIntValue(typeof(PreviewForm2), "FormularZoom", crToolbar1.Zoom);
			}
			catch { }
			try
			{
				dbConn.EnableExceptions();
				// Upsert of the user's last variant: look up an existing row for this user,
				// parameter and range, then update it or insert a new one with the shown FormID.
				object id = dbConn.getScalar(
					string.Format("SELECT FormPrefID FROM formular_pref WHERE UserID={0} AND aParamName{1} AND FormularID BETWEEN {2} AND {3} LIMIT 1",
							 User.Current.ID, 
							 string.IsNullOrEmpty(parameter)? " IS NULL" : "='" + EscapeSqlString(parameter) + "'",
							 min_id,
							 max_id));
				dbConn.EnableExceptions();
				if (id == null)
				{
					dbConn.InsertValues("formular_pref",
															new Parameter("UserID", User.Current.ID),
															new Parameter("FormularID", crToolbar1.Document.FormID),
															new Parameter("aParamName", string.IsNullOrEmpty(parameter) ? DBNull.Value : parameter)
						);
				}
				else
				{
					dbConn.UpdateValues("formular_pref", "FormPrefID=" + id.ToString(),
															new Parameter("FormularID", crToolbar1.Document.FormID)
						);
				}
				// Uses the $Modal suffix when modal, matching the key read in ShowDialog(owner).
				string winstring = this.GetType().FullName;
				if (Modal) winstring += "$Modal";
				User.Current.SetWindowValuesEx(winstring, this, false, false, false);
			}
			catch { }
		}

    /// <summary>
    /// Exposes the form itself for callers that hold it through INativeForm.
    /// </summary>
    public Form NativeForm
    {
      get { return this; }
    }

    public ToolbarBase ToolbarBase
    {
      get { return crToolbar1; }
    }

    /// <summary>
    /// Forwards the interface event to the form's own FormClosed event.
    /// </summary>
    event FormClosedEventHandler IPreviewForm.FormClosed
    {
      add { this.FormClosed += value; }
      remove { this.FormClosed -= value; }
    }

    private void PreviewForm_ResizeEnd(object sender, EventArgs e)
    {
      // Writes the size after a resize to the trace output.
      Trace.WriteLine(Height + " / " + Width, "ENDEEEEEEEEEEEEEEEEEEEEEEEEEE");
    }
  }
}
