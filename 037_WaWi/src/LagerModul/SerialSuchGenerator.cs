/*
 * Searches the database for serial, batch and drawing numbers in one chosen place: stock,
 * inventories, purchase or sales documents, bills of materials or production orders. Each matching
 * row becomes a result object. Both constructors store the filters and call Init at once, which
 * creates a fresh result list and runs the single search method that matches the chosen place.
 * Each search method builds SQL text from a fixed query, the shared date-range helper
 * ZeitbereichFormatieren and the shared number-match helper Condition, then reads the rows into
 * subclasses of SuchergebnisObjekt. The filled list is read afterwards through
 * SuchergebnisObjekte.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using DatabaseLibrary;
using System.Data;
using WindowsControlLibrary.Base;
using DatabaseLibrary.Base;
using tblAuftBelegArt = ArtikelModul.DBAccess.tblAuftBelegArt;
using tblAuftBelegTyp = ArtikelModul.DBAccess.tblAuftBelegTyp;
using tblBestellungTyp = ArtikelModul.DBAccess.tblBestellungTyp;
using tblKunden = ArtikelModul.DBAccess.tblKunden;
using BelegeModul;
using WindowsControlLibrary.Benutzerverwaltung;

namespace LagerModul
{
    /// <summary>
    /// All work happens inside the constructors, so each instance carries the result of exactly one
    /// search; a new search needs a new instance.
    /// </summary>
    public class SerialSuchGenerator
    {
        /// <summary>
        /// Results of the one search run by Init: created there, appended to by whichever SucheIn
        /// method runs, and copied out by SuchergebnisObjekte.
        /// </summary>
        private List<SuchergebnisObjekt> list;
        /// <summary>
        /// Selects which search method Init runs; a value outside the six handled places makes Init
        /// throw NotSupportedException.
        /// </summary>
        private SerialSuchOrt ort;
        /// <summary>
        /// Optional range bounds; either may be null, and ZeitbereichFormatieren turns the pair
        /// into a closed, open-ended or absent range.
        /// </summary>
        private ZephirDate dateVon;
        private ZephirDate dateBis;
        /// <summary>
        /// Optional article filter; when null, no article restriction is added to any query.
        /// </summary>
        private WaWi.Artikel.Artikelstamm.Artikel artikel;
        /// <summary>
        /// Optional storage-location filter; only the stock and bill-of-materials searches apply
        /// it.
        /// </summary>
        private LagerPlatz lagerPlatz;
        /// <summary>
        /// Text to match, together with suchArt, which picks the column or columns it is matched
        /// in; the shorter constructor leaves both at their default values.
        /// </summary>
        private string suchString;
        private SerialSuchArt suchArt;

        /// <summary>
        /// ToArray returns a new array on every call, so callers cannot change the internal list
        /// through it.
        /// </summary>
        public SuchergebnisObjekt[] SuchergebnisObjekte
        {
            get 
            {
                return list.ToArray();
            }
        }

        /// <summary>
        /// Builds the number-match part of a WHERE clause from the column names a source offers,
        /// passing null for a column it lacks. Example for a serial search with all three columns:
        /// (LENGTH(z)&lt;&gt;0 OR LENGTH(c)&lt;&gt;0 OR LENGTH(s)&lt;&gt;0) AND followed by the
        /// clause SucheToolkit.GetSuchString builds for the serial column. The result carries no
        /// leading AND; callers add it.
        /// </summary>
        private string Condition(string serialfeld, string chargenfeld, string zeichnungsnummerfeld)
        {
            string condition = "";

            // With a search text, the first part requires at least one of the passed columns to be
            // non-empty; columns passed as null are left out of this guard.
            if (suchString != "" )
            {
                if (zeichnungsnummerfeld != null)
                {
                    condition += "(LENGTH(" + zeichnungsnummerfeld + ")<>0";
                }

                if (chargenfeld != null)
                {
                    condition += (condition == "" ? "(" : " OR ") + "LENGTH(" + chargenfeld + ")<>0";
                }


                if (serialfeld != null)
                {
                    condition += (condition == "" ? "(" : " OR ") + "LENGTH(" + serialfeld + ")<>0";
                }

                // The guard is closed with a parenthesis and joined to the match clause that
                // follows; when every column is null, no guard is written.
                if (condition != "")
                {
                    condition += ") AND ";
                }

            }



            // Only the column that belongs to the chosen search kind is handed to GetSuchString.
            if (suchArt == SerialSuchArt.Seriennummer)
            {
                condition += SucheToolkit.GetSuchString(new string[] { serialfeld }, suchString, true);
            }
            else if (suchArt == SerialSuchArt.Chargennummer)
            {
                condition += SucheToolkit.GetSuchString(new string[] { chargenfeld }, suchString, true);
            }
            else if (suchArt == SerialSuchArt.Zeichnungsnummer)
            {
                // Sources without a drawing-number column pass null, and the literal false then
                // makes a drawing-number search return no rows from them.
                if(zeichnungsnummerfeld != null)
                    condition += SucheToolkit.GetSuchString(new string[] { zeichnungsnummerfeld }, suchString, true);
                else
                    condition += " false ";
            }
            else if (suchArt == SerialSuchArt.AlleFelder)
            {
                // Searching all fields matches against every column the source has, leaving out
                // the drawing number when it is null.
                if (zeichnungsnummerfeld != null)
                    condition += SucheToolkit.GetSuchString(new string[] { serialfeld,chargenfeld,zeichnungsnummerfeld }, suchString, true);
                else
                    condition += SucheToolkit.GetSuchString(new string[] { serialfeld, chargenfeld}, suchString, true);
            }
            else
            {
                // Any other suchArt value is rejected with an exception before any SQL runs.
                throw new NotImplementedException();
            }

            // When the condition ends in AND (1=1), those nine characters are cut off. For
            // example, a condition ending in ...) AND (1=1) ends in ...) followed by a space.
            if (condition.EndsWith("AND (1=1)"))
            {
                condition = condition.Substring(0, condition.Length - 9);
            }

            return condition;
        }


        /// <summary>
        /// Returns a range filter on the given column with a leading AND, so it can only be
        /// appended after a WHERE clause or join condition already in the text.
        /// </summary>
        private string ZeitbereichFormatieren(string Feld)
        {
            string ret = "";
            // With both bounds it writes an inclusive BETWEEN. With only dateVon it writes >=,
            // with only dateBis it writes <=, and with neither it returns an empty string. Example
            // with only dateVon set: " AND Feld>=" followed by the value from
            // DbTools.DateToDBValue.
            if(dateVon != null)
            {
                if (dateBis != null)
                {
                    ret += " AND " + Feld + " BETWEEN " + DbTools.DateToDBValue(dateVon) + " AND " + DbTools.DateToDBValue(dateBis);
                }
                else
                {
                    ret += " AND " + Feld + ">=" + DbTools.DateToDBValue(dateVon);
                }
            }
            else if(dateBis != null)
            {
                ret += " AND " + Feld + "<=" + DbTools.DateToDBValue(dateBis);
            }

            return ret;
        }

        /// <summary>
        /// Searches individual stock objects joined to their variant, with the supplier looked up
        /// through an optional join, and adds one LagerObjekt per row.
        /// </summary>
        private void SucheInLagern()
        {

            // Only rows whose FapID is null and whose xNullMengeFlag is 0 are considered; the date
            // range below is checked against the purchase date.
            string eq = "SELECT leo.aSeriennummer,leo.aChargenNummer,leo.aZeichnungsnummer,leo.aVersion,leo.fpMenge,leo.dateEinkauf,leo.dateHerstellung,leo.fpEKP,v.VariantenID,leo.LagerObjektID,leo.LagerplatzID,v.aArtikelnummer,v.aBez,v.aBeschr,(IFNULL(k.eTyp,0)=1) AS KBS FROM lagereinzelobjekte leo JOIN varianten v ON leo.VariantenID=v.VariantenID LEFT JOIN kunden k ON leo.LieferantID=k.KundenID WHERE leo.FapID IS NULL AND leo.xNullMengeFlag=0";

            eq += ZeitbereichFormatieren("leo.dateEinkauf");

            if (artikel != null)
            {
                eq += " AND leo.VariantenID=" + artikel.ID;
            }

            if (suchArt != null)
            {
               // Condition uses bare column names here; they are not prefixed with the table
               // alias.
               eq += " AND "+ Condition("aSeriennummer", "aChargenNummer", "aZeichnungsnummer");               
            }

            if (lagerPlatz != null)
            {
                eq += " AND leo.LagerplatzID=" + lagerPlatz.ID;
            }


            using (IDataReaderEx data = User.Current.Datenbankverbindung.getResultReaderEx(eq, new Parameter[0]))
            {
                while (data.Read())
                {
                    LagerObjekt tmp = new LagerObjekt();
                    tmp.Serial = data.GetString("aSeriennummer");
                    tmp.Charge = data.GetString("aChargenNummer");
                    tmp.Zeichnungsnummer = data.GetString("aZeichnungsnummer");
                    tmp.Version = data.GetString("aVersion");
                    tmp.Menge = data.GetDecimal("fpMenge");
                    // Objects without a purchase date take their production date as Datum,
                    // although the date-range filter itself only looks at dateEinkauf.
                    if(data.IsDBNull("dateEinkauf"))
                        tmp.Datum = data.GetZephirDate("dateHerstellung");
                    else
                        tmp.Datum = data.GetZephirDate("dateEinkauf");
                    tmp.EKP = data.GetDecimal("fpEKP");
                    tmp.ArtikelID = data.GetInt32("VariantenID");
                    // The storage location is resolved through LagerManager with a separate call
                    // for each row read.
                    tmp.LagerPlatz = LagerManager.GetLagerPlatz(data.GetInt32("LagerplatzID"));
                    tmp.FundOrt = SerialSuchOrt.Lager;
                    tmp.LagerObjektID = data.GetInt32("LagerObjektID");
                    tmp.Artikelbez = data.GetString("aBez");
                    tmp.Artikelbez2 = data.GetString("aBeschr");
                    tmp.Artikelnummer = data.GetString("aArtikelnummer");
                    list.Add(tmp);
                }
            }
        }

        /// <summary>
        /// Searches objects on bill-of-materials positions and adds one StücklistenObjekt per row;
        /// the WHERE part is built separately from the SELECT and join text and joined at the end.
        /// </summary>
        private void SucheInStücklisten()
        {
            // DISTINCT removes duplicate rows produced by the joins. Copies of a list, where
            // BaseStklstID is not 0, get a [Kopie] prefix in StklstBez, which later becomes
            // FundOrtBez.
            string from = "SELECT DISTINCT obj.aSerial,obj.aCharge,obj.fpMenge,stklst.dateDatum,pos.aEinheit,pos.ArtikelID,pos.aBezeichnung,pos.aBeschreibung,pos.aArtikelnummer,pos.ArtikelID,obj.ObjID,IF(stklst.BaseStklstID=0,stklst.aNummer,CONCAT('[Kopie] ',stklst.aNummer)) AS StklstBez,pos.LagerplatzID,stklst.StuecklistenID FROM stuecklisten stklst JOIN stklst_positionen pos ON pos.StuecklistenID=stklst.StuecklistenID LEFT JOIN stklst_posobj obj ON obj.StklstPosID=pos.Stklst_PosID";
            // Requiring a non-null object quantity keeps only positions that have a matching
            // object row, despite the LEFT JOIN.
            string where = " WHERE obj.fpMenge IS NOT NULL";

            from += ZeitbereichFormatieren("stklst.dateDatum");

            if (artikel != null)
            {
                where += " AND pos.ArtikelID=" + artikel.ID;
            }

            // This source has no drawing-number column, so a drawing-number search turns into
            // false and finds nothing here.
            string con = Condition("aSerial","aCharge",null);
            if (con != "")
            {
                where += " AND " + con;
            }

            if (lagerPlatz != null)
            {
                where += " AND pos.LagerplatzID=" + lagerPlatz.ID;
            }

            using (IDataReaderEx data = User.Current.Datenbankverbindung.getResultReaderEx(from + where, new Parameter[0]))
            {
                while (data.Read())
                {
                    StücklistenObjekt tmp = new StücklistenObjekt();
                    tmp.Menge = data.GetDecimal("fpMenge");
                    tmp.Serial = data.GetString("aSerial");
                    tmp.Charge = data.GetString("aCharge");
                    tmp.Einheit = data.GetString("aEinheit");
                    tmp.Datum = data.GetZephirDate("dateDatum");
                    tmp.ArtikelID = data.GetNullsafeInt("ArtikelID");
                    int lpID = data.GetNullsafeInt("LagerplatzID");
                    // Positions without a valid location ID fall back to the default stock taken
                    // from LagerEinrichtung.
                    if (DatensatzToolkit.IsValidID(lpID))
                    {
                        tmp.LagerPlatz = LagerManager.GetLagerPlatz(lpID);
                    }
                    else
                    {
                        tmp.LagerPlatz = LagerEinrichtung.GetEinrichtung().Standardlager;
                    }
                    tmp.FundOrt = SerialSuchOrt.Stücklisten;
                    tmp.FundOrtBez = data.GetString("StklstBez");
                    tmp.StücklistenID = data.GetInt32("StuecklistenID");
                    tmp.StücklistenObjektID = data.GetInt32("ObjID");
                    tmp.Artikelbez = data.GetString("aBezeichnung");
                    tmp.Artikelbez2 = data.GetString("aBeschreibung");
                    tmp.Artikelnummer = data.GetString("aArtikelnummer");
                    list.Add(tmp);
                }
            }
        }

        /// <summary>
        /// Purchase documents are searched through the Einkaufsangebot type value and sales
        /// documents through the Angebot type value; both share SucheInBelegen.
        /// </summary>
        private void SucheInEinkaufsbelegen()
        {
            SucheInBelegen(BelegTyp.Einkaufsangebot);
        }
        private void SucheInVerkaufsbelegen()
        {
            SucheInBelegen(BelegTyp.Angebot);
        }
        /// <summary>
        /// Searches article objects on document positions of one document type and adds one
        /// HauptBelegObjekt per row.
        /// </summary>
        private void SucheInBelegen(BelegTyp typ)
        {
            // Each object row is joined to its position, its document and its purchase factor; the
            // WHERE clause keeps only rows whose BelegTyp equals the numeric value of typ.
            string belegCon = "SELECT bao.*,bao.VariantenID as artikelID2,ekf.aEKEinheit,bap.aArtikelnummer,bap.aBez1,bap.aBez2,bap.belegposition,eb.belegID,eb.Belegnummer,eb.dateAusgang FROM bestellungartikelobjekt bao LEFT JOIN bestellungartikelpositionen bap ON bap.BestellungArtikelPositionenID=bao.BestellungArtikelPositionenID LEFT JOIN einkaufbeleg eb ON eb.BelegID=bap.BestellungID LEFT JOIN einkauffaktor ekf ON bap.EKFaktorID=ekf.EKFaktorID WHERE BelegTyp="+(int)typ;

            belegCon += ZeitbereichFormatieren("dateAusgang");

            if (artikel != null)
            {
                belegCon += " AND ArtikelID=" + artikel.ID;
            }

            // No storage-location filter is applied in this search.
            string con = Condition("bao.aSerial", "bao.aCharge", "bao.aZeichnungsnummer");
            if (con != "")
            {
                belegCon += " AND " + con;
            }


            using (IDataReaderEx data = User.Current.Datenbankverbindung.getResultReaderEx(belegCon, new Parameter[0]))
            {
                while (data.Read())
                {
                    HauptBelegObjekt tmp = new HauptBelegObjekt();
                    tmp.Serial = data.GetString("aSerial");
                    tmp.Charge = data.GetString("aCharge");
                    tmp.Zeichnungsnummer = data.GetString("aZeichnungsnummer");
                    tmp.Version = data.GetString("aVersion");
                    tmp.BelegID = data.GetInt32("BelegID");
                    tmp.FundOrtBez = data.GetString("BelegNummer");
                    tmp.FundPositionBez = data.GetInt32("BelegPosition").ToString();
                    // The article ID comes from the object's VariantenID, which the query aliases
                    // as artikelID2.
                    tmp.ArtikelID = data.GetInt32("artikelID2");
                    tmp.Datum = data.GetZephirDate("dateAusgang");
                    tmp.Einheit = data.GetString("aEKEinheit");
                    tmp.Menge = data.GetDecimal("fpMenge");
                    tmp.Artikelnummer = data.GetString("aArtikelnummer");
                    tmp.Artikelbez = data.GetString("aBez1");
                    tmp.Artikelbez2 = data.GetString("aBez2");

                    // FundOrt is derived from the type passed in, not from the row. A type that is
                    // neither a purchase nor a sales type leaves FundOrt at the object's default
                    // value.
                    if (BelegeModul.BelegTypen.IsEinkaufbeleg(typ))
                    {
                        tmp.FundOrt = SerialSuchOrt.Einkaufsbelege;
                    }
                    else if (BelegeModul.BelegTypen.IsVerkaufbeleg(typ))
                    {
                        tmp.FundOrt = SerialSuchOrt.Verkaufsbelege;
                    }
                    
                    list.Add(tmp);
                }
            }
        }

        /// <summary>
        /// Searches counted inventory lines joined to their inventory and adds one InventurObjekt
        /// per row; no storage-location filter is applied.
        /// </summary>
        private void SucheInInventuren()
        {
            // Only lines that carry a serial or a batch number qualify; the date range is checked
            // against the inventory's completion date.
            string eq = "SELECT iva.aSeriennummer,iva.aChargenNummer,iva.VariantenID,inv.dateAbschluss,iva.InventurID,inv.aNummer,iva.aKommentar,iva.fpIstWert,iva.aVariantenNummer,iva.aVariantenBezeichnung FROM inventurvariante iva,inventur inv WHERE iva.InventurID=inv.InventurID AND (aSeriennummer<>'' OR aChargenNummer<>'')";

            eq += ZeitbereichFormatieren("dateAbschluss");

            if (artikel != null)
            {
                eq += " AND VariantenID=" + artikel.ID;
            }


            // Inventory lines have no drawing-number column, so a drawing-number search finds
            // nothing here.
            string con = Condition("aSeriennummer", "aChargenNummer", null);
            if (con != "")
            {
                eq += " AND " + con;
            }
            
            Parameter[] para = new Parameter[] { };
            using (IDataReaderEx data = User.Current.Datenbankverbindung.getResultReaderEx(eq, para))
            {
                while(data.Read())
                {
                    InventurObjekt tmp = new InventurObjekt();
                    tmp.Serial = data.GetString("aSeriennummer");
                    tmp.Charge = data.GetString("aChargennummer");
                    tmp.ArtikelID = data.GetInt32("VariantenID");
                    tmp.Datum = data.GetZephirDate("dateAbschluss");
                    tmp.InventurID = data.GetInt32("InventurID");
                    tmp.FundOrtBez = data.GetString("aNummer");
                    tmp.FundPositionBez = data.GetString("aKommentar");
                    // The counted value fpIstWert goes into Inventurwert; Menge is not set for
                    // inventory results.
                    tmp.Inventurwert = data.GetDecimal("fpIstWert");
                    tmp.Artikelnummer = data.GetString("aVariantenNummer");
                    tmp.Artikelbez = data.GetString("aVariantenBezeichnung");
                    tmp.FundOrt = SerialSuchOrt.Inventuren;

                    list.Add(tmp);
                }
            }
        }

        /// <summary>
        /// Searches stock movements booked against production orders, grouped per order, article,
        /// drawing number, serial number and batch number, and adds one FertigungsObjekt for each
        /// group whose net quantity is not zero.
        /// </summary>
        private void SucheInFertigungsaufträgen()
        {
            // Movements of type 1 count as negative in the sum, and the earliest movement date of
            // each group serves as its date.
            string eq = "SELECT lbw.FEAuftragID,v.basisartikelID,v.aArtikelnummer,v.aBez,v.aBeschr,f.aZeichnungsnummer,MIN(lbw.dateBewegdatum) AS dateBewegdatum,f.aVersion,lbw.LagerplatzID,lbw.aSeriennummer,lbw.aChargennummer,SUM(IF(bbewegungtyp=1,-lbw.fpMenge,lbw.fpMenge)) AS fpSMenge,f.eArt,f.aAuftragNummer FROM lagerbewegung lbw JOIN varianten v ON lbw.VariantenID=v.VariantenID JOIN fertigungsauftrag f ON lbw.FEAuftragID=f.AuftragID WHERE lbw.aBelegTyp='FEAuftrag' AND lbw.FEAuftragID IS NOT NULL";

            eq += ZeitbereichFormatieren("lbw.dateBewegDatum");

            string condit = "";
            // Unlike the other searches, only the column that belongs to the chosen kind is passed
            // to Condition, so the non-empty guard checks that column alone. A suchArt not listed
            // here leaves condit empty.
            if (suchArt == SerialSuchArt.AlleFelder)
            {
                condit = Condition("lbw.aSeriennummer", "lbw.aChargennummer", "f.aZeichnungsnummer");
            }
            else if (suchArt == SerialSuchArt.Chargennummer)
            {
                condit = Condition(null, "lbw.aChargennummer", null);
            }
            else if (suchArt == SerialSuchArt.Seriennummer)
            {
                condit = Condition("lbw.aSeriennummer", null, null);
            }
            else if (suchArt == SerialSuchArt.Zeichnungsnummer)
            {
                condit = Condition(null, null, "f.aZeichnungsnummer");
            }

            // The article restriction is joined to the match clause so that both end up inside one
            // bracket added with a single AND.
            if (artikel != null)
            {
                if (condit != "")
                {
                    condit += " AND ";
                }
                condit += "(lbw.VariantenID=" + artikel.VariantenID + ")";
            }

            if (condit != "")
            {
                eq += " AND (" + condit + ")";
            }


            // Example: within one group, a movement of 5 of another type and a movement of 5 of
            // type 1 net to 0, and HAVING drops that group.
            eq += " GROUP BY lbw.FEAuftragID,v.basisartikelID,f.aZeichnungsnummer,lbw.aSeriennummer,lbw.aChargennummer HAVING fpSMenge<>0";

            using (IDataReaderEx data = User.Current.Datenbankverbindung.getResultReaderEx(eq, new Parameter[0]))
            {
                while (data.Read())
                {
                    FertigungsObjekt tmp = new FertigungsObjekt();
                    // FundOrtBez joins the short code of the order type with the order number.
                    tmp.FundOrtBez = PPS.Fertigungsaufträge.Enum.FertigungsauftragArt.GetByID(data.GetNullsafeInt("eArt")).Kürzel + data.GetNullsafeInt("aAuftragNummer").ToString();
                    tmp.ArtikelID = data.GetInt32("basisartikelID");
                    tmp.FundPositionBez = "";
                    tmp.Artikelnummer = data.GetString("aArtikelnummer");
                    tmp.Artikelbez = data.GetString("aBez");
                    tmp.Artikelbez2 = data.GetString("aBeschr");
                    tmp.Zeichnungsnummer = data.GetString("aZeichnungsnummer");
                    tmp.Version = data.GetString("aVersion");
                    tmp.Serial = data.GetString("aSeriennummer");
                    tmp.Charge = data.GetString("aChargennummer");
                    tmp.Menge = data.GetDecimal("fpSMenge");
                    tmp.FundOrt = SerialSuchOrt.Fertigungsaufträge;
                    tmp.FEAuftragID = data.GetNullsafeInt("FEAuftragID");
                    tmp.Datum = data.GetZephirDate("datebewegdatum");
                    int LagerID = data.GetNullsafeInt("LagerplatzID");
                    // An invalid location ID leaves LagerPlatz null, whereas the bill-of-materials
                    // search falls back to the default stock.
                    tmp.LagerPlatz = DatensatzToolkit.IsValidID(LagerID) ? LagerManager.GetLagerPlatz(LagerID) : null;
                    
                    list.Add(tmp);
                }
            }
        }

        /// <summary>
        /// Starts a fresh result list and runs exactly one search, chosen by ort; any exception
        /// from the query passes straight out to the constructor's caller.
        /// </summary>
        private void Init()
        {
            list = new List<SuchergebnisObjekt>();

            if (ort == SerialSuchOrt.Lager)
            {
                SucheInLagern();
            }
            else if (ort == SerialSuchOrt.Inventuren)
            {
                SucheInInventuren();
            }
            else if (ort == SerialSuchOrt.Einkaufsbelege)
            {
                SucheInEinkaufsbelegen();
            }
            else if (ort == SerialSuchOrt.Verkaufsbelege)
            {
                SucheInVerkaufsbelegen();
            }
            else if (ort == SerialSuchOrt.Stücklisten)
            {
                SucheInStücklisten();
            }
            else if (ort == SerialSuchOrt.Fertigungsaufträge)
            {
                SucheInFertigungsaufträgen();
            }
            else
                throw new NotSupportedException();

        }



        /// <summary>
        /// Stores every filter and runs the search at once, so results are ready when the
        /// constructor returns.
        /// </summary>
        public SerialSuchGenerator(string suchString, SerialSuchArt suchArt, SerialSuchOrt ort, ZephirDate dateVon, ZephirDate dateBis, WaWi.Artikel.Artikelstamm.Artikel artikel, LagerPlatz Lagerplatz)
        {
            this.ort = ort;
            this.dateVon = dateVon;
            this.dateBis = dateBis;
            this.artikel = artikel;
            this.suchString = suchString;
            this.suchArt = suchArt;
            this.lagerPlatz = Lagerplatz;

            Init();
        }

        /// <summary>
        /// Shorter form without search text, search kind or location: suchString, suchArt and
        /// lagerPlatz keep their default values, so no location filter is applied.
        /// </summary>
        public SerialSuchGenerator(SerialSuchOrt ort, ZephirDate dateVon, ZephirDate dateBis, WaWi.Artikel.Artikelstamm.Artikel artikel)
        {
            this.ort = ort;
            this.dateVon = dateVon;
            this.dateBis = dateBis;
            this.artikel = artikel;

            Init();
        }
    }
}
