using WindowsControlLibrary;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul.Base;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using WaWi.Artikel;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WaWi.Geschäftspartner
{
	///<summary>enthält die Inforamtionen über einzelnen Lieferanten.</summary>
	public class Lieferant : Geschäftspartner
	{
		///<summary>enthält die Cachedaten für die Lieferanten.</summary>
		private static Hashtable ht_cacheLieferanten = null;

		///<summary>gibt den Typ "Lieferant" zurück.</summary>
		public override GeschäftspartnerTyp Typ { get { return GeschäftspartnerTyp.Lieferant; } }

    ///<summary>gibt an ob die Lieferanten im Temp-Speicher abgelegt werden.</summary>
		public static bool CacheDataFromDB_Lieferanten
		{
			// Caching is on exactly while the table exists, so switching it off drops every cached
			// supplier.
			get { return ht_cacheLieferanten != null; }
			set
			{
				if (!value && ht_cacheLieferanten != null)
					ht_cacheLieferanten = null;
				else if (value && ht_cacheLieferanten == null)
					ht_cacheLieferanten = new Hashtable();
			}
		}

    #region Konstruktoren
    ///<summary>Erzeugt einen neuen Lieferant.</summary>
    public Lieferant() : base(GeschäftspartnerTyp.Lieferant)
		{
		}

    ///<summary>Lädt einen Lieferant mit der angegegeb ID.</summary>
    ///<param name="LieferantID">enthält die ID des zu ladenden Lieferanten</param>
    public Lieferant(int LieferantID) : base(LieferantID, GeschäftspartnerTyp.Lieferant)
		{
		}

    ///<summary>Lädt einen Lieferant mit der angegegeb ID und Typ.</summary>
    ///<param name="LieferantID">enthält die ID des zu ladenden Lieferanten</param>
    private Lieferant(int LieferantID, GeschäftspartnerTyp GpTyp) : base(LieferantID, GpTyp)
		{
		}
    #endregion

    #region Methoden
    ///<summary>Bearbeitungsperre.</summary>
    public override bool QueryEditmode()
		{
			try
			{
				// Reloads only after the lock is granted, so editing starts from the current
				// database state and not from stale values.
				if (rowLocker.QueryEditmode())
				{
					Load(ID, GeschäftspartnerTyp.Lieferant);
					return true;
				}

				return false;
			}
			catch (EditmodeFailedException ex)
			{
				// The lock failure is turned into a message that names the user who holds the
				// lock.
				throw new ApplicationException(Sprachtools.Translate("Der {0} kann nicht bearbeitet werden da er bereits von {1} bearbeitet wird", geschäftspartnerTyp.Bezeichnung, ex.User.VollName));
			}
		}

		#endregion

		#region statische Methoden
    /// <summary>
    /// lädt einen Kunden als Lieferant
    /// </summary>
    /// <param name="KundenID">enthält die ID des Kunden der als Lieferant geladen werden soll</param>
    /// <returns>gibt einen als Lieferant geladen Kunden zurück</returns>
    public static Lieferant BeistellKunde_als_Lieferant_laden(int KundenID)
    {
      // Loads the record with type Kunde, so a customer can be passed wherever a Lieferant is
      // expected.
      return new Lieferant(KundenID, GeschäftspartnerTyp.Kunde);
    }

		///<summary>liefert alle ID der Lieferanten, auf Wunsch ohne die archivierten.</summary>
		///<param name="ArchivierteAusblenden">enthält ob archivierte ausgeblendet werden sollen.</param>
		public static int[] GetAlleLieferantenIDs(bool ArchivierteAusblenden)
		{
			List<int> lstLieferanten = new List<int>();
			// Rows with kundenid up to 2 are never returned; with ArchivierteAusblenden the query
			// ends in ") AND barchiv=0", otherwise in ")".
			string cmd =
				"SELECT DISTINCT kundenid " +
				"FROM kunden " +
				"WHERE kundenid>2 AND etyp=2 AND eLieferantenTyp IN (" +
				LieferantenTyp.Lieferant.ID + "," +
        LieferantenTyp.Beides.ID +
				(ArchivierteAusblenden ? ") AND barchiv=0" : ")");

			using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(cmd))
			{
				while (reader.Read())
				{
					lstLieferanten.Add(reader.GetInt32("kundenid"));
				}
			}

			return lstLieferanten.ToArray();
		}

		///<summary>liefert den Lieferant des zugehörigen Datensatzes zurück.</summary>
		///<param name="LieferantID">enthält den zugehörigen Datensatz.</param>
		public static Lieferant GetLieferant(int LieferantID)
		{
			// Without the cache every call reads the supplier from the database into a fresh
			// instance.
			if (ht_cacheLieferanten == null)
				return new Lieferant(LieferantID);

			// Cached instances are shared, so changes made by one caller are seen by every caller
			// of the same ID.
			if (ht_cacheLieferanten.ContainsKey(LieferantID))
				return (Lieferant)ht_cacheLieferanten[LieferantID];

			Lieferant lief = new Lieferant(LieferantID);

			if (ht_cacheLieferanten != null)
				if (!ht_cacheLieferanten.ContainsKey(LieferantID))
					ht_cacheLieferanten.Add(LieferantID, lief);

			return lief;
		}

		///<summary>gibt ID des Datensatzes zu einer bestimmten Bezeichnung zurück</summary>
		///<param name="Bez">gibt die Bezeichnung des gesuchten Datensatzes an</param>
		public static int IDZuBezeichnung(string Bez)
		{
			DB_Connection conn = User.Current.Datenbankverbindung;
			// -1 means that no supplier has this company name; if several match, the first row
			// read wins.
			int ret = -1;
			try
			{
				// Single quotes are doubled so the name stays inside the SQL literal; a null name
				// is concatenated as an empty string.
				using (IDataReaderEx AbfrageReader = conn.getResultReaderEx("select KundenID from Kunden where aFirm1='" + Bez?.Replace("'", "''") + "' and eTyp=" + (int)GeschäftspartnerTyp.Lieferant))
				{
					if (!AbfrageReader.Read())
					{
						ret = -1;
					}
					else
					{
						ret = AbfrageReader.GetInt32("KundenID");
					}
				}
			}
			catch (Exception)
			{
				// Every failure is reported as this message, and the original exception is not
				// kept as the inner exception.
				throw new ApplicationException("Fehler beim ermitteln der LieferantID zu Lieferant " + Bez + " aufgetreten.");

			}

			return ret;
		}

		///<summary>Läd die Lieferanten nach seiner Lieferantennummer</summary>
		///<param name="Lieferantennummer">gibt die Lieferantennummer des zuladenden Lieferanten an.</param>
		public static Lieferant LieferantLaden(int Lieferantennummer)
		{
			string id = User.Current.Datenbankverbindung.gettext("SELECT kundenid FROM kunden WHERE nummer=" + Lieferantennummer + " AND etyp=" + (int)GeschäftspartnerTyp.Lieferant);
			// No match gives a Lieferant built with ID -1, never null.
			if (id == null) return new Lieferant(-1);
			// int.Parse throws if the returned text is not an integer.
			return new Lieferant(int.Parse(id));
		}
    #endregion
	}

}
