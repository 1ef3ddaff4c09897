/*
 * Implements the Crystal Reports .NET print kernel. It loads report files into a
 * ReportDocumentHolder and moves printer parameters between the holder's PRINTER_PARAMS2 and the
 * report's PrintOptions: WinToCR goes one way, CRToWin the other. It also binds DataTables to
 * report and subreport tables, fills parameter fields, and prints, exports or disposes the
 * document. PrepareReport calls InitPrinterSettings, builds case-insensitive table dictionaries
 * and stores the form parameters in docParms, which SetParameterP's SetParameter calls later read.
 * Printing to a file goes through µPrintToPrinter, which drives the report's FormatEngine through
 * non-public members reached by reflection; the fax and PDF-printer paths are built on that file
 * or printer output.
 */
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using PaperSource = System.Drawing.Printing.PaperSource;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;

namespace FormularModul
{
    /// <summary>
    /// Apart from inherited state, the only instance field is docParms. PrepareReport sets it and
    /// every later SetParameter call reads it, so a later SetParameter(bool, RDH) call reuses the
    /// list from the most recent PrepareReport.
    /// </summary>
    class KernelNET : KernelBase, IKernel
	{
		private static Type tPaperSource = typeof(PaperSource);
		/// <summary>
		/// Reads the non-public 'kind' field of System.Drawing.Printing.PaperSource, which holds
		/// the stored number as is. If the field is not found, GetField yields null and the later
		/// GetValue call throws; WinToCR and CRToWin both catch that and fall back.
		/// </summary>
		private static FieldInfo fiPSrcKind = tPaperSource.GetField("kind", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// The FormatEngine members below are non-public Crystal members used by µPrintToPrinter
        /// and µGetPrintDocumentName. Each lookup yields null when no member of that name exists,
        /// and µReflectOK checks the three that printing needs.
        /// </summary>
        private static Type tFormatEngine = typeof(FormatEngine);
        /// <summary>
        /// IgnoreCase lets the field lookup match the name regardless of letter case.
        /// </summary>
        private static FieldInfo fiXPrintingOffset = tFormatEngine.GetField("m_XPrintingOffset", BindingFlags.Instance | BindingFlags.NonPublic|BindingFlags.IgnoreCase);
        private static FieldInfo fiCurrentPrintingPage = tFormatEngine.GetField("m_CurrentPrintingPage", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.IgnoreCase);
        private static MethodInfo miPrintPageEventHandler = tFormatEngine.GetMethod("PrintPageEventHandler",  BindingFlags.Instance | BindingFlags.NonPublic);
        private static MethodInfo miReportSource = tFormatEngine.GetMethod("get_ReportSource", BindingFlags.Instance | BindingFlags.NonPublic);

		/// <summary>
		/// FormParam list handed to PrepareReport. SetParameter matches each parameter field by
		/// name against it; a null or empty list means every field gets a default, its previous or
		/// a type-based value.
		/// </summary>
		private ArrayList docParms;

		internal KernelNET(Benutzerverwaltung.User user) : base(user, CRViewerType.dotNet)
		{
			// User and viewer type go to the base constructor; only this overload sets StartTick.
			StartTick = DateTime.Now;
			Trace.WriteLine("Laaaaaaaaaaaaaaaaden");
			Trace.WriteLineIf(logKernelBase, "KernelNET::.ctor(1)", "|\\/|");
		}

		internal KernelNET(Benutzerverwaltung.User user, bool bFormulartor) : base(user, CRViewerType.dotNet, bFormulartor)
		{
			// Same as the first constructor but forwards bFormulartor to the base and leaves
			// StartTick unset.
			Trace.WriteLineIf(logKernelBase, "KernelNET::.ctor(2)", "|\\/|");
		}

		/// <summary>
		/// These four Extract methods return null for any argument.
		/// </summary>
		public ArrayList ExtractTables(object Report)
		{
			// nur wegen Kompatibilität zum alten Kernel vorhanden
			return null;
		}

		public List<string> ExtractTableFieldNames(object Table)
		{
			// nur wegen Kompatibilität zum alten Kernel vorhanden
			return null;
		}

		public List<string> ExtractGroupFieldNames(object Report)
		{
			// nur wegen Kompatibilität zum alten Kernel vorhanden
			return null;
		}

		public List<string> ExtractParamFieldNames(object Report)
		{
			// nur wegen Kompatibilität zum alten Kernel vorhanden
			return null;
		}

		/// <summary>
		/// Returns null for a null holder, a null document, or a document that is not a Crystal
		/// ReportDocument because of the 'as' cast. Callers test for that null before touching the
		/// report.
		/// </summary>
		public ReportDocument GetReportDocument(ReportDocumentHolder RDH)
		{
			if(RDH == null || RDH.ReportDoc == null)
				return null;
			return RDH.ReportDoc as ReportDocument;
		}

		/// <summary>
		/// No exception from Load is caught here, so a missing or unreadable file reaches the
		/// caller. The holder keeps the file name, parameter name and form id alongside the
		/// document.
		/// </summary>
		public override ReportDocumentHolder LoadFormularFromFile(String FileName, String ParamName, int FormID)
		{
			Trace.WriteLineIf(logKernelBase, "KernelNET::LoadFormularFromFile", "|\\/|");
			ReportDocument rd = new ReportDocument();
			rd.Load(FileName);
			ReportDocumentHolder RDH = new ReportDocumentHolder(CRViewerType.dotNet, rd, FileName, ParamName, FormID);
			return RDH;
		}
		
		public override bool WinToCR(ReportDocumentHolder RDH)
		{
			Trace.WriteLineIf(logKernelBase, "KernelNET::WinToCR(1)", "|\\/|");
			// Applies the parameters already stored on the holder.
			return WinToCR(RDH, RDH.PP);
		}

		/// <summary>
		/// Copies the printer name, duplex, orientation, paper size and paper source from PP into
		/// the report's PrintOptions, and custom margins when requested. It returns false without
		/// touching the report when PP, its PrinterSettings or the document is missing, or when the
		/// settings are invalid. It also returns false, after tracing, when a Crystal call throws.
		/// </summary>
		public override bool WinToCR(ReportDocumentHolder RDH, PRINTER_PARAMS2 PP)
		{
			Trace.WriteLineIf(logKernelBase, "KernelNET::WinToCR(2)", "|\\/|");
			if(PP == null)
				return false;
			PrinterSettings PrSet = PP.PrtSet;
			if(PrSet == null || !PrSet.IsValid)
				return false;
			ReportDocument CrystalReport = GetReportDocument(RDH);
			if(CrystalReport == null)
				return false;
			try
			{
				PrintOptions PrOpt = CrystalReport.PrintOptions;
				PrOpt.PrinterName = PP.Druckername;
				try
				{
					// If this assignment throws, the inner catch uses PrinterDuplex.Default, so
					// the remaining options are still applied instead of ending in the outer
					// catch.
					PrOpt.PrinterDuplex = PP.Dplx;
				}
				catch
				{
					PrOpt.PrinterDuplex = PrinterDuplex.Default;
				}
				PrOpt.PaperOrientation = (PP.Querformat ? PaperOrientation.Landscape : PaperOrientation.Portrait);
				// Takes the Kind of the paper size that Printers2 resolves for PP.
				PrOpt.PaperSize = Printers2.GetPaperSize(PP).Kind;
				int PaperSourceNo;
				try
				{
					// The raw 'kind' number read from the paper source Printers2 picks for PP is
					// cast directly to Crystal's PaperSource enum below.
					PaperSourceNo = Convert.ToInt32(fiPSrcKind.GetValue(Printers2.GetPaperSource(PP)));
				}
				catch
				{
					// Any failure here, such as a missing field or no paper source, warns the user
					// and uses FormSource, so printing continues with that source.
					MessageBox.Show(Sprachtools.Translate("Der gewünschte Papiereinzug konnte nicht ermittelt werden.\nEs wird der Standardeinzug verwendet. (#RFLPREM)"),
						Sprachtools.Translate(" Achtung!"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					PaperSourceNo = (int)PaperSourceKind.FormSource;
				}
				PrOpt.PaperSource = (CrystalDecisions.Shared.PaperSource)PaperSourceNo;
				// Custom margins are computed only when Benutzerdef is set; otherwise the report
				// keeps its own margins.
				if(PP.Benutzerdef)
				{
					PageMargins Rand = PrOpt.PageMargins;
					PageSettings eigenePapiereinstellungen = PrSet.DefaultPageSettings;
					// The page's full extent (both margins plus content) is divided by the printer
					// paper's extent times 2.54, giving a factor that scales PP's margin values.
					// Example: a width total of 11906 against a paper width of 827 gives 11906 /
					// 2100.58 ≈ 5.668, so RandLinks 20 yields a left margin of 113.
					double dwidth = Rand.leftMargin + Rand.rightMargin + PrOpt.PageContentWidth;
					double dheight = Rand.topMargin + Rand.bottomMargin + PrOpt.PageContentHeight;
					// In landscape the paper's Height is the horizontal extent, so Height and
					// Width swap roles in the divisors.
					if(PrOpt.PaperOrientation == PaperOrientation.Landscape)
					{
						dwidth /= (eigenePapiereinstellungen.PaperSize.Height * 2.54);
						dheight /= (eigenePapiereinstellungen.PaperSize.Width * 2.54);
					}
					else
					{
						dwidth /= (eigenePapiereinstellungen.PaperSize.Width * 2.54);
						dheight /= (eigenePapiereinstellungen.PaperSize.Height * 2.54);
					}
					PageMargins PrintMargins = new PageMargins();
					// Convert.ToInt32 rounds to the nearest integer with ties to even, so 5.668 ×
					// 20 = 113.36 becomes 113.
					PrintMargins.topMargin    = Convert.ToInt32(dheight * PP.RandOben);
					PrintMargins.leftMargin   = Convert.ToInt32(dwidth * PP.RandLinks);
					PrintMargins.rightMargin  = Convert.ToInt32(dwidth * PP.RandRechts);
					PrintMargins.bottomMargin = Convert.ToInt32(dheight * PP.RandUnten);
					PrOpt.ApplyPageMargins(PrintMargins); //Ränder ändern
				}
			}
			catch(Exception ex)
			{
				// COM exceptions come from the Crystal engine and are labelled as such in the
				// trace; every exception in this block makes the method return false.
				string scomErr = (ex is System.Runtime.InteropServices.COMException)
					? "externer Fehler im Crystal Reports" : "Fehler";
				Trace.WriteLine("Es ist beim Setzen der Druckparameter ein " + scomErr + " aufgetreten: " + ex.Message + " Die geänderten Einstellungen wurden nicht übernommen.");
				return false;
			}
			return true;
		}

		/// <summary>
		/// Nur Druckername übernehmen
		/// </summary>
		public bool WinToCR_Lite(ReportDocumentHolder RDH, PRINTER_PARAMS2 PP)
		{
			// Unlike WinToCR, a failure while setting the printer name is only traced and the
			// method still returns true. False means only missing parameters, invalid settings or
			// no document.
			Trace.WriteLineIf(logKernelBase, "KernelNET::WinToCR_Lite", "|\\/|");
			if(PP == null)
				return false;
			PrinterSettings PrSet = PP.PrtSet;
			if(PrSet == null || !PrSet.IsValid)
				return false;
			ReportDocument CrystalReport = GetReportDocument(RDH);
			if(CrystalReport == null)
				return false;
			try
			{
				PrintOptions PrOpt = CrystalReport.PrintOptions;
				PrOpt.PrinterName = PP.Druckername;
			}
			catch(Exception ex)
			{
				string scomErr = (ex is System.Runtime.InteropServices.COMException)
					? "externer Fehler im Crystal Reports" : "Fehler";
				Trace.WriteLine("Es ist beim Setzen der Druckparameter ein " + scomErr + " aufgetreten: " + ex.Message + " Die geänderten Einstellungen wurden nicht übernommen.");
			}
			return true;
		}

		/// <summary>
		/// Kept as an empty member. ODBC log-on data is applied in Set_LogonInfo_XMLData from
		/// dbConn.
		/// </summary>
		[Obsolete("Nur für die Kompatibilität mit den alten Kernel")]
		public void SetLogOnInfo(ref ReportDocumentHolder RDH, string User, string Password)
		{
		}

		/// <summary>
		/// Binds each table of ReportDoc according to its 'Database DLL' connection attribute. ODBC
		/// tables get credentials, database and a DSN from dbConn; ADO, field-definition and XML
		/// tables get a DataTable from dictTables. An exception is traced per table, so one failing
		/// table does not stop the loop over the others.
		/// </summary>
		private void Set_LogonInfo_XMLData(ReportDocument ReportDoc, Dictionary<string, DataTable> dictTables)
		{
			Trace.WriteLineIf(logKernelBase, "KernelNET::Set_LogonInfo_XMLData", "|\\/|");
			Database Db = ReportDoc.Database;
			for(int i=0; i<Db.Tables.Count; i++)
			{
				try
				{
					Table tbl = Db.Tables[i];
					ConnectionInfo ci = tbl.LogOnInfo.ConnectionInfo;
					// Tables without connection attributes are passed over without any
					// notification.
					if(ci.Attributes.Collection.Count > 0)
					{
						// The DLL name is lower-cased so the comparisons below ignore case.
						string sDBDLL = ci.Attributes.Collection.Lookup("Database DLL").ToString().ToLowerInvariant();
						if(sDBDLL == "crdb_odbc.dll")
						{
							TableLogOnInfo lgo = tbl.LogOnInfo;
							// Changes are made on lgo's ConnectionInfo and take effect through
							// ApplyLogOnInfo on the table.
							ci = lgo.ConnectionInfo;
							ci.UserID = dbConn.User;
							ci.Password = dbConn.Password;
							ci.ServerName = BuildDSN();
							ci.DatabaseName = dbConn.Database;
							tbl.ApplyLogOnInfo(lgo);
							continue;
						}
						else if(0 == string.CompareOrdinal(sDBDLL, 0, "crdb_ado", 0, 8) || sDBDLL == "crdb_fielddef.dll" || sDBDLL == "crdb_xml.dll")
						{
							if(dictTables != null)
							{
								DataTable dt;

								// The lookup follows the dictionary's comparer. It ignores case
								// for PrepareReport's dictionary but is case-sensitive for the
								// single-entry dictionary SetParameterP builds.
								if(dictTables.TryGetValue(tbl.Name, out dt))
								{
                                    tbl.SetDataSource(dt);
									continue;
								}

								//2012-04-10: Versuch den Tabletnamen über LogOnInfo.TableName herauszufinden
								string tt = tbl.LogOnInfo.TableName;
								if(tt != null)
								{
									// Example: the TableName "a/b/Orders" is looked up as
									// "Orders". Split returns at least one element for any
									// non-null string, so the index below is always valid.
									string[] parts = tt.Split('/');
									if(parts.Length > 0)
									{
										if(dictTables.TryGetValue(parts[parts.Length - 1], out dt))
										{
											tbl.SetDataSource(dt);
											continue;
										}
									}
								}

								/******************************************
								 * Gebe Warnungen aus als nichts gefunden wird
								 ******************************************/

								if(dictTables.Count == 1 && Db.Tables.Count == 1)
								{
									// MoveNext must precede Current; with Count 1 it returns true.
									Dictionary<string, DataTable>.ValueCollection.Enumerator et = dictTables.Values.GetEnumerator();
									et.MoveNext();
									tbl.SetDataSource(et.Current);
									continue;
								}
								else
								{
									string s1 = Sprachtools.Translate("DataSet für Tabelle '{0}' nicht gefunden.", tbl.Name);
									ZephirEvents.Notification(s1);
									Trace.WriteLine(s1);
									continue;
								}
							}
						}
						// Any DLL name not handled above produces a notification and a trace line.
						string s2 = Sprachtools.Translate("Unbekannte DLL '{0}' für Tabelle '{1}'.", sDBDLL, tbl.Name);
						ZephirEvents.Notification(s2);
						Trace.WriteLine(s2);
					}
				}
				catch(Exception ex)
				{
					Trace.WriteLine(ex.Message, "KernelNET::Set_LogonInfo_XMLData");
				}
			}
		}

		public override bool PrepareReport(ReportDocumentHolder RDH, bool DatenbankAnmeldung,
			bool KomplettesDataset, ReportDocumentErzeugtHandler ReportDocumentErzeugt, 
            DataSet dataSet, SubreportDataSource[] subReportDataSources, 
			ArrayList DocParams, string ReportName)
		{
			// Prepares a loaded report for display. It applies printer settings (the result of
			// InitPrinterSettings is not checked), sets the title when ReportName is given and
			// stores DocParams for SetParameter. It then binds data and fills parameters. It
			// returns false only when the holder has no ReportDocument.
			Trace.WriteLineIf(logKernelBase, "KernelNET::PrepareReport(1)", "|\\/|");
			ReportDocument ReportDoc = GetReportDocument(RDH);
			if(ReportDoc == null)
				return false;
			InitPrinterSettings(RDH);
			Dictionary<string, DataTable> dictTables = new Dictionary<string, DataTable>(StringComparer.OrdinalIgnoreCase);
			// Table names must be unique ignoring case: Dictionary.Add throws ArgumentException on
			// a duplicate, and that exception leaves PrepareReport.
			if(dataSet != null)
				foreach(DataTable dt in dataSet.Tables)
					dictTables.Add(dt.TableName, dt);
			if(ReportName != null)
				ReportDoc.SummaryInfo.ReportTitle = ReportName;
			docParms = DocParams;
			// Subreport data is keyed by the SubreportDataSource.SubReport name, ignoring case.
			Dictionary<string, DataTable> dict_sub_tables = new Dictionary<string, DataTable>(StringComparer.OrdinalIgnoreCase);
            if (subReportDataSources != null)
                foreach (SubreportDataSource srds in subReportDataSources)
                {
                    if (srds.DataSource is DataTable)
                        dict_sub_tables.Add(srds.SubReport, srds.DataSource as DataTable);
                    // Each table of a DataSet is added under the same subreport key. A DataSet
                    // with two tables, or a DataTable and a DataSet for the same subreport,
                    // therefore throws on the second Add.
                    if (srds.DataSource is DataSet)
                    {
                        DataSet ds = srds.DataSource as DataSet;
                        foreach(DataTable dt in ds.Tables)
                            dict_sub_tables.Add(srds.SubReport, dt); 
                    }
                }
			// SetParameterP runs between BeginCacheEvents and EndCacheEvents, so the notifications
			// it and Set_LogonInfo_XMLData raise fall inside that bracket with the context text
			// set below.
			ZephirEvents.BeginCacheEvents();
			ZephirEvents.SetKontext("Folgende Ereignisse können die Anzeige des Berichtes verhindern:");
			// bPrinting false selects each FormParam's val rather than print_val; SetLogonInfo
			// true makes data binding happen alongside parameter filling.
			SetParameterP(ReportDoc, false, true, dictTables, dict_sub_tables);

			ZephirEvents.EndCacheEvents(null, PreviewMode && false);
			Trace.WriteLine("Prep. Report --");
			return true;
		}

		private void SetParameterP(ReportDocument ReportDoc, bool bPrinting, bool SetLogonInfo, Dictionary<string, DataTable> dictTable, Dictionary<string, DataTable> sub_dictTables)
		{
			// For each subreport, opens it, fills its parameters with the main document as basedoc
			// and, when SetLogonInfo is set, binds its data. Binding tries, in order, a lookup by
			// name, then by the lower-cased name without ".rpt", then a single-table fallback;
			// failing those, it notifies per table and still passes the whole dictionary. The main
			// report's data and parameters are handled only after all subreports.
			Trace.WriteLineIf(logKernelBase, "KernelNET::SetParameterP", "|\\/|");
			foreach(object obj in ReportDoc.ReportDefinition.ReportObjects)
			{
				if(obj is SubreportObject)
				{
					SubreportObject srpo = (SubreportObject)obj;
					string sr_name = srpo.SubreportName;
					Trace.WriteLine(sr_name, "SubRpt");
					ReportDocument srdoc = srpo.OpenSubreport(sr_name);
					SetParameter(srdoc, bPrinting, ReportDoc, sr_name);
					if(SetLogonInfo)
					{
						DataTable dt;
						// Example: a subreport named "Details.rpt" is tried as "Details.rpt" and
						// then as "details". Because the dictionary ignores case, the second try
						// differs only by the removed extension.
						if(sub_dictTables.TryGetValue(srdoc.Name, out dt) || sub_dictTables.TryGetValue(srdoc.Name.ToLower().Replace(".rpt",""), out dt))
						{
							// The match is rewrapped under its own TableName, so
							// Set_LogonInfo_XMLData finds it either by the subreport table's name
							// or through its single-table fallback.
							Dictionary<string, DataTable> d_parms = new Dictionary<string, DataTable>();
							d_parms.Add(dt.TableName, dt);
							Set_LogonInfo_XMLData(srdoc, d_parms);
						}
						else if(sub_dictTables.Count == 1 && srdoc.Database.Tables.Count == 1)
						{
							Set_LogonInfo_XMLData(srdoc, sub_dictTables);				
						}
						else
						{
							// One warning is issued per table of the subreport, and then all
							// subreport tables are still offered so that tables whose names match
							// can bind.
							foreach(Table tbl in srdoc.Database.Tables)
							{
								string s1 = Sprachtools.Translate("DataSet für Tabelle '{0}' in Subreport '{1}' nicht gefunden.", tbl.Name, srdoc.Name);
								ZephirEvents.Notification(s1);
								Trace.WriteLine(s1);
							}
							Set_LogonInfo_XMLData(srdoc, sub_dictTables);
						}
					}
				}
			}
			// When called from SetParameter(bool, RDH), dictTable is null but SetLogonInfo is
			// false, so no binding is attempted.
			if(SetLogonInfo)
				Set_LogonInfo_XMLData(ReportDoc, dictTable);
			// A null basedoc makes SetParameter set values on the main document through
			// SetParameterValue.
			SetParameter(ReportDoc, bPrinting, null, null);
		}

		protected override String SearchControlCodes(ReportDocumentHolder RDH)
		{
			// Scans sections in report order and stops at the first section whose name starts with
			// "D". It returns the upper-cased text of the first text object named DRUCKERCODE in
			// any case, or an empty string when none is found or there is no document.
			ReportDocument Report = GetReportDocument(RDH);
			if(Report == null)
				return "";
			foreach(Section Secs in Report.ReportDefinition.Sections)
			{
				if(Secs.Name.StartsWith("D"))
					break;
				foreach(ReportObject Rpto in Secs.ReportObjects)
				{
					if(Rpto.Kind == ReportObjectKind.TextObject && Rpto.Name.ToUpper() == "DRUCKERCODE")
					{
						return ((TextObject)Rpto).Text.ToUpper();
					}
				}
			}
			return "";
		}

		protected override void PrintToFile(ReportDocumentHolder RDH, String Filename)
		{
            ReportDocument ReportDoc = GetReportDocument(RDH);
			if(ReportDoc != null)
			{
				// The file flags are written to the PrinterSettings object held by the holder's
				// parameters. µPrintToPrinter copies PrintToFile and PrintFileName from there into
				// its PrintDocument.
				PRINTER_PARAMS2 PP = RDH.PP;
				PrinterSettings PSettings = PP.PrtSet;
				PSettings.PrintToFile = true;
				PSettings.PrintFileName = Filename;
                µPrintToPrinter(ReportDoc, PP);
			}
		}

		protected override void PrintToPrinter(ReportDocumentHolder RDH)
		{
			PRINTER_PARAMS2 PP = RDH.PP;
			// The fax path requires Faxmodus, the fax licence, all three reflected FormatEngine
			// members and an EmailHeader, because it prints through PrintToFile and
			// µPrintToPrinter.
			if(PP.Faxmodus && FaxLizenz && µReflectOK() && this.EmailHeader != null)
			{
				// The printer name is compared in lower case against two fixed substrings; any
				// other printer goes to the normal print below.
				string dPrinter = PP.Druckername.ToLower();
				if(dPrinter.Contains("tobit") && dPrinter.Contains("faxware"))
				{
					StructFAX st = new StructFAX();
					st.Druckername = PP.Druckername;
					st.Betreff = EmailHeader.Betreff.Trim();
					st.username = EmailHeader.AbsenderName.Trim();
					st.zielNummer = EmailHeader.Fax.Trim();
					// The temp file name is the temp folder plus "~T1~", a GUID without hyphens
					// and ".tmp", so each fax gets its own file. The report is printed into it and
					// then handed over with subject, sender and number.
					st.Filename = System.IO.Path.GetTempPath() + "~T1~" + Guid.NewGuid().ToString().Replace("-","") + ".tmp";
					PrintToFile(RDH, st.Filename);
					global::CRXI_PrintLib.ZFormatEngine.TobitFAX(st);
					return;
				}
			}
			// Otherwise Crystal prints directly with copies, collation and page range from PP; an
			// unresolved document prints nothing.
			ReportDocument ReportDoc = GetReportDocument(RDH);
			if(ReportDoc != null)
				ReportDoc.PrintToPrinter(PP.Kopien, PP.Sortieren, PP.SeiteAnfang, PP.SeiteEnde);
		}

		/// <summary>
		/// Methode zum prüfen der privaten Methoden und Felder auf die
		/// ich per Reflection zugreifen muss
		/// </summary>
		private bool µReflectOK()
		{
			// Returns false and traces each member's presence as 0 or 1. For example, "mPPEH=1,
			// fCPP=0, fXPO=1" means only m_CurrentPrintingPage was not found.
			bool bRes = miPrintPageEventHandler != null && fiCurrentPrintingPage != null &&
				fiXPrintingOffset != null;
			
			if(!bRes)
			{
				string s = string.Format("Fehler:, mPPEH={0}, fCPP={1}, fXPO={2}", miPrintPageEventHandler == null ? 0 : 1, fiCurrentPrintingPage == null ? 0 : 1, fiXPrintingOffset == null ? 0 : 1);
				System.Diagnostics.Trace.WriteLine(s, "µReflectOK");
			}

			return bRes;
		}

		/// <summary>
		/// PrintToPrinter Methode die sehr ähnlich zur CrystalDecisions.Windows.Forms.CrystalReportViewer.CrystalReportViewer.CrystalReportDocument.PrintToPrinter
		/// ist.
		/// </summary>
		private void µPrintToPrinter(ReportDocument ReportDoc, PRINTER_PARAMS2 PP)
		{
			#region - CR core stuff: startet Berechnung der letzen Seite bis die Buchstaben im FormatEngine liegen
			FormatEngine reportFormatEngine = ReportDoc.FormatEngine;
			CrystalDecisions.Shared.PageRequestContext request = new CrystalDecisions.Shared.PageRequestContext();
			// pageCount is used below to clamp ToPage.
			Int32 pageCount = reportFormatEngine.GetLastPageNumber(request);
			#endregion

			#region - hier startet das Druckdokument
			System.Drawing.Printing.PrintDocument printDocument = new System.Drawing.Printing.PrintDocument();
			// StandardPrintController prints without the progress dialog that PrintDocument shows
			// by default.
			printDocument.PrintController = new StandardPrintController();
			printDocument.DocumentName = µGetPrintDocumentName(ReportDoc, reportFormatEngine);
			#endregion

			#region - hier beginnt die Einstellung des PrintDocument anhand der PrinterSetting
			// The report's PrintOptions fill the PrintDocument settings first, then file output,
			// collation and copies from PP.PrtSet overwrite their counterparts. Printer, paper and
			// margins therefore come from the report, as WinToCR set them.
			reportFormatEngine.PrintOptions.CopyTo(printDocument.PrinterSettings, printDocument.DefaultPageSettings);
			PrinterSettings localPrintSettings = PP.PrtSet;
			PrinterSettings reportPrintSettings = printDocument.PrinterSettings;
			reportPrintSettings.PrintFileName = localPrintSettings.PrintFileName;
			reportPrintSettings.PrintToFile = localPrintSettings.PrintToFile;
			reportPrintSettings.Collate = localPrintSettings.Collate;
			reportPrintSettings.Copies = localPrintSettings.Copies;
            // Example: SeiteAnfang 0 becomes 1, SeiteEnde 0 or less means up to pageCount, and
            // SeiteEnde 999999 on a 12-page report becomes 12.
            reportPrintSettings.FromPage = System.Math.Max(1, PP.SeiteAnfang);
			reportPrintSettings.ToPage = (PP.SeiteEnde > 0) ? System.Math.Min(PP.SeiteEnde, pageCount) : pageCount; 
			#endregion

			// The engine's non-public PrintPageEventHandler becomes the PrintPage handler, so the
			// engine renders each page onto the printer graphics.
			printDocument.PrintPage += (System.Drawing.Printing.PrintPageEventHandler)Delegate.CreateDelegate(typeof(System.Drawing.Printing.PrintPageEventHandler), reportFormatEngine, miPrintPageEventHandler);
            // The start page is written into both non-public fields before Print. When FromPage
            // exceeds ToPage, for example SeiteAnfang 15 on a 12-page report, nothing is printed
            // and no error is raised.
            if (reportPrintSettings.FromPage <= reportPrintSettings.ToPage)
            {
                fiCurrentPrintingPage.SetValue(reportFormatEngine, reportPrintSettings.FromPage);
                fiXPrintingOffset.SetValue(reportFormatEngine, reportPrintSettings.FromPage);
                printDocument.Print();
            }
		}

		private string µGetPrintDocumentName(ReportDocument RepDoc, FormatEngine formatEngine)
		{
			// Builds the print job name "Crystal Reports - <title>" when the summary title is set.
			// Otherwise it uses the file name when the report source URI maps to an existing local
			// file, and plain "Crystal Reports" in all other cases.
			string docName = "Crystal Reports";

			try
			{
				string reportTitle = RepDoc.SummaryInfo.ReportTitle;

				if (reportTitle != null && reportTitle.Length > 0)
					return docName + " - " + reportTitle;

				// get_ReportSource is the non-public property getter, invoked without arguments.
				// Any exception here, including a failed cast to IReportSource, is caught below
				// and yields the plain name.
				string reportSourceURI = ((IReportSource)miReportSource.Invoke(formatEngine, null)).GetReportUri();
				if (reportSourceURI == null)
                    return docName;
				string reportSourcePath = new System.Uri(reportSourceURI).LocalPath;
				if (!System.IO.File.Exists(reportSourcePath))
					return docName;
                return docName + " - " + System.IO.Path.GetFileName(reportSourcePath);
			}
			catch
			{
			}
			return docName;
		}

        public Control CreateViewer()
        {
            Trace.WriteLineIf(logKernelBase, "KernelNET::CreateViewer", "|\\/|");
            // Each call returns a new NETReportViewer bound to this kernel.
            return new NETReportViewer(this);
        }

		public bool CRToWin(ReportDocumentHolder RDH, out PRINTER_PARAMS2 pp)
		{
			// Works in the reverse direction of WinToCR. It builds PRINTER_PARAMS2 for the
			// report's printer, or for the standard printer when the report names none, then
			// copies duplex, orientation, margins, paper name and paper source into it. It returns
			// false with pp null when there is no document or Printers2 yields no parameters.
			Trace.WriteLineIf(logKernelBase, "KernelNET::CRToWin", "|\\/|");
			pp = null;
			ReportDocument CrystalReport = GetReportDocument(RDH);
			if(CrystalReport == null)
				return false;
			PrintOptions PrOpt = CrystalReport.PrintOptions;
			if(PrOpt.PrinterName == "")
				pp = Printers2.GetPrinterParams(Printers2.StandardPrinterName);
			else
				pp = Printers2.GetPrinterParams(PrOpt.PrinterName);
			if(pp == null)
				return false;
			#region CrystalDecisions PrintingContext anwenden
			// Duplex is cast by numeric value from the Crystal setting.
			pp.Dplx = (Duplex)PrOpt.PrinterDuplex;
			pp.Querformat = PrOpt.PaperOrientation == PaperOrientation.Landscape;

			PageMargins PrintMargins = PrOpt.PageMargins;
			// Negative margins leave pp's value untouched; others are multiplied by 0.175 and
			// rounded, so 1440 becomes 252.
			if(PrintMargins.topMargin >= 0)
				pp.RandOben = Convert.ToInt32(PrintMargins.topMargin * 0.175);
			if(PrintMargins.leftMargin >= 0)
				pp.RandLinks = Convert.ToInt32(PrintMargins.leftMargin * 0.175);
			if(PrintMargins.rightMargin >= 0)
				pp.RandRechts = Convert.ToInt32(PrintMargins.rightMargin * 0.175);
			if(PrintMargins.bottomMargin >= 0)
				pp.RandUnten = Convert.ToInt32(PrintMargins.bottomMargin * 0.175);

			// Paper size is matched by numeric Kind against the printer's sizes, and a value of
			// zero or less skips the search. When nothing matches, the name of the printer's
			// default paper is used.
			int Pkind = (int)PrOpt.PaperSize;
			pp.Papiername = "";
			if(Pkind > 0)
			{
				foreach(PaperSize PS in Printers2.GetPaperSizes(pp))
				{
					if((int)PS.Kind == Pkind)
					{
						Pkind = -1;
						pp.Papiername = PS.PaperName;
						break;
					}
				}
			}
			if(pp.Papiername == "")
				pp.Papiername = pp.PrtSet.DefaultPageSettings.PaperSize.PaperName;

			try
			{
				// Crystal's paper source number is lowered by one before comparing it with each
				// source's raw 'kind' field. For example, Crystal value 2 matches a printer source
				// with kind 1. Without a match, the printer's default source name is used.
				Pkind = (int)PrOpt.PaperSource;
				Pkind--;
				pp.Papierquelle = "";
				foreach(PaperSource PSRC in Printers2.GetPaperSources(pp))
				{
					if(Convert.ToInt32(fiPSrcKind.GetValue(PSRC)) == Pkind)
					{
						pp.Papierquelle = PSRC.SourceName;
						break;
					}
				}
				if(pp.Papierquelle == "")
					pp.Papierquelle = pp.PrtSet.DefaultPageSettings.PaperSource.SourceName;
			}
			catch
			{
				// A failure here warns the user, but pp is still returned with true, and
				// Papierquelle may stay empty.
				MessageBox.Show(Sprachtools.Translate("Der gewünschte Papiereinzug konnte nicht ermittelt werden.\nEs wird der Standardeinzug verwendet. (#RFLPREM)"), 
					Sprachtools.Translate("Achtung!"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			#endregion
			return true;
		}

		public bool ExportToDisk(ReportDocumentHolder RDH, ExportFormatType2 Format, String Filename)
		{
		    // Excel gets explicit options: grid lines and no constant column width. PDF may go
		    // through a configured PDF printer when the configuration enables it and the printer
		    // name contains "PDF" in any case. All other formats, and PDF after the user accepts
		    // the fallback, use ReportDocument.ExportToDisk; any exception is passed to
		    // ZephirEvents.Notification and returns false.
		    try
			{
				ReportDocument ReportDoc = GetReportDocument(RDH);
				if(ReportDoc == null)
					return false;
				if(Format == ExportFormatType2.Excel) //Excel 97-2003
				{
					ExcelFormatOptions excelformatOptions = ExportOptions.CreateExcelFormatOptions();
					excelformatOptions.ShowGridLines = true;
					excelformatOptions.ExcelUseConstantColumnWidth = false;
					DiskFileDestinationOptions diskFileDestOptions = new DiskFileDestinationOptions();
					diskFileDestOptions.DiskFileName = Filename;
					ExportOptions exOptions = new ExportOptions();
					exOptions.ExportDestinationOptions = diskFileDestOptions;
					exOptions.ExportDestinationType = ExportDestinationType.DiskFile;
					exOptions.ExportFormatOptions = excelformatOptions;
					exOptions.ExportFormatType = ExportFormatType.Excel;
					ReportDoc.Export(exOptions);
					return true;
				}
				if(Format == ExportFormatType2.PortableDocFormat && Benutzerverwaltung.Konfiguration.UsePdfDrucker)
				{
					string cPrinterName = Benutzerverwaltung.Konfiguration.PdfDrucker;
					if(cPrinterName.IndexOf("PDF", StringComparison.InvariantCultureIgnoreCase) >= 0)
					{
						string cErrorMessage = "";
						DialogResult Erg = DialogResult.Cancel;
						PrinterSettings PrinSett = Printers2.GetPrinterSettings(cPrinterName);
						if(PrinSett == null)
							cErrorMessage = "Der PDF-Drucker '" + cPrinterName + "' konnte nich gefunden werden.";
						else
						{
							PRINTER_PARAMS2 RDHPP = null;
							try
							{
								// When GetMutex succeeds, printing starts at once. Otherwise a
								// SyncProgressForm in mode 2 is shown, and its dialog result and
								// SyncError decide whether to go on.
								if(SyncPDF.GetMutex())
								{
									Erg = DialogResult.OK;
								}
								else
								{
									using(SyncProgressForm sp = new SyncProgressForm())
									{
										sp.Modus = 2;
										Erg = sp.ShowDialog(ZephirBaseForm.MainWindow);
										cErrorMessage = sp.SyncError;
									}
								}

								if(Erg == DialogResult.OK)
								{
									// The holder's parameters are swapped for the PDF printer's
									// and only the printer name is pushed to the report. The
									// report is then printed with fax off and the full page range,
									// and a SyncProgressForm in mode 1 with Filename decides
									// success.
									RDHPP = RDH.PP;
									RDH.PP = new PRINTER_PARAMS2(PrinSett);
									WinToCR_Lite(RDH, RDH.PP);
									RDH.PP.Faxmodus = false;
									RDH.PP.SeiteAnfang = 1;
									RDH.PP.SeiteEnde = 999999;
									PrintToPrinter(RDH);
									using(SyncProgressForm sp = new SyncProgressForm())
									{
										sp.Modus = 1;
										sp.Filename = Filename;
										Erg = sp.ShowDialog(ZephirBaseForm.MainWindow);
										cErrorMessage = sp.SyncError;
									}
								}
							}
							catch(Exception ex)
							{
								Erg = DialogResult.Cancel;
								cErrorMessage = ex.Message;
							}
							finally
							{
								// FreeMutex runs in every case, including when GetMutex returned
								// false or an exception occurred.
								SyncPDF.FreeMutex();
							}
							ZephirBaseForm.MainWindow.Activate();
							// The original parameters are restored and only the printer name is
							// reapplied through WinToCR_Lite, undoing the temporary printer switch
							// on the report.
							if(RDHPP != null)
							{
								RDH.PP = RDHPP;
								WinToCR_Lite(RDH, RDH.PP);
							}
							if(Erg == DialogResult.OK)
								return true;
							// After a failure the user chooses: No returns false, while Yes falls
							// through to the built-in export below.
							Erg = MessageBox.Show(ZephirBaseForm.MainWindow, "Es ist ein Fehler bei der PDF-Konvertierung aufgetreten.\r\r"
								+ "Ursache: " + cErrorMessage + "\r\r"
								+ "Möchten sie ersatzweise den PDF-Konverter von ZEPHIR benutzen?",
								"Fehler", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
							if(Erg == DialogResult.No)
								return false;
						}
					}
				}
				// Enum.ToObject maps by number, so each ExportFormatType2 value becomes the
				// ExportFormatType with the same underlying value.
				ReportDoc.ExportToDisk((ExportFormatType)Enum.ToObject(typeof(ExportFormatType), Format), Filename);
				return true;
			}
			catch(Exception ex)
			{
				ZephirEvents.Notification(ex);
				return false;
			}
		}

		public void DisposeDocument(ref ReportDocumentHolder RDH)
		{
			Trace.WriteLineIf(logKernelBase, "KernelNET::DisposeDocument", "|\\/|");
			ReportDocument ReportDoc = GetReportDocument(RDH);
			if(ReportDoc != null)
			{
				try
				{
					// Calls DecUseCount until the returned count is no longer positive, then
					// clears the holder. An exception anywhere skips ClearDocument without any
					// notice.
					int UseCnt = ReportDoc.IncUseCount();
					while(UseCnt > 0)
					{
						UseCnt = ReportDoc.DecUseCount();
					}
					RDH.ClearDocument();
				}
				catch
				{
				}
			}
		}

		public bool InitPrinterSettings(ReportDocumentHolder RDH)
		{
			// Chooses starting parameters in this order: a clone of the holder's, then saved ones
			// from LoadPrinterParams, then those read back from the report by CRToWin. Because of
			// the clone, a failing WinToCR leaves RDH.PP unchanged. The parameters are stored on
			// the holder only when WinToCR accepts them, and the method returns false when no
			// source yields parameters or WinToCR fails.
			Trace.WriteLineIf(logKernelBase, "KernelNET::InitPrinterSettings", "|\\/|");

			#region alte Printerparameter ermitteln
			PRINTER_PARAMS2 PP = null;
			if(RDH.PP != null)
				PP = (PRINTER_PARAMS2)RDH.PP.Clone();
			else if(!LoadPrinterParams(RDH, false, out PP))
				if(!CRToWin(RDH, out PP))
					return false;
			#endregion
			if(WinToCR(RDH, PP))
			{
				RDH.PP = PP;
				return true;
			}
			return false;
		}

		public void SetParameter(bool bPrinting, ReportDocumentHolder RDH)
		{
			Trace.WriteLineIf(logKernelBase, "KernelNET::SetParameter(1)", "|\\/|");
			// Refills the parameter fields of a report and its subreports without binding data,
			// using docParms from the last PrepareReport. It throws ArgumentException when the
			// holder has no ReportDocument.
			ReportDocument ReportDoc = GetReportDocument(RDH);
			if(ReportDoc == null)
				throw new ArgumentException("Typ 'CrystalDecisions...ReportDocument' erwartet");
			Trace.WriteLine("SP+ b,r");
			SetParameterP(ReportDoc, bPrinting, false, null, null);
			Trace.WriteLine("SP- b,r");
		}
		
		protected Dictionary<int, string> SetParameter(ReportDocument rpd, bool bPrinting, ReportDocument basedoc, string sr_name)
		{
			// Fills every parameter field of rpd except linking parameters and those skipped by
			// the "Pm-"/cc_skip rule. Values come from the first source that has one: the matching
			// FormParam in docParms, the field's first default value, its previous values, or a
			// type-based value. Errors are shown per field and the loop continues.
			Trace.WriteLineIf(logKernelBase, "KernelNET::SetParameter(3)", "|\\/|");
			Dictionary<int, string> rd = new Dictionary<int,string>();
			bool bOn;
			ParameterValues cpValues = null;
			int icount = rpd.DataDefinition.ParameterFields.Count;
			for(int i=0; i<icount; i++)
			{
				ParameterFieldDefinition pfd = rpd.DataDefinition.ParameterFields[i];
				// The skip applies only to fields with a non-empty ReportName whose name starts
				// with "Pm-" and contains any character of cc_skip.
				if(pfd.ReportName != "" && pfd.Name.StartsWith("Pm-") && pfd.Name.IndexOfAny(cc_skip) != -1)
				{
					Trace.WriteLine("Skip: " + pfd.Name, "SetPrm");
				}
				else
				{
					// auch alle invisible Parameterwerte setzen (von Events)
					if(pfd.ParameterFieldUsage != ParameterFieldUsage.ReportLinking)
					{
						ParameterValues oldDefaultPValues = null;
						// Current values are cloned and cleared, so new values replace rather than
						// add to them. The clone is put back only when neither docParms nor the
						// field's defaults supply a value.
						if(pfd.HasCurrentValue)
						{
							//was gesetzt wurde sichern
							oldDefaultPValues = (ParameterValues)pfd.CurrentValues.Clone();
							pfd.CurrentValues.Clear();
						}
						try
						{
							object o = null;

							#region aktuelle Einstellungen von Zephir ermitteln
							if(docParms != null && docParms.Count > 0)
							{
								bOn = false;
								string pn = pfd.ParameterFieldName;
								// FormParam names are compared to ParameterFieldName exactly, with
								// case, and the first match wins.
								foreach(FormParam fp in docParms)
								{
									if(fp.name == pn)
									{
										object oval;
										if(bPrinting && fp.print_val != null)
											oval = fp.print_val;
										else
											oval = fp.val;
										if(pfd.DiscreteOrRangeKind == DiscreteOrRangeKind.DiscreteValue)
										{
											// An ArrayList becomes one discrete value per element;
											// for example, [1, 2, 3] gives three
											// ParameterDiscreteValue entries.
											if(oval is ArrayList)
											{
												cpValues = new ParameterValues();
												foreach(object obj in (ArrayList)oval)
												{
													CrystalDecisions.Shared.ParameterDiscreteValue pdv = new ParameterDiscreteValue();
													pdv.Value = obj;
													cpValues.Add(pdv);
												}
												o = cpValues;
											}
											else
												o = oval;
										}
										else if(pfd.DiscreteOrRangeKind == DiscreteOrRangeKind.RangeValue)
										{
											// Range fields take elements 0 and 1 as start and end,
											// and any further elements are ignored. Fewer than two
											// elements leave o null, so the defaults below apply.
											if(oval is ArrayList)
											{
												cpValues = new ParameterValues();
												ArrayList ar = oval as ArrayList;
												if(ar.Count >= 2)
												{
													ParameterRangeValue prgv = new ParameterRangeValue();
													prgv.StartValue = ar[0];
													prgv.EndValue = ar[1];
													cpValues.Add(prgv);
													o = cpValues; 
												}
												else
													Trace.WriteLine("Nix1a", "FrmScan");
											}
											else
												Trace.WriteLine("Nix1b", "FrmScan");
										}
										else
										{
											// Fields that are neither discrete nor range accept a
											// mixed list: nested ArrayLists become ranges from
											// their first two elements, and other elements become
											// discrete values. For example, [5, [10, 20]] gives
											// the value 5 and the range 10 to 20.
											if(oval is ArrayList)
											{
												cpValues = new ParameterValues();
												foreach(object obj in (ArrayList)oval)
												{
													if(obj is ArrayList)
													{
														CrystalDecisions.Shared.ParameterRangeValue prgv = new ParameterRangeValue();
														prgv.StartValue = ((ArrayList)obj)[0];
														prgv.EndValue = ((ArrayList)obj)[1];
														cpValues.Add(prgv);
													}
													else
													{
														CrystalDecisions.Shared.ParameterDiscreteValue pdv = new ParameterDiscreteValue();
														pdv.Value = obj;
														cpValues.Add(pdv);
													}
												}
												o = cpValues;
											}
											else
												Trace.WriteLine("Nix2", "FrmScan");
										}
										bOn = true;
										break;
									}
								}
								if(!bOn)
									Trace.WriteLine("Nix3: " + pn, "FrmScan");
							}
							#endregion

							#region Defaultwerte setzen
							if(o == null)
							{
								// Only the first default value is used. A range default is wrapped
								// in ParameterValues, and a discrete one is passed as its bare
								// value.
								if(pfd.DefaultValues.Count > 0)
								{
									Trace.WriteLineIf(logKernelBase, "$$DEFAULT");
									CrystalDecisions.Shared.ParameterValue pdv = pfd.DefaultValues[0];
									if(pdv.IsRange)
									{
										cpValues = new ParameterValues();
										cpValues.Add(pdv);
										o = cpValues;
									}
									else
										o = ((ParameterDiscreteValue)pdv).Value;
								}
								else if(oldDefaultPValues != null && oldDefaultPValues.Count > 0)
								{
									pfd.CurrentValues.AddRange(oldDefaultPValues); //die alten Werte wieder setzen
								}
								else
								{
									#region wir basteln uns hier mal Dummies zusammen
									Trace.WriteLineIf(logKernelBase, "$$DUMMY");
									// Value kinds not listed here leave o null, so the field
									// receives no value in the step below.
									switch(pfd.ParameterValueKind)
									{
										case ParameterValueKind.BooleanParameter:
											o = false;
											break;
										case ParameterValueKind.NumberParameter:
										case ParameterValueKind.CurrencyParameter:
											o = 0.0;
											break;
										case ParameterValueKind.StringParameter:
											o = "";
											break;
										case ParameterValueKind.DateParameter:
										case ParameterValueKind.TimeParameter:
										case ParameterValueKind.DateTimeParameter:
											o = DateTime.Now;
											break;
									}
									#endregion
								}
							}
							#endregion

							#region Wert ggf. anpassen und setzen
							if(o != null)
							{
								// For string fields, a non-string value becomes its ToString text.
								// On a multi-value field, ParameterValues is instead replaced by
								// cpValues, the collection most recently built in this call.
								if(pfd.ValueType == FieldValueType.StringField)
								{
									if(!(o is string))
									{
										if(pfd.EnableAllowMultipleValue && o is ParameterValues)
											o = cpValues;
										else
											o = o.ToString();
									}
								}
								else if(pfd.ValueType == FieldValueType.NumberField ||
									pfd.ValueType == FieldValueType.CurrencyField)
								{
									// Numeric range fields ignore o and get one unbounded range
									// from the field's minimum to its maximum; continue then skips
									// the setting step.
									if(pfd.DiscreteOrRangeKind == DiscreteOrRangeKind.RangeValue)
									{
										Trace.WriteLineIf(logKernelBase, "$$DUMMY---Range");
										pfd.CurrentValues.AddRange(pfd.MinimumValue, pfd.MaximumValue,
											RangeBoundType.NoBound, RangeBoundType.NoBound);
										continue;
									}
									// A Decimal is converted to double before it is set.
									if(o is Decimal) //andere Form der Wandlung nochmal testen
										o = Convert.ToDouble(o);
								}
								// For the main report the value is set by index through
								// SetParameterValue; for a subreport it is added to the field
								// definition's CurrentValues.
								if(basedoc == null)
									rpd.SetParameterValue(i, o);
								else
									pfd.CurrentValues.AddValue(o);
							}
							#endregion
						}
						catch(Exception ex)
						{
							// The message shows the parameter number starting at 1, so the first
							// field is reported as parameter 1.
							MessageBox.Show(Sprachtools.Translate("Fehler beim Setzen des {0}. Parameters ({1}) aufgetreten.\r{2}", i+1, pfd.Name, ex.Message),
								Sprachtools.Translate("FormularModul (.NET)"));
						}
					}
				}
			}
			return null;
		}

		public String GetKeywordsInReport(ReportDocumentHolder RDH)
		{
			// Returns the report's summary keywords, or an empty string when there is no document
			// or no keywords are set.
			Trace.WriteLineIf(logKernelBase, "KernelNET::GetKeywordsInReport", "|\\/|");
			ReportDocument ReportDoc = GetReportDocument(RDH);
			if(ReportDoc != null)
			{
				String str = ReportDoc.SummaryInfo.KeywordsInReport;
				if (str != null)
					return str;
				else
					return "";
			}
			else
				return "";
		}
	}
}
