using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using ADODB;
using CRAXDRT;
using CrystalDecisions.Windows.Forms;


using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
using CallaTia;
using FormularModul.CRXI_PrintLib;





namespace FormularModul.CRXI_R2
{
    public class KernelAx : KernelBase, IKernel
    {
        #region Statics
        public static readonly CRAXDRT.Application m_appl;
        protected static bool firstInit = false;

        static KernelAx()
        {
            if (AppDomain.CurrentDomain.GetData("AppClosing") == null)
            {
                if (m_appl == null)
                {
                    Trace.WriteLine("Create CRAXDRT.Application", "KernelAx::.cctor");

                    try
                    {
                        firstInit = true;
                        m_appl = (CRAXDRT.Application)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("0BC59388-6740-4D7E-B7D9-B5F20EEABDCD")));
                    }
                    catch (Exception crex)
                    {
                        Trace.WriteLine(crex.Message, "KernelAx::.cctor");
                    }
                }
            }
            else
            {
                Trace.WriteLine("-- EXIT --", "KernelAx::.cctor");
            }
        }
        #endregion Statics

        #region Variablen
        private Dictionary<string, FormParam> docParms = new Dictionary<string, FormParam>(StringComparer.OrdinalIgnoreCase);
        #endregion Variablen


        #region Konstruktoren
        internal KernelAx(User user)
            : base(user, CRViewerType.ActiveX)
        {
            StartTick = DateTime.Now;
            Trace.WriteLine("Laaaaaaaaaaaaaaaaden");
            Trace.WriteLineIf(logKernelBase, "KernelAx::.ctor(1)", "|\\/|");
        }

        internal KernelAx(User user, bool bFormulartor)
            : base(user, CRViewerType.ActiveX, bFormulartor)
        {
            Trace.WriteLineIf(logKernelBase, "KernelAx::.ctor(2)", "|\\/|");
        }
        #endregion Konstruktoren



        #region geerbte Methoden
        private Dictionary<string, FormParam> ConvertFormParamList(ArrayList DocParams)
        {
            Trace.WriteLineIf(logKernelBase, "KernelAx::ConvertFormParamList", "|\\/|");

            var list = new Dictionary<string, FormParam>(StringComparer.OrdinalIgnoreCase);
            if (DocParams != null)
            {
                if (DocParams.Count > 0)
                {
                    foreach (FormParam p in DocParams)
                    {
                        list.Add(p.name, p);
                    }
                }
            }

            return list;
        }

        public Control CreateViewer()
        {
            Trace.WriteLineIf(logKernelBase, "KernelAx::CreateViewer", "|\\/|");

            return new AxReportViewer(this);
        }

        /// <summary>
        /// Konvertiert die Druckeinstellungen des Reports in einen Druckparameterblock
        /// </summary>
        /// <param name="RDH">Die Handlebox des ReportDocuments</param>
        /// <param name="pp">Der PRINTER_PARAMS-Block</param>
        public bool CRToWin(ReportDocumentHolder RDH, out PRINTER_PARAMS2 pp)
        {
            Trace.WriteLineIf(logKernelBase, "KernelAx::CRToWin", "|\\/|");

            pp = null;
            if (RDH.ReportDoc == null)
                return false;
            if (!(RDH.ReportDoc is Report))
                return false;
            Report cr = (Report)RDH.ReportDoc;
            if (cr.PrinterName == "")
                pp = Printers2.GetPrinterParams(Printers2.StandardPrinterName);
            else
                pp = Printers2.GetPrinterParams(cr.PrinterName);
            if (pp == null)
                return false;

            pp.Dplx = (Duplex)cr.PrinterDuplex;
            pp.Querformat = (cr.PaperOrientation == CRPaperOrientation.crLandscape);

            if (cr.TopMargin >= 0)
                pp.RandOben = Convert.ToInt32(cr.TopMargin * KernelBase.f_i_mrgn);
            if (cr.LeftMargin >= 0)
                pp.RandLinks = Convert.ToInt32(cr.LeftMargin * KernelBase.f_i_mrgn);
            if (cr.RightMargin >= 0)
                pp.RandRechts = Convert.ToInt32(cr.RightMargin * KernelBase.f_i_mrgn);
            if (cr.BottomMargin >= 0)
                pp.RandUnten = Convert.ToInt32(cr.BottomMargin * KernelBase.f_i_mrgn);
            int i = (int)cr.PaperSize;
            pp.Papiername = "";
            if (i > 0)
            {
                foreach (PaperSize ps in Printers2.GetPaperSizes(pp))
                {
                    if (ps.RawKind == i)
                    {
                        i = -1;
                        pp.Papiername = ps.PaperName;
                        break;
                    }
                }
            }
            if (pp.Papiername == "")
                pp.Papiername = pp.PrtSet.DefaultPageSettings.PaperSize.PaperName;
            i = (int)cr.PaperSource;
            pp.Papierquelle = "";
            foreach (PaperSource ps in Printers2.GetPaperSources(pp))
            {
                if (ps.RawKind == i)
                {
                    pp.Papierquelle = ps.SourceName;
                    break;
                }
            }
            if (pp.Papierquelle == "")
                pp.Papierquelle = pp.PrtSet.DefaultPageSettings.PaperSource.SourceName;
            Trace.WriteLineIf(logKernelBase, "KernelAx::CRToWin <X>", "|\\/|");
            return true;
        }

        public override void DisposeDocument(ref ReportDocumentHolder RDH)
        {
            Trace.WriteLineIf(logKernelBase, "KernelAx::DisposeDocument(1)", "|\\/|");
            if (RDH != null && RDH.ReportDoc != null)
            {
                Report reportdoc = RDH.ReportDoc as Report;
                DisposeDocument(reportdoc);
                RDH.ClearDocument();
            }
        }

        public static void DisposeDocument(Report ReportDoc)
        {
            Trace.WriteLineIf(logKernelBase, "KernelAx::DisposeDocument(2)", "|\\/|");
            if (ReportDoc != null)
            {
                int res = 0;
                try
                {
                    res = Marshal.ReleaseComObject(ReportDoc);
                }
                catch { }
                Trace.WriteLineIf(logKernelBase, "KernelAx::DisposeDocument(2) (Res: " + res.ToString() + ")", "|\\/|");
            }
        }

        public bool ExportToDisk(ReportDocumentHolder RDH, ExportFormatType2 Format, string Filename)
        {
            Trace.WriteLineIf(logKernelBase, "KernelAx::ExportToDisk", "|\\/|");

            Report rep = RDH.ReportDoc as Report;
            if (rep == null)
                return false;

            ExportOptions eo = rep.ExportOptions;
            if (Format == ExportFormatType2.Excel)
            {
                eo.ExcelShowGridlines = true;
                eo.ExcelExportAllPages = true;
                eo.ExcelUseConstantColumnWidth = false;
                eo.FormatType = CRExportFormatType.crEFTExcelDataOnly;
            }
            else if (Format == ExportFormatType2.PortableDocFormat)
            {
                eo.PDFExportAllPages = true;
                eo.FormatType = CRExportFormatType.crEFTPortableDocFormat;
            }
            else
                return false;

            eo.DestinationType = CRExportDestinationType.crEDTDiskFile;
            eo.DiskFileName = Filename;
            try
            {
                Trace.WriteLine("EXPOOOORT +++");
                rep.Export(false);
                Trace.WriteLine("EXPOOOORT ---");
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                if (Debugger.IsAttached)
                    Debugger.Break();
                return false;
            }
            return true;
        }

        public List<string> ExtractGroupFieldNames(object Report)
        {
            CRAXDRT.Report rep = Report as CRAXDRT.Report;
            List<string> res = new List<string>(rep.GroupNameFields.Count);

            foreach (GroupNameFieldDefinition f in rep.GroupNameFields)
            {
                res.Add(f.GroupNameFieldName);
            }

            res.Sort();
            return res;
        }

        public List<string> ExtractParamFieldNames(object Report)
        {
            IReport rep = Report as IReport;
            List<string> res = new List<string>(rep.ParameterFields.Count);

            foreach (IParameterFieldDefinition f in rep.ParameterFields)
            {
                res.Add(f.Name);
            }

            res.Sort();
            return res;
        }

        public List<string> ExtractTableFieldNames(object Table)
        {
            IDatabaseTable tbl = Table as IDatabaseTable;
            List<string> res = new List<string>(tbl.Fields.Count);

            string s, tn = tbl.Name + ".";
            foreach (IFieldDefinition f in tbl.Fields)
            {
                s = f.Name;
                s = f.Name.Substring(1, s.Length - 2);
                res.Add(s.Replace(tn, ""));
            }
            res.Sort();
            return res;
        }

        public ArrayList ExtractTables(object Report)
        {
            return ExtractTables(Report, false);
        }

        private ArrayList ExtractTables(object Report, bool Subreport)
        {
            IReport rep = Report as IReport;
            System.Collections.ArrayList res = new System.Collections.ArrayList(rep.Database.Tables.Count);

            foreach (IDatabaseTable tbl in rep.Database.Tables)
            {
                res.Add(tbl);
            }

            return res;
        }

        public string GetKeywordsInReport(ReportDocumentHolder RDH)
        {
            Trace.WriteLineIf(logKernelBase, "KernelAx::GetKeywordsInReport", "|\\/|");
            if (RDH != null)
            {
                if (RDH.ReportDoc != null)
                {
                    Report rd = RDH.ReportDoc as Report;
                    if (rd != null)
                        return rd.KeywordsInReport;
                }
            }
            return "";
        }

        public CrystalDecisions.CrystalReports.Engine.ReportDocument GetReportDocument(ReportDocumentHolder RDH)
        {
            object ro = null;
            if (RDH != null) ro = RDH.ReportDoc;
            return ro as CrystalDecisions.CrystalReports.Engine.ReportDocument;
        }

        private Dictionary<string, Report> GetSubreports(Report ReportDoc)
        {
            Dictionary<string, Report> res = new Dictionary<string, Report>(StringComparer.OrdinalIgnoreCase);
            int si = 0, ri = 0;

            foreach (ISection sect in ReportDoc.Sections)
            {
                si++;
                ri = 0;
                foreach (IReportObject robj in sect.ReportObjects)
                {
                    ri++;
                    if (robj is SubreportObject)
                    {
                        SubreportObject sro = (SubreportObject)robj;

                        res.Add(sro.SubreportName, sro.OpenSubreport());
                        Trace.WriteLine(si.ToString() + " <> " + ri.ToString(), ">>>");
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Überprüft die aktuell eingestellen Drucker-Params und korrigiert sie ggf.
        /// </summary>
        /// <param name="RDH">Das Report-Handle-Paket</param>
        /// <returns>Der Erfolg dieser Operation</returns>
        public bool InitPrinterSettings(ReportDocumentHolder RDH)
        {
            Trace.WriteLineIf(logKernelBase, "KernelAx::InitPrinterSettings", "|\\/|");

            //Vorgabe-Drucker-Parameter holen
            PRINTER_PARAMS2 cp;
            if (RDH.PP != null)
                cp = (PRINTER_PARAMS2)RDH.PP.Clone();
            else
            {
                if (!LoadPrinterParams(RDH, false, out cp))
                    if (!CRToWin(RDH, out cp))
                        return false;
            }

            // Parameter zum Handle leiten
            if (WinToCR(RDH, cp))
            {
                RDH.PP = cp;
                return true;
            }
            return false;
        }

        public override ReportDocumentHolder LoadFormularFromFile(string FileName, string ParamName, int FormID)
        {
            Trace.WriteLineIf(logKernelBase, "KernelAx::LoadFormularFromFile", "|\\/|");

            Report dummy = m_appl.OpenReport(FileName, null);

            return new ReportDocumentHolder(CRViewerType.ActiveX, dummy, FileName, ParamName, FormID);
        }

        /// <summary>
        /// Bereitet die Prozedur für eine Druckausgabe bzw. für die Anzeige eines Reports vor.
        /// </summary>
        /// <param name="RDH">CrystalReportHolder-Objekt, welches zum Report gehört (RDH.ReportDoc muß ein CR-Report sein)</param>
        /// <param name="DatenbankAnmeldung">Mit Anmeldung an Datenbank</param>
        /// <param name="KomplettesDataset">Keine Seperierung des übergebenen DataSet nach Tabellen (Im Report muß hierzu ein DataSet verwendet worden sein !)</param>
        /// <param name="ReportDocumentErzeugt">Rückgabe-Eventhandler für das Erzeugen eines neuen ReportDocuments</param>
        /// <param name="DocParms">Liste aller FormParams</param>
        internal bool PrepareReport(ReportDocumentHolder RDH, bool DatenbankAnmeldung, bool KomplettesDataset, ReportDocumentErzeugtHandler ReportDocumentErzeugt, Dictionary<string, Recordset> dictTable, Dictionary<string, Dictionary<string, Recordset>> sub_dictTables, Dictionary<string, FormParam> DocParms, string ReportName)
        {
            Trace.WriteLineIf(logKernelBase, "KernelAx::PrepareReport(2)", "|\\/|");

            warnings = "";
            Trace.WriteLine("##### CLEAR Warnings #####");
            loginTableOK = false;
            Report cr = RDH.ReportDoc as Report;
            if (cr == null)
                return false;
            InitPrinterSettings(RDH);

            // Titelüberschrift setzen
            if (ReportName != null) cr.ReportTitle = ReportName;

            //FormParamset übertragen
            docParms = DocParms;

            //Ereignisliste öffnen...
            ZephirEvents.BeginCacheEvents();
            ZephirEvents.SetKontext(Sprachtools.Translate("Folgende Ereignisse können die Anzeige des Berichtes verhindern:"));

            //Hauptbericht initialisieren...
            Set_LogonInfo_XMLData(cr, dictTable, null);
            SetParameter(RDH, false);

            //Unternerichte initialisieren...
            int si = 0, ri = 0;
            Report sr;
            Dictionary<string, Recordset> x_dictTables;
            foreach (ISection sect in cr.Sections)
            {
                si++;
                ri = 0;
                foreach (IReportObject robj in sect.ReportObjects)
                {
                    ri++;
                    if (robj is SubreportObject)
                    {
                        var subrpt = robj as ISubreportObject;
                        sr = subrpt.OpenSubreport();
                        var srn = subrpt.SubreportName;

                        if (sub_dictTables.TryGetValue(subrpt.SubreportName, out x_dictTables)
                            || sub_dictTables.TryGetValue(subrpt.SubreportName.ToLower().Replace(".rpt", ""), out x_dictTables))
                        {
                            Set_LogonInfo_XMLData(sr, x_dictTables, srn);
                        }
                        else
                        {
                            if (sub_dictTables.Count == 1 && sr.Database.Tables.Count == 1)
                            {
                                Dictionary<string, Dictionary<string, Recordset>>.ValueCollection.Enumerator dic = sub_dictTables.Values.GetEnumerator();
                                dic.MoveNext();
                                Set_LogonInfo_XMLData(sr, dic.Current, srn);
                            }
                            else
                            {
                                Set_LogonInfo_XMLData(sr, null, srn);
                            }
                        }
                        var x_rdh = new ReportDocumentHolder(CRViewerType.ActiveX, sr, "", "", 0);
                        SetParameter(x_rdh, false);


                        Trace.WriteLine(si.ToString() + " <> " + ri.ToString(), ">>>");
                    }
                }
            }

            Trace.WriteLine("##### SET Warnings #####");

            warnings = ZephirEvents.Messages;

            ZephirEvents.EndCacheEvents((Form)null, false);

            Trace.WriteLine("Prep. Report --");
            return true;
        }

        public override bool PrepareReport(ReportDocumentHolder RDH, bool DatenbankAnmeldung, bool KomplettesDataset, ReportDocumentErzeugtHandler ReportDocumentErzeugt, DataSet dataSet, SubreportDataSource[] subReportDataSources, ArrayList DocParams, string ReportName)
        {
            Trace.WriteLineIf(logKernelBase, "KernelAx::PrepareReport(1)", "|\\/|");

            Dictionary<string, Recordset> dictTable = new Dictionary<string, Recordset>(StringComparer.OrdinalIgnoreCase);
            if (dataSet != null)
            {
                foreach (DataTable tb in dataSet.Tables)
                {
                    dictTable.Add(tb.TableName, AxCrystalHelper.ConvertToADORecordSet(tb));
                }
            }

            Dictionary<string, Dictionary<string, Recordset>> sub_dictTables = new Dictionary<string, Dictionary<string, Recordset>>(StringComparer.OrdinalIgnoreCase);
            if (subReportDataSources != null)
            {
                foreach (SubreportDataSource ds in subReportDataSources)
                {
                    Dictionary<string, Recordset> xds = new Dictionary<string, Recordset>(StringComparer.OrdinalIgnoreCase);
                    if (ds.DataSource is DataTable)
                    {
                        DataTable tb = ds.DataSource as DataTable;
                        xds.Add(tb.TableName, AxCrystalHelper.ConvertToADORecordSet(tb));
                    }
                    else if (ds.DataSource is DataSet)
                    {
                        DataSet aset = ds.DataSource as DataSet;
                        if (aset.Tables.Count > 0)
                        {
                            DataTable tb = aset.Tables[0];
                            xds.Add(tb.TableName, AxCrystalHelper.ConvertToADORecordSet(tb));
                        }
                    }
                    sub_dictTables.Add(ds.SubReport, xds);
                }
            }
            docParms = ConvertFormParamList(DocParams);
            return PrepareReport(RDH, DatenbankAnmeldung, KomplettesDataset, ReportDocumentErzeugt, dictTable, sub_dictTables, docParms, ReportName);
        }
        #endregion


        #region Windows-Methoden



        #region reimplementierte Methoden
        protected override void PrintToFile(ReportDocumentHolder RDH, string Filename)
        {
            if (wawi != null && wawi.Visible)
            {
                wawi.Size = new System.Drawing.Size(wawi.Width, 16);
            }

            PRINTER_PARAMS2 pp = RDH.PP;

            if (pp.SeiteAnfang == 0)
                pp.SeiteAnfang = 1;
            if (pp.SeiteEnde == 0)
                pp.SeiteEnde = 1;
            Report rs = (Report)RDH.ReportDoc;
            rs.PrintOutEx(false, pp.Kopien, pp.Sortieren, pp.SeiteAnfang, pp.SeiteEnde, Filename);

        }

        protected override void PrintToPrinter(ReportDocumentHolder RDH)
        {
            PRINTER_PARAMS2 pp = RDH.PP;
            if (pp.Faxmodus && FaxLizenz && EmailHeader != null)
            {
                string pn = pp.Druckername.ToLower();
                if (pn.Contains("tobit") && pn.Contains("faxware"))
                {
                    StructFAX sFax = new StructFAX();

                    sFax.Druckername = pp.Druckername;
                    sFax.Betreff = EmailHeader.Betreff.Trim();
                    sFax.Username = EmailHeader.AbsenderName.Trim();
                    sFax.ZielNummer = EmailHeader.Fax.Trim();

                    sFax.Filename = System.IO.Path.GetTempPath() + "~T1~" + Guid.NewGuid().ToString().Replace("-", "") + ".tmp";

                    PrintToFile(RDH, sFax.Filename);
                    FormularModul.CRXI_PrintLib.ZFormatEngine.TobitFAX(sFax);
                    return;
                }
            }
            if (wawi != null && wawi.Visible)
            {
                wawi.Size = new System.Drawing.Size(wawi.Width, 16);
            }

            PRINTER_PARAMS2 pp2 = RDH.PP;
            if (pp2.SeiteAnfang == 0)
                pp2.SeiteAnfang = 1;
            if (pp2.SeiteEnde == 0)
                pp2.SeiteEnde = 1;
            Report rp = (Report)RDH.ReportDoc;

            rp.PrintOut(false, pp2.Kopien, pp2.Sortieren, pp2.SeiteAnfang, pp2.SeiteEnde);
        }

        protected override string SearchControlCode(ReportDocumentHolder RDH, string ControlCode)
        {
            if (RDH != null && RDH.ReportDoc != null && !string.IsNullOrEmpty(ControlCode))
            {
                Report rep = RDH.ReportDoc as Report;
                foreach (Section sec in rep.Sections)
                {
                    if (sec.Name.StartsWith("D"))
                    {
                        break;
                    }
                    else
                    {
                        foreach (IReportObject robj in sec.ReportObjects)
                        {
                            if (robj is ITextObject)
                            {
                                ITextObject to = robj as ITextObject;
                                if (string.Compare(to.Name, ControlCode, true) == 0)
                                    return to.Text;
                            }
                        }
                    }
                }
            }
            return "";
        }
        #endregion

        #region Unterprogramme
        #region Login
        private void Set_LogonInfo_XMLData(Report ReportDoc, Dictionary<string, Recordset> dictTables, string SubRptName)
        {
            Trace.WriteLineIf(logKernelBase, "KernelAx::Set_LogonInfo_XMLData", "|\\/|");

            String s_ti;
            // remove any saved-data that might be there
            try
            {
                if (ReportDoc.HasSavedData)
                    ReportDoc.DiscardSavedData();
            }
            catch (Exception uuuuuU)
            {
                Trace.WriteLineIf(logKernelBase, uuuuuU.Message, "KernelAx::Set_LogonInfo_XMLData(DiscardSavedData)");
            }

            for (Int32 i = 1; i <= ReportDoc.Database.Tables.Count; i++)
            {
                try
                {
                    var dbtable = ReportDoc.Database.Tables[i];
                    var dll = dbtable.DllName.ToLowerInvariant();
                    if (dll == "crdb_odbc.dll" || dll.IndexOf("XXXquery", StringComparison.OrdinalIgnoreCase) != -1)
                    {
                        dbtable.SetLogOnInfo(BuildDSN(), dbConn.Database, dbConn.User, dbConn.Password);
                        if (dbtable.Qualifiers.Count > 0)
                            dbtable.SetTableLocation(dbtable.Location, dbtable.SubLocation, dbtable.ConnectBufferString);
                        if (!loginTableOK)
                            loginTableOK = dbtable.TestConnectivity();
                    }
                    else if (dll == "crdb_query.dll")
                    {
                        var snids = (string[])dbtable.ConnectionProperties.NameIDs;
                        foreach (string nid in snids)
                        {
                            if (nid == "Use Saved Properties")
                            {
                                dbtable.ConnectionProperties.Delete("Use Saved Properties");
                                dbtable.ConnectionProperties.Add("Use Saved Properties", "0");
                                break;
                            }
                        }
                        dbtable.ConnectionProperties.Add("Gaga", "Raga");
                        dbtable.SetLogOnInfo(BuildDSN(), dbConn.Database, dbConn.User, dbConn.Password);
                    }
                    else if ((string.CompareOrdinal(dll, 0, "crdb_ado", 0, 8) == 0 || dll == "crdb_fielddef.dll" || dll == "crdb_xml.dll") && dictTables != null)
                    {
                        Recordset rec_dt;
                        string srgx;
                        if (dictTables.TryGetValue(dbtable.Name, out rec_dt))
                        {
                            dbtable.SetDataSource(rec_dt, 3);
                        }
                        else if ((srgx = dbtable.Location) != null && srgx.Split('/') is string[] xyflt && xyflt.Length != 0 && dictTables.TryGetValue(xyflt[xyflt.Length - 1], out rec_dt))
                        {
                            dbtable.SetDataSource(rec_dt, 3);
                        }
                        else if (dictTables.Count == 1 && ReportDoc.Database.Tables.Count == 1)
                        {
                            Dictionary<string, Recordset>.ValueCollection.Enumerator dic = dictTables.Values.GetEnumerator();
                            dic.MoveNext();
                            dbtable.SetDataSource(dic.Current, 3);
                        }
                        else
                        {
                            if (string.IsNullOrEmpty(SubRptName))
                                s_ti = Sprachtools.Translate("DataSet für Tabelle '{0}' im Hauptbericht nicht gefunden.", dbtable.Name);
                            else
                                s_ti = Sprachtools.Translate("DataSet für Tabelle '{0}' in Unterbericht '{1}' nicht gefunden.", dbtable.Name, SubRptName);
                            ZephirEvents.Notification(s_ti);
                            Trace.WriteLine(s_ti);
                        }
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(SubRptName))
                            s_ti = Sprachtools.Translate("Unbekannte DLL '{0}' für Tabelle '{1}'  im Hauptbericht.", dll, dbtable.Name);
                        else
                            s_ti = Sprachtools.Translate("Unbekannte DLL '{0}' für Tabelle '{1}' in Unterbericht '{2}'.", dll, dbtable.Name, SubRptName);
                        ZephirEvents.Notification(s_ti);
                        Trace.WriteLine(s_ti);
                    }
                }
                catch (Exception exXxX2)
                {
                    Trace.WriteLine(exXxX2.Message, "KernelAx::Set_LogonInfo_XMLData");
                }
            }
        }

        [Obsolete("Nur für die Kompatibilität mit den alten Kernel")]
        public void SetLogOnInfo(ref ReportDocumentHolder RDH, string User, string Password)
        {
        }
        #endregion Login

        public void SetParameter(bool bPrinting, ReportDocumentHolder RDH)
        {
            Trace.WriteLineIf(logKernelBase, "KernelAx::SetParameter(1)", "|\\/|");

            if (RDH == null)
                return;

            Trace.WriteLine("BREAK: TODO Code vervollständigen!!!");
            Debugger.Break();
            if (!(RDH.ReportDoc is Report))
                throw new ArgumentException("Typ 'CRAXDRT.Report' erwartet");
        }

        /// <summary>
        /// Setzt die übergebenen Parameterwerte basierend auf der Liste FormParams oder versucht einen sinnvollen Wert basierend auf dem Typ des Parameter
        /// zu setzen.
        /// </summary>
        /// <param name="RDH">Rückgabeobjekt basierendend auf Definition im Formular</param>
        /// <param name="bPrinting">der übergebene Parameterwert kommt von einem Drucker</param>
        /// <returns>Dictionary (index|Parametername) für alle Parameternamen, welche in dieser Prozedur initialisiert wurden.</returns>
        public Dictionary<int, string> SetParameter(ReportDocumentHolder RDH, bool bPrinting)
        {
            Trace.WriteLineIf(logKernelBase, "KernelAx::SetParameter(2)", "|\\/|");

            var res = new Dictionary<int, string>();

            Report rpt = RDH.ReportDoc as Report;
            if (rpt == null)
                throw new ArgumentException("Typ 'CRAXDRT.Report' erwartet");

            ParameterFieldDefinition field;

            ParameterFieldDefinitions fields = rpt.ParameterFields;
            object result;//Rückgabe der Funktion
            object val2;

            int x_flag;
            object default_val;
            for (int z = 1; z <= fields.Count; z++)
            {
                field = fields[z];

                if (field.ReportName != "")
                {
                    int idx = field.ParameterFieldName.IndexOfAny(cc_skip);
                    if (idx != -1)
                    {
                        continue;
                    }
                }

                if (field.ParameterFieldName.StartsWith("Pm-") && !Debugger.IsAttached && Lizenzen.CheckExtendedFeature(99999))
                {
                    Debugger.Break();
                }

                default_val = null;

                if (field.IsCurrentValueSet)
                {
                    if (field.NumberOfCurrentValues > 0)
                        default_val = field.GetNthCurrentValue(1);
                    bool x_eX = field.EnableMultipleValues;
                    field.EnableMultipleValues = true;
                    field.ClearCurrentValueAndRange();
                    field.EnableMultipleValues = x_eX;
                }

                result = null;

                try
                {
                    //Prüfen, ob aus der Formularbeschreibung gefüllte Tag-Liste zur Verfügung steht
                    //den richtigen Eintrag suchen (wenn vorhanden) und dann als Parameter setzen
                    if (docParms != null)
                    {
                        if (docParms.Count > 0)
                        {
                            string SearchArg = field.ParameterFieldName;

                            FormParam DocParm;//als Zwischenspeicher

                            if (docParms.TryGetValue(SearchArg, out DocParm))
                            {
                                //wenn aus Drucker, dann Wert aus Druckanschrift kommt
                                //sonst aus val
                                if (bPrinting && DocParm.print_val != null)
                                    val2 = DocParm.print_val;
                                else
                                    val2 = DocParm.val;

                                #region --- Parameterwerte ermitteln ---
                                //Werte aus Parameter extrahieren
                                if (field.DiscreteOrRangeKind == CRDiscreteOrRangeKind.crDiscreteValue) x_flag = 1;
                                else if (field.DiscreteOrRangeKind == CRDiscreteOrRangeKind.crRangeValue) x_flag = 2;
                                else x_flag = 3;
                                //+++ discrete value +++
                                if ((x_flag & 1) == 1)
                                {
                                    if (val2 is ArrayList)
                                    {
                                        ArrayList al = (ArrayList)val2;
                                        if (x_flag == 3)
                                        {
                                            if (al.Count > 3)
                                                result = al[3];
                                        }
                                        else
                                        {
                                            if (al.Count > 0)
                                            {
                                                foreach (object item in (ArrayList)val2)
                                                {
                                                    field.AddCurrentValue(item);
                                                }
                                                continue;
                                            }
                                        }
                                    }
                                    else
                                        result = val2;
                                    if (result != null)
                                        res.Add(z, DocParm.name);
                                }
                                //--- discrete value ---
                                //+++ range value +++
                                if ((x_flag & 2) == 2)
                                {
                                    if (val2 is ArrayList)
                                    {
                                        ArrayList al = (ArrayList)val2;
                                        if (al.Count >= 2)
                                        {
                                            field.AddCurrentRange(al[0], al[1], CRRangeInfo.crRangeNotIncludeUpperLowerBound);
                                            res[z] = DocParm.name;
                                            continue;
                                        }
                                        else
                                            Trace.WriteLine("Nix1a", "FrmScan");
                                    }
                                    else
                                        Trace.WriteLine("Nix1b", "FrmScan");
                                }
                                //--- range value ---
                                #endregion
                            }
                            else
                            {
                                Trace.WriteLine("Nix3" + ": " + SearchArg, "FrmScan");
                            }
                        }
                    }

                    if (result == null)
                    {
                        if (field.NumberOfDefaultValues > 0)
                        {
                            Trace.WriteLineIf(logKernelBase, "$$DEFAULT");
                            result = field.GetNthDefaultValue(1);
                        }
                        else if (default_val != null)
                        {
                            field.SetCurrentValue(default_val, field.ValueType);
                        }
                        else
                        {
                            Trace.WriteLineIf(logKernelBase, "$$DUMMY");

                            switch (field.ValueType)
                            {
                                case CRFieldValueType.crBooleanField:
                                    result = false;
                                    break;
                                case CRFieldValueType.crInt8sField:
                                case CRFieldValueType.crInt8uField:
                                case CRFieldValueType.crInt16sField:
                                case CRFieldValueType.crInt16uField:
                                case CRFieldValueType.crInt32sField:
                                case CRFieldValueType.crInt32uField:
                                    result = 0;
                                    break;
                                case CRFieldValueType.crNumberField:
                                case CRFieldValueType.crCurrencyField:
                                    result = 0d;
                                    break;
                                case CRFieldValueType.crDateField:
                                case CRFieldValueType.crTimeField:
                                case CRFieldValueType.crDateTimeField:
                                    result = DateTime.Now;
                                    break;
                                case CRFieldValueType.crStringField:
                                    result = "";
                                    break;
                            }
                        }
                    }

                    if (result != null)
                    {
                        if (field.ValueType == CRFieldValueType.crStringField)
                        {
                            if (!(result is string))
                                result = result.ToString();
                        }
                        else if (field.ValueType == CRFieldValueType.crDateField)
                        {
                            result = GetDatePart(result);
                        }
                        else if (field.ValueType == CRFieldValueType.crTimeField)
                        {
                            result = GetTimePart(result);
                        }
                        else if (field.ValueType == CRFieldValueType.crNumberField || field.ValueType == CRFieldValueType.crCurrencyField)
                        {
                            if (field.DiscreteOrRangeKind == CRDiscreteOrRangeKind.crRangeValue)
                            {
                                Trace.WriteLineIf(logKernelBase, "$$DUMMY---Range");
                                field.AddCurrentRange(field.MinimumValue, field.MaximumValue, CRRangeInfo.crRangeNotIncludeUpperLowerBound);
                                continue;
                            }
                            else
                            {
                                if (!(result is double) && !(result is float))
                                    result = Convert.ToDouble(result);
                            }
                        }
                        field.SetCurrentValue(result, field.ValueType);
                    }
                }
                catch (Exception ex)
                {
                    string si = "";
                    if (field != null)
                        si += "pfd: " + field.ValueType.ToString() + "\r";

                    if (result != null)
                        si += "Value: " + result.ToString() + " / " + result.GetType().ToString() + "\r";

#if TRACE
                    Trace.WriteLine(ex.Message, "SetParameter");
#endif
                    MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Fehler beim Setzen des {0}. Parameters ({1}) aufgetreten.\r{2}\r{3}", z, field.Name, ex.Message, si), Sprachtools.Translate("FormularModul (AX)"));
                }
            }
            return res;
        }
        #endregion

        public override bool WinToCR(ReportDocumentHolder RDH)
        {
            Trace.WriteLineIf(logKernelBase, "KernelAx::WinToCR(1)", "|\\/|");

            return WinToCR(RDH, RDH.PP);
        }

        public override bool WinToCR(ReportDocumentHolder RDH, PRINTER_PARAMS2 PP)
        {
            Trace.WriteLineIf(logKernelBase, "KernelAx::WinToCR(2)", "|\\/|");

            if (PP == null)
                return false;
            PrinterSettings printerSettings = PP.PrtSet;
            if (printerSettings == null || !printerSettings.IsValid)
                return false;
            if (!(RDH.ReportDoc is CRAXDRT.Report))
                return false;
            Report ReportDoc = (Report)RDH.ReportDoc;

            try
            {
                if (ReportDoc.PrinterName != PP.Druckername)
                {
                    ReportDoc.SelectPrinter("", PP.Druckername, "");
                    Trace.WriteLineIf(logKernelBase, "CRAXDRT::Report::SelectPrinter(" + PP.Druckername + ")", "|\\/|");
                }
                if (ReportDoc.PrinterName == "")
                    return false;

                try
                {
                    ReportDoc.PrinterDuplex = (CRPrinterDuplexType)PP.Dplx;
                }
                catch
                {
                    ReportDoc.PrinterDuplex = CRPrinterDuplexType.crPRDPDefault;
                }
                ReportDoc.PaperOrientation = PP.Querformat ? CRPaperOrientation.crLandscape : CRPaperOrientation.crPortrait;
                PaperSource ps = Printers2.GetPaperSource(PP);
                ReportDoc.PaperSource = (CRPaperSource)ps.RawKind;

                PaperSize pgsz = Printers2.GetPaperSize(PP);
                ReportDoc.PaperSize = (CRPaperSize)pgsz.RawKind;
                if (PP.Benutzerdef)
                {
                    ReportDoc.TopMargin = Convert.ToInt32(f_margin * PP.RandOben);
                    ReportDoc.LeftMargin = Convert.ToInt32(f_margin * PP.RandLinks);
                    ReportDoc.RightMargin = Convert.ToInt32(f_margin * PP.RandRechts);
                    ReportDoc.BottomMargin = Convert.ToInt32(f_margin * PP.RandUnten);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message, "KernelAx::WinToCR(2)");
                return false;
            }
            return true;
        }
        #endregion



        #region .DTOR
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
        #endregion
    }
}
