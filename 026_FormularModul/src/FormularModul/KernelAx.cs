/*
 * Wraps the Crystal Reports ActiveX engine behind the kernel interface: one process-wide
 * CRAXDRT.Application opens report files into ReportClass documents, which travel inside
 * ReportDocumentHolder objects through the instance methods that prepare, print, export and
 * inspect them. PrepareReport turns DataSet tables into ADO recordsets keyed by table name,
 * applies printer settings through InitPrinterSettings, binds logon details and recordsets for the
 * main report and each of its subreports, and fills parameter fields from the docParms dictionary.
 * InitPrinterSettings moves settings between the Windows printer parameters and the document
 * through CRToWin and WinToCR. Notifications raised while preparing are cached through
 * FenvitoEvents and end up in warnings. Free releases the shared Application that
 * LoadFormularFromFile opens reports with.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.IO;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Diagnostics;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using CRAXDRT;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;


namespace FormularModul
{
    /// <summary>
    /// Kernel for the ActiveX viewer type; every document it works on is expected to be a
    /// CRAXDRT.ReportClass, and methods such as ExportToDisk, CRToWin and WinToCR return false
    /// while SetParameter throws ArgumentException when RDH.ReportDoc is of another type.
    /// </summary>
    public class KernelAx : KernelBase, IKernel
    {
        /// <summary>
        /// Shared by all instances and assigned only in the static constructor; it stays null when
        /// creation failed or the domain was closing, and LoadFormularFromFile then throws on its
        /// OpenReport call.
        /// </summary>
        public static readonly CRAXDRT.Application m_appl; // Crystal-App

        /// <summary>
        /// Set to true just before the Application is constructed; nothing in this class sets it
        /// back to false.
        /// </summary>
        protected static bool firstInit;

        
        /// <summary>
        /// Runs once per application domain before KernelAx is first used; when the domain data
        /// slot "AppClosing" is set, no COM Application is created and only a trace line is
        /// written. Creation errors are traced and swallowed, leaving m_appl null.
        /// </summary>
        static KernelAx()
        {
            if (AppDomain.CurrentDomain.GetData("AppClosing") == null)
            {
                if (m_appl == null)
                {
                    Trace.WriteLine("Create CRAXDRT.Application", "KernelAx::.cctor");
                    try
                    {
                        // Assigned before the constructor call, so firstInit is true even when
                        // creating the Application throws.
                        firstInit = true;
                        m_appl = new CRAXDRT.Application();
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(ex.Message, "KernelAx::.cctor");
                    }
                }
            }
            else
            {
                Trace.WriteLine("-- EXIT --", "KernelAx::.cctor");
            }
        }

        /// <summary>
        /// Parameter values by name, compared case-insensitively; both PrepareReport overloads
        /// replace it, and SetParameter(RDH, bPrinting) reads it for the main report and for every
        /// subreport.
        /// </summary>
        private Dictionary<string, FormParam> docParms = new Dictionary<string, FormParam>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Records the construction time in StartTick; the second constructor does not set it.
        /// </summary>
        internal KernelAx(Benutzerverwaltung.User user)
            : base(user, CRViewerType.ActiveX)
        {
            StartTick = DateTime.Now;

            System.Diagnostics.Trace.WriteLine("Laaaaaaaaaaaaaaaaden");


            Trace.WriteLineIf(logKernelBase, "KernelAx::.ctor(1)", "|\\/|");
        }

        /// <summary>
        /// Passes bFormulartor through to the base constructor and otherwise only writes a trace
        /// line.
        /// </summary>
        internal KernelAx(Benutzerverwaltung.User user, bool bFormulartor)
            : base(user, CRViewerType.ActiveX, bFormulartor)
        {
            Trace.WriteLineIf(logKernelBase, "KernelAx::.ctor(2)", "|\\/|");
        }

        /// <summary>
        /// Releases this process's reference to the shared Application; the readonly field keeps
        /// pointing at the wrapper afterwards, and any exception from ReleaseComObject is ignored.
        /// </summary>
        public static void Free()
        {
            if (m_appl != null)
            {
                Trace.WriteLine("KernelAx::.dtor");

                try
                {
                    Marshal.ReleaseComObject(m_appl);
                }
                catch { }
            }
        }


        /// <summary>
        /// Each call builds a new AxReportViewer bound to this kernel instance.
        /// </summary>
        public Control CreateViewer()
        {
            Trace.WriteLineIf(logKernelBase, "KernelAx::CreateViewer", "|\\/|");

            return new AxReportViewer(this);
        }


        /// <summary>
        /// Writes the report to Filename as Excel or PDF and reports success as a bool; any other
        /// format, a document that is not a ReportClass, or an exception from Export gives false.
        /// </summary>
        public bool ExportToDisk(ReportDocumentHolder RDH, ExportFormatType2 Format, string Filename)
        {
            Trace.WriteLineIf(logKernelBase, "KernelAx::ExportToDisk", "|\\/|");

            ReportClass doc = RDH.ReportDoc as ReportClass;
            if (doc == null)
            {
                return false;
            }

            ExportOptions eo = doc.ExportOptions;

            // The Excel branch shows gridlines, exports all pages, lets column widths vary, and
            // puts the same numeric format code on both the options and SetExportType so the two
            // agree.
            if (Format == ExportFormatType2.Excel)
            {
                eo.ExcelShowGridlines = true;
                eo.ExcelExportAllPages = true;
                eo.ExcelUseConstantColumnWidth = false;
                eo.FormatType = (CRExportFormatType)38;

                doc.SetExportType((CRExportFormatType)38, Type.Missing);
            }
            else if (Format == ExportFormatType2.PortableDocFormat)
            {
                // The PDF branch exports all pages and sets the PDF format type on both the
                // options and the document, in the same way as the Excel branch.
                eo.PDFExportAllPages = true;
                eo.FormatType = CRExportFormatType.crEFTPortableDocFormat;
                doc.SetExportType(CRExportFormatType.crEFTPortableDocFormat, Type.Missing);
            }
            else
            {
                return false;
            }

            // Both supported formats go to a disk file named by the caller; Export(false) runs
            // without prompting the user.
            eo.DestinationType = CRExportDestinationType.crEDTDiskFile;
            eo.DiskFileName = Filename;
            try
            {
                Trace.WriteLine("EXPOOOORT +++");
                doc.Export(false);
                Trace.WriteLine("EXPOOOORT ---");
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                // With a debugger attached, a failed export breaks into it before returning false;
                // without one only the trace message remains.
                if (Debugger.IsAttached)
                {
                    Debugger.Break();
                }
                return false;
            }

            return true;
        }


        /// <summary>
        /// Releases the COM document through the static overload and then calls RDH.ClearDocument;
        /// a null holder or a holder without a document is left as it is.
        /// </summary>
        public void DisposeDocument(ref ReportDocumentHolder RDH)
        {
            Trace.WriteLineIf(logKernelBase, "KernelAx::DisposeDocument(1)", "|\\/|");

            if (RDH != null && RDH.ReportDoc != null)
            {
                DisposeDocument(RDH.ReportDoc as ReportClass);
                RDH.ClearDocument();
            }
        }

        /// <summary>
        /// Decrements the wrapper's COM reference count once; Res is the remaining count that
        /// ReleaseComObject returns, traced so leftover references can be seen, and it stays 0 when
        /// the release throws. A null argument, including a failed ReportClass cast in the caller,
        /// does nothing.
        /// </summary>
        public static void DisposeDocument(ReportClass ReportDoc)
        { 
            Trace.WriteLineIf(logKernelBase, "KernelAx::DisposeDocument(2)", "|\\/|");

            if (ReportDoc != null)
            {
                int Res = 0;
                try
                {
                    Res = Marshal.ReleaseComObject(ReportDoc);
                }
                catch { }
                Trace.WriteLineIf(logKernelBase, "KernelAx::DisposeDocument(2) (Res: " + Res.ToString() + ")", "|\\/|");
            }
        }



        /// <summary>
        /// Builds Windows printer parameters from the settings stored in the report: printer,
        /// duplex, orientation, margins, paper size and paper source. It returns false with pp null
        /// when there is no ReportClass document, and false when Printers2 yields no parameters for
        /// the printer.
        /// </summary>
        public bool CRToWin(ReportDocumentHolder RDH, out PRINTER_PARAMS2 pp)
        {
            Trace.WriteLineIf(logKernelBase, "KernelAx::CRToWin", "|\\/|");

            pp = null;

            if (RDH.ReportDoc == null)
            {
                return false;
            }

            ReportClass doc = RDH.ReportDoc as ReportClass;
            if (doc == null)
            {
                return false;
            }

            // An empty printer name in the report means no printer is stored, so the standard
            // printer's parameters are looked up instead.
            if (doc.PrinterName == "")
            {
                pp = Printers2.GetPrinterParams(Printers2.StandardPrinterName);
            }
            else
            {
                pp = Printers2.GetPrinterParams(doc.PrinterName);
            }

            if (pp == null)
            {
                return false;
            }

            pp.Dplx = (Duplex)doc.PrinterDuplex;
            pp.Querformat = doc.PaperOrientation == CRAXDRT.CRPaperOrientation.crLandscape;

            // Negative margins leave the value that GetPrinterParams supplied; non-negative ones
            // are scaled by f_i_mrgn and converted with Convert.ToInt32. The same rule applies to
            // all four margins.
            if (doc.TopMargin >= 0)
            {
                pp.RandOben = Convert.ToInt32(doc.TopMargin * f_i_mrgn);
            }

            if (doc.LeftMargin >= 0)
            {
                pp.RandLinks = Convert.ToInt32(doc.LeftMargin * f_i_mrgn);
            }

            if (doc.RightMargin >= 0)
            {
                pp.RandRechts = Convert.ToInt32(doc.RightMargin * f_i_mrgn);
            }

            if (doc.BottomMargin >= 0)
            {
                pp.RandUnten = Convert.ToInt32(doc.BottomMargin * f_i_mrgn);
            }

            // The report's paper size is matched against the printer's paper sizes by RawKind, and
            // a value of 0 or below skips the search; when nothing matches, Papiername falls back
            // to the default paper of pp.PrtSet.
            int searchPape = (int)doc.PaperSize;
            pp.Papiername = "";
            if (searchPape > 0)
            {
                // Papier im Drucker suchen
                foreach (System.Drawing.Printing.PaperSize ps in Printers2.GetPaperSizes(pp))
                {
                    if (ps.RawKind == searchPape)
                    {
                        searchPape = -1;
                        pp.Papiername = ps.PaperName;
                        break;
                    }
                }
            }
            if (pp.Papiername == "")
            {
                pp.Papiername = pp.PrtSet.DefaultPageSettings.PaperSize.PaperName;
            }

            // Die Magazin-Schublade
            searchPape = (int)doc.PaperSource;
            // The paper source is matched the same way by RawKind but without the positive-value
            // guard, and falls back to the default source name of pp.PrtSet.
            pp.Papierquelle = "";
            foreach (System.Drawing.Printing.PaperSource ps in Printers2.GetPaperSources(pp))
            {
                if (ps.RawKind == searchPape)
                {
                    pp.Papierquelle = ps.SourceName;
                    break;
                }
            }
            if (pp.Papierquelle == "")
            {
                pp.Papierquelle = pp.PrtSet.DefaultPageSettings.PaperSource.SourceName;
            }

            Trace.WriteLineIf(logKernelBase, "KernelAx::CRToWin <X>", "|\\/|");

            // One pipe-separated summary of the result, written only when logKernelBase is set.
            Trace.WriteLineIf(logKernelBase, "PRTN=" + pp.Druckername + "|" +
                                             "PSRC=" + pp.Papierquelle + "|" +
                                             "PNAM=" + pp.Papiername + "|" +
                                             "DPLX=" + (int)pp.Dplx + "|" +
                                             "LNDS=" + (pp.Querformat?'T':'F') + "|" +
                                             "MRGT=" + pp.RandOben + "|" +
                                             "MRGB=" + pp.RandUnten + "|" +
                                             "MRGL=" + pp.RandLinks + "|" +
                                             "MRGR=" + pp.RandRechts);
            return true;
        }


        /// <summary>
        /// Applies the parameters already stored in the holder; RDH must not be null.
        /// </summary>
        public override bool WinToCR(ReportDocumentHolder RDH)
        {
            Trace.WriteLineIf(logKernelBase, "KernelAx::WinToCR(1)", "|\\/|");
            return WinToCR(RDH, RDH.PP);
        }

        /// <summary>
        /// Counterpart of CRToWin: writes printer, duplex, orientation, paper source, paper size
        /// and, for user-defined settings, margins from PP into the report. It returns false when
        /// PP or its PrinterSettings is missing or invalid, the document is not a ReportClass, the
        /// report ends up without a printer name, or a setter throws; settings applied before such
        /// a failure stay on the document.
        /// </summary>
        public override bool WinToCR(ReportDocumentHolder RDH, PRINTER_PARAMS2 PP)
        {
            Trace.WriteLineIf(logKernelBase, "KernelAx::WinToCR(2)", "|\\/|");
            if (PP == null)
            {
                return false;
            }

            PrinterSettings prtset = PP.PrtSet;
            if (prtset == null || !prtset.IsValid)
            {
                return false;
            }

            ReportClass doc = RDH.ReportDoc as ReportClass;
            if (doc == null)
            {
                return false;
            }

            try
            {
                // Drucker setzen, falls geändert
                if (doc.PrinterName != PP.Druckername)
                {
                    // SelectPrinter is called only when the name differs, with empty driver and
                    // port strings.
                    doc.SelectPrinter("", PP.Druckername, "");
                    Trace.WriteLineIf(logKernelBase, "CRAXDRT::ReportClass::SelectPrinter(" + PP.Druckername + ")", "|\\/|");
                }

                // Bei leerem Druckername Abbruch
                if (doc.PrinterName == "")
                {
                    // Checked after SelectPrinter, so it tests the printer the document ended up
                    // with rather than the requested name.
                    return false;
                }

                // Druckmodus Einseitig/Duplex
                try
                {
                    // A duplex value the engine rejects falls back to the printer's default duplex
                    // mode instead of failing the whole call.
                    doc.PrinterDuplex = (CRPrinterDuplexType)PP.Dplx;
                }
                catch
                {
                    doc.PrinterDuplex = CRPrinterDuplexType.crPRDPDefault;
                }

                doc.PaperOrientation = PP.Querformat ? CRPaperOrientation.crLandscape : CRPaperOrientation.crPortrait;

                // Papierquelle (Magazin)
                doc.PaperSource = (CRPaperSource)Printers2.GetPaperSource(PP).RawKind;

                // Papierformat
                doc.PaperSize = (CRPaperSize)Printers2.GetPaperSize(PP).RawKind;

                // Margins are written only for user-defined settings, scaled by f_margin;
                // otherwise the report keeps the margins it already has.
                if (PP.Benutzerdef)
                {
                    doc.TopMargin = Convert.ToInt32(f_margin * PP.RandOben);
                    doc.LeftMargin = Convert.ToInt32(f_margin * PP.RandLinks);
                    doc.RightMargin = Convert.ToInt32(f_margin * PP.RandRechts);
                    doc.BottomMargin = Convert.ToInt32(f_margin * PP.RandUnten);
                }
            }
            catch (Exception ex)
            {
                string warn = ex.Message;
                Trace.WriteLine(warn, "KernelAx::WinToCR");
                return false;
            }

            return true;
        }



        /// <summary>
        /// Opens the file with the shared Application, passing null as the second OpenReport
        /// argument; if the opened object is not a ReportClass the holder is built with a null
        /// document, and errors from OpenReport propagate to the caller.
        /// </summary>
        public override ReportDocumentHolder LoadFormularFromFile(string FileName, string ParamName, int FormID)
        {
            Trace.WriteLineIf(logKernelBase, "KernelAx::LoadFormularFromFile", "|\\/|");

            CRAXDRT.Application Klasse = m_appl; 
            ReportClass ReportDoc = Klasse.OpenReport(FileName, null) as ReportClass;
            return new ReportDocumentHolder(CRViewerType.ActiveX, ReportDoc, FileName, ParamName, FormID);
        }



        /// <summary>
        /// Bericht aufbereiten: Datenquellen umformatieren und zuordnen,
        /// Parameter vorbesetzen
        /// </summary>
        public override bool PrepareReport(ReportDocumentHolder RDH,
                                           bool DatenbankAnmeldung,
                                           bool KomplettesDataset,
                                           ReportDocumentErzeugtHandler ReportDocumentErzeugt,
                                           DataSet dataSet,
                                           SubreportDataSource[] subReportDataSources,
                                           ArrayList DocParams,
                                           string ReportName)
        {
            Trace.WriteLineIf(logKernelBase, "KernelAx::PrepareReport(1)", "|\\/|");

            // DataSets für den Hauptbericht
            Dictionary<string, ADODB.RecordsetClass> dictTable = new Dictionary<string, ADODB.RecordsetClass>(StringComparer.OrdinalIgnoreCase);

            // DataSets für die Unterberichte
            Dictionary<string, Dictionary<string, ADODB.RecordsetClass>> sub_dictTables = new Dictionary<string, Dictionary<string, ADODB.RecordsetClass>>(StringComparer.OrdinalIgnoreCase);


            // DataSets umformatieren
            if (dataSet != null)
            {
                foreach (DataTable table in dataSet.Tables)
                {
                    // Each main-report table becomes an ADO recordset keyed by its TableName;
                    // because the dictionary ignores case, two tables named "Kunden" and "kunden"
                    // make Add throw.
                    dictTable.Add(table.TableName, CRXI_R2.AxCrystalHelper.ConvertToADORecordSet(table));
                }
            }

            if (subReportDataSources != null)
            {
                // One dictionary per subreport, keyed by SubReport: a DataTable source gives one
                // entry, a DataSet gives only its first table, an empty DataSet or any other
                // source leaves the dictionary empty, and a repeated subreport name makes Add
                // throw.
                foreach (SubreportDataSource sub_ds in subReportDataSources)
                {
                    Dictionary<string, ADODB.RecordsetClass> subrep_dict = new Dictionary<string, ADODB.RecordsetClass>(StringComparer.OrdinalIgnoreCase);

                    if (sub_ds.DataSource is DataTable)
                    {
                        DataTable table = sub_ds.DataSource as DataTable;
                        subrep_dict.Add(table.TableName, CRXI_R2.AxCrystalHelper.ConvertToADORecordSet(table));
                    }
                    else if (sub_ds.DataSource is DataSet)
                    {
                        DataSet tdstmp = sub_ds.DataSource as DataSet;
                        if (tdstmp.Tables.Count > 0)
                        {
                            DataTable table = (sub_ds.DataSource as DataSet).Tables[0];
                            subrep_dict.Add(table.TableName, CRXI_R2.AxCrystalHelper.ConvertToADORecordSet(table));
                        }
                    }
                    sub_dictTables.Add(sub_ds.SubReport, subrep_dict);
                }
            }

            // The parameter list is converted and stored here, and the second overload assigns the
            // same dictionary again.
            docParms = ConvertFormParamList(DocParams);

            return PrepareReport(RDH, DatenbankAnmeldung, KomplettesDataset, ReportDocumentErzeugt, dictTable, sub_dictTables, docParms, ReportName);
        }




        /// <summary>
        /// Picks printer parameters in priority order, a clone of RDH.PP, then
        /// LoadPrinterParams(RDH, false, ...), then the report's own settings through CRToWin, and
        /// applies them with WinToCR. RDH.PP is replaced only when WinToCR succeeds; the result of
        /// this method is not checked by PrepareReport.
        /// </summary>
        public bool InitPrinterSettings(ReportDocumentHolder RDH)
        {
            Trace.WriteLineIf(logKernelBase, "KernelAx::InitPrinterSettings", "|\\/|");
            PRINTER_PARAMS2 pp = null;

            // Der Wunschdrucker
            if (RDH.PP != null)
            {
                pp = (PRINTER_PARAMS2)RDH.PP.Clone();
            }
            else if (!LoadPrinterParams(RDH, false, out pp))
            {
                if (!CRToWin(RDH, out pp))
                {
                    return false;
                }
            }

            if (WinToCR(RDH, pp))
            {
                RDH.PP = pp;
                return true;
            }
            else
            {
                return false;
            }
        }



        /// <summary>
        /// Bericht aufbereiten: Drucker einstellen, Datenquellen der Haupt- und
        /// Unterberichte zuordnen, Parameter vorbesetzen
        /// </summary>
        internal bool PrepareReport(ReportDocumentHolder RDH,
                                           bool DatenbankAnmeldung,
                                           bool KomplettesDataset,
                                           ReportDocumentErzeugtHandler ReportDocumentErzeugt,
                                           Dictionary<string, ADODB.RecordsetClass> dictTable,
                                           Dictionary<string, Dictionary<string, ADODB.RecordsetClass>> sub_dictTables,
                                           Dictionary<string, FormParam> DocParms,
                                           string ReportName)
        {
            Trace.WriteLineIf(logKernelBase, "KernelAx::PrepareReport(2)", "|\\/|");

            // warnings and loginTableOK are reset for each preparation; loginTableOK turns true
            // once a table in an ODBC or matching query branch passes TestConnectivity in
            // Set_LogonInfo_XMLData.
            this.warnings = "";
            System.Diagnostics.Trace.WriteLine("##### CLEAR Warnings #####");

            this.loginTableOK = false;

            // CrystalActiveX-Report
            CRAXDRT.ReportClass report = RDH.ReportDoc as CRAXDRT.ReportClass;

            if (report == null)
            {
                return false;
            }

            // Dokument an den Drucker gewöhnen...
            InitPrinterSettings(RDH);

            // A null ReportName keeps the title stored in the report.
            if (ReportName != null)
            {
                report.ReportTitle = ReportName;
            }

            // Must be assigned before the SetParameter calls below, which read the field rather
            // than the argument.
            docParms = DocParms;



            // Evtl. während der Formularaufbereitung auftretende Fehler abfangen
            FenvitoEvents.BeginCacheEvents();
            // Notifications raised until EndCacheEvents, including the missing-data and
            // unknown-DLL warnings from Set_LogonInfo_XMLData, are collected under this context
            // text.
            FenvitoEvents.SetKontext("Folgende Ereignisse können die Anzeige des Berichtes verhindern:");

            // Main report first: data sources and logon, then parameters, using the main-report
            // dictionary built by the caller.
            Set_LogonInfo_XMLData(report, dictTable, null);

            SetParameter(RDH, false);


            // Haupt- und Unterberichte abklappern....
            int nSection = 0;
            int nReportObject = 0;
            // Scans only the sections of the main report; subreports found here are opened, bound
            // and given parameters, but objects inside them are not searched for further
            // subreports.
            foreach(Section sec in report.Sections)
            {
                nSection++;
                nReportObject = 0;

                foreach(ReportObject repobj in sec.ReportObjects)
                {
                    nReportObject++;
                    if (repobj is SubreportObject)
                    {
                        SubreportObject subrepobj = repobj as SubreportObject;
                        CRAXDRT.ReportClass subrep = (CRAXDRT.ReportClass)subrepobj.OpenSubreport();

                        string subReportName = subrepobj.SubreportName;
                        // The lookup tries the exact subreport name, then its lowercased form with
                        // ".rpt" removed; a subreport named "Kunden.RPT" is therefore found under
                        // the key "kunden". The dictTable parameter is reused as the out variable.
                        if (sub_dictTables.TryGetValue(subrepobj.SubreportName, out dictTable) ||
                            sub_dictTables.TryGetValue(subrepobj.SubreportName.ToLower().Replace(".rpt", ""), out dictTable))
                        {
                            Set_LogonInfo_XMLData(subrep, dictTable, subReportName);
                        }
                        else if (sub_dictTables.Count == 1 &&
                                 subrep.Database.Tables.Count == 1)
                        {
                            // With exactly one subreport dictionary and a subreport holding one
                            // table, that sole dictionary is used whatever its key.
                            Dictionary<string, Dictionary<string, ADODB.RecordsetClass>>.ValueCollection.Enumerator enr = sub_dictTables.Values.GetEnumerator();
                            enr.MoveNext();

                            Set_LogonInfo_XMLData(subrep, enr.Current, subReportName);
                        }
                        else
                        {
                            // Passing null skips the recordset branch in Set_LogonInfo_XMLData, so
                            // ADO, field-definition and XML tables of this subreport reach the
                            // unknown-DLL warning, while ODBC and query tables still get logon
                            // details.
                            Set_LogonInfo_XMLData(subrep, null, subReportName);
                        }

                        // A temporary holder lets SetParameter work on the subreport document; the
                        // subreport's parameters are filled from the same docParms as the main
                        // report.
                        ReportDocumentHolder RDHtmp = new ReportDocumentHolder(CRViewerType.ActiveX, subrep, "", "", 0);
                        SetParameter(RDHtmp, false);
                        Trace.WriteLine(nSection + " <> " + nReportObject, ">>>");
                    }
                }
            }

            Trace.WriteLine("##### SET Warnings #####");
            // The cached messages are copied into warnings before EndCacheEvents is called.
            this.warnings = FenvitoEvents.Messages;
            FenvitoEvents.EndCacheEvents(null, false);

            Trace.WriteLine("Prep. Report --");

            return true;
        }


        /// <summary>
        /// Maps each subreport name, case-insensitively, to its opened document, taken from the
        /// main report's sections only; a repeated name makes Add throw.
        /// </summary>
        Dictionary<string, ReportClass> GetSubreports(ReportClass ReportDoc)
        {
            Dictionary<string, ReportClass> subrepdict = new Dictionary<string, ReportClass>(StringComparer.OrdinalIgnoreCase);

            int nSection = 0;
            int nReportObject = 0;
            foreach(Section sec in ReportDoc.Sections)
            {
                nSection++;
                nReportObject = 0;

                foreach(ReportObject repobj in sec.ReportObjects)
                {
                    nReportObject++;
                    if (repobj is SubreportObject)
                    {
                        SubreportObject sorepobj = repobj as SubreportObject;
                        subrepdict.Add(sorepobj.SubreportName, (ReportClass)sorepobj.OpenSubreport());
                        Trace.WriteLine(nSection + " <> " + nReportObject, ">>>");
                    }
                }
            }


            return subrepdict;
        }




        #region Fremde Methoden
        /// <summary>
        /// Does nothing; in this kernel table logon uses dbConn inside Set_LogonInfo_XMLData.
        /// </summary>
        [Obsolete("Nur für die Kompatibilität mit den alten Kernel")]
        public void SetLogOnInfo(ref ReportDocumentHolder RDH, string User, string Password)
        {
        }
        #endregion


        #region TableLogon

        /// <summary>
        /// Discards saved data and then configures each database table of one report according to
        /// the database DLL it uses: ODBC and matching query DLLs get logon details from dbConn,
        /// crdb_query.dll has its saved-properties flag reset and gets logon details, and ADO,
        /// field-definition and XML tables get a recordset from dictTables. Errors are traced per
        /// table so one failing table does not stop the others, and unmatched tables raise a
        /// FenvitoEvents notification.
        /// </summary>
        private void Set_LogonInfo_XMLData(ReportClass ReportDoc, Dictionary<string, ADODB.RecordsetClass> dictTables, string SubRptName)
        {
            Trace.WriteLineIf(logKernelBase, "KernelAx::Set_LogonInfo_XMLData", "|\\/|");

            try
            {
                // Saved data is discarded so the report reads the newly bound sources instead of
                // the data stored in the file; a failure here is only traced.
                if (ReportDoc.HasSavedData)
                {
                    ReportDoc.DiscardSavedData();
                }
            }
            catch(Exception ex)
            {
                Trace.WriteLineIf(logKernelBase, ex.Message, "KernelAx::Set_LogonInfo_XMLData(DiscardSavedData)");
            }

            string warning;
            ADODB.RecordsetClass recordSet;
            DatabaseTable dbTable;

            // The COM table collection is indexed from 1 up to Count inclusive.
            for (int nTable = 1; nTable <= ReportDoc.Database.Tables.Count; nTable++)
            {
                try
                {
                    dbTable = ReportDoc.Database.Tables[nTable];

                    string dllname = dbTable.DllName.ToLowerInvariant();
                            if (dllname == "crdb_odbc.dll" ||
                                dllname.IndexOf("XXXquery", StringComparison.OrdinalIgnoreCase) != -1)
                            {
                                // BuildDSN and dbConn come from the base class, so every ODBC
                                // table of every report gets the same credentials.
                                dbTable.SetLogOnInfo(BuildDSN(), dbConn.Database, dbConn.User, dbConn.Password);

                                // Pfad setzen ZWINGEND
                                if (dbTable.Qualifiers.Count > 0)
                                {
                                    // Re-applies the table's own Location, SubLocation and connect
                                    // buffer after SetLogOnInfo, only for tables that have
                                    // qualifiers.
                                    dbTable.SetTableLocation(dbTable.Location, dbTable.SubLocation, dbTable.ConnectBufferString);
                                }

                                // Connectivity is tested only until one table succeeds; after
                                // that, later tables are not tested.
                                if (!this.loginTableOK)
                                {
                                    this.loginTableOK = dbTable.TestConnectivity();
                                }
                            }
                            else if (dllname == "crdb_query.dll")
                            {
                                // When the connection property list holds "Use Saved Properties",
                                // that entry is replaced by one with the value "0"; the loop stops
                                // at the first match.
                                string[] sl = (string[])dbTable.ConnectionProperties.NameIDs;
                                foreach(string sv in sl)
                                {
                                    if (sv == "Use Saved Properties")
                                    {
                                        dbTable.ConnectionProperties.Delete("Use Saved Properties");
                                        dbTable.ConnectionProperties.Add("Use Saved Properties", "0");
                                        break;
                                    }
                                }

                                dbTable.ConnectionProperties.Add("Gaga", "Raga");
                                dbTable.SetLogOnInfo(BuildDSN(), dbConn.Database, dbConn.User, dbConn.Password);
                            }
                            else if ((String.CompareOrdinal(dllname, 0, "crdb_ado", 0, 8) == 0 ||
                                      dllname == "crdb_fielddef.dll" ||
                                      dllname == "crdb_xml.dll") &&
                                     dictTables != null)
                            {
                                // Recordset lookup order: the table name, then the last
                                // '/'-separated part of Location, then the only recordset when
                                // both the dictionary and the report have exactly one table; a
                                // Location of "DataSet1/Kunden" is matched by the key "Kunden".
                                // Each match ends the work on this table through continue.
                                if (dictTables.TryGetValue(dbTable.Name, out recordSet))
                                { // Table
                                    dbTable.SetDataSource(recordSet, 3);// OpenRecordSet = 3
                                    continue;
                                }

                                string location = dbTable.Location;
                                if (location != null)
                                {
                                    string[] Locations = location.Split('/');
                                    if (Locations.Length > 0 &&
                                        dictTables.TryGetValue(Locations[Locations.Length - 1], out recordSet))
                                    { // DataSource.Subitem
                                        dbTable.SetDataSource(recordSet, 3);// OpenRecordSet = 3
                                        continue;
                                    }
                                }

                                if(dictTables.Count == 1 &&
                                   ReportDoc.Database.Tables.Count == 1)
                                {
                                    Dictionary<string, ADODB.RecordsetClass>.ValueCollection.Enumerator enr = dictTables.Values.GetEnumerator();
                                    enr.MoveNext();

                                    dbTable.SetDataSource(enr.Current, 3);// OpenRecordSet = 3
                                    continue;
                                }

                                // Reached only when no recordset matched; the warning names the
                                // subreport only when SubRptName is set.
                                if (String.IsNullOrEmpty(SubRptName))
                                {
                                    warning = Sprachtools.Translate("DataSet für Tabelle '{0}' im Hauptbericht nicht gefunden.", dbTable.Name);
                                }
                                else
                                {
                                    warning = Sprachtools.Translate("DataSet für Tabelle '{0}' in Unterbericht '{1}' nicht gefunden.", dbTable.Name, SubRptName);
                                }
                                FenvitoEvents.Notification(warning);
                                Trace.WriteLine(warning);
                            }
                            else
                            {
                                // Also reached for ADO, field-definition and XML tables when
                                // dictTables is null.
                                if (String.IsNullOrEmpty(SubRptName))
                                {
                                    warning = Sprachtools.Translate("Unbekannte DLL '{0}' für Tabelle '{1}'  im Hauptbericht.", dllname, dbTable.Name);
                                }
                                else
                                {
                                    warning = Sprachtools.Translate("Unbekannte DLL '{0}' für Tabelle '{1}' in Unterbericht '{2}'.", dllname, dbTable.Name, SubRptName);
                                }
                                FenvitoEvents.Notification(warning);
                                Trace.WriteLine(warning);
                            }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.Message, "KernelAx::Set_LogonInfo_XMLData");
                }
            }
        }

        #endregion

        /// <summary>
        /// Keys each FormParam by its name, case-insensitively; a null or empty list gives an empty
        /// dictionary, two names that differ only in case make Add throw, and an element that is
        /// not a FormParam makes the foreach cast throw.
        /// </summary>
        private Dictionary<string, FormParam> ConvertFormParamList(ArrayList DocParams)
        {
            Trace.WriteLineIf(logKernelBase, "KernelAx::ConvertFormParamList", "|\\/|");

            Dictionary<string, FormParam> Return = new Dictionary<string, FormParam>(StringComparer.OrdinalIgnoreCase);
            if (DocParams != null && DocParams.Count > 0)
            {
                foreach (FormParam tmp in DocParams)
                {
                    Return.Add(tmp.name, tmp);
                }
            }
            return Return;
        }



        public void SetParameter(bool bPrinting, ReportDocumentHolder RDH)
        {
            Trace.WriteLineIf(logKernelBase, "KernelAx::SetParameter(1)", "|\\/|");

            if (RDH == null)
            {
                return;
            }

            Trace.WriteLine("BREAK: TODO Code vervollständigen!!!");
            Debugger.Break();

            ReportClass rep = RDH.ReportDoc as ReportClass;
            if (rep == null)
            {
                throw new ArgumentException("Typ 'CRAXDRT.ReportClass' erwartet");
            }
        }



        /// <summary>
        /// Fills every used parameter field of one report from docParms; when that yields no value
        /// it falls back to the field's first default value, then to the value the field held
        /// before, then to a dummy by value type. It returns, by 1-based field index, the names of
        /// fields that took a docParms value through the single-value or range paths; list values
        /// added one by one are not recorded. An error on one field is shown in a MessageBox and
        /// the loop goes on with the next field.
        /// </summary>
        public Dictionary<int, string> SetParameter(ReportDocumentHolder RDH, bool bPrinting)
        {
            Trace.WriteLineIf(logKernelBase, "KernelAx::SetParameter(2)", "|\\/|");

            int iSwitch;
            string name = "";
            FormParam FP = null;
            object val = null;
            object values = null;
            ArrayList valuesList = null;
            //Hauptbericht
            ReportClass rep = RDH.ReportDoc as ReportClass;
            if (rep == null)
            {
                throw new ArgumentException("Typ 'CRAXDRT.ReportClass' erwartet");
            }

            Dictionary<int, string> Return = new Dictionary<int, string>();

            ParameterFieldDefinitionClass Paraf;
            for (int a = 1; a <= rep.ParameterFields.Count; a++)
            {
                Paraf = rep.ParameterFields[a] as ParameterFieldDefinitionClass;

                // wird das Feld überhaupt benutzt?
                // Abfragen müssen manchmal jedes Feld in der Rangliste haben
                if (Paraf.UseCount == 0)
                {
                    continue;
                }

                // Fields with a non-empty ReportName whose name contains any character of cc_skip
                // are skipped.
                if(Paraf.ReportName != "" &&
                   Paraf.ParameterFieldName.IndexOfAny(cc_skip) != -1)
                {
                    continue;
                }

                if (Paraf.ParameterFieldName.StartsWith("Pm-"))
                {
                    if (!Debugger.IsAttached && CallaTia.Lizenzen.CheckExtendedFeature(99999)) 
                    {
                        Debugger.Break();
                    }
                }

                // Eingebautes Parameter?
                object BuildIn = null;
                // The current value is kept in BuildIn and then cleared; multiple values are
                // switched on only for the clear call and switched back afterwards, so the field's
                // multi-value setting is unchanged.
                if (Paraf.IsCurrentValueSet)
                {
                    if (Paraf.NumberOfCurrentValues > 0)
                    {
                        BuildIn = Paraf.GetNthCurrentValue(1);
                    }
                    bool enabled = Paraf.EnableMultipleValues;
                    Paraf.EnableMultipleValues = true;
                    Paraf.ClearCurrentValueAndRange();
                    Paraf.EnableMultipleValues = enabled;
                }

                // Parameter setzen
                val = null;
                try
                {

                    // Without docParms, val stays null and the fallback chain below decides the
                    // value.
                    if (docParms != null && docParms.Count > 0)
                    {
                        name = Paraf.ParameterFieldName;
                        if (docParms.TryGetValue(name, out FP))
                        {
                            if (bPrinting && FP.print_val != null)
                            {
                                values = FP.print_val;
                            }
                            else
                            {
                                values = FP.val;
                            }

                            // iSwitch is a bit mask: 1 discrete, 2 range, 3 both, so a mixed field
                            // passes through the discrete block and then the range block.
                            if (Paraf.DiscreteOrRangeKind == CRDiscreteOrRangeKind.crDiscreteValue)
                            {
                                iSwitch = 1; // Discret
                            }
                            else if (Paraf.DiscreteOrRangeKind == CRDiscreteOrRangeKind.crRangeValue)
                            {
                                iSwitch = 2; // Range
                            }
                            else
                            {
                                iSwitch = 3; // Mixed 
                            }

                            // discrete Params
                            if ((iSwitch & 1) == 1)
                            {
                                // Datum kommt als ArrayList
                                if (values is ArrayList)
                                {
                                    valuesList = values as ArrayList;

                                    //experimental
                                    if (iSwitch == 3)
                                    {
                                        if (valuesList.Count > 3)
                                        {
                                            // Only a mixed parameter with at least four list
                                            // entries reads a value here, and it takes the fourth
                                            // entry.
                                            val = valuesList[3];
                                        }
                                    }
                                    else
                                    {
                                        // For a purely discrete field each list entry becomes a
                                        // separate current value and the field is finished; the
                                        // continue also skips the defaults and the type
                                        // conversion.
                                        if (valuesList.Count > 0)
                                        {
                                            foreach (object vl in valuesList)
                                            {
                                                Paraf.AddCurrentValue(vl);
                                            }
                                            continue; // springen
                                        }
                                    }
                                }
                                else
                                {
                                    // A value that is not a list is used as the single value and
                                    // goes through the conversion below.
                                    val = values;
                                }

                                // Falls Wert leer bleibt, dann reset
                                if (val != null)
                                {
                                    // Only a non-null val records the field; a mixed field with
                                    // fewer than four list entries keeps val null and is not
                                    // recorded here.
                                    Return.Add(a, FP.name);
                                }
                            }

                            // Range Parameter
                            if ((iSwitch & 2) == 2)
                            {
                                // Datum kommt als ArrayList
                                if (values is ArrayList)
                                {
                                    valuesList = values as ArrayList;
                                    if (valuesList.Count >= 2)
                                    {
                                        // For a mixed field with a four-entry list, the discrete
                                        // block has already recorded the name and taken entry 3 as
                                        // val; here entries 0 and 1 become a range excluding both
                                        // bounds, the indexer overwrites the earlier entry, and
                                        // continue skips setting val, so only the range is
                                        // applied.
                                        Paraf.AddCurrentRange(valuesList[0], valuesList[1], CRRangeInfo.crRangeNotIncludeUpperLowerBound);
                                        Return[a] = FP.name;
                                        continue;
                                    }
                                    else
                                    {
                                        // A range-only field whose list has fewer than two entries
                                        // falls through to the defaults with val still null.
                                        Trace.WriteLine("Nix1a", "FrmScan");
                                    }
                                }
                                else
                                {
                                    Trace.WriteLine("Nix1b", "FrmScan");
                                }
                            }
                        }
                        else
                        {
                            // Name not found in docParms; the field falls through to the defaults.
                            Trace.WriteLine("Nix3: " + name, "FrmScan");
                        }
                    }

                    // Versuchen einen Default-Wert zu ermitteln
                    if (val == null)
                    {
                        if (Paraf.NumberOfDefaultValues > 0)
                        {
                            Trace.WriteLineIf(logKernelBase, "$$DEFAULT");
                            val = Paraf.GetNthDefaultValue(1);
                        }
                        else if (BuildIn != null)
                        {
                            // The value captured before clearing is set directly, and val stays
                            // null so the conversion step below is skipped.
                            Paraf.SetCurrentValue(BuildIn, Paraf.ValueType);
                        }
                        else
                        {
                            Trace.WriteLineIf(logKernelBase, "$$DUMMY");
                            // Dummy values by type; a value type not listed here leaves val null,
                            // so the field is left without a value.
                            switch (Paraf.ValueType)
                            {
                                case CRFieldValueType.crBooleanField:
                                    val = false;
                                    break;

                                case CRFieldValueType.crInt8sField:
                                case CRFieldValueType.crInt8uField:
                                case CRFieldValueType.crInt16sField:
                                case CRFieldValueType.crInt16uField:
                                case CRFieldValueType.crInt32sField:
                                case CRFieldValueType.crInt32uField:
                                    val = 0;
                                    break;

                                case CRFieldValueType.crNumberField:
                                case CRFieldValueType.crCurrencyField:
                                    val = 0.0;
                                    break;

                                case CRFieldValueType.crDateField:
                                case CRFieldValueType.crTimeField:
                                case CRFieldValueType.crDateTimeField:
                                    // Date and time dummies take the current clock when the
                                    // parameter is set.
                                    val = DateTime.Now;
                                    break;

                               case CRFieldValueType.crStringField:
                                    val = "";
                                    break;
                            }
                        }
                    }

                    if (val != null)
                    {
                        // Values are coerced to the field's type before SetCurrentValue: strings
                        // through ToString, dates and times through the base class's GetDatePart
                        // and GetTimePart, numbers to double.
                        if (Paraf.ValueType == CRFieldValueType.crStringField)
                        {
                            if (!(val is string))
                            {
                                if (Paraf.EnableMultipleValues && val is ArrayList)
                                {
                                    val = valuesList;
                                }
                                else
                                {
                                    val = val.ToString();
                                }
                            }
                        }
                        else if (Paraf.ValueType == CRFieldValueType.crDateField)
                        {
                            val = KernelBase.GetDatePart(val);
                        }
                        else if (Paraf.ValueType == CRFieldValueType.crTimeField)
                        {
                            val = KernelBase.GetTimePart(val);
                        }
                        else if (Paraf.ValueType == CRFieldValueType.crNumberField || Paraf.ValueType == CRFieldValueType.crCurrencyField)
                        {
                            // A numeric range field ignores val and gets the field's whole
                            // MinimumValue to MaximumValue range, excluding both bounds.
                            if (Paraf.DiscreteOrRangeKind == CRDiscreteOrRangeKind.crRangeValue)
                            {
                                Trace.WriteLineIf(logKernelBase, "$$DUMMY---Range");

                                Paraf.AddCurrentRange(Paraf.MinimumValue, Paraf.MaximumValue, CRRangeInfo.crRangeNotIncludeUpperLowerBound);
                                continue;
                            }
                            else if (!(val is double || val is float))
                            {
                                val = Convert.ToDouble(val);
                            }
                        }

                        Paraf.SetCurrentValue(val, Paraf.ValueType);
                    }
                }
                catch (Exception ex)
                {
                    // The details add the field's value type and, when known, the value and its
                    // runtime type; the message shows the 1-based index a.
                    string details = "";
                    if (Paraf != null)
                    {
                        details = details + "pfd: " + Paraf.ValueType + "\r";
                    }

                    if (val != null)
                    {
                        details = details + "Value: " + val.ToString() + " / " + val.GetType().ToString() + "\r";
                    }

                    string warn = ex.Message;
                    Trace.WriteLine(warn, "SetParameter");
                    MessageBox.Show(Sprachtools.Translate("Fehler beim Setzen des {0}. Parameters ({1}) aufgetreten.\r{2}\r{3}", a, Paraf.Name, ex.Message, details), Sprachtools.Translate("FormularModul (AX)"));
                }
            }

            return Return;
        }



        /// <summary>
        /// Searches the sections before the first one whose name starts with "D" for a text object
        /// named DRUCKERCODE, compared case-insensitively, and returns its text in upper case, or
        /// an empty string when none is found. The document must be a ReportClass.
        /// </summary>
        protected override string SearchControlCodes(ReportDocumentHolder RDH)
        {
            foreach (Section s in (RDH.ReportDoc as ReportClass).Sections)
            {
                if (s.Name.StartsWith("D"))
                {
                    break;
                }

                foreach (ReportObject ro in s.ReportObjects)
                {
                    if (ro is TextObject && String.Compare((ro as TextObject).Name, "DRUCKERCODE", true) == 0)
                    {
                        return (ro as TextObject).Text.ToUpper();
                    }
                }
            }
            return "";
        }



        /// <summary>
        /// Wird vom Kernel-Objekt aufgerufen, um den Bericht in eine Datei zu drucken 
        /// </summary>
        /// <param name="RDH"></param>
        /// <param name="Filename"></param>
        protected override void PrintToFile(ReportDocumentHolder RDH, string Filename)
        {
            // Falls in der Maske angezeigt wird
            if (wawi != null && wawi.Visible)
            {
                // While wawi is shown, its height is set to 16 and its width is kept.
                wawi.Size = new Size(wawi.Width, 16);
            }

            PRINTER_PARAMS2 PP = RDH.PP;

            // A start or end page of 0 becomes 1, so 0..0 prints only page 1 and 0..5 prints pages
            // 1 to 5.
            if (PP.SeiteAnfang == 0)
            {
                PP.SeiteAnfang = 1;
            }

            if (PP.SeiteEnde == 0)
            {
                PP.SeiteEnde = 1;
            }

            (RDH.ReportDoc as ReportClass).PrintOutEx(false, PP.Kopien, PP.Sortieren, PP.SeiteAnfang, PP.SeiteEnde, Filename);
        }

        /// <summary>
        /// In fax mode, with a fax license, an e-mail header and a printer name containing both
        /// fixed substrings checked below in any case, the report is printed to a temp file that is
        /// handed to the fax routine instead of the printer. Otherwise it prints directly with the
        /// same page-range defaults as PrintToFile.
        /// </summary>
        protected override void PrintToPrinter(ReportDocumentHolder RDH)
        {
            PRINTER_PARAMS2 PP = RDH.PP;

            if (PP.Faxmodus && FaxLizenz && EmailHeader != null)
            {
                string lowerDrukername = PP.Druckername.ToLower();
                if (lowerDrukername.Contains("tobit") && lowerDrukername.Contains("faxware"))
                {
                    StructFAX FAXString = new StructFAX();
                    FAXString.Druckername = PP.Druckername;
                    FAXString.Betreff  = EmailHeader.Betreff.Trim();
                    FAXString.username  = EmailHeader.AbsenderName.Trim();
                    FAXString.zielNummer  = EmailHeader.Fax.Trim();
                    // The temp name joins the temp folder, "~T1~" and a GUID without hyphens, so
                    // each fax gets its own file.
                    FAXString.Filename = System.IO.Path.GetTempPath() + "~T1~" + Guid.NewGuid().ToString().Replace("-", "") + ".tmp";

                    PrintToFile(RDH, FAXString.Filename);
                    global::CRXI_PrintLib.ZFormatEngine.TobitFAX(FAXString);

                    return;
                }
            }

            // Falls in der Maske angezeigt wird
            if (wawi != null && wawi.Visible)
            {
                wawi.Size = new Size(wawi.Width, 16);
            }

            if (PP.SeiteAnfang == 0)
            {
                PP.SeiteAnfang = 1;
            }

            if (PP.SeiteEnde == 0)
            {
                PP.SeiteEnde = 1;
            }

            (RDH.ReportDoc as ReportClass).PrintOut(false, PP.Kopien, PP.Sortieren, PP.SeiteAnfang, PP.SeiteEnde);
        }


        /// <summary>
        /// Returns the report's keyword text, or an empty string when the holder or the document is
        /// missing or the document is not a ReportClass.
        /// </summary>
        public string GetKeywordsInReport(ReportDocumentHolder RDH)
        {
            Trace.WriteLineIf(logKernelBase, "KernelAx::GetKeywordsInReport", "|\\/|");

            if (RDH != null && RDH.ReportDoc != null)
            {
                ReportClass rc  = RDH.ReportDoc as ReportClass;
                if (rc != null)
                {
                    return rc.KeywordsInReport;
                }
            }
            return "";
        }


        #region Generisches Display von Tabellenstrukturen
        /// <summary>
        /// Liefert die Liste der Tabellendefinitionen 
        /// </summary>
        /// <param name="Report"></param>
        /// <returns></returns>
        public ArrayList ExtractTables(object Report)
        {
            return ExtractTables(Report, false);
        }

        /// <summary>
        /// Copies the report's DatabaseTable objects into a list in collection order; Report must
        /// implement IReport.
        /// </summary>
        private ArrayList ExtractTables(object Report, bool Subreport)
        {
            //Hauptbericht
            IReport rc = Report as IReport;

            ArrayList dt = new ArrayList(rc.Database.Tables.Count);
            foreach (DatabaseTable item in rc.Database.Tables)
            {
                dt.Add(item);
            }
            return dt;
        }

        /// <summary>
        /// Liefert die Liste der Feldnamen der gewünschten Tabelle als Liste 
        /// </summary>
        /// <param name="Table"></param>
        /// <returns></returns>
        public List<string> ExtractTableFieldNames(object Table)
        {
            DatabaseTable fd = Table as DatabaseTable;
            List<string> Liste = new List<string>(fd.Fields.Count);
            string tmp = null;
            string search = fd.Name + '.';
            foreach (FieldDefinition item in fd.Fields)
            {
                tmp = item.Name;
                // Each field name loses its first and last character and then every occurrence of
                // "Table." with the table's name; "{Kunden.Name}" becomes "Kunden.Name" and then
                // "Name". A name shorter than two characters makes Substring throw.
                tmp = item.Name.Substring(1, tmp.Length-2);
                Liste.Add(tmp.Replace(search, ""));
            }
            // Sorted with the default string comparer, which compares by the current culture.
            Liste.Sort();
            return Liste;
        }

        /// <summary>
        /// Liefert die Liste der Parameternamen als Liste 
        /// </summary>
        /// <param name="Report"></param>
        /// <returns></returns>
        public List<string> ExtractParamFieldNames(object Report)
        {
            IReport rc = Report as IReport;
            List<string> Liste = new List<string>(rc.ParameterFields.Count);
            // Collects the Name of each parameter field; Report must implement IReport.
            foreach (ParameterFieldDefinition item in rc.ParameterFields)
            {
                Liste.Add(item.Name);
            }
            Liste.Sort();
            return Liste;
        }

        /// <summary>
        /// Liefert die Liste der Gruppenfeldnamen als Liste 
        /// </summary>
        /// <param name="Report"></param>
        /// <returns></returns>
        public List<string> ExtractGroupFieldNames(object Report)
        {
            // Unlike the other extractors this one needs a ReportClass, not only an IReport.
            ReportClass rc = Report as ReportClass;
            List<string> Liste = new List<string>(rc.GroupNameFields.Count);

            foreach (GroupNameFieldDefinition item in rc.GroupNameFields)
            {
                Liste.Add(item.GroupNameFieldName);
            }
            Liste.Sort();
            return Liste;
        }
        #endregion
    }
}
