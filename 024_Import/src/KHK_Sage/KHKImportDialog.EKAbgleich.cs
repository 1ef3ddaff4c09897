/*
 * Reconciles imported purchase documents with their KHK source records and keeps the two mapping
 * tables dtBelege and dtBelegPos in step. Lonely_WE_Helper reads WE positions from a command and
 * gives each one a Bestellung, either new or taken from dictBE. It adds an article position there
 * and a linked FolgeArtikelPosition in the WE, and records each new pairing in the mapping tables.
 * The button handler runs TextImporterEK, which deletes empty EK invoices and credit notes that
 * have no reference. It then walks every mapped document to add missing positions, renumber them
 * and compare net and tax totals with the values stored in dtBelege. Both methods can write the
 * two data sets to XML with schema at the end.
 */
#pragma warning disable 612, 618

namespace Import.KHK_Sage
{
    using FiBuModul.Steuerschlüssel;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Windows.Forms;
    using WaWi.Belege.Base;
    using WaWi.Belege.Interfaces;
    using WindowsControlLibrary.Base;
    using WindowsControlLibrary.Base.Helper;
    using WindowsControlLibrary.Belege;
    using WindowsControlLibrary.Benutzerverwaltung;
    using WindowsControlLibrary.Globalization;
    using WindowsControlLibrary.Misc;
    using WindowsControlLibrary.SpecialControls.Einheiten;
    using WindowsControlLibrary.ZephirEinrichtung;


    public partial class KHKImportDialog : Form
    {

        #region EK
        /// <summary>
        /// Handles each distinct BelID/BelPosID pair with PosType 1 from the reader. For each, it
        /// builds a Bestellung article position and a FolgeArtikelPosition in the WE document that
        /// points to it. dictBE is keyed by the WE's KHK ID, so later rows of the same WE reuse
        /// that Bestellung, in this call or in any call given the same dictionary. The WE must
        /// already have a dtBelege row; rows whose WE has none are skipped. An unknown Steuercode
        /// throws and ends the whole reader loop, and positions saved before that stay saved.
        /// </summary>
        void Lonely_WE_Helper(Token token, BelegController bc, Dictionary<int, BelegBase> dictBE, string Belegkennzeichen, SqlCommand command, string filenameBlg, string filenameBlgPos, bool SaveDS)
        {
            // Keys already handled in this call; List.Contains is a linear search, so the cost
            // grows with the square of the number of rows.
            List<long> WE_POS = new List<long>();
            using (SqlDataReader dr = command.ExecuteReader())
            {
                while (dr.Read())
                {
                    // Rows of any other PosType are read past without effect.
                    if (dr.GetInt16(dr.GetOrdinal("PosType")) == 1)
                    {
                        int belID = dr.GetInt32(dr.GetOrdinal("BelID"));
                        int bel_posID = dr.GetInt32(dr.GetOrdinal("BelPosID"));
                        // The key holds BelID in the high and BelPosID in the low 32 bits. Only
                        // the first reader row with a given key is processed, and every later
                        // row with the same key is skipped.
                        long we_posID = ((long)belID << 32) | (uint)bel_posID;
                        if (!WE_POS.Contains(we_posID))
                        {
                            WE_POS.Add(we_posID);
                            BelegBase beBase = null;
                            BelegBase weBase = null;
                            try
                            {
                                // Column 0 of the command's result is used as the WE's KHK
                                // document ID, the key looked up in dtBelege.
                                int weID = dr.GetInt32(0);
                                DataRow drBlg = dtBelege.Rows.Find(weID);
                                if (drBlg == null)
                                {
                                    // A continue inside the try still runs the finally; both
                                    // documents are still null there, so nothing leaves edit mode.
                                    continue;
                                }
                                int zpavWeID = (int)drBlg["ZpAvBelegID"];
                                // The ZpAv document mapped to this WE is loaded, history is
                                // switched off, Barzahlung is forced to true and edit mode is
                                // entered before any change.
                                weBase = bc.Lade_Beleg(zpavWeID);
                                weBase.History.Enabled = false;
                                weBase.Barzahlung = true;
                                if (!weBase.Editiermodus) weBase.QueryEditmode();


                                bool IsAdditionalBestellung = false;
                                // The first unmatched position of a WE creates the Bestellung and
                                // copies the WE's partner, dates, numbers and payment terms;
                                // IsAdditionalBestellung stays false so a dtBelege row is written
                                // for it further down.
                                if (!dictBE.TryGetValue(weID, out beBase))
                                {
                                    #region neu BE erstellen
                                    IsAdditionalBestellung = false;
                                    beBase = bc.Erzeuge_Beleg(BelegTyp.Bestellung, token, TypSchlüssel.Standard);
                                    beBase.Geschäftspartner = weBase.Geschäftspartner;
                                    beBase.BelegDatum = weBase.BelegDatum;
                                    beBase.BelegNummer = weBase.BelegNummer;
                                    beBase.BelegNummer2 = weBase.BelegNummer2;
                                    beBase.FälligkeitsDatum = weBase.FälligkeitsDatum;
                                    beBase.FälligkeitsDatum2 = weBase.FälligkeitsDatum2;
                                    beBase.Zahlungsbedingung = weBase.Zahlungsbedingung;
                                    dictBE.Add(weID, beBase);
                                    BestellungTextPosition tp = new BestellungTextPosition(beBase);
                                    // The text position puts a note into the generated Bestellung
                                    // itself that names the WE number.
                                    tp.Rtf = Converter.ConvertTextToRtf("Das ist ein automatisch erstellter Beleg, da mindestens 1 Pos. des WE " + weBase.BelegNummer.ToString() + " keiner Bestellung zugeordnet ist!", SchriftartVoreinstellungen.BelegTextzeilen);
                                    tp.Save();
                                    #endregion
                                }
                                else
                                {
                                    IsAdditionalBestellung = true;
                                    // An existing Bestellung has left edit mode in the finally of
                                    // the round that created or last extended it, so it is put
                                    // back into edit mode here.
                                    if (!beBase.Editiermodus) beBase.QueryEditmode();
                                }

                                beBase.History.Enabled = false;
                                beBase.Barzahlung = true;

                                #region Bestellposition erstellen
                                BasisArtikelPosition bap = new BasisArtikelPosition(beBase, PositionsTyp.ArtikelPosition);
                                bap.ArtikelNummer = dr.GetString(dr.GetOrdinal("Artikelnummer"));
                                DataRow artRow = dtArtikel.Rows.Find(bap.ArtikelNummer);
                                // If the article number has no row in dtArtikel, ArtikelID is not
                                // set and the position keeps only the number.
                                if (artRow != null) bap.ArtikelID = (int)artRow["ZpAvVariantenID"];
                                bap.Menge = dr.GetDecimal(dr.GetOrdinal("Menge"));
                                bap.Rabatt = dr.GetDecimal(dr.GetOrdinal("Rabatt"));
                                bap.EinzelPreis = dr.GetDecimal(dr.GetOrdinal("Einzelpreis"));
                                bap.Bezeichnung1 = dr.GetString(dr.GetOrdinal("Bezeichnung1"));
                                int index_bez2 = dr.GetOrdinal("Bezeichnung2");
                                // A DB null Bezeichnung2 becomes an empty string; Bezeichnung1 and
                                // the other string columns are read without a null check, and
                                // GetString throws on DB null.
                                bap.Bezeichnung2 = dr.IsDBNull(index_bez2) ? "" : dr.GetString(index_bez2);
                                bap.Rabatt = dr.GetDecimal(dr.GetOrdinal("Rabatt"));
                                // The unit is looked up by the Mengeneinheit match code and
                                // wrapped in WaWiEinheitModus.Fakturierung.
                                bap.WaWiEinheit = new WaWiEinheit(EinheitenTabelle.GetEinheitByMatchCode(dr.GetString(dr.GetOrdinal("Mengeneinheit"))), WaWiEinheitModus.Fakturierung);
                                bap.FälligkeitsDatum = dr.GetDateTime(dr.GetOrdinal("Liefertermin"));
                                decimal preisdelta = bap.GesamtPreisBrutto - dr.GetDecimal(dr.GetOrdinal("GesamtpreisInternBrutto"));
                                // Convert.ToInt16 accepts the column in any numeric type whose
                                // value fits a short.
                                short steuerSchlüssel = Convert.ToInt16(dr.GetValue(dr.GetOrdinal("Steuercode")));
                                Steuerschlüssel steuerEK;
                                // Resolved tax keys are cached in dictSteuerschlüssel, so each
                                // code is resolved against the database or the defaults at most
                                // once while the dictionary holds it.
                                if (!dictSteuerschlüssel.TryGetValue(steuerSchlüssel, out steuerEK))
                                {
                                    if (steuerSchlüssel == 0 || steuerSchlüssel == 10)
                                    {
                                        // Codes 0 and 10 both map to an active key with rate 0,
                                        // Schluesselart 2 and an input tax account; getScalar
                                        // yields a single ID, so only that one is used if several
                                        // rows match.
                                        object oSteuerschlüsselIDs = dbConn.getScalar("SELECT SteuerschluesselID FROM steuerschluessel WHERE bAktiv=1 AND fpSteuersatz=0 AND eSchluesselart=2 AND VStKonto IS NOT NULL");
                                        steuerEK = new Steuerschlüssel(User.Current, Convert.ToInt32(oSteuerschlüsselIDs));
                                    }
                                    else if (steuerSchlüssel == 101)
                                    {
                                        // Code 101 maps to the standard EK key of the current
                                        // user.
                                        steuerEK = Steuerschlüssel.GetStandardSchlüsselEK(User.Current);
                                    }
                                    else
                                    {
                                        throw new ArgumentException("Create_BAP_EK: Steuercode=" + steuerSchlüssel.ToString());
                                    }
                                    dictSteuerschlüssel.Add(steuerSchlüssel, steuerEK);
                                }
                                bap.Steuerschlüssel = steuerEK;
                                beBase.SteuerschlüsselTest(steuerEK.ID);
                                bap.Save();
                                bap.Only4Import_SetData(true, default, default, default, default);
                                beBase.Save();
                                // Both dummy counters step down until the key lookup of dtBelegPos
                                // no longer finds them, so the new row gets a key not yet in the
                                // table; they are members, so the next call continues from the
                                // last value.
                                while (dtBelegPos.Rows.Contains(dummyKHKBelegID))
                                    dummyKHKBelegID--;
                                while (dtBelegPos.Rows.Contains(dummyKHKBelegPosID))
                                    dummyKHKBelegPosID--;
                                // The Bestellung position has no KHK source record, so it is
                                // mapped with the dummy IDs and type 'B'.
                                DataRow dsBelegPosRow = dtBelegPos.NewRow();
                                dsBelegPosRow["KHKBelegID"] = dummyKHKBelegID;
                                dsBelegPosRow["KHKBelegPosID"] = dummyKHKBelegPosID;
                                dsBelegPosRow["ZpAvBelegID"] = beBase.ID;
                                dsBelegPosRow["ZpAvBelegPosID"] = bap.ID;
                                dsBelegPosRow["ZpAvBelegPosTyp"] = 'B';
                                dtBelegPos.Rows.Add(dsBelegPosRow);

                                // Only a newly created Bestellung gets a dtBelege row, marked by
                                // KHKBelegTyp "-" and the dummy KHK ID; TextImporterEK skips rows
                                // whose KHK ID is -1 or negative.
                                if (!IsAdditionalBestellung)
                                {
                                    DataRow dsBelegRow = dtBelege.NewRow();
                                    dsBelegRow["KHKBelegID"] = dummyKHKBelegID;
                                    dsBelegRow["KHKBelegTyp"] = "-";
                                    dsBelegRow["KHKBelegVorID"] = 0; // Ausgangsdokument ist ein WE und keine BE
                                    dsBelegRow["ZpAvBelegID"] = beBase.ID;
                                    dsBelegRow["ZpAvBelegTyp"] = beBase.BelegTyp.TypName();
                                    dsBelegRow["BruttoNetto"] = beBase.BruttoNetto== BruttoNetto.Brutto;
                                    // Netto is stored as gross total minus tax, read after the
                                    // Bestellung was saved with its new position.
                                    dsBelegRow["Netto"] = beBase.BruttoGesamtWert - beBase.SteuerBetrag;
                                    dsBelegRow["Tax"] = beBase.SteuerBetrag;
                                    dtBelege.Rows.Add(dsBelegRow);
                                }
                                #endregion

                                #region Wareneingangsposition erstellen
                                // The WE gets a follow-up position built from the Bestellung
                                // position with the same quantity, which links the two documents;
                                // only the discount is read again from the row.
                                FolgeArtikelPosition fap = new FolgeArtikelPosition(weBase, bap, bap.Menge);
                                fap.Rabatt = dr.GetDecimal(dr.GetOrdinal("Rabatt"));
                                decimal preisdelta2 = fap.GesamtPreisBrutto - dr.GetDecimal(dr.GetOrdinal("GesamtpreisInternBrutto"));
                                fap.Save();
                                weBase.Save();
                                int belPosId = dr.GetInt32(dr.GetOrdinal("BelPosID"));
                                // The WE position is mapped under its real KHK IDs with type 'F',
                                // unless that BelPosID is already a key in dtBelegPos.
                                if (!dtBelegPos.Rows.Contains(belPosId))
                                {
                                    dsBelegPosRow = dtBelegPos.NewRow();
                                    dsBelegPosRow["KHKBelegID"] = weID;
                                    dsBelegPosRow["KHKBelegPosID"] = belPosId;
                                    dsBelegPosRow["ZpAvBelegID"] = weBase.ID;
                                    dsBelegPosRow["ZpAvBelegPosID"] = fap.ID;
                                    dsBelegPosRow["ZpAvBelegPosTyp"] = 'F';
                                    dtBelegPos.Rows.Add(dsBelegPosRow);
                                }
                                if (!dtBelege.Rows.Contains(weID))
                                {
                                    DataRow dsBelegRow = dtBelege.NewRow();
                                    dsBelegRow["KHKBelegID"] = weID;
                                    dsBelegRow["KHKBelegTyp"] = "ELL";
                                    dsBelegRow["KHKBelegVorID"] = dr.GetInt32(dr.GetOrdinal("VorID"));
                                    dsBelegRow["ZpAvBelegID"] = weBase.ID;
                                    dsBelegRow["ZpAvBelegTyp"] = weBase.BelegTyp.TypName();
                                    dsBelegRow["BruttoNetto"] = weBase.BruttoNetto == BruttoNetto.Brutto;
                                    dsBelegRow["Netto"] = weBase.BruttoGesamtWert - weBase.SteuerBetrag;
                                    dsBelegRow["Tax"] = weBase.SteuerBetrag;
                                    dtBelege.Rows.Add(dsBelegRow);
                                }
                                #endregion
                            }
                            finally
                            {
                                // Both documents leave edit mode whether the round ends normally,
                                // by continue or by an exception.
                                if (beBase!=null && beBase.Editiermodus) beBase.LeaveEditmode();
                                if (weBase !=null&&weBase.Editiermodus) weBase.LeaveEditmode();
                            }
                        }
                    }
                }
            }
            // Written once after all rows, and only when SaveDS is set and both the data set and
            // its file name are non-null.
            if (SaveDS)
            {
                if (dsBelege!=null&&filenameBlg!=null) dsBelege.WriteXml(filenameBlg, XmlWriteMode.WriteSchema);
                if (dsBelegPos!=null&&filenameBlgPos!=null) dsBelegPos.WriteXml(filenameBlgPos, XmlWriteMode.WriteSchema);
            }
        }

        /// <summary>
        /// Ignores sender and event arguments and runs TextImporterEK synchronously, so the caller
        /// waits until the whole reconciliation has ended before either message box appears.
        /// </summary>
        private void button17_Click(object sender, EventArgs e)
        {
            // Events are cached during the import. EndCacheEvents runs in the finally so they are
            // released even after an exception. The OK box is shown only on success; an exception
            // shows its message instead.
            ZephirEvents.BeginCacheEvents();
            try
            {
                TextImporterEK();
            }
            catch (Exception ex)
            {
                string s = ex.Message;
                MessageBox.Show(this, s);
                return;
            }
            finally
            {
                ZephirEvents.EndCacheEvents(ZephirBaseForm4.MainWindow);
            }
            MessageBox.Show(this, Sprachtools.Translate("OK"));
        }


        /// <summary>
        /// Reconciles every document mapped in dtBelege with its KHK source. It first deletes empty
        /// EK invoices and credit notes without references, then syncs positions per document and
        /// finally checks the totals. dsBelege and dsBelegPos are set to null before
        /// Create_DS_Belege and Create_DS_BelegPos are called, and the file names these return are
        /// where both data sets are written at the end.
        /// </summary>
        void TextImporterEK()
        {
            Token token = new Token();
            BelegController bc = BelegController.CreateBelegControllerStrong("Beleg-Checker");

            dsBelege = null;
            dsBelegPos = null;
            string filenameBlg = Create_DS_Belege(true);
            string filenameBlgPos = Create_DS_BelegPos(true);

            // Counts the PosType 1 rows the KHK source holds for one BelID; the JOIN leaves out
            // positions whose header row is missing.
            string kHKEKBelegeCommandTextBLG = @"SELECT p.BelID,COUNT(*)
  FROM KHKEKBelegePositionen p
  JOIN KHKEKBelege b ON p.BelID=b.BelID
  WHERE p.BelID={0} AND p.PosType=1
  GROUP BY p.BelID";
            // Finds any reference row naming the KHK ID as BelID or in Referenz1 to Referenz5; a
            // single row is enough to keep the document.
            string chkEkReferenzCommandText = @"SELECT BelID
  FROM KHKEKBelegePositionenReferenz
  WHERE {0} IN (BelID,Referenz1,Referenz2,Referenz3,Referenz4,Referenz5)";

            // IDs of deleted documents; their dtBelege rows are removed only after the loop,
            // because removing rows from dtBelege.Rows during a foreach over it makes the
            // enumerator throw.
            List<int> del_lst = new List<int>();

            // Any exception ends this first step without a message; documents deleted up to then
            // are already in del_lst, and their rows are still removed below.
            try
            {
                foreach (DataRow drBlg in dtBelege.Rows)
                {
                    int khkID = (int)drBlg["KHKBelegID"];
                    if (khkID == -1) continue; // Dummy Ausgleich BE für allein WE
                    int anz_bel_pos = 0;
                    // GetCommand is given the table adapter's connection and the formatted SQL;
                    // this reader is disposed before the reference query below opens its own.
                    using (SqlDataReader drBlgPos = GetCommand(kHKEKBelegeTableAdapter.Connection, string.Format(kHKEKBelegeCommandTextBLG, khkID)).ExecuteReader())
                    {
                        // With no PosType 1 rows the query returns no row, and anz_bel_pos stays
                        // 0.
                        if (drBlgPos.Read())
                        {
                            anz_bel_pos = drBlgPos.GetInt32(1);
                        }
                    }
                    BelegBase b = null;
                    try
                    {
                        // A document that fails to load with any exception is skipped and stays in
                        // dtBelege.
                        b = bc.Lade_Beleg((int)drBlg["ZpAvBelegID"]);
                    }
                    catch (Exception ex0)
                    {
                        string m = (string)drBlg.ItemArray[4];
                        continue;
                    }
                    if (b != null)
                    {
                        // Only zero ZpAv article positions against exactly one KHK PosType 1 row
                        // can lead to deletion, and only for an Einkaufsrechnung or
                        // Einkaufsgutschrift without a reference row. Example: 0 against 1 with no
                        // reference deletes; 0 against 2, or 1 against 0, keeps the document.
                        if (b.ArtikelPositionen.Count!= anz_bel_pos)
                        {
                            if (b.ArtikelPositionen.Count==0 && anz_bel_pos==1)
                            { 
                                if( (b.BelegTyp == BelegTyp.Einkaufsrechnung || b.BelegTyp == BelegTyp.Einkaufsgutschrift))
                                {
                                    using (SqlDataReader drChkReferenz = GetCommand(kHKEKBelegeTableAdapter.Connection, string.Format(chkEkReferenzCommandText, khkID)).ExecuteReader())
                                    {
                                        if (!drChkReferenz.Read())
                                        {
                                            if (!b.Editiermodus) b.QueryEditmode();
                                            b.Delete(false, false);
                                            // The ID is collected so that the matching dtBelege
                                            // row can be dropped after the loop.
                                            del_lst.Add(b.ID);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e0)
            {
                string s = e0.Message;
            }
            // Each ID removes the first dtBelege row whose ZpAvBelegID matches; further rows with
            // the same ID stay.
            foreach(int id in del_lst)
            {
                DataRow drDel = null;
                foreach (DataRow drBlg in dtBelege.Rows)
                {
                    if ((int)drBlg["ZpAvBelegID"]== id)
                    {
                        drDel = drBlg;
                        break;
                    }
                }
                if (drDel != null)
                { 
                    dtBelege.Rows.Remove(drDel);
                }
            }



            // Columns used by ordinal below: 0 BelPosID, 1 Index, 2 Position, 3 PosType, 4
            // Artikelnummer, 5 Bezeichnung1, 7 Einzelpreis, 9 GesamtpreisInternBrutto, 10
            // Langtext, 11 Menge. Only Mandant 1 is read, ordered by Index, so rows arrive in
            // source order.
            string kHKEKBelegePositionenCommandText = @"SELECT
BelPosID,[Index],Position,PosType,Artikelnummer,
Bezeichnung1,Bezeichnung2,Einzelpreis,Gesamtpreis,GesamtpreisInternBrutto,
Langtext,Menge
 FROM KHKEKBelegePositionen
 WHERE Mandant=1 AND BelID={0}
 ORDER BY [Index]";

            // Only an ApplicationException from Lade_Beleg skips a row; any other exception leaves
            // the method, and the XML files are then not written.
            foreach (DataRow drBlg in dtBelege.Rows)
            {
                int zpavBlgID = (int)drBlg["ZpAvBelegID"];
                BelegBase blgBase = null;
                try
                {
                    blgBase = bc.Lade_Beleg(zpavBlgID);
                }
                catch (ApplicationException apex)
                {
                    continue;
                }
                try
                {
                    // Edit mode is entered before the dummy check, so dummy rows also go through
                    // the finally, which leaves it again.
                    if (!blgBase.Editiermodus) blgBase.QueryEditmode();

                    // SollNetto and SollTax stay 0 when the reader returns no rows, and the totals
                    // check then compares against zero.
                    decimal SollNetto = 0, SollTax = 0;

                    bool SollFirst = true;


                    int khkBlgID = (int)drBlg["KHKBelegID"];
                    if (khkBlgID < 0) continue;    // Dummy Ausgleich BE für allein WE
                    using (SqlDataReader drBlgPos = GetCommand(kHKEKBelegeTableAdapter.Connection, string.Format(kHKEKBelegePositionenCommandText, khkBlgID)).ExecuteReader())
                    {
                        while (drBlgPos.Read())
                        {
                            // A DB null article number is never taken as the MTZ number; an
                            // unmapped MTZ row becomes a raw material position.
                            bool mtzPos = !drBlgPos.IsDBNull(4) && drBlgPos.GetString(4) == "10000292";  // MTZ
                            // The target totals are read once, on the first row, from the dtBelege
                            // row found by the KHK ID.
                            if (SollFirst)
                            {
                                SollFirst = false;
                                DataRow drBlgSoll = dtBelege.Rows.Find(khkBlgID);
                                if (drBlgSoll != null)
                                {
                                    SollNetto = Convert.ToDecimal(drBlgSoll["Netto"]);
                                    SollTax = Convert.ToDecimal(drBlgSoll["Tax"]);
                                }
                            }
                            bool found = false;
                            int posIndex = drBlgPos.GetInt32(1);
                            int belPosID = drBlgPos.GetInt32(0);
                            // The cast expects PosType as a short; 1 is handled as an article row,
                            // 2 and 3 as text rows, and any other type is ignored.
                            short typeNr = (short)drBlgPos.GetValue(3);
                            if (typeNr == 1)
                            {
                                // Find searches the primary key of dtBelegPos with the KHK
                                // position ID; a hit means this source position is already mapped
                                // to a ZpAv position.
                                DataRow drChkBlgPos = dtBelegPos.Rows.Find(belPosID);
                                if (drChkBlgPos == null)
                                {
                                    if (mtzPos)
                                    {
                                        BasisArtikelPosition bap = new BasisArtikelPosition(blgBase, PositionsTyp.Rohstoffposition);
                                        bap.BelegPositionsNummer = drBlgPos.GetString(2);
                                        bap.BelegPosition = posIndex;
                                        bap.ArtikelNummer = drBlgPos.GetString(4);
                                        // A Netto document takes the source unit price as it is;
                                        // otherwise the price is multiplied by the Steuersatz of
                                        // the sales tax key in fibuParam.
                                        bap.EinzelPreis = blgBase.BruttoNetto==BruttoNetto.Netto ? drBlgPos.GetDecimal(7) : drBlgPos.GetDecimal(7)*fibuParam.SteuerschlüsselVerkauf.Steuersatz;  // falls notwendig
                                        bap.Menge = drBlgPos.GetDecimal(11);
                                        bap.Bezeichnung1 = drBlgPos.GetString(5);
                                        decimal delta = bap.GesamtPreisBrutto - drBlgPos.GetDecimal(9);
                                        // The raw material position is linked to the first
                                        // existing article position with a different article
                                        // number and no follow-up position; if none qualifies it
                                        // stays unlinked.
                                        if (blgBase.ArtikelPositionen.Count>0)
                                        {
                                            foreach (var blgAP in blgBase.ArtikelPositionen)
                                            {
                                                if (blgAP.ArtikelNummer != bap.ArtikelNummer && !blgAP.HatFolgeposition)
                                                {

                                                    bap.Only4Import_SetzeParameterFürRohstoffPosition(blgAP.ID);
                                                    break;
                                                }
                                            }
                                        }
                                        // Only4Import_SetData gets the new quantity for each of
                                        // its three quantity arguments before the position is
                                        // saved.
                                        bap.Only4Import_SetData(true, bap.Menge, bap.Menge, bap.Menge, default);
                                        bap.Save();
                                        if (!dtBelegPos.Rows.Contains(belPosID))
                                        {
                                            DataRow dsBelegPosRow = dtBelegPos.NewRow();
                                            dsBelegPosRow["KHKBelegID"] = khkBlgID;
                                            dsBelegPosRow["KHKBelegPosID"] = belPosID;
                                            dsBelegPosRow["ZpAvBelegID"] = blgBase.ID;
                                            dsBelegPosRow["ZpAvBelegPosID"] = bap.ID;
                                            dsBelegPosRow["ZpAvBelegPosTyp"] = 'B';
                                            dtBelegPos.Rows.Add(dsBelegPosRow);
                                        }
                                    }
                                    else
                                    {
                                        // A non-MTZ article row without a mapping is not created.
                                        // Only a notification is sent, naming the KHK ID and the
                                        // document type, or ??? when the dtBelege row is missing.
                                        DataRow drBlgSoll = dtBelege.Rows.Find(khkBlgID);
                                        if (drBlgSoll != null)
                                            ZephirEvents.Notification("Beleg " + drBlgSoll["KHKBelegTyp"].ToString() + " KHKID=" + khkBlgID.ToString() + " fehlt Pos.");
                                        else
                                            ZephirEvents.Notification("Beleg ??? KHKID=" + khkBlgID.ToString() + " fehlt Pos.");
                                    }
                                }
                                else
                                {
                                    bool UdpNecessary = false;
                                    int zpavBelPosId = (int)drChkBlgPos["ZpAvBelegPosID"];
                                    // The stored type char decides where GetByID looks first ('B'
                                    // passes true); if nothing is found, the opposite flag is
                                    // tried.
                                    IArtikelPosition blgAP = blgBase.ArtikelPositionen.GetByID(zpavBelPosId, (char)drChkBlgPos["ZpAvBelegPosTyp"] == 'B');
                                    if (blgAP == null) blgAP = blgBase.ArtikelPositionen.GetByID(zpavBelPosId, !((char)drChkBlgPos["ZpAvBelegPosTyp"] == 'B'));

                                    if (blgAP != null)
                                    {
                                        // Position index and number are copied from the source,
                                        // and the position is saved only when at least one of them
                                        // changed.
                                        if (blgAP.BelegPosition != posIndex)
                                        {
                                            blgAP.BelegPosition = posIndex;
                                            UdpNecessary = true;
                                        }
                                        string pNr = drBlgPos.GetString(2);
                                        if (blgAP.BelegPositionsNummer != pNr)
                                        {
                                            blgAP.BelegPositionsNummer = pNr;
                                            UdpNecessary = true;
                                        }
                                        if (UdpNecessary)
                                            blgAP.Save();
                                    }
                                }
                            }
                            else if (typeNr == 2)
                            {
                                // A type 2 row is matched against existing text positions by their
                                // Text. The first match takes the source index, saved only if it
                                // changed; without a match a new text position is created from
                                // Langtext and mapped with type 'T'. A DB null Langtext is
                                // skipped.
                                if (!drBlgPos.IsDBNull(10))
                                {
                                    string s = drBlgPos.GetString(10);
                                    if (s != null)
                                    {
                                        foreach (IPosition p in blgBase.Positionen)
                                        {
                                            if (p.PositionsTyp == PositionsTyp.Textposition)
                                            {
                                                ITextPosition tp = p as ITextPosition;
                                                if (tp.Text == s)
                                                {
                                                    if (tp.BelegPosition != posIndex)
                                                    {
                                                        tp.BelegPosition = posIndex;
                                                        tp.Save();
                                                    }
                                                    found = true;
                                                    break;
                                                }
                                            }
                                        }
                                        if (!found)
                                        {
                                            BestellungTextPosition tp = new BestellungTextPosition(blgBase);
                                            tp.Rtf = Converter.ConvertTextToRtf(s, SchriftartVoreinstellungen.BelegTextzeilen);
                                            tp.BelegPosition = posIndex;
                                            tp.Save();
                                            if (!dtBelegPos.Rows.Contains(belPosID))
                                            {
                                                DataRow dsBelegPosRow = dtBelegPos.NewRow();
                                                dsBelegPosRow["KHKBelegID"] = khkBlgID;
                                                dsBelegPosRow["KHKBelegPosID"] = belPosID;
                                                dsBelegPosRow["ZpAvBelegID"] = blgBase.ID;
                                                dsBelegPosRow["ZpAvBelegPosID"] = tp.ID;
                                                dsBelegPosRow["ZpAvBelegPosTyp"] = 'T';
                                                dtBelegPos.Rows.Add(dsBelegPosRow);
                                            }

                                        }
                                    }
                                }
                            }
                            else if (typeNr == 3)
                            {
                                // Type 3 works like type 2 but compares the plain text converted
                                // from each text position's Rtf.
                                if (!drBlgPos.IsDBNull(10))
                                {
                                    string s = drBlgPos.GetString(10);
                                    if (s != null)
                                    {
                                        foreach (IPosition p in blgBase.Positionen)
                                        {
                                            if (p.PositionsTyp == PositionsTyp.Textposition)
                                            {
                                                ITextPosition tp = p as ITextPosition;
                                                if (Converter.ConvertRtfToText(tp.Rtf) == s)
                                                {
                                                    if (tp.BelegPosition != posIndex)
                                                    {
                                                        tp.BelegPosition = posIndex;
                                                        tp.Save();
                                                    }
                                                    found = true;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    if (!found)
                                    {
                                        BestellungTextPosition tp = new BestellungTextPosition(blgBase);
                                        tp.Rtf = Converter.ConvertTextToRtf(s, SchriftartVoreinstellungen.BelegTextzeilen);
                                        tp.BelegPosition = posIndex;
                                        tp.Save();
                                        if (!dtBelegPos.Rows.Contains(belPosID))
                                        {
                                            DataRow dsBelegPosRow = dtBelegPos.NewRow();
                                            dsBelegPosRow["KHKBelegID"] = khkBlgID;
                                            dsBelegPosRow["KHKBelegPosID"] = belPosID;
                                            dsBelegPosRow["ZpAvBelegID"] = blgBase.ID;
                                            dsBelegPosRow["ZpAvBelegPosID"] = tp.ID;
                                            dsBelegPosRow["ZpAvBelegPosTyp"] = 'T';
                                            dtBelegPos.Rows.Add(dsBelegPosRow);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // After any change, positions are rebuilt in BelegPosition order. Article
                    // positions claim their numbers first, then the other positions; one whose
                    // number is already taken goes to switchLst and later gets the lowest free
                    // number. Example: article positions at 1 and 2 plus a text position at 2 move
                    // the text position to 3, and Positionen is refilled as 1, 2, 3.
                    if (blgBase.Modified)
                    {
                        List<IPosition> switchLst = new List<IPosition>();
                        SortedDictionary<int, IPosition> sortedPositions = new SortedDictionary<int, IPosition>();
                        foreach (var p in blgBase.ArtikelPositionen)
                        {
                            if (sortedPositions.ContainsKey(p.BelegPosition))
                            {
                                switchLst.Add(p);
                            }
                            else
                            {
                                sortedPositions.Add(p.BelegPosition, p);
                            }
                        }
                        foreach (var p in blgBase.Positionen)
                        {
                            if (!(p is IArtikelPosition))
                            {
                                if (sortedPositions.ContainsKey(p.BelegPosition))
                                {
                                    switchLst.Add(p);
                                }
                                else
                                {
                                    sortedPositions.Add(p.BelegPosition, p);
                                }
                            }
                        }
                        // newPosition is not reset between entries, and each number handed out is
                        // added to sortedPositions, so every later duplicate gets a higher number.
                        int newPosition = 1;
                        if (switchLst.Count > 0)
                        {
                            foreach (var p in switchLst)
                            {
                                while (sortedPositions.ContainsKey(newPosition))
                                    newPosition++;
                                p.BelegPosition = newPosition;
                                sortedPositions.Add(newPosition, p);
                                p.Save();
                            }
                        }
                        // Positionen is cleared and refilled with the same position objects in key
                        // order, then the document is saved once.
                        blgBase.Positionen.Clear();
                        foreach (var key in sortedPositions.Keys)
                            blgBase.Positionen.Add(sortedPositions[key]);
                        blgBase.Save();
                    }
                    // The totals after the sync are compared with the targets; a difference in
                    // either starts the checks below.
                    decimal Netto = blgBase.NettoGesamtWert;
                    decimal Tax = blgBase.SteuerBetrag;
                    if (SollNetto != Netto || SollTax != Tax)
                    {
                        int cntPosArtikel = blgBase.ArtikelPositionen.Count;
                        // Handles a net total twice the target; Math.Round on decimal uses
                        // banker's rounding at two places. Example: Netto 201.00 halves to 100.50,
                        // which matches a SollNetto of 100.50.
                        if (Math.Round(Netto / 2, 2) == SollNetto)
                        {
                            // Only an Einkaufsrechnung or Einkaufsgutschrift is repaired here;
                            // other document types in this case get neither a change nor a
                            // notification.
                            if (blgBase.BelegTyp == BelegTyp.Einkaufsrechnung || blgBase.BelegTyp == BelegTyp.Einkaufsgutschrift)
                            {
                                // Positions with InRechnung 0 are counted in cntLeistung, all
                                // others in cntArtikel.
                                int cntLeistung = 0;
                                int cntArtikel = 0;
                                foreach (IArtikelPosition aP in blgBase.ArtikelPositionen)
                                {
                                    if (aP.InRechnung == 0)
                                    {
                                        cntLeistung++;
                                    }
                                    else
                                    {
                                        cntArtikel++;
                                    }
                                }
                                {
                                    Dictionary<int, decimal> kBuffer = new Dictionary<int, decimal>();
                                    // Positions are zeroed with a discount of 100, and their old
                                    // discount is kept in kBuffer. With equal non-empty groups,
                                    // every position with InRechnung not 0 is zeroed; with one
                                    // group empty, the first half of all positions, rounded up.
                                    // Example: 4 positions step the counter 4, 2, 0 and zero 2; 3
                                    // positions step 3, 1, -1 and also zero 2. With unequal
                                    // non-empty groups nothing changes.
                                    if (cntArtikel == cntLeistung|| cntLeistung==0 || cntArtikel==0)
                                    {
                                        foreach (IArtikelPosition aP in blgBase.ArtikelPositionen)
                                        {
                                            if (aP.InRechnung != 0|| cntLeistung == 0 || cntArtikel == 0)
                                            {
                                                kBuffer.Add(aP.ID, aP.Rabatt);
                                                aP.Rabatt = 100;
                                                aP.Save();
                                            }
                                            if (cntLeistung == 0)
                                            {
                                                cntArtikel -= 2;
                                                if (cntArtikel > 0) continue;
                                                break;
                                            }
                                            else if (cntArtikel == 0)
                                            {
                                                cntLeistung -= 2;
                                                if (cntLeistung <= 0) break;
                                            }
                                        }
                                    }
                                    {
                                        {
                                            decimal cNetto = blgBase.NettoGesamtWert;
                                            decimal cTax = blgBase.SteuerBetrag;
                                            // Both totals must match. The zeroed
                                            // positions are then deleted; otherwise their saved
                                            // discounts are put back. Both branches continue with
                                            // the next document, and the finally still leaves edit
                                            // mode.
                                            if (SollNetto == cNetto && SollTax == cTax)
                                            {
                                                foreach (var key in kBuffer.Keys)
                                                {
                                                    // GetByID is tried with false and then true, the
                                                    // same two-way lookup as in the position sync.
                                                    IArtikelPosition ap = blgBase.ArtikelPositionen.GetByID(key, false);
                                                    if (ap == null) ap = blgBase.ArtikelPositionen.GetByID(key, true);
                                                    if (ap != null)
                                                    {
                                                        ap.Delete();
                                                    }
                                                }
                                                continue;
                                            }
                                            foreach (var key in kBuffer.Keys)
                                            {
                                                IArtikelPosition ap = blgBase.ArtikelPositionen.GetByID(key, false);
                                                if (ap == null) ap = blgBase.ArtikelPositionen.GetByID(key, true);
                                                if (ap != null)
                                                {
                                                    ap.Rabatt = kBuffer[key];
                                                    ap.Save();
                                                }
                                            }
                                            continue;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Outside the doubled case only a net difference is examined; a
                            // difference in tax alone produces no message.
                            decimal diff = SollNetto - Netto;
                            if (diff != 0)
                            {
                                // A zero net total is replaced by a tiny value so the division
                                // cannot throw; any non-zero SollNetto then gives a very large
                                // ratio and a message.
                                if (Netto == 0) Netto = 0.000000001M;
                                // No message is sent when the target equals the current net times
                                // the sales Steuersatz to three places. Example: SollNetto 238 and
                                // Netto 200 give 1.19, which is compared with the Steuersatz as
                                // stored.
                                if (Math.Round(SollNetto / Netto, 3) != fibuParam.SteuerschlüsselVerkauf.Steuersatz)
                                {
                                    // Documents whose first article position has MTZ in
                                    // Bezeichnung2 also get no message; others get a notification
                                    // with type, number, difference and both targets.
                                    if(blgBase.ArtikelPositionen.Count>0&&blgBase.ArtikelPositionen[0].Bezeichnung2.Contains("MTZ"))
                                    {

                                    }else ZephirEvents.Notification(Sprachtools.Translate("Beleg {0} {1} mit {2} Differenz.\r\n    Soll: {3} Steuer: {4}", blgBase.BelegTyp.TypName(), blgBase.BelegNummer, diff, SollNetto, SollTax));
                                }
                            }
                        }

                    }
                }
                finally
                {
                    // Leaves edit mode after every document, also after a continue or an
                    // exception.
                    if (blgBase.Editiermodus) blgBase.LeaveEditmode();
                }
            }
            // Both data sets are written back only when the loop finishes; an exception that
            // escapes it skips both writes.
            if (filenameBlg != null && dsBelege != null) dsBelege.WriteXml(filenameBlg, XmlWriteMode.WriteSchema);
            if (filenameBlgPos != null && dsBelegPos != null) dsBelegPos.WriteXml(filenameBlgPos, XmlWriteMode.WriteSchema);
        }

        #endregion EK
    }
}
#pragma warning restore 612, 618
