/*
 * Represents one material movement for a production order position, either a withdrawal from a
 * storage place or a return to it, and stores it as a row of the EntnahmeEinlagerungZuo table. The
 * static loaders build instances from SQL queries and fill them partly through the change-tracking
 * setters. They then clear isModified, so a freshly loaded object counts as unchanged. Setters set
 * isModified only on a real change, and SaveLazy then inserts new objects, updates modified ones
 * or deletes those flagged IstDeleted. Bündeln merges loaded entries, GetEntnommeneMenge sums
 * carried-out withdrawals, and Create books a further carried-out withdrawal derived from the
 * current entry.
 */
#region Using Directives

using DatabaseLibrary;
using PPS.Fertigungsaufträge.Disposition.Programmgesteuert;
using PPS.Planung;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Serials;
using WaWi.Geschäftspartner;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces.PPSLagerverwaltung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;

#endregion

namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
	/// <summary>
	/// Zusammenfassung für EntnahmeEinlagerungZuo.
	/// </summary>
	public class EntnahmeEinlagerungZuo : ILagerObjekt, IEntnahmeEinlagerungZuo
	{
		#region Privates

		/// <summary>
		/// Taken from User.Current when the object is built; dbConn, which SaveLazy and Delete use,
		/// and the default bearbeiter are set only if that user is not null.
		/// </summary>
		private User user;
		private DB_Connection dbConn;
		/// <summary>
		/// True only for objects made by the public constructors; SaveLazy inserts while it is set
		/// and clears it after the insert.
		/// </summary>
		private bool neu;
		private bool deleted = false;
		private int zuoID;
		private int materialentnahmescheinID;
		private int auftragID;
		private int positionID;
		private int lagerPlatzID;
		private int leoID;
		/// <summary>
		/// True for a withdrawal, false for a return; it decides whether SaveLazy writes
		/// entnahmeVorschlagID or dateHerstellung.
		/// </summary>
		private bool bEntnahme;
		private bool bDurchgeführt;
		private string aSeriennummer = "";
		private string aChargennummer = "";
		private string aZeichnungsNummer = "";
		private string aGebindeNummer = "";
		private string aVersion = "";
		/// <summary>
		/// Public field behind EtikettenProCharge; writing it directly skips isModified, and it is
		/// not among the columns SaveLazy writes.
		/// </summary>
		public int etikettenProCharge;
		/// <summary>
		/// Quantity with unit, saved as fpMenge and fpMengeWE; the plain decimal menge below is
		/// only what ILagerObjekt.Menge reads and writes, and it is not saved.
		/// </summary>
		private WertEinheit fpMenge;
		private FenvitoDate dateEintrag;
		private FenvitoDate dateHerstellung;
		private int entnahmeVorschlagID;
		private Materialentnahmeschein materialschein;
		private FertigungsauftragPosition fap;
		private LagerPlatz lagerPlatz;
		private string bezeichnung;
		private string positionsnummer;
		private decimal menge;
		private decimal ekp;
		private ArrayList entnahmeEinzelobjekte = new ArrayList();
		private string bearbeiter;

		/// <summary>
		/// Set by the tracking setters on a real change and cleared after loading and after each
		/// SaveLazy; an existing row is updated only while it is true.
		/// </summary>
		private bool isModified;
		private bool towerausgelagert;

		/// <summary>
		/// Plain value holder: unlike most setters it does not touch isModified, and SaveLazy does
		/// not write it.
		/// </summary>
		public bool Towerausgelagert
		{
			get
			{
				return this.towerausgelagert;
			}
			set
			{
				this.towerausgelagert = value;
			}
		}

		/// <summary>
		/// Verkaufskonsignationskunde and VerkaufskonsignationskundeID are independent plain
		/// values; setting one does not change the other, neither is tracked by isModified, and
		/// neither is saved here.
		/// </summary>
		private Kunden verkaufskonsignationskunde = null;

		public Kunden Verkaufskonsignationskunde
		{
			get
			{
				return this.verkaufskonsignationskunde;
			}

			set
			{
				this.verkaufskonsignationskunde = value;
			}
		}

		private int verkaufskonsignationskundeID = 0;

		public int VerkaufskonsignationskundeID
		{
			get
			{
				return this.verkaufskonsignationskundeID;
			}

			set
			{
				this.verkaufskonsignationskundeID = value;
			}
		}

		#endregion

		#region Properties
		/// <summary>
		/// ZuoID of the row; 0 until SaveLazy inserts a new object, then the value returned by
		/// InsertValues_ID.
		/// </summary>
		public int ID
		{
			get { return this.zuoID; }
		}

		public int EntnahmeVorschlagID
		{
			get { return entnahmeVorschlagID; }
			set
			{
				if (entnahmeVorschlagID == value)
					return;
				isModified = true;
				entnahmeVorschlagID = value;
			}
		}

		public int PositionID
		{
			get { return positionID; }
		}

		public int AuftragID
		{
			get { return auftragID; }
		}

		public int LagerplatzID
		{
			get { return lagerPlatzID; }
			set
			{
				if (lagerPlatzID == value)
					return;

				isModified = true;
				lagerPlatzID = value;
			}
		}

		/// <summary>
		/// Cached LagerPlatz that is reloaded through LagerManager whenever its ID no longer
		/// matches lagerPlatzID, so a changed LagerplatzID is picked up on the next read.
		/// </summary>
		public LagerPlatz Lagerplatz
		{
			get
			{
				if (lagerPlatz == null || lagerPlatz.ID != lagerPlatzID)
				{
					lagerPlatz = LagerManager.GetLagerPlatz(lagerPlatzID);
				}
				return lagerPlatz;
			}
		}

		/// <summary>
		/// Built from materialentnahmescheinID on first read when that ID is non-zero and nothing
		/// is cached. The setter changes only the cached object, and SaveLazy takes its ID only
		/// while materialentnahmescheinID is still 0.
		/// </summary>
		public Materialentnahmeschein Materialschein
		{
			get
			{
				if (materialschein == null && materialentnahmescheinID != 0)
				{
					materialschein = new Materialentnahmeschein(materialentnahmescheinID);
				}
				return materialschein;
			}
			set
			{
				if (materialschein == value)
					return;

				isModified = true;
				materialschein = value;
			}
		}

		/// <summary>
		/// Both this and LagerPlatzBezeichnungKomplett return an empty string when no storage place
		/// is resolved.
		/// </summary>
		public string LagerPlatzNummerKomplett
		{
			get { return (Lagerplatz !=  null)? Lagerplatz.FullNumber: ""; }
		}

		public string LagerPlatzBezeichnungKomplett
		{
			get { return (Lagerplatz != null)? Lagerplatz.FullName : ""; }
		}

		public bool IstEntnahme
		{
			get { return bEntnahme; }
			set
			{
				if (bEntnahme == value)
					return;

				isModified = true;
				bEntnahme = value;
			}
		}

		/// <summary>
		/// GetEntnommenesMaterial finds only rows saved with this flag and IstEntnahme both true.
		/// </summary>
		public bool WurdeDurchgeführt
		{
			get { return bDurchgeführt; }
			set
			{
				if (bDurchgeführt == value)
					return;

				isModified = true;
				bDurchgeführt = value;
			}
		}

		#endregion

		#region ILagerObjekt

		public string Serial
		{
			get { return aSeriennummer; }
			set
			{
				if (aSeriennummer == value)
					return;

				isModified = true;
				aSeriennummer = value;
			}
		}

		public string Zeichnungsnummer
		{
			get { return aZeichnungsNummer; }
			set
			{
				if (aZeichnungsNummer == value)
					return;

				isModified = true;
				aZeichnungsNummer = value;
			}
		}

		public string Version
		{
			get { return aVersion; }
			set
			{
				if (aVersion == value)
					return;

				isModified = true;
				aVersion = value;
			}
		}

		public string Charge
		{
			get { return aChargennummer; }
			set
			{
				if (aChargennummer == value)
					return;

				isModified = true;
				aChargennummer = value;
			}
		}

		public int EtikettenProCharge
		{
			get { return etikettenProCharge; }
			set
			{
				if (etikettenProCharge == value)
					return;

				isModified = true;
				etikettenProCharge = value;
			}
		}

		public string Gebindenummer
		{
			get { return aGebindeNummer; }
			set
			{
				if (aGebindeNummer == value)
					return;

				isModified = true;
				aGebindeNummer = value;
			}
		}

		public WertEinheit Menge
		{
			get { return fpMenge; }
			set
			{
				if (fpMenge == value)
					return;

				isModified = true;
				fpMenge = value;
			}
		}

		/// <summary>
		/// Two dates on the same day count as equal, so changing only the time of day neither
		/// replaces dateEintrag nor sets isModified. Replacing a date with null, or null with a
		/// date, does count as a change.
		/// </summary>
		public FenvitoDate Eintrag
		{
			get { return dateEintrag; }
			set
			{
				if (dateEintrag == value || (dateEintrag != null && value != null && value.Date == dateEintrag.Date))
					return;

				isModified = true;
				dateEintrag = value;
			}
		}

		public FertigungsauftragPosition Auftragsposition
		{
			get { return fap; }
			set
			{
				// Only a change of the position ID counts as a modification. A null value only
				// clears the cached position and keeps positionID.
				if (value == null)
				{
					fap = null;
					return;
				}

				if (positionID != value.ID)
					isModified = true;

				fap = value;
				positionID = value.ID;
			}
		}

		public bool IstNeu
		{
			get { return neu; }
			set
			{
				if (neu == value)
					return;

				isModified = true;
				neu = value;
			}
		}

		public string Bezeichnung
		{
			get { return bezeichnung; }
			set
			{
				if (bezeichnung == value)
					return;

				isModified = true;
				bezeichnung = value;
			}
		}

		public string Positionsnummer
		{
			get { return positionsnummer; }
			set
			{
				if (positionsnummer == value)
					return;

				isModified = true;
				positionsnummer = value;
			}
		}

		/// <summary>
		/// Only a flag: the row is removed the next time Save or SaveLazy runs, not when this is
		/// set.
		/// </summary>
		public bool IstDeleted
		{
			get { return deleted; }
			set
			{
				if (deleted == value)
					return;

				isModified = true;
				deleted = value;
			}
		}

		public string Bemerkungen // nur aus Interface ILagerObjekt => nicht relevant
		{
			get { return ""; }
			set { }
		}

		public Geschäftspartner Geschäftspartner  // nur aus Interface ILagerObjekt => nicht relevant
		{
			get { return null; }
			set { }
		}

		public Lieferant Lieferant // nur aus Interface ILagerObjekt => nicht relevant
		{
			get { return null; }
			set { }
		}

		public Lieferant Hersteller	// nur aus Interface ILagerObjekt => nicht relevant
		{
			get { return null; }
			set { }
		}

		public int LieferantID  // nur aus Interface ILagerObjekt => nicht relevant
		{
			get { return 0; }
			set { }
		}

		public int HerstellerID  // nur aus Interface ILagerObjekt => nicht relevant
		{
			get { return 0; }
			set { }
		}

		/// <summary>
		/// Unlike the other setters, this one does not set isModified, and SaveLazy does not write
		/// the value.
		/// </summary>
		public decimal EKP
		{
			get { return ekp; }
			set { ekp = value; }
		}

		public decimal VKP // nur aus Interface ILagerObjekt => nicht relevant
		{
			get { return 0; }
			set { }
		}

		public FenvitoDate VerfallsDatum // nur aus Interface ILagerObjekt => nicht relevant
		{
			get { return null; }
			set { }
		}

		/// <summary>
		/// Uses the same day-based comparison as Eintrag; only returns (IstEntnahme false) write
		/// this value when saved.
		/// </summary>
		public FenvitoDate HerstellungsDatum
		{
			get { return dateHerstellung; }
			set
			{
				if (dateHerstellung == value || (dateHerstellung != null && value != null && dateHerstellung.Date == value.Date))
					return;

				isModified = true;
				dateHerstellung = value;
			}
		}

		/// <summary>
		/// These explicit ILagerObjekt members convert incoming values with FenvitoDate.From. The
		/// public VerfallsDatum and EinkaufsDatum setters are empty, so writing those two through
		/// the interface has no effect and reading them returns null.
		/// </summary>
		ZephirDate ILagerObjekt.VerfallsDatum { get { return VerfallsDatum; } set { VerfallsDatum = FenvitoDate.From(value); } }
		ZephirDate ILagerObjekt.HerstellungsDatum { get { return HerstellungsDatum; } set { HerstellungsDatum = FenvitoDate.From(value); } }
		ZephirDate ILagerObjekt.EinkaufsDatum { get { return EinkaufsDatum; } set { EinkaufsDatum = FenvitoDate.From(value); } }

		public FenvitoDate EinkaufsDatum // nur aus Interface ILagerObjekt => nicht relevant
		{
			get { return null; }
			set { }
		}

		/// <summary>
		/// Separate decimal quantity for ILagerObjekt callers. It is tracked by isModified but is
		/// independent of the WertEinheit Menge, which is the only quantity SaveLazy stores.
		/// </summary>
		decimal ILagerObjekt.Menge
		{
			get { return menge; }
			set
			{
				if (menge == value)
					return;

				isModified = true;
				menge = value;
			}
		}

		public string Bearbeiter
		{
			get { return bearbeiter; }
			set
			{
				if (bearbeiter == value)
					return;

				isModified = true;
				bearbeiter = value;
			}
		}

		/// <summary>
		/// The getter wraps the list read-only, so callers cannot add or remove items through it;
		/// the setter replaces the list without setting isModified.
		/// </summary>
		public ArrayList EntnahmeEinzelobjekte
		{
			get { return ArrayList.ReadOnly(entnahmeEinzelobjekte); }
			set { entnahmeEinzelobjekte = value; }
		}

		#endregion

		#region Initialisierungen

		/// <summary>
		/// Used by the loaders; neu stays false, so a later SaveLazy updates the existing row
		/// instead of inserting a new one.
		/// </summary>
		private EntnahmeEinlagerungZuo()
		{
			user = User.Current;

			if (user != null)
			{
				dbConn = user.Datenbankverbindung;
				bearbeiter = user.ToString();
			}
		}

		/// <summary>
		/// Starts a new, unsaved record. positionID comes from fap through Auftragsposition and
		/// stays 0 when fap is null, while lagerPlatzID is written to the field directly.
		/// isModified ends up true whatever the setters recorded.
		/// </summary>
		public EntnahmeEinlagerungZuo(FertigungsauftragPosition fap, int auftragID, int lagerPlatzID, WertEinheit menge)
		{
			user = User.Current;

			if (user != null)
			{
				dbConn = user.Datenbankverbindung;
				bearbeiter = user.ToString();
			}

			neu = true;
			this.auftragID = auftragID;
			Auftragsposition = fap;
			this.lagerPlatzID = lagerPlatzID;
			Menge = menge;
			materialentnahmescheinID = 0;
			aSeriennummer = "";
			aChargennummer = "";
			aZeichnungsNummer = "";
			aGebindeNummer = "";
			aVersion = "";
			isModified = true;
		}

		/// <summary>
		/// Runs the other constructor first and only then stores the sheet ID, so Materialschein
		/// lazily loads that sheet on first read.
		/// </summary>
		public EntnahmeEinlagerungZuo(FertigungsauftragPosition fap, int auftragID, int lagerPlatzID, WertEinheit menge, int materialscheinID)
			: this(fap, auftragID, lagerPlatzID, menge)
		{
			this.materialentnahmescheinID = materialscheinID;
		}

		#endregion

		#region static load, entnommenes Material und ausgegebene Mengen holen, save, delete
		/// <summary>
		/// lädt alle ungedruckten Materialentnahmen und Zurücklagerungen zum übergebenen Fertigungsauftrag aus der Datenbank
		/// </summary>
		/// <param name="fap"></param>
		/// <returns></returns>
		public static List<EntnahmeEinlagerungZuo> Load(FertigungsauftragPosition fap)
		{
			// Each row is read into an object made by the private constructor, and rows whose
			// bDurchgefuehrt equals 3 are left out. The given position is assigned to every object
			// as fap, so Auftragsposition needs no further query.
			var returnValue = new List<EntnahmeEinlagerungZuo>();

			string ausdruck =
				"SELECT num.*,fap.aPositionsNummer "+
				"FROM entnahmeeinlagerungzuo num " +
				"JOIN fertigungsauftragsposition fap ON num.PositionID=fap.PositionID AND fap.PositionID=" + fap.ID.ToString() + " " +
				"WHERE num.bDurchgefuehrt<>3";

			try
			{
				using (var dbReader = User.Current.Datenbankverbindung.getResultReaderEx(ausdruck, null))
				{
					while (dbReader.Read())
					{
						var num = new EntnahmeEinlagerungZuo();
						num.auftragID = dbReader.GetInt32("AuftragID");
						num.zuoID = dbReader.GetInt32("ZuoID");
						num.bDurchgeführt = dbReader.GetBoolean("bDurchgefuehrt");
						num.materialentnahmescheinID = dbReader.GetNullsafeInt("MaterialentnahmescheinID");
						num.positionID = dbReader.GetInt32("PositionID");
						num.lagerPlatzID = dbReader.GetInt32("LagerplatzID");
						num.IstEntnahme = dbReader.GetBoolean("bEntnahme");
						num.Serial = dbReader.GetString("aSeriennummer");
						num.Charge = dbReader.GetString("aChargennummer");
						num.Zeichnungsnummer = dbReader.GetString("aZeichnungsnummer");
						num.Version = dbReader.GetString("aVersion");
						num.Gebindenummer = dbReader.GetString("aGebindenummer");
						num.Menge = WE.GetWertEinheit(dbReader, "fpMenge");
						num.Eintrag = dbReader.GetFenvitoDate("dateEintrag");
						num.positionsnummer = dbReader.GetString("aPositionsNummer");
						num.dateHerstellung = dbReader.GetFenvitoDate("dateHerstellung");
						num.entnahmeVorschlagID = dbReader.GetNullsafeInt("entnahmeVorschlagID");
						num.Bearbeiter = dbReader.GetString("aBearbeiter");
						num.LagerEinzelobjektID = dbReader.GetNullsafeInt("LagerEinzelobjektID");
						num.fap = fap;
						// Some fields above are assigned directly, but IstEntnahme, Serial, Menge
						// and similar go through setters that may set isModified; clearing it here
						// makes the loaded object count as unchanged.
						num.isModified = false;
						returnValue.Add(num);
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure, including in reading a column, is rethrown as an
				// ApplicationException whose translated message holds only the inner message; no
				// partial list is returned.
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Nummernzuordnung:\n{0}", new object[] { ex.Message }));
			}

			return returnValue;
		}

		/// <summary>
		/// Merges entries that share Serial, Charge, Zeichnungsnummer and storage place. The first
		/// such entry is kept, and its Menge is replaced by the sum with each later match. The kept
		/// objects are the input instances, so their Menge changes in the input list too. Example:
		/// entries of 2 and 3 with equal keys on place 7 give one entry of 5. Version,
		/// Gebindenummer and IstEntnahme are not compared.
		/// </summary>
		public static List<EntnahmeEinlagerungZuo> Bündeln(List<EntnahmeEinlagerungZuo> list)
		{
			List<EntnahmeEinlagerungZuo> returnValue = new List<EntnahmeEinlagerungZuo>();

			foreach (EntnahmeEinlagerungZuo entnahmeEinlagerungZuo in list)
			{
				bool isInReturnList = false;

				foreach (EntnahmeEinlagerungZuo einlagerungZuo in returnValue)
				{
					if (entnahmeEinlagerungZuo.Serial == einlagerungZuo.Serial &&
					    entnahmeEinlagerungZuo.Charge == einlagerungZuo.Charge &&
					    entnahmeEinlagerungZuo.Zeichnungsnummer == einlagerungZuo.Zeichnungsnummer &&
					    entnahmeEinlagerungZuo.lagerPlatzID == einlagerungZuo.lagerPlatzID)
					{
						// If the addition throws, the exception is swallowed and the search goes
						// on with the next collected entry; if no entry accepts the sum, the item
						// is added as a separate entry.
						try
						{
							einlagerungZuo.Menge += entnahmeEinlagerungZuo.Menge;
							isInReturnList = true;
							break;
						}
						catch
						{
						}
					}
				}

				if (!isInReturnList)
				{
					returnValue.Add(entnahmeEinlagerungZuo);
				}
			}

			return returnValue;
		}

		/// <summary>
		/// lädt alle nicht gedruckten Materialentnahmeobjekte bezogen auf einen Auftrag oder einen speziellen Materialentnahmeschein
		/// </summary>
		/// <param name="auftragID">ID des Auftrags, wenn 0 wird materialentnahmescheinID verwendet</param>
		/// <param name="materialentnahmescheinID">ID des Materialentnahmescheins, wenn 0 werden alle nicht gedruckten Entnahmeobjekte zurückgegeben</param>
		/// <param name="nurNichtDurchgeführt">wenn true, werden nur Entnahmeobjekte zurückgegeben, die noch nicht entnommen oder zurückgelagert wurden</param>
		/// <returns></returns>
		public static List<EntnahmeEinlagerungZuo> Load(int auftragID, int materialentnahmescheinID, bool nurNichtDurchgeführt)
		{
			// With nurNichtDurchgeführt, only rows whose bDurchgefuehrt is 0 are read; otherwise
			// all rows except those with 3. A non-zero auftragID takes precedence and
			// materialentnahmescheinID is then ignored, and with both 0 no further condition is
			// added. Example: Load(0, 15, true) returns only not-yet-carried-out rows of sheet 15.
			var returnValue = new List<EntnahmeEinlagerungZuo>();

			var ausdruck = new StringBuilder().
				Append("SELECT num.*,fap.aPositionsNummer").
				Append(" FROM entnahmeeinlagerungzuo num").
				Append(" JOIN fertigungsauftragsposition fap ON num.PositionID=fap.PositionID").
				Append(" WHERE bDurchgefuehrt").
				Append(nurNichtDurchgeführt ? "=0" : "<>3");

			if (auftragID != 0)
			{
				ausdruck.Append(" AND num.AuftragID=").Append(auftragID);
			}
			else if (materialentnahmescheinID != 0)
			{
				ausdruck.Append(" AND num.MaterialentnahmescheinID=").Append(materialentnahmescheinID);
			}

			try
			{
				using (var dbReader = User.Current.Datenbankverbindung.getResultReaderEx(ausdruck.ToString(), null))
				{
					while (dbReader.Read())
					{
						var num = new EntnahmeEinlagerungZuo();
						num.auftragID = dbReader.GetInt32("AuftragID");
						num.zuoID = dbReader.GetInt32("ZuoID");
						num.bDurchgeführt = dbReader.GetBoolean("bDurchgefuehrt");
						num.materialentnahmescheinID = dbReader.GetNullsafeInt("MaterialentnahmescheinID");
						num.positionID = dbReader.GetInt32("PositionID");
						num.lagerPlatzID = dbReader.GetInt32("LagerplatzID");
						num.IstEntnahme = dbReader.GetBoolean("bEntnahme");
						num.Serial = dbReader.GetString("aSeriennummer");
						num.Charge = dbReader.GetString("aChargennummer");
						num.Zeichnungsnummer = dbReader.GetString("aZeichnungsnummer");
						num.Version = dbReader.GetString("aVersion");
						num.Gebindenummer = dbReader.GetString("aGebindenummer");
						num.Menge = WE.GetWertEinheit(dbReader, "fpMenge");
						num.Eintrag = dbReader.GetFenvitoDate("dateEintrag");
						num.positionsnummer = dbReader.GetString("aPositionsNummer");
						num.dateHerstellung = dbReader.GetFenvitoDate("dateHerstellung");
						num.entnahmeVorschlagID = dbReader.GetNullsafeInt("entnahmeVorschlagID");
						num.Bearbeiter = dbReader.GetString("aBearbeiter");
						num.LagerEinzelobjektID = dbReader.GetNullsafeInt("LagerEinzelobjektID");
						// Unlike the position-based Load, this one leaves Auftragsposition null,
						// while positionID and Positionsnummer are filled.
						num.isModified = false;
						returnValue.Add(num);
					}
				}
			}
			catch (Exception ex)
			{
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Nummernzuordnung:\n{0}", new object[] { ex.Message }));
			}

			return returnValue;
		}

		/// <summary>
		/// Forces isModified so that an existing row is updated even when no setter recorded a
		/// change.
		/// </summary>
		public void Save()
		{
			isModified = true;
			SaveLazy();
		}

		/// <summary>
		/// Chooses by flags: IstDeleted removes the row, IstNeu inserts it and stores the new
		/// ZuoID, and otherwise the row is updated only while isModified is set. The delete branch
		/// runs before the try, so its errors are not wrapped.
		/// </summary>
		public void SaveLazy()
		{
			if (deleted)
			{
				Delete();
				return;
			}

			try
			{
				// A sheet ID already present is kept; only when it is 0 is it taken from
				// Materialschein, and it stays 0 when there is none.
				if (materialentnahmescheinID == 0)
				{
					materialentnahmescheinID = (Materialschein != null) ? Materialschein.ID : 0;
				}

				// Menge is written as its value and its current unit, so it must be set before
				// saving.
				ParameterArray pa = new ParameterArray { new Parameter("PositionID", PositionID), new Parameter("AuftragID", AuftragID), new Parameter("MaterialentnahmescheinID", DB_Connection.NullsafeInt(materialentnahmescheinID)), new Parameter("bEntnahme", IstEntnahme), new Parameter("bDurchgefuehrt", bDurchgeführt), new Parameter("aSeriennummer", Serial), new Parameter("aChargennummer", Charge), new Parameter("aZeichnungsnummer", Zeichnungsnummer), new Parameter("aVersion", Version), new Parameter("aGebindenummer", Gebindenummer), new Parameter("fpMenge", Menge.Wert), new Parameter("fpMengeWE", Menge.AktEinheit), new Parameter("dateEintrag", Eintrag), new Parameter("LagerplatzID", lagerPlatzID), new Parameter("aBearbeiter", bearbeiter), new Parameter("LagerEinzelobjektID", DB_Connection.NullsafeInt(LagerEinzelobjektID)) };
				// Withdrawals store the proposal reference and returns store the production date;
				// the other kind's column is not written, so an update leaves it as it was.
				if (IstEntnahme)
				{
					pa.Add(new Parameter("entnahmeVorschlagID", DB_Connection.NullsafeInt(entnahmeVorschlagID)));
				}
				else
				{
					pa.Add(new Parameter("dateHerstellung", dateHerstellung));
				}

				if (IstNeu)
				{
					zuoID = dbConn.InsertValues_ID("EntnahmeEinlagerungZuo", pa.ToArray());
					// Clearing IstNeu through its setter marks the object as modified, which the
					// reset just after this clears again.
					IstNeu = false;
				}
				else if (isModified)
				{
					dbConn.UpdateValues("EntnahmeEinlagerungZuo", "ZuoID=" + ID.ToString(), pa.ToArray());
				}

				isModified = false;
			}
			catch (Exception ex)
			{
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern der Nummernzuordnung:\n{0}", new object[] { ex.Message }));
			}
		}

		/// <summary>
		/// Removes the row with this ZuoID directly through dbConn; the object's flags stay
		/// unchanged, and errors are not wrapped.
		/// </summary>
		public void Delete()
		{
			dbConn.DeleteRow("EntnahmeEinlagerungZuo", "ZuoID=" + ID.ToString());
		}

		public static List<EntnahmeEinlagerungZuo> GetEntnommenesMaterial(Fertigungsauftrag auftrag, MatZuordnungBase matPos)
		{
			return GetEntnommenesMaterial(auftrag, matPos, null);
		}

		/// <summary>
		/// Returns carried-out withdrawals for one material position of an order, optionally
		/// limited to one storage place. The inner joins require a proposal with this MatPosID and
		/// a sheet of this order, so rows lacking either are not returned. A null auftrag or matPos
		/// gives an empty list without a query.
		/// </summary>
		public static List<EntnahmeEinlagerungZuo> GetEntnommenesMaterial(Fertigungsauftrag auftrag, MatZuordnungBase matPos, int? LagerplatzID)
		{
			var returnValue = new List<EntnahmeEinlagerungZuo>();

			if (auftrag != null && matPos != null)
			{
				try
				{
					string ausdruck = "SELECT e.* FROM entnahmeeinlagerungzuo e " +
						"JOIN entnahmevorschlag ev ON e.EntnahmevorschlagID=ev.EntnahmevorschlagID " +
						"AND ev.MatPosID=" + matPos.MatZuOrdnungID + " " +
						"JOIN Materialentnahmeschein m ON e.MaterialentnahmescheinID=m.MaterialentnahmescheinID " +
						"AND m.AuftragID=" + auftrag.ID + " " +
						"WHERE e.bDurchgefuehrt=1 AND e.bEntnahme=1";

					if (LagerplatzID != null)
						ausdruck += " AND e.LagerplatzID=" + LagerplatzID;

					using (var dbReader = User.Current.Datenbankverbindung.getResultReaderEx(ausdruck, null))
					{
						while (dbReader.Read())
						{
							var num = new EntnahmeEinlagerungZuo();
							num.auftragID = dbReader.GetInt32("AuftragID");
							num.zuoID = dbReader.GetInt32("ZuoID");
							num.bDurchgeführt = dbReader.GetBoolean("bDurchgefuehrt");
							num.materialentnahmescheinID = dbReader.GetNullsafeInt("MaterialentnahmescheinID");
							num.positionID = dbReader.GetInt32("PositionID");
							num.lagerPlatzID = dbReader.GetInt32("LagerplatzID");
							num.IstEntnahme = dbReader.GetBoolean("bEntnahme");
							num.Serial = dbReader.GetString("aSeriennummer");
							num.Charge = dbReader.GetString("aChargennummer");
							num.Zeichnungsnummer = dbReader.GetString("aZeichnungsnummer");
							num.Version = dbReader.GetString("aVersion");
							num.Gebindenummer = dbReader.GetString("aGebindenummer");
							num.Menge = WE.GetWertEinheit(dbReader, "fpMenge");
							num.Eintrag = dbReader.GetFenvitoDate("dateEintrag");
							num.dateHerstellung = dbReader.GetFenvitoDate("dateHerstellung");
							num.entnahmeVorschlagID = dbReader.GetNullsafeInt("entnahmeVorschlagID");
							num.Bearbeiter = dbReader.GetString("aBearbeiter");
							// Positionsnummer and LagerEinzelobjektID are not read here and keep
							// their defaults.
							num.isModified = false;
							returnValue.Add(num);
						}
					}
				}
				catch (Exception ex)
				{
					throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden des entnommenen Materials:\n{0}", new object[] { ex.Message }));
				}
			}
			return returnValue;
		}

		public static WertEinheit GetEntnommeneMenge(Fertigungsauftrag auftrag, MatZuordnungBase matPos)
		{
			return GetEntnommeneMenge(auftrag, matPos, null);
		}

		/// <summary>
		/// Sums Menge over the rows from GetEntnommenesMaterial with the WertEinheit + operator,
		/// starting from the first row's Menge. It returns null, not zero, when no row matches.
		/// Example: withdrawals of 4 and 6 in the same unit give 10.
		/// </summary>
		public static WertEinheit GetEntnommeneMenge(Fertigungsauftrag auftrag, MatZuordnungBase matPos, int? LagerplatzID)
		{
			var entnahmeEinlagerungZuoList = GetEntnommenesMaterial(auftrag, matPos, LagerplatzID);

			WertEinheit returnValue = null;

			foreach (var entnahmeEinlagerungZuo in entnahmeEinlagerungZuoList)
			{
				if (entnahmeEinlagerungZuo.WurdeDurchgeführt)
				{
					if (returnValue == null)
					{
						returnValue = entnahmeEinlagerungZuo.Menge;
					}
					else
					{
						returnValue += entnahmeEinlagerungZuo.Menge;
					}
				}
			}

			return returnValue;
		}
		#endregion

		#region EntnahmeEinlagerung

		/// <summary>
		/// Books a further carried-out withdrawal of menge from stock object leoID by copying this
		/// entry's identifying data into a new record, which is saved at once; this entry itself is
		/// not changed. The quantity is converted from the VK unit to the PPS unit of the article
		/// behind the stock object's variant.
		/// </summary>
		public void Create(int leoID, decimal menge)
		{
			Artikel artikel = Artikel.Load((new WaWi.Artikel.Lagerverwaltung.LagerEinzelobjekt(leoID).VariantenID));
			EntnahmeEinlagerungZuo newEeZu = new EntnahmeEinlagerungZuo(fap, auftragID, lagerPlatzID, new WertEinheit(artikel.BasisArtikel.VkEinheitZuPpsEinheit(menge), artikel.BasisArtikel.PPSEinheit));
			newEeZu.positionID = positionID;
			newEeZu.LagerEinzelobjektID = leoID;
			newEeZu.Bearbeiter = this.Bearbeiter;
			// Bemerkungen, EinkaufsDatum, Lieferant, VerfallsDatum and VKP have empty setters, so
			// copying them has no effect.
			newEeZu.Bemerkungen = this.Bemerkungen;
			newEeZu.Bezeichnung = this.Bezeichnung;
			newEeZu.Charge = this.Charge;
			newEeZu.EinkaufsDatum = this.EinkaufsDatum;

			// The entry date comes from the database clock, not the local one.
			newEeZu.Eintrag = new FenvitoDate(dbConn.GetDateTime());
			// When this entry refers to a withdrawal proposal, a new proposal is built with the
			// same variant, place, position and material position but quantity 0 in the new
			// record's unit, and the new record points to it.
			if (this.EntnahmeVorschlagID != 0)
			{
				Entnahmevorschlag ev = new Entnahmevorschlag(entnahmeVorschlagID);
				newEeZu.EntnahmeVorschlagID = new Entnahmevorschlag(ev.VarID, ev.LagerPlatzID, ev.FapID, new WertEinheit(0, newEeZu.Menge.AktEinheit), ev.MatPosID).ID;
			}
			newEeZu.IstEntnahme = true;
			newEeZu.Lieferant = this.Lieferant;
			newEeZu.Materialschein = this.Materialschein;
			newEeZu.Positionsnummer = this.Positionsnummer;
			newEeZu.Serial = this.Serial;
			newEeZu.Gebindenummer = this.Gebindenummer;
			newEeZu.VerfallsDatum = this.VerfallsDatum;
			newEeZu.Version = this.Version;

			newEeZu.VKP = this.VKP;
			newEeZu.WurdeDurchgeführt = true;
			newEeZu.Zeichnungsnummer = this.Zeichnungsnummer;
			// The record is new, so Save inserts it. Because it is flagged as carried out,
			// GetEntnommenesMaterial finds it once its proposal and sheet match that query.
			newEeZu.Save();
		}

		/// <summary>
		/// Stock object ID, saved as LagerEinzelobjektID. Both Load methods fill it, while
		/// GetEntnommenesMaterial leaves it 0.
		/// </summary>
		public int LagerEinzelobjektID
		{
			get { return leoID; }
			set
			{
				if (leoID == value)
					return;

				isModified = true;
				leoID = value;
			}
		}

		#endregion
	}
}
