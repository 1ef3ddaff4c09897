using System;
using System.Collections.Generic;
using WaWi.Belege.Interfaces;
using DatabaseLibrary;
using WährungsModul;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WaWi.Belege.GAEB
{
	/// <summary>
	/// Abstrakte Oberklasse für alle GAEBData-Implementierungen, 
	/// ist verantwortlich für den interen Aufbau des GAEB-Modells
	/// </summary>
	public abstract class GAEBData
	{
		/// <summary>
		/// Der Beleg, der importiert oder exportiert werden soll
		/// </summary>
		protected IBeleg Beleg;
		/// <summary>
		/// Datenbankverbindung
		/// </summary>
		protected DB_Connection dbConn;
		/// <summary>
		/// Ausgabemedium
		/// </summary>
		protected List<string> Output;

		/// <summary>
		/// Hersteller des GAEB-fähigen Programms
		/// </summary>
		protected string ProgSystem;
		/// <summary>
		/// Name des GAEB-fähigen Programms
		/// </summary>
		protected string ProgName;
		/// <summary>
		/// Version des Programms
		/// </summary>
		protected string Version;
		/// <summary>
		/// Datum und Uhrzeit der Version
		/// </summary>
		protected DateTime VersionDate;

		/// <summary>
		/// Datum und Uhrzeit der letzten Aktion
		/// </summary>
		protected DateTime DateGelesen;

		/// <summary>
		/// Kennung der Phase.
		/// Default ist 83 (Ausschreibung)
		/// </summary>
		protected readonly int ImportPhasennummer = 83;
		/// <summary>
		/// Kennung der Phase.
		/// Default ist 84 (Angebot)
		/// </summary>
		protected readonly int ExportPhasennummer = 84;

		/// <summary>
		/// Field initializers run before the constructor body, so this lookup happens once for each
		/// instance.
		/// </summary>
		protected Währung StandardWährung = Währung.GetByID(8);

		/// <summary>
		/// Initialisiert den strukturellen Aufbau der Beschreibungssprache
		/// </summary>
		/// <param name="beleg">zu bearbeitender Beleg</param>
		protected GAEBData(IBeleg beleg)
		{
			// The first value of the column is appended to the product name with no separator.
			var GAEBAusgabe = User.Current.Datenbankverbindung.getSingleColumn("SELECT aZephirVersion FROM mandant");


			Beleg = beleg;
			dbConn = User.Current.Datenbankverbindung;
			Output = new List<string>();
			
			Version = "";
			// Readonly fields can only be set here or in their initializers, so subclasses always
			// see 83 and 84.
			ImportPhasennummer = 83;
			ExportPhasennummer = 84;
			ProgSystem = "NORDLICHT GAEB";
			ProgName = "Nordlicht Suite" + GAEBAusgabe[0];
			this.VersionDate = DateTime.MinValue;
			this.DateGelesen = DateTime.MinValue;
		}

		/// <summary>
		/// Each of these throws unless a subclass overrides it, so a subclass must override every
		/// operation it offers.
		/// </summary>
		public virtual void ImportGAEBDatei(string Pfad, int codePage)
		{
			throw new NotImplementedException("Bitte eine Unterklasse von GAEBData verwenden.");
		}

		public virtual void ExportGAEBDatei(string Pfad)
		{
			throw new NotImplementedException("Bitte eine Unterklasse von GAEBData verwenden.");
		}

		public virtual int GAEBZuPositionen(IBeleg Beleg)
		{
			throw new NotImplementedException("Bitte eine Unterklasse von GAEBData verwenden.");
		}

		public virtual void PositionenZuGAEB(IBeleg Beleg)
		{
			throw new NotImplementedException("Bitte eine Unterklasse von GAEBData verwenden.");
		}

	}

	#region Stuff beyond import/export

	class GAEBelement
	{
		protected string knotenName;
		public string KnotenName { get { return knotenName; } set { knotenName = value; } }

		public GAEBelement()
		{
		}
	}

	/// <summary>
	/// Wie GAEBelement - nur dass hier der status als Textinhalt gespeichert wird.
	/// </summary>
	class GAEBattribut : GAEBelement
	{
		object value;

		public GAEBattribut()
		{
			this.KnotenName = "";
			this.value = null;
		}

		public GAEBattribut(string name)
		{
			this.KnotenName = name;
			this.value = null;
		}

		public void ParseFromLine(string line)
		{
			// The name is the first bracketed word, and the value is everything between the first
			// ']' and the last '['. For example, "[A]x[y]z[end]" gives name "A" and value "x[y]z".
			// A line with no brackets gives empty strings.
			this.KnotenName = System.Text.RegularExpressions.Regex.Match(line, @"\[\w+\]").Value.Trim(new char[] { '[', ']' });
			this.value = System.Text.RegularExpressions.Regex.Match(line, @"\].*\[").Value.Trim(new char[] { '[', ']' });
		}

		public override string ToString()
		{
			System.Text.StringBuilder result = new System.Text.StringBuilder();
			// This throws when value is still null, which both constructors leave it as until it
			// is set.
			result.Append("[").Append(KnotenName).Append("]").Append(value.ToString()).Append("[end]");
			return result.ToString();
		}

		public string Value { get { return value.ToString(); } set { this.value = value; } }
	}

	abstract class GAEBBelegPosition
	{
		public string Kurztext = "";
		public List<string> Langtext = new List<string>();
	}

	class GAEBTextPosition : GAEBBelegPosition
	{
		public string Kopfzeile = "";
		public List<string> HierarchieText = new List<string>();
	}
	#endregion
	#region GAEB Model

	class GAEB
	{
		public Info GAEBInfo;
		public ProjektInfo ProjektInfo;
		public Award Award;
	}

	/// <summary>
	/// GAEB Award
	/// </summary>
	class Award
	{
		public int Phase;
		public AwardInfo AwardInfo;
		public BoQ BoQ;
	}

	/// <summary>
	/// GAEB AwardInfo
	/// </summary>
	class AwardInfo
	{
		DateTime openDate, openTime, evalEnd;
		public string Cat;
		/// <summary>
		/// Setters parse with the current culture and throw on text they cannot parse. Getters of
		/// unset fields return "0001-01-01" or "00:00:00".
		/// </summary>
		public string OpenDate { get { return openDate.ToString("yyyy-MM-dd"); } set { openDate = DateTime.Parse(value); } }
		public string OpenTime { get { return openTime.ToString("HH:mm:ss"); } set { openTime = DateTime.Parse(value); } }
		public string EvalEnd { get { return evalEnd.ToString("yyyy-MM-dd"); } set { evalEnd = DateTime.Parse(value); } }
		public string Currency;
		public string CurrencyLabel;
		public string SubmLoc { get; set; }
	}

	/// <summary>
	/// GAEB BoQ
	/// </summary>
	class BoQ
	{
		public string ID;
		public BoQInfo BoQInfo;
		public BoQBody BoQBody;
	}

	class BoQInfo
	{
		DateTime date = DateTime.MinValue;
		/// <summary>
		/// An unset date is formatted as "0001-01-01".
		/// </summary>
		public string Date { get { return date.ToString("yyyy-MM-dd"); } set { date = DateTime.Parse(value); } }
		public string Name = null;
		public string LabelBoQ = null;
		public string OutlCompl = null;
		public List<BoQBkdn> BoQBkdns = new List<BoQBkdn>();
		public string LabelTime = null;
		public List<Catalog> Ctlgs = new List<Catalog>();
	}

	class BoQBkdn
	{
		public string Type { get; set; }
		public string LabelBoQBkdn { get; set; }
		public int Length { get; set; }
		bool num = false;
		/// <summary>
		/// Only "yes", in any letter case, gives true; any other text gives false, and null throws.
		/// </summary>
		public string Num { get { if (num == false) return "No"; else return "Yes"; } set { num = (value.ToLower() == "yes" ? true : false); } }
	}

	class Catalog
	{
		public string ID { get; set; }
		public string Type { get; set; }
		public string Name { get; set; }
	}

	class BoQBody
	{
		/// <summary>
		/// Both lists start as null, and categories nest through SubBody.
		/// </summary>
		public List<BoQCategory> BoQCategorys;
		public List<Item> Itemlist;
	}

	class BoQCategory
	{
		public string ID;
		public string RNoPart;
		public string LabelText;
		public BoQBody SubBody;
	}

	class CatalogAssignment
	{
		public string ID;
		public string Code;
	}

	#endregion
}
