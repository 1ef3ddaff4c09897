/*
 * Represents one stock transfer recorded during an inventory as a row of the inventurlagerbuchung
 * table. The User constructors either start empty or load an existing row. The Inventur
 * constructors copy location IDs from a variant list and look up article, storage and drawing
 * data. They then insert the new row at once, in its own transaction. Umbuchen later moves a
 * linked stock item, marks the record as booked and persists this through Save, which writes back
 * only the entry date, the booked flag and the transfer quantity.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using DatabaseLibrary;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Inventur
{
    public class InventurLagerbuchung
    {
        /// <summary>
        /// Taken from the user's connection in every constructor; all queries and transactions go
        /// through it.
        /// </summary>
        private DB_Connection dbConn;

        public User user;

        /// <summary>
        /// Set by the Inventur constructors and by UmbuchenLEO. Laden leaves it unset, so a loaded
        /// record has no inventory until UmbuchenLEO receives one.
        /// </summary>
        public Inventur aktInventur;

        private DateTime dateEingang;

        private DateTime dateAusgang;

        /// <summary>
        /// True once the transfer is booked. It is also set at creation when the transfer quantity
        /// is non-zero.
        /// </summary>
        private bool gebucht;

        private decimal mengeAusgangslager;

        private decimal mengeZiellager;

        private decimal umlagerungsmenge;

        private int ausgangsLagerOrtID;

        private int ausgangsLOBereichID;

        private int ausgangsLOPlatzID;

        /// <summary>
        /// Primary key returned by Insert or read by Laden. Save uses it in its WHERE clause, so it
        /// must be set before Save runs.
        /// </summary>
        private int inventurLagerbuchungID;

        /// <summary>
        /// 0 means no single stock object is linked, and then Umbuchen moves no stock.
        /// </summary>
        private int leoID;

        private int variantenID;

        private int zielLagerOrtID;

        private int zielLOBereichID;

        private int zielLOPlatzID;

        private string ausgangsLOBezeichnung = "";

        private string chargennummer = "";

        private string kommentar = "";

        private string seriennummer = "";

        private string varBezeichnung = "";

        private string varBezeichnung2 = "";

        private string varNummer = "";

        private string zeichnungsnummer = "";

        private string zeichnungsnummerstamm = "";

        private string zielLOBezeichnung = "";

        /// <summary>
        /// Creates an empty record that is not in the database. The ID stays 0 unless Laden runs,
        /// so Save on such an instance targets InventurLagerbuchungID=0.
        /// </summary>
        public InventurLagerbuchung(User User)
        {
            user = User;
            this.dbConn = user.Datenbankverbindung;
        }

        public InventurLagerbuchung(User User, int InventurLagerbuchungID)
            : this(User)
        {
            this.Laden(InventurLagerbuchungID);
        }

        /// <summary>
        /// Variante entries 0 and 3 to 8 are read as the variant ID, then source Ort, Bereich and
        /// Platz, then target Ort, Bereich and Platz. Entries 1 and 2 are not read here. With no
        /// stock object, leoID stays 0 and the quantities, the transfer amount and gebucht keep
        /// their defaults, so the row is inserted unbooked with zero amounts.
        /// </summary>
        public InventurLagerbuchung(Inventur AktInventur, IList Variante)
        {
            user = AktInventur.user;
            this.dbConn = user.Datenbankverbindung;
            this.aktInventur = AktInventur;
            this.variantenID = Convert.ToInt32(Variante[0]);
            this.ausgangsLagerOrtID = Convert.ToInt32(Variante[3]);
            this.ausgangsLOBereichID = Convert.ToInt32(Variante[4]);
            this.ausgangsLOPlatzID = Convert.ToInt32(Variante[5]);
            this.zielLagerOrtID = Convert.ToInt32(Variante[6]);
            this.zielLOBereichID = Convert.ToInt32(Variante[7]);
            this.zielLOPlatzID = Convert.ToInt32(Variante[8]);
            this.kommentar = "";
            this.mengeAusgangslager = default(decimal);
            this.mengeZiellager = default(decimal);
            // Must come after variantenID is assigned, since it queries by the VariantenID
            // property.
            this.ErmittleArtikelDaten();
            this.ausgangsLOBezeichnung = this.ErmittleBezeichnung(this.ausgangsLOBereichID);
            this.zielLOBezeichnung = this.ErmittleBezeichnung(this.zielLOBereichID);
            this.seriennummer = "";
            this.chargennummer = "";
            this.zeichnungsnummer = "";
            this.zeichnungsnummerstamm = "";
            // Exit and entry start as the same moment, taken from the connection's GetDateTime;
            // Umbuchen later replaces the entry date.
            this.dateAusgang = this.dbConn.GetDateTime();
            this.dateEingang = this.dateAusgang;
            // Insert runs last because it writes every field set above, so constructing the object
            // already writes to the database.
            this.Insert();
        }

        /// <summary>
        /// Takes the variant from the stock object instead of Variante[0] and copies its serial,
        /// batch and drawing numbers. The record counts as booked from creation whenever the
        /// transfer amount is non-zero: 0 gives false, 2.5 gives true.
        /// </summary>
        public InventurLagerbuchung(Inventur AktInventur, LagerEinzelobjekt Leo, IList Variante, decimal Umlagerungsmenge, decimal MengeAusgangslager, decimal MengeZiellager)
        {
            user = AktInventur.user;
            this.dbConn = user.Datenbankverbindung;
            this.aktInventur = AktInventur;
            this.variantenID = Leo.VariantenID;
            this.ausgangsLagerOrtID = Convert.ToInt32(Variante[3]);
            this.ausgangsLOBereichID = Convert.ToInt32(Variante[4]);
            this.ausgangsLOPlatzID = Convert.ToInt32(Variante[5]);
            this.zielLagerOrtID = Convert.ToInt32(Variante[6]);
            this.zielLOBereichID = Convert.ToInt32(Variante[7]);
            this.zielLOPlatzID = Convert.ToInt32(Variante[8]);
            this.kommentar = "";
            this.mengeAusgangslager = MengeAusgangslager;
            this.mengeZiellager = MengeZiellager;
            this.umlagerungsmenge = Umlagerungsmenge;
            this.leoID = Leo.ID;
            this.ErmittleArtikelDaten();
            this.ausgangsLOBezeichnung = this.ErmittleBezeichnung(this.ausgangsLOBereichID);
            this.zielLOBezeichnung = this.ErmittleBezeichnung(this.zielLOBereichID);
            this.seriennummer = Leo.Serial;
            this.chargennummer = Leo.Charge;
            this.zeichnungsnummer = Leo.Zeichnungsnummer;
            this.zeichnungsnummerstamm = this.ErmittleStammZeichnungsnummer(Leo.VariantenID);
            this.dateAusgang = this.dbConn.GetDateTime();
            this.dateEingang = this.dateAusgang;
            this.gebucht = Umlagerungsmenge != 0;
            this.Insert();
        }

        public DateTime DateAusgang
        {
            get
            {
                return this.dateAusgang;
            }
        }

        public DateTime DateEingang
        {
            get
            {
                return this.dateEingang;
            }
        }

        /// <summary>
        /// Settable, but a change reaches the database only through Save or Umbuchen.
        /// </summary>
        public bool Gebucht
        {
            get
            {
                return this.gebucht;
            }

            set
            {
                this.gebucht = value;
            }
        }

        public decimal MengeAusgangslager
        {
            get
            {
                return this.mengeAusgangslager;
            }
        }

        public decimal MengeZiellager
        {
            get
            {
                return this.mengeZiellager;
            }
        }

        /// <summary>
        /// Persisted only by Save, like Gebucht. UmbuchenLEO passes this amount to the stock move.
        /// </summary>
        public decimal Umlagerungsmenge
        {
            get
            {
                return this.umlagerungsmenge;
            }

            set
            {
                this.umlagerungsmenge = value;
            }
        }

        public int AusgangsLagerOrtID
        {
            get
            {
                return this.ausgangsLagerOrtID;
            }
        }

        public int AusgangsLOBereichID
        {
            get
            {
                return this.ausgangsLOBereichID;
            }
        }

        public int AusgangsLOPlatzID
        {
            get
            {
                return this.ausgangsLOPlatzID;
            }
        }

        public int VariantenID
        {
            get
            {
                return this.variantenID;
            }
        }

        public int ZielLagerOrtID
        {
            get
            {
                return this.zielLagerOrtID;
            }
        }

        public int ZielLOBereichID
        {
            get
            {
                return this.zielLOBereichID;
            }
        }

        public int ZielLOPlatzID
        {
            get
            {
                return this.zielLOPlatzID;
            }
        }

        public string AusgangsLOBezeichnung
        {
            get
            {
                return this.ausgangsLOBezeichnung;
            }
        }

        public string Chargennummer
        {
            get
            {
                return this.chargennummer;
            }
        }

        public string Kommentar
        {
            get
            {
                return this.kommentar;
            }
        }

        public string Seriennummer
        {
            get
            {
                return this.seriennummer;
            }
        }

        public string VarBezeichnung
        {
            get
            {
                return this.varBezeichnung;
            }
        }

        public string VarBezeichnung2
        {
            get
            {
                return this.varBezeichnung2;
            }
        }

        public string VarNummer
        {
            get
            {
                return this.varNummer;
            }
        }

        public string Zeichnungsnummer
        {
            get
            {
                return this.zeichnungsnummer;
            }
        }

        public string Zeichnungsnummerstamm
        {
            get
            {
                return this.zeichnungsnummerstamm;
            }
        }

        public string ZielLOBezeichnung
        {
            get
            {
                return this.zielLOBezeichnung;
            }
        }

        /// <summary>
        /// Reads the name, description and article number of the variant. A missing row throws, and
        /// every failure, that one included, is rethrown as the same translated
        /// ApplicationException, so the underlying error is not passed on.
        /// </summary>
        private void ErmittleArtikelDaten()
        {
            try
            {
                using (IDataReaderEx reader = this.dbConn.getResultReaderEx("SELECT v.aBez,v.aBeschr,v.aArtikelNummer FROM varianten v WHERE v.VariantenID=" + this.VariantenID.ToString()))
                {
                    if (!reader.Read())
                    {
                        throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden aus der Variante#'{0}' aufgetreten.", new object[]
                        {
                            this.VariantenID
                        }));
                    }

                    this.varBezeichnung = reader.GetString("aBez");
                    this.varBezeichnung2 = reader.GetString("aBeschr");
                    this.varNummer = reader.GetString("aArtikelNummer");
                }
            }
            catch (Exception)
            {
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden aus der Variante#'{0}' aufgetreten.", new object[]
                {
                    this.VariantenID
                }));
            }
        }

        /// <summary>
        /// Returns the name of the Lager that owns the given Bereich, not the name of the Bereich
        /// itself.
        /// </summary>
        private string ErmittleBezeichnung(int LagerBereichID)
        {
            return LagerManager.GetLagerBereich(LagerBereichID).Lager.Bezeichnung;
        }

        private string ErmittleStammZeichnungsnummer(int VariantenID)
        {
            string ZeichnungsnummerStamm = this.dbConn.gettext("SELECT b.aZeichnungsnummer AS ZeichnungsnummerStamm FROM varianten v JOIN basisartikel b ON v.BasisArtikelID = b.BasisArtikelID WHERE v.variantenID = " + VariantenID.ToString());
            // Null becomes an empty string, so this field is not null when Insert writes it.
            if (ZeichnungsnummerStamm == null)
                ZeichnungsnummerStamm = "";

            return ZeichnungsnummerStamm;
        }

        /// <summary>
        /// Inserts all fields in a separate transaction and keeps the generated key for later Save
        /// calls. On any error it rolls back and rethrows, and inventurLagerbuchungID keeps its
        /// previous value.
        /// </summary>
        private void Insert()
        {
            try
            {
                this.dbConn.BeginTransaction();
                this.inventurLagerbuchungID = this.dbConn.InsertValues_ID(
                    "inventurlagerbuchung",
                    new Parameter("InventurID", this.aktInventur.InventurID),
                    new Parameter("VariantenID", this.variantenID),
                    new Parameter("AusgangsLagerOrtID", this.ausgangsLagerOrtID),
                    new Parameter("AusgangsLOBereichID", this.ausgangsLOBereichID),
                    new Parameter("AusgangsLOPlatzID", this.ausgangsLOPlatzID),
                    new Parameter("ZielLagerOrtID", this.zielLagerOrtID),
                    new Parameter("ZielLOBereichID", this.zielLOBereichID),
                    new Parameter("ZielLOPlatzID", this.zielLOPlatzID),
                    new Parameter("aVariantenBezeichnung", this.varBezeichnung),
                    new Parameter("aVariantenBezeichnung2", this.varBezeichnung2),
                    new Parameter("aVariantenNummer", this.varNummer),
                    new Parameter("aKommentar", this.kommentar),
                    new Parameter("aAusgangsLagerBezeichnung", this.ausgangsLOBezeichnung),
                    new Parameter("aZielLagerBezeichnung", this.zielLOBezeichnung),
                    new Parameter("aSeriennummer", this.seriennummer),
                    new Parameter("aChargennummer", this.chargennummer),
                    new Parameter("aZeichnungsnummer", this.zeichnungsnummer),
                    new Parameter("aZeichnungsnummerStamm", this.zeichnungsnummerstamm),
                    new Parameter("fpMengeAusgangslager", this.mengeAusgangslager),
                    new Parameter("fpMengeZiellager", this.mengeZiellager),
                    new Parameter("fpUmlagerungsmenge", this.umlagerungsmenge),
                    new Parameter("dateAusgang", this.dateAusgang),
                    new Parameter("dateEingang", this.dateEingang),
                    new Parameter("LeoID", this.leoID),
                    new Parameter("bGebucht", this.gebucht));
                this.dbConn.Commit();
            }
            catch (Exception ex)
            {
                this.dbConn.Rollback();
                throw ex;
            }
        }

        /// <summary>
        /// Restores every stored column, including the names and drawing numbers copied at
        /// creation. A loaded record therefore shows what was saved then, not the current master
        /// data. Any error, a missing row included, becomes one translated ApplicationException.
        /// </summary>
        private void Laden(int InventurLagerbuchungID)
        {
            try
            {
                using (IDataReaderEx reader = this.dbConn.getResultReaderEx("SELECT ib.* FROM inventurlagerbuchung ib WHERE InventurLagerbuchungID=" + InventurLagerbuchungID.ToString()))
                {
                    if (!reader.Read())
                    {
                        throw new ApplicationException(Sprachtools.Translate("Die Daten der InventurLagerbuchung #{0} konnten nicht gelesen werden!", new object[]
                        {
                            InventurLagerbuchungID
                        }));
                    }

                    this.inventurLagerbuchungID = reader.GetInt32("InventurLagerbuchungID");
                    this.variantenID = reader.GetInt32("VariantenID");
                    this.ausgangsLagerOrtID = reader.GetInt32("AusgangsLagerOrtID");
                    this.ausgangsLOBereichID = reader.GetInt32("AusgangsLOBereichID");
                    this.ausgangsLOPlatzID = reader.GetInt32("AusgangsLOPlatzID");
                    this.zielLagerOrtID = reader.GetInt32("ZielLagerOrtID");
                    this.zielLOBereichID = reader.GetInt32("ZielLOBereichID");
                    this.zielLOPlatzID = reader.GetInt32("ZielLOPlatzID");
                    this.kommentar = reader.GetString("aKommentar");
                    this.mengeAusgangslager = reader.GetDecimal("fpMengeAusgangslager");
                    this.mengeZiellager = reader.GetDecimal("fpMengeZiellager");
                    this.varBezeichnung = reader.GetString("aVariantenBezeichnung");
                    this.varBezeichnung2 = reader.GetString("aVariantenBezeichnung2");
                    this.varNummer = reader.GetString("aVariantenNummer");
                    this.ausgangsLOBezeichnung = reader.GetString("aAusgangsLagerBezeichnung");
                    this.seriennummer = reader.GetString("aSeriennummer");
                    this.chargennummer = reader.GetString("aChargennummer");
                    this.zeichnungsnummer = reader.GetString("aZeichnungsnummer");
                    this.zeichnungsnummerstamm = reader.GetString("aZeichnungsnummerStamm");
                    this.zielLOBezeichnung = reader.GetString("aZielLagerBezeichnung");
                    this.dateAusgang = reader.GetDateTime("dateAusgang");
                    this.dateEingang = reader.GetDateTime("dateEingang");
                    this.leoID = reader.GetNullsafeInt("leoID");
                    this.gebucht = reader.GetBoolean("bGebucht");
                    this.umlagerungsmenge = reader.GetDecimal("fpUmlagerungsmenge");
                }
            }
            catch (Exception)
            {
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Inventurvariante #{0} aufgetreten", new object[]
                {
                    InventurLagerbuchungID
                }));
            }
        }

        /// <summary>
        /// Writes back only dateEingang, bGebucht and fpUmlagerungsmenge, in its own transaction;
        /// on failure it rolls back and rethrows.
        /// </summary>
        public void Save()
        {
            try
            {
                this.dbConn.BeginTransaction();
                this.dbConn.UpdateValues("inventurlagerbuchung", "InventurLagerbuchungID=" + this.inventurLagerbuchungID.ToString(), new Parameter("dateEingang", this.dateEingang), new Parameter("bGebucht", this.gebucht), new Parameter("fpUmlagerungsmenge", this.umlagerungsmenge));
                this.dbConn.Commit();
            }
            catch (Exception ex)
            {
                this.dbConn.Rollback();
                throw ex;
            }
        }

        /// <summary>
        /// Moves stock only when a stock object is linked. Either way, the record is then marked
        /// booked with the current time as its entry date and saved. If the move throws, the flag,
        /// the date and the stored row stay unchanged.
        /// </summary>
        public void Umbuchen(Inventur AktInventur)
        {
            if (this.leoID != 0)
            {
                this.UmbuchenLEO(this.leoID, AktInventur);
            }

            this.gebucht = true;
            this.dateEingang = this.dbConn.GetDateTime();
            this.Save();
        }

        /// <summary>
        /// Loads the article and both storage places by their IDs and the stock object by LeoID.
        /// Aus_Um_lagern then moves this.umlagerungsmenge as an inventory position. A movement
        /// object is requested only when an inventory is given, otherwise null is passed.
        /// </summary>
        private void UmbuchenLEO(int LeoID, Inventur AktInventur)
        {
            // Replaces any inventory set earlier with the one passed in, which may be null.
            this.aktInventur = AktInventur;
            WaWi.Artikel.Artikelstamm.Artikel currArtikel = WaWi.Artikel.Artikelstamm.Artikel.Load(this.VariantenID);
            Lagerverwaltung.Lagerhistory.Bewegungsobjekt Bewobjekt = (AktInventur == null ? null : AktInventur.GetBewegungsObjekt(null));
            
            LagerPlatz Ausgang = LagerManager.GetLagerPlatz(this.ausgangsLOPlatzID);
            LagerPlatz Ziel = LagerManager.GetLagerPlatz(this.zielLOPlatzID);
            LagerEinzelobjekt currLEO = new LagerEinzelobjekt(LeoID);
            decimal Umlagerungsmenge;
            Lagerverwaltung.Lagerverwaltung.Aus_Um_lagern(currArtikel, Ausgang, Ziel, currLEO, null, PositionsTyp.Inventur, Bewobjekt, this.umlagerungsmenge,null, Option.Normal, out Umlagerungsmenge, LEOTyp.Bestand, false, false, false);
        }
    }
}
