/*
 * Checks and derives state for purchase and sales documents by querying how their positions are
 * linked. Follow-up positions in einkaufartikelpositionen point through
 * BestellungArtikelPositionenID to positions of a main document in bestellungartikelpositionen,
 * and most queries here follow that link in one direction or the other. KomplettPrüfung turns the
 * linked quantities into the flags goods received, invoice received and process completed, and
 * saves them. MaxÜberführungsMenge finds the document chain for a transfer with Überführungskette,
 * then limits the quantity by each step of that chain. The static tolerance set by
 * SetKonsistenzprüfungstoleranz is read by WertÜberprüfen, so it must be set first for a
 * non-default tolerance.
 */
namespace WaWi.Belege.Base
{
    using CrystalDecisions.CrystalReports.Engine;
    using DatabaseLibrary;
    using DatabaseLibrary.Base;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Windows.Forms;
    using WaWi.Artikel.Lagerverwaltung.Lagerhistory;
    using WaWi.Belege.Interfaces;
    using WaWi.Belege.WaWiEinrichtung;
    using WindowsControlLibrary;
    using WindowsControlLibrary.Belege;
    using WindowsControlLibrary.Benutzerverwaltung;
    using WindowsControlLibrary.Globalization;
    using WindowsControlLibrary.Interfaces;
    using WindowsControlLibrary.Misc;
    using WindowsControlLibrary.SpecialControls;
    using WindowsControlLibrary.SpecialControls.Einheiten;

    public abstract partial class BelegBase : BelegExt, IBeleg, IDatensatzExt, IDatensatz, IDatabaseRow, ILockableDatensatz2, ILockableDatensatz, ILagerbewegung, IDisposable
    {
        /// <summary>
        /// Follows each position of this follow-up document to its order position and returns the
        /// distinct BestellungIDs found there, which are the BelegIDs of the main documents it was
        /// derived from.
        /// </summary>
        public System.Collections.Generic.List<int> HauptbelegIDs() {
            return dbConn.getSingleColumn_Int32(
                "SELECT DISTINCT "+
                    "ebHB.BelegID "+
                "FROM "+
                    "einkaufbeleg ebFB "+
                "JOIN "+
                    "einkaufartikelpositionen eap "+
                        "ON eap.BelegID=ebFB.BelegID "+
                "JOIN "+
                    "bestellungartikelpositionen bap "+
                        "ON eap.BestellungArtikelPositionenID=bap.BestellungArtikelPositionenID "+
                "JOIN "+
                    "einkaufbeleg ebHB "+
                        "ON bap.BestellungID=ebHB.BelegID" +
                $" WHERE ebFB.BelegID={this.belegID}");
        }

        /// <summary>
        /// Works in the opposite direction to HauptbelegIDs: this document is treated as the main
        /// document, and the query returns the follow-up documents whose positions came from its
        /// positions. Only type keys 1, 2 and 3 with an exit date no later than MaxTimestamp are
        /// included, and each row has BelegID, type key and exit date.
        /// </summary>
        public ZephirDataTable HauptbelegIDs2(DateTime MaxTimestamp) {
            return new ZephirDataTable(this.dbConn,
                "SELECT DISTINCT "+
                    "eap.BelegID,"+
                    "eb.eTypSchluessel,"+
                    "eb.dateAusgang "+
                "FROM "+
                    "bestellungartikelpositionen bap "+
                "JOIN "+
                    "einkaufartikelpositionen eap "+
                        "ON bap.BestellungArtikelPositionenID=eap.BestellungArtikelPositionenID "+
                "JOIN "+
                    "einkaufbeleg eb "+
                        "ON eap.BelegID=eb.BelegID "+
                "WHERE "+
                    "bap.BestellungID=" + this.belegID + " " +
                    "AND eb.eTypSchluessel IN (1,2,3) " +
                    "AND eb.dateAusgang<=" + DbTools.ValueToDBValue(MaxTimestamp));
        }

        /// <summary>
        /// Builds per-tax-key totals over the ABR documents of a purchase invoice with type key
        /// Standard or Stapel. Each dictionary value is an array of rate, summed tax amount and
        /// summed total. It returns null for any other document, when no main document is found, or
        /// when ABR_Belege returns nothing.
        /// </summary>
        public static SortedDictionary< int,decimal[]> ABR_Collector(IBeleg Beleg, ZephirDate StichDatum)
        {
            if (Beleg.BelegTyp == BelegTyp.EK_Rechnung && (Beleg.TypSchlüssel == TypSchlüssel.Standard || Beleg.TypSchlüssel == TypSchlüssel.Stapel))
            {
                int [] idarray=Belegdruck.GetHautbelegIDs(Beleg);
                if ((idarray != null) && (idarray.Length != 0))
                {
                    ZephirDate WithStichDatum=null;
                    // Only batch invoices limit the ABR documents by the cut-off date; standard
                    // invoices pass null.
                    if (Beleg.TypSchlüssel == TypSchlüssel.Stapel)
                    {
                        WithStichDatum=StichDatum;
                    }
                    // Only the first main document ID is used, even when the invoice has several.
                    System.Collections.Generic.List<System.Collections.DictionaryEntry> lst = Belegdruck.ABR_Belege(Beleg, idarray [0], WithStichDatum);
                    if (lst.Count > 0)
                    {
                        System.Collections.Generic.SortedDictionary< int,decimal[]> firstSummen=new  System.Collections.Generic.SortedDictionary< int,decimal[]>();
                        foreach (System.Collections.DictionaryEntry de in lst)
                        {
                            decimal gesamtwert_neu = 0.0M;
                            decimal steuerbetrag_neu = 0.0M;
                            // The invoice itself is skipped so that its own amounts are not added
                            // to the sums.
                            if (((int) de.Key) != Beleg.ID)
                            {
                                IBeleg abr_beleg = new Beleg_aus_DB((int)de.Key, false);
                                // A document holds up to three tax key slots; empty slots are
                                // skipped.
                                for (int i = 0; i < 3; i++)
                                {
                                    if (abr_beleg.Steuerschlüssel[i] != null)
                                    {
                                        steuerbetrag_neu += abr_beleg.SteuerschlüsselSteuerBetrag[i];
                                        gesamtwert_neu += abr_beleg.SteuerschlüsselGesamtWert[i];
                                        int key=abr_beleg.Steuerschlüssel[i].ID;
                                        decimal[] Tupel;
                                        // Entries for the same tax key from different ABR
                                        // documents are merged. For example, two documents with
                                        // key 7 at rate 19, tax 19 and 38 and totals 119 and 238
                                        // give entry 7 = [19, 57, 357].
                                        bool exists = firstSummen.TryGetValue(key, out Tupel);
                                        if (exists)
                                        {
                                            Tupel[1]+=abr_beleg.SteuerschlüsselSteuerBetrag[i];
                                            Tupel[2]+=abr_beleg.SteuerschlüsselGesamtWert[i];
                                        }
                                        else
                                        {
                                            firstSummen.Add(key,new decimal[] {abr_beleg.Steuerschlüssel[i].Steuersatz,abr_beleg.SteuerschlüsselSteuerBetrag[i],abr_beleg.SteuerschlüsselGesamtWert[i]});
                                        }
                                    }
                                }
                                // The three slots of each ABR document must add up exactly to its
                                // own total and tax amount; any decimal difference aborts the
                                // whole collection.
                                if (((abr_beleg.Gesamtwert != gesamtwert_neu) || (abr_beleg.SteuerBetrag != steuerbetrag_neu)))
                                {
                                    throw new ApplicationException("ABR-Werte abweichend!");
                                }
                            }
                        }
                        // This can be an empty dictionary when every returned entry is the invoice
                        // itself.
                        return firstSummen;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Sums the weight of all article positions in the given unit, or in the setup's weight
        /// unit when Einheit is null.
        /// </summary>
        public static WertEinheit BerechneGesamtGewicht(IBeleg Beleg, Einheit Einheit)
        {
            Einheit ziel_einheit = EinheitenTabelle.GetEinheitByID((Einheit != null) ? Einheit.ID : Beleg.Wawieinrichtung.GewichtseinheitID);
            // Gesamtgewicht is only used to get a WertEinheit that can be converted to the target
            // unit. Its value is set to zero next, so it does not count toward the sum.
            WertEinheit summe_gewicht = new WertEinheit(Beleg.Gesamtgewicht);
            summe_gewicht = summe_gewicht.Convert(ziel_einheit);
            summe_gewicht.Wert = 0M;

            foreach (IArtikelPosition iter_pos in Beleg.ArtikelPositionen) {
                if ((iter_pos.Gewicht != null) &&
                     (iter_pos.Gewicht.Wert != 0)) {
                    WertEinheit gewicht_pos = iter_pos.Gewicht;

                    // A position's weight is converted only when its unit differs from the target
                    // unit.
                    if (iter_pos.Gewicht.AktEinheit.ID != summe_gewicht.AktEinheit.ID) {
                        gewicht_pos = iter_pos.Gewicht.Convert(summe_gewicht.AktEinheit);
                    }

                    // The weight is per unit of quantity. For example, quantity 3 at 500 g with
                    // target unit kg converts to 0.5 kg and adds 1.5 kg.
                    summe_gewicht += iter_pos.Menge*gewicht_pos;
                }
                else {        
                    // Positions without their own weight get a weight from their bill of
                    // materials, or otherwise one computed by Belege.PositionsGewichtBerechnen,
                    // for the position quantity.
                    if (iter_pos.PositionsTyp==PositionsTyp.Stückliste) {
                        summe_gewicht+=iter_pos.BerechneStücklistenGewicht(iter_pos.Stückliste,iter_pos.Menge);
                    }
                    else {
                        WertEinheit GewichtsEinheit = Belege.PositionsGewichtBerechnen(iter_pos, Beleg, iter_pos.Menge);
                        WertEinheit neu=GewichtsEinheit.Convert(ziel_einheit);
                        summe_gewicht+=neu;
                    }
                }
            }
            return summe_gewicht;
        }
        /// <summary>
        /// Looks for proforma invoices, purchase or sales, that share order positions with this
        /// document. It returns true when at least one is found. IstBezahlt is true only if every
        /// one found is paid, and GezahlterBetrag is the sum of their paid amounts. Proforma
        /// documents are rejected with an exception.
        /// </summary>
        public static bool Finde_Proformarechnungen(IBeleg Beleg,out bool IstBezahlt,out decimal GezahlterBetrag)
        {
            if(BelegTypen.IsProformarechnung(Beleg.BelegTyp))
            {
                throw new System.InvalidOperationException(Sprachtools.Translate("Diese Methode ist nur für Folgebelege gültig, "+
                                                                                 "die selbst keine Proformarechnungen sind."));
            }
            string i_SQL;
            // For a main document the match starts from its order positions by BestellungID. For a
            // follow-up document it starts from its own purchase positions by BelegID. GROUP BY
            // gives one row per proforma invoice.
            if(BelegTypen.IsHauptbeleg(Beleg.BelegTyp))
            {
                i_SQL="SELECT "+
                        "pr.fpBezahlt,"+
                        "pr.BelegID AS ID,"+
                        "pr.bBezahlt "+
                        "FROM "+
                        "bestellungartikelpositionen rpos,"+
                        "einkaufartikelpositionen prpos,"+
                        "einkaufbeleg pr "+
                        "WHERE "+
                        "rpos.BestellungID=? AND "+
                        "rpos.BestellungArtikelPositionenID=prpos.BestellungArtikelPositionenID AND "+
                        "(pr.BelegTyp=? OR pr.BelegTyp=?) AND "+
                        "prpos.BelegID=pr.BelegID "+
                        "GROUP by pr.BelegID";
            }
            else
            {
                i_SQL="SELECT "+
                            "pr.fpBezahlt,"+
                            "pr.BelegID AS ID,"+
                            "pr.bBezahlt "+
                        "FROM "+
                            "einkaufartikelpositionen rpos,"+
                            "einkaufartikelpositionen prpos,"+
                            "einkaufbeleg pr "+
                        "WHERE "+
                            "rpos.BelegID=? AND "+
                            "rpos.BestellungArtikelPositionenID=prpos.BestellungArtikelPositionenID AND "+
                            "(pr.BelegTyp=? OR pr.BelegTyp=?) AND "+
                            "prpos.BelegID=pr.BelegID "+
                        "GROUP by pr.BelegID";
            }
            // The three parameters fill the three placeholders in order: document ID, then the two
            // proforma types.
            using(IDataReaderEx reader=User.Current.Datenbankverbindung.getResultReaderEx(i_SQL,new Parameter("BelegID",Beleg.ID),new Parameter("BelegTyp",BelegTyp.EK_Proformarechnung),new Parameter("BelegTyp",BelegTyp.VK_Proformarechnung)))
            {
                // The first row sets the starting values and each later row can only clear the
                // paid flag and add its amount. For example, rows (100, paid) and (50, unpaid)
                // give IstBezahlt false and 150.
                if(reader.Read())
                {
                    IstBezahlt=reader.GetBoolean("bBezahlt");
                    GezahlterBetrag=reader.GetNullsafeDecimal("fpBezahlt");
                    while(reader.Read())
                    {
                        if(!reader.GetBoolean("bBezahlt"))
                        {
                            IstBezahlt=false;
                        }
                        GezahlterBetrag+=reader.GetNullsafeDecimal("fpBezahlt");
                    }
                    return true;
                }
                else
                {
                    // When no proforma invoice is found, both outputs are reset and false is
                    // returned.
                    IstBezahlt=false;
                    GezahlterBetrag=0;
                    return false;
                }
            }
        }
        /// <summary>
        /// Reads the stored type of a document by ID and returns BelegTyp.Null when no row holds
        /// it.
        /// </summary>
        public static BelegTyp GetBelegTyp(DB_Connection DBConn, int BelegID) {
            object scalar = DBConn.getScalar("SELECT BelegTyp FROM einkaufbeleg WHERE BelegID=" +BelegID.ToString(), new Parameter[0]);
            if (scalar != null) {
                return (BelegTyp)Convert.ToInt32(scalar);
            }
            return BelegTyp.Null;
        }

        /// <summary>
        /// Collects translated messages for positions that are tied to production orders. A
        /// position can be tied through its FeAuftragBelegZuordnung IDs, or through a Fremdleistung
        /// ID, where 0 means none.
        /// </summary>
        public static List<string> GetPPSconstraints(IList<IArtikelPosition> PosList) {
            List<string> meldungen = new List<string>();
           
            try {
                foreach(IArtikelPosition artPos in PosList) {
                    int[] ids = artPos.ConstraintFeAuftragBelegZuordnungIDs();
                    if(ids != null)
                        foreach(int feazid in ids) {
                            LightweightFertigungsauftrag aufrag = LightweightFertigungsauftrag.GetByFeAuftragBelegZuordnung(feazid);
                            // Production orders that cannot be resolved from an assignment ID
                            // produce no message.
                            if(aufrag != null)
                                meldungen.Add(Sprachtools.Translate("Position {0} ist Fertigungsauftrag {1} zugeordnet.", artPos.BelegPositionsNummer, aufrag.VolleNummer));
                        }

                    int feflid = artPos.ConstraintFremdleistungID();
                    if(feflid != 0) {
                        LightweightFertigungsauftrag aufrag = LightweightFertigungsauftrag.GetByFremdleistung(feflid);
                        if(aufrag != null)
                            if(artPos != null)
                                meldungen.Add(Sprachtools.Translate("Position {0} ist einer Fremdleistung in Fertigungsauftrag {1} zugeordnet.", artPos.BelegPositionsNummer, aufrag.VolleNummer));
                            else
                                meldungen.Add(Sprachtools.Translate("Eine Textposition ist einer Fremdleistung in Fertigungsauftrag {0} zugeordnet.", aufrag.VolleNummer));
                    }
                }
            }
            catch {
            }
            return meldungen;

        }

        /// <summary>
        /// Recomputes the status flags of each main document listed in HauptBelege, loading each
        /// one through this document's controller.
        /// </summary>
        public void HauptBelege_KomplettPrüfung()
        {
            BelegController controller = this.belegController;
            foreach (int num2 in this.HauptBelege.BelegIDs) {
                KomplettPrüfung(controller.Lade_Beleg(num2));
            }
        }


        /// <summary>
        /// True only for a purchase invoice whose type key is Abschlagrechnung.
        /// </summary>
        public static bool IsAbschlagsrechnung(IBeleg Beleg) {
            if (Beleg.BelegTyp == BelegTyp.EK_Rechnung) {
                return (Beleg.TypSchlüssel == TypSchlüssel.Abschlagrechnung);
            }
            return false;
        }


        /// <summary>
        /// Recomputes RechnungErhalten, VorgangAbgeschlossen and WareErhalten from position
        /// quantities in the database. WareErhalten is stored as i_int AND i_hnbx. Storno, invoice,
        /// credit note, Lohnzettel and Produktionsscheine documents skip the queries and keep all
        /// flags true.
        /// </summary>
        public static void KomplettPrüfung(BelegBase Beleg)
        {
            if (Beleg == null) {
                throw new ArgumentNullException();
            }
            // Every flag starts true and a query can only clear it. For the excluded types all
            // four stay true.
            bool i_int=true;
            bool i_hnbx=true;
            bool i_vorgang=true;
            bool i_rechnung=true;
            BelegTyp bt=Beleg.belegTyp;
            if( (!BelegTypen.IsStornobeleg(bt)) && 
                (!BelegTypen.IsRechnungsbeleg(bt)) && 
                (!BelegTypen.IsGutschriftbeleg(bt)) && 
                (bt!=BelegTyp.Lohnzettel) && 
                (bt!=BelegTyp.Produktionsscheine)) {
                DB_Connection i_priv_Conn = User.Current.Datenbankverbindung;
                int myID=Beleg.ID;
                int i_positionszähler=0;
                int i_notInRechnung=0;
                // A main document is checked on its own order positions. Any position whose
                // called-off quantity or invoiced quantity differs from its quantity clears i_int
                // or i_rechnung respectively.
                if(BelegTypen.IsHauptbeleg(bt)) {
                    using(IDataReaderEx reader=i_priv_Conn.getResultReaderEx("SELECT COUNT(*) AS Cnt,"+
                                                                            "IFNULL(SUM(IF(fpAbgerufeneMenge<>fpMenge,1,0)),0) AS NichtKomplett,"+
                                                                            "IFNULL(SUM(IF(fpInRechnung<>fpMenge,1,0)),0) AS NichtInRechnung "+
                                                                            "FROM bestellungartikelpositionen "+
                                                                            "WHERE BestellungID="+myID.ToString()))
                    {
                        if(reader.Read())
                        {
                            // This count is what later tells whether a main document has any
                            // positions at all.
                            i_positionszähler=reader.GetNullsafeInt("Cnt");
                            if(reader.GetInt32("NichtKomplett")>0)
                            {
                                i_int=false;
                            }
                            if(reader.GetInt32("NichtInRechnung")>0)
                            {
                                i_rechnung=false;
                            }
                        }
                    }
                }
                else
                {
                    string lagerprüfung;
                    // Base query: counts this document's positions, joined to their order
                    // positions, whose called-off quantity differs from their quantity. Later
                    // branches append more conditions to this string.
                    lagerprüfung="SELECT "+
                                    "COUNT(*) "+
                                "FROM "+
                                    "einkaufartikelpositionen eap "+
                                "JOIN "+
                                    "bestellungartikelpositionen bap "+
                                        "ON eap.BestellungArtikelPositionenID=bap.BestellungArtikelPositionenID "+
                                "WHERE "+
                                    "eap.fpAbgerufeneMenge<>eap.fpMenge "+
                                "AND "+
                                    "eap.BelegID="+myID;
                    // For sales orders one query decides both goods flags, so i_hnbx copies i_int.
                    if((bt == BelegTyp.VK_Auftrag) || (bt == BelegTyp.VK_Bestellung))
                    {
                        if(Convert.ToInt32(i_priv_Conn.getScalar(lagerprüfung))!=0)
                        {
                            i_int=false;
                        };
                        i_hnbx=i_int;
                    }
                    else
                    {
                        // Opens a parenthesis around a bitwise test of the order position's
                        // LagerbelegeErzeugen flags, closed later by "=0)" or "<>0)". With flag
                        // value N, the first query appends "AND (bap.LagerbelegeErzeugen&N=0)" and
                        // checks positions without stock booking, which sets i_int. The second
                        // appends "<>0)" and checks positions with stock booking, which sets
                        // i_hnbx.
                        string lagerprüfungunten=" AND (bap.LagerbelegeErzeugen&"+((int)GenErzeugenFlags.BestandBuchen).ToString();
                        string andpostype;
                        // For the first query, purchase return notes leave out Abschluß positions,
                        // and proforma invoices leave out Versandkosten positions and return
                        // positions.
                        if (bt == BelegTyp.EK_Rücklieferschein) {
                            andpostype=" AND bap.ePositionsTyp<>"+((int)PositionsTyp.Abschluß).ToString();
                        }
                        else if (bt == BelegTyp.Proformarechnung) {
                            andpostype=" AND bap.ePositionsTyp<>"+((int)PositionsTyp.Versandkosten).ToString();
                        } else {
                            andpostype="";
                        }
                        string andretoure=((bt==BelegTyp.Proformarechnung)?" AND eap.bRetourePos<>1":"");
                        if(Convert.ToInt32(i_priv_Conn.getScalar(lagerprüfung+lagerprüfungunten+"=0)"+andpostype+andretoure))!=0)
                        {
                            i_int=false;
                        }
                        // The second query has its own exclusions: sales invoices leave out
                        // Abschluß positions, proforma invoices leave out Versandkosten positions,
                        // and return positions are not filtered.
                        if(bt==BelegTyp.VK_Rechnung)
                        {
                            andpostype=" AND bap.ePositionsTyp<>"+((int)PositionsTyp.Abschluß).ToString();
                        }
                        else if(bt==BelegTyp.Proformarechnung)
                        {
                            andpostype=" AND bap.ePositionsTyp<>"+((int)PositionsTyp.Versandkosten).ToString();
                        }
                        else
                        {
                            andpostype="";
                        }
                        if(Convert.ToInt32(i_priv_Conn.getScalar(lagerprüfung+lagerprüfungunten+"<>0)"+andpostype))!=0)
                        {
                            i_hnbx=false;
                        }
                    }
                    // For a follow-up document, i_notInRechnung receives the total number of its
                    // positions. i_rechnung is cleared if any of them has an invoiced quantity
                    // different from its quantity.
                    using(IDataReaderEx reader=i_priv_Conn.getResultReaderEx("SELECT "+
                                                                              "COUNT(*) AS Cnt,"+
                                                                              "IFNULL(SUM(IF(e.fpMenge<>e.fpInRechnung,1,0)),0) AS NichtKomplett "+
                                                                              "FROM "+
                                                                                "einkaufartikelpositionen e "+
                                                                              "WHERE "+
                                                                                "e.BelegID="+myID.ToString()))
                    {
                        if(reader.Read())
                        {
                            i_notInRechnung=reader.GetInt32("Cnt");
                            if(reader.GetInt32("NichtKomplett")>0)
                            {
                                i_rechnung=false;
                            }
                        }
                    }
                    bool check=(   (Beleg.BelegTyp==BelegTyp.EK_Rücklieferschein)     || 
                                   (Beleg.BelegTyp==BelegTyp.Proformarechnung)        || 
                                   (Beleg.BelegTyp==BelegTyp.EK_Rechnung)             || 
                                   (Beleg.BelegTyp==BelegTyp.VK_Rechnung)             || 
                                   (Beleg.BelegTyp==BelegTyp.Haftungsbescheinigung));

                    // For these invoice-like types the check is repeated against the linked order
                    // positions. The position count is then replaced by the number of positions
                    // that have such a link.
                    if((!i_rechnung) && check) {

                        using(IDataReaderEx reader=i_priv_Conn.getResultReaderEx("SELECT "+
                                                                                  "COUNT(*) AS Cnt,"+
                                                                                  "IFNULL(SUM(IF(b.fpMenge<>b.fpInRechnung,1,0)),0) AS NichtKomplett "+
                                                                                  "FROM "+
                                                                                    "einkaufartikelpositionen e "+
                                                                                  "JOIN "+
                                                                                    "bestellungartikelpositionen b "+
                                                                                        "ON b.BestellungartikelpositionenID=e.BestellungartikelpositionenID "+
                                                                                  "WHERE "+
                                                                                    "e.BelegID="+myID.ToString()))
                        {
                            if(reader.Read())
                            {
                                i_notInRechnung=reader.GetInt32("Cnt");
                                if(reader.GetInt32("NichtKomplett")>0)
                                {
                                    i_rechnung=false;
                                }
                            }
                        }
                    }
                }
                // Counts return positions from the start of the list and stops at the first
                // non-return position, so i_keineRetoure ends as 0 or 1. For example, R, R, N, R
                // gives 2 and 1.
                int i_retoure=0;
                int i_keineRetoure=0;
                foreach (IArtikelPosition i_iter_positionen in Beleg.ArtikelPositionen)
                {
                    if(i_iter_positionen.IstRetourePos)
                    {
                        i_retoure++;
                    }
                    else
                    {
                        i_keineRetoure++;
                        break;
                    }
                }
                // A main document fills only i_positionszähler and a follow-up document fills only
                // i_notInRechnung. When both are zero no positions were found, and the process
                // counts as not completed.
                if ((i_positionszähler == 0) && (i_notInRechnung == 0))
                {
                    i_vorgang = false;
                }
                else if ((bt == BelegTyp.Lohnzettel) || (((i_int && (bt == BelegTyp.Proformarechnung)) && (i_keineRetoure == 0)) && (i_retoure > 0)))
                {
                    // A proforma invoice made only of return positions, with i_int still true,
                    // counts as completed without further checks.
                    i_vorgang = true;
                }
                else
                {
                    // In every other case the type-specific rule in Belege.VorgangIsAbgeschlossen
                    // combines the three flags.
                    i_vorgang = Belege.VorgangIsAbgeschlossen(bt, i_int, i_rechnung, i_hnbx);
                }
            }
            // The document is saved only when at least one stored flag differs from the recomputed
            // value.
            if((Beleg.RechnungErhalten!=i_rechnung)||(Beleg.VorgangAbgeschlossen!=i_vorgang)||(Beleg.WareErhalten!=(i_int & i_hnbx)))
            {
                bool ed;
                ed=false;
                if(!Beleg.Editiermodus)
                {
                    // Edit mode is entered only when the document is not already in it, and ed
                    // records this so that only that edit mode is left afterwards.
                    Beleg.SetTempEditiermodus(Beleg,true);
                    ed=true;
                }
                Beleg.RechnungErhalten=i_rechnung;
                Beleg.VorgangAbgeschlossen=i_vorgang;
                Beleg.WareErhalten=(i_int & i_hnbx);
                // Only the status flags are saved, not the rest of the document.
                Beleg.QuickSave(QuickSaveEnumBeleg.StatusFlags);
                if(ed) {
                    Beleg.LeaveEditmode(false, Beleg);
                }
            }
        }


        /// <summary>
        /// Maximum quantity for a partial invoice, by source type. From a purchase order it is the
        /// main-document quantity minus the larger of invoiced and already partially invoiced; for
        /// example 10, 3 and 5 give 5. From a raw order the toolkit decides. Between two partial
        /// invoices it is the quantity not yet invoiced. Any other combination gives 0.
        /// </summary>
        public static decimal MaxAbschlagsMenge(BelegTyp QuellBelegTyp, TypSchlüssel QbTypSchlüssel, BelegTyp ZielBelegTyp, TypSchlüssel ZbTypSchlüssel, IArtikelPosition Pos, bool WarnungenAnzeigen)
        {
            if (QuellBelegTyp == BelegTyp.EK_Bestellung)
            {
                return (Pos.PosMengeImHB - Math.Max(Pos.InRechnung, Pos.AbschlagsMenge));
            }
            if (QuellBelegTyp == BelegTyp.EK_Rohauftrag)
            {
                return PositionsToolkit.MaxÜberführungsMenge(Pos, ZielBelegTyp, ZbTypSchlüssel, false);
            }
            if (((QuellBelegTyp == BelegTyp.EK_Rechnung) && (QbTypSchlüssel == TypSchlüssel.Abschlagrechnung)) && ((ZielBelegTyp == BelegTyp.EK_Rechnung) && (ZbTypSchlüssel == TypSchlüssel.Abschlagrechnung)))
            {
                return (Pos.Menge - Pos.InRechnung);
            }
            return 0M;
        }
        /// <summary>
        /// Open quantity of a position: MaxMenge minus the invoiced quantity for invoice documents,
        /// otherwise minus the called-off quantity.
        /// </summary>
        public decimal MaxRückführungsmenge(IArtikelPosition Pos)
        {
            return (Pos.MaxMenge - (BelegTypen.IsRechnungsbeleg(this.belegTyp) ? Pos.InRechnung : Pos.AbgerufeneMenge));
        }

        /// <summary>
        /// Berechnet die maximal mögliche Überführungsmenge einer Position. Diese Methode berücksichtigt alle vorhandenen
        /// Belege in der Kette von Quellbeleg bis zum Zielbeleg, um die minimale Überführungsmenge zu ermitteln.
        /// </summary>
        /// <param name="QuellBeleg">Beleg-Typ des Positionen</param>
        /// <param name="ZielBeleg">Beleg-Typ der Positionen</param>
        /// <param name="ZB_TypSchlüssel">TypSchlüssel des "Zielbeldes"</param>
        public static decimal MaxÜberführungsMenge(BelegTyp QuellBeleg,BelegTyp ZielBeleg,TypSchlüssel ZB_TypSchlüssel,IArtikelPosition Pos, bool WarnungenAnzeigen) {
            // erste direkte Ermittlung der MaxÜberführungsMenge
            decimal i_MaxÜberführungsMenge=PositionsToolkit.MaxÜberführungsMenge(Pos, QuellBeleg, ZB_TypSchlüssel, false);

            // ist das Ziel ein Retoureauftrag; die maximale Übergabemenge ist die noch nicht retournierte Menge
            if(BelegTypen.IstRetoureauftrag(ZielBeleg)) {
                // This replaces the direct value rather than reducing it; the chain below can
                // still lower it.
                i_MaxÜberführungsMenge=Pos.Menge-Pos.RetoureMenge;
            }
            // ist das Ziel ein Rückbuchungslieferschein; die maximale Übergabemenge ist die noch nicht retournierte Menge
            if(BelegTyp.EK_Rücklieferschein==ZielBeleg) {
                i_MaxÜberführungsMenge=Pos.Menge-Pos.RetoureMenge;
            }

            // nun für alle beteiligten Belege die Übernahmemenge ermitteln;
            // durch die im nächsten Schritt stattfindere Minimumsberechnung
            // wird garantiert, dass nie mehr in einen Beleg zu viel übernommen wird
            bool hb_überführung=BelegTypen.IsHauptbeleg(Pos.Beleg.BelegTyp);
            // Each document type in the chain clamps the running value between 0 and that step's
            // own maximum, so the smallest step wins. For example, a start of 8 with step maxima 5
            // and 6 gives clamp(8,0,5) = 5, then clamp(5,0,6) = 5.
            foreach(BelegTyp iter_Überführung in Überführungskette(Pos.Beleg,ZielBeleg)) {
                i_MaxÜberführungsMenge=FMath.Clamp(i_MaxÜberführungsMenge,0,MaxÜberführungsmenge(iter_Überführung,Pos,WarnungenAnzeigen,hb_überführung, ZB_TypSchlüssel));
            }
            return i_MaxÜberführungsMenge;
        }

        /// <summary>
        /// Maximum transfer quantity for a single step of the chain. Purchase orders, and raw
        /// orders without a Rüstschein, use the open quantity capped by the deliverable total. All
        /// other types are left to PositionsToolkit.
        /// </summary>
        public static decimal MaxÜberführungsmenge(BelegTyp Typ, IArtikelPosition Pos, bool WarnungenAnzeigen, bool Hautpbelegübergabe, TypSchlüssel ZB_TypSchlüssel = TypSchlüssel.Standard)
        {
            if ((Typ == BelegTyp.EK_Bestellung) || ((Typ == BelegTyp.EK_Rohauftrag) && !Pos.RüstscheinErzeugen))
            {
                decimal MaxMenge = Pos.Menge - Pos.AbgerufeneMenge;
                decimal i1=Pos.GetMaxLieferMenge(LieferbarkeitsTyp.Total, WarnungenAnzeigen, true);
                // The deliverable amount is compared by magnitude. With quantity 10 and 4 called
                // off the open quantity is 6: a deliverable 8 returns 6, and a deliverable 3
                // returns 3.
                if (System.Math.Abs(i1)> MaxMenge)
                {
                    return MaxMenge;
                }
                return i1;
            }
            return PositionsToolkit.MaxÜberführungsMenge(Pos, Typ, ZB_TypSchlüssel, Hautpbelegübergabe);
        }
        /// <summary>
        /// Returns true at the first article position that requests a storage document and is
        /// neither Abschluß nor Versandkosten. Non-article positions are ignored, and a document
        /// with no positions gives false.
        /// </summary>
        public static bool Prüfe_ob_EinlagerungsscheinErzeugen(IBeleg B)
        {
            if (B.Positionen.Count > 0)
            {
                foreach (IPosition iter_pos in B.Positionen)
                {
                    IArtikelPosition artpos = iter_pos as IArtikelPosition;
                    if ((artpos != null) && artpos.EinlagerungErzeugen && ((artpos.PositionsTyp != PositionsTyp.Abschluß) && (artpos.PositionsTyp != PositionsTyp.Versandkosten)))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Like the storage check, but for Rüstschein requests, and without excluding any position
        /// type.
        /// </summary>
        public static bool Prüfe_ob_RüstscheinErzeugen(IBeleg B)
        {
            if (B.Positionen.Count > 0)
            {
                foreach (IPosition iter_pos in B.Positionen)
                {
                    IArtikelPosition artpos = iter_pos as IArtikelPosition;
                    if ((artpos != null) && artpos.RüstscheinErzeugen)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The tolerance is given in percent and stored as a fraction, so 2 becomes 0.02.
        /// </summary>
        public static void SetKonsistenzprüfungstoleranz(decimal Toleranz)
        {
            konsistenzprüfungstoleranz = Toleranz / 100M;
        }


        /// <summary>
        /// Diese Methode liefert die Beleg-Reihenfolge bis zum Zielbeleg 
        /// </summary>
        /// <param name="QuellBeleg">Belegtyp der Quelle</param>
        /// <param name="ZielBelegTyp">Angestrebter Belegtyp</param>
        /// <returns>Die Belegautpräge bis zum Zielbeleg</returns>
        /// <remarks>
        /// Die Einlagerungsscheine und die Rüstscheine werden, soweit es die Einrichtung erlaubt, dynamisch eingefügt.
        /// </remarks>
        public static BelegTyp[] Überführungskette(IBeleg QuellBeleg,BelegTyp ZielBelegTyp) {

            // Storage documents and Rüstscheine are optional steps. Each is enabled either by the
            // setup or by at least one position of the source document.
            WaWiEinrichtung wawieinrichtung=WaWiEinrichtung.GetEinrichtung();
            bool conditionalEinlagerungsscheine=wawieinrichtung.EinlagerungErzeugen || Prüfe_ob_EinlagerungsscheinErzeugen(QuellBeleg);
            bool conditionalRüstscheine=wawieinrichtung.RüstscheinErzeugen || Prüfe_ob_RüstscheinErzeugen(QuellBeleg);

            List<BelegTyp> Überführungskettenliste=new List<BelegTyp>();

            BelegTyp quelle=QuellBeleg.BelegTyp;
            // Production orders and sales Bestellungen are looked up under the types that stand
            // for them in the chains.
            if (quelle == BelegTyp.Fertigungsauftrag) {
                quelle=BelegTyp.Arbeitskarten;
            }
            else if (quelle == BelegTyp.VK_Bestellung) {
                quelle=BelegTyp.VK_Auftrag;
            }
            // The first chain in überführungsArten where the source's first occurrence lies before
            // the target's last occurrence is used. The break below ignores all later chains.
            foreach(BelegTyp[] i_iter in überführungsArten) {

                int i_Anfang=Array.IndexOf(i_iter,quelle);
                int i_Ende=Array.LastIndexOf(i_iter,ZielBelegTyp);

                if( (i_Anfang>-1) && (i_Ende>-1) && (i_Anfang<i_Ende) ) {

                    // From a raw order to a sales invoice or delivery note, while storage
                    // documents are enabled, only a chain of length 4 is accepted. All other cases
                    // take the first matching chain.
                    if ((quelle != BelegTyp.EK_Rohauftrag) || ((ZielBelegTyp != BelegTyp.VK_Rechnung) && (ZielBelegTyp != BelegTyp.VK_Lieferschein))|| ((!conditionalEinlagerungsscheine) || (i_iter.Length == 4))) {
                        // betr. Kette gefunden. Übernahme
                        for(int i_überführungsiter=i_Anfang+1;i_überführungsiter<=i_Ende;i_überführungsiter++) {
                            BelegTyp i_Element=i_iter[i_überführungsiter];
                            switch(i_Element) {
                                case(BelegTyp.Rüstschein) :
                                case(BelegTyp.Vertausch) :
                                case(BelegTyp.Umbuchungsschein) :
                                // The continue inside the switch moves to the next chain element,
                                // so Rüstschein, Vertausch and Umbuchungsschein are left out when
                                // Rüstscheine are not enabled.
                                if(!conditionalRüstscheine) {
                                    continue;
                                }
                                break;
                            }
                            // When storage documents are not enabled, Einlagerungsschein,
                            // Fertigungsauftrag and VK_Bestellung steps are left out.
                            if(conditionalEinlagerungsscheine || ((i_Element!=BelegTyp.Einlagerungsschein) && (i_Element!=BelegTyp.Fertigungsauftrag) && (i_Element!=BelegTyp.VK_Bestellung))) {
                                Überführungskettenliste.Add(i_Element);
                            }
                        }
                        break;
                    }
                }
            }
            // When no chain matches, the result is just the target type, so a caller still gets
            // one step to check.
            if(Überführungskettenliste.Count==0)
            {
                Überführungskettenliste.Add(ZielBelegTyp);
            }
            return Überführungskettenliste.ToArray();
        }

        /// <summary>
        /// Compares a recomputed value with a stored one. Equal values are fehlerfrei. A sign
        /// difference, or a magnitude outside Alt/(1+t) to Alt*(1+t), returns the given error type,
        /// and anything in between counts as a rounding error. With t = 0.01 and Alt 100, the value
        /// 100.5 is a rounding error and 101.5 is an error. A nonzero Neu against Alt 0 differs in
        /// sign and is an error.
        /// </summary>
        public static KonsistenzFehlerTyp WertÜberprüfen(decimal Neu, decimal Alt, KonsistenzFehlerTyp Typ)
        {
            if (Neu == Alt)
            {
                return KonsistenzFehlerTyp.Fehlerfrei;
            }
            if (Math.Sign(Neu) != Math.Sign(Alt))
            {
                return Typ;
            }
            if (Math.Abs(Neu) > (Math.Abs(Alt) * (1M + konsistenzprüfungstoleranz)))
            {
                return Typ;
            }
            if (Math.Abs(Neu) < (Math.Abs(Alt) / (1M + konsistenzprüfungstoleranz)))
            {
                return Typ;
            }
            return KonsistenzFehlerTyp.Rundungsfehler;
        }

        /// <summary>
        /// When not printing in document currency, the value is divided by the exchange rate and
        /// rounded to 6 places; for example, 110 at rate 1.1 gives 100. Otherwise it is rounded to
        /// AnzNKS places.
        /// </summary>
        public decimal WertEingeben(decimal Wert, int AnzNKS)
        {
            if (!DruckInBelegwährung)
            {
                return FMath.Round((Wert / this.Kurs), 6);
            }
            return FMath.Round(Wert, AnzNKS);
        }

    }
}
