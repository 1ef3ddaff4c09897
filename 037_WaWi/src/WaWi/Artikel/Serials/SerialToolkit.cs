/*
 * Builds one SQL UNION query that looks up serial, batch and drawing numbers across stock,
 * inventories, purchase and sales documents, bills of materials and production orders. It also
 * provides a helper that increments the trailing digit run of a string, and the enum-like option
 * classes the search uses. A SerialSuchGenerator is built with the places to search, an optional
 * date range and article, and optionally a search string, search type and storage place. GetQuery
 * clears the shared query field and calls one SucheIn* method per place. Each method appends its
 * SELECT (joined by UNION), then a date filter, an article filter and the Condition predicate.
 * Because UNION matches columns by position, every SELECT lists the same column aliases in the
 * same order, and its literal Typ equals the ID of the matching SerialSuchOrt.
 */
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using WindowsControlLibrary.Misc;
using DatabaseLibrary;
using WaWi.Artikel.Lagerverwaltung;
using System.Text;
using WaWi.Artikel.Artikelstamm;
using System.Linq.Expressions;
using Globalization = WindowsControlLibrary.Globalization;
using Belege = WindowsControlLibrary.Belege;

namespace WaWi.Artikel.Serials
{
    public class Seriennummern
    {
        /// <summary>
        /// Methode die die Ziffernfolge am Ende eines Strings um 1 erhöht zurückgibt. Führende Nullen bleiben erhalten; läuft die Ziffernfolge über, wird eine 1 vorangestellt.
        /// </summary>
        public static string Increment(string num)
        {
            // An empty input returns at once, so an empty string never turns into "1".
            if (num == "") return "";
            StringBuilder s = new StringBuilder(num);
            bool carry = true;
            int i = s.Length - 1;
            // The loop walks left across the trailing digits only and stops at the first non-digit
            // or at -1. Afterwards i points just before the digit run.
            for (; i >= 0 && char.IsDigit(s[i]); i--)
            {
                // ++s[i] raises the character in place in the builder. A '9' passes '9', is reset
                // to '0' and keeps the carry for the next digit to the left.
                if (carry)
                    if (++s[i] > '9')
                    {
                        s[i] = '0';
                        carry = true;
                        continue;
                    }
                // Once a digit absorbs the carry, carry stays false. The remaining digits are
                // still walked but left untouched. For example, "A09" becomes "A10" and the 'A'
                // stops the loop.
                carry = false;
            }
            // A carry left over means every trailing digit wrapped, or there were none. The '1'
            // goes in at the start of the digit run, so "99" becomes "100", "X9" becomes "X10",
            // and "AB" with no digits becomes "AB1".
            if (carry) s.Insert(i + 1, '1');

            return s.ToString();
        }
    }

    public sealed class SerialToolkit
    {
        /// <summary>
        /// Spezieller Rückgabewert für Methoden die den effektiven Wert einer Seriennummer berechnen.
        /// </summary>
        public const decimal IgnoreEKP = -1m;
    }

    #region Vorgabe-Klassen

    /// <summary>
    /// Vorgabe für Seriennummern bei Artikeln.
    /// </summary>
    public class SerialVorgabe : WindowsControlLibrary.Base.EnumWrapper
    {
        /// <summary>
        /// The private constructor means the static instances below are the only values. GetValues
        /// and GetByID resolve them through the EnumWrapper base by type.
        /// </summary>
        private SerialVorgabe(int val, string bez) : base(val, bez) { }

        public static SerialVorgabe[] GetValues()
        {
            return (SerialVorgabe[])WindowsControlLibrary.Base.EnumWrapper.GetValues(typeof(SerialVorgabe));
        }

        public static SerialVorgabe GetByID(int val)
        {
            return (SerialVorgabe)WindowsControlLibrary.Base.EnumWrapper.GetByID(typeof(SerialVorgabe), val);
        }

        public static SerialVorgabe Keine = new SerialVorgabe(0, Globalization.Sprachtools.Translate("Keine"));
        public static SerialVorgabe Hochzählen = new SerialVorgabe(1, Globalization.Sprachtools.Translate("Hochzählen"));
        public static SerialVorgabe Addon = new SerialVorgabe(2, Globalization.Sprachtools.Translate("Add-on"));
    }

    /// <summary>
    /// Vorgabe für Chargennummern bei Artikeln.
    /// </summary>
    public class ChargenVorgabe : WindowsControlLibrary.Base.EnumWrapper
    {
        /// <summary>
        /// Same pattern as SerialVorgabe, with the additional value Feststellen under ID 3.
        /// </summary>
        private ChargenVorgabe(int val, string bez) : base(val, bez) { }

        public static ChargenVorgabe[] GetValues()
        {
            return (ChargenVorgabe[])WindowsControlLibrary.Base.EnumWrapper.GetValues(typeof(ChargenVorgabe));
        }

        public static ChargenVorgabe GetByID(int val)
        {
            return (ChargenVorgabe)WindowsControlLibrary.Base.EnumWrapper.GetByID(typeof(ChargenVorgabe), val);
        }

        public static readonly ChargenVorgabe Keine = new ChargenVorgabe(0, Globalization.Sprachtools.Translate("Keine"));
        public static readonly ChargenVorgabe Hochzählen = new ChargenVorgabe(1, Globalization.Sprachtools.Translate("Hochzählen"));
        public static readonly ChargenVorgabe Addon = new ChargenVorgabe(2, Globalization.Sprachtools.Translate("Add-on"));
        public static readonly ChargenVorgabe Feststellen = new ChargenVorgabe(3, Globalization.Sprachtools.Translate("Feststellen"));
    }

    #endregion

    #region SerialSuchGenerator

    public class SerialSuchGenerator
    {
        /// <summary>
        /// This constructor leaves suchString, suchArt and lagerPlatz unset. Each SucheIn* method
        /// checks suchArt for null before calling Condition, so this form filters only by place,
        /// date and article.
        /// </summary>
        public SerialSuchGenerator(List<SerialSuchOrt> Orte, ZephirDate DateVon, ZephirDate DateBis, Artikel.Artikelstamm.Artikel Artikel)
        {
            orte = Orte;
            dateVon = DateVon;
            dateBis = DateBis;
            artikel = Artikel;
        }
        public SerialSuchGenerator(string SuchString,SerialSuchArt SuchArt, List<SerialSuchOrt> Orte, ZephirDate DateVon, ZephirDate DateBis, Artikel.Artikelstamm.Artikel Artikel,
            LagerPlatz Lagerplatz)
        {
            orte = Orte;
            dateVon = DateVon;
            dateBis = DateBis;
            artikel = Artikel;
            suchString = SuchString;
            suchArt = SuchArt;
            lagerPlatz = Lagerplatz;
        }
        public SuchergebnisObjekt[] SuchergebnisObjekte => list.ToArray();

        private List<SerialSuchOrt> orte;
        private ZephirDate dateBis;
        private ZephirDate dateVon;
        private Artikel.Lagerverwaltung.LagerPlatz lagerPlatz;
        private Artikel.Artikelstamm.Artikel artikel;

        /// <summary>
        /// GetQuery does not read or fill this list. SuchergebnisObjekte returns its contents as a
        /// new array.
        /// </summary>
        private List<SuchergebnisObjekt> list = new List<SuchergebnisObjekt>();

        private SerialSuchArt suchArt;
        private string suchString;

        /// <summary>
        /// Shared accumulator. GetQuery resets it, and each SucheIn* method appends its SELECT to
        /// it. The SucheIn* methods therefore depend on being called in sequence from GetQuery and
        /// not on their own return values.
        /// </summary>
        string query = "";
        /// <summary>
        /// Builds the WHERE fragment for the free-text search. Parameters that are null stand for a
        /// source that lacks that column.
        /// </summary>
        private string Condition(string Serialfeld, string Chargenfeld, string Zeichnungsnummerfeld)
        {
            string cond = "";
            // With a search string, a prefix first requires that at least one of the available
            // columns is non-empty. It checks the drawing, batch and serial columns in that order,
            // for example "(LENGTH(z)<>0 OR LENGTH(c)<>0 OR LENGTH(s)<>0) AND ".
            if(suchString != "")
            {
                if (Zeichnungsnummerfeld != null)
                    cond += "(LENGTH(" + Zeichnungsnummerfeld + ")<>0";
                if (Chargenfeld != null)
                    cond += (cond == "" ? "(" : " OR ") + "LENGTH(" + Chargenfeld + ")<>0";
                if (Serialfeld != null)
                    cond += (cond == "" ? "(" : " OR ") + "LENGTH(" + Serialfeld + ")<>0";
                if (cond != "") cond += ") AND ";
            }
            // Picks the columns handed to SucheToolkit.GetSuchString according to the search type.
            // Any other non-null type throws InvalidOperationException.
            if (suchArt == SerialSuchArt.Seriennummer)
                cond += SucheToolkit.GetSuchString(new string[] { Serialfeld }, suchString, true);
            else if (suchArt == SerialSuchArt.Chargennummer)
                cond += SucheToolkit.GetSuchString(new string[] { Chargenfeld }, suchString, true);
            else if (suchArt == SerialSuchArt.Zeichnungsnummer)
            {
                // A source without a drawing column gets the literal false, so searching by
                // drawing number returns no rows from it.
                if (Zeichnungsnummerfeld != null)
                    cond += SucheToolkit.GetSuchString(new string[] { Zeichnungsnummerfeld }, suchString, true);
                else cond += " false ";
            }
            else if (suchArt == SerialSuchArt.AlleFelder)
                if (Zeichnungsnummerfeld != null)
                    cond += SucheToolkit.GetSuchString(new string[] { Serialfeld, Chargenfeld, Zeichnungsnummerfeld }, suchString, true);
                else cond += SucheToolkit.GetSuchString(new string[] { Serialfeld, Chargenfeld }, suchString, true);
            else throw new InvalidOperationException();

            // Trailing cleanup. A final "(1=1)" is cut, then a dangling "AND " is cut. For
            // example, "(LENGTH(s)<>0) AND (1=1)" becomes "(LENGTH(s)<>0) AND " and then
            // "(LENGTH(s)<>0) ".
            if (cond.EndsWith("(1=1)")) cond = cond.Substring(0, cond.Length - 5);
            if (cond.EndsWith("AND ")) return cond.Substring(0, cond.Length - 4);
            return cond;
        }

        /// <summary>
        /// Each call rebuilds the query from scratch, so repeated calls do not pile up SELECTs. The
        /// order of orte sets the order of the UNION parts. Values not listed here add nothing, and
        /// an empty list returns an empty string.
        /// </summary>
        public string GetQuery()
        {
            query = "";
            foreach (SerialSuchOrt ort in orte)
            {
               if (ort == SerialSuchOrt.Lager)
                    SucheInLagern();
               else if (ort == SerialSuchOrt.Inventuren)
                    SucheInInventuren();
               else if (ort == SerialSuchOrt.Einkaufsbelege)
                    SucheInEinkaufsbelegen();
               else if (ort == SerialSuchOrt.Verkaufsbelege)
                    SucheInVerkaufsbelegen();
               else if (ort == SerialSuchOrt.Stücklisten)
                   SucheInStücklisten();
               else if (ort == SerialSuchOrt.Fertigungsaufträge)
                   SucheInFertigungsaufträgen();
            }
            return query;
        }

        /// <summary>
        /// Sucht in Ein-/Verkaufsbelegen nach Serien- oder Chargen-Nummern.
        /// </summary>
        /// <returns>Die erweiterte Abfrage</returns>
        private string SucheInBelegen(WindowsControlLibrary.Belege.BelegTyp Typ)
        {
            // UNION is added only when an earlier source has already written a SELECT, so the
            // first part never starts with UNION.
            if (!string.IsNullOrEmpty(query))
                query += " UNION ";
            // Einkaufsrechnung gets Typ 1 and every other type gets 2, matching the Einkaufsbelege
            // and Verkaufsbelege IDs. The final WHERE BelegTyp filter restricts rows to the passed
            // type.
            query += "SELECT " + (Typ == BelegTyp.REpWaWiEinkaufsrechnung ? "1" : "2") + " AS Typ, "
                + "eb.Belegnummer AS Ort, bap.belegposition AS Lagerplatz, bap.aArtikelnummer AS ArtikelNummer, "
                + "bap.aBez1 AS Bezeichnung,"
                + "bap.aBez2 AS Bezeichnung2,"
                + "bao.aZeichnungsnummer AS ZeichnungNr, bao.aVersion, bao.aSerial AS aSerial, bao.aCharge AS Charge, bao.fpMenge AS Menge, "
                + "eb.dateAusgang AS Erstellung, " //erstellungsdatum
                + " NULL AS Herstellung, NULL AS Einkauf, NULL AS Verfall, " //herstellungsdatum, einkaufsdatum, verfallsdatum
                + "'' AS kunde, bao.fpEKP AS EKP , bestellungartikelobjektID AS ID, 0 AS versionhash, '' AS Wert, '' AS LieferantID, '' AS Bemerkung, '' AS HerstellerID, '' as FapID, '' AS eapID,"
                + "eb.BelegID AS BelegID, '' as KundenID, '' AS FaktorID,"
                + "eh.aBez AS Einheit, bao.VariantenID AS VariantenID, '' AS ObjID, '' AS LagerplatzID, 0 AS KBS, '' AS Art "
                + "FROM bestellungartikelobjekt bao "
                + "LEFT JOIN bestellungartikelpositionen bap ON bap.BestellungArtikelPositionenID=bao.BestellungArtikelPositionenID "
                + "LEFT JOIN einkaufbeleg eb ON eb.BelegID=bap.BestellungID "
                + "LEFT JOIN einkauffaktor ekf ON bap.EKFaktorID=ekf.EKFaktorID LEFT JOIN ppseinheit eh ON eh.EinheitID=ekf.EkEinheitID "
                + "WHERE BelegTyp=" + (int)Typ;
            // The fragment starts with " AND ", so it must follow the WHERE already written above.
            query += ZeitbereichFormatieren("dateAusgang");
            // Here the article filter compares ArtikelID with artikel.ID.
            if (artikel != null)
                query += " AND ArtikelID=" + artikel.ID;
            if (suchArt != null)
            {
                string cond = Condition("bao.aSerial", "bao.aCharge", "bao.aZeichnungsnummer");
                if (cond != "") query += " AND " + cond;
            }
            return query;

        }

        private string SucheInEinkaufsbelegen()
        {
            return SucheInBelegen(BelegTyp.REpWaWiEinkaufsrechnung);
        }

        private string SucheInFertigungsaufträgen()
        {
            // Rows come from stock movements linked to production orders and are aggregated per
            // order below.
            if (!string.IsNullOrEmpty(query))
                query += " UNION ";
            // Menge is a signed sum in which movements with bbewegungtyp=1 count negative.
            // Erstellung is the earliest movement date of each group.
            query += "SELECT  6 AS Typ, f.aAuftragNummer AS Ort, '' AS Lagerplatz, v.aArtikelnummer AS ArtikelNummer, v.aBez AS Bezeichnung, v.aBeschr AS Bezeichnung2, lbw.aZeichnungsnummer AS ZeichnungNr, " +
                     "lbw.aVersion AS aVersion, lbw.aSeriennummer AS aSerial, lbw.aChargennummer AS Charge, SUM(IF(lbw.bbewegungtyp=1,-lbw.fpMenge,lbw.fpMenge)) AS Menge, " +
                     "MIN(lbw.dateBewegdatum) AS Erstellung, NULL AS Herstellung, NULL AS Einkauf, NULL AS Verfall, '' AS kunde, v.fpEKPManuell AS EKP, f.AuftragID AS ID, 0 AS versionhash, '' AS Wert, '' AS LieferantID, '' AS Bemerkung, '' AS HerstellerID, '' as FapID, '' AS eapID, " +
                     "'' AS BelegID, '' as KundenID, '' AS FaktorID, '' AS Einheit, v.VariantenID AS VariantenID, '' AS ObjID, lbw.LagerplatzID AS LagerplatzID,  0 AS KBS, f.eArt AS Art " +
                     "FROM lagerbewegung lbw JOIN varianten v ON lbw.VariantenID=v.VariantenID JOIN fertigungsauftrag f ON lbw.FEAuftragID=f.AuftragID " +
                     "WHERE lbw.aBelegTyp='FEAuftrag'";
            query += ZeitbereichFormatieren("lbw.dateBewegDatum");
            if (suchArt != null)
            {
                string cond = Condition("lbw.aSeriennummer", "lbw.aChargennummer", "lbw.aZeichnungsnummer");
                if (cond != "") query += " AND " + cond;
            }
            // Unlike the other sources, this filter compares against artikel.VariantenID.
            if (artikel != null)
                query += " AND lbw.VariantenID=" + artikel.VariantenID;
            // GROUP BY must come after all WHERE filters, so this is appended last. HAVING drops
            // groups whose movements cancel out, for example +5 and a type-1 movement of 5 give 0
            // and are removed.
            query += " GROUP BY lbw.FEAuftragID,lbw.VariantenID,lbw.aZeichnungsnummer,lbw.aSeriennummer,lbw.aChargennummer HAVING Menge<>0";
            return query;
        }

        private string SucheInInventuren()
        {
            if (!string.IsNullOrEmpty(query))
                query += " UNION ";
            // Menge is the constant 0 for inventories. The fixed WHERE keeps only positions that
            // carry a serial or a batch number.
            query += "SELECT 3 AS Typ, inv.aNummer AS Ort, iva.aKommentar AS Lagerplatz, iva.aVariantenNummer AS ArtikelNummer, "
                + "iva.aVariantenBezeichnung AS Bezeichnung, "
                + "iva.aVariantenBezeichnung2 AS Bezeichnung2, "
                + "'' AS ZeichnungNr, '' AS aVersion, iva.aSeriennummer AS aSerial,iva.aChargenNummer AS Charge, 0 AS Menge, "
                + "inv.dateAbschluss AS Erstellung, " //erstellungsdatum
                + "NULL AS Herstellung, NULL AS Einkauf, NULL AS Verfall, " //herstellungsdatum, einkaufsdatum, verfallsdatum
                + "iva.aGeschaefstpartnerBezeichnung AS kunde, iva.fpIstWert AS EKP, "
                + "inv.InventurID AS ID, 0 AS versionhash, fpIstWert AS Wert, '' AS LieferantID, '' AS Bemerkung, '' AS HerstellerID, '' as FapID, '' AS eapID, '' AS BelegID, '' as KundenID, '' AS FaktorID, "
                + "'' AS Einheit, VariantenID AS VariantenID, '' AS ObjID, NULL AS LagerplatzID,  0 AS KBS, '' AS Art "
                + "FROM inventurvariante iva,inventur inv  "
                + "WHERE iva.InventurID=inv.InventurID AND (aSeriennummer<>'' OR aChargenNummer<>'')";
            // Inventories are filtered by their closing date dateAbschluss.
            query += ZeitbereichFormatieren("dateAbschluss");
            if (artikel != null)
                query += " AND VariantenID=" + artikel.ID;
            if (suchArt != null)
            {
                // No drawing column exists here, so AlleFelder searches serial and batch only, and
                // a drawing-number search yields false.
                string cond = Condition("aSeriennummer", "aChargenNummer", null);
                if (cond != "") query += " AND " + cond;
            }
            return query;
        }
       
        private string SucheInLagern()
        {
            if (!string.IsNullOrEmpty(query))
                query += " UNION ";
            // KBS is true only when the customer row linked through LieferantID has eTyp 1. The
            // LEFT JOIN and IFNULL give 0 when no such row exists.
            query += "SELECT 4 AS Typ, '' AS Ort, LagerplatzID AS Lagerplatz, v.aartikelnummer AS ArtikelNummer, "
                + " leo.aBezeichnung AS Bezeichnung, '' AS Bezeichnung2, "
                + " aZeichnungsnummer AS ZeichnungNr, aVersion AS aVersion, aSeriennummer AS aSerial, aChargennummer AS Charge, fpMenge AS Menge, dateHerstellung AS Erstellung, "
                + "dateHerstellung AS Herstellung, dateEinkauf AS Einkauf, dateVerfall AS Verfall, '' AS kunde, fpEKP AS EKP, LagerObjektID AS ID, leo.versionhash AS versionhash, fpEkp AS Wert, lieferantid AS LieferantID, aBemerkungen AS Bemerkung, herstellerID AS HerstellerID, fapid  as FapID, EinkaufArtikelPositionenID AS eapID, EinkaufsBelegID AS BelegID, leo.kundenid as KundenID, EKFaktorID AS FaktorID, "
                + "'' AS Einheit, leo.VariantenID AS VariantenID, '' AS ObjID, leo.LagerplatzID AS LagerplatzID, (IFNULL(k.eTyp,0)=1) AS KBS, '' AS Art "
                + "FROM lagereinzelobjekte leo "
                + " JOIN varianten v ON v.variantenid=leo.variantenid LEFT JOIN kunden k ON leo.LieferantID=k.KundenID WHERE leo.FapID IS NULL"
                + " AND fpMenge<>0 AND leo.xNullMengeFlag=0"; //ohne null mengen 
            // Stock is filtered by purchase date.
            query += ZeitbereichFormatieren("leo.dateEinkauf");
            if (artikel != null)
                query += " AND leo.VariantenID=" + artikel.ID;
            if (suchArt != null)
            {
                string cond = Condition("aSeriennummer", "aChargenNummer", "aZeichnungsnummer");
                if (cond != "") query += " AND " + cond;
            }
            // The optional storage place is given only through the second constructor and narrows
            // stock to that place.
            if (lagerPlatz != null)
                query += " AND leo.LagerplatzID=" + lagerPlatz.ID;
            return query;
        }

        private string SucheInStücklisten()
        {
            if (!string.IsNullOrEmpty(query))
                query += " UNION ";
            // Copies of a bill of materials, those with a non-zero BaseStklstID, are shown with
            // the prefix "[Kopie] " before their number.
            query += " SELECT 5 AS Typ, IF(stklst.BaseStklstID=0,stklst.aNummer,CONCAT('[Kopie] ',stklst.aNummer)) AS Ort, " +
                " pos.LagerplatzID AS Lagerplatz, " +
                " pos.aArtikelnummer AS ArtikelNummer, pos.aBezeichnung AS Bezeichnung, pos.aBeschreibung AS Bezeichnung2, " +
                "'' AS ZeichnungNr, '' AS aVersion, obj.aSerial AS aSerial, obj.aCharge AS Charge, obj.fpMenge AS Menge, stklst.dateDatum AS Erstellung, " +
                "NULL AS Herstellung, NULL AS Einkauf, " + //herstellungsdatum, einkaufsdatum, 
                " NULL AS Verfall, '' AS kunde, obj.fpEKP AS EKP, stklst.StuecklistenID AS ID, 0 AS versionhash, '' AS Wert, '' AS LieferantID, " +
                "pos.aBeschreibung AS Bemerkung, '' AS HerstellerID, '' as FapID, '' AS eapID, " +
                "'' AS BelegID, '' as KundenID, '' AS FaktorID, " +
                "pos.cstm_aEinheit AS Einheit, pos.ArtikelID AS VariantenID, obj.ObjID AS ObjID, pos.LagerplatzID AS LagerplatzID,  0 AS KBS, '' AS Art " +//variantenid, objid, lagerplatznid, kbs
                "FROM stuecklisten stklst JOIN stklst_positionen pos ON pos.StuecklistenID=stklst.StuecklistenID LEFT JOIN stklst_posobj obj ON obj.StklstPosID=pos.Stklst_PosID " +
                "WHERE obj.fpMenge IS NOT NULL";
            query += ZeitbereichFormatieren("stklst.dateDatum");
            if (artikel != null)
                query += " AND pos.ArtikelID=" + artikel.ID;
            if (suchArt != null)
            {
                // The unqualified names aSerial and aCharge refer to the obj columns, and no
                // drawing column is passed.
                string cond = Condition("aSerial", "aCharge", null);
                if (cond != "") query += " AND " + cond;
            }
            // The storage place filter applies to the position's LagerplatzID.
            if (lagerPlatz != null)
                query += " AND pos.LagerplatzID=" + lagerPlatz.ID;
            return query;
        }

        private string SucheInVerkaufsbelegen()
        {
            return SucheInBelegen(BelegTyp.REpWaWiAuftrag);
        }

        /// <summary>
        /// Returns a filter fragment beginning with " AND " for the given column, or an empty
        /// string when neither date is set.
        /// </summary>
        private string ZeitbereichFormatieren(string Feld)
        {
            if (dateVon != null)
                if (dateBis != null)
                {
                    string txt = " AND {0} BETWEEN {1} AND {2}";
                    // The two dates are put in ascending order for BETWEEN. Von 10th and Bis 5th
                    // gives BETWEEN 5th AND 10th, and equal dates take the else branch with the
                    // same result.
                    if (dateVon < dateBis)
                        return string.Format(txt, Feld, DbTools.DateToDBValue(dateVon), DbTools.DateToDBValue(dateBis));
                    else return string.Format(txt, Feld, DbTools.DateToDBValue(dateBis), DbTools.DateToDBValue(dateVon));
                }
                else return string.Format(" AND {0}>={1}", Feld, DbTools.DateToDBValue(dateVon));
            else if (dateBis != null)
                return string.Format(" AND {0}<={1}", Feld, DbTools.DateToDBValue(dateBis));
            else return "";
        }
    }

    public class SerialSuchArt : WindowsControlLibrary.Base.EnumWrapper
    {
        private SerialSuchArt(int id, string bez) : base(id, bez) { }
        public static SerialSuchArt[] GetValues()
        {
            return (SerialSuchArt[])WindowsControlLibrary.Base.EnumWrapper.GetValues(typeof(SerialSuchArt));
        }
        /// <summary>
        /// Condition branches on these four instances. This class offers GetValues but no GetByID.
        /// </summary>
        public static SerialSuchArt AlleFelder = new SerialSuchArt(0, Globalization.Sprachtools.Translate("Alle Felder"));
        public static SerialSuchArt Seriennummer = new SerialSuchArt(1, Globalization.Sprachtools.Translate("Seriennummer"));
        public static SerialSuchArt Chargennummer = new SerialSuchArt(2, Globalization.Sprachtools.Translate("Chargennummer"));
        public static SerialSuchArt Zeichnungsnummer = new SerialSuchArt(3, Globalization.Sprachtools.Translate("Zeichnungsnummer"));
    }

    public class SerialSuchOrt : WindowsControlLibrary.Base.EnumWrapper
    {
        /// <summary>
        /// Singular label of the place, next to the plural label held by the base class.
        /// </summary>
        public readonly string Singular;
        private SerialSuchOrt(int val, string bez,string singular) : base(val, bez)
        {
            Singular = singular;
        }

        public static SerialSuchOrt[] GetValues()
        {
            return (SerialSuchOrt[])WindowsControlLibrary.Base.EnumWrapper.GetValues(typeof(SerialSuchOrt));
        }
        public static SerialSuchOrt GetByID(int val)
        {
            return (SerialSuchOrt)WindowsControlLibrary.Base.EnumWrapper.GetByID(typeof(SerialSuchOrt), val);
        }

        /// <summary>
        /// IDs 1 to 6 equal the literal Typ column that each SucheIn* method writes, so a result
        /// row can be mapped back to its place by that number.
        /// </summary>
        public static readonly SerialSuchOrt Einkaufsbelege = new SerialSuchOrt(1, Globalization.Sprachtools.Translate("Bestellungen"), Globalization.Sprachtools.Translate("Bestellung"));
        public static readonly SerialSuchOrt Verkaufsbelege = new SerialSuchOrt(2, Globalization.Sprachtools.Translate("Aufträge"), Globalization.Sprachtools.Translate("Auftrag"));
        public static readonly SerialSuchOrt Inventuren = new SerialSuchOrt(3, Globalization.Sprachtools.Translate("Inventuren"), Globalization.Sprachtools.Translate("Inventur"));
        public static readonly SerialSuchOrt Lager = new SerialSuchOrt(4, Globalization.Sprachtools.Translate("Lager"), Globalization.Sprachtools.Translate("Lager"));
        public static readonly SerialSuchOrt Stücklisten = new SerialSuchOrt(5, Globalization.Sprachtools.Translate("Stücklisten"), Globalization.Sprachtools.Translate("Stückliste"));
        public static readonly SerialSuchOrt Fertigungsaufträge = new SerialSuchOrt(6, Globalization.Sprachtools.Translate("Fertigungsaufträge"), Globalization.Sprachtools.Translate("FA"));
    }

    #endregion SerialSuchGenerator
}
