/*
 * Records one selection rule assigned to an inventory, identified by InventurID, in the
 * Zuordnungselektionsvorgabe table, keyed by zuordnungID. An instance is built empty, loaded by
 * key, or copied from a SelektionsVorgabe whose display names become its text bounds. Insert
 * stores it and keeps the generated key, after which Update rewrites the row under that key.
 * Static deletes remove either all rules of one inventory or a single rule. Each write runs in a
 * transaction that is rolled back before the exception is rethrown.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;

namespace InventurModul
{
    public class Zuordnungselektionsvorgabe: IZuordnungSelektion
    {
		private Benutzerverwaltung.User user;
		private DB_Connection dbConn;

		#region Datenbankfelder
		/// <summary>
		/// Backing field of ZuordnungsID. It is 0 until the rule is loaded, given a key by the
		/// caller, or inserted.
		/// </summary>
		public int zuordnungsID;
		public VorgArt vorgArt;
		public VorgVerknuepfung vorgVerknuepfung;
		/// <summary>
		/// Text bounds. The copy constructor fills them from the preset's NameVon and NameBis.
		/// </summary>
		public string VonString; // Künftig nur noch für Sonderfälle verwendbar
		public string BisString; // Künftig nur noch für Sonderfälle verwendbar
		/// <summary>
		/// Numeric bounds whose meaning follows vorgArt, as in SelektionsVorgabe.
		/// </summary>
		public int VonInt; // anstelle von Artikelnummer und KundenNr
		public int BisInt; // anstelle von Artikelnummer und KundenNr
		public string LagerVon; // Lagerbezeichnung
		public string LagerBis; // Lagerbezeichnung
		public int LagerVonID; 
		public int LagerBisID;
		public int InventurID;
		#endregion //Datenbankfelder

		public int ZuordnungsID
		{
			get
			{
				return zuordnungsID;
			}
			set
			{
				zuordnungsID = value;
			}
		}

		#region Konstruktoren
		public Zuordnungselektionsvorgabe(Benutzerverwaltung.User user)
		{
            this.user = user;
            dbConn = user.Datenbankverbindung;
		}
        public Zuordnungselektionsvorgabe(Benutzerverwaltung.User user, int zuordID)
        {
            this.user = user;
			// The key and the connection must both be set before Load, because its query is built
			// from them.
			ZuordnungsID = zuordID;
            dbConn = user.Datenbankverbindung;
			Load();
        }
		// 15.2.2010 Die generell sinnvolle Elektion. Motiviert aufgrund des Bedarfs in einem bestimmten Fall.
		//DeFactoKonstruktor
		public Zuordnungselektionsvorgabe(Benutzerverwaltung.User user, SelektionsVorgabe sv, int inventurID)
		{
			// Copies from sv without touching the database, so ZuordnungsID stays 0 until Insert.
			// The text bounds are null unless sv was loaded or its names were set.
			this. vorgArt = sv.vorgArt; // z.Zt. angewandt in der Variante vorgArt=Lieferant vorgVerknuepfung=subtraktiv
			this. VonString = sv.NameVon;
			this.BisString = sv.NameBis;
			this.VonInt = sv.VonID;
			this.BisInt = sv.BisID;
			this.vorgVerknuepfung = sv.vorgVerknuepfung;
			this.LagerVon = sv.LagerVon;
			this.LagerBis = sv.LagerBis;
			this.LagerVonID = sv.LagerVonID;
			this.LagerBisID = sv.LagerBisID;
			this.InventurID = inventurID;
			this.user = user;
			dbConn = user.Datenbankverbindung;
		}

		#endregion

		#region Laden, Anlegen, Aktualisieren
        private void Load()
        {
            try
            {
                using (IDataReaderEx dr = dbConn.getResultReaderEx("select * from Zuordnungselektionsvorgabe where zuordnungID=" + ZuordnungsID))
                {
                    // This exception is caught below too; both messages carry the key, for example
                    // "#7" for key 7.
                    if (!dr.Read())
                        throw (new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Zuordnungselektionsvorgabe #{0} aufgetreten.", ZuordnungsID)));

					vorgArt = (VorgArt)dr.GetInt32("eArt");
					VonString = (string)dr["aVon"];
					BisString = (string)dr["aBis"];
					VonInt = dr.GetInt32("fpVon");
					BisInt = dr.GetInt32("fpBis");
                    vorgVerknuepfung = (VorgVerknuepfung) dr.GetInt32("eVerknuepfung");
                    LagerVon = (string)dr["aLagerVon"];
                    LagerBis = (string)dr["aLagerBis"];
                    LagerVonID = (int)dr["LagerVonID"];
                    LagerBisID = (int)dr["LagerBisID"];
					// InventurID is loaded here but only Insert writes it.
					InventurID = dr.GetInt32("InventurID");
				}
            }
            catch (Exception)
            {
				throw (new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Zuordnungselektionsvorgabe #{0} aufgetreten.", ZuordnungsID)));
            }
        }
        //---------------------------------------------------------------------
		public void Insert()
		{
			try
			{
				dbConn.BeginTransaction();
				// Keeps the generated key so a later Update targets the new row. Calling Insert
				// twice creates two rows.
				ZuordnungsID = dbConn.InsertValues_ID("zuordnungselektionsvorgabe", new Parameter[11]{
							new Parameter("InventurID", InventurID),
							new Parameter("eArt", (int)vorgArt),
							new Parameter("aVon", VonString),
							new Parameter("aBis", BisString),
							new Parameter("eVerknuepfung", (int)vorgVerknuepfung),
							new Parameter("aLagerVon", LagerVon),
							new Parameter("aLagerBis", LagerBis),
							new Parameter("LagerVonID", LagerVonID),
							new Parameter("LagerBisID", LagerBisID),
							new Parameter("fpVon", VonInt),
							new Parameter("fpBis", BisInt)
						});
				dbConn.Commit();
			}
			catch(Exception e)
			{
				dbConn.Rollback();
				throw(e);
			}
		}
        //---------------------------------------------------------------------
        public void Update()
        {
            try
            {
                dbConn.BeginTransaction();
                // InventurID is not part of the update, so a rule stays with the inventory it was
                // inserted for.
                dbConn.UpdateValues("zuordnungselektionsvorgabe", "ZuordnungId=" + ZuordnungsID, new Parameter("eArt", (int)vorgArt),
																								 new Parameter("aVon", VonString),
																					  			 new Parameter("aBis", BisString),
																						    	 new Parameter("eVerknuepfung", (int)vorgVerknuepfung),
																								 new Parameter("aLagerVon", LagerVon),
																								 new Parameter("aLagerBis", LagerBis),
																								 new Parameter("LagerVonID", LagerVonID),
																								 new Parameter("LagerBisID", LagerBisID),
																								 new Parameter("fpVon", VonInt),
																								 new Parameter("fpBis", BisInt));
                dbConn.Commit();
            }
            catch (Exception e)
            {
                dbConn.Rollback();
                throw (e);
            }
        }

		#region Delete Statements
		public static void DeleteZuordnung(Benutzerverwaltung.User user, int id)
		{
			DB_Connection dbConn = user.Datenbankverbindung;
			try
			{
				dbConn.BeginTransaction();
				// Here id is an inventory ID: every rule assigned to that inventory is removed at
				// once.
				dbConn.nonquery("delete from Zuordnungselektionsvorgabe where InventurID=" + id);
				dbConn.Commit();
			}
			catch(Exception e)
			{
				dbConn.Rollback();
				throw(e);
			}
		}
		//------------------------------------------------------------
		public static void DeleteZuordnungEinzeln(Benutzerverwaltung.User user, int id)
		{
			DB_Connection dbConn = user.Datenbankverbindung;
			try
			{
				dbConn.BeginTransaction();
				// Removes the single rule whose key is id.
				dbConn.nonquery("delete from Zuordnungselektionsvorgabe where zuordnungID=" + id);
				dbConn.Commit();
			}
			catch(Exception e)
			{
				dbConn.Rollback();
				throw(e);
			}
		}

		public void DeleteZuordnungEinzeln(Benutzerverwaltung.User user, int id, bool frominterface)
		{
			// Forwards to the static overload; frominterface and the instance's own fields are not
			// used.
			Zuordnungselektionsvorgabe.DeleteZuordnungEinzeln(user, id);
		}
		#endregion

		#endregion




	}
}
