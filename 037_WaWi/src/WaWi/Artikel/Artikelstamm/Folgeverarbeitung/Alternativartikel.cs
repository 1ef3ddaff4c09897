using Fenvito.Dal;
using FiBuModul.Base;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WaWi.Artikel.Artikelstamm.Folgeverarbeitung
{
	/// <summary>
	/// Datensatz für einen parametrisierbaren Alternativartikel.
	/// </summary>
	public class Alternativartikel:FolgeverarbeitungsObjekt
	{
		/// <summary>
		/// Wann soll der Alternativartikel angewendet werden.
		/// </summary>
		private AlternativartikelAnwendung	alternativartikelAnwendung = AlternativartikelAnwendung.WennNichtLieferbar | AlternativartikelAnwendung.WennNurIndirektLieferbar;

		/// <summary>
		/// Gültigkeitsbereich des parametrisierbaren Alternativartikels.
		/// </summary>
		private WaWiBereich					gültigkeitsBereich = WaWiBereich.EinkaufUndVerkauf;

		/// <summary>
		/// In welcher Menge soll der Alternativartikel verwendet werden.
		/// </summary>
		private decimal						menge = decimal.One;

		/// <summary>
		/// Der FolgeArtikel.
		/// </summary>
		private Artikel folgeArtikel;

		/// <summary>
		/// Artikelbeschreibung
		/// </summary>
		public override string Beschreibung
		{
			get
			{
				// Loads the follow-up article lazily, and throws NullReferenceException if no
				// valid follow-up article ID is set. Example: quantity 2 and name "Kabel" give "2
				// mal Kabel".
				return menge.ToString() + " mal " + FolgeArtikel.Bezeichnung;
			}
		}

		/// <summary>
		/// Erlaubt die Einstellung wann der Alternativartikel angewendet werden soll.
		/// 
		/// Zur Zeit können folgende Optionen parametrisiert werden:
		/// 
		/// - Wenn der Artikel nicht lieferbar ist
		/// 
		/// - Wenn der Artikel nicht lieferbar ist und der
		/// folgende Artikel selbst auch nicht lieferbar ist. Somit
		/// können einfach Ketten von Artikeln abgearbeitet werden.
		/// </summary>
		public AlternativartikelAnwendung AlternativartikelAnwendung
		{
			get
			{
				return this.alternativartikelAnwendung;
			}

			set
			{
				this.alternativartikelAnwendung = value;
			}
		}

		/// <summary>
		/// Der Gültigkeitsbereich des parametrisierbaren Alternativartikels.
		/// 
		/// Die Angebotsverarbeitung spricht von einem EinkaufsBereich und einem Verkaufsbereich
		/// und kennzeichnet bei Import und Generierung der Angebote alles entsprechend.
		/// 
		/// Das heisst in der Angebotsverarbeitung macht diese Einstellung durchaus Sinn.
		/// 
		/// Bei den parametrisierbaren Alternativartikeln ist der Gültigkeitsbereich zur Zeit nicht 
		/// auf den Ankaufs bzw. Verkaufsbereich beschränkt.
		/// </summary>
		public WaWiBereich GültigkeitsBereich
		{
			get
			{
				return this.gültigkeitsBereich;
			}

			set
			{
				this.gültigkeitsBereich = value;
			}
		}

		/// <summary>
		/// Menge in welcher der Alternativartikel verwendet werden soll.
		/// 
		/// Einstellung wird zur Zeit bei der Verarbeitung nicht verwendet.
		/// 
		/// Die Verarbeitung soll diesen Parameter nutzen um Pakete und Päcken von Produkten zu achten.
		/// 
		/// Beispiel:
		/// Artikel 1 muss im 1:5 Paket ausgeliefert werden.
		/// Kunde bestellt von Artikel 1 drei Einheiten.
		/// Alternativartikel 2 soll an die Stelle von Artikel 1 treten.
		/// 
		/// - Fall 1) 3 Einheiten von Artikel 2 müssen entsprechend verfügbar sein
		/// 
		/// - Fall 2) 5 Einheiten von Artikel 2 müssen entsprechend verfügbar sein
		/// </summary>
		public decimal Menge
		{
			get
			{
				return this.menge;
			}

			set
			{
				this.menge = value;
			}
		}

		/// <summary>
		/// ArtikelID des Alternativartikels
		/// </summary>
		private int folgeArtikelID;

		/// <summary>
		/// Artikel eine Alternative
		/// </summary>
		public Artikel FolgeArtikel
		{
			get
			{
				// Loads from the database only once while the cached object is null and the ID is
				// valid; later calls return the cached instance.
				if(DatensatzToolkit.IsValidID(this.folgeArtikelID) == true && this.folgeArtikel == null)
				{
					this.folgeArtikel = Artikel.Load(this.folgeArtikelID);
				}

				return this.folgeArtikel;
			}

			set
			{
				this.folgeArtikel = value;
				// ID and object are set together so that the lazy load in the getter never fetches
				// a different article than the one assigned; null yields whatever GetNullSafeID
				// returns for null.
				this.folgeArtikelID = DatensatzToolkit.GetNullSafeID(value);
			}
		}

		/// <summary>
		/// Initialisiert die Felder des parametrisierbaren Alternativartikels
		/// mit dem Standardwerten.
		/// 
		/// - Als Anwendungsoption sind WennNichtLieferbar und WennNurIndirektLieferbar eingestellt
		/// 
		/// - Als WaWiBereich ist EinkaufUndVerkauf eingestellt
		/// 
		/// - Für den Mengenfaktor ist der Wert 1 eingestellt
		/// 
		/// </summary>
		/// <param name="artikel">Artikel der den Datensatz besitzt</param>
		public Alternativartikel(Artikel artikel):base(artikel, FolgeverarbeitungsTyp.AlternativArtikel)
		{
		}

		/// <summary>
		/// Initialisiert den Datensatz mit den Werten aus einem
		/// DataReader.
		/// </summary>
		/// <param name="artikel">Artikel der den Datensatz besitzt</param>
		/// <param name="rd">DataReader</param>
		public Alternativartikel(Artikel artikel, IDataReaderEx rd):base(artikel, FolgeverarbeitungsTyp.AlternativArtikel, rd.GetInt32("folgeartikel"))
		{
			this.GültigkeitsBereich = WaWiBereich.GetByID(rd.GetInt32("eWaWiBereich"));

			this.folgeArtikelID = rd.GetInt32("FolgeArtikelID");

			this.menge = rd.GetDecimal("fpMenge");

			try
			{
				// If eVorschlagen cannot be read, for example when the column is missing or the
				// value is not an int, the mode falls back to ImmerVorschlagen instead of the
				// constructor default.
				this.alternativartikelAnwendung = (AlternativartikelAnwendung) rd.GetInt32("eVorschlagen");
			}
			catch
			{
				this.alternativartikelAnwendung = AlternativartikelAnwendung.ImmerVorschlagen;
			}

		}

		/// <summary>
		/// Parametrisierbaren Alternativartikel in DB persistieren.
		/// </summary>
		public override void Save()
		{
			// Saving needs the owning article because its reference is written as ArtikelID.
			if(this.parentArtikel == null)
			{
				throw new FenvitoIllegalOperationException();
			}

			// The threshold columns are always written as zero because an alternative article does
			// not use them.
			Parameter[] parameter = new Parameter[]
											{	new Parameter("eTyp",					FolgeverarbeitungsTyp.AlternativArtikel),
												new Parameter("eWaWiBereich",			this.gültigkeitsBereich),
												new Parameter("eVorschlagen",			this.alternativartikelAnwendung),

												new Parameter("fpMenge",				this.menge),

												new Parameter("FolgeArtikelID",			this.FolgeArtikel),
												new Parameter("ArtikelID",				this.parentArtikel),

												new Parameter("fpSchwelle",				decimal.Zero),
												new Parameter("fpSchwelleBis",			decimal.Zero)
											};

			// On insert the generated key becomes this.id; Update and Delete later address the row
			// through that same value.
			if (IsNew == true)
			{
				this.id = User.Current.Datenbankverbindung.InsertValues_ID("folgeartikel", parameter);
			}
            else
            {
				User.Current.Datenbankverbindung.UpdateValues("folgeartikel","FolgeArtikel=" + this.id.ToString(), parameter);
            }
		}

		/// <summary>
		/// Parametrisierbaren Alternativartikel in der DB löschen.
		/// </summary>
		public override void Delete()
		{
			User.Current.Datenbankverbindung.DeleteRow("folgeartikel","FolgeArtikel=" + this.id.ToString());
		}
	}
}
