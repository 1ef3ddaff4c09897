/*
 * Imports purchase documents from the KHK tables into einkaufbeleg documents, driven by buttons on
 * this form. buEK_Prep first gathers in dictOffeneBelege every KHK purchase document that has open
 * positions, plus every document linked to them through position references, and only then enables
 * the import buttons. button88 creates one target document head per gathered ID and records the
 * KHK-to-target mapping in dtBelege, which is written back to an XML file. button2 reloads that
 * mapping and fills positions, head text and footer text into the price-request and order
 * documents inside one database transaction. The static wait window ww is shared state:
 * EKBelege_Import_NeuesVerfahren reads it, so a caller must create it first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using WindowsControlLibrary.Base.Helper;
using DatabaseLibrary;
using WaWi.Geschäftspartner;
using WaWi.Artikel;
using WindowsControlLibrary;
using WaWi.Belege;
using System.Reflection;
using WindowsControlLibrary.Misc;
using WaWi.Belege.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Belege;
using WaWi.Belege.Interfaces;
using Logistik.Transportdienste;
using System.Reflection.Emit;

namespace Import.KHK_Sage
{
    public partial class KHKImportDialog : Form
    {
        /// <summary>
        /// Connection to the target database; the position import and button16 open their
        /// transactions on it.
        /// </summary>
        private DB_Connection dbConn;

        private DataSet dsArtikel, dsLfArtikel;
        private DataTable dtArtikel,dtLfArtikel;
        private DataSet dsGP;
        private DataTable dtGP;
        private DataSet dsBelege;
        private DataTable dtBelege;
        private DataSet dsBelegPos;
        /// <summary>
        /// dtBelege maps each KHK document ID to the target document ID and type. The head import
        /// fills it, and the position import reads it back to find which target document receives
        /// the positions.
        /// </summary>
        private DataTable dtBelegPos, dtBelegPosMis;

        private Dictionary<(int, int), int> dictGpNummer;
        private Dictionary<string, int> dictArtikelNummer;

        /// <summary>
        /// Shared progress window. Click handlers create it before calling import methods that step
        /// its progress bar, and close it and set it to null when they finish.
        /// </summary>
        private static WarteWin ww=null;
        /// <summary>
        /// Reflection handle used to write the creation date of a new document directly, so that
        /// the imported document carries the KHK document date instead of the import time.
        /// </summary>
        private static FieldInfo fiErstellt;
        /// <summary>
        /// Factor that combines year and number into one document number: belNr = Belegjahr *
        /// jahrMultiplikator + Belegnummer.
        /// </summary>
        private static long jahrMultiplikator;
        private static char[] splitChars = new char[] { '\r' };
        /// <summary>
        /// Loaded once per type, when the class is first used, from the named database view.
        /// </summary>
        private static ZephirDataTable zdtAnrd = ZephirDataTable.GetZdt("dbo.select_all_anreden");

        private static int minKontokorrentID = 1434143;
        private static Dictionary<string, Transportdienst> dictVersand;

        private IContainer components;
        private BindingSource bindingSource1;
        private privoTor privoTor;
        private privoTorTableAdapters.KHKArtikelTableAdapter kHKArtikelTableAdapter;
        private privoTorTableAdapters.KHKArtikelVariantenTableAdapter kHKArtikelVariantenTableAdapter;
        private privoTorTableAdapters.KHKKontokorrentTableAdapter kHKKontokorrentTableAdapter;
        private privoTorTableAdapters.TableAdapterManager tableAdapterManager;
        private privoTorTableAdapters.KHKAdressenTableAdapter kHKAdressenTableAdapter;
        private Button button1;
        private privoTorTableAdapters.KHKEKBelegeTableAdapter kHKEKBelegeTableAdapter;
        private privoTorTableAdapters.KHKEKBelegePositionenTableAdapter kHKEKBelegePositionenTableAdapter;
        private privoTorTableAdapters.KHKLagerplatzbestaendeTableAdapter kHKLagerplatzbestaendeTableAdapter;
        private privoTorTableAdapters.KHKZahlungskonditionenTableAdapter kHKZahlungskonditionenTableAdapter;
        private Button buGpImport;
        private Button button2;
        private privoTorTableAdapters.KHKArtikelLieferantTableAdapter kHKArtikelLieferantTableAdapter;
        private privoTorTableAdapters.KHKVKBelegeTableAdapter kHKVKBelegeTableAdapter;
        private privoTorTableAdapters.KHKVKBelegePositionenTableAdapter kHKVKBelegePositionenTableAdapter;
        private Button button5;
        private Button button6;
        private privoTorTableAdapters.KHKAnsprechpartnerTableAdapter kHKAnsprechpartnerTableAdapter;
        private privoTorTableAdapters.KHKBankverbindungenATableAdapter kHKBankverbindungenATableAdapter;
        private privoTorTableAdapters.KHKBankverbindungenDTableAdapter kHKBankverbindungenDTableAdapter;
        private privoTorTableAdapters.KHKArtikelLieferantPreise kHKArtikelLieferantPreise;
        private Button button8;
        private System.Windows.Forms.Label label1;
        private TextBox tbAnmeldung;
        private Button button9;
        private Button button10;
        private Button button11;
        private Button button12;
        private Button button13;
        private Button buVK_Prep;
        private Button button15;
        private Button buEK_Prep;
        private Button button14;
        private Button button16;
        private Button button88;
        private Button button17;
        private Button button3;
        private Button button4;
        private Button button7;
        private Button buVkPreislisten;

        /// <summary>
        /// Runs Lonely_Wareneingang_2 for KHK delivery notes (ELL) in its own transaction. The
        /// finally block rolls back only if Commit was not reached, which happens when an exception
        /// was shown.
        /// </summary>
        private void button16_Click(object sender, EventArgs e)
        {
            try
            {
                dbConn.BeginTransaction();
                Lonely_Wareneingang_2("ELL");

         


                dbConn.Commit();
            }
            catch (Exception ex)
            {
                string msg=ex.Message;
                MessageBox.Show(this, msg);
            }
            finally
            {
                if (dbConn.InTransaction) dbConn.Rollback();
            }
        }

        /// <summary>
        /// Links documents along the purchasing chain: price request to order, order to delivery
        /// note and to return, delivery note to return. The mapping and position datasets are
        /// written back to their XML files in the finally block even if one step throws. The
        /// exception itself is not caught here.
        /// </summary>
        private void button14_Click(object sender, EventArgs e)
        {
            this.Create_DS_Artikel();
            string xmlBelege = this.Create_DS_Belege(true);
            string xmlBelegPos = this.Create_DS_BelegPos(true);

            try
            {
                this.EK_Referenz_Abarbeiter("EPA", "EBB", false, false,0);
                this.EK_Referenz_Abarbeiter("EBB","ELL", false, false,0);
                this.EK_Referenz_Abarbeiter("EBB", "ELR", false, false,0);
                this.EK_Referenz_Abarbeiter("ELL", "ELR", false, false,0);

            }
            finally
            {
                // Both datasets are saved with schema, so a later load gets back the same columns
                // and keys.
                if((dsBelege != null) && (xmlBelege != null)) dsBelege.WriteXml(xmlBelege, XmlWriteMode.WriteSchema);
                if ((dsBelegPos != null) && (xmlBelegPos != null)) dsBelegPos.WriteXml(xmlBelegPos, XmlWriteMode.WriteSchema);
            }
        }

        /// <summary>
        /// Starts the head import after the user confirms. It creates the wait window that
        /// EKBelege_Import_NeuesVerfahren needs, and it caches application events for the whole
        /// run.
        /// </summary>
        private void button88_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, Sprachtools.Translate("Möchten sie den Belegkopf-Import starten"), "", MessageBoxButtons.YesNo,MessageBoxIcon.Question) == DialogResult.Yes)
            {
                ww = new WarteWin(Sprachtools.Translate("Belegkopf-Import..."), false);
                ww.progressBar1.Step = 1;
                

                try
                {
                    ww.Show();
                    ZephirEvents.BeginCacheEvents();
                    // Discards any mapping dataset held from an earlier run before
                    // Do_Import_EKBelege builds it again through Create_DS_Belege.
                    dsBelege = null; dtBelege = null;


                    ww.SetMessage(Sprachtools.Translate("EK-Belegkopf-Import..."));
                    ww.progressBar1.Value = 0;

                    // Lets the wait window paint before the long-running import blocks the UI
                    // thread.
                    Application.DoEvents();

                    Do_Import_EKBelege();

                }
                finally
                {
                    // Runs even after a failure, so the window is always closed and event caching
                    // is always ended.
                    ww.Close();
                    ww = null;
                    ZephirEvents.EndCacheEvents(this);
                }
            }
        }

        /// <summary>
        /// Starts the position import after the user confirms, with event caching wrapped around
        /// it. Do_Import_EKBelegPos shows its own errors and handles the rollback.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, Sprachtools.Translate("Möchten sie den Beleg-Import starten"), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                ZephirEvents.BeginCacheEvents();
                Do_Import_EKBelegPos();
                ZephirEvents.EndCacheEvents(this);
            }
        }

        /// <summary>
        /// Builds dictOffeneBelege, keyed by KHK BelID, with the value set to its Belegkennzeichen.
        /// The set starts with documents from 2015 onwards whose process positions are not yet
        /// fulfilled and have more ordered than delivered or more delivered than invoiced. The set
        /// then grows to include every document connected through position references.
        /// </summary>
        private void BelegPositionen_Sammler_EK()
        {
            string anfr = 
@"SELECT p.BelID
 FROM KHKEKVorgaengePositionen vp
 JOIN KHKEKBelegePositionen p ON vp.VorPosID=p.VorPosID
 JOIN KHKEKBelege b ON p.BelID=b.BelID
 WHERE b.Belegjahr>=2015 AND vp.GGErfuellt=0 AND
  (vp.GGBestellt>vp.GGGeliefert OR vp.GGGeliefert>vp.GGBerechnet)
 GROUP BY p.BelID";
            // alle Belege mit offenen Positionen

            dictOffeneBelege.Clear();
            // Both collections are refilled from scratch on each call, so preparing a second time
            // does not keep stale IDs.
            slOffeneBelegPos.Clear();
            // Seeds the set. The reader value is inserted with an empty marker, which the last
            // step replaces with the real Belegkennzeichen.
            using (SqlDataReader dr = GetCommand(kHKEKBelegeTableAdapter.Connection, anfr).ExecuteReader())
            {
                while (dr.Read())
                {
                    if (!dictOffeneBelege.ContainsKey(dr.GetInt32(0)))
                        dictOffeneBelege.Add(dr.GetInt32(0), "");
                }
            }

            // alle Positionen des Vorgangs/deren Belege zum Import zuordnen

            string anfr1 =
@"SELECT BelPosID FROM KHKEKBelegePositionen WHERE BelID IN({0}) GROUP BY BelPosID";
            // Returns both ends of each reference link touching the given positions: the referring
            // document and the document owning the referenced position.
            string anfr2 =
@"SELECT r.BelID,p.BelID AS BelID1
 FROM KHKEKBelegePositionenReferenz r
 JOIN KHKEKBelegePositionen p ON r.Referenz1=p.BelPosID
 WHERE r.BelPosID IN({0}) OR r.Referenz1 IN({0})
 GROUP BY r.BelID,p.BelID";
            // alle Belegpositionen und deren Verkettung

            string anfr3 =
@"SELECT BelID,Belegkennzeichen FROM KHKEKBelege WHERE BelID IN({0})";
            // alle Verkettungen

            StringBuilder sb;
            int nn, cnt1;
            // Repeats until one pass adds no new document. x holds the count from before the pass.
            // Example: the seed gives 10 IDs, so pass 1 ends at 10 > 0; the pass grows the set to
            // 12, so the check is 10 < 12 and it repeats; a pass that leaves 12 ends at 12 >= 12
            // and stops.
            for (int x = 0; ; x = dictOffeneBelege.Count )
            {
                sb = new StringBuilder();
                nn = 0; cnt1 = 0;
                // Sends the IDs in IN-lists of at most 50. With 120 IDs the query runs three
                // times, for 50, 50 and 20 IDs. The nn == Count test flushes the last partial
                // batch.
                foreach (int n in dictOffeneBelege.Keys)
                {
                    if (cnt1 == 0) sb.Append(n.ToString());
                    else sb.Append(',').Append(n.ToString());
                    cnt1++;
                    ++nn;
                    if (cnt1 == 50 || nn == dictOffeneBelege.Count)
                    {
                        string stmt = string.Format(anfr1, sb.ToString());
                        using (SqlDataReader dr = GetCommand(kHKEKBelegeTableAdapter.Connection, stmt).ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                slOffeneBelegPos.Add(dr.GetInt32(0));
                            }
                        }
                        cnt1 = 0;
                        sb.Length = 0;
                    }
                }

                // cnt1 is already 0 here, because the previous loop always flushes its last batch,
                // so the batching starts fresh.
                nn = 0;
                foreach (int n in slOffeneBelegPos.Keys)
                {
                    // alle Verkettungen einsammeln

                    if (cnt1 == 0) sb.Append(n.ToString());
                    else sb.Append(',').Append(n.ToString());
                    cnt1++;
                    ++nn;
                    if (cnt1 == 50 || nn == slOffeneBelegPos.Count)
                    {
                        string stmt = string.Format(anfr2, sb.ToString());
                        using (SqlDataReader dr = GetCommand(kHKEKBelegeTableAdapter.Connection, stmt).ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                // Each linked document found becomes a new key, which can make the
                                // outer loop take another pass.
                                if (!dictOffeneBelege.ContainsKey(dr.GetInt32(0)))
                                    dictOffeneBelege.Add(dr.GetInt32(0), "");
                                if (!dictOffeneBelege.ContainsKey(dr.GetInt32(1)))
                                    dictOffeneBelege.Add(dr.GetInt32(1), "");
                            }
                        }
                        cnt1 = 0;
                        sb.Length = 0;
                    }
                }

                // An empty seed leaves the count at 0, which ends the loop after its first pass.
                if (x >= dictOffeneBelege.Count) break;
            }

            // alle Belegkennzeichen zu den Positionen besorgen

             nn = 0;
             // In this last batching loop, nn counts within the batch and cnt2 counts overall, the
             // reverse of the loops above.
             int cnt2 = 0;
             sb.Length = 0;
            List<int> BelIDs = new List<int>();
            // The keys are copied into a list first, because the loop below writes values into
            // dictOffeneBelege while it walks the IDs.
            BelIDs.AddRange(dictOffeneBelege.Keys);
            foreach (int n in BelIDs)
            {
                if (nn == 0) sb.Append(n.ToString());
                else sb.Append(',').Append(n.ToString());
                cnt2++;
                ++nn;
                if (nn == 50 || cnt2 == dictOffeneBelege.Count)
                {
                    string stmt = string.Format(anfr3, sb.ToString());
                    using (SqlDataReader dr = GetCommand(kHKEKBelegeTableAdapter.Connection, stmt).ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            // Replaces the empty marker with the document kind. The head import
                            // switches on the kind it reads from the loaded KHK row.
                            dictOffeneBelege[dr.GetInt32(0)] = dr.GetString(1);
                        }
                    }
                    nn = 0;
                    sb.Length = 0;
                }
            }
        }

        /// <summary>
        /// Must run before the import buttons. It enables them only after the collector finishes
        /// without an exception, since they all work from dictOffeneBelege.
        /// </summary>
        private void buEK_Prep_Click(object sender, EventArgs e)
        {
            try
            {

                this.BelegPositionen_Sammler_EK();

                button88.Enabled = true;
                button14.Enabled = true;
                button16.Enabled = true;
                button17.Enabled = true;
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                MessageBox.Show(this, msg);
            }
        }

        /// <summary>
        /// Creates the head documents and shows any failure in a message box. The finally block
        /// saves dtBelege to its XML file, so mappings added before a failure are not lost.
        /// </summary>
        private void Do_Import_EKBelege()
        {
            string xmlBelege = null;
            try
            {
                xmlBelege = this.Create_DS_Belege(true);
                this.EKBelege_Import_NeuesVerfahren();
            }
            catch (Exception ex)
            {
                String msg = ex.Message;
                MessageBox.Show(this, msg);
            }
            finally
            {
                if (dsBelege != null && xmlBelege != null) dsBelege.WriteXml(xmlBelege, XmlWriteMode.WriteSchema);
            }
        }

        /// <summary>
        /// Fills positions into target documents that were created by the head import. If the
        /// mapping dataset cannot be loaded, it returns before opening any transaction.
        /// </summary>
        private void Do_Import_EKBelegPos()
        {
           dsBelege = null; dtBelege = null;
           if (!this.Load_DS_Belege(true)) return;
            
            string xmlBelegPos=null;
            

            // nach relevanter Verarbeitung der Daten diese zurückschreiben
           

            try
            {
                this.Create_DS_Artikel();
                this.Create_DS_LfArtikel();
                ww = new WarteWin(Sprachtools.Translate("EK-Belegpos.-Import..."), false);
                ww.progressBar1.Step = 1;
                // The progress maximum is the count of einkaufbeleg rows whose Belegtyp has the
                // 0x40000000 bit set. The loop below steps once per mapping row.
                ww.progressBar1.Maximum = Convert.ToInt32(dbConn.getScalar("SELECT COUNT(*) FROM einkaufbeleg WHERE (Belegtyp & "+((int)0x40000000).ToString()+") <> 0"));

                ww.progressBar1.Step = 1;

                ww.Show();
                dbConn.BeginTransaction();
                dsBelegPos = null;dtBelegPos = null;
                xmlBelegPos = this.Create_DS_BelegPos(true);


                // Emptying the table makes EKBelegPositionen_Import_HB reload the KHK heads on its
                // first call, since it refills only when the table has no rows.
                privoTor.KHKEKBelege.Rows.Clear();

                foreach (DataRow dr in dtBelege.Rows)
                {
                    ww.progressBar1.PerformStep();
                    Application.DoEvents();
                    // Only price requests (EPA) and orders (EBB) receive positions here. The
                    // called method checks the target type again.
                    if ((string)dr["KHKBelegTyp"] == "EPA")
                        this.EKBelegPositionen_Import_HB((int)(dr["KHKBelegID"]));
                    if ((string)dr["KHKBelegTyp"] == "EBB")
                        this.EKBelegPositionen_Import_HB((int)(dr["KHKBelegID"]));
                }

                dbConn.Commit();
            }
            catch (Exception e)
            {
                // The window is hidden before the message box so it does not cover the error. The
                // rollback undoes every position written in this run.
                if (ww != null) ww.Hide();
                string msg=e.Message;
                if (dbConn.InTransaction) dbConn.Rollback();
                MessageBox.Show(this, msg);
            }
            finally
            {
                if (ww != null)
                {
                    ww.Close();
                    ww = null;
                }
                // The position dataset is written back to its XML file whether the run succeeded
                // or failed.
                if (dsBelegPos != null && xmlBelegPos != null) dsBelegPos.WriteXml(xmlBelegPos, XmlWriteMode.WriteSchema);
            }
        }

        /// <summary>
        /// Creates one empty target document per ID in dictOffeneBelege and adds a mapping row to
        /// dtBelege for each. A failure on one document is reported as a notification and the loop
        /// moves on to the next. Reads ww, so ww must exist before the call.
        /// </summary>
        private void EKBelege_Import_NeuesVerfahren()
        {
            Create_DS_Artikel();

            BelegTyp bt1 = 0;
            Token token = new Token();
            BelegController bc = BelegController.CreateBelegControllerStrong("KHKBelegImport");
              
            privoTor.KHKEKBelegeDataTable dtEKBelege = this.privoTor.KHKEKBelege;

            ww.progressBar1.Maximum = dictOffeneBelege.Keys.Count;

            // Tries the fill at most twice. A first failure continues to the second attempt, and a
            // second failure is rethrown to the caller.
            for (int cnt = 0; cnt < 2;cnt++)
            {
                try
                {
                    this.kHKEKBelegeTableAdapter.Fill(this.privoTor.KHKEKBelege);
                }
                catch
                {
                    if (cnt > 0)
                        throw;
                    else continue;
                }
                break;
            }
            foreach (int BelID in dictOffeneBelege.Keys)
            {
                ww.progressBar1.PerformStep();

                // Looks up by the two-column key, with the second column equal to 1. An ID with no
                // such row gives null, and the null dereference that follows is caught and
                // reported for that ID only.
                DataRow dr2 = dtEKBelege.Rows.Find(new object[] { BelID,1 });

                try
                {
                    privoTor.KHKEKBelegeRow dr = dr2 as privoTor.KHKEKBelegeRow;

                    // Maps the KHK document kind to a target type. ERG and ERT both become
                    // invoices, and ERD and ERR both become GutBelBericht. EBM and any unknown
                    // kind are skipped through the continue in default.
                    switch (dr.Belegkennzeichen)
                    {
                        case "EBB": bt1 = BelegTyp.Bestellung; break;
                        case "ELL": bt1 = BelegTyp.Lieferschein; break;
                        case "EPA": bt1 = BelegTyp.Preisanfrage; break;
                        case "ERG": bt1 = BelegTyp.Rechnung; break;
                        case "ELR": bt1 = BelegTyp.Gutschrift; break;
                        case "ERT": bt1 = BelegTyp.Rechnung; break;

                        case "ERD":
                        case "ERR": bt1 = BelegTyp.GutBelBericht; break;

                        case "EBM":
                        default: bt1 = 0; continue;
                    }

                    if (bt1 == 0) continue;

                    long belNr;
                    // Example: with a multiplier of 100000, year 2016 and number 42 give
                    // 201600042.
                    belNr = dr.Belegjahr * jahrMultiplikator + dr.Belegnummer;
                    // A document with the same number and type already in einkaufbeleg is skipped,
                    // so running the import again does not create duplicates.
                    if (dbConn.getScalar("SELECT BelegID FROM einkaufbeleg WHERE BelegNummer=" + belNr.ToString()
                                + " AND BelegTyp=" + ((int)bt1).ToString()) != null)
                        continue;

                    BelegBase bb = bc.Erzeuge_Beleg(bt1,token,0);
                    // History is switched off so that the imported fields are not logged as user
                    // changes.
                    bb.History.Enabled = false;
                    bb.PositionsnummernSchrittweite = 1;
                    bb.BelegNummer = dr.Belegjahr * jahrMultiplikator + dr.Belegnummer;
                    if (!dr.IsReferenznummerNull())
                        bb.BelegNummer2 = dr.Referenznummer;
                    // The memo is cut to its first 255 characters.
                    if (!dr.IsMemoNull())
                        bb.Notizen = dr.Memo.Length <= 255 ? dr.Memo : dr.Memo.Substring(0, 255);
                    if (dr.Belegkennzeichen == "ERD" || dr.Belegkennzeichen=="ERS")
                    {
                        bb.Fakturahinweis = dr.Belegart;
                    }
                    
                    // Sets the creation date field through reflection to the KHK document date.
                    // BelegDatum is then set to the same date.
                    fiErstellt.SetValue(bb, new ZephirDate(dr.Belegdatum));

                    bb.BelegDatum = dr.Belegdatum;

                    Geschäftspartner gp = null;
                    string akz = dr.A0Empfaenger;

                    // Business partners are cached per KHK recipient key. A cache miss loads the
                    // partner by the key without its first character and with "0" appended, so
                    // "D1234" loads "12340".
                    if (dictGP.TryGetValue(akz,out gp))
                    { }
                    else {

                        gp = Geschäftspartner.GeschäftspartnerLaden(akz.Substring(1) + "0");
                        dictGP.Add(akz, gp);
                    }
                    bb.Geschäftspartner = gp;
                    bb.Anschrift.Save();

                    // Only main document types receive KHK surcharges, each added as one article
                    // position with quantity 1 and the surcharge amount as the unit price.
                    if (BelegTypen.IsHauptbeleg(bb.BelegTyp))
                    {
                        string stmt =
                        @"SELECT Artikelnummer,Zuschlagsart,Zuschlag
 FROM KHKEKBelegeZuschlaege bz
 JOIN KHKZuschlagsarten za ON bz.ZuschlagID=za.ZuschlagID
 WHERE BelID=" + dr.BelID;

                        using (SqlDataReader dr1 = GetCommand(kHKEKBelegeTableAdapter.Connection, stmt).ExecuteReader())
                        {
                            while (dr1.Read())
                            {
                                BasisArtikelPosition pos = new WaWi.Belege.Base.BasisArtikelPosition(bb, PositionsTyp.Artikel);
                                // The article is matched by KHK article number. If no match is
                                // found, the position keeps only its text and price, with no
                                // article link.
                                DataRow drArt = dtArtikel.Rows.Find(dr1.GetString(0));
                                if (drArt != null)
                                {
                                    pos.ArtikelID = (int)drArt["ZpAvVariantenID"];
                                    pos.ArtikelNummer = (string)drArt["KHKArtikelNummer"];
                                }
                                pos.Bezeichnung1 = dr1.GetString(1);
                                pos.Menge = 1m;
                                pos.EinzelPreis = dr1.GetDecimal(2);
                                pos.BelegPosition =1;
                                pos.BelegPositionsNummer = "";
                                pos.Save();
                            }
                        }
                    }

                    bb.Save();
                    bb.LeaveEditmode();

                    // Runs after Save so that the total and tax written from KHK replace the
                    // values Save computed. VersionHash is increased by 0x1000000 in the same
                    // statement.
                    this.dbConn.nonquery("UPDATE einkaufbeleg SET "
                    + " fpGesamtWert=" + DbTools.ValueToDBValue(dr.Nettobetrag)
                    + ",fpSteuerBetrag=" + DbTools.ValueToDBValue(dr.Steuerbetrag)
                    + ",VersionHash=VersionHash+0x1000000 WHERE BelegID=" + bb.ID);

                    // dtBelege is keyed by KHK document ID, so a document already mapped keeps its
                    // first mapping row.
                    if (!dtBelege.Rows.Contains(dr.BelID))
                    {
                        DataRow dr1 = dtBelege.NewRow();
                        dr1["KHKBelegID"] = dr.BelID;
                        dr1["KHKBelegTyp"] = dr.Belegkennzeichen;
                        dr1["KHKBelegVorID"] = dr.VorID;
                        dr1["ZpAvBelegID"] = bb.ID;
                        dr1["ZpAvBelegTyp"] = bb.BelegTyp.TypName();
                        // BruttoNetto is true when the KHK Besteuerung is 1.
                        dr1["BruttoNetto"] = dr.Besteuerung == 1;
                        dr1["Netto"] = dr.Nettobetrag;
                        dr1["Tax"] = dr.Steuerbetrag;
                        dtBelege.Rows.Add(dr1);
                    }
                }
                catch (Exception e)
                {
                    ZephirEvents.Notification(e.Message);   
                }

            }
           
        }


        /// <summary>
        /// Adds positions, head text and footer text to the target document that the head import
        /// created for one KHK document. It returns without changes when there is no mapping, when
        /// the target is not a price request or order, or when KHK has no positions for the ID.
        /// Article-data caching is switched on only for the duration of the call.
        /// </summary>
        private void EKBelegPositionen_Import_HB(int KHKBelegID)
        {
            BelegBase bb = null;

            try
            {
                WaWi.Artikel.Artikelstamm.Artikel.CacheDataFromDB = true;

                privoTor.KHKEKBelegeDataTable dtEKBelege = this.privoTor.KHKEKBelege;
                privoTor.KHKEKBelegePositionenDataTable dtEKBelegPos = this.privoTor.KHKEKBelegePositionen;

                Token token = new Token();
                BelegController bc = BelegController.CreateBelegControllerStrong("KHKBelegImport");
              
                DataRow dr2 = this.dtBelege.Rows.Find(KHKBelegID);
                // The mapping comes from dtBelege, so the head import must already have run for
                // this KHK ID.
                if (dr2 == null) return;

                string btyp=(string) dr2["ZpAvBelegTyp"];
                if ((btyp != BelegTyp.Preisanfrage.TypName()) && (btyp != BelegTyp.Bestellung.TypName()))
                    return;

                // The KHK heads are loaded once per run. Do_Import_EKBelegPos clears the table
                // before the loop, and later calls reuse the rows.
                if (this.privoTor.KHKEKBelege.Rows.Count == 0)
                    for (int cnt=0;cnt<2;)
                    {
                        try
                        {
                            cnt++;
                            this.kHKEKBelegeTableAdapter.FillBy(this.privoTor.KHKEKBelege);
                            break;
                        }
                        catch 
                        {
                            if (cnt > 1) throw;
                        }
                    }


                privoTor.KHKEKBelegeRow drBel = this.privoTor.KHKEKBelege.Rows.Find(new object[]{KHKBelegID,1}) as privoTor.KHKEKBelegeRow;

                for (int cnt=0;cnt<2;cnt++)
                {
                    try
                    {
                            // Replaces the position table's rows with those of this document, with
                            // up to two attempts. A second failure is rethrown.
                            this.kHKEKBelegePositionenTableAdapter.FillBy(this.privoTor.KHKEKBelegePositionen, KHKBelegID);
                        break;
                        
                    }
                    catch 
                    {
                        if (cnt >0) throw;
                    }
                }

                if (dtEKBelegPos.Rows.Count == 0) return;

                bb=bc.Lade_Beleg((int)dr2["ZpAvBelegID"]);
                bb.History.Enabled = false;
                // The document must be in edit mode before positions are added. The finally block
                // leaves edit mode if an exception interrupts the work.
                bb.QueryEditmode();

                foreach (DataRow dr in dtEKBelegPos.Rows)
                {
                    try
                    {
                        privoTor.KHKEKBelegePositionenRow dr1 = dr as privoTor.KHKEKBelegePositionenRow;
                         
                        if (dr1.PosType == 1)
                        {
                            // Both branches create an article position, so a bill-of-materials
                            // type does not change how the position is imported.
                            if (dr1.StuecklistenTyp == 0)
                            {
                                this.Create_BAP_EK(bb, drBel, dr1);
                            }
                            else
                            {   // sollte hier eigentlich nicht auftreten
                                // da Stkl.-Lösung an entsprechender Stelle
                                // zurzeit= nicht geplant!!!
                                this.Create_BAP_EK(bb, drBel, dr1);
                            }
                        }
                        else if ((dr1.PosType == 0) || (dr1.PosType == 2) || (dr1.PosType == 3))
                        {
                            BestellungTextPosition btp = new WaWi.Belege.Base.BestellungTextPosition(bb);

                            // Type 0 is plain text converted to RTF. Type 2 becomes a subtotal
                            // line only when its text is exactly "Zwischensumme". For type 3,
                            // Langtext overrides the RTF dimension text when both are present.
                            switch (dr1.PosType)
                            {
                                case 0: 
                                    btp.Rtf = Converter.ConvertTextToRtf(dr1.Bezeichnung1, WindowsControlLibrary.ZephirEinrichtung.SchriftartVoreinstellungen.BelegTextzeilen);
                                   break;

                                case 2:
                                    if (dr1.Bezeichnung1 == "Zwischensumme")
                                        btp.FormatPositionsTyp = FormatPositionsTyp.Zwischensumme;
                                    break;

                                case 3:
                                    if (!dr1.IsDimensionstextRTFNull()) btp.Rtf = dr1.DimensionstextRTF;
                                    if (!dr1.IsLangtextNull()) btp.Rtf=Converter.ConvertTextToRtf(dr1.Langtext, WindowsControlLibrary.ZephirEinrichtung.SchriftartVoreinstellungen.BelegTextzeilen);

                                    break;
                            }

                            btp.Index = dr1.Index;
                            btp.BelegPosition = btp.Index;
                            btp.Save();
                            try
                            {
                                // Inserts at the zero-based slot Index - 1 when the list is long
                                // enough, and appends otherwise. Example: Index 5 with 3 positions
                                // appends, because 3 < 4; Index 5 with 6 positions inserts at slot
                                // 4. A failed insert is ignored, but the position has already been
                                // saved.
                                if (bb.Positionen.Count < btp.Index - 1)
                                {
                                    bb.Positionen.Add(btp);
                                }
                                else
                                {
                                    bb.Positionen.Insert(btp.Index - 1, btp);
                                }
                            }
                            catch (Exception ee)
                            {
                                string msg = ee.Message;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // An exception on one position is reported, and the remaining positions
                        // are still imported.
                        ZephirEvents.Notification(e.Message);
                    }
                }

                    bool needsRecalc = false;
                    // Head text goes at the front as position 0. When both forms exist, the plain
                    // text replaces the RTF.
                    if (!drBel.IsKopftextRTFNull() || !drBel.IsKopftextNull())
                    {
                        BestellungTextPosition btp = new BestellungTextPosition(bb);
                        if (!drBel.IsKopftextRTFNull()) btp.Rtf = drBel.KopftextRTF;
                        if (!drBel.IsKopftextNull()) btp.Rtf = Converter.ConvertTextToRtf(drBel.Kopftext,WindowsControlLibrary.ZephirEinrichtung.SchriftartVoreinstellungen.BelegTextzeilen);
                        btp.Index = 0;
                        btp.BelegPosition = 0;
                        btp.Save();
                        bb.Positionen.Insert(0,btp);
                        needsRecalc = true;
                    }
                

                    if (!drBel.IsFusstextRTFNull() || !drBel.IsFusstextNull())
                    {
                        BestellungTextPosition btp = null;
                        string ft = null;
                        // RTF footer text is preferred. For plain text, the confirmation sentence
                        // is removed, and if nothing else remains no footer is created. When a
                        // footer is created, its RTF is built from the full text, including that
                        // sentence.
                        if (!drBel.IsFusstextRTFNull())
                        {
                            btp = new BestellungTextPosition(bb);
                            btp.Rtf = drBel.FusstextRTF;
                            ft = "";
                        }
                        else if (!drBel.IsFusstextNull())
                        {
                            ft=drBel.Fusstext.Replace("Wir bitten um Ihre Bestätigung.", "").Trim();
                            if (ft.Length == 0) ft=null;
                            else
                            {
                                btp = new BestellungTextPosition(bb);
                                btp.Rtf = Converter.ConvertTextToRtf(drBel.Fusstext,WindowsControlLibrary.ZephirEinrichtung.SchriftartVoreinstellungen.BelegTextzeilen);
                            }
                        }

                        if (ft != null)
                        {
                            // Index 32767 puts the footer after every imported position.
                            btp.Index = 32767;
                            btp.BelegPosition = 32767;
                            btp.Save();
                            bb.Positionen.Add(btp);
                            needsRecalc = true;
                        }
                    }
                    // Renumbering runs only after a head or footer text was added, so that
                    // numbering follows the new order.
                    if (needsRecalc)
                        Belege.PositionenNeuNummerieren(bb, PosNummerierungsOptionen.BelegErzeugen);
                bb.Save();
                bb.LeaveEditmode();
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // The cache flag is static and shared by all article objects, so it is reset here
                // on every exit path.
                WaWi.Artikel.Artikelstamm.Artikel.CacheDataFromDB = false;
                if ((bb != null) && bb.Editiermodus) 
                bb.LeaveEditmode();
            }
        }

    }
}
