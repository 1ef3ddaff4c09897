/*
 * Represents the stock of one article variant at one storage place, backed by one row of the
 * lagervariante table with its stock, ordered, disposed, reserved and return quantities. Instances
 * come either from the constructors, which find the row by variant and place and insert it if it
 * is missing, or from the static Load, which fills one given instance or builds a list of new ones
 * from a query. Stock changes go through BestandAnpassen2, which updates the row, and optionally
 * the varianten row, in one transaction before refreshing the cached value. Open production
 * quantities are worked out from production orders on first access and then kept for the life of
 * the instance.
 */
using System;
using System.Data;
using System.Collections.Generic;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WaWi.Artikel.Artikelstamm;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;

namespace WaWi.Artikel.Lagerverwaltung
{
    using Artikel = WaWi.Artikel.Artikelstamm.Artikel;

    public class LagerVariante : IDatabaseRow
    {
        #region Membervariables
        private User user;
        DB_Connection dbConn;

        private Artikel artikel;
        private BasisArtikel basisArtikel;
        private LagerPlatz lagerPlatz;

        private bool gesperrt;
        public bool Inventursperre;
        private bool isnew;
        /// <summary>
        /// Set once RealeProduktionsmengeBestimmen has run. Nothing in this class resets it, so
        /// later reads of the on-demand properties return the first result.
        /// </summary>
        private bool realeProduktionsmengenGeladen;

        private decimal bestand;
        private decimal bestellt;
        private decimal inProduktionAlt;
        /// <summary>
        /// Both values are filled only by RealeProduktionsmengeBestimmen and divided by
        /// fpFaktorVKzuPPS when that factor is neither 0 nor 1; inProduktionAlt instead comes
        /// straight from the fpInProduktion column.
        /// </summary>
        private decimal inProduktionReal;
        private decimal inProduktionRealNurEing;
        public decimal Min;
        public decimal Max;
        public decimal Norm;
        private decimal reserviert;
        private decimal retoureEK;
        private decimal retoureVK;
        private decimal verfügt;
        public string Bemerkung = "";
        private int lagerVarianteID;

        #endregion

        /// <summary>
        /// Maps each open production order ID to its stored quantity after the factor division. It
        /// is cleared and refilled by every run of RealeProduktionsmengeBestimmen, and an order ID
        /// returned twice by that query would make Add throw.
        /// </summary>
        public Dictionary<Int32, decimal> auftrag2eingelagert = new Dictionary<int, decimal>();

        #region Konstruktoren

        /// <summary>
        /// Shared base of all constructors: it takes the database connection from the given user,
        /// and every later query of the instance uses that connection.
        /// </summary>
        private LagerVariante(User User)
        {
            user = User;
            dbConn = user.Datenbankverbindung;
        }

        /// <summary>
        /// Loads by ID only. Because artikel and lagerPlatz are still null, Load resolves both from
        /// the row.
        /// </summary>
        public LagerVariante(User User, int LagerVarianteID)
            : this(User)
        {
            lagerVarianteID = LagerVarianteID;
            Load();
        }

        /// <summary>
        /// The given article is kept by Load because artikel is already set, so it is not loaded a
        /// second time.
        /// </summary>
        public LagerVariante(Artikel Artikel, int LagerVarianteID)
            : this(User.Current)
        {
            lagerVarianteID = LagerVarianteID;
            artikel = Artikel;
            basisArtikel = artikel.BasisArtikel;
            Load();
        }

        /// <summary>
        /// Creates the record for a variant at a place, or attaches to the row that already exists
        /// for that pair. A null variant raises ArgumentNullException, while a null place raises
        /// the translated domain exception.
        /// </summary>
        public LagerVariante(Artikel Variante, LagerPlatz Lagerplatz)
            : this(User.Current)
        {
            if (Variante == null)
                throw new ArgumentNullException("Variante");
            if (Lagerplatz == null)
                throw new ZephirIllegalOperationException(Sprachtools.Translate("Sie müssen ein Lager/einen Lagerplatz angeben."));

            artikel = Variante;
            basisArtikel = artikel.BasisArtikel;

            // The place becomes the base article's default when the variant has no stock records
            // yet or no default is set at all.
            if ((artikel.LagerVarianten.Count == 0) || (basisArtikel.DefaultLager == null))
                basisArtikel.DefaultLager = Lagerplatz;

            lagerPlatz = Lagerplatz;

            // The pair of variant and place identifies at most one row here: the first matching ID
            // is taken, and a new row is inserted only when no ID comes back.
            Object lagervarianteIDTemp = dbConn.getScalar("SELECT LagerVarianteID FROM lagervariante WHERE VariantenID=" + artikel.VariantenID.ToString() + " AND LagerplatzID=" + lagerPlatz.ID.ToString());
            if (lagervarianteIDTemp == null)
            {
                // On a fresh instance Min, Max and Norm are still 0, Bemerkung is empty and
                // gesperrt is false, so the new row starts with these values.
                lagerVarianteID = dbConn.InsertValues_ID("lagervariante",
                    new Parameter("VariantenID", artikel.VariantenID),
                    new Parameter("LagerplatzID", lagerPlatz.ID),
                    new Parameter("fpMinbestand", Min),
                    new Parameter("fpMaxbestand", Max),
                    new Parameter("fpNormbestand", Norm),
                    new Parameter("aBemerkung", Bemerkung),
                    new Parameter("bGesperrt", gesperrt)
                    );
                // Only newly inserted records are marked new and added to the article's list; a
                // row that already exists is just loaded from the database.
                isnew = true;
                artikel.LagerVarianten.Add(this);
            }
            else
            {
                lagerVarianteID = Convert.ToInt32(lagervarianteIDTemp);
                Load();
            }
        }

        /// <summary>
        /// Copies the article and the Min, Max, Norm and Bemerkung values of another record to a
        /// new place. If a row for that place already exists, Load overwrites the copied values
        /// with the stored ones.
        /// </summary>
        public LagerVariante(LagerVariante Lagervariante, LagerPlatz Lagerplatz)
            : this(User.Current)
        {
            if (Lagervariante == null)
                throw new ArgumentNullException("Lagervariante");
            if (Lagerplatz == null)
                throw new ZephirIllegalOperationException(Sprachtools.Translate("Sie müssen ein Lager/einen Lagerplatz angeben."));

            artikel = Lagervariante.artikel;
            basisArtikel = artikel.BasisArtikel;

            if ((artikel.LagerVarianten.Count == 0) || (basisArtikel.DefaultLager == null))
                basisArtikel.DefaultLager = Lagerplatz;

            lagerPlatz = Lagerplatz;
            this.Min = Lagervariante.Min;
            this.Max = Lagervariante.Max;
            this.Norm = Lagervariante.Norm;
            this.Bemerkung = Lagervariante.Bemerkung;

            Object lagervarianteIDTemp = dbConn.getScalar("SELECT LagerVarianteID FROM lagervariante WHERE VariantenID=" + artikel.VariantenID.ToString() + " AND LagerplatzID=" + lagerPlatz.ID.ToString());
            if (lagervarianteIDTemp == null)
            {
                lagerVarianteID = dbConn.InsertValues_ID("lagervariante",
                    new Parameter("VariantenID", artikel.VariantenID),
                    new Parameter("LagerplatzID", lagerPlatz.ID),
                    new Parameter("fpMinbestand", Min),
                    new Parameter("fpMaxbestand", Max),
                    new Parameter("fpNormbestand", Norm),
                    new Parameter("aBemerkung", Bemerkung),
                    new Parameter("bGesperrt", gesperrt)
                    );

                isnew = true;
                artikel.LagerVarianten.Add(this);
            }
            else
            {
                lagerVarianteID = Convert.ToInt32(lagervarianteIDTemp);
                Load();
            }
        }

        #endregion

        #region Eigenschaften

        public Artikel Artikel { get { return artikel; } }
        public LagerBereich LagerBereich { get { return lagerPlatz.LagerBereich; } }

        public LagerPlatz LagerPlatz
        {
            get { return lagerPlatz; }
            set { lagerPlatz = value; }
        }
        public bool Gesperrt
        {
            get { return gesperrt; }
            set { gesperrt = value; }
        }

        /// <summary>
        /// gibt an, ob die Lagervariante die default Lagervariante ist
        /// </summary>
        public bool IsDefault
        {
            // True when the article's default storage place is this record's place, compared by
            // DatensatzToolkit.Vergleich.
            get { return DatensatzToolkit.Vergleich(artikel.DefaultLager, lagerPlatz); }
            set
            {
                // Setting false clears the article default only while this place is the default,
                // so it never removes a default that points to another place.
                if (value)
                    artikel.DefaultLager = lagerPlatz;
                else if (IsDefault)
                    artikel.DefaultLager = null;
            }
        }

        public bool IsNew { get { return isnew; } }
        public decimal Bestand { get { return bestand; } }
        public decimal Bestellt { get { return bestellt; } }
        public decimal InProduktion { get { return inProduktionAlt; } }

        /// <summary>
        /// The first read runs the production query for this article and place; every later read
        /// returns the cached value.
        /// </summary>
        public decimal InProduktionReal_LoadOnDemand
        {
            get
            {
                if (!realeProduktionsmengenGeladen)
                    RealeProduktionsmengeBestimmen(artikel.ID, lagerPlatz.ID);
                return inProduktionReal;
            }
        }

        public decimal InProduktionRealNurEingesteuert_LoadOnDemand
        {
            get
            {
                if (!realeProduktionsmengenGeladen)
                    RealeProduktionsmengeBestimmen(artikel.ID, lagerPlatz.ID);
                return inProduktionRealNurEing;
            }
        }

        public decimal Reserviert { get { return reserviert; } }
        public decimal Rückgabe { get { return retoureEK; } }
        public decimal Rücknahme { get { return retoureVK; } }
        public decimal Verfügt { get { return verfügt; } }
        public int ID { get { return lagerVarianteID; } }
        #endregion

        #region Methoden

        /// <summary>
        /// Always also adjusts the variant's total stock in the varianten table.
        /// </summary>
        internal bool BestandAnpassen(decimal Menge)
        {
            return BestandAnpassen2(Menge, true);
        }

        /// <summary>
        /// Adds Menge, which may be negative, to this record's stock. It returns true only when the
        /// varianten row was updated as well, and false without any change when the base article
        /// keeps no stock.
        /// </summary>
        internal bool BestandAnpassen2(decimal Menge, bool BasisartikelAnpassen)
        {
            if (!basisArtikel.Bestandführung)
                return false;

            bool UpdateBasisartikel = false;
            IDbTransaction Transaction = null;

            try
            {
                Transaction = dbConn.BeginTransaction();
                // The resulting quantity is checked before any write; for example, a stock of 10
                // and a Menge of -3 checks the value 7.
                WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().TestMengenangabe(bestand + Menge);

                // Applies the difference on the database row itself and returns the resulting
                // stored value, so concurrent changes from others are not lost in the cached
                // bestand.
                decimal lagerbestand = dbConn.Select_Update_mit_Differenzwert("fpBestand", "lagervariante", "LagerVarianteID=" + lagerVarianteID.ToString(), Menge);

                //Fehleranfällig ... wenn ein Lagervariant-Update verlorengeht
                if (BasisartikelAnpassen)
                {
                    dbConn.Select_Update_mit_Differenzwert("fpBestand", "varianten", "variantenid=" + this.Artikel.VariantenID.ToString(), Menge);
                    UpdateBasisartikel = true;
                }

                Transaction.Commit();
                // The cached stock is refreshed only after the commit, so a failure leaves it at
                // its old value.
                bestand = lagerbestand;
            }
            catch (Exception exp)
            {
                // The transaction may still be null if BeginTransaction itself failed; any
                // exception is passed on to the caller after the rollback.
                if (Transaction != null)
                    Transaction.Rollback();

                throw exp;
            }

            return UpdateBasisartikel;
        }

        /// <summary>
        /// Refuses to delete while any cached quantity is nonzero. These values date from the last
        /// load or stock change, not from a fresh database read.
        /// </summary>
        public void Delete()
        {
            if (artikel != null)
                artikel.LagerVarianten.Remove(this);

            if (Bestand != 0)
                throw new ZephirIllegalOperationException(Sprachtools.Translate("Die Lagervariante kann nicht gelöscht werden, weil noch ein Bestand vorliegt."));

            if ((Bestellt != 0) || (Reserviert != 0) || (retoureEK != 0) || (retoureVK != 0) || (Verfügt != 0))
                throw new ZephirIllegalOperationException(Sprachtools.Translate("Die Lagervariante kann nicht gelöscht werden, weil noch Lagerplanungen vorliegen."));

            // A deleted default place would leave the base article pointing to a missing record,
            // so the default is cleared first.
            if (IsDefault)
                basisArtikel.DefaultLager = null;

            dbConn.nonquery("delete from LagerVariante where LagerVarianteID=" + lagerVarianteID.ToString());
        }

        /// <summary>
        /// Passes straight through to BestandAnpassen2 so that callers outside the assembly can
        /// choose whether the variant total is updated.
        /// </summary>
        public bool ImportOnly_BestandAnpassen2(decimal Menge, bool BasisartikelAnpassen)
        {
            return BestandAnpassen2(Menge, BasisartikelAnpassen);
        }

        /// <summary>
        /// liefert true zurück, wenn die Lagerinformationen im Basisartikel aktualisiert werden müssen
        /// </summary>
        private bool LagerInfoInBasisartikelUpdaten()
        {
            // Only normal storage and goods-receipt storage areas count here; every other storage
            // type gives false.
            return (LagerBereich.LagerTyp == LagerTyp.Normal) || (LagerBereich.LagerTyp == LagerTyp.Wareneingangslager);
        }

        public void Load()
        {
            Load(this, null, artikel);
        }

        /// <summary>
        /// Writes back the editable fields only; the stock quantities are not part of this update.
        /// Errors are rolled back and shown as a notification instead of being thrown, so callers
        /// do not learn that the save failed.
        /// </summary>
        public void RahmendatenSpeichern()
        {
            try
            {
                dbConn.UpdateValues("lagervariante", "LagerVarianteID=" + lagerVarianteID.ToString(),
                    new Parameter("fpMinbestand", Min),
                    new Parameter("fpMaxbestand", Max),
                    new Parameter("fpNormbestand", Norm),
                    new Parameter("LagerplatzID", lagerPlatz),
                    new Parameter("aBemerkung", Bemerkung),
                    new Parameter("bGesperrt", gesperrt)
                    );
            }
            catch (Exception exp)
            {
                dbConn.Rollback();
                ZephirEvents.Notification(exp.Message);
            }
        }

        /// <summary>
        /// Sums, for one place, how much of each open production order is still to be stored. It
        /// selects orders that are not closed, are of order type 1 and whose top-level positions
        /// target this place, for variants of the same base article with the article's addon. The
        /// result is kept in inProduktionReal, in inProduktionRealNurEing and in
        /// auftrag2eingelagert.
        /// </summary>
        private void RealeProduktionsmengeBestimmen(int VariantenID, int LagerplatzID)
        {
            int statusabgeschlossen = (int)FertigungsauftragStatus.Abgeschlossen;
            int statuseingesteuert = (int)FertigungsauftragStatus.Eingesteuert;

            // Needed only for its Addon value, which filters the technologies in the query.
            Artikel currentArtikel = Artikel.Load(VariantenID);

            string Abfrage = @"SELECT fe.AuftragID AS FEAuftragID,fe.aauftragnummer, ba.fpFaktorVKzuPPS,ba.ppsEinheitID,fe.eStatus,fe.fpSollMenge AS FASollMenge,fe.fpSollMengeWE AS FASollMengeWE,fe.fpZusatzMenge AS FAZusatzMenge,fe.fpZusatzMengeWE AS FAZusatzMengeWE,fap.fpEingelagert,fap.fpEingelagertWE
                FROM varianten v 
                JOIN basisartikel ba ON v.basisartikelid=ba.basisartikelid
                JOIN varianten v2 ON ba.basisartikelid=v2.basisartikelid
                JOIN fertigungsauftrag fe ON fe.barchiv=0 AND v2.TechnologieID=fe.OriginalTechnologieID 
                JOIN technologie tech ON tech.technologieid=fe.technologieid
                JOIN fertigungsauftragsposition fap ON fap.barchiv=0 AND fe.AuftragID=fap.AuftragID 
                WHERE " +
                "fe.eStatus<>" + statusabgeschlossen.ToString() + " " + //nicht abgeschlossene FAs
                "AND fe.bFertigungsauftragTyp=1 " + //nur Fertigungsaufträge & keine Lohnaufträge
                "AND fap.OberpositionID IS NULL " +
                "AND fap.LagerplatzID=" + LagerplatzID.ToString() + " " +
                "AND v.VariantenID=" + VariantenID.ToString() + " " +
                "AND tech.aaddon='" + currentArtikel.Addon + "'";

            using (IDataReaderEx r = dbConn.getResultReaderEx(Abfrage))
            {

                WertEinheit inProdNurEing = null;
                WertEinheit inProdRoh = null;
                auftrag2eingelagert.Clear();
                decimal faktor;
                faktor = 0;

                while (r.Read())
                {
                    // The first nonzero factor is kept and used for all rows.
                    if (faktor == decimal.Zero)
                        faktor = r.GetDecimal("fpFaktorVKzuPPS");

                    // The running total starts at zero in the PPS unit of the first row, so later
                    // sums are added in that unit.
                    if (inProdRoh == null)
                        inProdRoh = new WertEinheit(0, EinheitenTabelle.GetEinheitByID(r.GetInt32("ppsEinheitID")));

                    // The remaining quantity is target plus additional quantity minus stored
                    // quantity; for example, 100 + 10 - 30 = 80.
                    WertEinheit eingelagert = WE.GetWertEinheit(r, "FASollMenge");

                    if (eingelagert != null)
                    {
                        eingelagert += WE.GetWertEinheit(r, "FAZusatzMenge");
                        eingelagert -= WE.GetWertEinheit(r, "fpEingelagert");
                    }

                    decimal eingelagertReal;
                    eingelagertReal = 0;

                    // Orders that are fully stored or over-stored add nothing to the totals and
                    // are recorded with 0 in auftrag2eingelagert.
                    if ((eingelagert != null) && eingelagert.Wert > 0)
                    {
                        // Only orders with the status Eingesteuert count toward the second total.
                        if (r.GetInt16("eStatus") == statuseingesteuert)
                            inProdNurEing += eingelagert;

                        inProdRoh += eingelagert;

                        WertEinheit temp = WE.GetWertEinheit(r, "fpEingelagert");
                        // With a factor of 4, a stored quantity of 30 becomes 7.5; a factor of 0
                        // or 1 leaves the value as it is.
                        if (faktor != 0 && faktor != 1)
                            eingelagertReal = temp.Wert / faktor;
                        else
                            eingelagertReal = temp.Wert;
                    }

                    if (!r.IsDBNull("FEAuftragID"))
                        auftrag2eingelagert.Add(r.GetInt32("FEAuftragID"), eingelagertReal);
                }

                // With no matching rows both totals stay at their previous values, which are 0 on
                // a fresh instance, but the loaded flag is still set.
                if (inProdRoh != null)
                {
                    // Converts to the base article's PPS unit; a failed conversion is ignored and
                    // the totals stay in the unit of the first row.
                    try
                    {
                        Einheit e = this.Artikel.BasisArtikel.PPSEinheit;
                        inProdRoh.ConvertTo(e);
                        if (inProdNurEing != null)
                            inProdNurEing.ConvertTo(e);
                    }
                    catch { }

                    // With a factor of 5, a remaining 80 becomes 16 in inProduktionReal.
                    if (faktor != 0 && faktor != 1)
                    {
                        inProduktionReal = inProdRoh.Wert / faktor;

                        if (inProdNurEing != null)
                            inProduktionRealNurEing = inProdNurEing.Wert / faktor;
                    }
                    else
                    {
                        inProduktionReal = inProdRoh.Wert;

                        if (inProdNurEing != null)
                            inProduktionRealNurEing = inProdNurEing.Wert;
                    }
                }
            }

            realeProduktionsmengenGeladen = true;
        }

        #endregion

        #region statische Methoden
        /// <summary>
        /// prüft, ob es für den Artikel die Lagervariante für den angegebenen Lagerplatz gibt, erzeugt sie ggf. und liefert deren ID
        /// </summary>
        public static int EnsureLagerVarianteExist(int VariantenID, LagerPlatz Lagerplatz)
        {
            // With no place there is nothing to look up, and 0 is returned instead of an ID.
            if (Lagerplatz == null)
                return 0;

            return EnsureLagerVarianteExist(VariantenID, Lagerplatz.ID);
        }

        /// <summary>
        /// prüft, ob es für den Artikel die Lagervariante für den angegebenen Lagerplatz gibt, erzeugt sie ggf. und liefert deren ID
        /// </summary>
        public static int EnsureLagerVarianteExist(int VariantenID, int LagerPlatzID)
        {
            DB_Connection dbConn = User.Current.Datenbankverbindung;

            Object lagervarianteIDTemp = dbConn.getScalar("SELECT LagerVarianteID FROM lagervariante WHERE VariantenID=" + VariantenID.ToString() + " AND LagerplatzID=" + LagerPlatzID.ToString());
            if (lagervarianteIDTemp == null)
            {
                // A row created here holds only the variant and the place, so every other column
                // gets the database's default.
                return dbConn.InsertValues_ID("lagervariante",
                    new Parameter("LagerplatzID", LagerPlatzID),
                    new Parameter("VariantenID", VariantenID)
                    );
            }
            else
                return Convert.ToInt32(lagervarianteIDTemp);
        }

        /// <summary>
        /// liefert die zu dem Artikel gehörigen Lagervarianten
        /// </summary>
        public static List<LagerVariante> GetByArtikel(Artikel Artikel)
        {
            return Load(null, "WHERE l.VariantenID=" + Artikel.ID.ToString(), Artikel);
        }

        /// <summary>
        /// prüft ob eine LV und Lagerplatz eingerichtet sind und vom Typ Typ
        /// </summary>
        public static bool LagerEingerichtet(int Variantenid, int Lagerplatzid, LagerTyp Typ)
        {
            // IDs below these limits are rejected without a query.
            if (Variantenid < 2 || Lagerplatzid < 1)
                return false;
            // Counts the records of this variant at this place whose storage area has the given
            // type, and any count other than "0" means the record is set up.
            return "0" != User.Current.Datenbankverbindung.gettext("SELECT COUNT(lv.lagervarianteid) FROM lagervariante lv JOIN lagerplatz lp ON lv.LagerplatzID=" + Lagerplatzid.ToString() + " AND lv.VariantenID=" + Variantenid.ToString() + " AND lv.LagerplatzID=lp.LagerplatzID JOIN lagerbereich lb ON lp.LagerbereichID=lb.LagerbereichID AND lb.eTyp=" + ((int)Typ).ToString());
        }

        /// <summary>
        /// With LV given, it reloads that one instance by its ID, stops after the first row and
        /// throws if none is found. Without LV, it builds one new instance per row matched by the
        /// Where text. The place and the article are filled only when still null, so values set by
        /// a constructor are kept.
        /// </summary>
        private static List<LagerVariante> Load(LagerVariante LV, string Where, Artikel Artikel)
        {
            List<LagerVariante> result = new List<LagerVariante>();

            string sql = "SELECT l.* FROM lagervariante l JOIN varianten v USING (VariantenID)";
            // The Where text is appended right after the join and is ignored whenever LV is given.
            sql += LV == null ? Where : " WHERE l.LagerVarianteID=" + LV.ID.ToString();

            using (IDataReaderEx r = User.Current.Datenbankverbindung.getResultReaderEx(sql))
            {
                bool gefunden = false;
                while (r.Read())
                {
                    // When LV is given, every field, including the stock figures and Min, Max and
                    // Norm, is overwritten from the row.
                    LagerVariante lv = (LV == null) ? new LagerVariante(User.Current) : LV;
                    gefunden = true;
                    int variantenid = -1;
                    int lagerplatzid = -1;

                    lv.lagerVarianteID = r.GetInt32("LagerVarianteID");
                    lv.Min = r.GetDecimal("fpMinbestand");
                    lv.Max = r.GetDecimal("fpMaxbestand");
                    lv.Norm = r.GetDecimal("fpNormbestand");
                    lv.Bemerkung = r.GetString("aBemerkung");
                    lv.Gesperrt = r.GetBoolean("bGesperrt");
                    lv.Inventursperre = r.GetBoolean("bInventur");
                    lv.bestand = r.GetDecimal("fpBestand");
                    lv.verfügt = r.GetDecimal("fpVerfuegt");
                    lv.bestellt = r.GetDecimal("fpBestellt");
                    // These three columns and LagerplatzID are read null-safely; the other
                    // quantity columns are read directly.
                    lv.retoureEK = r.GetNullsafeDecimal("fpRetoureEK");
                    lv.retoureVK = r.GetNullsafeDecimal("fpRetoureVK");
                    lv.reserviert = r.GetNullsafeDecimal("fpReserviert");
                    lv.inProduktionAlt = r.GetDecimal("fpInProduktion");

                    lagerplatzid = r.GetNullsafeInt("LagerplatzID");
                    variantenid = r.GetInt32("VariantenID");

                    result.Add(lv);

                    if (lv.lagerPlatz == null)
                        lv.lagerPlatz = LagerManager.GetLagerPlatz(lagerplatzid);

                    if (lv.artikel == null)
                    {
                        // The passed article is reused only when its ID matches the row's variant;
                        // otherwise the variant is loaded, once per row.
                        lv.artikel = Artikel == null || Artikel.ID != variantenid ? Artikel.Load(variantenid) : Artikel;
                        lv.basisArtikel = lv.artikel.BasisArtikel;
                    }

                    if (LV != null)
                        break;
                }

                // An empty result is an error only when a single instance was asked for; a list
                // query simply returns an empty list.
                if (!gefunden && LV != null)
                    throw new ApplicationException(Sprachtools.Translate("Lagervariante wurde nicht gefunden"));
            }

            return result;
        }

        #endregion
    }
}
