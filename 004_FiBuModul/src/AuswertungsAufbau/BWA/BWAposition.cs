/*
 * Models one node of a BWA (business evaluation) tree stored in table BWAaufbau. A node's place in
 * the tree is encoded by GruppeID1 to GruppeID5, where the deepest non-zero value gives its level
 * and all deeper values are 0. The root-based constructor inserts a new child row, while the
 * (User, ID) constructor loads an existing row through Load. Editing follows QueryEditmode (lock
 * and reload), then Save, Rename or Delete, then LeaveEditmode, which releases the DataRowLocker.
 * The static BWA overloads run inside one transaction. They write posting totals per position into
 * fpwert1/fpwert2 and rebuild the kontenauswertung table with per-account totals for a period and
 * an optional comparison period.
 */
using WindowsControlLibrary;
using System;
using System.Data;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul.Base;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Kostenstelle;
using AuswertungsBereich = AuswertungModul.AuswertungsBereich;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace FiBuModul.AuswertungsAufbau.BWA {
	/// <summary>
	/// Eine Position im BWA-Aufbau.
	/// </summary>
	public class BWAposition : IDatensatz, IDatabaseRow {
		/// <summary>
		/// VollBezeichnung uses the first entry as the separator between parent and own name, and
		/// trims both entries from the ends of the result.
		/// </summary>
		public static readonly char[] Separators = { '\\', '/' };
		private DB_Connection dbConn;
		private User user;
		public readonly ZephirDataTable Sachkonto;
		/// <summary>
		/// Locks this row in BWAaufbau by BWApositionID. It is created after the insert or on each
		/// Load; LeaveEditmode checks it for null before releasing.
		/// </summary>
		private DataRowLocker rowLocker;
		/// <summary>
		/// Set by the insert constructor and cleared by Save; while it is true, Reject deletes the
		/// row again.
		/// </summary>
		private bool isnew;
		private bool deleted;
		private bool modified;
		public readonly decimal Umsatz;
		public readonly decimal UmsatzVergleich;
		private decimal wert1;
		private decimal wert2;
		/// <summary>
		/// Primary key of the row in BWAaufbau, either returned by the insert or passed in to load.
		/// </summary>
		private int BWApositionID;
		/// <summary>
		/// Tree path of the position: GruppeID1 is the top-level number and each further ID numbers
		/// the child within its parent, with 0 meaning "not on this level". Example: (3,2,0,0,0) is
		/// the second child of top-level position 3.
		/// </summary>
		private int gruppeID1;
		private int gruppeID2;
		private int gruppeID3;
		private int gruppeID4;
		private int gruppeID5;
		private string bezeichnung;
		/// <summary>
		/// Filled from column Nummer on Load; the insert constructor writes 0 there.
		/// </summary>
		public string BWAPos;
		/// <summary>
		/// Creates a new position below RootID, or a new top-level position when RootID is not a
		/// valid ID. The new number is the largest existing number among the root's children plus
		/// 1. If the root is already on level 5 its gruppeID4 is non-zero, so the new row becomes a
		/// sibling on level 5.
		/// </summary>
		public BWAposition(int RootID, string Bez) {
			try {
				dbConn = User.Current.Datenbankverbindung;
				// Loading the root, the max queries and the insert share one transaction, so a
				// failure in any of them rolls back the whole creation before the exception is
				// rethrown.
				dbConn.BeginTransaction();
				if(DatensatzToolkit.IsValidID(RootID)) {
					//der Rootpunkt
					BWAposition Root = new BWAposition(User.Current, RootID);
					//der Rootpunkt liegt auf der 4. Ebene
					//=> GruppeID5++
					if(Root.gruppeID4 != 0) {

						// Root on level 4 (or 5): copy its path and take the next free GruppeID5
						// under (ID1..ID4). Root.MaxGruppeID5 runs with the root's own field
						// values, not those of this new instance.
						GruppeID1 = Root.GruppeID1;
						GruppeID2 = Root.GruppeID2;
						GruppeID3 = Root.GruppeID3;
						GruppeID4 = Root.GruppeID4;
						GruppeID5 = Root.MaxGruppeID5 + 1;

					} else if(Root.gruppeID3 != 0) {
						GruppeID1 = Root.GruppeID1;
						GruppeID2 = Root.GruppeID2;
						GruppeID3 = Root.GruppeID3;
						GruppeID4 = Root.MaxGruppeID4 + 1;
						GruppeID5 = 0;

					} else if(Root.gruppeID2 != 0) {
						GruppeID1 = Root.GruppeID1;
						GruppeID2 = Root.GruppeID2;
						// Example: root (3,2,0,0,0) with children whose GruppeID3 is 1 and 4 gives
						// Root.MaxGruppeID3 = 4, so the new row gets the path (3,2,5,0,0).
						GruppeID3 = Root.MaxGruppeID3 + 1;
						GruppeID4 = 0;
						GruppeID5 = 0;
					} else if(Root.gruppeID1 != 0) {
						GruppeID1 = Root.GruppeID1;
						GruppeID2 = Root.MaxGruppeID2 + 1;
						GruppeID3 = 0;
						GruppeID4 = 0;
						GruppeID5 = 0;
					} else {
						// A valid root with all IDs 0 behaves like "no root": MaxGruppeID1 does
						// not depend on this instance's fields, so calling it here is fine.
						GruppeID1 = MaxGruppeID1 + 1;
						GruppeID2 = 0;
						GruppeID3 = 0;
						GruppeID4 = 0;
						GruppeID5 = 0;

					}//end if else 

				} else {
					//noch kein Punkt in der StructSicht vorhanden
					GruppeID1 = MaxGruppeID1 + 1;
					GruppeID2 = 0;
					GruppeID3 = 0;
					GruppeID4 = 0;
					GruppeID5 = 0;
				}//end if else Datensatztolkit

				//Datensatz anlegen
				BWApositionID = dbConn.InsertValues_ID("BWAaufbau",
					new Parameter("aBezeichnung", Bez),
					new Parameter("GruppeID1", GruppeID1),
					new Parameter("GruppeID2", GruppeID2),
					new Parameter("GruppeID3", GruppeID3),
					new Parameter("GruppeID4", GruppeID4),
					new Parameter("GruppeID5", GruppeID5),
					new Parameter("Nummer", 0));


				// Created only after BWApositionID is known, because the locker is keyed on that
				// ID.
				rowLocker = CreateDataRowLocker();
				dbConn.Commit();
				// Marks the row as unsaved so that Reject removes it again if the dialog is
				// cancelled.
				isnew = true;
				modified = true;
			} catch(Exception ex) {
				dbConn.Rollback();
				throw (ex);

			}//end try catch
		}

		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="User"></param>
		/// <param name="BWApositionID"></param>
		public BWAposition(User User, int BWApositionID) {
			// Load reads the row immediately, so an unknown ID makes this constructor throw an
			// ApplicationException.
			this.user = User;
			this.dbConn = user.Datenbankverbindung;
			this.BWApositionID = BWApositionID;
			Load();
		}

		/*****************************
		*************Properties*******
		******************************/

		public bool Deleted => deleted;
		public bool IsNew {
			get => isnew; set => isnew = value;
		}
		public bool Modified => modified;
		public decimal Wert1 {
			get => wert1;
			set => wert1 = value;
		}
		public decimal Wert2 {
			get => wert2;
			set => wert2 = value;
		}
		public int GruppeID1 {
			get => gruppeID1;
			set => gruppeID1 = value;
		}
		public int GruppeID2 {
			get => gruppeID2;
			set => gruppeID2 = value;
		}
		public int GruppeID3 {
			get => gruppeID3;
			set => gruppeID3 = value;
		}
		public int GruppeID4 {
			get => gruppeID4;
			set => gruppeID4 = value;
		}
		public int GruppeID5 {
			get => gruppeID5;
			set => gruppeID5 = value;
		}

		public int ID => this.BWApositionID;

		/// <summary>
		/// Highest top-level number in the whole table. A null result from gettext is read as 0, so
		/// the first top-level position gets 1. The query is sent a second time to fetch the value.
		/// </summary>
		private int MaxGruppeID1 {
			get {
				string SQL = "SELECT MAX(gruppeID1) FROM BWAaufbau ";
				if(dbConn.gettext(SQL) == null) {
					return 0;
				} else {
					return int.Parse(dbConn.gettext(SQL));
				}

			}
		}
		/// <summary>
		/// Highest GruppeID2 under this instance's gruppeID1. The parent row itself has GruppeID2 =
		/// 0 and is included, so the result is at least 0 when the parent exists.
		/// </summary>
		private int MaxGruppeID2 {
			get {
				string SQL;
				SQL = "SELECT MAX(gruppeID2) FROM BWAaufbau" + " WHERE gruppeID1 =" + gruppeID1.ToString();
				if(dbConn.gettext(SQL) == null) {
					return 0;
				} else {
					return int.Parse(dbConn.gettext(SQL));
				}
			}
		}
		/// <summary>
		/// Same pattern one level deeper, restricted to rows sharing gruppeID1 and gruppeID2 with
		/// this instance.
		/// </summary>
		private int MaxGruppeID3 {
			get {
				string SQL;
				SQL = "SELECT MAX(gruppeID3) FROM BWAaufbau" + " WHERE gruppeID1 =" + gruppeID1.ToString() + " AND gruppeID2 =" + gruppeID2.ToString();
				if(dbConn.gettext(SQL) == null) {
					return 0;
				} else {
					return int.Parse(dbConn.gettext(SQL));
				}
			}
		}
		private int MaxGruppeID4 {
			get {
				string SQL;
				SQL = "SELECT MAX(gruppeID4) FROM BWAaufbau" + " WHERE gruppeID1 =" + gruppeID1.ToString() + " AND gruppeID2 =" + gruppeID2.ToString() + " AND gruppeID3 =" + gruppeID3.ToString();
				if(dbConn.gettext(SQL) == null) {
					return 0;
				} else {
					return int.Parse(dbConn.gettext(SQL));
				}
			}
		}
		/// <summary>
		/// Deepest level: highest GruppeID5 among rows sharing gruppeID1 to gruppeID4 with this
		/// instance.
		/// </summary>
		private int MaxGruppeID5 {
			get {
				string SQL;
				SQL = "SELECT MAX(gruppeID5) FROM BWAaufbau" + " WHERE  gruppeID1 =" + gruppeID1.ToString() + " AND gruppeID2 =" + gruppeID2.ToString() + " AND gruppeID3 =" + gruppeID3.ToString() + " AND gruppeID4 =" + gruppeID4.ToString();
				if(dbConn.gettext(SQL) == null) {
					return 0;
				} else {
					return int.Parse(dbConn.gettext(SQL));
				}
			}
		}
		public string Bezeichnung {
			get => bezeichnung;
			set => bezeichnung = value;
		}
		/// <summary>
		/// Top-level positions return their own name. A level-2 position is prefixed by its
		/// level-1 parent, deeper ones by their level-2 ancestor, not by the full chain. Example:
		/// "Kosten \ Personal".
		/// </summary>
		public string VollBezeichnung {
			get {
				string Bez = bezeichnung;
				// A path with only GruppeID1 set is a top-level position and has no parent to
				// prefix.
				if((gruppeID2 == 0) && (gruppeID3 == 0) && (gruppeID4 == 0) && (gruppeID5 == 0)) {
					return Bez;
				} else {//die Bezeichnung der übergeordneten Position wird durch das Trennzeichen vorangestellt

					// The parent lookup puts 0 into GruppeID2 when gruppeID3 is 0, so a level-2
					// position finds its level-1 row. Deeper positions find their level-2
					// ancestor. Example: (3,2,5,0,0) reads the name of row (3,2,0,0,0).
					string Bez1 = dbConn.gettext("SELECT aBezeichnung FROM bwaaufbau " +
						"WHERE GruppeID1=" + gruppeID1.ToString() +
						" AND GruppeID2=" + (gruppeID3 == 0 ? 0 : gruppeID2).ToString() +
						" AND GruppeID3=0" +
						" AND GruppeID4=0" +
						" AND GruppeID5=0");

					Bez = Bez1 + " " + Separators[0] + " " + Bez;
					// Trim removes only backslash or slash characters at the very ends of the
					// joined string; the spaces around the inner separator stay.
					Bez = (Bez.Trim(Separators));
				}
				return Bez;
			}
		}

		// def. methoden
		#region *private methods*

		private DataRowLocker CreateDataRowLocker() {
			// Locks this row by table, key column and ID, on behalf of User.Current.
			return new DataRowLocker((User.Current), "BWAaufbau", "BWApositionID", this.ID);
		}

		/// <summary>
		/// Converts the text of an SQL SUM into a decimal, reading a null result (no matching rows)
		/// as 0.
		/// </summary>
		private static decimal ParseSumme(string Wert) {
			return (Wert != null) ? decimal.Parse(Wert) : decimal.Zero;
		}
		#endregion
		/// <summary>
		/// METHODE Eintrag löschen
		/// </summary>
		public void Delete() {
			// All deletes and the Sachkonto resets run in one transaction. Accounts that pointed
			// to a removed position get BWA = 0, so they no longer count for any position.
			try {
				dbConn.BeginTransaction();//zusammenfassung des befehls
				// Level-2 position: the select matches every row with the same GruppeID1 and
				// GruppeID2, that is this row and its whole subtree. Each one is unlinked from the
				// accounts of the current SKR and then deleted.
				if((gruppeID2 != 0) && (gruppeID3 == 0)) {
					//wenn ein Unterpunkt der 2.Gruppe gelöscht wird
					//müssen alle untergeordneten Positionen mit entfernt werden
					foreach(string item in dbConn.getSingleColumn("SELECT BWApositionID FROM BWAaufbau WHERE gruppeID2 = " + gruppeID2.ToString() + " AND gruppeID1 = " + gruppeID1.ToString())) {
						dbConn.UpdateValues("Sachkonto", "SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID.ToString() + " AND BWA=" + int.Parse(item), new Parameter("BWA", 0));
						dbConn.nonquery("DELETE FROM BWAaufbau WHERE BWApositionID = " + int.Parse(item));
					}
				} else if((gruppeID1 != 0) && (gruppeID2 == 0)) {
					//1.Ebene vollständig entfernen, Fälle von 5-1 bleiben hier unberücksichtigt
					foreach(string item in dbConn.getSingleColumn("SELECT BWApositionID FROM BWAaufbau WHERE gruppeID1 = " + gruppeID1.ToString())) {
						dbConn.UpdateValues("Sachkonto", "SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID.ToString() + " AND BWA=" + int.Parse(item), new Parameter("BWA", 0));
						dbConn.nonquery("DELETE FROM BWAaufbau WHERE BWApositionID = " + int.Parse(item));
					}
				}
				// Runs for every level. For levels 3 to 5 it is the only delete, so only this row
				// goes. This reset is not restricted to the current SKR, unlike the resets in the
				// loops above.
				dbConn.UpdateValues("Sachkonto", "BWA=" + BWApositionID, new Parameter("BWA", 0));
				dbConn.nonquery("DELETE FROM BWAaufbau WHERE BWApositionID = " + BWApositionID);
				dbConn.Commit();
				deleted = true;
				modified = false;

			} catch(Exception ex) {
				dbConn.Rollback();
				throw (ex);
			} finally {
				// Releases the edit lock whether the delete succeeded or failed.
				LeaveEditmode();
			}
		}
		public void LeaveEditmode() {
			if(rowLocker != null) {
				rowLocker.LeaveEditmode();
			}
		}

		/// <summary>
		/// Reads the row into the fields and renews the locker. The group IDs are read null-safely,
		/// so a missing value becomes 0. Any error, including "not found", is replaced by a generic
		/// load error naming the ID.
		/// </summary>
		private void Load() {
			try {
				using(IDataReaderEx R = dbConn.getResultReaderEx("SELECT * FROM BWAaufbau WHERE BWApositionID = " + BWApositionID)) {
					if(!R.Read()) {
						throw (new ApplicationException(Sprachtools.Translate("Der Datensatz \"{0}\" konnte nicht gefunden werden", ID)));
					}
					this.Bezeichnung = R.GetString("aBezeichnung");
					this.gruppeID1 = R.GetNullsafeInt("gruppeID1");
					this.gruppeID2 = R.GetNullsafeInt("gruppeID2");
					this.gruppeID3 = R.GetNullsafeInt("gruppeID3");
					this.gruppeID4 = R.GetNullsafeInt("gruppeID4");
					this.gruppeID5 = R.GetNullsafeInt("gruppeID5");
					this.wert1 = R.GetDecimal("fpWert1");
					this.wert2 = R.GetDecimal("fpWert2");

					BWAPos = R.GetNullsafeString("Nummer");
				}
				rowLocker = CreateDataRowLocker();
			} catch(Exception) {
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der BWA-Position #{0}\" aufgetreten", ID));
			}
		}

		/// <summary>
		/// Asks the locker for edit mode. On success the row is reloaded so edits start from the
		/// current database state; false is returned when the locker refuses without an exception.
		/// If another user holds the lock, their full name is put into the message.
		/// </summary>
		public bool QueryEditmode() {
			try {//gibt es das editierzeichen schon
				if(rowLocker.QueryEditmode()) {
					Load();
					return true;
				} else {
					return false;
				}
			} catch(EditmodeFailedException ex) {
				throw (new ApplicationException(Sprachtools.Translate("Die Position kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird", ex.User.VollName)));
			}
		}

		/// <summary>
		/// Methode Änderungen verwerfen (für den insert-Fall)
		/// </summary>
		public void Reject() {
			// Only a position created by the insert constructor and not yet saved is deleted. For
			// levels 1 and 2, Delete also removes any children already added below it.
			if(isnew) {
				Delete();
			}
			this.modified = false;
		}

		/// <summary>
		/// Methode BWA-Position umbenennen            
		/// </summary>
		/// <param name="Newlabel"></param>
		public void Rename(string Newlabel) {
			// Writes the new name directly, without a transaction or a lock check, then updates
			// the cached name.
			dbConn.UpdateValues("BWAaufbau", "BWApositionID=" + BWApositionID, new Parameter("aBezeichnung", Newlabel));
			this.Bezeichnung = Newlabel;
		}

		/// <summary>
		/// Methode Umsätze der Sachkonten der Position laden
		/// </summary>
		/// <returns></returns>
		private ZephirDataTable SachkontoUmsatzLaden(int VonID, int BisID) {
			// Net turnover per account (Haben minus Soll) for accounts assigned to this position.
			// It is limited to the current SKR, periods VonID..BisID inclusive and postings
			// without a sub-account, with one row per account number.
			string SQL;
			SQL = "SELECT s.Nummer, s.SachkontoID,s.bwa, s.aBezeichnung, SUM(bv.fpUmsatzHaben-bv.fpUmsatzSoll) " +
						  "AS umsatz1 " +
						  "FROM Buchungsvorgang bv" +
						  " LEFT JOIN buchung b ON b.buchungID = bv.buchungID" +
						  " LEFT JOIN " + (User.Current.table) + " us ON b.BearbeiterID = us.UserID " +
						  " LEFT JOIN buchungsperiode bp ON b.PeriodeID = bp.PeriodeID " +
						  " LEFT JOIN Sachkonto s ON bv.KontoID= s.SachkontoID AND bv.eKontoArtKonto=" + KontoArt.Sachkonto.ID.ToString() + 
						  " WHERE s.SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID.ToString() +
						  " AND bp.PeriodeID>=" + VonID +
						  " AND bp.PeriodeID<=" + BisID;
			SQL = SQL + " AND s.BWA = " + this.ID;
			SQL = SQL + " AND SubSachKontoID IS NULL GROUP BY s.Nummer";

			return new ZephirDataTable(dbConn, SQL);
		}

		/// <summary>
		/// Methode Umsätze der Sachkonten der Position für Zeitraum und Vergleichszeitraum laden
		/// </summary>
		/// <param name="VonID"></param>
		/// <param name="BisID"></param>
		/// <param name="VvonID"></param>
		/// <param name="VbisID"></param>
		/// <returns></returns>
		private ZephirDataTable SachkontoUmsatzLaden(int VonID, int BisID, int VvonID, int VbisID) {
			// SQL is a reusable SUM query with no WHERE clause. The loop below appends a WHERE
			// clause for one account and one period range.
			string SQL;
			string S;
			//1.Schritt Summe der Untebene (wird renoch benötigt wenn BWApos mehrerer Konten hat)
			SQL = "SELECT  " +
				" SUM(bv.fpUmsatzHaben-bv.fpUmsatzSoll)" +
				" FROM Buchungsvorgang bv" +
				" LEFT JOIN buchung b ON b.buchungID = bv.buchungID" +
				" LEFT JOIN buchungsperiode bp ON b.PeriodeID = bp.PeriodeID " +
				" LEFT JOIN Sachkonto s ON bv.KontoID= s.SachkontoID AND bv.eKontoArtKonto=" + KontoArt.Sachkonto.ID.ToString() ;

			//2.Schrit alle Konten (SachkontoID), welche in der BWA-Position liegen
			S = "SELECT s.Nummer, s.SachkontoID,s.bwa, s.aBezeichnung, SUM(bv.fpUmsatzHaben-bv.fpUmsatzSoll) AS umsatz1, SUM(bv.fpUmsatzHaben-bv.fpUmsatzSoll) AS umsatz2 " +
				" FROM Buchungsvorgang bv" +
				" LEFT JOIN buchung b ON b.buchungID = bv.buchungID" +
				" LEFT JOIN buchungsperiode bp ON b.PeriodeID = bp.PeriodeID " +
				" LEFT JOIN Sachkonto s ON bv.KontoID= s.SachkontoID AND bv.eKontoArtKonto="+KontoArt.Sachkonto.ID.ToString()+ //wird nicht benötigt, vereinfacht aber die Abfrage
				" WHERE s.SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID.ToString() +
				" AND SubSachKontoID IS NULL" +
				" AND (bp.PeriodeID>=" + VonID +
				" AND bp.PeriodeID<=" + BisID +
				" OR bp.PeriodeID>=" + VvonID +
				" AND bp.PeriodeID<=" + VbisID + ")";
			S = S + " AND s.BWA = " + this.ID;
			S = S + " GROUP BY s.Nummer";
			ZephirDataTable TMP = new ZephirDataTable(dbConn, S);

			TMP.First();
			while(!TMP.EOF) {

				// Example: an account with 100 in the current range and 40 in the comparison range
				// starts with 140 in both columns. This query sets umsatz1 to 100 and the next one
				// sets umsatz2 to 40. A null sum becomes 0.
				S = SQL + " WHERE s.SachkontoID = " + TMP.GetInt32("SachkontoID") +
							" AND s.SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID.ToString() +
							" AND SubSachKontoID IS NULL" +
							" AND bp.PeriodeID>=" + VonID +
							" AND bp.PeriodeID<=" + BisID;
				TMP["umsatz1"] = (dbConn.gettext(S) != null) ? decimal.Parse(dbConn.gettext(S)) : decimal.Zero;


				S = SQL + " WHERE s.SachkontoID = " + TMP.GetInt32("SachkontoID") +
							" AND s.SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID.ToString() +
							" AND SubSachKontoID IS NULL" +
							" AND bp.PeriodeID>=" + VvonID +
							" AND bp.PeriodeID<=" + VbisID;

				TMP["umsatz2"] = (dbConn.gettext(S) != null) ? decimal.Parse(dbConn.gettext(S)) : decimal.Zero;

				// Moves the table cursor so that each account row is visited once until EOF.
				TMP.Next();
			}//end while

			return TMP;

		}//end funktion SachkontoUmsatzLaden

		//*************************************************************************
		/// <summary>
		/// Methode Speichern
		/// </summary>
		public void Save() {
			// Writes the name, GruppeID1 to GruppeID3 and both values in one transaction. A
			// unique-key violation is turned into a localized "number already assigned" message;
			// any other error is rolled back and rethrown.
			try {
				dbConn.BeginTransaction();
				dbConn.UpdateValues("BWAaufbau", "BWApositionID = " + BWApositionID, new Parameter("aBezeichnung", Bezeichnung),
																					 new Parameter("GruppeID1", GruppeID1),
																					 new Parameter("GruppeID2", GruppeID2),
																					 new Parameter("GruppeID3", GruppeID3),
																					 new Parameter("fpWert1", Wert1), new Parameter("fpWert2", Wert2));
				dbConn.Commit();
				this.modified = false;
				// Clearing isnew here stops a later Reject from deleting the now saved row.
				this.isnew = false;
			} catch(ZephirDuplicateEntryException) {
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("BWA-Positionsnummer schon vergeben!"));
			} catch(Exception ex) {
				dbConn.Rollback();
				throw (ex);
			}
		}

		/// <summary>
		/// Position als geändert markieren
		/// </summary>
		public void SetModified() {
			this.modified = true;
		}

		/// <summary>
		/// METHODE           WERTE ERMITTELN            
		/// </summary>
		/// <returns></returns>
		public decimal WertErmitteln() {
			// Sums fpWert1 from the database over this position and every row below it, found by
			// the matching path prefix. Example: (3,0,0,0,0) adds up every row with GruppeID1 = 3,
			// its own row included. A level-5 position returns its in-memory wert1 instead.
			if(GruppeID2 == 0) {
				return ParseSumme(dbConn.gettext("SELECT SUM(fpWert1) FROM bwaaufbau WHERE GruppeID1 =" + GruppeID1.ToString()));
			} else if(GruppeID3 == 0) {
				return ParseSumme(dbConn.gettext("SELECT SUM(fpWert1) FROM bwaaufbau WHERE GruppeID1 =" + GruppeID1.ToString() +
					" AND  GruppeID2 =" + GruppeID2.ToString()));
			} else if(GruppeID4 == 0) {
				return ParseSumme(dbConn.gettext("SELECT SUM(fpWert1) FROM bwaaufbau WHERE GruppeID1 =" + GruppeID1.ToString() +
					" AND  GruppeID2 =" + GruppeID2.ToString() +
					" AND  GruppeID3 =" + GruppeID3.ToString()));
			} else if(GruppeID5 == 0) {
				return ParseSumme(dbConn.gettext("SELECT SUM(fpWert1) FROM bwaaufbau WHERE GruppeID1 =" + GruppeID1.ToString() +
					" AND  GruppeID2 =" + GruppeID2.ToString() +
					" AND  GruppeID3 =" + GruppeID3.ToString() +
					" AND  GruppeID4 =" + GruppeID4.ToString()));
			} else {
				return wert1;
			}
		}

		/// <summary>
		/// statische Methode Laden
		/// </summary>
		/// <returns></returns>
		public static ZephirDataTable BWA() {
			// Loads the whole tree with BWApositionID as key. Sorting by the five IDs puts each
			// parent before its children, because 0 sorts before any child number.
			return new ZephirDataTable(User.Current.Datenbankverbindung, 
										"BWAaufbau",
										"SELECT * FROM BWAaufbau " +
										" ORDER BY " +
										" gruppeID1, gruppeID2, gruppeID3, gruppeID4, gruppeID5",
										null,
										new string[] { "BWApositionID" });
		}

		/// <summary>
		/// Single-period evaluation. For each BWAaufbau row it sets fpwert1 to the net turnover of
		/// all accounts assigned to it and fpwert2 to 0, then rebuilds kontenauswertung with one
		/// total per account. Both steps share one transaction.
		/// </summary>
		public static void BWA(int VonID,
									int BisID,
									AuswertungsBereich Bereich,
									Kostenstelle.Kostenstelle KST,
									Kostenstelle.Kostenstelle KTR,
									bool Jahresauswertung) {
			try {
				User.Current.Datenbankverbindung.BeginTransaction();
				// The correlated subquery yields no row for a position without matching postings,
				// so its fpwert1 becomes NULL rather than 0.
				string SQL = "UPDATE bwaaufbau " +
								" SET fpwert1= (SELECT SUM(bv.fpUmsatzHaben-bv.fpUmsatzSoll) " +
								" FROM Buchungsvorgang bv" +
								" LEFT JOIN buchung b ON b.buchungID = bv.buchungID" +
								" LEFT JOIN " + (User.Current.table) + " us ON b.BearbeiterID = us.UserID" +
								" LEFT JOIN buchungsperiode bp ON b.PeriodeID = bp.PeriodeID" +
								" LEFT JOIN Sachkonto s ON bv.KontoID= s.SachkontoID AND bv.eKontoArtKonto=" + KontoArt.Sachkonto.ID.ToString() +
								" WHERE s.SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID.ToString() +
								" AND bp.PeriodeID>=" + VonID +
								" AND bp.PeriodeID<=" + BisID +
								" AND SubSachKontoID IS NULL";

				// Journal counts only bookings with eStapelKennzeichen = 1 and Stapel only those
				// with 0; any other range applies no filter.
				if(Bereich == AuswertungsBereich.Journal) {
					SQL = SQL + " AND b.eStapelKennzeichen = 1";
				} else if(Bereich == AuswertungsBereich.Stapel) {
					SQL = SQL + " AND b.eStapelKennzeichen = 0";
				} else {
					SQL = SQL + "";
				}
				// A null cost centre or cost unit means no filter on that dimension.
				if(KST != null) {
					SQL = SQL + " AND bv.KostenstelleID = " + KST.ID;
				}
				if(KTR != null) {
					SQL = SQL + " AND bv.KostentraegerID = " + KTR.ID;
				}
				// Without the year-end option, year-end closing bookings are left out of the
				// totals.
				if(!Jahresauswertung) {
					SQL = SQL + " AND b.eHerkunft <>" + (int)FiBuModul.FiBuEinrichtung.Buchungsherkunft.Jahresabschlußbuchung;
				}
				// s.BWA = bwapositionid ties the sum to the bwaaufbau row being updated; fpwert2
				// is reset because this variant has no comparison period.
				SQL = SQL + " AND s.BWA = bwapositionid GROUP BY s.BWA), fpwert2 = 0";

				/*Hier werden die Daten in der Datenbank bwaaufbau abgespeichert*/
				User.Current.Datenbankverbindung.nonquery(SQL);

				//Kontenauswertungstabelle leeren
				User.Current.Datenbankverbindung.nonquery("DELETE FROM kontenauswertung");

				// Rebuilds the per-account detail after the table was emptied. Each row carries
				// its position (s.bwa), so reports can list the accounts under each position.
				string SQL2 = "INSERT INTO kontenauswertung (PositionID, Nummer, SachkontoID ,aBezeichnung, fpwert1)" +
									 " SELECT s.bwa, s.Nummer, s.SachkontoID, s.aBezeichnung, " +
									 " SUM(bv.fpUmsatzHaben-bv.fpUmsatzSoll)" +
									 " FROM Buchungsvorgang bv" +
									 " LEFT JOIN buchung b ON b.buchungID = bv.buchungID" +
									 " LEFT JOIN buchungsperiode bp ON b.PeriodeID = bp.PeriodeID" +
									 " LEFT JOIN Sachkonto s ON bv.KontoID= s.SachkontoID AND bv.eKontoArtKonto=" + KontoArt.Sachkonto.ID.ToString() +
									 " WHERE s.SKRNummer= " + FiBuParameter.GetFibuParameter().SKR.ID.ToString() +
									 " AND bp.PeriodeID>=" + VonID +
									 " AND bp.PeriodeID<=" + BisID +
									 " AND SubSachKontoID IS NULL";

				if(Bereich == AuswertungsBereich.Journal) {
					SQL2 = SQL2 + " AND b.eStapelKennzeichen = 1";
				} else if(Bereich == AuswertungsBereich.Stapel) {
					SQL2 = SQL2 + " AND b.eStapelKennzeichen = 0";
				} else {
					SQL2 = SQL2 + "";
				}
				if(KST != null) {
					SQL2 = SQL2 + " AND bv.KostenstelleID = " + KST.ID;
				}
				if(KTR != null) {
					SQL2 = SQL2 + " AND bv.KostentraegerID = " + KTR.ID;
				}
				if(!Jahresauswertung) {
					SQL2 = SQL2 + " AND b.eHerkunft <>" + (int)FiBuModul.FiBuEinrichtung.Buchungsherkunft.Jahresabschlußbuchung;
				}
				// s.bwa > 0 leaves out accounts that belong to no position, such as those reset to
				// 0 by Delete.
				SQL2 = SQL2 + " AND s.bwa >0" +
							 " GROUP BY s.Nummer";
				User.Current.Datenbankverbindung.nonquery(SQL2);
				User.Current.Datenbankverbindung.Commit();

			} catch(Exception ex) {
				User.Current.Datenbankverbindung.Rollback();
				throw (ex);
			}
		} // end BWA

		/// <summary>
		/// BWA-Bericht (Gesamt)
		/// </summary>
		/// <param name="VonID"></param>
		/// <param name="BisID"></param>
		/// <param name="VvonID"></param>
		/// <param name="VbisID"></param>
		/// <param name="Bereich"></param>
		/// <param name="KST"></param>
		/// <param name="KTR"></param>
		/// <param name="Jahresauswertung"></param>
		public static void BWA(int VonID,
					   int BisID,
					   int VvonID,
					   int VbisID,
					   AuswertungsBereich Bereich,
					   Kostenstelle.Kostenstelle KST,
					   Kostenstelle.Kostenstelle KTR,
					   bool Jahresauswertung) {
			// Two-period evaluation: fpwert1 holds the VonID..BisID totals and fpwert2 the
			// VvonID..VbisID totals per position. Both use the same range, cost centre, cost unit
			// and year-end filters, and every statement shares one transaction.
			try {
				User.Current.Datenbankverbindung.BeginTransaction();
				string SQL = "UPDATE bwaaufbau " +
									" SET fpwert1= (SELECT SUM(bv.fpUmsatzHaben-bv.fpUmsatzSoll) " +
									" FROM Buchungsvorgang bv" +
									" LEFT JOIN buchung b ON b.buchungID = bv.buchungID" +
									" LEFT JOIN buchungsperiode bp ON b.PeriodeID = bp.PeriodeID" +
									" LEFT JOIN Sachkonto s ON bv.KontoID= s.SachkontoID AND bv.eKontoArtKonto=" + KontoArt.Sachkonto.ID.ToString() +
									" WHERE s.SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID.ToString() +
									" AND bp.PeriodeID>=" + VonID +
									" AND bp.PeriodeID<=" + BisID +
									" AND SubSachKontoID IS NULL";

				if(Bereich == AuswertungsBereich.Journal) {
					SQL = SQL + " AND b.eStapelKennzeichen = 1";
				} else if(Bereich == AuswertungsBereich.Stapel) {
					SQL = SQL + " AND b.eStapelKennzeichen = 0";
				} else {
					SQL = SQL + "";
				}
				if(KST != null) {
					SQL = SQL + " AND bv.KostenstelleID = " + KST.ID;
				}
				if(KTR != null) {
					SQL = SQL + " AND bv.KostentraegerID = " + KTR.ID;
				}
				if(!Jahresauswertung) {
					SQL = SQL + " AND b.eHerkunft <>" + (int)FiBuModul.FiBuEinrichtung.Buchungsherkunft.Jahresabschlußbuchung;
				}
				SQL = SQL + " AND s.BWA = bwapositionid GROUP BY s.BWA)";

				string SQL2 = "UPDATE bwaaufbau " +
									" SET fpwert2= (SELECT SUM(bv.fpUmsatzHaben-bv.fpUmsatzSoll) " +
									" FROM Buchungsvorgang bv" +
									" LEFT JOIN buchung b ON b.buchungID = bv.buchungID" +
									" LEFT JOIN buchungsperiode bp ON b.PeriodeID = bp.PeriodeID" +
									" LEFT JOIN Sachkonto s ON bv.KontoID= s.SachkontoID AND bv.eKontoArtKonto=" + KontoArt.Sachkonto.ID.ToString() +
									" WHERE s.SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID.ToString() +
									" AND bp.PeriodeID>=" + VvonID +
									" AND bp.PeriodeID<=" + VbisID +
									" AND SubSachKontoID IS NULL";

				if(Bereich == AuswertungsBereich.Journal) {
					SQL2 = SQL2 + " AND b.eStapelKennzeichen = 1";
				} else if(Bereich == AuswertungsBereich.Stapel) {
					SQL2 = SQL2 + " AND b.eStapelKennzeichen = 0";
				} else {
					SQL2 = SQL2 + "";
				}
				if(KST != null) {
					SQL2 = SQL2 + " AND bv.KostenstelleID = " + KST.ID;
				}
				if(KTR != null) {
					SQL2 = SQL2 + " AND bv.KostentraegerID = " + KTR.ID;
				}
				if(!Jahresauswertung) {
					SQL2 = SQL2 + " AND b.eHerkunft <>" + (int)FiBuModul.FiBuEinrichtung.Buchungsherkunft.Jahresabschlußbuchung;
				}
				SQL2 = SQL2 + " AND s.BWA = bwapositionid GROUP BY s.BWA)";

				/*Hier werden die Daten in der Datenbank bwaaufbau abgespeichert*/
				User.Current.Datenbankverbindung.nonquery(SQL);
				// Runs after the fpwert1 update. The two updates are independent, so a position
				// with postings only in one range gets NULL in the other column.
				User.Current.Datenbankverbindung.nonquery(SQL2);

				//Kontenauswertungstabelle leeren
				User.Current.Datenbankverbindung.nonquery("DELETE FROM kontenauswertung");

				// Inserts only the account keys, for accounts with postings in either range; their
				// values are filled in by the two updates below.
				string SQL3 = "INSERT INTO kontenauswertung (PositionID, Nummer, SachkontoID ,aBezeichnung)" +
									 " SELECT s.bwa, s.Nummer,s.SachkontoID ,s.aBezeichnung" +
									" FROM Buchungsvorgang bv" +
									" LEFT JOIN buchung b ON b.buchungID = bv.buchungID" +
									" LEFT JOIN buchungsperiode bp ON b.PeriodeID = bp.PeriodeID" +
									" LEFT JOIN Sachkonto s ON bv.KontoID= s.SachkontoID AND bv.eKontoArtKonto=" + KontoArt.Sachkonto.ID.ToString() +
									" WHERE s.SKRNummer= " + FiBuParameter.GetFibuParameter().SKR.ID.ToString() +
									" AND SubSachKontoID IS NULL" +
									" AND (bp.PeriodeID>=" + VonID +
									" AND bp.PeriodeID<=" + BisID +
									" OR bp.PeriodeID>=" + VvonID +
									" AND bp.PeriodeID<=" + VbisID + ")";

				if(Bereich == AuswertungsBereich.Journal) {
					SQL3 = SQL3 + " AND b.eStapelKennzeichen = 1";
				} else if(Bereich == AuswertungsBereich.Stapel) {
					SQL3 = SQL3 + " AND b.eStapelKennzeichen = 0";
				} else {
					SQL3 = SQL3 + "";
				}
				if(KST != null) {
					SQL3 = SQL3 + " AND bv.KostenstelleID = " + KST.ID;
				}
				if(KTR != null) {
					SQL3 = SQL3 + " AND bv.KostentraegerID = " + KTR.ID;
				}
				if(!Jahresauswertung) {
					SQL3 = SQL3 + " AND b.eHerkunft <>" + (int)FiBuModul.FiBuEinrichtung.Buchungsherkunft.Jahresabschlußbuchung;
				}
				SQL3 = SQL3 + " AND s.bwa >0" +
							 " GROUP BY s.Nummer";
				User.Current.Datenbankverbindung.nonquery(SQL3);

				// For each kontenauswertung row, sums the current range for the account and
				// position stored in that row (k.positionid, k.SachKontoID).
				SQL = "UPDATE kontenauswertung k " +
							" SET fpwert1= (SELECT SUM(bv.fpUmsatzHaben-bv.fpUmsatzSoll) " +
							" FROM Buchungsvorgang bv" +
							" LEFT JOIN buchung b ON b.buchungID = bv.buchungID" +
							" LEFT JOIN buchungsperiode bp ON b.PeriodeID = bp.PeriodeID" +
							" LEFT JOIN Sachkonto s ON bv.KontoID= s.SachkontoID AND bv.eKontoArtKonto=" + KontoArt.Sachkonto.ID.ToString() +
							" WHERE s.SKRNummer= " + FiBuParameter.GetFibuParameter().SKR.ID.ToString() +
							" AND SubSachKontoID IS NULL"+
							" AND bp.PeriodeID>=" + VonID +
							" AND bp.PeriodeID<=" + BisID;

				if(Bereich == AuswertungsBereich.Journal) {
					SQL = SQL + " AND b.eStapelKennzeichen = 1";
				} else if(Bereich == AuswertungsBereich.Stapel) {
					SQL = SQL + " AND b.eStapelKennzeichen = 0";
				} else {
					SQL = SQL + "";
				}
				if(KST != null) {
					SQL = SQL + " AND bv.KostenstelleID = " + KST.ID;
				}
				if(KTR != null) {
					SQL = SQL + " AND bv.KostentraegerID = " + KTR.ID;
				}
				if(!Jahresauswertung) {
					SQL = SQL + " AND b.eHerkunft <>" + (int)FiBuModul.FiBuEinrichtung.Buchungsherkunft.Jahresabschlußbuchung;
				}
				SQL = SQL + " AND s.bwa = k.positionid AND s.SachkontoID = k.SachKontoID AND s.bwa >0 GROUP BY s.Nummer)";

				// Same correlated sum for the comparison range, written to fpwert2.
				SQL2 = "UPDATE kontenauswertung k " +
							" SET fpwert2 = (SELECT SUM(bv.fpUmsatzHaben-bv.fpUmsatzSoll) " +
							" FROM Buchungsvorgang bv" +
							" LEFT JOIN buchung b ON b.buchungID = bv.buchungID" +
							" LEFT JOIN buchungsperiode bp ON b.PeriodeID = bp.PeriodeID" +
							" LEFT JOIN Sachkonto s ON bv.KontoID= s.SachkontoID AND bv.eKontoArtKonto=" + KontoArt.Sachkonto.ID.ToString() +
							" WHERE s.SKRNummer= " + FiBuParameter.GetFibuParameter().SKR.ID.ToString() +
							" AND SubSachKontoID IS NULL"+
							" AND bp.PeriodeID>=" + VvonID +
							" AND bp.PeriodeID<=" + VbisID;

				if(Bereich == AuswertungsBereich.Journal) {
					SQL2 = SQL2 + " AND b.eStapelKennzeichen = 1";
				} else if(Bereich == AuswertungsBereich.Stapel) {
					SQL2 = SQL2 + " AND b.eStapelKennzeichen = 0";
				} else {
					SQL2 = SQL2 + "";
				}
				if(KST != null) {
					SQL2 = SQL2 + " AND bv.KostenstelleID = " + KST.ID;
				}
				if(KTR != null) {
					SQL2 = SQL2 + " AND bv.KostentraegerID = " + KTR.ID;
				}
				if(!Jahresauswertung) {
					SQL2 = SQL2 + " AND b.eHerkunft <>" + (int)FiBuModul.FiBuEinrichtung.Buchungsherkunft.Jahresabschlußbuchung;
				}
				SQL2 = SQL2 + " AND s.bwa = k.positionid AND s.SachkontoID  = k.SachKontoID AND s.bwa >0 group by s.Nummer)";

				/*Kontenauswertungstabelle ergänzen*/
				User.Current.Datenbankverbindung.nonquery(SQL);
				// Both per-account updates must run after SQL3, because they only fill rows that
				// the insert created.
				User.Current.Datenbankverbindung.nonquery(SQL2);

				User.Current.Datenbankverbindung.Commit();

			} catch(Exception ex) {
				User.Current.Datenbankverbindung.Rollback();
				throw (ex);
			}
		}// end BWA
		/// <summary>
		/// METHODE liefert den vollständigen Pfad einer Position
		/// </summary>
		/// <param name="User"></param>
		/// <param name="PK"></param>
		/// <returns></returns>
		public static string FullPath(User User, int PK) {
			// An invalid ID gives an empty string without touching the database.
			if(!DatensatzToolkit.IsValidID(PK)) {
				return "";
			}
			// Loads the position (which also creates its locker) only to return its display name
			// with the parent prefix.
			BWAposition Position = new BWAposition(User, PK);
			return Position.VollBezeichnung;

		}
	}
}
