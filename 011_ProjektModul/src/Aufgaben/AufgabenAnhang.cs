using System.Collections.Generic;

using DatabaseLibrary;
using DatabaseLibrary.Base;

using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Berichtsgenerator;
using WindowsControlLibrary.Dal;

using Fenvito.Dal.Schema;

namespace ProjektModul.Aufgaben
{
	/// <summary>
	/// Fasst Objekte zusammen, die Aufgabe und Anhang zugleich repräsentieren.
	/// </summary>
	/// <remarks>Anhänge sind Objekte wie Ausgangsrechnungen, Belege, Dateien, etc.</remarks>
	public class AufgabenAnhang : ZephirDatenklasse
	{
		/// <summary>
		/// The ID of the linked object; which table it points to depends on ObjektTyp.
		/// </summary>
		private int objektID = 0;
		private readonly AufgabenanhangTable table = Tables.Aufgabenanhang;

		private FeldTyp feldTyp = FeldTyp.Kein;
		private AufgabenAnhangStatus status = AufgabenAnhangStatus.Neu;
		private string bemerkungen = "";

		/// <summary>
		/// Erstellt einen neuen Anhang für die Aufgabe
		/// </summary>
		/// <param name="Aufgabe"></param>
		public AufgabenAnhang( Aufgabe Aufgabe )
			: base( Aufgabe )
		{
		}

		/// <summary>
		/// Erstellt ein AufgabenAnhang-Objekt aus den Daten eines IDataReaderEx,
		/// Lädt die Daten des AufgabenAnhang, das Datensatz ID repräsentiert
		/// </summary>
		/// <param name="Aufgabe"></param>
		/// <param name="RD"></param>
		/// <param name="ID"></param>
		public AufgabenAnhang( Aufgabe Aufgabe, IDataReaderEx RD, int ID )
			: base( Aufgabe, RD, ID )
		{

		}

		/// <summary>
		/// Gibt den Status des Anhangs an.
		/// </summary>
		public AufgabenAnhangStatus Status
		{
			get
			{
				return status;
			}
			set
			{
				status = value;
			}
		}

		public FeldTyp ObjektTyp
		{
			get
			{
				return feldTyp;
			}
			set
			{
				feldTyp = value;
			}
		}

		/// <summary>
		/// Objektspezifische ID zb. Projekt-ID
		/// </summary>
		public int ObjektID
		{
			get
			{
				return objektID;
			}
			set
			{
				objektID = value;
			}
		}		
		
		public string Bemerkungen
		{
			get
			{
				return bemerkungen;
			}
			set
			{
				bemerkungen = value;
			}
		}

		protected override void CreateEntityParameter( WindowsControlLibrary.Base.Helper.EntityParams Parms )
		{
			Parms.Tabelle = Tables.Aufgabenanhang;
			Parms.EntityBezeichnung = "Aufgabenanhang";
			Parms.EntityGeschlecht = WindowsControlLibrary.Base.Helper.Geschlecht.Maskulinum;
		}

		protected override Parameter[] GetSaveFields()
		{
			// Parent is the task passed to the constructor; it supplies the AufgabeID foreign key.
			return new Parameter[] { new( table.AufgabeID, Parent ),
									  new( table.eTyp, feldTyp ),
									  new( table.aBemerkungen, bemerkungen),
									 new (table.ObjektID, objektID),
									  new(table.eStatus, status) };
		}

		protected override void LoadFields( IDataReaderEx RD )
		{
			feldTyp = FeldTyp.GetByID( RD.GetInt32( table.eTyp.ColumnName ) );
			// Goes through the setter, which only assigns the field and has no side effects.
			ObjektID = RD.GetInt32( table.ObjektID.ColumnName );
			Bemerkungen = RD.GetString( table.aBemerkungen.ColumnName );
			status = AufgabenAnhangStatus.GetByID( RD.GetInt32( table.eStatus.ColumnName ) );
		}
		/// <summary>
		/// No checks: any combination of type, object ID and status is saved as it is.
		/// </summary>
		protected override void ValidateBeforeSave()
		{

		}

		/// <summary>
		/// Reads every attachment row of the given task; the result is empty, never null, when
		/// there are none.
		/// </summary>
		public static AufgabenAnhang[] GetAnhängeFürAufgabe( Aufgabe Aufgabe )
		{
			List<AufgabenAnhang> anhänge = new List<AufgabenAnhang>();

			AufgabenanhangTable taAnhänge = Tables.Aufgabenanhang;
			SelectQuery qu = new();
			qu.Select( taAnhänge.All );
			qu.From( taAnhänge );
			qu.Where( taAnhänge.AufgabeID == Aufgabe.ID );


			using IDataReaderEx RD = User.Current.Datenbankverbindung.getResultReaderEx( qu.QueryString );
			while ( RD.Read() )
			{
				AufgabenAnhang A = new( Aufgabe, RD,
										RD.GetInt32( Tables.Aufgabenanhang.AufgabenAnhangID.ColumnName ) );
				anhänge.Add( A );
			}

			return anhänge.ToArray();
		}
	}
}
