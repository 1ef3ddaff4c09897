/*
 * Loads, creates, updates and deletes rows of the gebindedefinition table through the current
 * user's database connection, and gives static queries that list definitions. A new instance made
 * without an ID starts in the "new" state, and its first Speichern inserts a row before updating
 * it. An instance made with an ID reads its row at once through Laden. The related carrier
 * (Gebindeträger) and article (Variante) are built from their stored IDs only when those
 * properties are read. Every database error is turned into an ApplicationException with a
 * translated message, after rolling back any transaction the method opened.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using DatabaseLibrary;
using Stammdaten;
using WaWi.Artikel.Artikelstamm;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace WaWi.Artikel.Gebindeverwaltung
{
    public class Gebindedefinition
    {


        #region Membervariablen

        /// <summary>
        /// Taken from User.Current when the object is built; every instance method runs its SQL
        /// through it.
        /// </summary>
        DB_Connection dbConn;
        
        /// <summary>
        /// Cached carrier object, built on first read of Gebindeträger from gebindeträgerID.
        /// </summary>
        Gebindeträger gebindeträger;
        Artikelstamm.Artikel variante;

        /// <summary>
        /// True only for instances from the parameterless constructor; Speichern clears it after a
        /// successful insert, so later saves only update.
        /// </summary>
        bool isnew;
        bool übermenge = false;
        decimal kapazität = 0;

        /// <summary>
        /// Zero until Einfügen assigns the next free ID or a constructor sets it.
        /// </summary>
        int gebindedefinitionID;
        int gebindeträgerID = 0;
        int variantenID;

        string bez;

        /// <summary>
        /// Both quantities start at 1; Laden does not read them, so loaded instances keep these
        /// values.
        /// </summary>
        decimal mengeEK = 1;
        decimal mengeVK = 1;

        /// <summary>
        /// Translated once when the object is built; Laden, Einfügen and Speichern do not read or
        /// write it.
        /// </summary>
        string einheitGebindeStück = Sprachtools.Translate("Stück");
        WaWiEinheit einheitGebinde = WaWiEinheit.StückEinheit;

        #endregion

        #region Konstruktor

        public Gebindedefinition()
        {
            this.dbConn = User.Current.Datenbankverbindung;
            this.isnew = true;
            
        }

        public Gebindedefinition(int id)
        {
            this.dbConn = User.Current.Datenbankverbindung;
            this.gebindedefinitionID = id;
            this.Laden();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Setting the carrier keeps gebindeträgerID in step, and null sets it to 0, so the ID that
        /// is saved always matches the object that was assigned.
        /// </summary>
        public Gebindeträger Gebindeträger
        {
            get
            {
                // Builds the carrier only when an ID exists and nothing is cached, so a carrier
                // assigned through the setter is not replaced.
                if(this.gebindeträgerID > 0 && this.gebindeträger == null)
                {
                    this.gebindeträger = new Gebindeträger(this.gebindeträgerID, null);
                }
                return this.gebindeträger;
            }
            set
            {
                this.gebindeträger = value;
                if (this.gebindeträger != null) this.gebindeträgerID = this.gebindeträger.ID;
                else this.gebindeträgerID = 0;
            }
        }
        public Artikelstamm.Artikel Variante
        {
            get
            {
                // Loads the article from the database again on every get while variantenID is
                // positive; with no ID it returns whatever the field already holds.
                if(variantenID > 0)
                {
                    this.variante = Artikelstamm.Artikel.Load(this.variantenID);
                }

                return this.variante;
            }
        }

        public bool Übermenge
        {
            get { return this.übermenge; }
            set { this.übermenge = value; }
        }
        public decimal Kapazität
        {
            get { return this.kapazität; }
            set { this.kapazität = value; }
        }

        public decimal MengeEK
        {
            get { return this.mengeEK; }
            set { this.mengeEK = value; }
        }
        public decimal MengeVK
        {
            get { return this.mengeVK; }
            set { this.mengeVK = value; }
        }
        public int GebindeträgerID
        {
            get { return this.gebindeträgerID; }
            set { this.gebindeträgerID = value; }
        }
        public int ID
        {
            get { return this.gebindedefinitionID; }
            set { this.gebindedefinitionID = value; }
        }
        public int VariantenID
        {
            get { return this.variantenID; }
            set { this.variantenID = value; }
        }
        public string Bez
        {
            get { return this.bez; }
            set { this.bez = value; }
        }
        public string EinheitGebindeStück
        {
            get { return this.einheitGebindeStück; }
            set { this.einheitGebindeStück = value; }
        }
        public WaWiEinheit EinheitGebinde
        {
            get { return this.einheitGebinde; }
            set { this.einheitGebinde = value; }
        }
        /// <summary>
        /// Reads Modus from einheitGebinde, so EinheitGebinde must not be set to null before this
        /// is used.
        /// </summary>
        public WaWiEinheitModus EinheitGebindeModus
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this.einheitGebinde.Modus; }
        }

        #endregion

        #region Methoden

        /// <summary>
        /// Takes the next free ID and inserts the row in one transaction. On any error it rolls
        /// back and throws a translated ApplicationException in place of the original one.
        /// </summary>
        private void Einfügen()
        {
            try
            {
                this.dbConn.BeginTransaction();
                // The ID is fetched inside the transaction and written back to the field before
                // the insert, so the following update in Speichern targets the new row.
                this.gebindedefinitionID = this.dbConn.NextAvailableID("gebindedefinition", "GebindedefinitionID");
           
                this.dbConn.InsertValues("gebindedefinition", new Parameter("GebindedefinitionID", this.gebindedefinitionID)
                                                            , new Parameter("FolgeArtikel", DB_Connection.NullsafeInt(this.gebindeträgerID))
                                                            , new Parameter("VariantenID", DB_Connection.NullsafeInt(this.variantenID))
                                                            , new Parameter("aBezeichnung", this.bez)
                                                            , new Parameter("fpMengeEK", this.mengeEK)
                                                            , new Parameter("fpMengeVK", this.mengeVK)
                                                            , new Parameter("fpKapazitaet", this.kapazität)
                                                            , new Parameter("bUebermenge" , this.übermenge)
                                                            , new Parameter("aEinheitGebinde" , this.einheitGebinde));
                this.dbConn.Commit();
            }
            catch (Exception)
            {
                this.dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Einfügen in die Tabelle Einheitenumrechnung aufgetreten."));
            }
        }

        /// <summary>
        /// Reads the row for the current ID into the fields. A missing row throws, and the catch
        /// wraps that error and any reader error in the same translated message.
        /// </summary>
        public void Laden()
        {
            try
            {
                using (IDataReaderEx rd = this.dbConn.getResultReaderEx("select * from gebindedefinition where GebindedefinitionID=" + this.gebindedefinitionID,System.Array.Empty<Parameter>()))
                {
                    if( !rd.Read())
                        throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Gebindedefinition #{0} aufgetreten.", gebindedefinitionID));

                    // Only these six columns are read; isnew keeps its default of false, so
                    // Speichern on a loaded instance goes straight to the update.
                    this.bez = rd.GetString("aBezeichnung");
                    this.gebindeträgerID = rd.GetNullsafeInt("FolgeArtikel");
                    this.variantenID = rd.GetNullsafeInt("VariantenID");
                    // The unit is rebuilt from two columns, the unit ID looked up in
                    // EinheitenTabelle and the mode cast to WaWiEinheitModus.
                    this.einheitGebinde = new WaWiEinheit(EinheitenTabelle.GetEinheitByID(rd.GetInt32("EinheitGebindeID")), (WaWiEinheitModus)rd.GetInt32("eEinheitGebindeModus"));
                    this.kapazität = rd.GetDecimal("fpKapazitaet");
                    this.übermenge = rd.GetBoolean("bUebermenge");
                }
            }
            catch (Exception)
            {
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Gebindedefinition #{0} aufgetreten.", gebindedefinitionID));
            }
        }

        /// <summary>
        /// Deletes the row for the current ID in its own transaction; unlike the other methods, the
        /// thrown message adds the original error text.
        /// </summary>
        public void Löschen()
        {
            try
            {
                this.dbConn.BeginTransaction();
                this.dbConn.nonquery("delete from gebindedefinition where GebindedefinitionID=" + this.gebindedefinitionID,System.Array.Empty<Parameter>());
                this.dbConn.Commit();
            }
            catch (Exception ex)
            {
                this.dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Löschen der Gebindedefinition #{0} aufgetreten. ", this.gebindedefinitionID) + ex.Message);
            }
        }

        /// <summary>
        /// For a new instance, Einfügen commits the insert in its own transaction, and the update
        /// then runs in a second one. isnew is cleared only after the insert succeeds, so a failed
        /// insert is tried again on the next call.
        /// </summary>
        public void Speichern()
        {
            try
            {
                if(this.isnew)
                {
                    this.Einfügen();
                    this.isnew = false;
                }

                this.dbConn.BeginTransaction();
                // Writes the unit as ID and mode, the same two columns Laden reads.
                this.dbConn.UpdateValues("gebindedefinition", "GebindedefinitionID = " + this.gebindedefinitionID
                                                            , new Parameter("FolgeArtikel", DB_Connection.NullsafeInt(this.GebindeträgerID))
                                                            , new Parameter("VariantenID", DB_Connection.NullsafeInt(this.variantenID))
                                                            , new Parameter("aBezeichnung", this.bez)
                                                            , new Parameter("EinheitGebindeID", this.einheitGebinde.ID)
                                                            , new Parameter("eEinheitGebindeModus", this.einheitGebinde.Modus)
                                                            , new Parameter("fpKapazitaet", this.kapazität)
                                                            , new Parameter("bUebermenge", this.übermenge));

                this.dbConn.Commit();
            }
            catch(Exception)
            {
                this.dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Update der Gebindedefinition #{0} aufgetreten.", gebindedefinitionID));
            }
        }

        #endregion

        #region statische Methoden

        /// <summary>
        /// Lists the definitions whose VariantenID is NULL, which are not tied to any article. Each
        /// row becomes a full object through the ID constructor, so every row runs its own Laden
        /// query.
        /// </summary>
        public static List<Gebindedefinition> AllgemeineGebindedefinitionenLaden()
        {
            DB_Connection dbConn = User.Current.Datenbankverbindung;
            List<Gebindedefinition> list = new List<Gebindedefinition>();

            try
            {
                using (IDataReaderEx dbRd = dbConn.getResultReaderEx("SELECT GebindedefinitionID FROM gebindedefinition WHERE VariantenID IS NULL",System.Array.Empty<Parameter>()))
                {
                    while (dbRd.Read())
                    {
                        Gebindedefinition g = new Gebindedefinition(dbRd.GetInt32("GebindedefinitionID"));
                        list.Add(g);
                    }
                }
            }
            catch (Exception)
            {
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Gebindedefinitionen ist aufgetreten."));
            }

            return list;
        }

        /// <summary>
        /// Lists the definitions of one article. A carrier ID of 0 or less drops the carrier
        /// filter, so (5, 0) queries "WHERE VariantenID =5" and (5, 3) adds " AND Folgeartikel =
        /// 3".
        /// </summary>
        public static List<Gebindedefinition> GetGebindeDefinitionenArtikelGebindeTräger(int artikelID, int gebindeträgerID)
        {
            DB_Connection dbConn = User.Current.Datenbankverbindung;
            List<Gebindedefinition> list = new List<Gebindedefinition>();

            try
            {
                string selectQuery = "SELECT GebindedefinitionID FROM gebindedefinition WHERE VariantenID =" + artikelID;
                if (gebindeträgerID > 0)
                {
                    selectQuery = selectQuery + " AND Folgeartikel = " + gebindeträgerID;
                } 
                using (IDataReaderEx dbRd = dbConn.getResultReaderEx(selectQuery, System.Array.Empty<Parameter>()))
                {
                    while (dbRd.Read())
                    {
                        Gebindedefinition g = new Gebindedefinition(dbRd.GetInt32("GebindedefinitionID"));
                        list.Add(g);
                    }
                }
            }
            catch (Exception)
            {
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Gebindedefinitionen ist aufgetreten."));
            }

            return list;
        }

        /// <summary>
        /// Like the carrier variant, but it joins the FolgeArtikel table on gd.FolgeArtikel =
        /// fa.Folgeartikel and filters on fa.FolgeartikelID when gebindeartikelID is positive; with
        /// 0 it returns every definition of the article that has a matching FolgeArtikel row.
        /// </summary>
        public static List<Gebindedefinition> GetGebindeDefinitionenArtikelGebindeArtikel(int artikelID, int gebindeartikelID)
        {
            DB_Connection dbConn = User.Current.Datenbankverbindung;
            List<Gebindedefinition> list = new List<Gebindedefinition>();

            try
            {
                string selectQuery = "SELECT gd.GebindedefinitionID FROM gebindedefinition gd JOIN FolgeArtikel fa ON gd.FolgeArtikel = fa.Folgeartikel ";
                selectQuery += "WHERE gd.VariantenID =" + artikelID;
                if (gebindeartikelID > 0)                  
                    selectQuery = selectQuery + " AND fa.FolgeartikelID = " + gebindeartikelID;
               
                using (IDataReaderEx dbRd = dbConn.getResultReaderEx(selectQuery, System.Array.Empty<Parameter>()))
                {
                    while (dbRd.Read())
                    {
                        Gebindedefinition g = new Gebindedefinition(dbRd.GetInt32("GebindedefinitionID"));
                        list.Add(g);
                    }
                }
            }
            catch (Exception)
            {
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Gebindedefinitionen ist aufgetreten."));
            }

            return list;
        }

        /// <summary>
        /// Builds an SQL select expression, not a result. It picks the unit sign when the mode
        /// column equals Einheitenzeichen, the text form when it equals Textdarstellung, and
        /// aBezeichnungMZ otherwise. For table "e", mode "m" and alias "Bez" it yields
        /// "IF(m=…,e.aEinheitenzeichen,IF(m=…,e.aBez,e.aBezeichnungMZ))AS Bez ".
        /// </summary>
        public static String GetGebindeEinheitBezQuery( string ppseinheittable, string modus, string Bezeichnung)
        {    
           String einheitBez =  "IF(" + modus + "=" + Convert.ToInt32(WaWiEinheitModus.Einheitenzeichen).ToString() + "," + ppseinheittable + ".aEinheitenzeichen,";
           einheitBez += "IF(" + modus + "=" + Convert.ToInt32(WaWiEinheitModus.Textdarstellung).ToString() + "," + ppseinheittable + ".aBez,";
           einheitBez += ppseinheittable + ".aBezeichnungMZ";
           einheitBez += "))";
           einheitBez += "AS " + Bezeichnung + " ";
           return einheitBez;
        }
   
     #endregion

    }
}
