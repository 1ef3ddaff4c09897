/*
 * Holds a named inventory selection preset in the selektionsvorgaben table: a selection type, a
 * link mode, a from/to ID range and a from/to stock location. Instances are filled by hand and
 * inserted with SaveVorgabe, or read back with Load. Load then turns the range IDs into display
 * names through ErmittleNamenVonBis, according to the selection type. Static members delete
 * presets by name and check whether a name is unused. Subclasses share the user and connection
 * fields; the parameterless constructor leaves both null, so Load must run before any database
 * call on such an instance.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Data;
using System.Collections;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;

namespace InventurModul
{
	/// <summary>
	/// Zusammenfassung für Selektionsvorgaben.
	/// </summary>
	public class SelektionsVorgabe
	{
		protected Benutzerverwaltung.User user;
		/// <summary>
		/// Taken from the user in the constructor or in Load; every instance query goes through it.
		/// </summary>
		protected DB_Connection dbConn;
		/// <summary>
		/// ErmittleSelektVorgabe fills this with matching row IDs as boxed ints.
		/// </summary>
		public IList SelektVorgabeList = new ArrayList();
		//---------------------------------------------------------------------
		#region Felder Datenbank
		public int ZuordnungsID;
		public VorgArt vorgArt;
		public VorgVerknuepfung vorgVerknuepfung;
		/// <summary>
		/// The meaning depends on vorgArt: article IDs, supplier IDs, a category ID or plain
		/// numbers, as resolved in ErmittleNamenVonBis.
		/// </summary>
		public int VonID; // anstelle von Artikelnummer und 
		public int BisID; // Stammdaten.KundenID.FPersonenNr;
		public string LagerVon; // Lagerbezeichnung
		public string LagerBis; // Lagerbezeichnung
		public int LagerVonID; 
		public int LagerBisID;
		public string Name;
		// Felder aus Funktionen/Procedures
		public string NameVon; // 4.11.2010
		public string NameBis; // 4.11.2010
		// Sonderfälle
		public bool Vorgabeersetzen;
		/// <summary>
		/// SaveVorgabe in this class does not set it; the subclass stores its generated key here.
		/// </summary>
		public int selektionsvorgabeID;

		#endregion
		//---------------------------------------------------------------------
		public SelektionsVorgabe()
		{}
		//---------------------------------------------------------------------
		public SelektionsVorgabe(Benutzerverwaltung.User user)
		{
			this.user = user;
			dbConn = user.Datenbankverbindung;
		}
		//---------------------------------------------------------------------
		public static void LöschenVorgabe(Benutzerverwaltung.User user, string name)
		{
			DB_Connection dbConn = user.Datenbankverbindung;
			try
			{
				dbConn.BeginTransaction();
				// Quotes are doubled and null becomes an empty name. All rows carrying that name
				// are removed in one statement.
				dbConn.nonquery("delete from selektionsvorgaben where aName='" + (name ?? "").Replace("'", "''") + "'");
				dbConn.Commit();
			}
			catch(Exception e)
			{
				dbConn.Rollback();
				throw(e);
			}
		}
		//---------------------------------------------------------------------
		public void SaveVorgabe()
		{
			try
			{
				dbConn.BeginTransaction();
				// The returned key is discarded, so after saving the instance keeps no link to its
				// new row.
				dbConn.InsertValues_ID("selektionsvorgaben", new Parameter[9]{
																			  new Parameter("eArt", (int)vorgArt),
																			  new Parameter("aName", Name),
																			  new Parameter("fpVon", VonID),
																			  new Parameter("fpBis", BisID),
																			  new Parameter("eVerknuepfung", (int)vorgVerknuepfung),
																			  new Parameter("aLagerVon", LagerVon),
																			  new Parameter("aLagerBis", LagerBis),
																			  new Parameter("LagerBisID", LagerBisID),
																			  new Parameter("LagerVonID", LagerVonID)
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
			// Scans all names client-side with exact string equality: true means no stored preset
			// has this name.
			using(IDataReaderEx dr = dbConn.getResultReaderEx("select aName from Selektionsvorgaben"))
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
		public void ErmittleSelektVorgabe(string name)
		{
			int _selektvorgID;
			// Adds every ID found for the name to SelektVorgabeList and keeps earlier entries, so
			// duplicate names yield several IDs.
			using(IDataReaderEx dr = dbConn.getResultReaderEx("select selektionsvorgabeID from selektionsvorgaben where aName='" + (name ?? "").Replace("'", "''") + "'"))
			{
				while (dr.Read())
				{
					_selektvorgID = dr.GetInt32("selektionsvorgabeID");
					SelektVorgabeList.Add(_selektvorgID);
				}
			}
		}
		//---------------------------------------------------------------------

		#region Laden und Speichern
		public void Load(Benutzerverwaltung.User user, int id)
		{
			this.user = user;
			dbConn = user.Datenbankverbindung;
			try
			{
				// id is an int, so concatenation puts a plain number into the SQL.
				using(IDataReaderEx dr = dbConn.getResultReaderEx("select * from Selektionsvorgaben where selektionsvorgabeID=" + id))
				{
					// This exception is caught by the catch below as well, so the caller always
					// sees the loading message.
					if(!dr.Read())
						throw(new ApplicationException(Sprachtools.Translate("Fehler beim Lesen der Daten aus Selectionsvorgaben aufgetreten.")));

					vorgArt = (VorgArt)dr.GetInt32("eArt");
					Name = dr.GetString("aName");
					VonID = dr.GetInt32("fpVon");
					BisID = dr.GetInt32("fpBis");
					vorgVerknuepfung = (VorgVerknuepfung)dr.GetInt32("eVerknuepfung");
					// Direct casts: a column value of another type makes the cast throw, which
					// ends in the loading error.
					LagerVon = (string)dr["aLagerVon"];
					LagerBis = (string)dr["aLagerBis"];
					LagerVonID = (int)dr["LagerVonID"];
					LagerBisID = (int)dr["LagerBisID"];
				}
			}
			catch(Exception)
			{
				throw(new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Daten aus Selectionsvorgaben aufgetreten.")));
			}
			// Called after the reader is closed and outside the try, so errors from the article,
			// supplier or category lookups propagate unchanged.
			ErmittleNamenVonBis();
		}

		#endregion
		protected void 	ErmittleNamenVonBis()
		{
			// A type not listed here leaves NameVon and NameBis as they were.
			switch(vorgArt)
			{
				case VorgArt.AlleArtikel:
				{
					NameVon = "alle";
					NameBis = "alle";
					break;
				}
				case VorgArt.Artikelnummer:
				{
					// Both ends are loaded as articles and shown by article number. For example,
					// VonID 12 shows the number of the article with ID 12, not 12 itself.
					WaWi.Artikel.Artikelstamm.Artikel _artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(VonID);
					NameVon = _artikel.Artikelnummer.ToString();
					_artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(BisID);
					NameBis = _artikel.Artikelnummer.ToString();
					break;
				}
				case VorgArt.Bezeichnung:
				{
					WaWi.Artikel.Artikelstamm.Artikel _artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(VonID);
					NameVon = _artikel.Bezeichnung;
					_artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(BisID);
					NameBis = _artikel.Bezeichnung;
					break;
				}
				case VorgArt.Lieferant:
				{
					// Both ends are treated as customer IDs and shown by their first company name
					// line.
					KundenModul.Kunden _kunde = new KundenModul.Kunden(VonID);
					NameVon = _kunde.FirmBez1;
					_kunde = new KundenModul.Kunden(BisID);
					NameBis = _kunde.FirmBez1;
					break;
				}
				case VorgArt.Mindestmenge:
				{
					// Plain numbers: VonID 5 and BisID 20 give "5" and "20".
					NameVon = VonID.ToString();
					NameBis = BisID.ToString();
					break;
				}
				case VorgArt.Mindestwert:
				{
					NameVon = VonID.ToString();
					NameBis = BisID.ToString();
					break;
				}
				case VorgArt.Warengruppe:
				{
					// Only VonID is resolved, as a category for the current user, and NameBis
					// becomes empty. This needs user, which the parameterless constructor leaves
					// null.
					WindowsControlLibrary.KategorienControls.Kategorie _kat = new WindowsControlLibrary.KategorienControls.Kategorie(user, VonID);
					NameVon = _kat.Bezeichnung;
					NameBis = "";
					break;
				}
				case VorgArt.Einlagerungszeitpunkt:
				{
					NameVon = VonID.ToString();
					NameBis = BisID.ToString();
					break;
				}
			}
		}
	}
}
