/*
 * Shows a preview window for database-stored report forms, or prints one straight away without
 * showing anything. Every constructor except the empty one passes through the thirteen-argument
 * constructor into the full Laden overload. In quick-print mode, Laden hands the encoded form id
 * to Kernel.QuickPrint and returns. Otherwise it fills cbFormulare with the unlocked variants in a
 * FormularID range and preselects the user's stored choice; each selection loads and prepares that
 * variant once and hands it to crToolbar1. On close, the form disposes all loaded documents, saves
 * the zoom, writes the chosen FormularID back to formular_pref and stores the window placement.
 */
using WindowsControlLibrary;
using System;
using System.Diagnostics;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using Fenvito.Mailing;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using CrystalDecisions.Windows.Forms;
using FormularModul.CRXI_R2;
using WindowsControlLibrary.Globalization;


namespace FormularModul
{
/// <summary>
/// Also implements IPreviewForm, INativeForm and IPerfLogger, so callers can drive it through those
/// interfaces instead of the concrete type.
/// </summary>
public class Formularansicht : Form, IPreviewForm, INativeForm, IPerfLogger
{
  /// <summary>
  /// Raised by Do_Load with the freshly loaded report, and also passed on to Kernel.PrepareReport
  /// and QuickPrint; Laden adds the caller's handler each time it runs, so calling Laden twice with
  /// the same handler subscribes it twice.
  /// </summary>
  public event ReportDocumentErzeugtHandler ReportDocumentErzeugt;

  /// <summary>
  /// Lets OnVisibleChanged move the focus to the toolbar on the first visibility change only.
  /// </summary>
  private bool firstTimeVisible = true;
  /// <summary>
  /// Kept as the inverse of komplettesDataset by the KomplettesDataSet and DatenbankAnmeldung
  /// setters.
  /// </summary>
  private bool datenbankAnmeldung = true;
  private EMailAdresse abs, empf;
  private String caption;
  /// <summary>
  /// Stays -1 until Laden runs, then becomes 1 or 0; Show, ShowDialog and Schnelldruck only test
  /// for 1.
  /// </summary>
  int schnelldruck = -1;
  /// <summary>
  /// Matched against formular_pref.aParamName; null or empty is treated as SQL NULL in both the
  /// lookup and the insert.
  /// </summary>
  string parameter;

  User user;
  DB_Connection dbConn;
  ZephirDataTable zdt1;
  Kernel kernel;

  MailMessage emailHeader;
  bool komplettesDataset;
  /// <summary>
  /// min_id and max_id bound the FormularID range used for loading the variants and again for
  /// finding the preference row on close.
  /// </summary>
  int min_id;
  int max_id;
  bool isEmail = false;
  ArrayList docParams;
  DataSet dataSet;
  SubreportDataSource[] subReportDataSources;
  int formNr = 0;
  #region property services

  public int FormNr
  {
    get { return formNr; }
    set { formNr = value; }
  }
  #endregion
  #region constructors

  /// <summary>
  /// Runs neither InitializeComponent nor Laden, so no control exists until one of the public Laden
  /// overloads is called.
  /// </summary>
  internal Formularansicht()
  {
  }

  /// <summary>
  /// Passes no document parameters, text parameter or email header; the complete-dataset flag
  /// decides whether the report logs on to the database.
  /// </summary>
  internal Formularansicht(User user, ModulNummer ModulID, Formular.Maske MaskeID, Formular.SubMaske SubMaskeID, int Variante, bool komplettesDataset, DataSet ds) :
      this(user, ModulID, MaskeID, SubMaskeID, Variante, null, null, ds, null, komplettesDataset, false, null, null)
  {
    this.komplettesDataset = komplettesDataset;
    DatenbankAnmeldung = !komplettesDataset;
  }

  internal Formularansicht(User user, ModulNummer ModulID, Formular.Maske MaskeID, Formular.SubMaske SubMaskeID, int Variante, ArrayList DocParams) :
      this(user, ModulID, MaskeID, SubMaskeID, Variante, DocParams, null, null, null, false, false, null, null)
  {
  }

  internal Formularansicht(User user, ModulNummer ModulID, Formular.Maske MaskeID, Formular.SubMaske SubMaskeID, int Variante, ArrayList DocParams, DataSet ds) :
      this(user, ModulID, MaskeID, SubMaskeID, Variante, DocParams, null, ds, null, false, false, null, null)
  {
  }

  /// <summary>
  /// Subscribes reportDocumentErzeugt through Laden and forwards the subreport data sources.
  /// </summary>
  internal Formularansicht(User user, ModulNummer ModulID, Formular.Maske MaskeID, Formular.SubMaske SubMaskeID, int Variante, ArrayList DocParams, DataSet ds, MailMessage EMHeader, ReportDocumentErzeugtHandler reportDocumentErzeugt, params SubreportDataSource[] parms) :
      this(user, ModulID, MaskeID, SubMaskeID, Variante, DocParams, null, ds, EMHeader, false, false, reportDocumentErzeugt, parms)
  {
  }

  internal Formularansicht(User user, ModulNummer ModulID, Formular.Maske MaskeID, Formular.SubMaske SubMaskeID, int Variante, ArrayList DocParams, DataSet ds, MailMessage EMHeader, bool komplettesDataset, params SubreportDataSource[] parms) :
      this(user, ModulID, MaskeID, SubMaskeID, Variante, DocParams, null, ds, EMHeader, komplettesDataset, false, null, parms)
    {
      DatenbankAnmeldung = !komplettesDataset;
    }

  /// <summary>
  /// Delegation target of the other non-empty constructors; bDirect is accepted but not read here.
  /// </summary>
  internal Formularansicht(User user, ModulNummer ModulID, Formular.Maske MaskeID, Formular.SubMaske SubMaskeID, int Variante,
    ArrayList DocParams, string Parameter, DataSet ds, MailMessage EMHeader, bool komplettesDataset, bool bDirect, ReportDocumentErzeugtHandler reportDocumentErzeugt, params SubreportDataSource[] parms)
  {
      this.PerfLogger('O');

      string sKey = this.GetType().FullName;
      if (this.Modal)
          sKey = sKey + "$Modal";
      bool bMax = false, bMin = false, bMMax = false;
      // Form.Modal is false before ShowDialog runs, so this normally reads the plain type key;
      // ShowDialog reads the "$Modal" key again later.
      User.Current.GetWindowValuesEx(sKey, this, true, ref bMax, ref bMin, ref bMMax);

    parameter = Parameter;
    // Set before Laden so that Do_Load and PrepareReport see the matching database-logon mode.
    DatenbankAnmeldung = !komplettesDataset;
    Laden(user, ModulID, MaskeID, SubMaskeID, Variante, DocParams, ds, EMHeader, komplettesDataset, reportDocumentErzeugt, parms);
  }
  #endregion

  #region properties

  /// <summary>
  /// bei Verwendung des E-Mail-Headers die Ansicht ggf. als E-Mails-Anhang deklarieren
  /// </summary>
  public bool IsEmail
  {
    get { return isEmail; }
    set { isEmail = value; }
  }
  #endregion

  #region initializer

  /// <summary>
  /// Reuses the current user and the form's own DataSet and KomplettesDataSet values, with no email
  /// header, event handler or subreport sources.
  /// </summary>
  public void Laden(ModulNummer modulnummer, Formular.Maske MaskeID, Formular.SubMaske SubMaskeID, int Variante, ArrayList DocParams)
  {
    this.Laden(User.Current, modulnummer, MaskeID, SubMaskeID, Variante, DocParams, DataSet, null, KomplettesDataSet, null, null);
  }

  public void Laden(ModulNummer modulnummer, Formular.Maske MaskeID, Formular.SubMaske SubMaskeID, int Variante, ArrayList DocParams, int SelectedIndex)
  {
    // dieses Überladung des Ladens ist obsolet und wird deshalb nicht weiter aufgelöst
    // die ursprüngliche Funktionalität wir vermutlich nie mehr gebraucht
  }

  public void Laden(User user, ModulNummer ModulID, Formular.Maske MaskeID, Formular.SubMaske SubMaskeID, int Variante,
      System.Collections.ArrayList DocParams, DataSet ds, MailMessage EMHeader, bool komplettesDataset, 
      ReportDocumentErzeugtHandler reportDocumentErzeugt, params SubreportDataSource[] parms)
  {
    WarteWin ww = null;

    Cursor savCursor = Cursor;
      
      // Reads the global quick-print switch on every call, so the mode is fixed per Laden call,
      // not per construction.
      schnelldruck = ZephirBaseForm.Schnelldruck ? 1 : 0;

    if (reportDocumentErzeugt != null)
        ReportDocumentErzeugt += reportDocumentErzeugt;

    try
    {
        // The wait cursor and the wait window are undone in the finally block, which also runs on
        // the early quick-print return and on exceptions.
        Cursor = Cursors.WaitCursor;
        if (schnelldruck != 1)
      {
          ww = new WarteWin("Die Druckvorschau wird erstellt ...");
          ww.timer1.Start();
          if (!Debugger.IsAttached)
            ww.Show(); // im debugging-Modus nicht, weil es stört
      }
      // Lets the wait window paint before the blocking database and report work begins.
      Application.DoEvents();

      // Creates crToolbar1 and cbFormulare, so nothing below may touch them before this call.
      InitializeComponent();

      bool bMax = false, bMin = false, bMMax = false;
      user.GetWindowValues(GetType(), this, ref bMax, ref bMin, ref bMMax);

      dataSet = ds;
      emailHeader = EMHeader;
      subReportDataSources = parms;
      this.komplettesDataset = komplettesDataset;
      docParams = DocParams;
      this.user = user;
      dbConn = user.Datenbankverbindung;
      kernel = new Kernel(user);
      int formid;
      // für den einfachen Druck wird auf die Vorschau verzichtet
      // ich gehe davon aus, dass die standardisierten Druckaufträge hier benutzt werden

      if (schnelldruck == 1) 
      {
          // Quick print encodes the id without Variante and passes the email subject, or an empty
          // string when there is no header; the combo box is never filled in this mode.
          formid = Tools.EncodeID(ModulID, MaskeID, SubMaskeID);
          kernel.QuickPrint(formid, Parameter, docParams, !komplettesDataset, komplettesDataset, reportDocumentErzeugt, ds, parms, emailHeader == null ? "" : emailHeader.Betreff);
          return;
      }
      else // Normalbetrieb
      {
        formid = Tools.EncodeID(ModulID, MaskeID, SubMaskeID, Variante);
        crToolbar1.User = user;
        crToolbar1.DocParams = docParams;
        crToolbar1.FormID = formid;
        crToolbar1.EmailHeader = emailHeader;
        crToolbar1.Parameter = parameter;
        // Restores the zoom saved in FormClosed, defaulting to 100.
        crToolbar1.Zoom = (short)User.Current.GetIntValue(typeof(Formularansicht), "FormularZoom", 100);

        // Formularversionen
        if (Variante == 0)
        {
          // alle Formulare laden, die zu formid passen
          Tools.GetMinMaxVariante(formid, out min_id, out max_id);
        }
        else
        {
          // das gewünschte Formular
          min_id = max_id = formid;
        }
        // Stays 0 when there is no preference row or the query throws, which makes the first
        // sorted entry the selection; when Variante is 0 the range spans all variants from
        // Tools.GetMinMaxVariante, otherwise min_id equals max_id equals the encoded id.
        int DefaultVariante = 0;
        try
        {
          dbConn.EnableExceptions();
          // With parameter "X" the filter reads aParamName='X', with null or "" it reads
          // aParamName IS NULL; LIMIT 1 keeps only one matching row.
          IList il = dbConn.getSingleColumn_Raw(@"SELECT FormularID FROM formular_pref WHERE UserID=" + User.Current.ID + 
                                                 " AND aParamName" + (parameter == null || parameter == "" ? " IS NULL" : "='" + SqlText(parameter) + "'") +
                                                 " AND FormularID BETWEEN " + min_id + @" AND " + max_id + @" LIMIT 1");
          if (il != null && il.Count > 0)
          {
            DefaultVariante = Convert.ToInt32(il[0]);
          }
        }
        catch
        {
        }

        // Datenbank-Zugriff
        {
          // These two columns are not in the SELECT; the loop writes false into BlobGeladen for
          // every row read.
          ColumnDescriptor[] col_desc = new ColumnDescriptor[] { new ColumnDescriptor("BlobGeladen", "tinyint"),
                                                                 new ColumnDescriptor("blobDaten", "medium blob") };
          // Rows with bGesperrt = 1 are left out, so locked variants never appear in the list.
          zdt1 = new ZephirDataTable(dbConn, @"SELECT FormularID,aName,Timestamp,aFormCodes,Version FROM formulare WHERE FormularID BETWEEN " + min_id + @" AND " + max_id + @" AND bGesperrt != 1", col_desc);
          cbFormulare.BeginUpdate();
          // Also removes the four placeholder items the designer adds.
          cbFormulare.Items.Clear();
          zdt1.First();

          String defFor = "";
          int fnr = zdt1.GetOrdinal("BlobGeladen");
          while (!zdt1.EOF)
          {
              // Column order for FormZ2: id from column 0, name from 1, form codes from 3,
              // timestamp from 2, version from 4.
              FormularModul.CRXI_R2.FormZ2 fz = new FormZ2(zdt1.GetInt32(0), zdt1.GetString(1), zdt1.GetString(3), zdt1.GetDateTime(2), zdt1.GetInt32(4));
              cbFormulare.Items.Add(fz);
              // The match is kept by name because the combo box is sorted, so the load order does
              // not give the final index.
              if (fz.id == DefaultVariante)
                  defFor = fz.Name;
              zdt1[fnr] = false;
              zdt1.Next();
          }

          // FindStringExact returns the first exact match, so with two variants of the same name
          // the earlier one in sort order wins; an unfound name gives -1 and falls back to 0.
          int idxx = 0;
          if (defFor != "")
              idxx = cbFormulare.FindStringExact(defFor);
          if (idxx < 0)
              idxx = 0;
          // Setting SelectedIndex raises SelectedIndexChanged even inside BeginUpdate, so the
          // preselected variant is loaded and prepared here; with no rows it becomes -1 and
          // nothing is loaded.
          cbFormulare.SelectedIndex = zdt1.RowCount > 0 ? idxx : -1;
          cbFormulare.EndUpdate();
          if (zdt1.RowCount == 0)
          {
              MessageBox.Show(Sprachtools.Translate("Es wurde leider kein passendes Formular gefunden."), Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
              crToolbar1.Document = null;
          }
        }
          
  }
  
      }
      finally
      {
          if (ww != null)
          {
              ww.bDenyClosing = false;
              ww.Close();
          }
          Cursor = savCursor;
      }
  }

  /// <summary>
  /// Doubles backslashes first and then single quotes, so a'b\c becomes a''b\\c for use inside a
  /// quoted SQL literal.
  /// </summary>
  static string SqlText(string s)
  {
    return s.Replace("\\", "\\\\").Replace("'", "''");
  }

  // keine Vorschau werden und aus
  public new void Show()
  {
      // Hides Form.Show with new, so a call made through a Form reference bypasses this check; in
      // quick-print mode the form closes instead of appearing.
      if (schnelldruck == 1)
      {
          Close();
      }
      else
      {
          base.Show();
      }
  }

  public new DialogResult ShowDialog()
  {
      return ShowDialog(null);
  }

  /// <summary>
  /// Also hides the base method; in quick-print mode it reports OK without showing anything, so
  /// callers treat the print as done.
  /// </summary>
  public new DialogResult ShowDialog(IWin32Window owner)
  {
      if (schnelldruck == 1)
      {
          this.DialogResult = DialogResult.OK;
          Close();
      }
      else
      {
          bool bMax = false, bMin = false, bMMax = false;
          string sKey = GetType().FullName + "$Modal";
          // Reads the "$Modal" window key, which FormClosed writes back because Modal is true
          // while the dialog is open.
          User.Current.GetWindowValuesEx(sKey, this, false, ref bMax, ref bMin, ref bMMax);
          this.ShowInTaskbar = true;
          MinimizeBox = false;
      
        DialogResult = base.ShowDialog(owner);
      }
      return DialogResult;      
  }

  public Form NativeForm
  {
    get { return this; }
  }

  public bool Schnelldruck
  {
    get { return schnelldruck == 1; }
  } 

  /// <summary>
  /// Also forwards the header to the toolbar, which uses it for mailing.
  /// </summary>
  public MailMessage MailMessage
  {
    get { return emailHeader; }
    set { emailHeader = value; crToolbar1.EmailHeader = value; }
  }

  public DataSet DataSet
  {
    get { return dataSet; }
    set { dataSet = value; }
  }

  /// <summary>
  /// Each of these two setters updates the other flag, so they never disagree after a property
  /// write.
  /// </summary>
  public bool KomplettesDataSet
  {
    get { return komplettesDataset; }
    set { komplettesDataset = value; datenbankAnmeldung = !komplettesDataset; }
  }

  public bool DatenbankAnmeldung
  {
    get { return datenbankAnmeldung; }
    set { datenbankAnmeldung = value; komplettesDataset = !datenbankAnmeldung; }
  }

  /// <summary>
  /// Forwarded so the toolbar works with the same parameter as the preference lookup.
  /// </summary>
  public string Parameter
  {
    get { return parameter; }
    set { parameter = value; crToolbar1.Parameter = value; }
  }

  /// <summary>
  /// Set by kernel.StdPrint after the print and fax buttons.
  /// </summary>
  public bool Ausgedruckt
  {
    get { return crToolbar1.Ausgedruckt; }
  }

  public new string Caption
  {
    get { return caption; }
    // Only the window title gets the translated prefix; the getter returns the raw value.
    set { caption = value; Text = Sprachtools.Translate("Formularansicht: {0}", value); }
  }

  public EMailAdresse EMailAbsender
  {
    get { return abs; }
    set { abs = value; }
  }

  public EMailAdresse EMailEmpfänger
  {
    get { return empf; }
    set { empf = value; }
  }

  #endregion

  #region private handlers

  private void cbFormulare_SelectedIndexChanged(object sender, EventArgs e)
  {
    // Disabled while loading so that no second selection can start during a long report load;
    // Do_Load's result is ignored, so a failed load leaves the previous document on the toolbar.
    cbFormulare.Enabled = false;
    int selPos = ((ListControl)cbFormulare).SelectedIndex;
    if (selPos >= 0)
    {
        FormZ2 fz = (FormZ2)cbFormulare.Items[selPos];
        Do_Load(fz);
    }
    cbFormulare.Enabled = true;
  }
  
  /// <summary>
  /// Loads each variant at most once and caches the prepared holder in f.RDH, so switching back to
  /// a variant only reassigns the toolbar; returns false when the cache has no data or the bytes do
  /// not give a report.
  /// </summary>
  private bool Do_Load(FormZ2 f)
  {
      Trace.WriteLine("Do_Load 1");
      if (f.RDH.ReportDoc == null)
      {
          Trace.WriteLine("Do_Load 2");
          byte[] fdata = kernel.LoadDataFromCacheEx(f.id);
          if (fdata == null)
              return false;
          Trace.WriteLine("Do_Load 3");
          ReportDocument report = kernel.LoadFormularFromArray(fdata);
          if (report == null)
              return false;
          Trace.WriteLine("Do_Load 4");
          // Subscribers get a separate holder wrapping the same ReportDocument before export and
          // preparation; the holder kept in f.RDH is created afterwards.
          if (ReportDocumentErzeugt != null)
          {
              ReportDocumentErzeugtEventArgs e = new ReportDocumentErzeugtEventArgs();
              e.RDH = new ReportDocumentHolder(CRViewerType.Obsolete_dotNet, report, null, null, f.id);
              ReportDocumentErzeugt(this, e);
          }
          Export_DataSets(f);
          Trace.WriteLine("Do_Load 5");
          f.RDH = new ReportDocumentHolder(CRViewerType.Obsolete_dotNet, report, "", "", f.id);
          kernel.PrepareReport(f.RDH, DatenbankAnmeldung, komplettesDataset, ReportDocumentErzeugt, dataSet, subReportDataSources, docParams, "");
          Trace.WriteLine("Do_Load 6");
      }
      // Runs for cached and new variants alike, so FormID, which FormClosed stores as the
      // preference, always follows the current selection.
      crToolbar1.FormID = f.id;
      crToolbar1.Document = f.RDH;
      crToolbar1.FormDate = f.timestamp;
      crToolbar1.FormCodes = f.formCodes;
      return true;
  }

  /// <summary>
  /// Writes the input data as XML with schema, only when Tools.bExportDataSets is set: the main
  /// DataSet to name plus " HB.xml", the subreport sources to " UB1.xml", " UB2.xml" and so on.
  /// </summary>
  void Export_DataSets(FormularModul.CRXI_R2.FormZ2 f)
  {
      // geladenen Formulardatensatz speichern ...
      if (Tools.bExportDataSets == false)
          return;
      string sn = null;
      if (dataSet != null)    // Hauptdatenbank exportieren
      {
          // nicht besonders schick, aber brauchbar ...
          sn = PreviewForm.GetValidFilename(f);
          try
          {
              dataSet.WriteXml(sn + " HB.xml", System.Data.XmlWriteMode.WriteSchema);
          }
          catch (Exception exc)
          {
              System.Diagnostics.Trace.WriteLine(exc.Message, "Export_DataSets");
          }
      }
      if (subReportDataSources != null && subReportDataSources.Length > 0) // Subdatenbanken exportieren
      {
          if (sn == null)
          {
              // nicht besonders schick, aber brauchbar ...
              sn = PreviewForm.GetValidFilename(f);
          }
          // The counter advances for every source, including ones that are neither DataTable nor
          // DataSet, so the sources DataTable, other, DataSet give UB1 and UB3.
          int i = 1;
          try
          {
          // One try encloses the whole loop, so the first failing write skips all remaining
          // sources.
          foreach (SubreportDataSource srds in subReportDataSources)
          {
              if (srds.DataSource is DataTable)
              {
                  DataTable dt = srds.DataSource as DataTable;
                  DataSet dss = dt.DataSet;
                  // A table inside a DataSet exports the whole owning DataSet, not just the table.
                  if (dss == null)
                  {
                      dt.WriteXml(sn + " UB" + i + ".xml", System.Data.XmlWriteMode.WriteSchema);
                  }
                  else
                  {
                      dss.WriteXml(sn + " UB" + i + ".xml", System.Data.XmlWriteMode.WriteSchema);
                  }
              }
              else if (srds.DataSource is DataSet)
              {
                  DataSet ds = srds.DataSource as DataSet;
                  ds.WriteXml(sn + " UB" + i + ".xml", System.Data.XmlWriteMode.WriteSchema);
              }
              i++;
          }
        }
          catch (Exception exc)
          {
              System.Diagnostics.Trace.WriteLine(exc.Message, "Export_DataSets");
          }
      }
  }

  /// <summary>
  /// KeyPreview is on, so the form sees these keys before the focused control does.
  /// </summary>
  private void PreviewForm1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
  {
    if (e.KeyData == Keys.Escape)
    {
        Close();
        return;
    }

    if (e.KeyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Pruefe_Nutzung))
    {
      // Without any printer the key falls back to mailing a PDF; otherwise the user setting
      // def_F9_Druckaktion picks 1 for fax, 2 for PDF mail and any other value for printing.
      if (Printers.Count == 0)
        crToolbar1.Do_EMailPDF();
      else
      {
        switch (user.GetIntValue(typeof(Formularansicht), "def_F9_Druckaktion", 0))
        {
          case 1:
            crToolbar1.Do_Fax();
            break;
          case 2:
            crToolbar1.Do_EMailPDF();
            break;
          default:
            crToolbar1.Do_Print();
            break;
        }
      }
      return;
    }

    if (e.KeyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Drucke_Inhalt))
    {
      crToolbar1.Do_PrintSetup();
      return;
    }
  }

  private void crToolbar1_CR_TB_Click(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
  {
    // Buttons are told apart by their Tag text.
    string tbName = e.Button.Tag.ToString();
    if (tbName == "tbDrucken")
    {
      crToolbar1.Ausgedruckt = kernel.StdPrint(crToolbar1.FormID, Parameter, crToolbar1.Document, crToolbar1.Pages, crToolbar1.CurrentPage, docParams, datenbankAnmeldung, komplettesDataset, dataSet, subReportDataSources, false);
      return;
    }
    if (tbName == "tbFax")
    {
      // Leaves silently when no settings exist for the configured fax printer.
      System.Drawing.Printing.PrinterSettings settings = Printers.GetPrinterSettings(User.Current.Konfig.Faxdrucker);
      if (settings == null)
        return;
      // The document's printer parameters are swapped for the fax printer only for this one print
      // and put back afterwards.
      FormularModul.CRXI_R2.PRINTER_PARAMS2 pp_bak = crToolbar1.Document.PP;
      crToolbar1.Document.PP = new FormularModul.CRXI_R2.PRINTER_PARAMS2(settings);
      crToolbar1.Ausgedruckt = kernel.StdPrint(crToolbar1.Document, crToolbar1.Pages, crToolbar1.CurrentPage, true);
      crToolbar1.Document.PP = pp_bak;
      return;
    }
    if (tbName == "tbExit")
    {
      this.Close();
    }
  }

  protected override void OnVisibleChanged(EventArgs e)
  {
    base.OnVisibleChanged(e);
    if (firstTimeVisible)
    {
      crToolbar1.Focus(); firstTimeVisible = false;
    }
  }

  /// <summary>
  /// Each FormZ2 entry's holder is disposed by reference, including variants that were never
  /// loaded.
  /// </summary>
  private void PreviewForm1_FormClosed(object sender, FormClosedEventArgs e)
  {
      {
          // alle geladenen Formulare verwalten
          for (int i = 0 ; i < cbFormulare.Items.Count ; ++i)
          {
              FormularModul.CRXI_R2.FormZ2 fz = (FormularModul.CRXI_R2.FormZ2)cbFormulare.Items[i];
              kernel.DisposeDocument(ref fz.RDH);
          }
      }
    try
    {
      // A failure saving the zoom is ignored so that the preference and window data are still
      // written.
      User.Current.SetIntValue(typeof(Formularansicht), "FormularZoom", crToolbar1.Zoom);
    }
    catch
    {
    }
    // der Zusatzinfo-Tabelle wird die Formular-ID hinterlegt
    try
    {
      dbConn.EnableExceptions();
      // Prüfung, ob für den entsprechenden Benutzer ein Eintrag existiert
      IList il = dbConn.getSingleColumn_Raw(@"SELECT FormPrefID FROM formular_pref WHERE UserID=" + User.Current.ID + 
                                             " AND aParamName" + (parameter == null || parameter == "" ? " IS NULL" : "='" + SqlText(parameter) + "'") +
                                             " AND FormularID BETWEEN " + min_id + @" AND " + max_id + @" LIMIT 1");
      dbConn.EnableExceptions();
      // Inserts a row for the current user and parameter when none is in the range, otherwise
      // updates that row by FormPrefID to the toolbar's current FormularID.
      if (il == null || il.Count == 0)
        dbConn.InsertValues("formular_pref", new Parameter("UserID", User.Current.ID), new Parameter("FormularID", crToolbar1.FormID), 
          parameter == null || parameter == "" ? new Parameter("aParamName", System.DBNull.Value) : new Parameter("aParamName", parameter));
      else
        dbConn.UpdateValues("formular_pref", "FormPrefID=" + il[0].ToString(), new Parameter("FormularID", crToolbar1.FormID));
    // Fenster-Position, etc. ggf. verwalten
      string sKey = this.GetType().FullName;
      // Uses the same key scheme as the readers, so a dialog stores under "$Modal"; a failure
      // anywhere in this try also skips saving the window values.
      if (this.Modal)
          sKey = sKey + "$Modal";
      User.Current.SetWindowValuesEx(sKey, this, false, false, false);
    }
#pragma warning disable 0168
    catch(Exception err)
#pragma warning restore 0168
    {
    }
  }
  #endregion

  /// <summary>
  /// Exports the document currently on the toolbar; the result comes from the toolbar.
  /// </summary>
  public bool ExportToDisk(ExportFormatType formatType, string fileName)
  {
    return crToolbar1.ExportToDisk(formatType, fileName);
  }
  #region dispose

  /// <summary>
  /// Die verwendeten Ressourcen bereinigen.
  /// </summary>
  protected override void Dispose( bool disposing )
  {
    // Pairs with the PerfLogger('O') call in the main constructor.
    this.PerfLogger('D');
    if( disposing )
    {
      if (components != null) 
      {
        components.Dispose();
      }
    }
      base.Dispose(disposing);
      // Runs on both the disposing and the finalizer path, after base.Dispose.
      this.crToolbar1.Dispose(); // muss wg NonModal explizit gemacht werden ...
    }
  #endregion

  #region Vom Windows Form Designer generierter Code

  /// <summary>
  /// Erforderliche Designervariable.
  /// </summary>
  private System.ComponentModel.IContainer components;
  private Panel panel1;
  private ZephirLabel label1;
  private ZephirComboBox cbFormulare;
  private Toolbar0 crToolbar1;

  /// <summary>
  /// Erforderliche Methode für die Designerunterstützung.
  /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
  /// </summary>
  private void InitializeComponent()
  {
      ComponentResourceManager resources = new ComponentResourceManager(typeof(Formularansicht));
      this.panel1 = new Panel();
      this.cbFormulare = new ZephirComboBox();
      this.label1 = new ZephirLabel();
      this.crToolbar1 = new Toolbar0();
      this.panel1.SuspendLayout();
      base.SuspendLayout();
      this.panel1.Controls.Add(this.cbFormulare);
      this.panel1.Controls.Add(this.label1);
      this.panel1.Dock = DockStyle.Top;
      this.panel1.Location = new System.Drawing.Point(0, 0);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(0x3f4, 40);
      this.panel1.TabIndex = 0;
      this.cbFormulare.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
      this.cbFormulare.DisplayMember = "Name";
      this.cbFormulare.DropDownStyle = ComboBoxStyle.DropDownList;
      this.cbFormulare.Items.AddRange(new object[] { "1", "2", "3", "4" });
      this.cbFormulare.Location = new System.Drawing.Point(0x88, 8);
      this.cbFormulare.Name = "cbFormulare";
      this.cbFormulare.Size = new System.Drawing.Size(0x368, 0x17);
      this.cbFormulare.Sorted = true;
      this.cbFormulare.TabIndex = 1;
      this.cbFormulare.SelectedIndexChanged += new EventHandler(this.cbFormulare_SelectedIndexChanged);
      this.label1.Location = new System.Drawing.Point(8, 8);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(0x88, 0x15);
      this.label1.TabIndex = 0;
      this.label1.Text = "Verfügbare Formulare:";
      this.label1.TextAlign = ContentAlignment.MiddleLeft;
      this.crToolbar1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
      this.crToolbar1.BorderStyle = BorderStyle.Fixed3D;
      this.crToolbar1.Font = new System.Drawing.Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
      this.crToolbar1.Location = new System.Drawing.Point(0, 0x29);
      this.crToolbar1.Name = "crToolbar1";
      this.crToolbar1.ShowExitButton = false;
      this.crToolbar1.ShowInfoButton = true;
      this.crToolbar1.ShowLoadButton = false;
      this.crToolbar1.ShowWarningButton = false;
      this.crToolbar1.Size = new System.Drawing.Size(0x3f4, 0x264);
      this.crToolbar1.TabIndex = 1;
      this.crToolbar1.CR_TB_Click += new ToolBarButtonEventHandler(this.crToolbar1_CR_TB_Click);
      base.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
      base.ClientSize = new System.Drawing.Size(0x3f4, 0x28d);
      base.Controls.Add(this.crToolbar1);
      base.Controls.Add(this.panel1);
      base.Font = new System.Drawing.Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
      this.Icon = (Icon)resources.GetObject("$this.Icon");
      base.KeyPreview = true;
      this.MinimumSize = new System.Drawing.Size(0x1b0, 280);
      base.Name = "Formularansicht";
      base.ShowInTaskbar = false;
      base.StartPosition = FormStartPosition.Manual;
      this.Text = "Formularansicht";
      base.FormClosed += new FormClosedEventHandler(this.PreviewForm1_FormClosed);
      base.KeyDown += new KeyEventHandler(this.PreviewForm1_KeyDown);
      this.panel1.ResumeLayout(false);
      base.ResumeLayout(false);
  }
  #endregion

    /// <summary>
    /// The explicit IPreviewForm event forwards to Form.FormClosed, so interface subscribers are
    /// called on the same event that runs PreviewForm1_FormClosed.
    /// </summary>
    event FormClosedEventHandler IPreviewForm.FormClosed
    {
        add { this.FormClosed += value; }
        remove { this.FormClosed -= value; }
    }
  }
}
