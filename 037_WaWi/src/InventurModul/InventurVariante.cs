/*
 * Models one counted position of a stock-taking: a product variant at a storage place, with target
 * (Soll) and actual (Ist) quantity and value, stored as a row of table InventurVariante.
 * Constructors either load a row by ID, build an empty shell that list readers fill, or create a
 * new row from a storage single object, from a stock variant or from another position; the
 * creating ones run ErmittleWertbasis, resolve location data and then call Insert. Static
 * Auflisten overloads read many rows through GenerateInvVar, which also attaches an Inventur.
 * After counting, Save writes changes, and AktualisiereLEO or LagerbestandAktualisieren book the
 * difference SollMenge minus IstMenge into or out of stock through Lagerverwaltung, with the
 * user's Datenbankverbindung as the connection throughout.
 */
#region using

using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;
using System.Data;
using WaWi.Artikel.Artikelstamm;
using BelegeModul;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;

#endregion

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
using Inventur = WaWi.Artikel.Inventur.Inventur;
using Lao = WaWi.Artikel.Inventur.Lao;
using WaWi.Artikel.Lagerverwaltung.Lagerhistory;
namespace InventurModul
{
    /// <summary>
    /// An instance stands for a stored row once inventurVarianteID is non-zero; with 0, Save
    /// inserts a new row instead of updating.
    /// </summary>
    public class InventurVariante
    {
        #region Konstruktoren

        /// <summary>
        /// Sequence number of this object within the running process, taken from cnt; it is not
        /// stored in the database.
        /// </summary>
        public readonly int uid;
        /// <summary>
        /// Counter shared by every instance on every thread; it is only changed through
        /// Interlocked.Increment in the private constructor.
        /// </summary>
        private static int cnt;

        /// <summary>
        /// Every public constructor chains here, so each object receives a uid; Interlocked gives
        /// distinct values even under concurrent construction, e.g. the first object gets 1 and the
        /// second 2.
        /// </summary>
        private InventurVariante()
        {
            uid = System.Threading.Interlocked.Increment(ref cnt);
        }

        /// <summary>
        /// Loads an existing position; dbConn has to be assigned before Laden, because Laden
        /// queries through the field without setting it itself.
        /// </summary>
        public InventurVariante(Benutzerverwaltung.User user, int InventurVarianteID)
            : this()
        {
            this.user = user;

            dbConn = user.Datenbankverbindung;
            // Throws ApplicationException when the ID matches no row, so a half-filled object
            // never leaves this constructor.
            Laden(InventurVarianteID);
        }

        /// <summary>
        /// Runs no query; GenerateInvVar uses it and sets the fields directly, while the rest keep
        /// their defaults (zähllisteID -1, leoID -1, preisPro 1).
        /// </summary>
        public InventurVariante(Benutzerverwaltung.User user)
            : this()
        {
            this.user = user;
            dbConn = user.Datenbankverbindung;
        }

        /// <summary>
        /// Lagereinzelobjekt wurde im Lager entdeckt ( btnNewLEOAdd_Click() )
        /// </summary>
        /// <param name="aktInventur"></param>
        /// <param name="leo"></param>
        public InventurVariante(Inventur aktInventur, LagerEinzelobjekt leo)
            : this()
        {
            // The connection is not taken here; ErmittleWertbasis assigns dbConn from user, and
            // Insert at the end depends on that.
            user = aktInventur.user;
            inventurID = aktInventur.InventurID;
            variantenID = leo.VariantenID;
            SollMenge = leo.Menge;
            // Actual quantity starts equal to target, so a newly found object shows a difference
            // of zero until it is recounted.
            IstMenge = SollMenge;
            lagerPlatzID = leo.LagerplatzID;
            Seriennummer = leo.Serial;
            Chargennummer = leo.Charge;
            Zeichnungsnummer = leo.Zeichnungsnummer;
            leoID = leo.ID;
            // Must precede ErmittleWertbasis, which switches on aktInventur.Wertbasis and would
            // fail on a null reference otherwise.
            this.aktInventur = aktInventur;
            // With true, ErmittleWertbasis also fills description, sales unit, PreisPro and the
            // three number-management flags; ErmittleLagerdaten then derives area, location and
            // their names from the lagerPlatzID copied from the object.
            ErmittleWertbasis(true);
            ErmittleLagerdaten();
            // Inserted without a transaction of its own; Insert also copies sollWert into istWert
            // because istWert is still 0.
            Insert(false);
        }

        public InventurVariante(Inventur aktInventur, int variantenID, int lagerVarianteID)
            : this()
        {
            user = aktInventur.user;
            this.aktInventur = aktInventur;
            inventurID = aktInventur.InventurID;
            this.variantenID = variantenID;
            // leoID 0 marks no linked single object here; the location IDs below are fixed
            // fallbacks that stay in place only when ErmittleLagerdaten2 finds no LagerVariante
            // row.
            leoID = 0;
            lOBezeichnung = "";
            lagerbereich = "";
            lagerOrtID = 1;
            lagerBereichID = 3;
            lagerPlatzID = 3;
            ErmittleWertbasis(true);
            // ErmittleLagerdaten2 sets sollMenge from the stock level fpBestand, so IstMenge is
            // copied only afterwards to start with no difference.
            ErmittleLagerdaten2(lagerVarianteID);
            IstMenge = SollMenge;
            // The place is replaced by the default place of the resolved area, while
            // lagerPlatzNummer keeps the number read in ErmittleLagerdaten2.
            LagerBereich lb = LagerManager.GetLagerBereich(LagerBereichID);
            lagerPlatzID = lb.DefaultLagerPlatz.ID;
            Insert(false);
        }

        /// <summary>
        /// Copiert eine Inventurvariante
        /// </summary>
        /// <param name="iv"></param>
        public InventurVariante(InventurVariante iv)
            : this(iv, false, false)
        {
        }

        /// <summary>
        /// Creates a new stored position from an existing one: all counts, values, location and
        /// descriptions are copied, the serial number never is, and charge or drawing number only
        /// on request.
        /// </summary>
        public InventurVariante(InventurVariante iv, bool ChargennummerKopieren, bool ZeichnungsnummerKopieren)
            : this()
        {
            dbConn = iv.dbConn;
            user = iv.user;
            inventurID = iv.InventurID;
            aktInventur = iv.aktInventur;
            // This copied ID is overwritten by Insert at the end, so the copy refers to its own
            // new row.
            inventurVarianteID = iv.InventurVarianteID;
            variantenID = iv.VariantenID;
            zähllisteID = iv.ZähllisteID;
            lagerOrtID = iv.LagerOrtID;
            lagerBereichID = iv.LagerBereichID;
            lagerPlatzNummer = iv.LagerplatzNummer;
            lagerPlatzID = iv.LagerplatzID;
            sollWert = iv.SollWert;
            istWert = iv.IstWert;
            sollMenge = iv.SollMenge;
            istMenge = iv.IstMenge;
            kommentar = iv.Kommentar;
            varBezeichnung = iv.VarBezeichnung;
            lOBezeichnung = iv.LOBezeichnung;
            lagerbereich = iv.Lagerbereich;
            variantenNummer = iv.VariantenNummer;
            // Each of the three checks below runs a separate query; a number that is not copied
            // becomes Inventur.LeerObjektBezeichnung when the article is managed LagerPlusVerkauf,
            // otherwise an empty string.
            if (SerienNrVerw(user, VariantenID) == WaWi.Artikel.Artikelstamm.SerienNrVerw.LagerPlusVerkauf)
                seriennummer = Inventur.LeerObjektBezeichnung;
            else
                seriennummer = "";
            if (ChargennummerKopieren)
                chargennummer = iv.chargennummer;
            else if (ChargenNrVerw(user, VariantenID) == WaWi.Artikel.Artikelstamm.ChargenNrVerw.LagerPlusVerkauf)
                chargennummer = Inventur.LeerObjektBezeichnung;
            else
                chargennummer = "";
            if (ZeichnungsnummerKopieren)
                zeichnungsnummer = iv.zeichnungsnummer;
            else if (ZeichnungsNrVerw(user, VariantenID) == WaWi.Artikel.Artikelstamm.ZeichnungsNrVerw.LagerPlusVerkauf)
                zeichnungsnummer = Inventur.LeerObjektBezeichnung;
            else
                zeichnungsnummer = "";

            this.PosFehlmengenauswahl = iv.PosFehlmengenauswahl;
            // The copy is not linked to any storage single object.
            leoID = 0;
            SeriennrVerw = iv.SeriennrVerw;
            ChargennrVerw = iv.ChargennrVerw;
            ZeichnungsnrVerw = iv.ZeichnungsnrVerw;
            // Insert(true) opens and commits its own transaction; VKEinheit is set after it and is
            // not among the inserted columns.
            Insert(true);
            VKEinheit = iv.VKEinheit;
        }

        #endregion

        #region Listenmethoden

        /// <summary>
        /// Gibt Seriennummern abhängigkeit einer Variante zurück
        /// </summary>
        /// <param name="user"></param>
        /// <param name="variantenID"></param>
        /// <returns></returns>
        public static SerienNrVerw SerienNrVerw(Benutzerverwaltung.User user, int variantenID)
        {
            // The variant ID is appended directly to the statement; the join leads from the
            // variant to its base article, whose eSerienNrVerw value is converted with GetByID.
            const string sql = "select b.eSerienNrVerw from Varianten v, BasisArtikel b where v.BasisArtikelID = b.BasisArtikelID and v.VariantenID =";
            DB_Connection dbConn = user.Datenbankverbindung;
            try
            {
                using (IDataReaderEx rd = dbConn.getResultReaderEx(sql + variantenID))
                {
                    // Returning inside the using still disposes the reader; no row for the variant
                    // means the method falls through to Keine.
                    if (rd.Read())
                        return WaWi.Artikel.Artikelstamm.SerienNrVerw.GetByID(rd.GetInt32("eSerienNrVerw"));
                }
            }
            catch (Exception)
            {
                // Any failure of the query, the read or GetByID surfaces as this one
                // ApplicationException.
                throw new ApplicationException("Fehler beim Ermitteln der Serienummernverwaltung aufgetreten.");
            }
            return WaWi.Artikel.Artikelstamm.SerienNrVerw.Keine;
        }

        /// <summary>
        /// Same lookup as SerienNrVerw for the charge number mode: Keine when the variant has no
        /// row, ApplicationException on any failure.
        /// </summary>
        public static ChargenNrVerw ChargenNrVerw(Benutzerverwaltung.User user, int variantenID)
        {
            const string sql = "select b.eChargenNrVerw from Varianten v, BasisArtikel b where v.BasisArtikelID = b.BasisArtikelID and v.VariantenID =";
            DB_Connection dbConn = user.Datenbankverbindung;
            try
            {
                using (IDataReaderEx rd = dbConn.getResultReaderEx(sql + variantenID))
                {
                    if (rd.Read())
                        return WaWi.Artikel.Artikelstamm.ChargenNrVerw.GetByID(rd.GetInt32("eChargenNrVerw"));
                }
            }
            catch (Exception)
            {
                throw new ApplicationException("Fehler beim Ermitteln der Chargennumernverwaltung aufgetreten.");
            }
            return WaWi.Artikel.Artikelstamm.ChargenNrVerw.Keine;
        }

        /// <summary>
        /// Same lookup as SerienNrVerw for the drawing number mode, with the same results for a
        /// missing row or a failure.
        /// </summary>
        public static ZeichnungsNrVerw ZeichnungsNrVerw(Benutzerverwaltung.User user, int variantenID)
        {
            const string sql = "select b.eZeichnungsNrVerw from Varianten v, BasisArtikel b where v.BasisArtikelID = b.BasisArtikelID and v.VariantenID =";
            var dbConn = user.Datenbankverbindung;
            try
            {
                using (var rd = dbConn.getResultReaderEx(sql + variantenID))
                {
                    if (rd.Read())
                        return WaWi.Artikel.Artikelstamm.ZeichnungsNrVerw.GetByID(rd.GetInt32("eZeichnungsNrVerw"));
                }
            }
            catch (Exception)
            {
                throw new ApplicationException("Fehler beim Ermitteln der Zeichnungsnumernverwaltung aufgetreten.");
            }
            return WaWi.Artikel.Artikelstamm.ZeichnungsNrVerw.Keine;
        }


        /// <summary>
        /// Liste der Inventurvarianten zu einer Inventur auflisten
        /// </summary>
        /// <param name="user">Benutzer</param>
        /// <param name="inv">Inventur deren Variantenpositionen zu lesen sind</param>
        /// <returns>Liste der Variantenpositionen</returns>
        public static List<InventurVariante> Auflisten(Benutzerverwaltung.User user, Inventur inv)
        {
            // Joins each position with its base article to add the sales unit, the three
            // number-management modes and fpVKMenge, which GenerateInvVar reads as PreisPro.
            const string sql =
                "SELECT iv.*" +
                ",b.aVKEinheit" +
                ",b.eSerienNrVerw" +
                ",b.eChargenNrVerw" +
                ", b.eZeichnungsNrVerw" +
                ",b.fpVKMenge" +
                " FROM InventurVariante iv" +
                " JOIN Varianten v ON v.VariantenID=iv.VariantenID" +
                " JOIN Basisartikel b ON b.BasisartikelID=v.BasisartikelID" +
                " WHERE InventurID=";
            var dbConn = user.Datenbankverbindung;
            var res = new List<InventurVariante>();
            // Passing inv makes every returned position share that one Inventur object; exceptions
            // from the query are not caught here.
            using (IDataReaderEx rd = dbConn.getResultReaderEx(sql + inv.InventurID))
                res = GenerateInvVar(user, rd, inv);

            return res;
        }

        /// <summary>
        /// Zählliste Auflisten
        /// </summary>
        /// <param name="user">Benutzer</param>
        /// <param name="zl">Zählliste</param>
        /// <returns>Liste der Zähllisten</returns>
        public static List<InventurVariante> Auflisten(Benutzerverwaltung.User user, Zählliste zl)
        {
            // Unlike the inventory overload this inner-joins Einkauffaktor, so positions whose
            // base article has no matching EKFaktorID row are left out of the result.
            const string sql =
                "SELECT iv.*" +
                ",b.aVKEinheit" +
                ",b.eSerienNrVerw" +
                ",b.eChargenNrVerw" +
                ",b.eZeichnungsNrVerw" +
                ",fpEkMenge,fpVkMenge,fpFaktorEkZuVk,bFaktorVkZuEk,fpEP" +
                " FROM InventurVariante iv" +
                " JOIN Varianten v ON v.VariantenID=iv.VariantenID" +
                " JOIN Basisartikel b ON b.BasisartikelID=v.BasisartikelID" +
                " JOIN Einkauffaktor ekf ON b.EKFaktorID = ekf.EKFaktorID" +
                " WHERE ZaehllisteID=";
            List<InventurVariante> res = new List<InventurVariante>();
            DB_Connection dbConn = user.Datenbankverbindung;
            // Any exception is swallowed; because res is only replaced after GenerateInvVar
            // returns, a failure yields the empty list created above.
            try
            {
                using (IDataReaderEx rd = dbConn.getResultReaderEx(sql + zl.ZähllisteID))
                    res = GenerateInvVar(user, rd, null);
            }
            catch (Exception)
            {
            }
            return res;
        }

        /// <summary>
        /// Builds one object per reader row without further queries per position; the reader has to
        /// supply every column read below, including aVKEinheit, the three mode columns and
        /// fpVkmenge.
        /// </summary>
        private static List<InventurVariante> GenerateInvVar(Benutzerverwaltung.User user, IDataReaderEx rd, Inventur inv)
        {
            List<InventurVariante> res = new List<InventurVariante>();
            while (rd.Read())
            {
                InventurVariante iv = new InventurVariante(user);
                // Fields are set directly, so the modified flag stays false for loaded positions.
                iv.inventurVarianteID = rd.GetInt32("InventurVarianteID");
                iv.inventurID = rd.GetInt32("InventurID");
                iv.zähllisteID = rd.GetInt32("ZaehllisteID");
                iv.variantenID = rd.GetInt32("VariantenID");
                iv.lagerOrtID = rd.GetInt32("LagerOrtID");
                iv.istWert = rd.GetDecimal("fpIstWert");
                iv.sollWert = rd.GetDecimal("fpSollWert");
                iv.sollMenge = rd.GetDecimal("fpSollMenge");
                iv.istMenge = rd.GetDecimal("fpIstMenge");
                iv.kommentar = rd.GetString("aKommentar");
                iv.varBezeichnung = rd.GetString("aVariantenBezeichnung");
                iv.lOBezeichnung = rd.GetString("aLagerortBezeichnung");
                iv.variantenNummer = rd.GetString("aVariantenNummer");
                iv.lagerbereich = rd.GetString("aLagerbereich");
                iv.lagerBereichID = rd.GetInt32("LagerBereichID");
                iv.lagerPlatzID = rd.GetInt32("LagerplatzID");
                iv.lagerPlatzNummer = rd.GetInt32("LagerplatzNummer");
                iv.seriennummer = rd.GetString("aSeriennummer");
                iv.chargennummer = rd.GetString("aChargennummer");
                iv.zeichnungsnummer = rd.GetString("aZeichnungsnummer");
                // LagerObjektID is read null-safe because the column can be NULL for positions
                // without a single object.
                iv.leoID = rd.GetNullsafeInt("LagerObjektID");
                iv.VKEinheit = rd.GetString("aVKEinheit");
                // A flag is true when the base article mode equals LagerPlusVerkauf; any other
                // mode gives false before the checks below.
                iv.SeriennrVerw = rd.GetInt32("eSerienNrVerw") == (int)WaWi.Artikel.Artikelstamm.SerienNrVerw.LagerPlusVerkauf;
                iv.ChargennrVerw = rd.GetInt32("eChargenNrVerw") == (int)WaWi.Artikel.Artikelstamm.ChargenNrVerw.LagerPlusVerkauf;
                iv.ZeichnungsnrVerw = rd.GetInt32("eZeichnungsNrVerw") == (int)WaWi.Artikel.Artikelstamm.ZeichnungsNrVerw.LagerPlusVerkauf;
                // Quantity the sales price refers to; ErmittleWertbasis and the stock bookings use
                // it as PreisPro.
                iv.preisPro = rd.GetDecimal("fpVkmenge");
                // A stored number forces its flag on even when the article mode is not
                // LagerPlusVerkauf, e.g. mode Keine with aSeriennummer "A1" yields SeriennrVerw
                // true, so SerienChargenNrAktualisieren will write it later.
                if (!iv.SeriennrVerw && iv.seriennummer != "")
                {
                    iv.SeriennrVerw = true;
                }
                if (!iv.ChargennrVerw && iv.chargennummer != "")
                {
                    iv.ChargennrVerw = true;
                }
                if (!iv.ZeichnungsnrVerw && iv.zeichnungsnummer != "")
                {
                    iv.ZeichnungsnrVerw = true;
                }

                // The Inventur is created once, from the first row's InventurID, and all rows of
                // the list share it.
                if (inv == null)
                    inv = new Inventur(user, iv.inventurID);
                iv.aktInventur = inv;
                res.Add(iv);
            }
            return res;
        }

        /// <summary>
        /// Variante löschen
        /// </summary>
        /// <param name="user"></param>
        /// <param name="ivid"></param>
        public static void Delete(Benutzerverwaltung.User user, int ivid)
        {
            // Deletes the row directly, without a transaction and without touching any loaded
            // object.
            var dbConn = user.Datenbankverbindung;
            dbConn.nonquery(@"DELETE FROM inventurvariante WHERE InventurVarianteID=" + ivid);
        }

        #endregion

        /// <summary>
        /// Source of the connection; every query runs through user.Datenbankverbindung.
        /// </summary>
        public Benutzerverwaltung.User user;
        /// <summary>
        /// Supplies Wertbasis, Fehlmengenbasis, the place for unassigned articles and the movement
        /// object; ErmittleWertbasis and the stock methods need it set. Laden leaves it null.
        /// </summary>
        public Inventur aktInventur;
        public bool gelöscht;

        Int32 inventurID;
        /// <summary>
        /// Starts at -1 and is inserted with that value unless a counting list is assigned first.
        /// </summary>
        Int32 zähllisteID = -1;
        /// <summary>
        /// 0 until Insert stores the row; Save chooses between update and insert by this value.
        /// </summary>
        Int32 inventurVarianteID;
        /// <summary>
        /// Key of the counted product variant; most queries append it directly to their SQL.
        /// </summary>
        Int32 variantenID;
        Int32 lagerOrtID;
        Int32 lagerBereichID;
        Int32 lagerPlatzNummer;
        /// <summary>
        /// Set by ErmittleLagerdaten or ErmittleLagerdaten2 and may be moved by the second
        /// constructor or AktualisiereLEO before booking.
        /// </summary>
        Int32 lagerPlatzID;

        /// <summary>
        /// Values are per sales unit as computed by ErmittleWertbasis; quantities are in stock
        /// units.
        /// </summary>
        Decimal istWert;
        Decimal istMenge;
        Decimal sollWert;
        Decimal sollMenge;

        /// <summary>
        /// Text fields start empty rather than null so that Insert writes empty strings.
        /// </summary>
        String kommentar = "";

        String lagerbereich = "";
        String lOBezeichnung = "";
        String varBezeichnung = "";
        String variantenNummer = "";

        /// <summary>
        /// Charge, serial and drawing numbers are written onto the storage single object by
        /// SerienChargenNrAktualisieren when the matching flag is set.
        /// </summary>
        String chargennummer = "";
        String seriennummer = "";
        public PosFehlmengenauswahl PosFehlmengenauswahl;
        String zeichnungsnummer = "";
        /// <summary>
        /// True means the article is handled through individual storage objects;
        /// LagerbestandAktualisieren chooses its booking path by these flags.
        /// </summary>
        public Boolean SeriennrVerw;
        public Boolean ChargennrVerw;
        public Boolean ZeichnungsnrVerw;
        /// <summary>
        /// Sales unit text, set by getData, the list readers and Laden, and copied by the copy
        /// constructor.
        /// </summary>
        public String VKEinheit;
        /// <summary>
        /// Read-only; only getData, the list reader and the NiederstwertPrinzip branch change
        /// preisPro.
        /// </summary>
        public Decimal PreisPro { get { return preisPro; } }
        /// <summary>
        /// -1 by default, 0 in the variant and copy constructors; it is stored through
        /// DB_Connection.NullsafeInt and replaced by the ID returned from Ein_lagern.
        /// </summary>
        public Int32 leoID = -1;
        /// <summary>
        /// Default 1 until a reader sets it; in the EKPmanuell and LetzterEKP branches sollWert is
        /// computed before getData, so the value held at that moment is used.
        /// </summary>
        private Decimal preisPro = 1;
        /// <summary>
        /// Assigned by the constructors, ErmittleWertbasis and both location readers; Insert, Save
        /// and the Delete instance method assume it is set.
        /// </summary>
        private DB_Connection dbConn;
        /// <summary>
        /// Set by every property setter except SollWert; only a successful Insert clears it, and
        /// Save's update path does not.
        /// </summary>
        private bool modified = false;

        /// <summary>
        /// Computes sollWert per sales unit according to aktInventur.Wertbasis; the SQL template
        /// takes the extra columns through {0}, and with NichtNurSollWert true getData also fills
        /// description, unit, PreisPro and flags. A Wertbasis matching no case leaves sollWert
        /// unchanged.
        /// </summary>
        internal void ErmittleWertbasis(bool NichtNurSollWert)
        {
            string sql =
                "SELECT {0},v.aBez,v.aArtikelnummer" +
                ",b.aVKEinheit" +
                ",b.eSerienNrVerw" +
                ",b.eChargenNrVerw" +
                ",b.eZeichnungsNrVerw" +
                ",fpEkMenge,fpVkMenge,fpFaktorEkZuVk,bFaktorVkZuEk,fpEP" +
                " FROM varianten v" +
                " JOIN basisartikel b USING (BasisArtikelID)" +
                " JOIN einkauffaktor ekf USING (EKFaktorID)" +
                " WHERE v.VariantenId=" + VariantenID;

            // Assigning the connection here is what lets the creating constructors call Insert
            // afterwards.
            dbConn = user.Datenbankverbindung;
            try
            {
                switch (aktInventur.Wertbasis)
                {
                    case WaWi.Artikel.Inventur.Wertbasis.Inventurwert:
                        // Inventurwert takes the stored value without conversion.
                        using (IDataReaderEx rd = dbConn.getResultReaderEx(String.Format(sql, "fpInventurwert")))
                        {
                            if (!rd.Read()) throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden des Inventurwerts zur Variante#'{0}' aufgetreten.", VariantenID));
                            sollWert = rd.GetDecimal("fpInventurwert");
                            if (NichtNurSollWert)
                                getData(rd);
                        }
                        break;
                    case WaWi.Artikel.Inventur.Wertbasis.EKPmanuell:
                        {
                            using (IDataReaderEx rd = dbConn.getResultReaderEx(String.Format(sql, "fpEKPManuell,fpEkmenge,fpFaktorEkZuVk,bFaktorVkZuEk")))
                            {
                                if (!rd.Read())
                                    throw new ApplicationException(
                                        Sprachtools.Translate("Fehler beim Laden des manuellen EKP zur Variante#'{0}' aufgetreten.",
                                            VariantenID));
                                // Purchase price is scaled to the sales unit, e.g. fpEKPManuell
                                // 12, fpEkmenge 10, PreisPro 1, factor 2 gives 12/10*1/2 = 0.6
                                // before rounding.
                                Decimal ekMenge = rd.GetNullsafeDecimal("fpEkmenge"); // Einkaufsmenge
                                Decimal umrechnungsFaktor = rd.GetNullsafeDecimal("fpFaktorEkZuVk"); // Umrechnungsfaktor von EK nach VK
                                Boolean umgekehrt = false;
                                if (!rd.IsDBNull("bFaktorVkZuEk"))
                                    umgekehrt = rd.GetBoolean("bFaktorVkZuEk"); // Umrechnungsfaktor von EK nach VK für die Berechung
                                // A missing or zero factor is treated as 1, so the division below
                                // cannot divide by zero.
                                if (umrechnungsFaktor == 0) umrechnungsFaktor = 1;
                                // With bFaktorVkZuEk set the factor is inverted: factor 2 becomes
                                // 0.5 and the example above yields 12/10*1/0.5 = 2.4.
                                if (umgekehrt) umrechnungsFaktor = 1 / umrechnungsFaktor;
                                decimal eKP = rd.GetDecimal("fpEKPManuell");
                                // Soll-Wert berechnen und runden
                                sollWert = FMath.Round(eKP / ekMenge * PreisPro / umrechnungsFaktor);
                                if (NichtNurSollWert)
                                    getData(rd);
                            }
                        } break;
                    case WaWi.Artikel.Inventur.Wertbasis.LetzterEKP:
                        {
                            using (IDataReaderEx rd = dbConn.getResultReaderEx(String.Format(sql, "fpLetzterEKP,fpEkmenge,fpFaktorEkZuVk,bFaktorVkZuEk")))
                            {
                                if (!rd.Read()) throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden des letzten EKP zur Variante#'{0}' aufgetreten.", VariantenID));
                                // Same conversion as EKPmanuell, based on the last purchase price.
                                Decimal umrechnungsFaktor = rd.GetNullsafeDecimal("fpFaktorEkZuVk");
                                if (umrechnungsFaktor == 0) umrechnungsFaktor = 1;
                                // Umrechnungsfaktor von EK nach VK für die Berechung
                                Boolean umgekehrt = false;
                                if (!rd.IsDBNull("bFaktorVkZuEk"))
                                    umgekehrt = rd.GetBoolean("bFaktorVkZuEk");
                                if (umgekehrt) umrechnungsFaktor = 1 / umrechnungsFaktor;
                                sollWert = FMath.Round(rd.GetDecimal("fpLetzterEKP") / rd.GetDecimal("fpEkmenge") * PreisPro /
                                                       umrechnungsFaktor);
                                if (NichtNurSollWert)
                                    getData(rd);
                            }
                        } break;
                    // DurchEKP reads the variant row only to check that it exists and for getData;
                    // the value is a quantity-weighted mean of Artikel.GetLetzteEKPs, e.g. 2 at 10
                    // and 3 at 20 gives (20+60)/5 = 16.
                    case WaWi.Artikel.Inventur.Wertbasis.DurchEKP:
                        {
                            Decimal gesMenge = 0;
                            Decimal gesBetrag = 0;
                            using (IDataReaderEx rd = dbConn.getResultReaderEx(String.Format(sql, "fpGesamtmenge")))
                            {
                                if (!rd.Read()) throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden des durchschnittlichen EKP zur Variante#'{0}' aufgetreten.", variantenID));
                                if (NichtNurSollWert)
                                    getData(rd);
                            }
                            var ekps = Artikel.GetLetzteEKPs(variantenID);
                            foreach (var ekp in ekps)
                            {
                                gesMenge += ekp.Menge;
                                gesBetrag += (ekp.Menge * ekp.Preis);
                            }
                            // When the quantities sum to zero the raw sum of amounts is used,
                            // which is 0 for an empty list; this value is not rounded.
                            if (gesMenge != 0)
                                sollWert = gesBetrag / gesMenge;
                            else sollWert = gesBetrag;
                        }
                        break;
                    // NiederstwertPrinzip takes the smallest non-zero of nine candidates: the
                    // converted manual and last purchase prices, price lists 1 to 6 and the
                    // inventory value.
                    case WaWi.Artikel.Inventur.Wertbasis.NiederstwertPrinzip:
                        {
                            using (IDataReaderEx rd = dbConn.getResultReaderEx(String.Format(sql, "fpEKPManuell,fpLetzterEKP,fpPL1,fpPL2,fpPL3,fpPL4,fpPL5,fpPL6,fpinventurwert,fpEkmenge,fpFaktorEkZuVk,bFaktorVkZuEk")))
                            {
                                if (!rd.Read()) throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Wertbasis zur Variante#'{0}' aufgetreten.", VariantenID));
                                Decimal ekMenge = rd.GetDecimal("fpEkmenge"); // Einkaufsmenge
                                Decimal umrechnungsFaktor = rd.GetDecimal("fpFaktorEkZuVk"); // Umrechnungsfaktor von EK nach VK
                                Boolean umgekehrt = false;
                                if (!rd.IsDBNull("bFaktorVkZuEk")) umgekehrt = rd.GetBoolean("bFaktorVkZuEk"); // Umrechnungsfaktor von EK nach VK für die Berechung
                                if (umrechnungsFaktor == 0) umrechnungsFaktor = 1;
                                if (umgekehrt) umrechnungsFaktor = 1 / umrechnungsFaktor;
                                // getData, or the else branch, sets preisPro before the candidates
                                // are computed, so both conversions use this row's fpVkMenge.
                                if (NichtNurSollWert)
                                    getData(rd); else preisPro = rd.GetDecimal("fpVkMenge");
                                Decimal minEKPWert = Decimal.MaxValue;
                                var ekps = new List<decimal>();
                                ekps.Add(FMath.Round(rd.GetDecimal("fpEKPManuell") / ekMenge * PreisPro / umrechnungsFaktor));
                                ekps.Add(FMath.Round(rd.GetDecimal("fpLetzterEKP") / ekMenge * PreisPro / umrechnungsFaktor));
                                ekps.Add(rd.GetDecimal("fpPL1"));
                                ekps.Add(rd.GetDecimal("fpPL2"));
                                ekps.Add(rd.GetDecimal("fpPL3"));
                                ekps.Add(rd.GetDecimal("fpPL4"));
                                ekps.Add(rd.GetDecimal("fpPL5"));
                                ekps.Add(rd.GetDecimal("fpPL6"));
                                ekps.Add(rd.GetDecimal("fpInventurwert"));
                                foreach (var eKP in ekps)
                                {
                                    // Zero candidates are skipped, e.g. 0, 5.2, 4.8 and the rest 0
                                    // gives 4.8; when all are zero the MaxValue start is reset to
                                    // 0.
                                    if ((eKP == 0) || (eKP >= minEKPWert)) continue;
                                    minEKPWert = eKP;
                                }
                                if (minEKPWert == Decimal.MaxValue) minEKPWert = 0;
                                sollWert = minEKPWert;
                            }
                        } break;
                    // DurchLager restricts the rows to storage single objects of the variant whose
                    // fapid is NULL; the first query throws when none exist, the second sums them.
                    case WaWi.Artikel.Inventur.Wertbasis.DurchLager:
                        {
                            sql =
                                "SELECT {0},v.aBez,v.aArtikelnummer" +
                                ",b.aVKEinheit" +
                                ",b.eSerienNrVerw" +
                                ",b.eChargenNrVerw" +
                                ",b.eZeichnungsNrVerw" +
                                ",fpEkMenge,fpVkMenge,fpFaktorEkZuVk,bFaktorVkZuEk,fpEP" +
                                " FROM varianten v" +
                                " JOIN basisartikel b ON v.BasisArtikelID=b.BasisArtikelID" +
                                " JOIN einkauffaktor ekf ON b.EKFaktorID=ekf.EKFaktorID" +
                                " JOIN lagereinzelobjekte leo ON leo.VariantenID=v.VariantenID AND leo.fapid IS NULL" +
                                " WHERE v.VariantenId=" + VariantenID;
                            Decimal gesMenge = 0;
                            Decimal gesBetrag = 0;
                            using (IDataReaderEx rd = dbConn.getResultReaderEx(String.Format(sql, "leo.fpMenge, leo.fpEKP")))
                            {
                                if (!rd.Read()) throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden des durchschnittlichen Lagerwertes zur Variante#'{0}' aufgetreten.", VariantenID));
                                if (NichtNurSollWert)
                                    getData(rd);
                            }
                            using (
                                IDataReaderEx rd =
                                    dbConn.getResultReaderEx(String.Format(sql, "SUM(leo.fpMenge) AS SumMenge,SUM(leo.fpMenge * leo.fpEKP) AS SumEKP")))
                            {
                                // The aggregate returns one row, e.g. objects 4 at 2.5 and 6 at 3
                                // give SumMenge 10, SumEKP 28 and sollWert 2.8; a total quantity
                                // of zero gives 0.
                                while (rd.Read())
                                {
                                    gesMenge += rd.GetDecimal("SumMenge");
                                    gesBetrag += rd.GetDecimal("SumEKP");
                                }
                            }
                            if (gesMenge != 0)
                                sollWert = gesBetrag / gesMenge;
                            else
                                sollWert = 0;
                        } break;
                }
            }
            catch (Exception)
            {
                // Every failure inside, including the ApplicationExceptions thrown above, is
                // replaced by this one message naming the variant.
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Wertbasis zur Artikelvariante #{0} aufgetreten.", VariantenID));
            }
        }

        /// <summary>
        /// Expects the columns that every ErmittleWertbasis template selects; the flags are
        /// overwritten and set true only for mode LagerPlusVerkauf.
        /// </summary>
        private void getData(IDataReaderEx rd)
        {
            varBezeichnung = rd.GetString("aBez");
            variantenNummer = rd.GetString("aArtikelNummer");
            VKEinheit = rd.GetString("aVKEinheit");
            preisPro = rd.GetDecimal("fpVkMenge");
            Int32 serNrVerw = rd.GetInt32("eSerienNrVerw");
            Int32 charNrVerw = rd.GetInt32("eChargenNrVerw");
            Int32 zeichnungsNrVerw = rd.GetInt32("eZeichnungsNrVerw");
            SeriennrVerw = serNrVerw == (int)WaWi.Artikel.Artikelstamm.SerienNrVerw.LagerPlusVerkauf;
            ChargennrVerw = charNrVerw == (int)WaWi.Artikel.Artikelstamm.ChargenNrVerw.LagerPlusVerkauf;
            ZeichnungsnrVerw = zeichnungsNrVerw == (int)WaWi.Artikel.Artikelstamm.ZeichnungsNrVerw.LagerPlusVerkauf;
        }

        /// <summary>
        /// Resolves area, location and their names for the current lagerPlatzID; a default place
        /// yields Nummer 0 through the IF in the query. A missing place raises an
        /// ApplicationException.
        /// </summary>
        private void ErmittleLagerdaten()
        {
            const string sql =
                "SELECT lb.LagerbereichID, lb.aBez as LagerBereichBez" +
                ", lo.LagerortID, lo.aBez as LagerOrtBez" +
                ",lp.LagerPlatzID,IF(lp.bDefault,'0',lp.Nummer) AS Nummer" +
                " FROM lagerplatz lp" +
                " JOIN lagerbereich lb ON lb.LagerBereichID=lp.LagerBereichID" +
                " JOIN lagerort lo ON lo.LagerOrtID=lb.LagerOrtID" +
                " WHERE lp.LagerPlatzID=";
            dbConn = user.Datenbankverbindung;
            try
            {
                using (IDataReaderEx rd = dbConn.getResultReaderEx(sql + lagerPlatzID))
                {
                    if (!rd.Read())
                    {
                        throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Lagerdaten aufgetreten."));
                    }
                    lagerBereichID = rd.GetInt32("LagerbereichID");
                    lagerOrtID = rd.GetInt32("LagerortID");
                    lagerbereich = rd.GetString("LagerBereichBez");
                    lOBezeichnung = rd.GetString("LagerOrtBez");
                    lagerPlatzID = rd.GetInt32("LagerplatzID");
                    lagerPlatzNummer = rd.GetInt32("Nummer");
                }
            }
            catch (Exception)
            {
                throw new ApplicationException(
                    Sprachtools.Translate("Fehler beim Laden der Lagerdaten aufgetreten."));
            }
        }

        /// <summary>
        /// Like ErmittleLagerdaten but starting from a LagerVariante row, which also supplies the
        /// stock level as sollMenge; when no row is found nothing is changed and no exception is
        /// raised.
        /// </summary>
        private void ErmittleLagerdaten2(int lagerVarianteID)
        {
            const string sql =
                "SELECT lv.fpBestand" +
                ",lb.LagerbereichID,lb.aBez as LagerBereichBez" +
                ",lo.LagerortID,lo.aBez as LagerOrtBez" +
                ",lp.LagerPlatzID,IF(lp.bDefault,'0',lp.Nummer) AS Nummer" +
                " FROM LagerVariante lv" +
                " JOIN lagerplatz lp ON lp.LagerPlatzID=lv.LagerPlatzID" +
                " JOIN lagerbereich lb ON lb.LagerBereichID=lp.LagerBereichID" +
                " JOIN lagerort lo ON lo.LagerOrtID=lb.LagerOrtID" +
                " WHERE lv.LagerVarianteID=";
            dbConn = user.Datenbankverbindung;
            try
            {
                using (IDataReaderEx rd = dbConn.getResultReaderEx(sql + lagerVarianteID))
                {
                    if (rd.Read())
                    {
                        lagerBereichID = rd.GetInt32("LagerbereichID");
                        lagerOrtID = rd.GetInt32("LagerortID");
                        lagerbereich = rd.GetString("LagerBereichBez");
                        lOBezeichnung = rd.GetString("LagerOrtBez");
                        sollMenge = rd.GetInt32("fpBestand");
                        lagerPlatzID = rd.GetInt32("LagerplatzID");
                        lagerPlatzNummer = rd.GetInt32("Nummer");
                    }
                }
            }
            catch (Exception)
            {
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Lagerdaten aufgetreten."));
            }
        }

        /// <summary>
        /// LEFT JOINs let a position load even when its variant or base article no longer exists;
        /// the sales unit then becomes empty. Unlike GenerateInvVar, stored numbers do not force
        /// the flags, preisPro stays 1 and aktInventur stays null.
        /// </summary>
        private void Laden(Int32 InventurVarianteID)
        {
            try
            {
                const string sql =
                    "select iv.*" +
                    ",b.aVKEinheit" +
                    ",b.eSerienNrVerw" +
                    ",b.eChargenNrVerw" +
                    ",b.eZeichnungsNrVerw" +
                    " from InventurVariante iv" +
                    " LEFT JOIN Varianten v ON iv.VariantenID=v.VariantenID" +
                    " LEFT JOIN Basisartikel b ON v.BasisartikelID=b.BasisartikelID" +
                    " where InventurVarianteID =";
                using (IDataReaderEx rd = dbConn.getResultReaderEx(sql + InventurVarianteID))
                {
                    if (!rd.Read())
                    {
                        throw new ApplicationException(
                            Sprachtools.Translate("Die Daten der Inventurvariante #{0} konnten nicht gelesen werden!",
                                InventurVarianteID));
                    }
                    inventurVarianteID = rd.GetInt32("InventurVarianteID");
                    inventurID = rd.GetInt32("InventurID");
                    variantenID = rd.GetInt32("VariantenID");
                    zähllisteID = rd.GetInt32("ZaehllisteID");
                    istWert = rd.GetDecimal("fpIstWert");
                    sollWert = rd.GetDecimal("fpSollWert");
                    sollMenge = rd.GetDecimal("fpSollMenge");
                    istMenge = rd.GetDecimal("fpIstMenge");
                    kommentar = rd.GetString("aKommentar");
                    varBezeichnung = rd.GetString("aVariantenBezeichnung");
                    variantenNummer = rd.GetString("aVariantenNummer");
                    lagerOrtID = rd.GetInt32("LagerOrtID");
                    lOBezeichnung = rd.GetString("aLagerortBezeichnung");
                    lagerbereich = rd.GetString("aLagerbereich");
                    lagerBereichID = rd.GetInt32("LagerBereichID");
                    lagerPlatzID = rd.GetInt32("LagerplatzID");
                    lagerPlatzNummer = rd.GetInt32("LagerplatzNummer");
                    seriennummer = rd.GetString("aSeriennummer");
                    chargennummer = rd.GetString("aChargennummer");
                    zeichnungsnummer = rd.GetString("aZeichnungsnummer");
                    leoID = rd.GetNullsafeInt("LagerObjektID");
                    VKEinheit = rd.IsDBNull("aVKEinheit") ? string.Empty : rd.GetString("aVKEinheit");
                    SeriennrVerw = rd.GetNullsafeInt("eSerienNrVerw") == (int)WaWi.Artikel.Artikelstamm.SerienNrVerw.LagerPlusVerkauf;
                    ChargennrVerw = rd.GetNullsafeInt("eChargenNrVerw") == (int)WaWi.Artikel.Artikelstamm.ChargenNrVerw.LagerPlusVerkauf;
                    ZeichnungsnrVerw = rd.GetNullsafeInt("eZeichnungsNrVerw") == (int)WaWi.Artikel.Artikelstamm.ZeichnungsNrVerw.LagerPlusVerkauf;
                }
            }
            catch (Exception)
            {
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Inventurvariante #{0} aufgetreten", InventurVarianteID));
            }
        }

        /// <summary>
        /// Variante einfügen
        /// </summary>
        /// <param name="transaction">Soll die Methode eine Transaktion starten?</param>
        private void Insert(bool transaction)
        {
            // A fresh position gets its target value as actual value; an actual value already set
            // to non-zero is kept.
            if (istWert == 0) 
                istWert = sollWert;
            try
            {
                // A transaction is opened only on request, so callers such as Save can wrap the
                // insert in their own transaction.
                if (transaction)
                    dbConn.BeginTransaction();

                // The returned key becomes inventurVarianteID; descriptions go through the
                // null-safe getters, and LagerObjektID through NullsafeInt.
                inventurVarianteID = dbConn.InsertValues_ID(
                    "InventurVariante",
                    new Parameter("InventurID", inventurID),
                    new Parameter("ZaehllisteID", zähllisteID),
                    new Parameter("fpSollwert", sollWert),
                    new Parameter("fpSollMenge", sollMenge),
                    new Parameter("fpIstMenge", istMenge),
                    new Parameter("fpIstWert", istWert),
                    new Parameter("VariantenID", variantenID),
                    new Parameter("aVariantenBezeichnung", VarBezeichnung),
                    new Parameter("aVariantenNummer",VariantenNummer),
                    new Parameter("LagerOrtID", lagerOrtID),
                    new Parameter("aLagerOrtBezeichnung", LOBezeichnung),
                    new Parameter("LagerBereichID",lagerBereichID),
                    new Parameter("aLagerbereich",lagerbereich),
                    new Parameter("LagerplatzID",lagerPlatzID),
                    new Parameter("LagerplatzNummer",lagerPlatzNummer),
                    new Parameter("aSeriennummer",seriennummer),
                    new Parameter("aChargennummer",chargennummer),
                    new Parameter("aZeichnungsnummer",zeichnungsnummer),
                    new Parameter("aKommentar", Kommentar),
                    new Parameter("LagerObjektID", DB_Connection.NullsafeInt(leoID)));

                if (transaction)
                    dbConn.Commit();
                modified = false;
            }
            catch (Exception ex)
            {
                // Rollback is called on any failure, whatever the transaction flag, and the
                // exception is rethrown.
                dbConn.Rollback();
                throw ex;
            }
        }
        /// <summary>
        /// Inventurvariante löschen
        /// </summary>
        public void Delete()
        {
            // Removes only the row; the fields of this object, including inventurVarianteID, stay
            // unchanged.
            dbConn.nonquery(@"delete from InventurVariante where InventurVarianteID=" + InventurVarianteID);
        }
        /// <summary>
        /// Inventurvariante speichern
        /// </summary>
        /// <param name="transaction">Soll die Methode eine Transaktion starten?</param>
        public void Save(bool transaction)
        {
            // With a stored ID only values, quantities, the three numbers, counting list and
            // comment are updated; location and descriptions are written only by Insert, which
            // runs without its own transaction inside any opened here.
            try
            {
                if (transaction)
                    dbConn.BeginTransaction();

                if (inventurVarianteID != 0)
                    dbConn.UpdateValues("InventurVariante"
                                        , "InventurVarianteID=" + inventurVarianteID
                                        , new Parameter("fpIstWert", istWert)
                                        , new Parameter("fpIstMenge", istMenge)
                                        , new Parameter("fpSollWert", sollWert)
                                        , new Parameter("fpSollMenge", sollMenge)
                                        , new Parameter("aSeriennummer", seriennummer)
                                        , new Parameter("aChargennummer", chargennummer)
                                        , new Parameter("aZeichnungsnummer", zeichnungsnummer)
                                        , new Parameter("ZaehllisteID", zähllisteID)
                                        , new Parameter("aKommentar", kommentar));
                else
                    Insert(false);
                if (transaction)
                    dbConn.Commit();
            }
            catch (Exception ex)
            {
                // Rolls back only a transaction this call began, then rethrows.
                if (transaction)
                    dbConn.Rollback();
                throw ex;
            }
        }
        /// <summary>
        /// Lagerbewegung aktualisieren
        /// </summary>
        [Obsolete]
        public void LagerBewegungenAktualisieren()
        {
        }

        /// <summary>
        /// Check, if Artikel has already a Lagervariante to provide an deafualt Lager. Otherwise, library methods to change stock will fail.
        /// </summary>
        /// <param name="Artikel"></param>
        /// <param name="Lagerplatz"></param>
        private void DefaultLagerCheck(Artikel Artikel, LagerPlatz Lagerplatz)
        {
            // Returns when the article already has a default place or any LagerVariante; otherwise
            // the given place becomes its default inside the base article's edit mode.
            if (Artikel.DefaultLager != null || LagerVariante.GetByArtikel(Artikel).Count != 0)
                return;
            // Set DefaultLager
            try
            {
                BasisArtikel basisArt = Artikel.BasisArtikel;
                basisArt.QueryEditmode();
                Artikel.DefaultLager = Lagerplatz;
                Artikel.Save();
                basisArt.LeaveEditmode();
            }
            catch (EditmodeFailedException)
            {
            }
        }

        /// <summary>
        /// Lagereinzelbobjekt aktualisieren
        /// </summary>
        public void AktualisiereLEO()
        {
            // A position in the inventory area is moved to the inventory's place for unassigned
            // articles, when one is configured, before anything is booked.
            if (LagerBereichID == Lager.InventurLagerBereichID && aktInventur.LagerFürNichtZugeordneteArtikel != null)
            {
                lagerOrtID = aktInventur.LagerFürNichtZugeordneteArtikel.Lager.ID;
                lagerPlatzID = aktInventur.LagerFürNichtZugeordneteArtikel.ID;
                lagerBereichID = aktInventur.LagerFürNichtZugeordneteArtikel.LagerBereich.ID;
            }
            // Positive means more stock was expected than counted, e.g. target 10, counted 7 gives
            // 3 to take out; negative means a surplus to put in. Zero books nothing.
            decimal differenz = sollMenge - istMenge;
            // im Lager mehr Bestand, also Auslagern ...
            if (differenz > 0)
            {
                var art = Artikel.Load(VariantenID);
                var lp = LagerManager.GetLagerPlatz(LagerplatzID);
                // Articles managed LagerPlusVerkauf in any number type are taken out of the linked
                // object leoID, while others are taken out through Auslagern_Inv2 by KleinsterEKP
                // when the Fehlmengenbasis is KleinsterEKP and otherwise by FIFO.
                if (art.BasisArtikel.SerienNrVerw == WaWi.Artikel.Artikelstamm.SerienNrVerw.LagerPlusVerkauf ||
                    art.BasisArtikel.ChargenNrVerw == WaWi.Artikel.Artikelstamm.ChargenNrVerw.LagerPlusVerkauf ||
                    art.BasisArtikel.ZeichnungsNrVerw == WaWi.Artikel.Artikelstamm.ZeichnungsNrVerw.LagerPlusVerkauf)
                {
                    try
                    {
                        if (!Lagerverwaltung.Auslagern_Inventur(art, lp, leoID, differenz, aktInventur.GetBewegungsObjekt(Bewegungsbereich.Inventur),
                            true))
                        {
                            FIXIt.FindLEOinLagerbewegungen(dbConn, this);
                        }
                    }
                    catch (ZephirRecordNotFoundException ex)
                    {
                        // A missing record during take-out is only written to the trace, and the
                        // method continues.
                        System.Diagnostics.Trace.WriteLine(ex.Message);
                    }
                }
                else
                {
                    // LEOID nicht bekannt da rückwärts auslagern
                    Lagerverwaltung.Auslagern_Inv2(art, lp, (aktInventur.Fehlmengenbasis == WaWi.Artikel.Inventur.Fehlmengenbasis.KleinsterEKP ? Lagerhaltungsstrategien.KleinsterEKP : Lagerhaltungsstrategien.FIFO), differenz, aktInventur.GetBewegungsObjekt(Bewegungsbereich.Inventur));
                }
            }
            else if (differenz < 0)
            {
                // einlagern:
                Artikel art = Artikel.Load(VariantenID);
                BasisArtikel basisArt = art.BasisArtikel;
                // Converts the per-sales-unit value back to a purchase price, e.g. sollWert 0.6,
                // EKMenge 10, FaktorEkZuLagerZurBerechnung 2, VKMenge 1 gives 12.
                decimal ekp = (sollWert * basisArt.EKMenge) * basisArt.FaktorEkZuLagerZurBerechnung / basisArt.VKMenge;
                LagerPlatz lp = LagerManager.GetLagerPlatz(LagerplatzID);
                DefaultLagerCheck(art, lp);
                // Articles without any number management are booked with EinkaufDaten, while the
                // others get a Lao carrying EKP, quantity and the position's numbers; either way
                // the new object ID is stored in leoID.
                if (basisArt.ChargenNrVerw == WaWi.Artikel.Artikelstamm.ChargenNrVerw.Keine &&
                    basisArt.SerienNrVerw == WaWi.Artikel.Artikelstamm.SerienNrVerw.Keine &&
                    basisArt.ZeichnungsNrVerw == WaWi.Artikel.Artikelstamm.ZeichnungsNrVerw.Keine)
                {
                    leoID = Lagerverwaltung.Ein_lagern(art,
                        lp,
                        null,
                        WindowsControlLibrary.Belege.PositionsTyp.Inventur,
                        new EinkaufDaten(ekp, basisArt.EKFaktorID),
                        aktInventur.GetBewegungsObjekt(Bewegungsbereich.Inventur),
                        decimal.Negate(differenz), null, Option.Normal, LEOTyp.Bestand);
                }
                else
                {
                    var lao = new Lao();
                    lao.EKP = ekp;
                    // The negated difference is the surplus, e.g. target 5 and counted 8 give -3,
                    // negated to 3.
                    lao.Menge = decimal.Negate(differenz);
                    lao.Bemerkungen = "";
                    lao.Bezeichnung = art.Bezeichnung;
                    lao.Hersteller = basisArt.Hersteller;
                    lao.Lieferant = basisArt.Lieferant;
                    lao.Charge = chargennummer;
                    lao.Serial = seriennummer;
                    lao.Version = "";
                    lao.Zeichnungsnummer = Zeichnungsnummer;

                    leoID = Lagerverwaltung.Ein_lagern(art,
                        lp,
                        lao,
                        WindowsControlLibrary.Belege.PositionsTyp.Inventur,
                        null,
                        aktInventur.GetBewegungsObjekt(Bewegungsbereich.Inventur),
                        lao.Menge, null, Option.Normal, LEOTyp.Bestand);
                }
            }
            // Runs whether or not anything was booked, writing the numbers onto whichever object
            // leoID then refers to.
            SerienChargenNrAktualisieren();
        }

        /// <summary>
        /// Lagerbestand aktualisieren
        /// </summary>
        public void LagerbestandAktualisieren()
        {
            // Creates a LagerVariante in the inventory store when none exists for this variant,
            // then books the difference; the flags decide the path, and GenerateInvVar may have
            // forced them on from stored numbers.
            if (!PruefeLagervariante())
            {
                var art = Artikel.Load(VariantenID);
                new LagerVariante(art, Lager.GetInventurlager());
            }
            decimal differenz = SollMenge - IstMenge;
            if (differenz != 0)
            {
                if (SeriennrVerw || ChargennrVerw || ZeichnungsnrVerw)
                {
                    LagerbestandEinzelobjekt(differenz);
                }
                else
                {
                    LagerbestandMengeObjekte(differenz);
                }
            }
        }

        /// <summary>
        /// ChargenNr und SerienNr im Lager aktualisieren
        /// </summary>
        public void SerienChargenNrAktualisieren()
        {
            // Each enabled flag writes its number onto object leoID; after a surplus booking leoID
            // is the newly created object.
            if(SeriennrVerw)
                 LagerEinzelobjekt.UpdateSeriennummer(user, leoID, seriennummer);
            if (ChargennrVerw)
                LagerEinzelobjekt.UpdateChargennummer(user, leoID, chargennummer);
            if (ZeichnungsnrVerw)
                LagerEinzelobjekt.UpdateZeichnungsnummer(user, leoID, zeichnungsnummer);
        }
        /// <summary>
        /// Lagerbestand für Einzelobjekte aktualisieren
        /// </summary>
        /// <param name="differenz"></param>
        private void LagerbestandEinzelobjekt(decimal differenz)
        {
            // Take-out uses the linked object leoID; put-in creates a new object with the
            // converted purchase price, and only then are the numbers written onto it.
            if (differenz > 0)
            {
                Artikel art = Artikel.Load(VariantenID);
                LagerPlatz lp = LagerManager.GetLagerPlatz(LagerplatzID);
                Lagerverwaltung.Auslagern_Inventur(art, lp, leoID, differenz, aktInventur.GetBewegungsObjekt(Bewegungsbereich.Inventur),
                    false);
            }
            else if (differenz < 0)
            {
                Artikel art = Artikel.Load(VariantenID);
                BasisArtikel basisArt = art.BasisArtikel;
                leoID = Lagerverwaltung.Ein_lagern(art,
                    LagerManager.GetLagerPlatz(LagerplatzID),
                    null,
                    WindowsControlLibrary.Belege.PositionsTyp.Inventur,
                    new EinkaufDaten((SollWert * basisArt.EKMenge) * basisArt.FaktorEkZuLagerZurBerechnung / basisArt.VKMenge, basisArt.EKFaktorID),
                    aktInventur.GetBewegungsObjekt(Bewegungsbereich.Inventur),
                    decimal.Negate(differenz), null, Option.Normal, LEOTyp.Bestand);
                SerienChargenNrAktualisieren();
            }
        }
        /// <summary>
        /// Lagerbestand mit verschiedenen EKPs aktualisieren
        /// </summary>
        /// <param name="differenz"></param>
        private void LagerbestandMengeObjekte(decimal differenz)
        {
            // Collects the IDs of the variant's objects on this place with fapid NULL, reading
            // each purchase price with a separate query.
            System.Collections.IList einzel = new System.Collections.ArrayList();
            int leoid;
            try
            {
                using (IDataReaderEx rd =
                    dbConn.getResultReaderEx(
                        "select LagerObjektID from LagerEinzelObjekte where VariantenID=" + VariantenID +
                        " AND fapid IS NULL and LagerplatzID=" + LagerplatzID))
                {
                    while (rd.Read())
                    {
                        leoid = rd.GetInt32("LagerObjektID");
                        einzel.Add(leoid);
                    }
                }
            }
            catch (Exception)
            {
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Aktuallisieren des Lagerbestands aufgetreten."));
            }
            // ausleoid stays -1 when no objects are found or the Fehlmengenbasis is neither
            // GroessterEKP nor KleinsterEKP.
            int ausleoid = -1;
            decimal groessterEKP = -1;
            decimal kleinsterEkp = Decimal.MaxValue;
            foreach (int einleoid in einzel)
            {
                decimal ekp;
                try
                {
                    using (IDataReaderEx rd =
                        dbConn.getResultReaderEx(
                            "select fpEKP from LagerEinzelObjekte where LagerObjektID=" + einleoid))
                    {
                        if (!rd.Read()) throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden aus dem Lagereinzelobjekt aufgetreten"));
                        ekp = rd.GetDecimal("fpEKP");
                    }
                }
                catch (Exception)
                {
                    throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden aus dem Lagereinzelobjekt aufgetreten"));
                }
                if (aktInventur.Fehlmengenbasis == WaWi.Artikel.Inventur.Fehlmengenbasis.GroessterEKP)
                {
                    // Strict comparison keeps the first of equal prices, e.g. 3, 5, 5 under
                    // GroessterEKP selects the first object with 5.
                    if (ekp > groessterEKP)
                    {
                        groessterEKP = ekp;
                        ausleoid = einleoid;
                    }
                }
                else if (aktInventur.Fehlmengenbasis == WaWi.Artikel.Inventur.Fehlmengenbasis.KleinsterEKP)
                {
                    if (ekp < kleinsterEkp)
                    {
                        kleinsterEkp = ekp;
                        ausleoid = einleoid;
                    }
                }
            }
            // Take-out uses the selected object; put-in ignores the selection and creates a new
            // object, and only that branch changes leoID.
            if (differenz > 0)
            {
                Artikel art = Artikel.Load(VariantenID);
                LagerPlatz lp = LagerManager.GetLagerPlatz(LagerplatzID);
                Lagerverwaltung.Auslagern_Inventur(art, lp, ausleoid, differenz, aktInventur.GetBewegungsObjekt(Bewegungsbereich.Inventur),
                    false);
            }
            else if (differenz < 0)
            {
                Artikel art = Artikel.Load(VariantenID);
                BasisArtikel basisArt = art.BasisArtikel;
                leoID = Lagerverwaltung.Ein_lagern(art,
                    LagerManager.GetLagerPlatz(LagerplatzID),
                    null,
                    WindowsControlLibrary.Belege.PositionsTyp.Inventur,
                    new EinkaufDaten((SollWert * basisArt.EKMenge) * basisArt.FaktorEkZuLagerZurBerechnung / basisArt.VKMenge, basisArt.EKFaktorID),
                    aktInventur.GetBewegungsObjekt(Bewegungsbereich.Inventur),
                    -differenz, null, Option.Normal, LEOTyp.Bestand);
            }
        }

        /// <summary>
        /// Prüft, ob es die Variante im Lager als Artikel gibt
        /// </summary>
        /// <returns></returns>
        private bool PruefeLagervariante()
        {
            try
            {
                // True when any LagerVariante exists for the variant of this stored position, on
                // any place; an unknown position ID gives false.
                const string sql = "select lv.LagerVarianteID as id from InventurVariante iv, LagerVariante lv where iv.InventurVarianteID=";
                using (
                    IDataReaderEx rd =
                        dbConn.getResultReaderEx(sql + InventurVarianteID + " and iv.VariantenID=" + VariantenID +
                                                 " and iv.VariantenID=lv.VariantenID"))
                {
                    if (!rd.Read())
                        return false;
                }
            }
            catch (Exception)
            {
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Lesen der Inventurvariante#{0} aufgetreten.", InventurVarianteID));
            }
            return true;
        }

        /// <summary>
        /// Zu einer Inventur die Varianten löschen
        /// </summary>
        /// <param name="user"></param>
        /// <param name="invID"></param>
        public static void AutoDelete(Benutzerverwaltung.User user, int invID)
        {
            // Removes every position of the inventory in a single transaction, rolling back and
            // rethrowing on failure.
            DB_Connection dbConn = user.Datenbankverbindung;
            try
            {
                dbConn.BeginTransaction();
                dbConn.nonquery("delete from Inventurvariante where InventurID=" + invID);
                dbConn.Commit();
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                throw ex;
            }
        }
        /// <summary>
        /// Inventurvariante ändern für Zählliste
        /// </summary>
        /// <param name="user"></param>
        /// <param name="InventurVarianteID"></param>
        /// <param name="zähllisteID"></param>
        public static void UpdateZähllistenID(Benutzerverwaltung.User user, int InventurVarianteID, int zähllisteID)
        {
            // Changes only the column in the database; objects already loaded keep their old
            // value.
            DB_Connection dbConn = user.Datenbankverbindung;
            try
            {
                dbConn.UpdateValues("inventurvariante"
                                    , "InventurVarianteID=" + InventurVarianteID
                                    , new Parameter("ZaehllisteID", zähllisteID));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #region "Properties"
        /// <summary>
        /// Read-only access to the linked storage single object ID; it changes only when a stock
        /// booking creates a new object.
        /// </summary>
        public Int32 LEOID
        {
            get { return leoID; }
        }
        
        public Int32 InventurID
        {
            get { return inventurID; }
        }
        public Int32 InventurVarianteID
        {
            get { return inventurVarianteID; }
        }
        public Int32 VariantenID
        {
            get { return variantenID; }
        }

        /// <summary>
        /// Save writes this value in both its update and insert paths.
        /// </summary>
        public Int32 ZähllisteID
        {
            get { return zähllisteID; }
            set { zähllisteID = value; modified = true; }
        }
        public Int32 LagerOrtID
        {
            get { return lagerOrtID; }
        }
        public Int32 LagerBereichID
        {
            get { return lagerBereichID; }
        }
        public Int32 LagerplatzNummer
        {
            get { return lagerPlatzNummer; }
            // Save's update path does not write LagerplatzNummer or LagerplatzID; they reach the
            // database only through Insert.
            set { lagerPlatzNummer = value; modified = true;  }
        }
        public Int32 LagerplatzID
        {
            get { return lagerPlatzID; }
            set { lagerPlatzID = value; modified = true;  }
        }

        /// <summary>
        /// Setting the target value does not mark the object modified.
        /// </summary>
        public Decimal SollWert
        {
            get { return sollWert; }
            internal set { sollWert = value; }
        }
        public Decimal IstWert
        {
            get { return istWert; }
            set { istWert = value; modified = true;  }
        }
        public Decimal SollMenge
        {
            get { return sollMenge; }
            set { sollMenge = value; modified = true;  }
        }
        public Decimal IstMenge
        {
            get { return istMenge; }
            set { istMenge = value; modified = true;}
        }

        public String Kommentar
        {
            get { return kommentar; }
            set { kommentar = value; modified = true;  }
        }

        /// <summary>
        /// These getters map null to an empty string, which keeps NULL out of the descriptive
        /// columns on insert.
        /// </summary>
        public String VarBezeichnung
        {
            get { return varBezeichnung ?? ""; }
        }
        public String LOBezeichnung
        {
            get { return lOBezeichnung ?? ""; }
        }
        public String Lagerbereich
        {
            get { return lagerbereich ?? ""; }
        }
        public String VariantenNummer
        {
            get { return variantenNummer ?? ""; }
        }
        public String Seriennummer
        {
            get { return seriennummer; }
            set { seriennummer = value; modified = true;}
        }
        public String Chargennummer
        {
            get { return chargennummer; }
            set { chargennummer = value; modified = true;}
        }
        public String Zeichnungsnummer
        {
            get { return zeichnungsnummer; }
            set { zeichnungsnummer = value; modified = true; }
        }

        /// <summary>
        /// True after any setter call until the next successful Insert.
        /// </summary>
        public bool Modified { get { return modified; } }
        #endregion
    }

}
