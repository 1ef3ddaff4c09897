// Stand-in for CrystalDecisions.Shared, the shared types of the Crystal Reports .NET engine (a report renderer
// that no registry serves). Only the types and members the program's report code uses: export options,
// parameter values, log-on info, page margins and the enums the callers name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Printing;

namespace CrystalDecisions.Shared
{
	/// <summary>Ausgabeformate eines Exports.</summary>
	public enum ExportFormatType
	{
		NoFormat = 0,
		CrystalReport = 1,
		RichText = 2,
		WordForWindows = 3,
		Excel = 4,
		PortableDocFormat = 5,
		HTML32 = 6,
		HTML40 = 7,
		ExcelRecord = 8,
		EditableRTF = 9,
		Text = 10,
		CharacterSeparatedValues = 11,
		TabSeperatedText = 12,
		Xml = 13,
		ExcelWorkbook = 14
	}

	/// <summary>Ziele eines Exports.</summary>
	public enum EventLogLevel
	{
		LogNoEvents = 0,
		LogCQIErrors = 1,
		LogEngineErrors = 2,
		LogAllEvents = 3
	}

	public enum ExportDestinationType
	{
		NoDestination = 0,
		DiskFile = 1
	}

	/// <summary>Ausrichtung im Hochformat oder Querformat.</summary>
	public enum PaperOrientation
	{
		DefaultPaperOrientation = 0,
		Portrait = 1,
		Landscape = 2
	}

	/// <summary>Papierschacht des Druckers (Zahlenwert des Schachts, wie ihn der Treiber meldet).</summary>
	public enum PaperSource
	{
		/// <summary>Der Drucker wählt.</summary>
		Auto = 0
	}

	/// <summary>Art eines Berichtsobjekts.</summary>
	public enum ReportObjectKind
	{
		FieldObject,
		TextObject,
		LineObject,
		BoxObject,
		SubreportObject,
		PictureObject
	}

	/// <summary>Waagerechte Ausrichtung eines Textes.</summary>
	public enum Alignment
	{
		DefaultAlign,
		LeftAlign,
		HorizontalCenterAlign,
		RightAlign,
		Justified
	}

	/// <summary>Sortierrichtung eines Sortierfeldes.</summary>
	public enum SortDirection
	{
		AscendingOrder,
		DescendingOrder
	}

	/// <summary>Einzelwert oder Bereich eines Parameters.</summary>
	public enum DiscreteOrRangeKind
	{
		DiscreteValue,
		RangeValue,
		DiscreteAndRangeValue
	}

	/// <summary>Datentyp eines Parameters.</summary>
	public enum ParameterValueKind
	{
		NumberParameter,
		CurrencyParameter,
		BooleanParameter,
		DateParameter,
		StringParameter,
		DateTimeParameter,
		TimeParameter
	}

	/// <summary>Verwendung eines Parameterfeldes.</summary>
	public enum ParameterFieldUsage
	{
		NotInUse,
		InUse,
		ReportLinking
	}

	/// <summary>Datentyp eines Feldes.</summary>
	public enum FieldValueType
	{
		UnknownField,
		NumberField,
		CurrencyField,
		BooleanField,
		DateField,
		TimeField,
		StringField,
		DateTimeField
	}

	/// <summary>Art einer Bereichsgrenze.</summary>
	public enum RangeBoundType
	{
		NoBound,
		BoundExclusive,
		BoundInclusive
	}

	/// <summary>
	/// Duplexeinstellung der Druckoptionen; lässt sich in den Duplex-Wert von System.Drawing.Printing
	/// umwandeln und aus ihm bilden. Default und UseDefault: der Drucker entscheidet.
	/// </summary>
	public struct PrinterDuplex : IEquatable<PrinterDuplex>
	{
		private readonly int wert;

		private PrinterDuplex(int wert)
		{
			this.wert = wert;
		}

		public static readonly PrinterDuplex Default = new PrinterDuplex(0);
		public static readonly PrinterDuplex Simplex = new PrinterDuplex((int)Duplex.Simplex);
		public static readonly PrinterDuplex Vertical = new PrinterDuplex((int)Duplex.Vertical);
		public static readonly PrinterDuplex Horizontal = new PrinterDuplex((int)Duplex.Horizontal);
		public static readonly PrinterDuplex UseDefault = new PrinterDuplex(-1);

		public static implicit operator PrinterDuplex(Duplex d)
		{
			return d == Duplex.Default ? UseDefault : new PrinterDuplex((int)d);
		}

		public static explicit operator Duplex(PrinterDuplex d)
		{
			return d.wert <= 0 ? Duplex.Default : (Duplex)d.wert;
		}

		public static explicit operator int(PrinterDuplex d)
		{
			return d.wert;
		}

		public static bool operator ==(PrinterDuplex a, PrinterDuplex b)
		{
			return a.wert == b.wert;
		}

		public static bool operator !=(PrinterDuplex a, PrinterDuplex b)
		{
			return a.wert != b.wert;
		}

		public bool Equals(PrinterDuplex other)
		{
			return wert == other.wert;
		}

		public override bool Equals(object obj)
		{
			return obj is PrinterDuplex && Equals((PrinterDuplex)obj);
		}

		public override int GetHashCode()
		{
			return wert;
		}

		public override string ToString()
		{
			return wert <= 0 ? "Default" : ((Duplex)wert).ToString();
		}
	}

	/// <summary>Seitenränder in Twips (1/1440 Zoll).</summary>
	public struct PageMargins
	{
		public int leftMargin;
		public int topMargin;
		public int rightMargin;
		public int bottomMargin;

		public PageMargins(int leftMargin, int topMargin, int rightMargin, int bottomMargin)
		{
			this.leftMargin = leftMargin;
			this.topMargin = topMargin;
			this.rightMargin = rightMargin;
			this.bottomMargin = bottomMargin;
		}
	}

	/// <summary>Punkt in Twips.</summary>
	public struct TwipPoint
	{
		public int X;
		public int Y;

		public TwipPoint(int x, int y)
		{
			X = x;
			Y = y;
		}
	}

	/// <summary>Anfrage nach Seiten eines Berichts (welche Seite, ab wo).</summary>
	public class PageRequestContext
	{
		/// <summary>Gewünschte Seite, 1-basiert.</summary>
		public int PageNumber { get; set; } = 1;
	}

	/// <summary>Quelle eines Berichts: Datei, Seitenzahl, Seiten.</summary>
	public interface IReportSource
	{
		/// <summary>Adresse der Berichtsdatei (file:-URI) oder null.</summary>
		string GetReportUri();

		/// <summary>Nummer der letzten Seite.</summary>
		int GetLastPageNumber(PageRequestContext request);

		/// <summary>
		/// Die Seite request.PageNumber als Datenstrom: ihre Textzeilen (UTF-8, eine je Zeile), wie sie
		/// EPFPageObjectFactory.PageObjectFactory wieder einliest.
		/// </summary>
		System.IO.Stream GetPage(PageRequestContext request);
	}

	/// <summary>Eigenschaften einer Verbindung als Name/Wert-Liste.</summary>
	public class NameValuePairs : IEnumerable
	{
		private readonly List<KeyValuePair<string, object>> liste = new List<KeyValuePair<string, object>>();

		public int Count
		{
			get { return liste.Count; }
		}

		/// <summary>Wert zu einem Namen (ohne Beachtung der Groß-/Kleinschreibung) oder null.</summary>
		public object Lookup(string name)
		{
			foreach (KeyValuePair<string, object> p in liste)
				if (string.Equals(p.Key, name, StringComparison.OrdinalIgnoreCase))
					return p.Value;
			return null;
		}

		public void Set(string name, object wert)
		{
			for (int i = 0; i < liste.Count; i++)
			{
				if (string.Equals(liste[i].Key, name, StringComparison.OrdinalIgnoreCase))
				{
					liste[i] = new KeyValuePair<string, object>(name, wert);
					return;
				}
			}
			liste.Add(new KeyValuePair<string, object>(name, wert));
		}

		public IEnumerator GetEnumerator()
		{
			return liste.GetEnumerator();
		}
	}

	/// <summary>Attribute einer Datenbankverbindung.</summary>
	public class DbConnectionAttributes
	{
		private readonly NameValuePairs collection = new NameValuePairs();

		public NameValuePairs Collection
		{
			get { return collection; }
		}
	}

	/// <summary>Art der Datenverbindung einer Berichtstabelle.</summary>
	public enum ConnectionInfoType
	{
		Unknown,
		/// <summary>ADO.NET-Daten, die das Programm übergibt.</summary>
		Ado
	}

	/// <summary>Anmeldedaten einer Berichtstabelle.</summary>
	public class ConnectionInfo
	{
		private readonly DbConnectionAttributes attributes = new DbConnectionAttributes();

		public string ServerName { get; set; } = "";
		public string DatabaseName { get; set; } = "";
		public string UserID { get; set; } = "";
		public string Password { get; set; } = "";
		public bool IntegratedSecurity { get; set; }
		public ConnectionInfoType Type { get; set; }

		public DbConnectionAttributes Attributes
		{
			get { return attributes; }
		}
	}

	/// <summary>Anmeldung einer Berichtstabelle.</summary>
	public class TableLogOnInfo
	{
		public TableLogOnInfo()
		{
			ConnectionInfo = new ConnectionInfo();
			TableName = "";
			ReportName = "";
		}

		public ConnectionInfo ConnectionInfo { get; set; }
		public string TableName { get; set; }
		public string ReportName { get; set; }
	}

	/// <summary>Wert eines Parameters: Einzelwert oder Bereich.</summary>
	public abstract class ParameterValue
	{
		public abstract bool IsRange { get; }

		public virtual ParameterValue Clone()
		{
			return (ParameterValue)MemberwiseClone();
		}
	}

	/// <summary>Einzelwert eines Parameters.</summary>
	public class ParameterDiscreteValue : ParameterValue
	{
		public object Value { get; set; }

		public override bool IsRange
		{
			get { return false; }
		}

		public override string ToString()
		{
			return Value == null ? "" : Value.ToString();
		}
	}

	/// <summary>Wertebereich eines Parameters.</summary>
	public class ParameterRangeValue : ParameterValue
	{
		public object StartValue { get; set; }
		public object EndValue { get; set; }
		public RangeBoundType LowerBoundType { get; set; } = RangeBoundType.BoundInclusive;
		public RangeBoundType UpperBoundType { get; set; } = RangeBoundType.BoundInclusive;

		public override bool IsRange
		{
			get { return true; }
		}

		public override string ToString()
		{
			return string.Format("{0} - {1}", StartValue, EndValue);
		}
	}

	/// <summary>Liste der Werte eines Parameters.</summary>
	public class ParameterValues : IEnumerable<ParameterValue>, IEnumerable
	{
		private readonly List<ParameterValue> werte = new List<ParameterValue>();

		public int Count
		{
			get { return werte.Count; }
		}

		public bool IsNoValue
		{
			get { return werte.Count == 0; }
		}

		public ParameterValue this[int index]
		{
			get { return werte[index]; }
			set { werte[index] = value; }
		}

		public void Add(ParameterValue wert)
		{
			werte.Add(wert);
		}

		/// <summary>Fügt einen Einzelwert hinzu.</summary>
		public void AddValue(object wert)
		{
			ParameterValue pv = wert as ParameterValue;
			if (pv == null)
			{
				ParameterDiscreteValue pdv = new ParameterDiscreteValue();
				pdv.Value = wert;
				pv = pdv;
			}
			werte.Add(pv);
		}

		/// <summary>Fügt alle Werte einer anderen Liste hinzu.</summary>
		public void AddRange(ParameterValues andere)
		{
			if (andere != null)
				foreach (ParameterValue pv in andere)
					werte.Add(pv);
		}

		/// <summary>Fügt einen Bereich hinzu.</summary>
		public void AddRange(object start, object ende, RangeBoundType untereGrenze, RangeBoundType obereGrenze)
		{
			ParameterRangeValue prv = new ParameterRangeValue();
			prv.StartValue = start;
			prv.EndValue = ende;
			prv.LowerBoundType = untereGrenze;
			prv.UpperBoundType = obereGrenze;
			werte.Add(prv);
		}

		public void Remove(ParameterValue wert)
		{
			werte.Remove(wert);
		}

		public void RemoveAt(int index)
		{
			werte.RemoveAt(index);
		}

		public void Clear()
		{
			werte.Clear();
		}

		public object Clone()
		{
			ParameterValues kopie = new ParameterValues();
			foreach (ParameterValue pv in werte)
				kopie.Add(pv.Clone());
			return kopie;
		}

		public IEnumerator<ParameterValue> GetEnumerator()
		{
			return werte.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return werte.GetEnumerator();
		}

		public override string ToString()
		{
			return string.Join("; ", werte.ConvertAll(w => w.ToString()).ToArray());
		}
	}

	/// <summary>Ein Parameterfeld mit Namen und Werten.</summary>
	public class ParameterField
	{
		public ParameterField()
		{
			CurrentValues = new ParameterValues();
			DefaultValues = new ParameterValues();
			Name = "";
			ReportName = "";
		}

		public string Name { get; set; }
		public string ParameterFieldName { get { return Name; } set { Name = value; } }
		public string ReportName { get; set; }
		public ParameterValues CurrentValues { get; set; }
		public ParameterValues DefaultValues { get; set; }
		public ParameterValueKind ParameterValueType { get; set; } = ParameterValueKind.StringParameter;
		public DiscreteOrRangeKind DiscreteOrRangeKind { get; set; }
		public bool EnableAllowMultipleValue { get; set; }
		public bool HasCurrentValue { get { return CurrentValues.Count > 0; } }
	}

	/// <summary>Liste der Parameterfelder, nach Nummer oder Namen erreichbar.</summary>
	public class ParameterFields : IEnumerable<ParameterField>, IEnumerable
	{
		private readonly List<ParameterField> felder = new List<ParameterField>();

		public int Count
		{
			get { return felder.Count; }
		}

		public ParameterField this[int index]
		{
			get { return felder[index]; }
		}

		/// <summary>Feld zu einem Namen (ohne Beachtung der Groß-/Kleinschreibung) oder null.</summary>
		public ParameterField this[string name]
		{
			get { return felder.Find(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase)); }
		}

		public void Add(ParameterField feld)
		{
			felder.Add(feld);
		}

		public void Clear()
		{
			felder.Clear();
		}

		public IEnumerator<ParameterField> GetEnumerator()
		{
			return felder.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return felder.GetEnumerator();
		}
	}

	/// <summary>Gemeinsame Basis der Ziel-Optionen eines Exports.</summary>
	public interface IExportDestinationOptions
	{
	}

	/// <summary>Gemeinsame Basis der Format-Optionen eines Exports.</summary>
	public interface IExportFormatOptions
	{
	}

	/// <summary>Export in eine Datei.</summary>
	public class DiskFileDestinationOptions : IExportDestinationOptions
	{
		public string DiskFileName { get; set; }
	}

	/// <summary>Optionen des Excel-Exports.</summary>
	public class ExcelFormatOptions : IExportFormatOptions
	{
		public bool ShowGridLines { get; set; }
		public bool ExcelUseConstantColumnWidth { get; set; }
		public double ExcelConstantColumnWidth { get; set; }
	}

	/// <summary>Was, wie und wohin exportiert wird.</summary>
	public class ExportOptions
	{
		public ExportFormatType ExportFormatType { get; set; }
		public ExportDestinationType ExportDestinationType { get; set; }
		public IExportFormatOptions ExportFormatOptions { get; set; }
		public IExportDestinationOptions ExportDestinationOptions { get; set; }

		public static ExcelFormatOptions CreateExcelFormatOptions()
		{
			return new ExcelFormatOptions();
		}

		public static DiskFileDestinationOptions CreateDiskFileDestinationOptions()
		{
			return new DiskFileDestinationOptions();
		}
	}
}
