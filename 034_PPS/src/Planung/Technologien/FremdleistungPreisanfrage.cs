/*
 * Reads and writes rows of fremdleistungpreisanfrage, each linking a purchase document position
 * (bapid) to a technology position (techposid). The static methods build SQL by string
 * concatenation and run it on the current user's database connection. Every read goes through
 * Load, which joins the position, the purchase document, the business partner, the purchase factor
 * and, optionally, the payment terms, then maps each row to a read-only instance.
 * CreateFremdleistungPreisanfrage inserts a link only when Load finds none for the pair.
 * CopyTechposition reuses it, so copying onto a position that already has a link adds no second
 * one.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using DatabaseLibrary;

namespace PPS.Planung.Technologien
{
	/// <summary>
	/// Enthält die Daten einer Fremdleistung
	/// </summary>
	public class FremdleistungPreisanfrage
	{
		#region Felder
		private int id;
		private int belegID;
		private int belegPositionID;
		private int techPositionID;
		private int artikelID;
		private string bezeichnung = null;
		private long belegNummer;
		private int lieferantID;
		private string lieferantBezeichnung = null;
		private decimal menge;
		private string einheit;
		private decimal einzelpreis;
		private decimal rabatt;
		private decimal gesamtpreis;
		/// <summary>
		/// Filled from datelieferfrist, which is also the column Load sorts by, descending.
		/// </summary>
		private DateTime liefertermin;
		private int zahlungsbedingungenID;
		private string zahlungsbedingungen;
		private string angebot;
		/// <summary>
		/// True whenever the rejection reason id read for the document is non-zero.
		/// </summary>
		private bool ungültig;
		#endregion
		#region Properties
		public int ID
		{
			get
			{
				return this.id;
			}
		}
		public int BelegID
		{
			get
			{
				return this.belegID;
			}
		}
		public int BelegPositionID
		{
			get
			{
				return this.belegPositionID;
			}
		}
		public int TechPositionID
		{
			get
			{
				return this.techPositionID;
			}
		}
		public int ArtikelID
		{
			get
			{
				return this.artikelID;
			}
		}
		public string Bezeichnung
		{
			get
			{
				return this.bezeichnung;
			}
		}
		public long BelegNummer
		{
			get
			{
				return this.belegNummer;
			}
		}
		public int LieferantID
		{
			get
			{
				return this.lieferantID;
			}
		}
		public string LieferantBezeichnung
		{
			get
			{
				return this.lieferantBezeichnung;
			}
		}
		public decimal Menge
		{
			get
			{
				return this.menge;
			}
		}
		public string Einheit
		{
			get
			{
				return this.einheit;
			}
		}
		public decimal Einzelpreis
		{
			get
			{
				return this.einzelpreis;
			}
		}
		public decimal Rabatt
		{
			get
			{
				return this.rabatt;
			}
		}
		public decimal Gesamtpreis
		{
			get
			{
				return this.gesamtpreis;
			}
		}
		public DateTime Liefertermin
		{
			get
			{
				return this.liefertermin;
			}
		}
		public int ZahlungsbedingungenID
		{
			get
			{
				return this.zahlungsbedingungenID;
			}
		}
		public string Zahlungsbedingungen
		{
			get
			{
				return this.zahlungsbedingungen;
			}
		}
		/// <summary>
		/// Die Angebotsnummer des Lieferanten (Belegnummer 2 der Preisanfrage).
		/// </summary>
		public string Angebot
		{
			get
			{
				return this.angebot;
			}
		}
		/// <summary>
		/// Das Angebot wurde abgelehnt (die Preisanfrage hat einen Ablehnungsgrund).
		/// </summary>
		public bool Ungültig
		{
			get
			{
				return this.ungültig;
			}
		}
		#endregion
		#region Konstruktoren
		/// <summary>
		/// Private, so instances exist only as results of Load and always carry the values of one
		/// joined row.
		/// </summary>
		private FremdleistungPreisanfrage()
		{
		}
		#endregion

		#region Statische Methoden
		public static void CreateFremdleistungPreisanfrage(int belegPositionID, int techPosID)
		{
			// Checks through the same joins as every read, so an existing link is found only if
			// its position, document, partner and purchase factor rows all join.
			ArrayList liste = FremdleistungPreisanfrage.Load("WHERE f.techposid = " + techPosID + " AND f.bapid = "+belegPositionID);
			// An existing link makes the call a silent no-op, so repeated calls for the same pair
			// insert one row at most.
			if(liste.Count > 0)
				return;
			// Any database error during the insert is passed on to the caller.
			Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("INSERT INTO fremdleistungpreisanfrage (bapid, techposid) VALUES ("+belegPositionID+","+techPosID+")");
		}
		/// <summary>
		/// Deletes by primary key; an id that matches no row deletes nothing and raises no error
		/// here.
		/// </summary>
		public static void Delete(int id)
		{
			Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("DELETE FROM fremdleistungpreisanfrage WHERE fremdleistungpreisanfrageid = "+id);
		}
		/// <summary>
		/// Returns all price requests of one technology position, latest delivery date first, or an
		/// empty list.
		/// </summary>
		public static ArrayList GetFremdleistungPreisanfragen(int techPosID)
		{
			return FremdleistungPreisanfrage.Load("WHERE f.techposid = " + techPosID);
		}


        /// <summary>
        /// Filters by technology number and by the article of the purchase position; GetWhereClause
        /// supplies both the joins and the WHERE.
        /// </summary>
        public static ArrayList GetFremdleistungPreisanfragen(string technologieNummer, int flArtikelID)
        {
            return Load(GetWhereClause(technologieNummer, flArtikelID));
        }

        /// <summary>
        /// Copies the links of one technology position to another by reading each distinct bapid of
        /// the source and creating a link to the destination for it. Pairs the destination already
        /// has are skipped by CreateFremdleistungPreisanfrage.
        /// </summary>
        public static void CopyTechposition(int techPosSource, int techPosDest)
        {
            using (IDataReaderEx rdr =
                Benutzerverwaltung.User.Current.Datenbankverbindung.
                    getResultReaderEx(
                        "SELECT DISTINCT bapid FROM fremdleistungpreisanfrage WHERE techposid = " + techPosSource))
            {
                while(rdr.Read())
                {
                    CreateFremdleistungPreisanfrage(rdr.GetInt32("bapid"), techPosDest);
                }
            }
        }

        public static ArrayList GetFremdleistungPreisanfragen(string technologieNummer, int flArtikelID, DateTime lieferTerminVon, DateTime lieferTerminBis)
		{
		    // Later conditions are appended with AND because the clause from GetWhereClause
		    // already ends in a WHERE condition.
		    string where = GetWhereClause(technologieNummer, flArtikelID);
		    // A year of 1900 or earlier means no lower bound, so DateTime.MinValue (year 1) leaves
		    // this filter off. The bound uses only the date part, so any time of day on that date
		    // is included.
		    if (lieferTerminVon.Year > 1900)
            {
                where += " AND p.datelieferfrist >= " + DbTools.DateTimeToDBValueApostr(lieferTerminVon.Date);
            }
            // The same year check applies here. The upper bound keeps its time of day, so a value
            // at midnight excludes later times on that date.
            if (lieferTerminBis.Year > 1900)
            {
                where += " AND p.datelieferfrist <= " + DbTools.DateTimeToDBValueApostr(lieferTerminBis);
            }
            return Load(where);
		}
        
        /// <summary>
        /// Despite its name, this returns two JOINs followed by a WHERE condition, because Load
        /// appends the fragment right after its last join. The technology number is escaped and
        /// quoted, and the article id is a plain number.
        /// </summary>
        private static string GetWhereClause(string technologieNummer, int flArtikelID)
        {
            return
                "JOIN techposition tpos ON tpos.positionid = f.techposid JOIN technologie tech ON tech.technologieid = tpos.technologieid AND tech.atechnologienummer = '" +
                DbTools.Escape(technologieNummer) + "' WHERE p.artikelid = " + flArtikelID;
        }


        /// <summary>
        /// Appends whereClause between the last LEFT JOIN and the ORDER BY, so the clause may start
        /// with further JOINs before its WHERE. Returns one instance per distinct row, or an empty
        /// list when nothing matches.
        /// </summary>
        private static ArrayList Load(string whereClause)
		{
			ArrayList al = new ArrayList();
		    string select =
                "SELECT DISTINCT f.fremdleistungpreisanfrageid, f.bapid, f.techposid, " +
                "k.aekeinheit, b.zahlungsbedid, z.abezeichnung AS zahlungsbedingung, b.belegid, b.belegnummer, " +
                "b.geschaeftspartnerid, l.afirm1, p.fpeinzelpreis, p.fpgesamtpreis, p.fprabatt, p.fpmenge, " +
                "p.datelieferfrist, p.artikelid, p.abez1, b.belegnummer2, b.angebotablehnungsgrundid " +
                "FROM fremdleistungpreisanfrage f " +
                "JOIN bestellungartikelpositionen p ON p.bestellungartikelpositionenid = f.bapid " +
                "JOIN einkaufbeleg b ON b.belegid = p.bestellungid " +
                "JOIN kunden l ON l.kundenid = b.geschaeftspartnerid " +
                "JOIN einkauffaktor k ON k.ekfaktorid = p.ekfaktorid " +
                "LEFT JOIN zahlungsbedingungen z ON z.zbedid = b.zahlungsbedid " + whereClause +
                " ORDER BY p.datelieferfrist DESC";
			
            // The reader is disposed when the loop ends, including when reading a row throws.
            using(IDataReaderEx rd = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(select))
			{
				while(rd.Read())
				{
					FremdleistungPreisanfrage fpa = new FremdleistungPreisanfrage();
                    fpa.id = rd.GetInt32("fremdleistungpreisanfrageid");
					// Columns that may be null, because of the LEFT JOIN or optional values, are
					// read with the GetNullsafe methods. The others are read directly.
					fpa.lieferantID = rd.GetNullsafeInt("geschaeftspartnerid");
					fpa.artikelID = rd.GetNullsafeInt("artikelid");
					fpa.menge = rd.GetDecimal("fpmenge");
					fpa.belegID = rd.GetInt32("belegid");
					fpa.belegPositionID = rd.GetInt32("bapid");
					fpa.techPositionID = rd.GetInt32("techposid");
					fpa.bezeichnung = rd.GetString("abez1");
					fpa.belegNummer = rd.GetInt64("belegnummer");
					fpa.lieferantBezeichnung = rd.GetNullsafeString("afirm1");
					fpa.einheit = rd.GetNullsafeString("aekeinheit");
					fpa.einzelpreis = rd.GetDecimal("fpeinzelpreis");
					fpa.rabatt = rd.GetDecimal("fprabatt");
					fpa.gesamtpreis = rd.GetDecimal("fpgesamtpreis");
					fpa.liefertermin = rd.GetDateTime("datelieferfrist");
					fpa.zahlungsbedingungenID = rd.GetNullsafeInt("zahlungsbedid");
					fpa.zahlungsbedingungen = rd.GetNullsafeString("zahlungsbedingung");
					fpa.angebot = rd.GetNullsafeString("belegnummer2");
					fpa.ungültig = rd.GetNullsafeInt("angebotablehnungsgrundid") != 0;
					al.Add(fpa);
				}
			}
			return al;
		}

		#endregion
	}
}
