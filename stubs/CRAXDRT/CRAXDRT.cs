// Stand-in for CRAXDRT, the Crystal Reports ActiveX (COM) report engine, a report renderer no registry serves.
// It is not rebuilt: a Report remembers the report file it was opened from, takes the recordsets, parameter
// values and print options the program hands it, exports the handed data to the file and format asked for,
// prints it as text pages and feeds the stand-in viewer (AxCrystalActiveXReportViewerLib11_5). The renderer's
// own layout file is not read, so sections, layout objects and parameter definitions stay empty; one table
// that takes ADO data stands for the report's data. Collections count from 1, as the callers index them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Printing;
using System.IO;
using CrystalDecisions.Shared;

namespace CRAXDRT
{
	public enum CRExportFormatType
	{
		crEFTNoFormat = 0,
		crEFTCrystalReport = 1,
		crEFTRichText = 2,
		crEFTWordForWindows = 3,
		crEFTText = 4,
		crEFTCommaSeparatedValues = 5,
		crEFTTabSeparatedText = 6,
		crEFTHTML40 = 7,
		crEFTExcelDataOnly = 8,
		crEFTPortableDocFormat = 9,
		crEFTXML = 10
	}

	public enum CRExportDestinationType
	{
		crEDTNoDestination = 0,
		crEDTDiskFile = 1
	}

	public enum CRPaperOrientation
	{
		crDefaultPaperOrientation = 0,
		crPortrait = 1,
		crLandscape = 2
	}

	/// <summary>Duplex in den Werten von System.Drawing.Printing.Duplex (0: Druckervorgabe).</summary>
	public enum CRPrinterDuplexType
	{
		crPRDPDefault = 0,
		crPRDPSimplex = 1,
		crPRDPVertical = 2,
		crPRDPHorizontal = 3
	}

	/// <summary>Papiergröße in den Werten von System.Drawing.Printing.PaperKind.</summary>
	public enum CRPaperSize
	{
		crDefaultPaperSize = 0,
		crPaperLetter = 1,
		crPaperA4 = 9
	}

	/// <summary>Papierschacht in den Werten von System.Drawing.Printing.PaperSourceKind.</summary>
	public enum CRPaperSource
	{
		crPRBinUpper = 1,
		crPRBinAuto = 7
	}

	public enum CRFieldValueType
	{
		crInt8sField = 1,
		crInt8uField = 2,
		crInt16sField = 3,
		crInt16uField = 4,
		crInt32sField = 5,
		crInt32uField = 6,
		crNumberField = 7,
		crCurrencyField = 8,
		crBooleanField = 9,
		crDateField = 10,
		crTimeField = 11,
		crStringField = 12,
		crDateTimeField = 15,
		crUnknownField = 17
	}

	public enum CRDiscreteOrRangeKind
	{
		crDiscreteValue = 0,
		crRangeValue = 1,
		crDiscreteAndRangeValue = 2
	}

	public enum CRRangeInfo
	{
		crRangeNotIncludeUpperLowerBound = 0,
		crRangeIncludeUpperBound = 1,
		crRangeIncludeLowerBound = 2,
		crRangeNoUpperBound = 4,
		crRangeNoLowerBound = 8
	}

	/// <summary>Liste, deren Einträge ab 1 gezählt werden.</summary>
	public class ComListe<T> : IEnumerable<T>, IEnumerable
	{
		internal readonly List<T> Liste = new List<T>();

		public int Count
		{
			get { return Liste.Count; }
		}

		/// <summary>Eintrag Nummer 'index', ab 1 gezählt.</summary>
		public T this[int index]
		{
			get { return Liste[index - 1]; }
		}

		public IEnumerator<T> GetEnumerator()
		{
			return Liste.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return Liste.GetEnumerator();
		}
	}

	/// <summary>Die Berichts-Engine: öffnet Berichtsdateien.</summary>
	public class Application
	{
		/// <summary>Öffnet einen Bericht; die Datei muss es geben.</summary>
		public Report OpenReport(string filePath, object openMethod)
		{
			if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
				throw new FileNotFoundException("Berichtsdatei nicht gefunden.", filePath);
			ReportClass r = new ReportClass();
			r.Oeffnen(filePath);
			return r;
		}
	}

	public class ApplicationClass : Application
	{
	}

	public interface IReport
	{
		Database Database { get; }
		ParameterFieldDefinitions ParameterFields { get; }
		Sections Sections { get; }
	}

	/// <summary>Ein geöffneter Bericht.</summary>
	public class Report : IReport
	{
		internal readonly BerichtInhalt Inhalt = new BerichtInhalt();
		private readonly Database database = new Database();
		private readonly ParameterFieldDefinitions parameterFields = new ParameterFieldDefinitions();
		private readonly GroupNameFieldDefinitions groupNameFields = new GroupNameFieldDefinitions();
		private readonly Sections sections = new Sections();
		private readonly ExportOptions exportOptions = new ExportOptions();
		private readonly PrintingStatus printingStatus;
		private string subreportName;

		public Report()
		{
			printingStatus = new PrintingStatus(this);
		}

		internal void Oeffnen(string datei)
		{
			Inhalt.Datei = datei;
			database.Tables.Liste.Clear();
			database.Tables.Liste.Add(new DatabaseTable(Path.GetFileNameWithoutExtension(datei)));
		}

		public Database Database { get { return database; } }
		public ParameterFieldDefinitions ParameterFields { get { return parameterFields; } }
		public GroupNameFieldDefinitions GroupNameFields { get { return groupNameFields; } }
		public Sections Sections { get { return sections; } }
		public ExportOptions ExportOptions { get { return exportOptions; } }
		public PrintingStatus PrintingStatus { get { return printingStatus; } }

		public string ReportTitle { get; set; } = "";
		public string KeywordsInReport { get; set; } = "";

		public string PrinterName { get; private set; } = "";
		public string DriverName { get; private set; } = "";
		public string PortName { get; private set; } = "";
		public CRPrinterDuplexType PrinterDuplex { get; set; }
		public CRPaperOrientation PaperOrientation { get; set; } = CRPaperOrientation.crPortrait;
		public CRPaperSize PaperSize { get; set; } = CRPaperSize.crPaperA4;
		public CRPaperSource PaperSource { get; set; } = CRPaperSource.crPRBinAuto;

		/// <summary>Ränder in Twips.</summary>
		public int TopMargin { get; set; } = 1440;
		public int LeftMargin { get; set; } = 1440;
		public int RightMargin { get; set; } = 1440;
		public int BottomMargin { get; set; } = 1440;

		/// <summary>Der Bericht hält keine gespeicherten Daten: er zeigt nur die übergebenen.</summary>
		public bool HasSavedData
		{
			get { return false; }
		}

		public void DiscardSavedData()
		{
		}

		public void SelectPrinter(string driverName, string printerName, string portName)
		{
			DriverName = driverName ?? "";
			PrinterName = printerName ?? "";
			PortName = portName ?? "";
		}

		/// <summary>Unterbericht mit diesem Namen (wird beim ersten Aufruf angelegt).</summary>
		internal Report Unterbericht(string name)
		{
			foreach (Section s in sections)
				foreach (object o in s.ReportObjects)
				{
					SubreportObject so = o as SubreportObject;
					if (so != null && string.Equals(so.SubreportName, name, StringComparison.OrdinalIgnoreCase))
						return so.OpenSubreport();
				}
			return null;
		}

		internal BerichtInhalt AktuellerInhalt()
		{
			Inhalt.Titel = ReportTitle ?? "";
			Inhalt.Tabellen.Clear();
			foreach (DatabaseTable t in database.Tables)
				if (t.Daten != null)
					Inhalt.Tabellen.Add(t.Daten);
			Inhalt.Parameter.Clear();
			foreach (ParameterFieldDefinition p in parameterFields)
				if (p.Werte.Count > 0)
					Inhalt.SetzeParameter(p.Name, p.Werte.ToString());
			Inhalt.Unterberichte.Clear();
			foreach (Section s in sections)
				foreach (object o in s.ReportObjects)
				{
					SubreportObject so = o as SubreportObject;
					if (so != null)
						Inhalt.Unterberichte.Add(so.OpenSubreport().AktuellerInhalt());
				}
			return Inhalt;
		}

		/// <summary>Setzt das Exportformat (die Optionen des Formats werden nicht gebraucht).</summary>
		public void SetExportType(CRExportFormatType formatType, object options)
		{
			exportOptions.FormatType = formatType;
		}

		/// <summary>Exportiert nach ExportOptions (Ziel: Datei); promptUser wird nicht beachtet.</summary>
		public void Export(bool promptUser)
		{
			if (exportOptions.DestinationType != CRExportDestinationType.crEDTDiskFile)
				throw new InvalidOperationException("Nur der Export in eine Datei wird unterstützt.");
			BerichtExport.Schreibe(AktuellerInhalt(), exportOptions.Format(), exportOptions.DiskFileName);
		}

		/// <summary>Druckt auf dem gewählten Drucker; promptUser wird nicht beachtet.</summary>
		public void PrintOut(bool promptUser, object numberOfCopy, object collated, object startPageN, object stopPageN)
		{
			PrintOutEx(promptUser, numberOfCopy, collated, startPageN, stopPageN, null);
		}

		/// <summary>Druckt; mit Dateiname in die Datei statt auf das Papier.</summary>
		public void PrintOutEx(bool promptUser, object numberOfCopy, object collated, object startPageN, object stopPageN, object printFileName)
		{
			PrinterSettings ps = new PrinterSettings();
			if (!string.IsNullOrEmpty(PrinterName))
				ps.PrinterName = PrinterName;
			string datei = printFileName as string;
			if (!string.IsNullOrEmpty(datei))
			{
				ps.PrintToFile = true;
				ps.PrintFileName = datei;
			}
			if (PrinterDuplex != CRPrinterDuplexType.crPRDPDefault)
				ps.Duplex = (Duplex)PrinterDuplex;
			new BerichtSeiten(AktuellerInhalt()).Drucke(ps, "Bericht - " + Path.GetFileName(Inhalt.Datei),
				Zahl(numberOfCopy, 1), numberOfCopy == null || collated == null || Convert.ToBoolean(collated), Zahl(startPageN, 1), Zahl(stopPageN, 0));
		}

		private static int Zahl(object o, int vorgabe)
		{
			if (o == null || o == Type.Missing || o is DBNull)
				return vorgabe;
			return Convert.ToInt32(o);
		}

		/// <summary>Seitenzahl der Ansicht (A4).</summary>
		internal int Seitenzahl()
		{
			return new BerichtSeiten(AktuellerInhalt()).SeitenzahlA4();
		}

		internal string SubreportName
		{
			get { return subreportName; }
			set { subreportName = value; }
		}
	}

	public class ReportClass : Report
	{
	}

	/// <summary>Stand der Seitenaufbereitung.</summary>
	public class PrintingStatus
	{
		private readonly Report bericht;

		internal PrintingStatus(Report bericht)
		{
			this.bericht = bericht;
		}

		public int NumberOfPages
		{
			get { return bericht.Seitenzahl(); }
		}
	}

	/// <summary>Optionen des Exports.</summary>
	public class ExportOptions
	{
		public CRExportFormatType FormatType { get; set; }
		public CRExportDestinationType DestinationType { get; set; }
		public string DiskFileName { get; set; }
		public bool PDFExportAllPages { get; set; }
		public bool ExcelExportAllPages { get; set; }
		public bool ExcelShowGridlines { get; set; }
		public bool ExcelUseConstantColumnWidth { get; set; }

		internal ExportFormatType Format()
		{
			switch (FormatType)
			{
				case CRExportFormatType.crEFTPortableDocFormat: return ExportFormatType.PortableDocFormat;
				case CRExportFormatType.crEFTExcelDataOnly: return ExportFormatType.Excel;
				case CRExportFormatType.crEFTRichText: return ExportFormatType.RichText;
				case CRExportFormatType.crEFTWordForWindows: return ExportFormatType.WordForWindows;
				case CRExportFormatType.crEFTCommaSeparatedValues: return ExportFormatType.CharacterSeparatedValues;
				case CRExportFormatType.crEFTTabSeparatedText: return ExportFormatType.TabSeperatedText;
				case CRExportFormatType.crEFTHTML40: return ExportFormatType.HTML40;
				case CRExportFormatType.crEFTXML: return ExportFormatType.Xml;
				case CRExportFormatType.crEFTCrystalReport: return ExportFormatType.CrystalReport;
				default: return ExportFormatType.Text;
			}
		}
	}

	/// <summary>Die Tabellen eines Berichts.</summary>
	public class Database
	{
		private readonly DatabaseTables tables = new DatabaseTables();

		public DatabaseTables Tables
		{
			get { return tables; }
		}
	}

	public class DatabaseTables : ComListe<DatabaseTable>
	{
	}

	public interface IFieldDefinition
	{
		string Name { get; }
	}

	/// <summary>Feld einer Tabelle, wie es die Feldliste der Tabelle aufzählt.</summary>
	public interface FieldDefinition : IFieldDefinition
	{
	}

	/// <summary>Feld einer Tabelle; der Name in der Form {Tabelle.Feld}.</summary>
	public class DatabaseFieldDefinition : FieldDefinition
	{
		internal DatabaseFieldDefinition(string name)
		{
			Name = name;
		}

		public string Name { get; private set; }
	}

	public class DatabaseFieldDefinitions : ComListe<IFieldDefinition>
	{
	}

	/// <summary>Verbindungseigenschaften einer Tabelle.</summary>
	public class ConnectionProperties
	{
		private readonly List<KeyValuePair<string, object>> liste = new List<KeyValuePair<string, object>>();

		/// <summary>Namen der Eigenschaften (string[]).</summary>
		public object NameIDs
		{
			get { return liste.ConvertAll(p => p.Key).ToArray(); }
		}

		public int Count
		{
			get { return liste.Count; }
		}

		public void Add(string name, object wert)
		{
			Delete(name);
			liste.Add(new KeyValuePair<string, object>(name, wert));
		}

		public void Delete(object name)
		{
			liste.RemoveAll(p => string.Equals(p.Key, Convert.ToString(name), StringComparison.OrdinalIgnoreCase));
		}
	}

	public interface IDatabaseTable
	{
		string Name { get; }
		DatabaseFieldDefinitions Fields { get; }
	}

	/// <summary>Tabelle eines Berichts; nimmt ADO-Recordsets und DataTables.</summary>
	public class DatabaseTable : IDatabaseTable
	{
		private readonly ConnectionProperties connectionProperties = new ConnectionProperties();
		private readonly ComListe<string> qualifiers = new ComListe<string>();
		internal DataTable Daten;

		internal DatabaseTable(string name)
		{
			Name = name ?? "";
			Location = Name;
			SubLocation = "";
			ConnectBufferString = "";
		}

		public string Name { get; private set; }
		public string Location { get; set; }
		public string SubLocation { get; set; }
		public string ConnectBufferString { get; private set; }

		/// <summary>Treiber der Tabelle: beim Ersatz der für ADO-Daten.</summary>
		public string DllName
		{
			get { return "crdb_adoplus.dll"; }
		}

		public ComListe<string> Qualifiers
		{
			get { return qualifiers; }
		}

		public ConnectionProperties ConnectionProperties
		{
			get { return connectionProperties; }
		}

		public DatabaseFieldDefinitions Fields
		{
			get
			{
				DatabaseFieldDefinitions felder = new DatabaseFieldDefinitions();
				if (Daten != null)
					foreach (DataColumn c in Daten.Columns)
						felder.Liste.Add(new DatabaseFieldDefinition("{" + Name + "." + c.ColumnName + "}"));
				return felder;
			}
		}

		public void SetLogOnInfo(string serverName, object databaseName, object userId, object password)
		{
			connectionProperties.Add("Server", serverName);
			connectionProperties.Add("Database", databaseName);
			connectionProperties.Add("User ID", userId);
		}

		public void SetTableLocation(string location, string subLocation, string connectBufferString)
		{
			Location = location;
			SubLocation = subLocation;
			ConnectBufferString = connectBufferString ?? "";
		}

		/// <summary>Ob die Tabelle ihre Daten erreicht: beim Ersatz, ob Daten gebunden sind.</summary>
		public bool TestConnectivity()
		{
			return Daten != null;
		}

		/// <summary>Bindet Daten: ein ADODB-Recordset, eine DataTable oder ein DataSet.</summary>
		public void SetDataSource(object data, object dataTag = null, object tableNumber = null)
		{
			ADODB.RecordsetClass rs = data as ADODB.RecordsetClass;
			if (rs != null)
			{
				Daten = rs.AlsDataTable();
				return;
			}
			if (data is DataTable)
				Daten = (DataTable)data;
			else if (data is DataSet && ((DataSet)data).Tables.Count > 0)
				Daten = ((DataSet)data).Tables[0];
			else
				throw new ArgumentException("Datenquelle nicht unterstützt: " + (data == null ? "null" : data.GetType().Name));
		}
	}

	public interface IReportObject
	{
		string Name { get; }
	}

	/// <summary>Objekt im Layout eines Berichts.</summary>
	public class ReportObject : IReportObject
	{
		public string Name { get; set; } = "";
	}

	public class ReportObjects : ComListe<object>
	{
	}

	public interface ITextObject : IReportObject
	{
		string Text { get; set; }
	}

	public class TextObject : ReportObject, ITextObject
	{
		public string Text { get; set; } = "";
	}

	public interface ISubreportObject : IReportObject
	{
		string SubreportName { get; }
		Report OpenSubreport();
	}

	/// <summary>Unterbericht im Layout.</summary>
	public class SubreportObject : ReportObject, ISubreportObject
	{
		private Report bericht;

		public string SubreportName { get; set; } = "";

		public Report OpenSubreport()
		{
			if (bericht == null)
			{
				bericht = new ReportClass();
				bericht.SubreportName = SubreportName;
				bericht.ReportTitle = SubreportName;
				bericht.Database.Tables.Liste.Add(new DatabaseTable(SubreportName));
			}
			return bericht;
		}
	}

	public interface ISection
	{
		string Name { get; }
		ReportObjects ReportObjects { get; }
	}

	/// <summary>Bereich des Layouts.</summary>
	public class Section : ISection
	{
		private readonly ReportObjects reportObjects = new ReportObjects();

		public string Name { get; set; } = "";

		public ReportObjects ReportObjects
		{
			get { return reportObjects; }
		}
	}

	public class Sections : ComListe<Section>
	{
	}

	/// <summary>Gruppenname-Feld.</summary>
	public class GroupNameFieldDefinition
	{
		public string Name { get; set; } = "";
		public string GroupNameFieldName { get; set; } = "";
	}

	public class GroupNameFieldDefinitions : ComListe<GroupNameFieldDefinition>
	{
	}

	public interface IParameterFieldDefinition
	{
		string Name { get; }
	}

	/// <summary>Parameterfeld des Berichts.</summary>
	public class ParameterFieldDefinition : IParameterFieldDefinition
	{
		internal readonly ParameterValues Werte = new ParameterValues();
		internal readonly List<object> Vorgaben = new List<object>();

		public string Name { get; set; } = "";
		public string ParameterFieldName { get { return Name; } }
		public string ReportName { get; set; } = "";
		public CRFieldValueType ValueType { get; set; } = CRFieldValueType.crStringField;
		public CRDiscreteOrRangeKind DiscreteOrRangeKind { get; set; }
		public bool EnableMultipleValues { get; set; }

		/// <summary>Wie oft der Bericht den Parameter verwendet.</summary>
		public int UseCount { get; set; }
		public object MinimumValue { get; set; }
		public object MaximumValue { get; set; }

		public bool IsCurrentValueSet
		{
			get { return Werte.Count > 0; }
		}

		public int NumberOfCurrentValues
		{
			get { return Werte.Count; }
		}

		public int NumberOfDefaultValues
		{
			get { return Vorgaben.Count; }
		}

		/// <summary>Aktueller Wert Nummer n (ab 1).</summary>
		public object GetNthCurrentValue(int n)
		{
			ParameterValue v = Werte[n - 1];
			return v is ParameterDiscreteValue ? ((ParameterDiscreteValue)v).Value : v;
		}

		/// <summary>Vorgabewert Nummer n (ab 1).</summary>
		public object GetNthDefaultValue(int n)
		{
			return Vorgaben[n - 1];
		}

		public void ClearCurrentValueAndRange()
		{
			Werte.Clear();
		}

		public void SetCurrentValue(object wert, object typ = null)
		{
			Werte.Clear();
			Werte.AddValue(wert);
		}

		public void AddCurrentValue(object wert)
		{
			if (!EnableMultipleValues)
				Werte.Clear();
			Werte.AddValue(wert);
		}

		public void AddCurrentRange(object start, object ende, CRRangeInfo info)
		{
			if (!EnableMultipleValues)
				Werte.Clear();
			Werte.AddRange(start, ende,
				(info & CRRangeInfo.crRangeNoLowerBound) != 0 ? RangeBoundType.NoBound : (info & CRRangeInfo.crRangeIncludeLowerBound) != 0 ? RangeBoundType.BoundInclusive : RangeBoundType.BoundExclusive,
				(info & CRRangeInfo.crRangeNoUpperBound) != 0 ? RangeBoundType.NoBound : (info & CRRangeInfo.crRangeIncludeUpperBound) != 0 ? RangeBoundType.BoundInclusive : RangeBoundType.BoundExclusive);
		}
	}

	public class ParameterFieldDefinitionClass : ParameterFieldDefinition
	{
	}

	public class ParameterFieldDefinitions : ComListe<ParameterFieldDefinition>
	{
	}
}
