using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Misc;
using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary.Globalization;

namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
	/// <summary>
	/// Diese Klasse dient der Nummernzuordnung (T-07321).
	/// </summary>
	public class EntnahmeEinlagerungZuoArchiviert
	{
		// Variablen
		private int auftragID;
		private int zuoArchivID;
		private bool bDurchgeführt;
		private int materialentnahmescheinID;
		private int positionID;
		private int lagerPlatzID;
		private bool istEntnahme;

		private string serial;
		private string charge;
		private string zeichnungsnummer;
		private string version;
		private string gebindenummer;
		private WertEinheit menge;

		private ZephirDate eintrag;
		private ZephirDate dateHerstellung;
		private int entnahmeVorschlagArchivID;
		private string bearbeiter;
		private int lagerEinzelobjektID;

		private LagerPlatz lagerPlatz = null;
		private FertigungsauftragPosition fap;

		/// <summary>
		/// ID des Auftrags
		/// </summary>
		public int AuftragID { get { return auftragID; } }
		/// <summary>
		/// ID der Zuordnung (Archiv)
		/// </summary>
		public int ZuoArchivID { get { return zuoArchivID; } }
		/// <summary>
		/// Wurde diese durchgeführt? (Entahme und/oder Einlagerung)
		/// </summary>
		public bool WurdeDurchgeführt { get { return bDurchgeführt; } }
		/// <summary>
		/// ID des Materialentnahmescheins
		/// </summary>
		public int MaterialentnahmescheinID { get { return materialentnahmescheinID; } }
		/// <summary>
		/// ID der Auftragsposition
		/// </summary>
		public int PositionID { get { return positionID; } }
		/// <summary>
		/// ID des Lagerplatzes
		/// </summary>
		public int LagerPlatzID { get { return lagerPlatzID; } }
		/// <summary>
		/// Ist eine Entnahme
		/// </summary>
		public bool IstEntnahme { get { return istEntnahme; } }

		/// <summary>
		/// Enthaltene Seruennummer
		/// </summary>
		public string Serial { get { return serial; } }
		/// <summary>
		/// Enthaltene Chargennummer
		/// </summary>
		public string Charge { get { return charge; } }
		/// <summary>
		/// Enthaltene Zeichnungsnummer
		/// </summary>
		public string Zeichnungsnummer { get { return zeichnungsnummer; } }
		/// <summary>
		/// Enthaltene Version / Stand
		/// </summary>
		public string Version { get { return version; } }
		/// <summary>
		/// Enthaltene Gebindenummer
		/// </summary>
		public string Gebindenummer { get { return gebindenummer; } }
		/// <summary>
		/// Enthaltene Menge
		/// </summary>
		public WertEinheit Menge { get { return menge; } }

		/// <summary>
		/// Eintragsdatum in der Datenbank
		/// </summary>
		public ZephirDate Eintrag { get { return eintrag; } }
		/// <summary>
		/// enthaltenes Herstelldatum
		/// </summary>
		public ZephirDate DateHerstellung { get { return dateHerstellung; } }
		/// <summary>
		/// ID des zugeordneten Entnahmevorschlags
		/// </summary>
		public int EntnahmeVorschlagArchivID { get { return entnahmeVorschlagArchivID; } }

		/// <summary>
		/// Bearbeiter
		/// </summary>
		public string Bearbeiter { get { return bearbeiter; } }
		/// <summary>
		/// ID des Lagerobjekts (wird nachträglich gefüllt)
		/// </summary>
		public int LagerEinzelobjektID { get { return lagerEinzelobjektID; } }
		/// <summary>
		/// Position (wird nachträglich gesetzt)
		/// </summary>
		public FertigungsauftragPosition Auftragsposition
		{
			get { return fap; }
			set
			{
				fap = value;
				// Setting the position also overwrites PositionID, so the two always stay in step.
				// A null value throws here, after the field has already been assigned.
				positionID = value.ID;
			}
		}

		/// <summary>
		/// komplette Lagerplatzbezeichnung der Entnahme/Einlagerung
		/// </summary>
		public string LagerPlatzBezeichnungKomplett { get { return (Lagerplatz != null ? Lagerplatz.FullName : ""); } }
		/// <summary>
		/// Lagerplatz der Entnahme/Einlagerung
		/// </summary>
		public LagerPlatz Lagerplatz
		{
			get
			{
				// Loaded on first access and then cached. If the lookup returns null, the field
				// stays null and the lookup runs again on the next access.
				if (lagerPlatz == null) lagerPlatz = LagerManager.GetLagerPlatz(lagerPlatzID);
				return lagerPlatz;
			}
		}

		/// <summary>
		/// Standardkonstruktor
		/// </summary>
		private EntnahmeEinlagerungZuoArchiviert()
		{ }

		/// <summary>
		/// Lädt die Nummernzuordnungen des entsprechenden Auftrags
		/// </summary>
		/// <param name="auftragID">ID des Auftrags</param>
		/// <param name="materialentnahmescheinID">ID des Materialentnahmscheins (nur für die Entnahme)</param>
		/// <param name="nurNichtDurchgeführt">flag, das angibt, ob nur jene zu laden sind, die noch nicht durchgeführt wurden</param>
		/// <exception cref="ApplicationException">Fehler beim Laden der Daten</exception>
		public static List<EntnahmeEinlagerungZuoArchiviert> Load(int auftragID, int materialentnahmescheinID, bool nurNichtDurchgeführt)
		{
			// Stays empty, not null, when no rows match.
			List<EntnahmeEinlagerungZuoArchiviert> nzs = new List<EntnahmeEinlagerungZuoArchiviert>();

			// Query erzeugen
			string qry = @"SELECT num.*,fap.aPositionsNummer,fap.AuftragID 
							FROM entnahmeeinlagerungzuoarchiv num JOIN fertigungsauftragsposition fap ON num.PositionID=fap.PositionID
							WHERE bDurchgefuehrt" + (nurNichtDurchgeführt ? "=0" : "<>3");
			// The order ID takes precedence: the withdrawal slip filter is used only when the
			// order ID is 0. If both are 0, the only filter is the status condition, so matching
			// records of every order are returned.
			if (auftragID != 0) qry += " AND fap.AuftragID=" + auftragID.ToString();
			else if (materialentnahmescheinID != 0) qry += " AND num.MaterialentnahmescheinID=" + materialentnahmescheinID.ToString();

			// ausführen
			try
			{
				// Disposing the reader at the end of the using block releases it even when an
				// exception escapes to the catch below.
				using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(qry))
				{
					while (reader.Read())
					{
						EntnahmeEinlagerungZuoArchiviert nz = new EntnahmeEinlagerungZuoArchiviert();
						// AuftragID comes from the joined position table, not from the archive row
						// itself.
						nz.auftragID = reader.GetInt32("AuftragID");
						nz.zuoArchivID = reader.GetInt32("ZuoArchivID");
						nz.bDurchgeführt = reader.GetBoolean("bDurchgefuehrt");
						// These ID columns are read with the null-safe getter, unlike the plain
						// GetInt32 reads of ZuoArchivID, PositionID and LagerplatzID.
						nz.materialentnahmescheinID = reader.GetNullsafeInt("MaterialentnahmescheinID");
						nz.positionID = reader.GetInt32("PositionID");
						// Only the ID is stored here; the storage location object is fetched
						// lazily by the Lagerplatz property.
						nz.lagerPlatzID = reader.GetInt32("LagerplatzID");
						nz.istEntnahme = reader.GetBoolean("bEntnahme");
						nz.serial = reader.GetString("aSeriennummer");
						nz.charge = reader.GetString("aChargennummer");
						nz.zeichnungsnummer = reader.GetString("aZeichnungsnummer");
						nz.version = reader.GetString("aVersion");
						nz.gebindenummer = reader.GetString("aGebindenummer");
						// The quantity with its unit is built by WE from the column fpMenge.
						nz.menge = WE.GetWertEinheit(reader, "fpMenge");
						nz.eintrag = reader.GetZephirDate("dateEintrag");
						nz.dateHerstellung = reader.GetZephirDate("dateHerstellung");
						nz.entnahmeVorschlagArchivID = reader.GetNullsafeInt("entnahmeVorschlagArchivID");
						nz.bearbeiter = reader.GetString("aBearbeiter");
						nz.lagerEinzelobjektID = reader.GetNullsafeInt("LagerEinzelobjektID");

						nzs.Add(nz);
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure while querying or reading a row is rethrown as ApplicationException
				// carrying only the original message. Rows read so far are discarded, so callers
				// get either a complete list or an exception.
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Nummernzuordnung:\n{0}", ex.Message));
			}

			return nzs;
		}
		/// <summary>
		/// Lädt die Nummernzuordnungen der übergebenen Fertigungsauftrags-Position
		/// </summary>
		/// <param name="fap">Auftragsposition</param>
		/// <exception cref="ApplicationException">Fehler beim Laden der Daten</exception>
		public static List<EntnahmeEinlagerungZuoArchiviert> Load(FertigungsauftragPosition fap)
		{
			List<EntnahmeEinlagerungZuoArchiviert> nzs = new List<EntnahmeEinlagerungZuoArchiviert>();

			// Query erzeugen
			string qry = @"SELECT num.*,fap.aPositionsNummer,fap.AuftragID 
							FROM entnahmeeinlagerungzuoarchiv num JOIN fertigungsauftragsposition fap ON num.PositionID=fap.PositionID AND fap.PositionID=" + fap.ID.ToString() +
						" WHERE num.bDurchgefuehrt<>3";

			// ausführen
			try
			{
				// The reader is released by the using block before the catch below rethrows.
				using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(qry))
				{
					while (reader.Read())
					{
						EntnahmeEinlagerungZuoArchiviert nz = new EntnahmeEinlagerungZuoArchiviert();
						// Field mapping must stay identical to the other Load so that both produce
						// equivalent objects.
						nz.auftragID = reader.GetInt32("AuftragID");
						nz.zuoArchivID = reader.GetInt32("ZuoArchivID");
						nz.bDurchgeführt = reader.GetBoolean("bDurchgefuehrt");
						nz.materialentnahmescheinID = reader.GetNullsafeInt("MaterialentnahmescheinID");
						nz.positionID = reader.GetInt32("PositionID");
						nz.lagerPlatzID = reader.GetInt32("LagerplatzID");
						nz.istEntnahme = reader.GetBoolean("bEntnahme");
						nz.serial = reader.GetString("aSeriennummer");
						nz.charge = reader.GetString("aChargennummer");
						nz.zeichnungsnummer = reader.GetString("aZeichnungsnummer");
						nz.version = reader.GetString("aVersion");
						nz.gebindenummer = reader.GetString("aGebindenummer");
						nz.menge = WE.GetWertEinheit(reader, "fpMenge");
						nz.eintrag = reader.GetZephirDate("dateEintrag");
						nz.dateHerstellung = reader.GetZephirDate("dateHerstellung");
						nz.entnahmeVorschlagArchivID = reader.GetNullsafeInt("entnahmeVorschlagArchivID");
						nz.bearbeiter = reader.GetString("aBearbeiter");
						nz.lagerEinzelobjektID = reader.GetNullsafeInt("LagerEinzelobjektID");
						// Assigned directly rather than through the Auftragsposition setter.
						// PositionID keeps the value read from the row, which the join condition
						// makes equal to fap.ID.
						nz.fap = fap;

						nzs.Add(nz);
					}
				}
			}
			catch (Exception ex)
			{
				// Same wrapping as the other Load: only the message of the original exception is
				// kept, and no partial list is returned.
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Nummernzuordnung:\n{0}", ex.Message));
			}

			return nzs;
		}


	}
}
