/*
 * Loads, edits and deletes one inventory-count record in the inventur table, reached through the
 * User's database connection, together with the selection assignments linked to it. The
 * constructor that takes only a User inserts a new row at once and marks the object as new. The
 * other two constructors read an existing row through Load. Later edits stay in the public fields
 * until Save or RahmenwerteSpeichern writes them back, and each write runs in its own transaction.
 * ErmittleZuordnung fills ZuordList according to the kind of count, and static helpers handle bulk
 * deletion and look up the most recent counts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Änderungsverfolgung;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lagerverwaltung.Lagerhistory;

namespace WaWi.Artikel.Inventur
{
	  public class Inventur : IDatensatz, ILagerbewegung
	{
      /// <summary>
      /// Every query and write in this class goes through this connection, which the constructors
      /// take from the user.
      /// </summary>
      public DatabaseLibrary.DB_Connection dbConn;
      /// <summary>
      /// Created on the first read of History and then reused.
      /// </summary>
      private InventurHistory history = null;
      public WindowsControlLibrary.Benutzerverwaltung.User user;

      private LagerPlatz lagerFürNichtZugeordneteArtikel = null;
      public bool ChargennummerVerwaltung;
      public bool InventurBeiNullbestand;

      /// <summary>
      /// Filled by ErmittleZuordnung with Zuordnungselektionsvorgabe or
      /// ZuordnungLagerbuchungselektion objects, depending on Art.
      /// </summary>
      public IList ZuordList = new ArrayList();
      /// <summary>
      /// Assignments queued for deletion; Save removes each one and then clears the list.
      /// </summary>
      public IList LoeschZuordList = new ArrayList();

      private bool isnew, nodate;
      public bool modified;
      public bool SeriennummerVerwaltung;
      public bool Sollvorgabe;
      public bool ZeichnungsnummerVerwaltung;
      public int ArtikelID;
      private int bearbeiterID;
      public int InventurNr;
      public const int InventurNummerLänge = 30;
      /// <summary>
      /// Primary key of the row; all SQL in this class builds its WHERE clause from it.
      /// </summary>
      private int invID;

      public DateTime start, abschluss;
      public Art Art;
      public Fehlmengenbasis Fehlmengenbasis;
      public StatusTyp Status;
      public Wertbasis Wertbasis;
      public string Bezeichnung, Info;

      /// <summary>
      /// Translated once, when the type is first initialised.
      /// </summary>
      public static string unendlich = Sprachtools.Translate("unendlich");

      /// <summary>
      /// Creates the database row before any field is set, so the object already has a valid ID;
      /// the defaults below are written only when Save and RahmenwerteSpeichern run.
      /// </summary>
      public Inventur(User User)
      {
         try
         {
            this.user = User;
            this.dbConn = user.Datenbankverbindung;
            this.invID = this.dbConn.InsertValues_ID("Inventur");
            this.isnew = true;
         }
         catch (Exception ex)
         {
            // If the insert fails, the connection is rolled back and the exception is rethrown, so
            // no object is returned.
            this.dbConn.Rollback();
            throw ex;
         }


         this.Art = Art.Normalinventur;
         this.Status = StatusTyp.Bearbeitung;
         this.InventurBeiNullbestand = false;
         this.SeriennummerVerwaltung = false;
         this.ChargennummerVerwaltung = false;
         this.ZeichnungsnummerVerwaltung = false;
         this.Sollvorgabe = true;
      }

      /// <summary>
      /// Load runs while user is still null, so it must rely only on dbConn; the current user is
      /// assigned only after the row has been read.
      /// </summary>
      public Inventur(int InventurID)
      {
         this.user = null;
         this.dbConn = User.Current.Datenbankverbindung;
         this.invID = InventurID;
         Load();
         this.user = User.Current;
      }

      public Inventur(User User, int InventurID)
      {
         this.user = User;
         this.dbConn = this.user.Datenbankverbindung;
         this.invID = InventurID;
         Load();
      }


      public LagerPlatz LagerFürNichtZugeordneteArtikel
      {
         get { return this.lagerFürNichtZugeordneteArtikel; }
         set { lagerFürNichtZugeordneteArtikel = value; }
      }

      public History History
      {
         // Builds InventurHistory from this instance on the first call.
         get
         {
            if (this.history == null)
               this.history = new InventurHistory(this);
            return this.history;
         }
      }

      public bool IsNew
      {
         get { return this.isnew; }
      }

      public bool NoDate
      {
         get { return this.nodate; }
      }

      public int BearbeiterID
      {
         get { return this.bearbeiterID; }
         set { this.bearbeiterID=value; }
      }

      public int ID
      {
         get { return this.invID;  }
      }

      public int InventurID
      {
         get { return this.invID; }
      }

      public bool Modified
      {
         get { return this.modified; }
      }

      public static string LeerObjektBezeichnung
      {
         get { return Sprachtools.Translate("-leer-");  }
      }

      /// <summary>
      /// Removes only the inventur row, in its own transaction; it does not touch the assignment,
      /// variant or count-list tables.
      /// </summary>
      public void Delete()
      {
         try
         {
            dbConn.BeginTransaction();
            dbConn.nonquery("DELETE FROM inventur WHERE InventurID="+invID);
            modified = false;
            dbConn.Commit();
         }
         catch (Exception ex)
         {
            dbConn.Rollback();
            throw ex;
         }
      }

      /// <summary>
      /// Clears ZuordList and refills it from the table that matches Art.ID; any other ID leaves
      /// the list empty.
      /// </summary>
      public void ErmittleZuordnung()
      {
         this.ZuordList.Clear();
         switch(this.Art.ID)
         {
            case 0: // Normalinventur
               // The IDs are gathered first and the reader is disposed before any objects are
               // built, so each Zuordnungselektionsvorgabe constructor can query over the same
               // connection without an open reader.
               List<int> idListe = new List<int>();
               try
               {
                  using (IDataReaderEx reader = this.dbConn.getResultReaderEx("SELECT ZuordnungID FROM zuordnungselektionsvorgabe WHERE InventurID="+this.invID))
                  {
                     while (reader.Read())
                     {
                        int abfrageId = reader.GetInt32("ZuordnungID");
                        idListe.Add(abfrageId);
                     }
                  }
               }
               catch (Exception)
               {
                  // Any read error is replaced by a translated message, so the original exception
                  // is not passed on.
                  throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Zuordnungselektionen zu dieser Inventur aufgetreten."));
               }

               foreach (int id in idListe)
               {
                  Zuordnungselektionsvorgabe z = new Zuordnungselektionsvorgabe(this.user, id);
                  this.ZuordList.Add(z);
               }
               break;
            // Reads the zuordnunglagerbuchungselektion table, the same table that Verwerfen clears
            // when Art is Lagerbuchung.
            case 3:
               List<int> dummyidListe = new List<int>();
               try
               {
                  using (IDataReaderEx reader = this.dbConn.getResultReaderEx("SELECT ZuordnungLagerbuchungSelektionID FROM zuordnunglagerbuchungselektion WHERE InventurID="+this.invID))
                  {
                     while (reader.Read())
                     {
                        int abfrageId = reader.GetInt32("ZuordnungLagerbuchungSelektionID");
                        dummyidListe.Add(abfrageId);
                     }
                  }
               }
               catch (Exception)
               {
                  throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Zuordnungselektionen zu dieser Inventur aufgetreten."));
               }

               foreach (int id in dummyidListe)
               {
                  ZuordnungLagerbuchungselektion z = new ZuordnungLagerbuchungselektion(this.user, id);
                  this.ZuordList.Add(z);
               }
               break;
         }
      }


      /// <summary>
      /// The bereich argument is ignored: the result always uses Bewegungsbereich.Inventur, the Art
      /// text, the count number and this ID.
      /// </summary>
      public Bewegungsobjekt GetBewegungsObjekt(Bewegungsbereich bereich)
      {
         return new Bewegungsobjekt(Art.ToString(), InventurNr.ToString(), invID, 0, Bewegungsbereich.Inventur);
      }


      private void Load()
      {
         int lagerplatzID;
         try
         {
            // eArt is also returned under the alias ArtIndex.
            using (IDataReaderEx reader = this.dbConn.getResultReaderEx("SELECT *,eArt AS ArtIndex FROM inventur WHERE InventurID="+this.invID))
            {
               // An ID with no row ends here, but the bare catch below swaps this message for the
               // generic loading error.
               if (!reader.Read())
                  throw new ApplicationException(Sprachtools.Translate("Die Inventur #{0}\" wurde nicht gefunden", this.invID));

               this.BearbeiterID = DB_Connection.DBToInt(reader["BearbeiterID"]);
               this.Bezeichnung = reader.GetString("aBezeichnung");
               this.InventurNr = reader.GetInt32("aNummer");
               this.Info = reader.GetString("aInfo");
               this.start = reader.GetDateTime("dateStart");
               this.abschluss = reader.GetDateTime("dateAbschluss");
               this.Art = GenericEnumWrapper<Art>.GetByID(reader.GetInt32("eArt"));
               // The status is parsed from its text form, so the column may hold either a member
               // name or a numeric string.
               this.Status = (StatusTyp) Enum.Parse(typeof(StatusTyp), reader.GetString("eStatus"));
               this.Wertbasis = (Wertbasis) Enum.Parse(typeof(Wertbasis), reader["eWertbasis"].ToString());
               this.Fehlmengenbasis = (Fehlmengenbasis) Enum.Parse(typeof(Fehlmengenbasis), reader["eFehlmengenwert"].ToString());
               this.SeriennummerVerwaltung = reader.GetBoolean("bSeriennummer");
               this.ChargennummerVerwaltung = reader.GetBoolean("bChargennummer");
               this.ZeichnungsnummerVerwaltung = reader.GetBoolean("bZeichnungsnummer");
               this.InventurBeiNullbestand = reader.GetBoolean("bInventurBeiNull");
               // The default storage location is resolved only after the reader is closed, and
               // only when IsValidID accepts the ID.
               lagerplatzID = reader.GetNullsafeInt("StandardLagerplatzID");
               this.Sollvorgabe = reader.GetBoolean("bSollvorgabe");
            }
         }
         catch
         {
            throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Inventur #{0} aufgetreten.", invID));
         }
         if (DatensatzToolkit.IsValidID(lagerplatzID))
            lagerFürNichtZugeordneteArtikel = LagerManager.GetLagerPlatz(lagerplatzID);
      }

      /// <summary>
      /// Writes the counting-rule settings that Save does not include, such as Sollvorgabe,
      /// Wertbasis, Fehlmengenbasis and the zero-stock flag, with the booleans stored as 1 or 0.
      /// </summary>
      public void RahmenwerteSpeichern()
      {
         try
         {
            dbConn.BeginTransaction();
            dbConn.UpdateValues("inventur", "InventurID=" + this.invID,
                                new Parameter("bSollvorgabe", this.Sollvorgabe ? 1 : 0),
                                new Parameter("eFehlmengenwert", (int)Fehlmengenbasis),
                                new Parameter("eWertbasis", (int)Wertbasis),
                                new Parameter("bSeriennummer", this.SeriennummerVerwaltung ? 1 : 0),
                                new Parameter("bChargennummer", this.ChargennummerVerwaltung ? 1 : 0),
                                new Parameter("bZeichnungsnummer", this.ZeichnungsnummerVerwaltung ? 1 : 0),
                                new Parameter("bInventurBeiNull", this.InventurBeiNullbestand ? 1 : 0));
            dbConn.Commit();
         }
         catch (Exception ex)
         {
            dbConn.Rollback();
            throw ex;
         }
      }

      /// <summary>
      /// For an object created by the User-only constructor, its row is deleted; for a loaded
      /// object, only the modified flag is cleared.
      /// </summary>
      public void Reject()
      {
         if (this.isnew)
            this.Delete();
         this.modified = false;
      }

      /// <summary>
      /// Writes the header fields and the default storage location, which is stored as null when no
      /// LagerPlatz is set, then clears isnew and modified and sets nodate.
      /// </summary>
      public void Save()
      {
         try
         {
            dbConn.BeginTransaction();
            dbConn.UpdateValues("Inventur", "InventurID=" + this.invID, new Parameter("aBezeichnung", this.Bezeichnung),
                                new Parameter("dateStart", this.start),
                                new Parameter("dateAbschluss", this.abschluss),
                                new Parameter("eArt", (int)this.Art),
                                new Parameter("eStatus", (int)this.Status),
                                new Parameter("BearbeiterID", this.BearbeiterID),
                                new Parameter("aInfo", this.Info),
                                new Parameter("aNummer", this.InventurNr),
                                new Parameter("bSeriennummer", this.SeriennummerVerwaltung),
                                new Parameter("bChargennummer", this.ChargennummerVerwaltung),
                                new Parameter("bZeichnungsnummer", this.ZeichnungsnummerVerwaltung),
                                new Parameter("StandardlagerplatzID", DB_Connection.NullsafeInt(DatensatzToolkit.GetNullSafeID(this.LagerFürNichtZugeordneteArtikel))));
            dbConn.Commit();
            isnew = false;
            nodate = true;
            
            modified = false;
         }
         catch(Exception ex)
         {
            this.dbConn.Rollback();
            throw ex;
         }

         // The queued deletions run only after the commit, outside the transaction. If one fails,
         // the header stays saved and LoeschZuordList is not cleared.
         foreach (IZuordnungSelektion v in this.LoeschZuordList)
         {
            v.DeleteZuordnungEinzeln(this.user, v.ZuordnungsID, true);
         }
         this.LoeschZuordList.Clear();
      }

      public void SetModified()
      {
         modified = true;
      }

      /// <summary>
      /// Reloads only Sollvorgabe and Wertbasis from the database and overwrites the values held in
      /// memory.
      /// </summary>
      public void SollvorgabeWertbasisAbfrage()
      {
         try
         {
            using (IDataReaderEx reader=this.dbConn.getResultReaderEx("SELECT bSollvorgabe,eWertbasis FROM inventur WHERE InventurID="+this.invID))
            {
               if (!reader.Read())
                  throw new ApplicationException(Sprachtools.Translate("Die von Ihnen gesuchte Sollvorgabe/Wertbasis existiert nicht."));

               this.Sollvorgabe = reader.GetBoolean("bSollvorgabe");
               this.Wertbasis = (Wertbasis) Enum.Parse(typeof(Wertbasis), reader.GetString("eWertbasis"));
            }
         }
         catch
         {
            throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden des Sollvorgabe/Wertbasis für die Inventur."));
         }
      }

      /// <summary>
      /// Acts only while Status is Bearbeitung. It removes the assignment rows for Normalinventur
      /// or Lagerbuchung, and the inventur row too if it was never saved. These deletes are not
      /// wrapped in a transaction here.
      /// </summary>
      public void Verwerfen()
      {
         if (this.Status == StatusTyp.Bearbeitung)
         {
            if (this.Art == Art.Normalinventur)
            {
               this.dbConn.DeleteMultipleRows("zuordnungselektionsvorgabe", "InventurID=" + this.invID);
               if (isnew)
                  this.dbConn.DeleteMultipleRows("inventur", "InventurID=" + this.invID);
            }

            if (this.Art == Art.Lagerbuchung)
            {
               this.dbConn.DeleteMultipleRows("zuordnunglagerbuchungselektion", "InventurID=" + this.invID);
               if (isnew)
                  this.dbConn.DeleteMultipleRows("inventur", "InventurID=" + this.invID);
            }
         }
      }

      /// <summary>
      /// Resets the count to Bearbeitung within one transaction.
      /// </summary>
      public void Zuruecksetzen()
      {
         try
         {
            dbConn.BeginTransaction();
            // Must run before the Inventurvariante rows are deleted, because the join that finds
            // which lagervariante rows to unflag depends on them.
            dbConn.nonquery("UPDATE lagervariante lv, inventurvariante iv SET lv.bInventur=0 WHERE lv.VariantenID=iv.VariantenID AND iv.InventurID="+invID);
            this.dbConn.DeleteMultipleRows("Inventurvariante", "InventurID=" + invID);
            this.dbConn.DeleteMultipleRows("Zaehlliste", "InventurID=" + invID);
            this.Status = StatusTyp.Bearbeitung;
            this.dbConn.UpdateValues("Inventur", "InventurID=" + invID, new Parameter("eStatus", (int)Status));
            this.dbConn.Commit();
         }
         catch (Exception ex)
         {
            this.dbConn.Rollback();
            throw ex;
         }
      }

      /// <summary>
      /// Deletes every count whose dateAbschluss is on or before DeleteDate, including counts
      /// closed exactly on that date.
      /// </summary>
      public static void AutoDelete(User User, DateTime DeleteDate)
      {
         DB_Connection dbConn = User.Datenbankverbindung;

         List<int> deleteIDs = new List<int>();

         try
         {
            // All IDs are read before any delete, so the reader is closed before the connection
            // runs further statements.
            using (IDataReaderEx reader = dbConn.getResultReaderEx("SELECT InventurID FROM Inventur WHERE dateAbschluss<=" + DbTools.DateToDBValue(DeleteDate)))
            {
               while (reader.Read())
               {
                  int roid = reader.GetInt32("InventurID");
                  deleteIDs.Add(roid);
               }
            }
         }
         catch (Exception)
         {
            throw new ApplicationException(Sprachtools.Translate("Fehler beim Ermitteln der automatisch zu löschenden Inventuren aufgetreten."));
         }

         // Each count is deleted in its own transaction. If one fails, the loop stops, earlier
         // counts stay deleted, and the variants and assignments of the failing count are left
         // untouched.
         foreach (int i in deleteIDs)
         {
            try
            {
               dbConn.BeginTransaction();
               dbConn.nonquery("DELETE FROM inventur WHERE InventurID=" + i);
               dbConn.Commit();
            }
            catch (Exception ex)
            {
               dbConn.Rollback();
               throw ex;
            }
            // InventurVariante
            InventurModul.InventurVariante.AutoDelete(User, i);
            Zuordnungselektionsvorgabe.DeleteZuordnung(User, i);
         }
      }

      /// <summary>
      /// Returns true only when a user row with this ID exists and its ID is positive. For example,
      /// an existing UserID 5 gives 5 &gt; 0, so the result is true. A missing user makes getScalar
      /// return null, value stays 0, and the result is false.
      /// </summary>
      public static bool CheckIFUserID(int Cid)
      {
         int value = 0;
         object userid = User.Current.Datenbankverbindung.getScalar("SELECT UserID FROM user WHERE UserID=" + Cid);
         if (userid != null)
            value = Convert.ToInt32(userid);
         return (value > 0);
      }

      /// <summary>
      /// Takes the Art of the count with the latest dateAbschluss. If no rows exist, the result is
      /// Normalinventur.
      /// </summary>
      public static Art LetzeInventurArt(User User)
      {
         try
         {
            object obj = User.Datenbankverbindung.getScalar("SELECT eArt FROM inventur ORDER BY dateAbschluss DESC LIMIT 1");
            if (obj == null)
               return Art.Normalinventur;
            return GenericEnumWrapper<Art>.GetByID(Convert.ToInt32(obj));
         }
         catch
         {
            throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der letzten Inventur aufgetreten."));
         }
      }

      public static Wertbasis LetzeNormalinventurWertbasis(User User)
      {
         try
         {
            // eArt 0 is the ID that ErmittleZuordnung handles as Normalinventur, so this finds the
            // Wertbasis of the most recently closed normal count. If there is none, the result is
            // Inventurwert.
            object obj = User.Datenbankverbindung.getScalar(string.Format("SELECT eWertbasis FROM inventur WHERE eArt = {0} ORDER BY dateAbschluss DESC LIMIT 1", 0));
            if (obj == null)
               return Wertbasis.Inventurwert;
            return (Wertbasis)Enum.Parse(typeof(Wertbasis), obj.ToString());
         }
         catch
         {
            throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der letzten Normalinventur aufgetreten."));
         }
      }
	}
}
