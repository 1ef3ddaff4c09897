/*
 * KalkEKP is a stored record under a KalkMengenStaffel parent, and its base class writes and reads
 * it through GetSaveFields and LoadFields, which must name the same Kalkekp columns. Before
 * writing, GetSaveFields brings the currency fields into line: a currency equal to the current
 * mandant's is stored as none, and then the foreign price copies EK with rate 1. The static
 * LoadKalkEKPfürFremdleistung works without an instance. It reads the first record linked to a
 * TechnologiePosition's KalkAGGrundlagen entry into a KalkEKPfremdleistung and finds its supplier
 * from the catalog article, then the discount, then the stored name.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Text;
using DatabaseLibrary;
using Fenvito.Dal.Schema;
using WaWi.Artikel.Rabatte;
using WindowsControlLibrary;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WaWi.Artikel.Lieferantenkatalog;
using WährungsModul;

namespace PPS.Planung.Technologien.Kalkulation.Datenklassen.KalkEinkaufspreisGrundlagen
{
    public class KalkEKP : WindowsControlLibrary.Base.ZephirDatenklasse
    {
        #region Fields

        int kalkMengenStaffelID;
        int kalkBGGundlagenID;
        int kalkMatGrundlagenID;
        int kalkFLGrundlagenID;
        int katalogartikelID;
        decimal ek;
        decimal ekInFremdwährung;
        /// <summary>
        /// Starts at 1 so that a new record with no foreign currency carries a neutral rate.
        /// </summary>
        decimal kurs = 1;
        decimal mMindestBestellwert;
        int fremdwährungID;
        string lieferantenBezeichnung = "";
        /// <summary>
        /// Delivery time defaults to zero in the unit that EinheitenTabelle returns for ID 13.
        /// </summary>
        WertEinheit lieferzeit = new WertEinheit(0.0m, EinheitenTabelle.GetEinheitByID(13));

        #endregion

        #region Properties

        public string Lieferantenbezeichnung
        {
            get { return lieferantenBezeichnung; }
            set { lieferantenBezeichnung = value; }
        }

        public decimal EK
        {
            get { return ek; }
            set { ek = value; }
        }

        public decimal EKinFremdwährung
        {
            get { return ekInFremdwährung; }
            set { ekInFremdwährung = value; }
        }

        public decimal Fremdwährungskurs
        {
            // A negative stored rate reads as 1, while zero and positive rates come back
            // unchanged; the setter stores any value, and GetSaveFields writes the raw field
            // rather than this getter's result.
            get 
            {
                if (kurs >= 0)
                    return kurs; 
                else
                    return 1;
            }
            set { kurs = value; }
        }
        public int FremdwährungID
        {
            get { return fremdwährungID; }
            set { fremdwährungID = value; }
        }
        public int KatalogartikelID
        {
            get { return katalogartikelID; }
            set { katalogartikelID = value; }
        }
        public int KalkFLGrundlagenID
        {
            get { return kalkFLGrundlagenID; }
            set { kalkFLGrundlagenID = value; }
        }
        public int KalkBGGundlagenID
        {
            get { return kalkBGGundlagenID; }
            set { kalkBGGundlagenID = value; }
        }
        public int KalkMatGrundlagenID
        {
            get { return kalkMatGrundlagenID; }
            set { kalkMatGrundlagenID = value; }
        }
        public int KalkMengenStaffelID
        {
            get { return kalkMengenStaffelID; }
            set { kalkMengenStaffelID = value; }
        }
        public WertEinheit Lieferzeit
        {
            get { return lieferzeit; }
            set { lieferzeit = value; }
        }
        public decimal MindestBestellwert
        {
            get { return mMindestBestellwert; }
            set { mMindestBestellwert = value; }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Creates an entry attached to its parent tier; the other two overloads also pass an ID,
        /// or an ID and an open reader, on to the base.
        /// </summary>
        public KalkEKP(KalkMengenStaffel parent)
            : base(parent)
        { }
        public KalkEKP(KalkMengenStaffel parent, int ID)
            : base(parent, ID)
        { }
        public KalkEKP(KalkMengenStaffel parent, int ID, IDataReaderEx rd)
            : base(parent, rd, ID)
        { }
        #endregion

        #region Abstracts

        /// <summary>
        /// Tells the base class which table to use and the name and grammatical gender it shows for
        /// this entity.
        /// </summary>
        protected override void CreateEntityParameter(WindowsControlLibrary.Base.Helper.EntityParams parms)
        {
            // Wer bin ich?
            parms.Tabelle = Fenvito.Dal.Schema.Tables.Kalkekp;
            parms.EntityBezeichnung = "Kalkulationseinkaufpreis";
            parms.EntityGeschlecht = Geschlecht.Männlich;
        }

        /// <summary>
        /// Builds the column/value pairs for saving. It changes fremdwährungID, ekInFremdwährung
        /// and kurs on the instance, so after a save the object holds the normalised currency
        /// state.
        /// </summary>
        protected override Parameter[] GetSaveFields()
        {
            var back = new List<Parameter>
            {
                new Parameter(Tables.Kalkekp.KalkMengenStaffelID.ColumnName, kalkMengenStaffelID),
                new Parameter(Tables.Kalkekp.KalkBGGundlagenID.ColumnName, DB_Connection.NullsafeInt(kalkBGGundlagenID)),
                new Parameter(Tables.Kalkekp.KalkMatGrundlagenID.ColumnName, DB_Connection.NullsafeInt(kalkMatGrundlagenID)),
                new Parameter(Tables.Kalkekp.KalkFLGrundlagenID.ColumnName, DB_Connection.NullsafeInt(kalkFLGrundlagenID)),
                new Parameter(Tables.Kalkekp.KatalogartikelID.ColumnName, DB_Connection.NullsafeInt(katalogartikelID)),
                new Parameter(Tables.Kalkekp.fpEK.ColumnName, ek),
                new Parameter(Tables.Kalkekp.aLieferant.ColumnName, lieferantenBezeichnung),
                new WertParameter("Lieferzeit", lieferzeit),
                new EinheitParameter("LieferzeitWE", lieferzeit)
            };
            // Example: the mandant's WährungID is 3 and fremdwährungID is 3, so fremdwährungID
            // becomes 0; an EK of 12.50 is then copied to ekInFremdwährung and kurs is set to 1.
            fremdwährungID = fremdwährungID == User.Current.Mandant.WährungID ? 0 :fremdwährungID;
            if (fremdwährungID == 0)
            {
                ekInFremdwährung = ek;
                kurs = 1;
            }
            // These three are added only after the normalisation above, so the stored foreign
            // price and rate always match the currency that is stored.
            back.Add(new Parameter("fpEKwaehr", ekInFremdwährung));
            back.Add(new Parameter("waehrungid", DB_Connection.NullsafeInt(fremdwährungID)));
            back.Add(new Parameter("fpkurs", kurs));
            back.Add(new Parameter(Fenvito.Dal.Schema.Tables.Kalkekp.fpMinBestellwert.ColumnName, mMindestBestellwert));
            return back.ToArray();
        }

        /// <summary>
        /// Reads the same columns that GetSaveFields writes. Lieferzeit is rebuilt from the
        /// "Lieferzeit" value written by WertParameter and the "LieferzeitWE" unit written by
        /// EinheitParameter.
        /// </summary>
        protected override void LoadFields(IDataReaderEx rd)
        {
            // Only the parent link is read without the nullsafe variant, which matches it being
            // written without NullsafeInt.
            kalkMengenStaffelID = rd.GetInt32(Tables.Kalkekp.KalkMengenStaffelID.ColumnName);
            kalkBGGundlagenID = rd.GetNullsafeInt(Tables.Kalkekp.KalkBGGundlagenID.ColumnName);
            kalkMatGrundlagenID = rd.GetNullsafeInt(Tables.Kalkekp.KalkMatGrundlagenID.ColumnName);
            kalkFLGrundlagenID = rd.GetNullsafeInt(Tables.Kalkekp.KalkFLGrundlagenID.ColumnName);
            katalogartikelID = rd.GetNullsafeInt(Tables.Kalkekp.KatalogartikelID.ColumnName);
            ek = rd.GetDecimal(Tables.Kalkekp.fpEK.ColumnName);
            lieferantenBezeichnung = rd.GetString(Tables.Kalkekp.aLieferant.ColumnName);
            lieferzeit = WindowsControlLibrary.Misc.WE.GetWertEinheit(rd, "Lieferzeit");
            ekInFremdwährung = rd.GetDecimal("fpEKwaehr");
            fremdwährungID = rd.GetNullsafeInt("waehrungid");
            kurs = rd.GetDecimal("fpkurs");
            mMindestBestellwert = rd.GetDecimal(Fenvito.Dal.Schema.Tables.Kalkekp.fpMinBestellwert.ColumnName);
        }

        /// <summary>
        /// Adds no checks of its own and only runs the base validation.
        /// </summary>
        protected override void ValidateBeforeSave()
        {
            base.ValidateBeforeSave();
        }
        #endregion

        #region Static
        /// <summary>
        /// Returns a KalkEKPfremdleistung for the position. If no linked Kalkekp row exists, the
        /// holder comes back with null references and zero amounts.
        /// </summary>
        public static KalkEKPfremdleistung LoadKalkEKPfürFremdleistung(PPS.Planung.Technologien.PositionenUndCollections.TechnologiePosition techPos)
        {
            // Fresh empty dictionaries are passed on each call, so no lookup state carries over
            // from one call to the next.
            var agID = KalkAGGrundlagen.GetKalkAGGrundlagenID(techPos, true, new Dictionary<int, int>(), new Dictionary<int, int>());

            var returnValue = new KalkEKPfremdleistung();

            // The LEFT JOIN keeps a Kalkekp row even when its KalkFLGrundlagen row has no matching
            // discount, and rabattID is then read as missing.
            var sql = new StringBuilder
            (
                "SELECT e.*,r.rabattID FROM kalkekp e " +
                "JOIN kalkFLGrundlagen f ON e.kalkFLGrundlagenID=f.kalkFLGrundlagenID " +
                "AND f.kalkaggrundlagenid=" + agID +
                " LEFT JOIN rabatte r ON f.rabattid=r.rabattid"
            );

            using (var rd = User.Current.Datenbankverbindung.getResultReaderEx(sql.ToString()))
            {

                // Only the first matching row is used; any further rows for the same
                // KalkAGGrundlagen ID are ignored.
                if (rd.Read())
                {
                    returnValue.Lieferzeit = WindowsControlLibrary.Misc.WE.GetWertEinheit(rd, "lieferzeit");
                    returnValue.EKPinRabattWährung = rd.GetDecimal("fpekwaehr");
                    returnValue.EKPinMandantWährung = rd.GetDecimal("fpek");
                    returnValue.Währung = WährungsModul.Währung.GetByIDnullSafe(rd.GetNullsafeInt("waehrungid"));

                    //Kataloagtikel laden und Lieferant setzen
                    int katalogartikelID = rd.GetNullsafeInt("katalogartikelid");
                    // The catalog article is loaded only when the ID is positive and a
                    // lieferantenartikelstamm row with that ID exists, and it is the first source
                    // for the supplier.
                    if (katalogartikelID > 0 && !LieferantenKatalogArtikelIsEmpty(katalogartikelID))
                    {
                        returnValue.Katalogartikel = new WaWi.Artikel.Lieferantenkatalog.Lieferantenkatalog(katalogartikelID);
                        returnValue.Lieferant = returnValue.Katalogartikel.Lieferant;
                    }


                    //Rabatt<=>Lieferant auslesen
                    int rabattID = rd.GetNullsafeInt("rabattID");
                    // The discount is loaded whenever one is linked, even if the catalog already
                    // gave a supplier. Its LieferantID is used only when no supplier is set yet
                    // and the ID is above 1.
                    if (rabattID > 0)
                    {
                        WaWi.Artikel.Rabatte.RabattCollection rabatte = WaWi.Artikel.Rabatte.RabattCollection.EinkaufArtikelAnhandVonRabattID(rabattID, techPos.ID);
                        if (rabatte.Rabatte.Length > 0)
                        {
                            // Only the first discount the collection returns is kept.
                            returnValue.Rabatt = rabatte.Rabatte[0];
                            if (returnValue.Lieferant == null && returnValue.Rabatt.LieferantID > 1)
                            {
                                returnValue.Lieferant = new WaWi.Geschäftspartner.Lieferant(returnValue.Rabatt.LieferantID);
                            }
                        }
                    }


                    // Last fallback: takes the first kunden row whose afirm1 equals the stored
                    // supplier name. The name is passed through DbTools.Escape first, and if no
                    // row matches, Lieferant stays null.
                    if (returnValue.Lieferant == null)
                    {
                        //Lieferant über name finden
                        using (IDataReaderEx rd2 = User.Current.Datenbankverbindung.getResultReaderEx("SELECT kundenid FROM kunden WHERE afirm1='" + DbTools.Escape(rd.GetNullsafeString("alieferant")) + "'"))
                        {
                            if (rd2.Read())
                            {
                                returnValue.Lieferant = new WaWi.Geschäftspartner.Lieferant(rd2.GetInt32("kundenid"));
                            }
                        }
                    }
                }

            }

            return returnValue;
        }

        /// <summary>
        /// "Empty" here means not found: the method returns true when no lieferantenartikelstamm
        /// row has this ID, and false as soon as one row is read.
        /// </summary>
        public static bool LieferantenKatalogArtikelIsEmpty(int LieferantenkatalogID)
        {
            var sql = new StringBuilder
            (
                "SELECT * FROM lieferantenartikelstamm WHERE LieferantenArtikelstammID=" + LieferantenkatalogID
            );
            using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(sql.ToString()))
            {
                if (!rd.Read())
                {
                    return true;
                }
            }
            return false;
        }

        #endregion
    }

    /// <summary>
    /// A plain holder of public fields that LoadKalkEKPfürFremdleistung fills. Any field its
    /// lookups do not reach keeps its default value.
    /// </summary>
    public class KalkEKPfremdleistung
    {
        public WaWi.Artikel.Rabatte.Rabatt Rabatt; //Welcher rabatt wird für eine sonderleistung genutzt?

        /// <summary>
        /// Lieferzeit
        /// </summary>
        public WertEinheit Lieferzeit;
        /// <summary>
        /// EK Fremdleistung im Rabattwährung
        /// </summary>
        public decimal EKPinRabattWährung;
        /// <summary>
        /// Filled from the fpek column, while EKPinRabattWährung comes from fpekwaehr.
        /// </summary>
        public decimal EKPinMandantWährung; 
        /// <summary>
        /// Filled by Währung.GetByIDnullSafe from the stored waehrungid.
        /// </summary>
        public Währung Währung; //Welche Fremdwährung nutzt der EKP?
        public WaWi.Artikel.Lieferantenkatalog.Lieferantenkatalog Katalogartikel; //welcher Katalogartikel genutzt wird
        /// <summary>
        /// Filled from the catalog article, the discount or the name lookup, in that order.
        /// </summary>
        public WaWi.Geschäftspartner.Lieferant Lieferant;
    }
}
