// Stand-in for CrystalDecisions.CrystalReports.Engine, the Crystal Reports .NET engine (a report renderer no
// registry serves). It is not rebuilt: a ReportDocument remembers the report file it was loaded from, takes
// the data tables, parameters and print options the program hands it, and does the plain part of the work:
// it exports the handed data to the file and format asked for, prints it as text pages and lists it in a
// viewer. The renderer's own layout file is not read, so the report's layout objects, sections and parameter
// definitions stay empty; one table that takes ADO.NET data stands for the report's data.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using CrystalDecisions.ReportAppServer.ReportDefModel;
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.Engine
{
	/// <summary>Fehler der Berichts-Engine.</summary>
	public class EngineException : Exception
	{
		public EngineException(string meldung) : base(meldung)
		{
		}

		public EngineException(string meldung, Exception inner) : base(meldung, inner)
		{
		}
	}

	/// <summary>Fehler beim Laden oder Speichern eines Berichts.</summary>
	public class LoadSaveReportException : EngineException
	{
		public LoadSaveReportException(string meldung) : base(meldung)
		{
		}
	}

	/// <summary>
	/// Ein Bericht: Berichtsdatei, übergebene Daten und Parameter, Druckoptionen.
	/// </summary>
	public class ReportDocument : IDisposable, IReportSource
	{
		internal readonly BerichtInhalt Inhalt = new BerichtInhalt();
		private readonly Database database;
		private readonly DataDefinition dataDefinition = new DataDefinition();
		private readonly ReportDefinition reportDefinition = new ReportDefinition();
		private readonly PrintOptions printOptions = new PrintOptions();
		private readonly SummaryInfo summaryInfo = new SummaryInfo();
		private readonly ParameterFields parameterFields = new ParameterFields();
		private readonly List<ReportDocument> subreports = new List<ReportDocument>();
		private FormatEngine formatEngine;
		private string fileName = "";
		private string name = "";
		private bool loaded;

		public ReportDocument()
		{
			database = new Database(this);
		}

		/// <summary>Lädt einen Bericht aus der Datei; es muss sie geben.</summary>
		public virtual void Load(string filename)
		{
			if (string.IsNullOrEmpty(filename) || !File.Exists(filename))
				throw new LoadSaveReportException("Berichtsdatei nicht gefunden: " + filename);
			fileName = filename;
			name = Path.GetFileName(filename);
			Inhalt.Datei = filename;
			database.Tables.Clear();
			database.Tables.Add(new Table(Path.GetFileNameWithoutExtension(filename)));
			loaded = true;
		}

		public bool IsLoaded
		{
			get { return loaded; }
		}

		public string FileName
		{
			get { return fileName; }
			set { fileName = value; }
		}

		/// <summary>Name des Berichts (bei Unterberichten der Unterberichtsname).</summary>
		public string Name
		{
			get { return name; }
		}

		public Database Database
		{
			get { return database; }
		}

		public DataDefinition DataDefinition
		{
			get { return dataDefinition; }
		}

		public ReportDefinition ReportDefinition
		{
			get { return reportDefinition; }
		}

		public PrintOptions PrintOptions
		{
			get { return printOptions; }
		}

		public SummaryInfo SummaryInfo
		{
			get { return summaryInfo; }
		}

		public ParameterFields ParameterFields
		{
			get { return parameterFields; }
		}

		/// <summary>Unterberichte, die über OpenSubreport geöffnet wurden.</summary>
		public IList<ReportDocument> Subreports
		{
			get { return subreports; }
		}

		/// <summary>Seitenaufbau für Druck und Ansicht.</summary>
		public FormatEngine FormatEngine
		{
			get
			{
				if (formatEngine == null)
					formatEngine = new FormatEngine(this);
				return formatEngine;
			}
		}

		/// <summary>Der Bericht hält keine gespeicherten Daten: er zeigt nur die übergebenen.</summary>
		public bool HasSavedData
		{
			get { return false; }
		}

		public void DiscardSavedData()
		{
		}

		/// <summary>Protokoll der Engine: der Stand-in protokolliert nichts.</summary>
		public static void EnableEventLog(EventLogLevel level)
		{
		}

		/// <summary>Unterbericht mit diesem Namen (wird beim ersten Aufruf angelegt).</summary>
		public ReportDocument OpenSubreport(string subreportName)
		{
			foreach (ReportDocument s in subreports)
				if (string.Equals(s.name, subreportName, StringComparison.OrdinalIgnoreCase))
					return s;
			ReportDocument sub = new ReportDocument();
			sub.name = subreportName ?? "";
			sub.fileName = fileName;
			sub.loaded = true;
			sub.Inhalt.Titel = subreportName ?? "";
			sub.database.Tables.Add(new Table(subreportName ?? ""));
			subreports.Add(sub);
			Inhalt.Unterberichte.Add(sub.Inhalt);
			return sub;
		}

		/// <summary>
		/// Übernimmt die Daten: ein DataSet ersetzt die Tabellen des Berichts durch seine Tabellen, eine DataTable
		/// oder ein DataView bindet die erste Tabelle.
		/// </summary>
		public void SetDataSource(object dataSource)
		{
			DataSet ds = dataSource as DataSet;
			if (ds != null)
			{
				database.Tables.Clear();
				foreach (DataTable dt in ds.Tables)
				{
					Table t = new Table(dt.TableName);
					database.Tables.Add(t);
					t.SetDataSource(dt);
				}
				return;
			}
			DataTable tabelle = Tabelle(dataSource);
			if (tabelle == null)
				throw new EngineException("Datenquelle nicht unterstützt: " + (dataSource == null ? "null" : dataSource.GetType().Name));
			if (database.Tables.Count == 0)
				database.Tables.Add(new Table(tabelle.TableName));
			database.Tables[0].SetDataSource(tabelle);
		}

		internal static DataTable Tabelle(object dataSource)
		{
			if (dataSource is DataTable)
				return (DataTable)dataSource;
			if (dataSource is DataView)
				return ((DataView)dataSource).ToTable();
			if (dataSource is DataSet && ((DataSet)dataSource).Tables.Count > 0)
				return ((DataSet)dataSource).Tables[0];
			return null;
		}

		/// <summary>Setzt den Wert eines Parameters nach Namen.</summary>
		public void SetParameterValue(string name, object wert)
		{
			ParameterField feld = parameterFields[name];
			if (feld == null)
			{
				feld = new ParameterField();
				feld.Name = name;
				parameterFields.Add(feld);
			}
			feld.CurrentValues.Clear();
			ParameterValues liste = wert as ParameterValues;
			if (liste != null)
				feld.CurrentValues.AddRange(liste);
			else
				feld.CurrentValues.AddValue(wert);
			Inhalt.SetzeParameter(name, feld.CurrentValues.ToString());
		}

		/// <summary>Setzt den Wert eines Parameters eines Unterberichts.</summary>
		public void SetParameterValue(string name, object wert, string subreport)
		{
			OpenSubreport(subreport).SetParameterValue(name, wert);
		}

		/// <summary>Setzt den Wert des Parameters mit dieser Nummer (aus DataDefinition.ParameterFields).</summary>
		public void SetParameterValue(int index, object wert)
		{
			ParameterFieldDefinition def = dataDefinition.ParameterFields[index];
			def.CurrentValues.Clear();
			ParameterValues liste = wert as ParameterValues;
			if (liste != null)
				def.CurrentValues.AddRange(liste);
			else
				def.CurrentValues.AddValue(wert);
			SetParameterValue(def.Name, def.CurrentValues);
		}

		public void SetDatabaseLogon(string user, string password)
		{
			foreach (Table t in database.Tables)
			{
				t.LogOnInfo.ConnectionInfo.UserID = user;
				t.LogOnInfo.ConnectionInfo.Password = password;
			}
		}

		private void InhaltAuffrischen()
		{
			if (!string.IsNullOrEmpty(summaryInfo.ReportTitle))
				Inhalt.Titel = summaryInfo.ReportTitle;
			Inhalt.Tabellen.Clear();
			foreach (Table t in database.Tables)
				if (t.Daten != null)
					Inhalt.Tabellen.Add(t.Daten);
			foreach (ReportDocument s in subreports)
				s.InhaltAuffrischen();
		}

		internal BerichtInhalt AktuellerInhalt()
		{
			InhaltAuffrischen();
			return Inhalt;
		}

		/// <summary>Exportiert die übergebenen Daten in eine Datei des Formats.</summary>
		public void ExportToDisk(ExportFormatType formatType, string fileName)
		{
			BerichtExport.Schreibe(AktuellerInhalt(), formatType, fileName);
		}

		/// <summary>Exportiert die übergebenen Daten in einen Datenstrom.</summary>
		public Stream ExportToStream(ExportFormatType formatType)
		{
			MemoryStream ms = new MemoryStream();
			BerichtExport.Schreibe(AktuellerInhalt(), formatType, ms);
			ms.Position = 0;
			return ms;
		}

		/// <summary>Exportiert nach den Optionen (Ziel: Datei).</summary>
		public void Export(ExportOptions options)
		{
			if (options == null)
				throw new ArgumentNullException("options");
			DiskFileDestinationOptions ziel = options.ExportDestinationOptions as DiskFileDestinationOptions;
			if (options.ExportDestinationType != ExportDestinationType.DiskFile || ziel == null)
				throw new EngineException("Nur der Export in eine Datei wird unterstützt.");
			ExportToDisk(options.ExportFormatType, ziel.DiskFileName);
		}

		/// <summary>Druckt die Seiten von..bis (0, 0: alle) auf dem Drucker der Druckoptionen.</summary>
		public void PrintToPrinter(int nCopies, bool collated, int startPageN, int endPageN)
		{
			PrinterSettings ps = new PrinterSettings();
			if (!string.IsNullOrEmpty(printOptions.PrinterName))
				ps.PrinterName = printOptions.PrinterName;
			new BerichtSeiten(AktuellerInhalt()).Drucke(ps, FormatEngine.DokumentName(), nCopies, collated, startPageN, endPageN);
		}

		private int useCount;

		/// <summary>Zählt eine Verwendung mehr; gibt die neue Zahl zurück.</summary>
		public int IncUseCount()
		{
			return ++useCount;
		}

		/// <summary>Zählt eine Verwendung weniger; bei 0 wird der Bericht geschlossen.</summary>
		public int DecUseCount()
		{
			if (useCount > 0)
				useCount--;
			if (useCount == 0)
				Close();
			return useCount;
		}

		/// <summary>Speichert den Bericht unter neuem Namen (Kopie der geladenen Berichtsdatei).</summary>
		public void SaveAs(string filename)
		{
			if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
				throw new LoadSaveReportException("Kein geladener Bericht zum Speichern.");
			if (!string.Equals(Path.GetFullPath(fileName), Path.GetFullPath(filename), StringComparison.OrdinalIgnoreCase))
				File.Copy(fileName, filename, true);
		}

		public void Refresh()
		{
		}

		public void Close()
		{
			loaded = false;
		}

		public void Dispose()
		{
			Close();
		}

		/// <summary>Zeilen je Seite des Seitenstroms (A4, 1 Zoll Rand, 6 Zeilen je Zoll).</summary>
		internal const int ZeilenJeSeite = 58;

		int IReportSource.GetLastPageNumber(PageRequestContext request)
		{
			return new BerichtSeiten(AktuellerInhalt()).Seitenzahl(ZeilenJeSeite);
		}

		Stream IReportSource.GetPage(PageRequestContext request)
		{
			List<string> zeilen = new BerichtSeiten(AktuellerInhalt()).ZeilenDerSeite(request == null ? 1 : request.PageNumber, ZeilenJeSeite);
			MemoryStream ms = new MemoryStream();
			StreamWriter w = new StreamWriter(ms, new System.Text.UTF8Encoding(false));
			foreach (string z in zeilen)
				w.WriteLine(z);
			w.Flush();
			ms.Position = 0;
			return ms;
		}

		string IReportSource.GetReportUri()
		{
			return string.IsNullOrEmpty(fileName) ? null : new Uri(Path.GetFullPath(fileName)).AbsoluteUri;
		}
	}

	/// <summary>Typisierter Bericht (vom Designer erzeugt).</summary>
	public class ReportClass : ReportDocument
	{
		/// <summary>Name der Berichtsdatei, aus der Load ohne Argument lädt.</summary>
		public virtual string ResourceName { get; set; }
	}

	/// <summary>Titel und Schlüsselwörter eines Berichts.</summary>
	public class SummaryInfo
	{
		public string ReportTitle { get; set; } = "";
		public string ReportSubject { get; set; } = "";
		public string ReportAuthor { get; set; } = "";
		public string ReportComments { get; set; } = "";
		public string KeywordsInReport { get; set; } = "";
	}

	/// <summary>Die Datenbank eines Berichts: seine Tabellen.</summary>
	public class Database
	{
		private readonly Tables tables = new Tables();

		internal Database(ReportDocument bericht)
		{
		}

		public Tables Tables
		{
			get { return tables; }
		}
	}

	/// <summary>Liste der Tabellen eines Berichts, nach Nummer oder Namen erreichbar.</summary>
	public class Tables : IEnumerable<Table>, IEnumerable
	{
		private readonly List<Table> liste = new List<Table>();

		public int Count
		{
			get { return liste.Count; }
		}

		public Table this[int index]
		{
			get { return liste[index]; }
		}

		public Table this[string name]
		{
			get
			{
				Table t = liste.Find(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));
				if (t == null)
					throw new EngineException("Tabelle nicht im Bericht: " + name);
				return t;
			}
		}

		internal void Add(Table t)
		{
			liste.Add(t);
		}

		internal void Clear()
		{
			liste.Clear();
		}

		public IEnumerator<Table> GetEnumerator()
		{
			return liste.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return liste.GetEnumerator();
		}
	}

	/// <summary>Feld einer Berichtstabelle.</summary>
	public class FieldDefinition
	{
		internal FieldDefinition(string name, FieldValueType typ)
		{
			Name = name;
			ValueType = typ;
		}

		public string Name { get; private set; }
		public FieldValueType ValueType { get; private set; }
	}

	/// <summary>
	/// Tabelle eines Berichts; nimmt ADO.NET-Daten (DataTable, DataSet, DataView).
	/// </summary>
	public class Table
	{
		private readonly TableLogOnInfo logOnInfo = new TableLogOnInfo();
		private string name;
		internal DataTable Daten;

		internal Table(string name)
		{
			this.name = name ?? "";
			logOnInfo.TableName = this.name;
			// Die Tabelle des Ersatzes nimmt ADO.NET-Daten; so steht es in ihren Verbindungsattributen.
			logOnInfo.ConnectionInfo.Attributes.Collection.Set("Database DLL", "crdb_adoplus.dll");
			logOnInfo.ConnectionInfo.Type = ConnectionInfoType.Ado;
		}

		public string Name
		{
			get { return name; }
		}

		public string Location
		{
			get { return name; }
			set { name = value ?? ""; }
		}

		public TableLogOnInfo LogOnInfo
		{
			get { return logOnInfo; }
		}

		/// <summary>Felder der gebundenen Daten.</summary>
		public DatabaseFieldDefinitions Fields
		{
			get
			{
				DatabaseFieldDefinitions felder = new DatabaseFieldDefinitions();
				if (Daten != null)
					foreach (DataColumn c in Daten.Columns)
						felder.Liste.Add(new FieldDefinition(c.ColumnName, Feldtyp(c.DataType)));
				return felder;
			}
		}

		internal static FieldValueType Feldtyp(Type t)
		{
			if (t == typeof(string) || t == typeof(char) || t == typeof(Guid))
				return FieldValueType.StringField;
			if (t == typeof(bool))
				return FieldValueType.BooleanField;
			if (t == typeof(DateTime))
				return FieldValueType.DateTimeField;
			if (t == typeof(TimeSpan))
				return FieldValueType.TimeField;
			if (t == typeof(decimal))
				return FieldValueType.CurrencyField;
			if (t.IsPrimitive)
				return FieldValueType.NumberField;
			return FieldValueType.UnknownField;
		}

		/// <summary>Ob die Tabelle ihre Daten erreicht: beim Ersatz, ob Daten gebunden sind.</summary>
		public bool TestConnectivity()
		{
			return Daten != null;
		}

		public void ApplyLogOnInfo(TableLogOnInfo info)
		{
			if (info == null || info == logOnInfo)
				return;
			logOnInfo.ConnectionInfo.ServerName = info.ConnectionInfo.ServerName;
			logOnInfo.ConnectionInfo.DatabaseName = info.ConnectionInfo.DatabaseName;
			logOnInfo.ConnectionInfo.UserID = info.ConnectionInfo.UserID;
			logOnInfo.ConnectionInfo.Password = info.ConnectionInfo.Password;
		}

		/// <summary>Bindet Daten an die Tabelle.</summary>
		public void SetDataSource(object dataSource)
		{
			DataTable dt = ReportDocument.Tabelle(dataSource);
			if (dt == null)
				throw new EngineException("Datenquelle nicht unterstützt: " + (dataSource == null ? "null" : dataSource.GetType().Name));
			Daten = dt;
		}
	}

	/// <summary>Daten-Definition: Parameter-, Formel- und Sortierfelder.</summary>
	public class DataDefinition
	{
		private readonly ParameterFieldDefinitions parameterFields = new ParameterFieldDefinitions();
		private readonly FormulaFieldDefinitions formulaFields = new FormulaFieldDefinitions();
		private readonly SortFields sortFields = new SortFields();

		public ParameterFieldDefinitions ParameterFields
		{
			get { return parameterFields; }
		}

		public FormulaFieldDefinitions FormulaFields
		{
			get { return formulaFields; }
		}

		public SortFields SortFields
		{
			get { return sortFields; }
		}
	}

	/// <summary>Einfache Liste, nach Nummer oder Namen erreichbar.</summary>
	public abstract class BenannteListe<T> : IEnumerable<T>, IEnumerable
	{
		internal readonly List<T> Liste = new List<T>();

		protected abstract string NameVon(T eintrag);

		public int Count
		{
			get { return Liste.Count; }
		}

		public T this[int index]
		{
			get { return Liste[index]; }
		}

		public T this[string name]
		{
			get
			{
				foreach (T e in Liste)
					if (string.Equals(NameVon(e), name, StringComparison.OrdinalIgnoreCase))
						return e;
				throw new EngineException("Nicht im Bericht: " + name);
			}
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

	/// <summary>Parameterfeld der Berichtsdefinition.</summary>
	public class ParameterFieldDefinition
	{
		public ParameterFieldDefinition()
		{
			CurrentValues = new ParameterValues();
			DefaultValues = new ParameterValues();
			Name = "";
			ReportName = "";
		}

		public string Name { get; set; }
		public string ParameterFieldName { get { return Name; } }
		public string FormulaName { get { return "{?" + Name + "}"; } }
		public string ReportName { get; set; }
		public string PromptText { get; set; }
		public ParameterValues CurrentValues { get; private set; }
		public ParameterValues DefaultValues { get; private set; }
		public bool HasCurrentValue { get { return CurrentValues.Count > 0; } }
		public ParameterFieldUsage ParameterFieldUsage { get; set; } = ParameterFieldUsage.InUse;
		public DiscreteOrRangeKind DiscreteOrRangeKind { get; set; }
		public ParameterValueKind ParameterValueKind { get; set; } = ParameterValueKind.StringParameter;
		public FieldValueType ValueType { get; set; } = FieldValueType.StringField;
		public bool EnableAllowMultipleValue { get; set; }
		public object MinimumValue { get; set; }
		public object MaximumValue { get; set; }

		public void ApplyCurrentValues(ParameterValues werte)
		{
			CurrentValues.Clear();
			CurrentValues.AddRange(werte);
		}

		public void ApplyDefaultValues(ParameterValues werte)
		{
			DefaultValues.Clear();
			DefaultValues.AddRange(werte);
		}
	}

	public class ParameterFieldDefinitions : BenannteListe<ParameterFieldDefinition>
	{
		protected override string NameVon(ParameterFieldDefinition e)
		{
			return e.Name;
		}
	}

	/// <summary>Formelfeld der Berichtsdefinition.</summary>
	public class FormulaFieldDefinition
	{
		public string Name { get; set; } = "";
		public string FormulaName { get { return "{@" + Name + "}"; } }
		public string Text { get; set; } = "";
	}

	public class FormulaFieldDefinitions : BenannteListe<FormulaFieldDefinition>
	{
		protected override string NameVon(FormulaFieldDefinition e)
		{
			return e.Name;
		}
	}

	/// <summary>Sortierfeld.</summary>
	/// <summary>Die Felder einer Tabelle, nach Nummer oder Name.</summary>
	public class DatabaseFieldDefinitions : BenannteListe<FieldDefinition>
	{
		protected override string NameVon(FieldDefinition e)
		{
			return e.Name;
		}
	}

	public class SortField
	{
		public FieldDefinition Field { get; set; }
		public SortDirection SortDirection { get; set; }
	}

	public class SortFields : BenannteListe<SortField>
	{
		protected override string NameVon(SortField e)
		{
			return e.Field == null ? "" : e.Field.Name;
		}
	}

	/// <summary>Layout-Definition: Bereiche und Objekte (beim Ersatz leer, das Layout wird nicht gelesen).</summary>
	public class ReportDefinition
	{
		private readonly ReportObjects reportObjects = new ReportObjects();
		private readonly Sections sections = new Sections();

		public ReportObjects ReportObjects
		{
			get { return reportObjects; }
		}

		public Sections Sections
		{
			get { return sections; }
		}
	}

	/// <summary>Formatierung eines Berichtsobjekts.</summary>
	public class ObjectFormat
	{
		public bool EnableSuppress { get; set; }
		public bool EnableCanGrow { get; set; }
		public bool EnableKeepTogether { get; set; }
		public bool EnableCloseAtPageBreak { get; set; }
		public Alignment HorizontalAlignment { get; set; }
	}

	/// <summary>Linienart.</summary>
	public enum LineStyle
	{
		NoLine,
		SingleLine,
		DoubleLine,
		DashLine,
		DotLine
	}

	/// <summary>Rahmen eines Berichtsobjekts.</summary>
	public class Border
	{
		public Color BackgroundColor { get; set; }
		public Color BorderColor { get; set; }
		public bool HasDropShadow { get; set; }
		public LineStyle LeftLineStyle { get; set; }
		public LineStyle RightLineStyle { get; set; }
		public LineStyle TopLineStyle { get; set; }
		public LineStyle BottomLineStyle { get; set; }
	}

	/// <summary>Objekt im Layout eines Berichts.</summary>
	public abstract class ReportObject
	{
		private readonly ObjectFormat objectFormat = new ObjectFormat();
		private readonly Border border = new Border();

		public string Name { get; set; } = "";
		public abstract ReportObjectKind Kind { get; }
		public int Left { get; set; }
		public int Top { get; set; }
		public int Width { get; set; }
		public int Height { get; set; }

		public ObjectFormat ObjectFormat
		{
			get { return objectFormat; }
		}

		public Border Border
		{
			get { return border; }
		}
	}

	public class ReportObjects : BenannteListe<ReportObject>
	{
		protected override string NameVon(ReportObject e)
		{
			return e.Name;
		}
	}

	/// <summary>Textobjekt.</summary>
	public class TextObject : ReportObject
	{
		public string Text { get; set; } = "";
		public Color Color { get; set; }
		public Font Font { get; private set; }

		public override ReportObjectKind Kind
		{
			get { return ReportObjectKind.TextObject; }
		}

		public void ApplyFont(Font font)
		{
			Font = font;
		}
	}

	/// <summary>Feldobjekt.</summary>
	public class FieldObject : ReportObject
	{
		public object DataSource { get; set; }
		public Color Color { get; set; }
		public Font Font { get; private set; }

		public override ReportObjectKind Kind
		{
			get { return ReportObjectKind.FieldObject; }
		}

		public void ApplyFont(Font font)
		{
			Font = font;
		}
	}

	/// <summary>Geometrie eines Zeichenobjekts in Twips.</summary>
	internal class Zeichengeometrie : ISCRBoxObject
	{
		public int Left { get; set; }
		public int Top { get; set; }
		public int Right { get; set; }
		public int Bottom { get; set; }
		public int Width { get { return Right - Left; } set { Right = Left + value; } }
		public int Height { get { return Bottom - Top; } set { Bottom = Top + value; } }
		public int CornerEllipseWidth { get; set; }
		public int CornerEllipseHeight { get; set; }
	}

	/// <summary>Linie oder Rahmen.</summary>
	public abstract class DrawingObject : ReportObject
	{
		internal readonly Zeichengeometrie Geometrie = new Zeichengeometrie();

		public Color LineColor { get; set; }
		public int LineThickness { get; set; }
		public LineStyle LineStyle { get; set; }

		/// <summary>Geometrie des Objekts (nicht öffentlich, die Formularpflege erreicht sie über Reflection).</summary>
		internal ISCRDrawingObject Zeichnung
		{
			get { return Geometrie; }
		}

		public int Right
		{
			get { return Geometrie.Right; }
			set { Geometrie.Right = value; }
		}

		public int Bottom
		{
			get { return Geometrie.Bottom; }
			set { Geometrie.Bottom = value; }
		}
	}

	/// <summary>Linie.</summary>
	public class LineObject : DrawingObject
	{
		public override ReportObjectKind Kind
		{
			get { return ReportObjectKind.LineObject; }
		}
	}

	/// <summary>Rahmen.</summary>
	public class BoxObject : DrawingObject
	{
		public Color FillColor { get; set; }

		/// <summary>Rahmengeometrie (nicht öffentlich, die Formularpflege erreicht sie über Reflection).</summary>
		internal ISCRBoxObject Rahmen
		{
			get { return Geometrie; }
		}

		public override ReportObjectKind Kind
		{
			get { return ReportObjectKind.BoxObject; }
		}
	}

	/// <summary>Unterbericht im Layout.</summary>
	public class SubreportObject : ReportObject
	{
		private readonly ReportDocument bericht;

		internal SubreportObject(ReportDocument bericht, string subreportName)
		{
			this.bericht = bericht;
			SubreportName = subreportName;
			Name = subreportName;
		}

		public string SubreportName { get; private set; }

		public override ReportObjectKind Kind
		{
			get { return ReportObjectKind.SubreportObject; }
		}

		public ReportDocument OpenSubreport(string subreportName)
		{
			return bericht.OpenSubreport(subreportName);
		}
	}

	/// <summary>Bereich des Layouts.</summary>
	public class Section
	{
		private readonly ReportObjects reportObjects = new ReportObjects();

		public string Name { get; set; } = "";

		public ReportObjects ReportObjects
		{
			get { return reportObjects; }
		}
	}

	public class Sections : BenannteListe<Section>
	{
		protected override string NameVon(Section e)
		{
			return e.Name;
		}
	}

	/// <summary>
	/// Druckoptionen eines Berichts. Papiergröße in den Werten von System.Drawing.Printing.PaperKind.
	/// </summary>
	public class PrintOptions
	{
		private PageMargins pageMargins = new PageMargins(1440, 1440, 1440, 1440);

		public string PrinterName { get; set; } = "";
		public PrinterDuplex PrinterDuplex { get; set; } = PrinterDuplex.UseDefault;
		public PaperOrientation PaperOrientation { get; set; } = PaperOrientation.Portrait;
		public PaperKind PaperSize { get; set; } = PaperKind.A4;
		public CrystalDecisions.Shared.PaperSource PaperSource { get; set; } = CrystalDecisions.Shared.PaperSource.Auto;

		private bool keinDrucker;

		/// <summary>Kein Drucker zugeordnet (gesetzt, oder ohne Druckernamen).</summary>
		public bool NoPrinter
		{
			get { return keinDrucker || string.IsNullOrEmpty(PrinterName); }
			set { keinDrucker = value; }
		}

		public PageMargins PageMargins
		{
			get { return pageMargins; }
		}

		public void ApplyPageMargins(PageMargins margins)
		{
			pageMargins = margins;
		}

		/// <summary>Breite des Inhalts in Twips (Papierbreite ohne Ränder).</summary>
		public int PageContentWidth
		{
			get { return PapierTwips(true) - pageMargins.leftMargin - pageMargins.rightMargin; }
		}

		/// <summary>Höhe des Inhalts in Twips (Papierhöhe ohne Ränder).</summary>
		public int PageContentHeight
		{
			get { return PapierTwips(false) - pageMargins.topMargin - pageMargins.bottomMargin; }
		}

		private int PapierTwips(bool breite)
		{
			// A4: 210 x 297 mm, Letter: 8,5 x 11 Zoll; 1440 Twips je Zoll.
			int b = PaperSize == PaperKind.Letter ? 12240 : 11906;
			int h = PaperSize == PaperKind.Letter ? 15840 : 16838;
			if (PaperOrientation == PaperOrientation.Landscape)
			{
				int t = b;
				b = h;
				h = t;
			}
			return breite ? b : h;
		}

		/// <summary>Überträgt die Optionen auf die Druckeinstellungen von System.Drawing.Printing.</summary>
		public void CopyTo(PrinterSettings printerSettings, PageSettings pageSettings)
		{
			if (printerSettings != null)
			{
				if (!string.IsNullOrEmpty(PrinterName))
					printerSettings.PrinterName = PrinterName;
				if (PrinterDuplex != PrinterDuplex.UseDefault && PrinterDuplex != PrinterDuplex.Default)
					printerSettings.Duplex = (Duplex)PrinterDuplex;
			}
			if (pageSettings != null)
			{
				pageSettings.Landscape = PaperOrientation == PaperOrientation.Landscape;
				// Twips in 1/100 Zoll.
				pageSettings.Margins = new Margins(pageMargins.leftMargin * 100 / 1440, pageMargins.rightMargin * 100 / 1440,
					pageMargins.topMargin * 100 / 1440, pageMargins.bottomMargin * 100 / 1440);
				foreach (System.Drawing.Printing.PaperSize ps in pageSettings.PrinterSettings.PaperSizes)
				{
					if (ps.Kind == PaperSize)
					{
						pageSettings.PaperSize = ps;
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Seitenaufbau eines Berichts für Druck und Ansicht: die übergebenen Daten als Textseiten.
	/// </summary>
	public class FormatEngine
	{
		private readonly ReportDocument m_rptSource;
		private int m_CurrentPrintingPage = 1;
		private int m_XPrintingOffset = 1;
		private BerichtSeiten seiten;

		internal FormatEngine(ReportDocument bericht)
		{
			m_rptSource = bericht;
		}

		public PrintOptions PrintOptions
		{
			get { return m_rptSource.PrintOptions; }
		}

		/// <summary>Quelle des Berichts.</summary>
		internal IReportSource ReportSource
		{
			get { return m_rptSource; }
		}

		internal string DokumentName()
		{
			string titel = m_rptSource.SummaryInfo.ReportTitle;
			if (!string.IsNullOrEmpty(titel))
				return "Bericht - " + titel;
			return string.IsNullOrEmpty(m_rptSource.FileName) ? "Bericht" : "Bericht - " + Path.GetFileName(m_rptSource.FileName);
		}

		private BerichtSeiten Seiten()
		{
			seiten = new BerichtSeiten(m_rptSource.AktuellerInhalt());
			return seiten;
		}

		/// <summary>Nummer der letzten Seite (Seiten auf A4).</summary>
		public int GetLastPageNumber(PageRequestContext request)
		{
			return Seiten().SeitenzahlA4();
		}

		/// <summary>Zeichnet die aktuelle Seite beim Drucken und schaltet weiter.</summary>
		private void PrintPageEventHandler(object sender, PrintPageEventArgs e)
		{
			BerichtSeiten s = seiten ?? Seiten();
			int letzte = s.Seitenzahl(BerichtSeiten.ZeilenJeSeite(e.MarginBounds.Height));
			PrintDocument doc = sender as PrintDocument;
			if (doc != null && doc.PrinterSettings.ToPage > 0)
				letzte = Math.Min(letzte, doc.PrinterSettings.ToPage);
			s.Zeichne(e.Graphics, e.MarginBounds, m_CurrentPrintingPage);
			m_CurrentPrintingPage++;
			e.HasMorePages = m_CurrentPrintingPage <= letzte;
			if (!e.HasMorePages)
				m_CurrentPrintingPage = m_XPrintingOffset;
		}
	}
}
