/*
 * Represents one warehouse location (a row of table lagerort) with its address, areas and contact
 * data, and provides static helpers for warehouse labels, special areas and lock checks. An
 * instance is filled by Load from the database, or created by the copy constructor, which inserts
 * a new row at once. Editing follows the DataRowLocker protocol: QueryEditmode takes the lock and
 * reloads, Save writes areas, address and row in one transaction, and Reject or LeaveEditmode end
 * the edit. Stock value, last movement and delete blockers are read with ad-hoc SQL queries and
 * never cached.
 */
using WindowsControlLibrary;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.Misc;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Data;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using System.Runtime.CompilerServices;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;

namespace WaWi.Artikel.Lagerverwaltung
{
	/// <summary>
	/// Keeps the lagerort row in memory. A change becomes permanent only through Save, apart from
	/// the insert done by the copy constructor and the delete done by Delete or Reject.
	/// </summary>
	public class Lager :ILockableDatensatz, IDatensatz, IDatabaseRow
    {
		public int Durchlaufzeit;
		/// <summary>
		/// Loaded with GetNullsafeInt and written back through DB_Connection.NullsafeInt, so an
		/// empty PersIDSachbearbeiter column survives a round trip.
		/// </summary>
		public int BearbeiterID;
		public string bezeichnung;
		/// <summary>
		/// Values of eTyp. The IstHauptlagerOrt, IstHilfslagerOrt and IstZusatzlagerOrt properties
		/// compare against these three values.
		/// </summary>
		public static readonly int Hilfslager_LagerortTyp = -1;
		public static readonly int Hauptlager_LagerortTyp = 0;
		public static readonly int Zusatzlager_LagerortTyp = 1;
		/// <summary>
		/// Fixed database IDs of special areas and places. The static Get...Lager helpers below
		/// pass them to LagerManager.
		/// </summary>
		public static readonly int ReparaturLagerBereichID = 100;
		public static readonly int InventurLagerBereichID = 3;
		public static readonly int InventurLagerPlatzID = 3;
		public static readonly int WareneingangsLagerBereichID = 2;
		public static readonly int WarenausgangsLagerBereichID = 4;
		public static readonly int KonsignationsLagerID = 200;
		public static readonly int HilfslagerlagerortID = 1;
		public static readonly string Separator = " • "; // '* Achtung: ähnliches Zeichen, das bei Tastatur aber nicht verfügbar ist
		public static readonly string Separator2 = "•• "; // '* ähnliches Zeichen
		private WindowsControlLibrary.Benutzerverwaltung.User user;
		private bool modified;
		private bool isnew;
		/// <summary>
		/// Location type, compared against the *_LagerortTyp constants. New locations get 1, which
		/// is Zusatzlager_LagerortTyp.
		/// </summary>
		private int eTyp;
		private int lagerID;
		private WindowsControlLibrary.AnschriftControls.Anschrift anschrift;
		/// <summary>
		/// Number allocator. It is set only in the copy constructor, so only a newly created
		/// location commits its number in Save.
		/// </summary>
		private LaufnummerAlpha lfdnr;
		/// <summary>
		/// Lock and version tracker for this lagerort row. It must be created once lagerID is
		/// known, because it is keyed on LagerortID.
		/// </summary>
		private DataRowLocker rowLocker;
		private string lagernummer;
		/// <summary>
		/// The area flagged IsDefault, found by Load, or created by the copy constructor when areas
		/// are not copied.
		/// </summary>
		private LagerBereich defaultBereich;
		public bool Lagersperre;
		public string Notizen;
		public string Tel;
		public string Fax;
		public string Email;
		public string Vorw;
		public string Mobil;
		public string MobilVorw;
		public bool Archiviert;
		[ZephirNonSerialisable]
		public readonly DB_Connection dbConn;
		/// <summary>
		/// Overwritten by Load from bBedarfsliste. The initial true value only matters before a
		/// load or copy sets it.
		/// </summary>
		public bool Bedarfsliste = true;
		[ZephirNonSerialisable]
        public ZephirDate AngelegtAm;
		/// <summary>
		/// Areas of this location. Delete, Save and Reject iterate this list, and the copy
		/// constructor fills it with copied areas.
		/// </summary>
		public List<LagerBereich> LagerBereiche;
		#region Konstruktoren
		/// <summary>
		/// Creates a new location from location 1 (the standard location) without copying its
		/// areas. The inserted row at first carries the "Kopie von" name. The name set here exists
		/// only in memory until Save.
		/// </summary>
		public Lager()
			: this(new Lager(1), false)
		{
			bezeichnung = Sprachtools.Translate("Lager #") + Nummer;
			eTyp = 1;
        }
        /// <summary>
        /// Loads an existing location by ID, using the current user's database connection. Load
        /// throws ApplicationException if the row is missing.
        /// </summary>
        public Lager(int LagerID)
        {
			user = WindowsControlLibrary.Benutzerverwaltung.User.Current;
			dbConn = user.Datenbankverbindung;
            lagerID = LagerID;
            Load(null);
        }
        /// <summary>
        /// Same as the ID constructor, but while scanning the areas Load reuses LB instead of
        /// constructing a new object when their IDs match.
        /// </summary>
        public Lager(int LagerID, LagerBereich LB)
        {
			user = WindowsControlLibrary.Benutzerverwaltung.User.Current;
			dbConn = user.Datenbankverbindung;
            lagerID = LagerID;
            Load(LB);
        }
        /// <summary>
        /// Copies another location into a newly inserted lagerort row. When Kopieren is false, a
        /// new default area is created instead of copying the areas.
        /// </summary>
        public Lager(Lager Lager, bool Kopieren)
        {
			LagerBereiche = new List<LagerBereich>();
			dbConn = Lager.dbConn;
			user = Lager.user;
			// The address copy, number allocation and row insert share one transaction. If any
			// step throws, no partial row or address is left committed.
			try
            {
                dbConn.BeginTransaction();
                anschrift = new Anschrift(Lager.Anschrift);
                lfdnr = new LaufnummerAlpha(NummerTyp.Lagernummer, "lagerort", "anummer");
                // Forbids the alphanumeric variant for this counter, so the allocated number
                // cannot be "0". IstHilfslagerOrt treats number "0" as the auxiliary location.
                lfdnr.SetAllowAlpha("aLagerortNr", false); // die Nummer 0 ist verboten (sonst kann man die Hilfslager-Nummer0 doppelt vergeben)
                lagernummer = lfdnr.Nummer;
                AngelegtAm = new ZephirDate(dbConn.GetDate());
                bezeichnung = Sprachtools.Translate("Kopie von ") + Lager.BezeichnungOhneHilflager;
                lagerID = dbConn.InsertValues_ID("lagerort", new Parameter("eTyp", 1), new Parameter("AnschriftID", anschrift.AnschriftID), new Parameter("aNummer", lagernummer), new Parameter("aBez", bezeichnung), new Parameter("AngelegtAm", AngelegtAm.Date));
                dbConn.Commit();
                // The row already exists in the database. isnew makes Reject delete it again if
                // the user discards the new location.
                isnew = true;
                modified = true;
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                throw ex;
            }
            // Contact data, flags and notes are copied only in memory, after the commit. They
            // reach the database with the next Save.
            BearbeiterID = Lager.BearbeiterID;
            Durchlaufzeit = Lager.Durchlaufzeit;
            Email = Lager.Email;
            Fax = Lager.Fax;
            Bedarfsliste = Lager.Bedarfsliste;
            Lagersperre = Lager.Lagersperre;
            Mobil = Lager.Mobil;
            MobilVorw = Lager.MobilVorw;
            Tel = Lager.Tel;
            Vorw = Lager.Vorw;
            Notizen = Lager.Notizen;
            if ((Kopieren == false))
            {
                defaultBereich = new LagerBereich(this, true);
            }
			// Replaces the database date stored by the insert with the local clock value. Save
			// writes this in-memory value.
			AngelegtAm = new ZephirDate(DateTime.Now);
            if (Kopieren == true)
            {
                // Each area is copied with LagerBereich.kopieren onto this new location and
                // collected in LagerBereiche, so Save persists the copies.
                foreach (LagerBereich lb in Lager.LagerBereiche)
                {
                    LagerBereich kopie = LagerBereich.kopieren(lb, this, true);
                    LagerBereiche.Add(kopie);
                }
            }
			// Created last, once lagerID holds the ID of the inserted row.
			rowLocker = CreateRowVersionInfo();
        }
        #endregion
        #region Properties

        [ZephirNonSerialisable]
        public WindowsControlLibrary.Benutzerverwaltung.User User
		{
			get
			{
				return user;
			}
			set
			{
				user = value;
			}
		}

		/// <summary>
		/// Anschrift des Lagers
		/// </summary>
		public WindowsControlLibrary.AnschriftControls.Anschrift Anschrift
		{
			get
			{
				return anschrift;
			}
		}

		public LagerBereich DefaultBereich
		{
			get
			{
				return defaultBereich;
			}
		}

		/// <summary>
		/// Runs a query on every read; the value is not stored.
		/// </summary>
		public ZephirDate LetzteLagerBewegung
		{
			get
			{
				return GetLetzteLagerbewegung();
			}
		}

		/// <summary>
		/// Delegates to the row locker. Save refuses to run unless this is true.
		/// </summary>
		[ZephirNonSerialisable]
        public bool Editiermodus
		{
			get
			{
				return rowLocker.Editiermodus;
			}
		}

		/// <summary>
		/// true, wenn das Lager seit dem Laden gespeichert wurde (z.B. von einem anderen Benutzer).
		/// </summary>
		[ZephirNonSerialisable]
		public bool RowLockerVersionChanged
		{
			get
			{
				return rowLocker.VersionChanged;
			}
		}

		[ZephirNonSerialisable]
        public bool IsNew
		{
			get
			{
				return isnew;
			}
		}

		/// <summary>
        /// Gibt an ob das Lager ein Hauptlager ist
        /// </summary>
        public bool IstHauptlagerOrt
        {
            get
            {
                return eTyp == Hauptlager_LagerortTyp;
            }
        }
        /// <summary>
        /// Gibt an ob das Lager ein Hilfslager ist
        /// </summary>
        public bool IstHilfslagerOrt
        {
            // Number "0" counts as auxiliary regardless of eTyp. Otherwise eTyp must equal
            // Hilfslager_LagerortTyp (-1).
            get
            {
                //Zur Zeit wird das Hilfslager noch durch die Lagernummer 0 zu erkennen sein. Die Zulässigkeit der eBuchStat wird in LagerBuch.BuchungHinzufügen geprüft
                if ((lagernummer == "0"))
                {
                    return true;
                }
                else
                {
                    return eTyp == Hilfslager_LagerortTyp;
                }
            }
        }
        /// <summary>
        /// Gibt an ob das Lager ein Zusatzlager ist
        /// </summary>
        public bool IstZusatzlagerOrt
        {
            get
            {
                return eTyp == Zusatzlager_LagerortTyp;
            }
        }

		[ZephirNonSerialisable]
        public bool Modified
		{
			get
			{
				return modified;
			}
		}

        /// <summary>
        /// Gibt den aktuellen Lagerwert des Lagers zurück
        /// </summary>
        public decimal Lagerwert
        {
            // Rounded to 2 decimals on every read. Save also reads it and stores the result in
            // column Lagerwert.
            get
            {
                return WindowsControlLibrary.FMath.Round(GetAktLagerwert(lagerID), 2); // '* Aus Performance gründen Aktueller Lagerwert (TeileLagerWert())
            }
        }
        /// <summary>
        /// Gibt die Lagerid zurück
        /// </summary>
        /// <returns >Lagerid</returns>
        public int ID
		{
			get
			{
				return lagerID;
			}
        }
        public int LagerID
		{
			get
			{
				return lagerID;
			}
        }
        /// <summary>
        /// Gibt die Lagernummer an
        /// </summary>
        public string Nummer
        {
            get
            {
                return lagernummer;
            }
            set
            {
                lagernummer = value;
            }
        }
        /// <summary>
        /// Gibt die Lagerbezeichnung an
        /// </summary>
        public string Bezeichnung
        {
            get
            {
                // Only the auxiliary location's stored name is passed through TranslateVar. All
                // other names are returned as stored.
                if (IstHilfslagerOrt)
                {
                    return Sprachtools.TranslateVar(bezeichnung);
                }
                else
                {
                    return bezeichnung;
                }
            }
            set
            {
                bezeichnung = value;
            }
        }
        /// <summary>
        /// Gibt die Lagerbezeichnung an
        /// </summary>
        public string BezeichnungOhneHilflager
        {
            // Raw stored name, without the translation that Bezeichnung applies to the auxiliary
            // location.
            get
            {
                return bezeichnung;
            }
        }
        #endregion

        /// <summary>
        /// Prüft ob Lagernummer schon vergeben ist.
        /// </summary>
        public bool CheckNummer(string Nummer)
		{
			// Returns true when another location (different LagerOrtID) already uses this number.
			// True means the number is taken, not that it is valid. Locations with no number
			// collision return false.
			return dbConn.getScalar("SELECT LagerOrtID FROM lagerort WHERE LagerOrtID<>" + lagerID + " AND aNummer=" + DbTools.ValueToDBValue(Nummer)) != null;
        }

		/// <summary>
		/// Binds the locker to table lagerort, key column LagerortID, and the current lagerID.
		/// </summary>
		private DataRowLocker CreateRowVersionInfo()
		{
			return new DataRowLocker(user, "lagerort", "LagerortID", lagerID);
		}
		/// <summary>
		/// Löscht das Lager
		/// </summary>
		/// <remarks>
		/// Zunächst müssen alle Bereiche des Lagers gelöscht werden
		/// </remarks>
		public void Delete()
        {
			// Location 1 is the standard location. The parameterless constructor also copies it as
			// a template.
			if (LagerID == 1)
			{
				throw new ApplicationException(Sprachtools.Translate("Das Standardlager darf nicht gelöscht werden."));
			}
			// Takes the edit lock and, when it succeeds, reloads the row and areas. The boolean
			// result is not checked here.
			QueryEditmode();
			try
            {
                dbConn.BeginTransaction();
                // The loop ends only if each LagerBereich.Delete removes its entry from
                // LagerBereiche. Otherwise index 0 would be deleted again and again.
                while (LagerBereiche.Count != 0)
                {
                    LagerBereiche[0].Delete();
                }
                // Areas are removed first, then the location row, then its address, all inside one
                // transaction.
                dbConn.nonquery("DELETE FROM lagerort WHERE LagerOrtID=" + lagerID.ToString());
                Anschrift.Delete();
                modified = false;
				dbConn.Commit();
			}
            catch (ZephirConstraintException)
            {
                dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Das Lager konnte nicht gelöscht werden, da es noch verwendet wird."));
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                LeaveEditmode();
                throw ex;
            }
        }
        /// <summary>
        /// Collects human-readable reasons why this location cannot be deleted, one per line ending
        /// in "\r\n". An empty string means none of the four checks found a reference.
        /// </summary>
        public string DeleteConstraints()
        {
            string constraints = "";
            StringBuilder sbSQL = new StringBuilder();
            // First check: a lagereinrichtung uses a place of this location as its standard place.
            // Only the first hit matters, so a single line is added at most.
            sbSQL.Append("SELECT e.StandardlagerID FROM lagereinrichtung e");
            sbSQL.Append(" JOIN lagerplatz lp ON lp.LagerplatzID=e.StandardlagerID AND lp.LagerortID=").Append(ID);
            using (IDataReaderEx res = dbConn.getResultReaderEx(sbSQL.ToString(), new Parameter[0]))
            {
                if (res.Read())
                    constraints += Sprachtools.Translate("Lager ist Standardlager.") + "\r\n";
            }
			sbSQL.Clear();
            // Second check: articles with single objects or variant stock on a place of this
            // location, or order objects planned there. UNION removes duplicates, so an article
            // appears once, e.g. "'A100 - Schraube'".
            sbSQL.Append("SELECT DISTINCT v.aartikelnummer,v.abez FROM varianten v JOIN lagereinzelobjekte leo ON leo.variantenid=v.variantenid");
            sbSQL.Append(" JOIN lagerplatz lp ON lp.lagerplatzid=leo.lagerplatzid AND lp.lagerortid=").Append(ID);
            sbSQL.Append(" UNION SELECT DISTINCT v.aartikelnummer,v.abez FROM varianten v JOIN lagervariante lv ON lv.variantenid=v.variantenid");
            sbSQL.Append(" JOIN lagerplatz lp ON lp.lagerplatzid=lv.lagerplatzid AND lp.lagerortid=").Append(ID);
            sbSQL.Append(" UNION SELECT DISTINCT v.aartikelnummer,v.abez FROM varianten v JOIN bestellungartikelobjekt o ON o.variantenid=v.variantenid");
            sbSQL.Append(" JOIN lagerplatz lp ON lp.lagerplatzid=o.lagerplatzid AND lp.lagerortid=").Append(ID);
            using (IDataReaderEx res = dbConn.getResultReaderEx(sbSQL.ToString(), new Parameter[0]))
            {
                while (res.Read())
                    constraints += Sprachtools.Translate("Artikel {0} hat noch Lagerbestand oder Lagerplanungen.", "'" + res.GetString("aartikelnummer") + " - " + res.GetString("abez") + "'") + "\r\n";
            }
			sbSQL.Clear();
            // Third check: purchase documents whose order positions, order objects, purchase
            // positions, purchase objects or default place point into this location. Each is shown
            // as type code plus document number.
            sbSQL.Append("SELECT DISTINCT bl.belegnummer,bl.belegtyp FROM einkaufbeleg bl JOIN bestellungartikelpositionen p ON p.bestellungid=bl.belegid");
            sbSQL.Append(" JOIN lagerplatz lp ON lp.lagerplatzid=p.lagerplatzid AND lp.lagerortid=").Append(ID);
            sbSQL.Append(" UNION SELECT DISTINCT bl.belegnummer,bl.belegtyp FROM bestellungartikelobjekt o");
            sbSQL.Append(" JOIN bestellungartikelpositionen p ON p.bestellungartikelpositionenid=o.bestellungartikelpositionenid");
            sbSQL.Append(" JOIN lagerplatz lp ON lp.lagerplatzid=o.lagerplatzid AND lp.lagerortid=").Append(ID);
            sbSQL.Append(" JOIN einkaufbeleg bl ON p.bestellungid=bl.belegid");
            sbSQL.Append(" UNION SELECT DISTINCT bl.belegnummer,bl.belegtyp FROM einkaufbeleg bl JOIN einkaufartikelpositionen p ON p.belegid=bl.belegid");
            sbSQL.Append(" JOIN lagerplatz lp ON lp.lagerplatzid=p.lagerplatzid AND lp.lagerortid=").Append(ID);
            sbSQL.Append(" UNION SELECT DISTINCT bl.belegnummer,bl.belegtyp FROM  einkaufartikelobjekt o");
            sbSQL.Append(" JOIN einkaufartikelpositionen p ON p.einkaufartikelpositionenid=o.einkaufartikelpositionenid");
            sbSQL.Append(" JOIN lagerplatz lp ON lp.lagerplatzid=p.lagerplatzid AND lp.lagerortid=").Append(ID);
            sbSQL.Append(" JOIN einkaufbeleg bl ON p.belegid=bl.belegid");
            sbSQL.Append(" UNION SELECT DISTINCT bl.belegnummer,bl.belegtyp FROM einkaufbeleg bl JOIN einkaufbeleg b ON b.belegid=bl.belegid");
            sbSQL.Append(" JOIN lagerplatz lp ON lp.lagerplatzid=b.defaultlagerplatzid AND lp.lagerortid=").Append(ID);
            using (IDataReaderEx res = dbConn.getResultReaderEx(sbSQL.ToString(), new Parameter[0]))
            {
                while (res.Read())
                    constraints += Sprachtools.Translate("Beleg {0} verwendet das Lager.", BelegeToolkit.BelegTypKurzzeichen((BelegTyp)res.GetInt32("BelegTyp")) + res.GetInt64("belegnummer").ToString()) + "\r\n";
            }
			sbSQL.Clear();
            // Fourth check: production order positions with a removal proposal, a direct place or
            // a removal/storage assignment in this location. The result names the order number and
            // position number.
            sbSQL.Append("SELECT DISTINCT fap.apositionsnummer,f.aauftragnummer FROM fertigungsauftragsposition fap");
            sbSQL.Append(" JOIN entnahmevorschlag e ON e.fapid=fap.positionid");
            sbSQL.Append(" JOIN lagerplatz lp ON lp.lagerplatzid=e.lagerplatzid AND lp.lagerortid=").Append(ID);
            sbSQL.Append(" JOIN fertigungsauftrag f ON f.auftragid=fap.auftragid");
            sbSQL.Append(" UNION SELECT DISTINCT fap.apositionsnummer,f.aauftragnummer FROM fertigungsauftragsposition fap");
            sbSQL.Append(" JOIN lagerplatz lp ON lp.lagerplatzid=fap.lagerplatzid AND lp.lagerortid=").Append(ID);
            sbSQL.Append(" JOIN fertigungsauftrag f ON f.auftragid=fap.auftragid");
            sbSQL.Append(" UNION SELECT DISTINCT fap.apositionsnummer,f.aauftragnummer FROM fertigungsauftragsposition fap");
            sbSQL.Append(" JOIN entnahmeeinlagerungzuo e ON e.positionid=fap.positionid");
            sbSQL.Append(" JOIN lagerplatz lp ON lp.lagerplatzid=e.lagerplatzid AND lp.lagerortid=").Append(ID);
            sbSQL.Append(" JOIN fertigungsauftrag f ON f.auftragid=fap.auftragid");
            using (IDataReaderEx res = dbConn.getResultReaderEx(sbSQL.ToString(), new Parameter[0]))
            {
                while (res.Read())
                    constraints += Sprachtools.Translate("Fertigungsauftrag {0} verwendet das Lager in Position {1}.", res.GetString("aauftragnummer"), res.GetString("apositionsnummer")) + "\r\n";
            }
			return constraints;
        }
        /// <summary>
        /// Stock value as the sum of fpInventurwert * fpMenge / fpVkMenge over single objects on
        /// this location's places that are not bound to a production position (FapID IS NULL).
        /// Example: value 12.00, quantity 5, sales unit 10 gives 6.00 for that object. A null
        /// result or any exception yields 0.
        /// </summary>
        private decimal GetAktLagerwert(int LagerID)
        {
            try
            {
                StringBuilder strSQL = new StringBuilder();
                strSQL.Append(" SELECT SUM(v.fpInventurwert*leo.fpMenge/ba.fpVkMenge) as Lagerwert ");
                strSQL.Append(" FROM Lagerort l");
                strSQL.Append(" JOIN lagerplatz lp ON lp.LagerOrtID=l.LagerOrtID");
                strSQL.Append(" JOIN lagereinzelobjekte leo ON leo.LagerplatzID=lp.LagerplatzID AND leo.FapID IS NULL");
                strSQL.Append(" JOIN varianten v ON v.VariantenID=leo.VariantenID");
                strSQL.Append(" JOIN basisartikel ba ON ba.basisartikelID=v.basisartikelID");
                strSQL.Append(" WHERE l.LagerortID=" + LagerID.ToString());
                // Uses the current user's connection instead of dbConn, so the query runs on
                // whatever connection User.Current holds.
                object res = User.Current.Datenbankverbindung.gettext(strSQL.ToString());
                return res == null ? 0M : decimal.Parse(res.ToString());
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Date of the most recent stock movement on any place of this location, or null when the
        /// query yields no value.
        /// </summary>
        private ZephirDate GetLetzteLagerbewegung()
        {
            try
            {
                StringBuilder strSQL = new StringBuilder();
                strSQL.Append("SELECT MAX(bew.dateBewegDatum)");
                strSQL.Append(" FROM lagerbewegung bew");
                strSQL.Append(" LEFT JOIN lagerplatz lp ON lp.LagerplatzID=bew.LagerplatzID");
                strSQL.Append(" LEFT JOIN lagerort lao ON lao.LagerortID=lp.LagerortID");
                // The WHERE on lao.LagerortID discards rows without a matching place and location,
                // so the LEFT JOINs behave like inner joins here.
                strSQL.Append(" WHERE lao.LagerortID=" + lagerID.ToString());
                object res = User.Current.Datenbankverbindung.gettext(strSQL.ToString());
                return res == null ? null : new ZephirDate(DateTime.Parse(res.ToString()));
            }
            catch (Exception)
            {
                throw;
            }
        }

		public void LeaveEditmode()
        {
            rowLocker.LeaveEditmode();
        }
        /// <summary>
        /// Reads the lagerort row into the fields, then rebuilds the locker, address and area list.
        /// Every failure, including a missing row, is wrapped in ApplicationException with the
        /// inner message appended.
        /// </summary>
        private void Load(LagerBereich LB)
        {
            try
            {
                int aid = 0;
                using (IDataReaderEx res = dbConn.getResultReaderEx("SELECT * FROM lagerort WHERE LagerOrtID=" + lagerID.ToString()))
                {
                    if (!res.Read())
                    {
                        throw new ApplicationException(Sprachtools.Translate("Das Lager #{0}\" wurde nicht gefunden", lagerID));
                    }
                    eTyp = res.GetInt32("eTyp");
                    lagernummer = res.GetString("aNummer");
                    BearbeiterID = res.GetNullsafeInt("PersIDSachbearbeiter");
                    bezeichnung = res.GetString("aBez");
                    Durchlaufzeit = res.GetInt32("Durchlaufzeit");
                    Email = res.GetString("aEmail");
                    MobilVorw = res.GetString("aMobilVorw");
                    Mobil = res.GetString("aMobil");
                    Vorw = res.GetString("aVorw");
                    Tel = res.GetString("aTel");
                    Fax = res.GetString("aFax");
                    Notizen = res.GetString("aNotizen");
                    aid = res.GetInt32("AnschriftID");
                    Lagersperre = res.GetBoolean("bLagersperre");
                    Bedarfsliste = res.GetBoolean("bBedarfsliste");
                    AngelegtAm = res.GetZephirDate("AngelegtAm");
                    Archiviert = res.GetBoolean("bArchiv");
                }
                // Recreated on each load, so version tracking starts from the state just read.
                rowLocker = CreateRowVersionInfo();
                anschrift = new Anschrift(aid);
                // The list is reset before the areas are scanned, so repeated loads do not
                // accumulate areas.
                LagerBereiche = new List<LagerBereich>();
                foreach (object obj in dbConn.getSingleColumn("SELECT LagerBereichID FROM lagerbereich WHERE LagerOrtID=" + lagerID.ToString()))
                {
                    int lbid = int.Parse(obj.ToString());
                    // Reuses the caller's area when the IDs match. Otherwise a new LagerBereich is
                    // built for this location. The last area with IsDefault wins.
                    LagerBereich b = LB == null || LB.ID != lbid ? new LagerBereich(this, lbid) : LB;
                    if (b.IsDefault)
                    {
                        defaultBereich = b;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden des Lagers #{0}\" aufgetreten", lagerID) + ":\n" + ex.Message);
            }
        }
		/// <summary>
		/// Anfordern eines Schreibschutzes für das Lager
		/// </summary>
		/// <returns>true wenn der Schreibschutz gesetzt wurde und in der Zwischenzeit keiner an das Lager angebracht wurde.</returns>
		/// <exception cref="ApplicationException">Das Lager wird bereits von einem anderen User bearbeitet</exception>
		public bool QueryEditmode()
		{
			// On success the location is reloaded, which replaces all in-memory edits with the
			// stored state. False means the locker did not grant edit mode, and nothing is
			// reloaded.
			try
			{
				if (rowLocker.QueryEditmode())
				{
					Load(null);
					return true;
				}
				return false;
			}
			catch (EditmodeFailedException ex)
			{
				throw new ApplicationException(Sprachtools.Translate("Das Lager kann nicht bearbeitet werden da es bereits von {0} bearbeitet wird", ex.User.VollName));
			}
        }
        /// <summary>
        /// Discards in-memory changes of all areas. For a location created by the copy constructor,
        /// it also deletes the already inserted row.
        /// </summary>
        public void Reject()
        {
            // Iterates over a copy, so calls to Reject that change LagerBereiche do not break the
            // enumeration.
            foreach (LagerBereich b in new List<LagerBereich>(LagerBereiche))
            {
                b.Reject();
            }
			if (isnew)
			{
				Delete();
			}
            modified = false;
        }
        /// <summary>
        /// Requires edit mode. Areas, address, version stamp, location row and number counter are
        /// written inside one transaction, and any failure rolls all of them back.
        /// </summary>
        public void Save()
        {
			if (!rowLocker.Editiermodus)
			{
				throw new ApplicationException(Sprachtools.Translate("Das Lager kann nicht gespeichert werden da es nicht im Bearbeitungsmodus ist."));
			}
			try
            {
                dbConn.BeginTransaction();
                foreach (LagerBereich bereich in LagerBereiche)
                    bereich.Save();
                Anschrift.Save();
                rowLocker.Modify();
                // Writes every editable field. Lagerwert is recomputed by a query at this moment,
                // not taken from a stored value.
                dbConn.UpdateValues("lagerort", "LagerOrtID=" + lagerID.ToString(), new Parameter("eTyp", eTyp), new Parameter("aNummer", lagernummer), new Parameter("PersIDSachbearbeiter", DB_Connection.NullsafeInt(BearbeiterID)), new Parameter("abez", bezeichnung), new Parameter("Durchlaufzeit", Durchlaufzeit), new Parameter("aEmail", Email), new Parameter("aFax", Fax), new Parameter("Lagerwert", Lagerwert), new Parameter("aMobilvorw", MobilVorw), new Parameter("aMobil", Mobil), new Parameter("aVorw", Vorw), new Parameter("aTel", Tel), new Parameter("AnschriftID", Anschrift.AnschriftID), new Parameter("bLagersperre", Lagersperre), new Parameter("bBedarfsliste", Bedarfsliste), new Parameter("AngelegtAm", AngelegtAm), new Parameter("aNotizen", Notizen), new Parameter("bArchiv", Archiviert));
                // Only a location from the copy constructor has an allocator, so its reserved
                // number is committed together with the row.
                if (!(lfdnr == null))
                {
                    lfdnr.Save(lagernummer);
                }
                dbConn.Commit();
                isnew = false;
                modified = false; // '* erst neuladen wenn auch gespeichert wurde
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                throw ex;
            }
        }
        public void SetModified()
        {
            modified = true;
        }
		/// <summary>
		/// Gibt den Inhalt von Bezeichnung zurück
		/// </summary>
        public override string ToString()
        {
            return Bezeichnung;
        }

		/// <summary>
		/// Place with the fixed ID InventurLagerPlatzID (3), resolved through LagerManager.
		/// </summary>
		public static LagerPlatz GetInventurlager()
		{
			return LagerManager.GetLagerPlatz(InventurLagerPlatzID);
		}

		public static LagerBereich GetKonsignationsLager()
		{
			return LagerManager.GetLagerBereich(KonsignationsLagerID);
		}

		public static LagerBereich GetKundenbeistellLager()
		{
			return LagerManager.GetLagerBereich(LagerTyp.Kundenbeistelllager);
		}
		/// <summary>
		/// Builds a MySQL column expression for the joined labels of location, area and place.
		/// CONCAT_WS skips NULL parts. A default area hides both area and place, and a default
		/// place hides only the place. A place with an empty aBez shows its number instead. A
		/// missing location shows the separator plus a translated deleted marker. Example: location
		/// "Haupt", area "Regal A", default place gives "Haupt • Regal A".
		/// </summary>
		public static string GetLagerBezQuery(string AliasLO, string AliasLB, string AliasLP, string Bezeichnung)
		{
			return "CONCAT_WS('" + Separator + "',IFNULL(" + AliasLO + ".aBez,'" + Separator + Sprachtools.Translate("GELÖSCHT") + "'),IF(" + AliasLB + ".bDefault=1,NULL,CONCAT_WS('" + Separator + "'," + AliasLB + ".aBez,IF(" + AliasLP + ".bDefault=1,NULL,IF(" + AliasLP + ".aBez=''," + AliasLP + ".nummer," + AliasLP + ".aBez))))) AS " + Bezeichnung + " ";
		}
		/// <summary>
		/// In-memory counterpart of GetLagerBezQuery. It stops at the first empty part, so
		/// ("Haupt", "", "P1") gives "Haupt", and an empty location gives "".
		/// </summary>
		public static string GetLagerBezString(string Ort, string Bereich, string Platz)
		{
			StringBuilder sb = new StringBuilder();
			if (!string.IsNullOrEmpty(Ort))
			{
				sb.Append(Ort);
				if (!string.IsNullOrEmpty(Bereich))
				{
					sb.Append(Separator).Append(Bereich);
					if (!string.IsNullOrEmpty(Platz))
					{
						sb.Append(Separator).Append(Platz);
					}
				}
			}
			return sb.ToString();
		}
		/// <summary>
		/// Looks up a location by its exact stored name. It returns the first matching ID, or 0
		/// when nothing matches.
		/// </summary>
		public static int GetLagerID(string Bezeichnung)
		{
			IList murks = User.Current.Datenbankverbindung.getSingleColumn_Raw("SELECT LagerOrtID FROM lagerort WHERE aBez=" + DbTools.ValueToDBValue(Bezeichnung));
			return (murks != null && murks.Count > 0) ? Convert.ToInt32(murks[0]) : 0;
		}
		/// <summary>
		/// Same structure as GetLagerBezQuery, built from numbers instead of names. A non-default
		/// place always shows its Nummer, with no fallback.
		/// </summary>
		public static string GetLagerNummerQuery(string AliasLO, string AliasLB, string AliasLP, string Bezeichnung)
		{
			return "CONCAT_WS('" + Separator + "',IFNULL(" + AliasLO + ".aNummer,'" + Separator + Sprachtools.Translate("GELÖSCHT") + "'),IF(" + AliasLB + ".bDefault=1,NULL,CONCAT_WS('" + Separator + "'," + AliasLB + ".aNummer,IF(" + AliasLP + ".bDefault=1,NULL," + AliasLP + ".Nummer)))) AS " + Bezeichnung + " ";
		}
		/// <summary>
		/// Joins the numbers with Separator and stops at the first empty part, e.g. ("1", "A", "")
		/// gives "1 • A".
		/// </summary>
		public static string GetLagerNummerString(string Ortnummer, string Bereichnummer, string Platznummer)
		{
			StringBuilder sb = new StringBuilder();
			if (!string.IsNullOrEmpty(Ortnummer))
			{
				sb.Append(Ortnummer);
				if (!string.IsNullOrEmpty(Bereichnummer))
				{
					sb.Append(Separator).Append(Bereichnummer);
					if (!string.IsNullOrEmpty(Platznummer))
					{
						sb.Append(Separator).Append(Platznummer);
					}
				}
			}
			return sb.ToString();
		}

		public static LagerBereich GetLieferantenbeistellLager()
		{
			return LagerManager.GetLagerBereich(LagerTyp.Lieferantenbeistelllager);
		}

		public static LagerBereich GetManuelleLagerwahlLager()
		{
			return LagerManager.GetLagerBereich(LagerTyp.ManuelleLagerwahl);
		}

		public static LagerBereich GetReparaturLager()
		{
			return LagerManager.GetLagerBereich(ReparaturLagerBereichID);
		}
		/// <summary>
		/// gibt LB aus Platz zurück, falls vorhanden; Nothing sonst
		/// </summary>
		public static LagerBereich GetSafeLagerBereich(LagerPlatz Platz)
		{
			// Null-safe access: a null place yields null instead of throwing.
			return Platz == null ? null : Platz.LagerBereich;
		}

		public static LagerBereich GetWarenausgangsLager()
		{
			return LagerManager.GetLagerBereich(WarenausgangsLagerBereichID);
		}

		public static LagerBereich GetWareneingangsLager()
		{
			return LagerManager.GetLagerBereich(WareneingangsLagerBereichID);
		}
		/// <summary>
		/// True when at least one blocked location (bLagerSperre) has at least one blocked area
		/// (bBereichSperre). A blocked location without blocked areas does not count.
		/// </summary>
		public static bool SperrenExists()
		{
			object wertspr = User.Current.Datenbankverbindung.getScalar("SELECT COUNT(*) FROM lagerort lo JOIN lagerbereich lb ON lo.LagerortID=lb.LagerortID AND lb.bBereichSperre<>0 WHERE lo.bLagerSperre<>0");
			return wertspr != null && Convert.ToInt32(wertspr) > 0;
		}
	}
}
