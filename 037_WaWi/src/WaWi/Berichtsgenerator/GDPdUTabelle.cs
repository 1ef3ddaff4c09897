/*
 * Describes export tables as objects that supply a header line, a column format line and data
 * lines, each built from fields joined by semicolons. GDPdUTyp maps a type number to the table
 * objects for it. GDPdUTabelle declares what every table must supply and adds a quoting helper and
 * Concat for joining table lists. AbstrakteGDPdUTabelle only returns fixed texts given to its
 * constructor.
 */
namespace WaWi.Berichtsgenerator{
	using System;
	using System.Data.OleDb;
	using System.Windows.Forms;
    
	/// <summary>
	/// Zusammenfassende Beschreibung für GDPdUTabellen.
	/// </summary>
	public class GDPdUTyp
	{

		public static int BELEGPOSITIONEN = 1;
		public static int BUCHUNGEN       = 2;

		private GDPdUTabelle[] tabellen;
		private int typ;

		/// <summary>
		/// Einem Typ zugehörigen Tabellen zurückgeben.
		/// </summary>
		public GDPdUTyp(int Typ)
			{
				// Typ 1 and 2 each give an array with one new table; any other value gives an
				// empty array and leaves typ at 0.
				if(Typ == BELEGPOSITIONEN){
					typ = Typ;
					tabellen = new GDPdUTabelle[1];
					tabellen[0] = new GDPdUTabelleBelegpositionen();
					return;
				}else if(Typ == BUCHUNGEN){
					typ = Typ;
					tabellen = new GDPdUTabelle[1];
					tabellen[0] = new GDPdUTabelleBuchungen();
					return;
				}else{
					tabellen = new GDPdUTabelle[0];
					return;
				}
			}

			/// <summary>
			/// Returns the array itself, so changing an element changes this object's table list.
			/// </summary>
			public GDPdUTabelle[] Tabellen{
				get{
					return tabellen;
				}
			}

			public int Typ{
				get{
					return typ;
				}
			}
		}

	public abstract class GDPdUTabelle
	{
		/// <summary>
		/// Both start empty; subclasses set them in their constructors, and callers may overwrite
		/// them through the virtual properties below.
		/// </summary>
		protected string datenträgernummer = "";
		protected string url = "";

		protected GDPdUTabelle(){}

		/* ---------------------------------------------------------------------
			Verschiedene Abstracte Methoden, alle von jeder Konkreten GDPdUTabelle
			zu überschreiben.
			*/

		abstract public System.Collections.ICollection ListViewItems
		{
			set; get;
		}
		abstract public string Beschreibung
		{
			get;
		}
		abstract public string Bezeichnung
		{
			get;
		}
		abstract public string Format
		{
			get;
		}
		abstract public string Header
		{
			get;
		}
		abstract public string Row
		{
			get;
		}
		virtual public string Datenträgernummer
		{ 
			get {return datenträgernummer;} 
			set { datenträgernummer = value; } 
		}
		virtual public string URL
		{ 
			get {return url;} 
			set { url = value; } 
		}

		abstract public void ResetValues();

		/* ---------------------------------------------------------------------
			Verschiedene Konvertierungsfuntionen hier.
			*/

		public string ReplaceInvalidChars(string Text)
		{
			// Wraps the text in double quotes so it stays one field; line breaks and tabs become
			// spaces and each double quote becomes two single quotes, so a"b comes out as "a''b".
			// Text must not be null, since Replace is called on it.
			return "\"" + Text.Replace("\r", " ").Replace("\n", " ").Replace("\t", " ").Replace("\r", " ").Replace("\"", "''") + "\"";
		}
		/* -------------------------------------------------------------------------------------------------
			Zwei Arrays von GDPdUTabellen zu einem zusammendenken
			*/
		public static GDPdUTabelle[] Concat(GDPdUTabelle[] A, GDPdUTabelle[] B)
		{ 
			// Null and empty count alike, and the result may be one of the arguments itself rather
			// than a copy; a new array is built only when both hold tables. Example: A with 2
			// tables and B with 3 give 5 slots, with B[0] at index 2.
			if((A == null || A.Length == 0) && B == null){
				return new GDPdUTabelle[0];
			}else if(A == null || A.Length == 0){
				return B;
			}else if(B == null || B.Length == 0){
				return A;
			}else{
				GDPdUTabelle[] Tabs = new GDPdUTabelle[A.Length + B.Length];
				for(int i = 0; i < A.Length; i++){
					Tabs[i] = A[i];
				}
				for(int i = 0; i < B.Length; i++){
					Tabs[i+A.Length] = B[i];
				}
				return Tabs;
			}
		}
		}

	public class AbstrakteGDPdUTabelle : GDPdUTabelle
	{
		string beschreibung;
		string bezeichnung;
		string header;
		string format;

		/// <summary>
		/// Stores the six texts as given; Url and Datenträgernummer go into the base fields and can
		/// still be changed through the base properties.
		/// </summary>
		public AbstrakteGDPdUTabelle(string Header, string Format, string Url, string Datenträgernummer, string Bezeichnung, string Beschreibung)
		{
			header = Header;
			format = Format;
			url = Url;
			datenträgernummer = Datenträgernummer;
			bezeichnung = Bezeichnung;
			beschreibung = Beschreibung;
		}

		/* ---------------------------------------------------------------------
			Verschiedene Eigenschaften der Tabellen. Bezeichnung, Beschreibugn etc.
			*/
		override public System.Collections.ICollection ListViewItems
		{
			// Setting is ignored and getting gives null, so this table offers no column choice;
			// Row gives null and ResetValues does nothing.
			set{
			}
			get{
				return null;
			}
		}
		override public string Beschreibung
		{
			get{
				return beschreibung;
			}
		}
		override public string Bezeichnung
		{
			get{
				return bezeichnung;
			}
		}
		override public string Format
		{
			get{
				return format;
			}
		}
		override public string Header
		{
			get{
				return header;
			}
		}
		override public string Row
		{
			get{
				return null;
			}
		}
		override public void ResetValues()
		{
		}
	}
	}
