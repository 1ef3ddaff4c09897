/*
 * Stores named presets for stock-transfer selections in the lagerbuchungselektion table, extending
 * the base preset with source and target location, area and slot IDs. A preset is created by
 * saving a filled instance and read back by the ID constructor. That constructor runs Load, which
 * then resolves display names for the range and for the two locations. Update rewrites a stored
 * preset. The static members delete presets by name and test whether a name is free, without
 * needing an instance. Each write runs in its own transaction on the user's connection and is
 * rolled back before the exception is passed on.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Data;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;

namespace InventurModul
{
	/// <summary>
	/// Zusammenfassung für Selektionsvorgaben.
	/// </summary>
	public class Lagerbuchungselektion : SelektionsVorgabe
	{
		/// <summary>
		/// Source location, area and slot IDs, saved, loaded and updated together with the target
		/// IDs below.
		/// </summary>
		public int ausgangsLagerOrtID;
		public int ausgangsLOBereichID;
		public int ausgangsLOPlatzID;
		//---------------------------------------------------------------------
		public int ziellagerOrtID;
		public int zielLOBereichID;
		public int zielLOPlatzID;
		//---------------------------------------------------------------------
		public string ausgangsLagerOrt;
		public string ausgangsLOBereich;
		public string ausgangsLOPlatz;
		//---------------------------------------------------------------------
		public string ziellagerOrt;
		public string zielLOBereich;
		public string zielLOPlatz;
		//---------------------------------------------------------------------
		public Lagerbuchungselektion(Benutzerverwaltung.User user): base(user)
		{}
		//---------------------------------------------------------------------
		public Lagerbuchungselektion(Benutzerverwaltung.User user, int ID):this(user)
		{
			// The chained constructor has already set this.user, so Load gets the same user and
			// takes its connection again.
			this.Load(this.user, ID);
		}
		//---------------------------------------------------------------------
		public static void LöschenVorgabe(Benutzerverwaltung.User user, string name)
		{
			DB_Connection dbConn = user.Datenbankverbindung;
			try
			{
				dbConn.BeginTransaction();
				// Single quotes are doubled and null counts as an empty name, so It's is sent as
				// 'It''s'. Every row with that exact name is deleted.
				dbConn.nonquery("delete from lagerbuchungselektion where aName='" + (name ?? "").Replace("'", "''") + "'");
				dbConn.Commit();
			}
			catch(Exception e)
			{
				// Undoes the partial delete before the exception goes on to the caller.
				dbConn.Rollback();
				throw(e);
			}
		}
		//---------------------------------------------------------------------
		public void SaveVorgabe()
		{
			// Each call inserts a new row and never updates one. The generated key goes to
			// selektionsvorgabeID, not to ZuordnungsID, which Update uses as its key.
			try
			{
				dbConn.BeginTransaction();
				this.selektionsvorgabeID = dbConn.InsertValues_ID("lagerbuchungselektion", new Parameter[11]{
																												new Parameter("eArt", (int)vorgArt),
																												new Parameter("aName", Name),
																												new Parameter("fpVon", VonID),
																												new Parameter("fpBis", BisID),
																												new Parameter("eVerknuepfung", (int)vorgVerknuepfung),
																												new Parameter("AusgangsLagerOrtID", ausgangsLagerOrtID),
																												new Parameter("AusgangsLOBereichID", ausgangsLOBereichID),
																												new Parameter("AusgangsLOPlatzID", ausgangsLOPlatzID),
																												new Parameter("ZiellagerOrtID", ziellagerOrtID),
																												new Parameter("ZielLOBereichID", zielLOBereichID),
																												new Parameter("ZielLOPlatzID", zielLOPlatzID)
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
		public static bool NamePruefen(Benutzerverwaltung.User user, string name)
		{
			DB_Connection dbConn = user.Datenbankverbindung;
			string vglname;
			// Reads every stored name and compares each in memory with exact, case-sensitive
			// equality. It returns false at the first match and true otherwise, so an empty table
			// gives true.
			using(IDataReaderEx dr = dbConn.getResultReaderEx("select aName from Lagerbuchungselektion"))
			{
				while (dr.Read())
				{
					vglname = dr.GetString("aName");
					if(vglname == name)
						return false;
				}
			}
			return true;
		}
		//---------------------------------------------------------------------
		public new void ErmittleSelektVorgabe(string name)
		{
			int _selektvorgID;
			// Appends the IDs of all rows with this name to SelektVorgabeList without clearing it,
			// so repeated calls pile up entries. The method is declared new, so a call through a
			// SelektionsVorgabe reference queries selektionsvorgaben instead.
			using(IDataReaderEx dr = dbConn.getResultReaderEx("select lagerbuchungselektionID from Lagerbuchungselektion where aName='" + (name ?? "").Replace("'", "''") + "'"))
			{
				while (dr.Read())
				{
					_selektvorgID = dr.GetInt32("lagerbuchungselektionID");
					SelektVorgabeList.Add(_selektvorgID);
				}
			}
		}
		//---------------------------------------------------------------------

		#region Laden und Speichern
		public new void Load(Benutzerverwaltung.User user, int id)
		{
			// Declared new, so only calls typed as Lagerbuchungselektion reach this table. User
			// and connection are replaced first so the query runs on the given user's database.
			this.user = user;
			dbConn = user.Datenbankverbindung;
			try
			{
				using(IDataReaderEx dr = dbConn.getResultReaderEx("select * from Lagerbuchungselektion where lagerbuchungselektionID=" + id))
				{
					// The exception thrown here is also caught by the catch below, so callers
					// always receive the loading message.
					if(!dr.Read())
						throw(new ApplicationException(Sprachtools.Translate("Fehler beim Lesen der Daten aus Selectionsvorgaben aufgetreten.")));

					vorgArt = (VorgArt)dr.GetInt32("eArt");
					VonID = dr.GetInt32("fpVon");
					BisID = dr.GetInt32("fpBis");
					vorgVerknuepfung = (VorgVerknuepfung)dr.GetInt32("eVerknuepfung");
					// Indexer values are cast straight to int. A value that is not a boxed int
					// makes the cast throw, which ends in the loading error.
					ausgangsLagerOrtID = (int)dr["AusgangsLagerOrtID"];
					ausgangsLOBereichID = (int)dr["AusgangsLOBereichID"];
					ausgangsLOPlatzID = (int)dr["AusgangsLOPlatzID"];
					ziellagerOrtID = (int)dr["ZiellagerOrtID"];
					zielLOBereichID = (int)dr["ZielLOBereichID"];
					zielLOPlatzID = (int)dr["ZielLOPlatzID"];
				}
			}
			catch(Exception)
			{
				throw(new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Daten aus Selectionsvorgaben aufgetreten.")));
			}
			// Runs outside the try, so lookup failures here reach the caller unwrapped. It needs
			// vorgArt, VonID and BisID to be read already.
			ErmittleNamenVonBis();
			ErmittleLagernamen();
		}

		#endregion



		public void Update()
		{
			try
			{
				dbConn.BeginTransaction();
				// Targets the row whose key equals ZuordnungsID, which Load does not set, so the
				// caller must set it. The name column is not written.
				dbConn.UpdateValues("lagerbuchungselektion", "LagerbuchungselektionID=" + this.ZuordnungsID, new Parameter("eArt", (int)vorgArt),
					new Parameter("eVerknuepfung", (int)vorgVerknuepfung),
					new Parameter("AusgangsLagerOrtID", ausgangsLagerOrtID),
					new Parameter("AusgangsLOBereichID", ausgangsLOBereichID),
					new Parameter("AusgangsLOPlatzID", ausgangsLOPlatzID),
					new Parameter("ZiellagerOrtID", ziellagerOrtID),
					new Parameter("ZielLOBereichID", zielLOBereichID),
					new Parameter("ZielLOPlatzID", zielLOPlatzID),
					new Parameter("fpVon", VonID),
					new Parameter("fpBis", BisID));
				dbConn.Commit();
			}
			catch(Exception e)
			{
				dbConn.Rollback();
				throw(e);
			}
		}
		//---------------------------------------------------------------------
		private void ErmittleLagernamen()
		{
			// Each location name is read through the area's Lager, which is the Lager just built
			// from the matching location ID.
			LagerModul.Lager lager = new LagerModul.Lager(ausgangsLagerOrtID);
			LagerModul.LagerBereich loBereich = new LagerModul.LagerBereich(lager, ausgangsLOBereichID);
			ausgangsLagerOrt = loBereich.Lager.Bezeichnung;
			ausgangsLOBereich = loBereich.Bezeichnung;
			lager = new LagerModul.Lager(ziellagerOrtID);
			loBereich = new LagerModul.LagerBereich(lager, zielLOBereichID);
			ziellagerOrt = loBereich.Lager.Bezeichnung;
			zielLOBereich = loBereich.Bezeichnung;
		}
	}

}
