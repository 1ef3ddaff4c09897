/*
 * Helper members of the document print class. They look up related order, invoice and
 * head-document numbers for positions through direct SQL queries, format phone numbers and
 * delivery addresses, choose the delivery-date label for a document type, and copy report rows
 * into the druckbeleg table under a fresh session ID. When the preview window closes,
 * previewForm_FormClosed deletes the temporary print rows, asks whether the printout was fine,
 * tells the owning form and may write a mail journal entry with a saved PDF. Many members read
 * fields of the class such as dbConn, beleg, parent and the delivery-address flags, so those must
 * be set before they run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using DatabaseLibrary;
using DatabaseLibrary.Misc;
using FiBuModul.Base;
using FormularModul;
using Stammdaten.Länder;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
using WaWi.Belege.Allgemein;
using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using WaWi.Belege.Verkauf;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WaWi.Belege.Einkauf;
using WaWi.Belege;
using WaWi.Postbuch;
using WindowsControlLibrary;

namespace WaWi.Belege.Base
{
    /// <summary>Klasse Belegdruck</summary>
    public partial class Belegdruck
    {
        /// <summary>
        /// Groups the type, the document and due dates, and the numeric and text document numbers
        /// of one document in plain public fields.
        /// </summary>
        private class BelegInfo
        {
            public BelegTyp BelegTyp;
            public ZephirDate Belegdatum;
            public ZephirDate Faelligkeitsdatum;
            public long Belegnummer;
            public string Belegnummer2;
        }

        /// <summary>
        /// Holds one tax line, that is one tax rate with its receipt-print flag and abbreviation,
        /// its tax amounts and its tax key number.
        /// </summary>
        public class Steuerdatensatz
        {
            public bool Bondruck;
            public decimal Steuerbetrag;
            public decimal SteuerbetragABR;
            public decimal Steuergesamtbetrag;
            public decimal Steuersatz;
            public int StSchlNr;
            public string Bondruckabkürzung;

            /// <summary>
            /// Copies each argument unchanged into the field of the same name; nothing is checked
            /// or computed.
            /// </summary>
            public Steuerdatensatz(decimal Steuersatz, bool Bondruck, string Bondruckabkürzung, decimal Steuerbetrag, decimal SteuerbetragABR, decimal Steuergesamtbetrag, int StSchlNr)
            {
                this.Steuersatz = Steuersatz;
                this.Bondruck = Bondruck;
                this.Bondruckabkürzung = Bondruckabkürzung;
                this.Steuerbetrag = Steuerbetrag;
                this.SteuerbetragABR = SteuerbetragABR;
                this.Steuergesamtbetrag = Steuergesamtbetrag;
                this.StSchlNr = StSchlNr;
            }
        }

        #region private Methoden

        /// <summary>
        /// Returns only the first out value of GetVorgängerPositionID and drops the second;
        /// GetHauptBelegBelegnummer2 uses this value as an order-position key, and 0 there means
        /// there is nothing to look up.
        /// </summary>
        public int GetHauptBelegID(IArtikelPosition Apos)
        {
            int diesBelegID, dahtBelegID;
            Apos.GetVorgängerPositionID(out diesBelegID, out dahtBelegID);
            return diesBelegID;
        }

        /// <summary>
        /// Builds a comma-separated list of the numbers of the sales orders that the positions come
        /// from. Only positions whose order position has a document of type Auftrag count. For
        /// orders 100, 101, 100 the result is "100, 101". With no matching position the builder
        /// stays empty.
        /// </summary>
        public System.Text.StringBuilder auftragnummerDesBeleg(IBeleg tempBeleg)
        {
            List<System.Text.StringBuilder> bestellung = new List<System.Text.StringBuilder>();
            if (tempBeleg.ArtikelPositionen.Count >= 1)
            {
                for (int i = 0; i < tempBeleg.ArtikelPositionen.Count; i++)
                {
                    IArtikelPosition Apos = tempBeleg.ArtikelPositionen[i];
                    if (Apos.BestellungsPosition.Beleg != null)
                    {
                        //Wenn das Beleg einer ArtikelPosition nicht NULL ist
                        IBeleg tmpbeleg = Apos.BestellungsPosition.Beleg;
                        if (tmpbeleg != null && Apos.BestellungsPosition.Beleg.BelegTyp == BelegTyp.Auftrag)
                        {
                            System.Text.StringBuilder Store = new System.Text.StringBuilder().Append((tmpbeleg.BelegNummer));
                            bestellung.Add(Store);
                        }
                    }
                }
            }
            System.Text.StringBuilder returnValue = new System.Text.StringBuilder();
            if (bestellung.Count >= 1)
            {
                // Pairwise duplicate removal that keeps the first occurrence and its order; the
                // j-- after RemoveAt makes the inner loop check the element that moved into slot
                // j.
                if (bestellung.Count > 1)
                {
                    for (int i = 0; i < bestellung.Count; i++)
                    {
                        for (int j = i + 1; j < bestellung.Count; j++)
                        {
                            if (bestellung[i].Equals(bestellung[j]))
                            {
                                bestellung.RemoveAt(j);
                                j--;
                            }
                        }
                    }
                }
                foreach (System.Text.StringBuilder item in bestellung)
                {
                    returnValue.Append(item).Append(", ");
                }
                // Cuts the trailing ", " left by the last item; this only runs when there is at
                // least one entry, so the length never goes below zero.
                returnValue.Length -= 2;
            }
            return returnValue;
        }

        /// <summary>
        /// Like auftragnummerDesBeleg, but for each position it first finds the linked purchase
        /// position and then the number of the purchase document that follows it. Positions where
        /// either lookup returns null are skipped. Duplicates are removed and the rest joined with
        /// ", ".
        /// </summary>
        public System.Text.StringBuilder rechnungsnummerDesBeleg(IBeleg tempBeleg)
        {
            List<System.Text.StringBuilder> bestellung = new List<System.Text.StringBuilder>();
            foreach (IArtikelPosition artpos in tempBeleg.ArtikelPositionen)
            {
                string EapID = GetEinkaufArtikelPositionID(artpos);
                if (!string.IsNullOrEmpty(EapID))
                {
                    System.Text.StringBuilder store = new System.Text.StringBuilder();
                    string strRnID = GetRechnungsnummerFromEAPID(EapID, artpos);
                    if (!string.IsNullOrEmpty(strRnID))
                    {
                        bestellung.Add(store.Append(strRnID));
                    }
                }
            }
            System.Text.StringBuilder returnValue = new System.Text.StringBuilder();
            if (bestellung.Count >= 1)
            {
                if (bestellung.Count > 1)
                {
                    for (int i = 0; i < bestellung.Count; i++)
                    {
                        for (int j = i + 1; j < bestellung.Count; j++)
                        {
                            if (bestellung[i].Equals(bestellung[j]))
                            {
                                bestellung.RemoveAt(j);
                                j--;
                            }
                        }
                    }
                }
                foreach (System.Text.StringBuilder item in bestellung)
                {
                    returnValue.Append(item).Append(", ");
                }
                returnValue.Length -= 2;
            }
            return returnValue;
        }


        /// <summary>
        /// Returns the trimmed belegnummer2 of the purchase document whose order position matches
        /// the key from GetHauptBelegID, limited to price inquiries, quotes and quote requests. A
        /// key of 0, no row or a blank value all give null.
        /// </summary>
        public string GetHauptBelegBelegnummer2(IArtikelPosition Apos)
        {
            object res = null;
            int key = this.GetHauptBelegID(Apos);
            if (key != 0)
                res = dbConn.getScalar("SELECT b.belegnummer2 FROM einkaufbeleg b" +
                    " JOIN bestellungartikelpositionen p ON p.BestellungID=b.BelegID AND p.BestellungartikelpositionenID=" + key.ToString() +
                    " WHERE b.BelegTyp IN(" + ((int)BelegTyp.PreisAnfrage).ToString() +
                    "," + ((int)BelegTyp.Angebot).ToString() +
                    "," + ((int)BelegTyp.AngebotAnfrage).ToString() +
                    ")");

            if (res == null)
            {
                return null;
            }

            string strres = res.ToString().Trim();
            if (strres == "")
            {
                return null;
            }

            return strres;
        }

        /// <summary>
        /// Looks up the ID of the purchase position that points to this position's
        /// BestellungsPositionID in a purchase document of the fixed type in the query. The scalar
        /// goes through Convert.ToInt32, so a result of 0 counts as not found and gives null, the
        /// same as a key of 0.
        /// </summary>
        public string GetEinkaufArtikelPositionID(IArtikelPosition Apos)
        {
            object res = null;
            int key = Apos.BestellungsPositionID;
            System.Text.StringBuilder SQLStr = new System.Text.StringBuilder();
            SQLStr.Append("SELECT bap.EinkaufArtikelPositionenID ")
            .Append("FROM einkaufartikelpositionen bap ")
            .Append("JOIN einkaufbeleg eb ON bap.BelegID = eb.BelegID ")
            .Append("WHERE bap.BestellungartikelPositionenID = ")
            .Append(key)
            .Append(" AND eb.BelegTyp = 4");

            // The SQL text is built first but only sent when there is a real position key.
            if (key != 0)
                res = (Convert.ToInt32(dbConn.getScalar(SQLStr.ToString())));
            if (res == null)
            {
                return null;
            }

            string strres = res.ToString().Trim();
            if (strres == "" || strres == "0")
            {
                return null;
            }

            return strres;
        }


        /// <summary>
        /// Finds the number of the purchase document of the fixed type in the query that holds a
        /// position for the same order position whose predecessor is the purchase position epaid.
        /// If epaid does not parse as a number, or the key is 0, no query runs and the result is
        /// null.
        /// </summary>
        public string GetRechnungsnummerFromEAPID(string epaid, IArtikelPosition Apos)
        {
            object res = null;
            int key = Apos.BestellungsPositionID;
            long eapNr;
            bool eapGueltig = long.TryParse(epaid, out eapNr);
            System.Text.StringBuilder SQLStr = new System.Text.StringBuilder();
            SQLStr.Append("SELECT eb.BelegNummer ")
            .Append("FROM einkaufartikelpositionen eap ")
            .Append("JOIN  einkaufbeleg eb ON eap.BelegID = eb.BelegID ")
            .Append("WHERE eap.BestellungartikelPositionenID = ")
            .Append(key)
            .Append(" ")
            .Append("AND eap.VorgaengerPositionID =")
            .Append(eapNr)
            .Append(" ")
            .Append("AND eb.BelegTyp = 536870917 ");

            // The number goes through Convert.ToInt32 like the ID in GetEinkaufArtikelPositionID,
            // so a result of 0 also gives null.
            if (key != 0 && eapGueltig)
                res = (Convert.ToInt32(dbConn.getScalar(SQLStr.ToString())));
            if (res == null)
            {
                return null;
            }

            string strres = res.ToString().Trim();
            if (strres == "" || strres == "0")
            {
                return null;
            }

            return strres;
        }

        /// <summary>
        /// Builds a display phone number from area code and number. A null or blank number gives
        /// "". A blank area code gives the number alone. An area code that starts with + or 00 is
        /// kept as it is. Otherwise the country code of the address country is put in front with
        /// leading zeros removed. Example: country code "0049", area "030/", number "1234" gives
        /// "+49 30 / 1234".
        /// </summary>
        private string GetTelefonnummer(Anschrift Anschrift, string Vorwahl, string Nummer)
        {
            if (Nummer != null)
                Nummer = Nummer.Trim();

            if (string.IsNullOrEmpty(Nummer))
                return "";

            //Leerzeichen entfernen
            Vorwahl = Vorwahl.Replace('/', ' ').Replace('-', ' ').Replace('.', ' ').Trim();
            // Unlike the area code, dashes in the number itself are kept.
            Nummer = Nummer.Replace('/', ' ').Replace('.', ' ').Trim();

            if (Vorwahl == "")
                return Nummer;

            if (Vorwahl.StartsWith("+") || Vorwahl.StartsWith("00"))
                return Vorwahl + " / " + Nummer;

            // Loads the country of the address only in the last case, where its country code is
            // needed.
            Land L = new Land(Anschrift.LandID);

            return "+" + L.Vorwahl.TrimStart(new char[] { '0' }) + " " + Vorwahl.TrimStart(new char[] { '0' }) + " / " + Nummer;
        }

        private string LieferanschriftString(Lieferanschrift La)
        {
            // Leaves the contact name out of the formatted address when separaterAnsprechpartner
            // is set, so the contact is not printed twice.
            return La.Anschrift.Formatierte_Komplettanschrift(La.Bezeichnung, La.Bezeichnung2, La.Bezeichnung3, separaterAnsprechpartner ? "" : La.AnsprechpartnerName);
        }

        /// <summary>Prüft, ob und an welcher Stelle der Druck einer Lieferanschrift gewünscht wird</summary>
        private void LieferanschriftenVergleichen()
        {
            // Only the head address is reset here. lieferanschriftdrucken and
            // mehrereLieferanschriftenvorhanden are only ever set to true in this loop, so values
            // from an earlier run stay set.
            lieferanschriftbelegkopf = null;
            //Feststellen, ob die Lieferanschriften im Beleg kopf und den Positionen gleich sind.
            foreach (IArtikelPosition artPos in beleg.ArtikelPositionen)
            {
                if (!lieferanschriftdrucken && (artPos.ArtikelDruckAnsicht & ArtikelDruckAnsicht.Lieferanschrift) != 0)
                    lieferanschriftdrucken = true;

                // The first position with a delivery address sets the reference. Any later,
                // differing address marks the document as having several. Example: addresses A,
                // none, B set the reference to A and the flag to true. Positions without an
                // address are ignored.
                if (lieferanschriftbelegkopf == null && artPos.Lieferanschrift != null)
                {
                    lieferanschriftbelegkopf = artPos.Lieferanschrift;
                }
                else if (lieferanschriftbelegkopf != null && artPos.Lieferanschrift != null && !artPos.Lieferanschrift.IstGleich(lieferanschriftbelegkopf))
                {
                    mehrereLieferanschriftenvorhanden = true;
                }
            }
        }

        #endregion

        #region LieferfristLabel(BelegTyp BelegTyp, IArtikelPosition Apos)

        /// <summary>
        /// Returns the translated label printed before a date. Correction and delivery positions
        /// have their own labels. For any other position, or with no position, the document type
        /// decides, and unknown types get the generic delivery-date label.
        /// </summary>
        private string LieferfristLabel(BelegTyp BelegTyp, IArtikelPosition Apos)
        {
            // Verwenden wir eine Artikelpositionsbestätigung, steht da "Anliefertermin: "
            if (Apos != null)
                if (Apos.Positionstyp == PositionsTyp.Korrektur)
                    return Sprachtools.Translate("Anliefertermin: ");
                else if (Apos.Positionstyp == PositionsTyp.Lieferung)
                    return Sprachtools.Translate("Erwarteter Eingang: ");

            switch (BelegTyp)
            {
                // Angebot
                case BelegTyp.Angebot:
                    return Sprachtools.Translate("Angebot gültig bis: ");
                // PreisAnfrage
                case BelegTyp.PreisAnfrage:
                    return Sprachtools.Translate("Preise gültig bis: ");
                case BelegTyp.Anfrage:
                    return Sprachtools.Translate("Gewünschter Liefertermin: ");
                case BelegTyp.Auftrag:
                    return Sprachtools.Translate("Voraussichtlicher Liefertermin: ");
                case BelegTyp.Lieferschein:
                case BelegTyp.Rechnung:
                case BelegTyp.Gutschrift:
                case BelegTyp.AbrechnungsRechnung:
                case BelegTyp.Schlussrechnung:
                case BelegTyp.Einlagerung:
                    return Sprachtools.Translate("Fällig: ");
                case BelegTyp.Bestellung:
                    return Sprachtools.Translate("Einlagern bis: ");
                case BelegTyp.Teilbestellung:
                    return Sprachtools.Translate("Anliefertermin: ");
                default:
                    return Sprachtools.Translate("Liefertermin: ");
            }

        }

        #endregion

        #region TempDruckBelegErstellen

        /// <summary>Erzeugt aus Zephir Felder das Format, dass im CR existiert</summary>
        private int TempDruckBelegErstellen(DataSet Ds, IBeleg Beleg)
        {
            bool LockActive = false;
            try
            {
                int drSessionID = Sequencer.GetNextValue_Int32(dbConn, Sequencer.S_WaWi_DruckBelegSessionID);
                // The WHERE FALSE query returns no rows, only the druckbeleg column layout, which
                // HasField checks against.
                ZephirDataTable T = new ZephirDataTable(dbConn, "SELECT * FROM druckbeleg WHERE FALSE");
                DataTable Tbl = Ds.Tables["DruckBeleg"];
                DataColumnCollection Spalten = Tbl.Columns;
                ParameterArray paramStatic = new ParameterArray { new Parameter("DruckBelegSessionID", drSessionID), new Parameter("UserID", User.Current.UserID) };
                ParameterArray paramVar = new ParameterArray();
                foreach (DataRow dr in Tbl.Rows)
                {
                    for (int i = 0; i < Spalten.Count; i++)
                    {
                        if (T.HasField(Spalten[i].ColumnName))
                        {
                            paramVar.Add(new Parameter(Spalten[i].ColumnName, dr[Spalten[i]]));//Returnwert einer Sequence ... Int64 bzw ULong ... in DB Feld definieren und auch so abfüllen, sonst läuft es in einem Überlauf auf.
                        }
                    }
                    // Session and user parameters are added last to each row; Clear afterwards
                    // keeps values from leaking into the next row.
                    paramVar.AddRange(paramStatic.ToArray());
                    dbConn.InsertValues("druckbeleg", paramVar.ToArray());
                    paramVar.Clear();
                }

                return drSessionID;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (LockActive)
                {
                    dbConn.UnlockTables();
                }
            }

        }

        #endregion

        #region ABR_Belege

        /// <summary>
        /// Lists the partial and final invoices that belong to the positions of the head order, up
        /// to the current document ID, as BelegID to label pairs. First each row gets a running
        /// label: type key 3 counts as the nth partial invoice, any other key as the nth partial
        /// final invoice, followed by the number and date. Then everything up to the latest earlier
        /// row with type key 1 is dropped.
        /// </summary>
        internal static List<DictionaryEntry> ABR_Belege(IBeleg Beleg, int HauptbelegID, ZephirDate BisDatum)
        {
            List<DictionaryEntry> upAb = new List<DictionaryEntry>();
            var trn = User.Current.Datenbankverbindung;

            ZephirDataTable dt = new ZephirDataTable(trn, "SELECT DISTINCT e1.BelegID,eb1.dateAusgang AS DateFB,eb1.Belegnummer,eb1.Belegtyp,'ABR-TSR' AS Bez,eb1.eTypSchluessel" +
                             "\r FROM bestellungartikelpositionen b" +
                             "\r LEFT JOIN einkaufartikelpositionen e1 ON e1.BestellungArtikelPositionenID=b.BestellungArtikelPositionenID" +
                             "\r LEFT JOIN einkaufbeleg eb1 ON eb1.BelegID=e1.BelegID" +
                             "\r WHERE b.BestellungID=" + HauptbelegID.ToString() +
                           " AND eb1.Belegtyp=" + ((int)BelegTyp.AbrechnungsRechnung).ToString() +
                           " AND eb1.eTypSchluessel IN" + BelegBase.abr_tsr +
                           " AND eb1.BelegID<=" + Beleg.ID +
                           " ORDER BY 1");

            dt.First();

            // The two counters are separate, so partial and partial-final invoices are each
            // numbered from 1. The labels are made before rows are removed, so removed rows still
            // count toward the numbering.
            int ABRcount = 0, TSRcount = 0;
            while (!dt.EOF)
            {
                dt["Bez"] = ((dt.GetInt32("eTypSchluessel") == 3) ?
                             Sprachtools.Translate("{0}. Abschlagsrechnung ", ++ABRcount) :
                             Sprachtools.Translate("{0}. Teilschlussrechnung ", ++TSRcount)
                             ) + Sprachtools.Translate("{0} vom {1}", dt.GetString("Belegnummer"),
                                     dt.GetDateTime("DateFB").ToShortDateString());
                dt.Next();
            }

            int nhn = -1;
            dt.Last();
            // Walks backwards from the newest row and stops at the first row that is not the
            // current document and has type key 1. It then removes row 0 Cursor+1 times, which
            // cuts that row and all older rows off the front. Example: keys 3, 1, 3 and then the
            // current document leave only the last two rows.
            while (!dt.BOF)
            {
                if ((dt.GetInt32("BelegID") != Beleg.ID) &&
                    (dt.GetInt32("eTypSchluessel") == 1))
                {
                    nhn = dt.Cursor;
                    for (int i = 0; i <= nhn; i++)
                    {
                        dt.RemoveRow(0);
                    }
                    break;
                }
                dt.Prior();
            }

            dt.First();

            while (!dt.EOF)
            {
                upAb.Add(new DictionaryEntry(dt.GetInt32("BelegID"), dt.GetString("Bez")));
                dt.Next();
            }

            return upAb;
        }

        #endregion


        #region BeleglisteDrucken

        /// <summary>
        /// Opens a modal list preview over the main window with the title, the filter condition and
        /// a business-partner label chosen by area: supplier for purchasing, customer for sales, a
        /// generic term otherwise. The using block disposes the preview once the dialog closes.
        /// </summary>
        public static void BeleglisteDrucken(string Titel, string Cond, WaWiBereich Bereich)
        {
            // Formparameter (alphab. Sortierung)
            ArrayList FormParam = new ArrayList();
            FormParam.Add(new FormParam("Titel", Titel));
            FormParam.Add(new FormParam("Bedingung", Cond));

            string GP = "";//Geschäftspartner
            if (Bereich == WaWiBereich.Einkauf)
            {
                GP = GeschäftspartnerTyp.Lieferant.Bezeichnung;
            }
            else if (Bereich == WaWiBereich.Verkauf)
            {
                GP = GeschäftspartnerTyp.Kunde.Bezeichnung;
            }
            else
            {
                GP = Sprachtools.Translate("Geschäftspartner");
            }
            FormParam.Add(new FormParam("GeschäftspartnerBez", GP));

            // PreviewForm erzeugen/aufrufen
            using (PreviewForm pf = new PreviewForm(User.Current, ModulNummer.WaWiBelegeModul, Formular.Maske.Belege, Formular.SubMaske.Listen, 0, null, -1, FormParam))
            {
                pf.ShowDialog(ZephirBaseForm4.MainWindow);
            }

        }

        #endregion

        #region Get_FA_Bemerkung

        /// <summary>
        /// Returns the texts of the production orders that are linked to the given document and
        /// come from the given original technology, ordered by order position. Either ID being 0
        /// gives null instead of a table.
        /// </summary>
        public static ZephirDataTable Get_FA_Bemerkung(int WaWiBelegID, int OrgTechID)
        {

            if (WaWiBelegID == 0 || OrgTechID == 0) { return null; }

            return new ZephirDataTable(User.Current.Datenbankverbindung,
                    "SELECT t.aText" +
                    " FROM feauftragbelegzuordnung fabz" +
                    " JOIN fertigungsauftrag fa ON fabz.FeAuftragID=fa.AuftragID" +
                    " JOIN sprachtext t ON fa.LangtextID=t.TexteID" +
                    " WHERE fabz.WaWiBelegID=" + WaWiBelegID.ToString() +
                    " AND fa.OriginalTechnologieID=" + OrgTechID.ToString() +
                    " ORDER BY fabz.BestellungArtikelPositionenID");
        }

        #endregion

        #region GetHauptbelegIDs

        /// <summary>
        /// Returns null when there is no document, no head-document list or an empty one; otherwise
        /// a new array copy of the head document IDs.
        /// </summary>
        public static int[] GetHautbelegIDs(IBeleg Beleg)
        {
            if (Beleg == null || Beleg.HauptBelege == null || Beleg.HauptBelege.Count == 0) { return null; }
            else { return new List<int>(Beleg.HauptBelege.BelegIDs).ToArray(); }
        }

        #endregion

        #region Events

        private void OnReportDocumentErzeugt(object sender, ReportDocumentErzeugtEventArgs e)
        {

        }


        /// <summary>
        /// Runs when the print preview closes. It removes both sets of temporary print rows, then
        /// checks the result depending on the output channel and the mail-journal option, and
        /// finally raises Closed. Exceptions inside are reported and set ausdruckInOrdnung to
        /// false, so Closed is raised in every case.
        /// </summary>
        private void previewForm_FormClosed(object sender, EventArgs e)
        {

            // Writes an outgoing mail journal entry for the current document. It relies on
            // belegPDFPfad being set, which both callers do through SavePDF just before they call
            // it.
            void InsPostBuchEintragen()
            {
                Postbuch.Postbucheintrag newPostEintrag = new Postbuch.Postbucheintrag(User.Current);
                newPostEintrag.QueryEditmode();
                newPostEintrag.Datum = new ZephirDate(User.Current.Datenbankverbindung.GetDateTime());
                newPostEintrag.Posttyp = Posttyp.Postausgang;
                newPostEintrag.Dokumenttyp = 1;

                if (beleg.Lieferantennummer != 0 && beleg.Lieferantennummer != 0)
                {
                    //Adresstyp setzen Kunde/Lieferant über gewisse Kundennummern wird wohl mal unterbrochen :(
                    int tstKdLiefNr = Convert.ToInt32(beleg.Lieferantennummer.ToString().Substring(0, 1));
                    newPostEintrag.Adresstyp = tstKdLiefNr <= 6 ? PostAdresstyp.KundeInteressent : PostAdresstyp.LieferantHersteller;
                }
                else
                {
                    newPostEintrag.Adresstyp = PostAdresstyp.Sonstige;
                }

                if (beleg.Geschäftspartner != null)
                {
                    if (beleg.Ansprechpartner != null)
                    {
                        newPostEintrag.Ansprechpartner = beleg.Ansprechpartner.VollName;

                        if (!string.IsNullOrWhiteSpace(beleg.Ansprechpartner.EMail))
                        {
                            newPostEintrag.Email = beleg.Ansprechpartner.EMail;
                        }
                        //Im Feld Firma wird die GP Nummer gespeichert
                        newPostEintrag.Firma = beleg.Ansprechpartner.ID.ToString();
                        // A known contact person overrides the address type chosen above.
                        newPostEintrag.Adresstyp = PostAdresstyp.Ansprechpartner;
                    }
                    else
                    {
                        if (!string.IsNullOrWhiteSpace(beleg.LieferantenAnsp))
                        {
                            newPostEintrag.Ansprechpartner = beleg.LieferantenAnsp;
                            //Im Feld Firma wird die GP Nummer gespeichert
                            newPostEintrag.Firma = beleg.Geschäftspartner.ID.ToString();
                        }
                        else
                        {
                            newPostEintrag.Ansprechpartner = String.Empty;
                            // im Feld Firma wird die GP Nummer gespeichert
                            newPostEintrag.Firma = beleg.Geschäftspartner.ID.ToString();
                        }
                    }
                    // The partner's e-mail is only a fallback when the contact person gave none.
                    if (String.IsNullOrWhiteSpace(newPostEintrag.Email) && !string.IsNullOrWhiteSpace(beleg.Geschäftspartner.Email))
                    {
                        newPostEintrag.Email = beleg.Geschäftspartner.Email;
                    }
                }

                //Belegnummer als unser Aktenzeichen hinterlegen
                if (beleg.BelegNummer.ToString() != null)
                {
                    newPostEintrag.UnserZeichen = beleg.BelegNummer.ToString();
                }

                if (beleg.BelegNummer2 != null)
                {
                    newPostEintrag.IhrZeichen = beleg.BelegNummer2;
                }

                //Betreffeintragen
                newPostEintrag.Betreff = Sprachtools.Translate("{0} {1} vom {2}",
                        beleg.BelegTyp, beleg.BelegNummer, beleg.BelegDatum);

                // The address is reloaded by ID and cloned, so the journal entry does not share
                // the document's address object.
                newPostEintrag.Anschrift = new Anschrift(beleg.Anschrift.ID).Clone();
                newPostEintrag.Bestätigt = true;
                newPostEintrag.AddToEmpfänger(belegPDFPfad);

                newPostEintrag.Save();
                newPostEintrag.LeaveEditmode();

            }

            try
            {
                IPreviewForm Form = (IPreviewForm)sender;

                // Temporary print rows are deleted before any question is asked, whatever the
                // answer turns out to be.
                dbConn.DeleteMultipleRows("druckbeleg", "DruckBelegSessionID=" + druckBelegID.ToString());
                dbConn.DeleteMultipleRows("druckbelegstamm", "DruckBelegSessionID=" + druckBelegStammID.ToString());
                if (!Form.IsEmail)
                {
                    PostbuchKontaktOption kontaktOption = (PostbuchKontaktOption)Convert.ToInt32(User.Current.Datenbankverbindung.getScalar(@"SELECT " + dbConn.Functions.SQL_Cache.ExpressionString +
                            @" Soforteintrag FROM postbuecher WHERE PostBuchID=1")); //PostainID 1 für Belege 
                    // With the two "always" options the user is only asked if the preview was
                    // actually printed. After a yes, only the asking option also saves the PDF and
                    // writes the journal entry.
                    if (kontaktOption == PostbuchKontaktOption.Immer_EintragenFragen || kontaktOption == PostbuchKontaktOption.Immer_eintragen)
                    {
                        if (Form.Ausgedruckt)
                        {
                            if (MessageBox.Show((((INativeForm)Form).NativeForm == null ? ZephirBaseForm4.MainWindow : ((INativeForm)Form).NativeForm), Sprachtools.Translate("Ist der Ausdruck in Ordnung?"),
                                    Sprachtools.Translate("Druck OK?"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                            {
                                DruckIstSuccessfull();
                                ausdruckInOrdnung = true;
                                if (kontaktOption == PostbuchKontaktOption.Immer_EintragenFragen)
                                {
                                    belegPDFPfad = Form.ToolbarBase.SavePDF();
                                    InsPostBuchEintragen();
                                }
                            }
                        }
                    }
                    else if (Form.Ausgedruckt && kontaktOption == PostbuchKontaktOption.Nie_Eintragen)
                    {
                        using (ZephirNichtMehrAnzeigenDlg NichtMehrAnzeigenForm = new ZephirNichtMehrAnzeigenDlg(false,
                                Sprachtools.Translate("Ist der Ausdruck in Ordnung?"),
                                Sprachtools.Translate("Druck OK?"),
                                MessageBoxButtons.YesNo,
                                Sprachtools.Translate("Eintrag in Postbuch?"),
                                true))
                        {
                            NichtMehrAnzeigenForm.SetButtonLocation(new System.Drawing.Point(71, 71));
                            if (NichtMehrAnzeigenForm.ShowDialog() == DialogResult.Yes)
                            {
                                DruckIstSuccessfull();
                                ausdruckInOrdnung = true;
                                if (NichtMehrAnzeigenForm.GetCheckedState())
                                {
                                    belegPDFPfad = Form.ToolbarBase.SavePDF();
                                    InsPostBuchEintragen();
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Sending by e-mail counts as success right away and marks the document as
                    // printed, without asking.
                    beleg.SetGedruckt(true);
                    this.DruckIstSuccessfull();
                    ausdruckInOrdnung = true;
                }
            }
            catch (Exception ex)
            {
                ausdruckInOrdnung = false;
                ZephirEvents.Notification(ex);
            }

            if (Closed != null)
            {
                Closed(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Calls DruckInOrdnung on parent, cast to the form type that matches its name. This
        /// happens once for every open form whose Name equals the parent's name. Names outside the
        /// four listed types do nothing.
        /// </summary>
        private void DruckIstSuccessfull()
        {
            foreach (System.Windows.Forms.Form frm in Application.OpenForms)
            {
                if (frm.Name == parent.Name)
                {
                    if (frm.Name == "VerkaufsBelegEditFormular")
                    {
                        ((VerkaufsBelegEditFormular)parent).DruckInOrdnung();
                    }
                    else if (frm.Name == "VerkaufsBelegeFormular")
                    {
                        ((VerkaufsBelegeFormular)parent).DruckInOrdnung();
                    }
                    else if (frm.Name == "EinkaufsBelegEditFormular")
                    {
                        ((EinkaufsBelegEditFormular)parent).DruckInOrdnung();
                    }
                    else if (frm.Name == "EinkaufsBelegeFormular")
                    {
                        ((EinkaufsBelegeFormular)parent).DruckInOrdnung();
                    }
                }
            }
        }

        /// <summary>
        /// For warehouse-layout prints this replaces the report's first sort field with storage
        /// area and, if there is a second, with storage place, both ascending. It expects sender to
        /// be a ReportDocument that defines at least one sort field.
        /// </summary>
        private void ReportDocument_RefreshReport(object sender, EventArgs e)
        {
            //lagerlayout erzeugung sortieren
            if (lagerDruck)
            {
                ReportDocument rp = sender as ReportDocument;
                SortField tmp = rp.DataDefinition.SortFields[0];
                tmp.SortDirection = CrystalDecisions.Shared.SortDirection.AscendingOrder;
                tmp.Field = rp.Database.Tables[0].Fields["aLagerbereich"];
                if (rp.DataDefinition.SortFields.Count > 1)
                {
                    SortField tmp2 = rp.DataDefinition.SortFields[1];
                    tmp2.SortDirection = CrystalDecisions.Shared.SortDirection.AscendingOrder;
                    tmp2.Field = rp.Database.Tables[0].Fields["aLagerPlatz"];
                }

            }
        }

        #endregion

        #region class ConverterNumberToText

        public partial class ConverterNumberToText
        {
            /// <summary>
            /// Spells a number as uppercase German words. It splits off billions, millions,
            /// thousands and hundreds, recursing on each quotient, and then adds tens and ones.
            /// Example: 1234 gives "EIN TAUSEND ZWEI HUNDERT VIER UND DREIßIG". Zero gives "", and
            /// round numbers such as 2000 end with a space.
            /// </summary>
            public static string NumbertoWordsDe(ulong Number)
            {
                string words = "";

                #region Billion

                if ((Number / 1000000000) > 0)
                {
                    // A quotient of 1 spells as "EIN", so appending "E" gives "EINE MILLIARDE";
                    // larger quotients take the plural.
                    if ((Number / 1000000000) == 1)
                    {
                        //DE Grammatik Plural EIN => EINE               
                        words = words + NumbertoWordsDe(Number / 1000000000) + "E MILLIARDE ";
                    }
                    else
                    {
                        words = words + NumbertoWordsDe(Number / 1000000000) + " MILLIARDEN ";
                    }

                    Number %= 1000000000;
                }

                #endregion Billion

                #region Million

                if ((Number / 1000000) > 0)
                {
                    if ((Number / 1000000) == 1)
                    {
                        //DE Grammatik Plural EIN => EINE               
                        words = words + NumbertoWordsDe(Number / 1000000) + "E MILLION ";
                    }
                    else
                    {
                        words = words + NumbertoWordsDe(Number / 1000000) + " MILLIONEN ";
                    }

                    Number %= 1000000;
                }

                #endregion Million

                #region Thousand

                if ((Number / 1000) > 0)
                {
                    words = words + NumbertoWordsDe(Number / 1000) + " TAUSEND ";
                    Number %= 1000;
                }

                #endregion Thousand

                #region Hundred

                if ((Number / 100) > 0)
                {
                    words = words + NumbertoWordsDe(Number / 100) + " HUNDERT ";
                    Number %= 100;
                }

                #endregion Hundred

                #region Tens and Ones

                if (Number > 0)
                {
                    var unitsMap = new[] { "NULL", "EIN", "ZWEI", "DREI", "VIER", "FÜNF", "SECHS", "SIEBEN", "ACHT", "NEUN", "ZEHN", "ELF", "ZWÖLF", "DREIZEHN", "VIERZEHN", "FÜNFZEHN", "SECHSZEHN", "SIEBZEHN", "ACHTZEHN", "NEUNZEHN", "ZWANZIG" };
                    var tensMap = new[] { "NULL", "ZEHN", "ZWANZIG", "DREIßIG", "VIERZIG", "FÜNFZIG", "SECHZIG", "SIEBZIG", "ACHTZIG", "NEUNZIG" };



                    // Values from 1 to 19 come straight from unitsMap. From 20 on the ones come
                    // first, joined by "UND": 21 gives "EIN UND ZWANZIG", and 20 gives "ZWANZIG"
                    // because it has no ones.
                    if (Number < 20)
                    {
                        words += unitsMap[Number];
                    }
                    else
                    {
                        if ((Number%10) > 0)
                        { words = words + unitsMap[Number%10] + " UND "; }
                        words += tensMap[Number/10];
                    }
                }

                #endregion Tens and Ones

                return words;
            }
        }

        #endregion
    }
}
