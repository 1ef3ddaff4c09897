/*
 * Copies active sales price lists from the KHK source database into the target price list table,
 * customers, purchase documents and article graduated prices; the rest of the file builds and
 * disposes the form. The click handler works in a fixed order. It reads list names and validity
 * dates, then numbers each list that accounts use, counting down from 5, and writes its name into
 * a preisliste row. It then assigns that number to matching customers and their einkaufbeleg rows,
 * and finally writes each list's article prices into that numbered price slot. Source queries run
 * over kHKArtikelTableAdapter's connection; target work goes through dbConn.
 */
#region Using ... 
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul.Base;
using Import.KHK_Sage.privoTorTableAdapters;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using WindowsControlLibrary.Base.Helper;
#endregion
namespace Import.KHK_Sage
{
    public partial class KHKImportDialog : Form
    {
        #region Var´s ...
        public struct Referenzator
        {
            public int belPosID, referenz1, belID, bel1ID;
            public string BelegKnz, VorBelegKnz;
        }
        #endregion
        private void buVkPreislisten_Click(object sender, EventArgs e)
        {
            // Keyed by source list ID and holding only active lists. A list used by an account but
            // inactive is missing here, so the later lName lookup throws KeyNotFoundException.
            Dictionary<int, DateTime> GueltigAb = new Dictionary<int, DateTime>();
            Dictionary<int, string> lName = new Dictionary<int, string>();
            string query = "SELECT ID,GueltigVon,Bezeichnung\r\n FROM KHKPreislisten\r\n WHERE Mandant=1 AND Aktiv<>0\r\n ORDER BY 1 DESC";
            using (SqlDataReader reA = GetCommand(kHKArtikelTableAdapter.Connection, query).ExecuteReader())
            {
                while (reA.Read())
                {
                    GueltigAb.Add(reA.GetInt32(0), reA.GetDateTime(1));
                    lName.Add(reA.GetInt32(0), reA.GetString(2));
                }
            }
            Dictionary<int, int> kUsage = new Dictionary<int, int>();
            Dictionary<int, WaWi.Geschäftspartner.Kunden> kCache = new Dictionary<int, WaWi.Geschäftspartner.Kunden>();
            Dictionary<int, int> prUsage = new Dictionary<int, int>();
            // Slots count down from 5 in descending list ID order. With used lists 12, 9 and 7,
            // list 12 gets slot 5, list 9 gets 4 and list 7 gets 3. The same number becomes the
            // customer's Preisliste and indexes Rabatt.Preisliste.
            int start = 5;
            ZephirDataTable pre = new ZephirDataTable(dbConn, "preisliste", "SELECT * FROM preisliste", null, new string[] { "PreisListeID" });
            // The cursor starts on the last preisliste row and steps back one row per used list,
            // so the highest list ID names the last row, matching the slot countdown.
            pre.Last();

            query = "SELECT Preisliste\r\n FROM KHKKontokorrent\r\n WHERE Mandant=1 AND Preisliste<>0\r\n GROUP BY Preisliste\r\n ORDER BY 1 DESC";
            using (SqlDataReader reP = GetCommand(kHKArtikelTableAdapter.Connection, query).ExecuteReader())
            {
                while (reP.Read())
                {
                    prUsage.Add(reP.GetInt32(0), start);
                    pre["aBez"] = lName[reP.GetInt32(0)];
                    pre.Prior();
                    start--;
                }
            }
            // The names set above are only written here, after every used list is processed.
            pre.Update();

            query = "SELECT Kto,Preisliste\r\n FROM KHKKontokorrent\r\n WHERE Mandant=1 AND Preisliste<>0";
            using (SqlDataReader reB = GetCommand(kHKArtikelTableAdapter.Connection, query).ExecuteReader())
            {
                while (reB.Read())
                {
                    // Every "D" is removed and "0" is appended, so "D12345" becomes "123450".
                    // Accounts that don't parse as long or match no kunden row are skipped.
                    string knr = reB.GetString(0).Replace("D", "") + "0";
                    Object o = long.TryParse(knr, out long knrValue) ? dbConn.getScalar("SELECT KundenID FROM kunden WHERE Nummer=" + knrValue) : null;
                    if (o != null)
                    {
                        int kID = Convert.ToInt32(o);
                        // Add throws if two accounts resolve to the same customer ID.
                        kUsage.Add(kID, reB.GetInt32(1));
                        if (!kCache.TryGetValue(kID, out WaWi.Geschäftspartner.Kunden kRef))
                        {
                            kRef = new WaWi.Geschäftspartner.Kunden(kID);
                            kCache.Add(kID, kRef);
                            // Each customer is loaded once and written only when its stored list
                            // number differs from the slot. Edit mode is entered if needed and
                            // left after Save.
                            if (kRef.Preisliste != prUsage[reB.GetInt32(1)])
                            {

                                if (!kRef.Editiermodus)
                                {
                                    kRef.QueryEditmode();
                                }
                                kRef.Preisliste = prUsage[reB.GetInt32(1)];
                                kRef.Save();
                                kRef.LeaveEditmode();
                            }
                        }
                    }
                }
            }
            Token tok = new Token();
            WaWi.Belege.Base.BelegController bc = WaWi.Belege.Base.BelegController.CreateBelegControllerStrong("Preisliste-Beleg-Checker");
            foreach (int i in kCache.Keys)
            {
                int pr = prUsage[kUsage[i]];
                // Only documents still at Preisliste 0 get the slot. The header is saved with
                // history off, and each document is then handed to Remove_Beleg before the next is
                // loaded.
                IList belList = dbConn.getSingleColumn_Raw("SELECT BelegID FROM einkaufbeleg WHERE GeschaeftspartnerID=" + i + " AND Preisliste=0");
                for (int n = 0; n < belList.Count; n++)
                {
                    WaWi.Belege.Base.BelegBase b = bc.Lade_Beleg(Convert.ToInt32(belList[n]));
                    b.History.Enabled = false;
                    b.PreisListe = pr;
                    b.QuickSave(WaWi.Belege.Base.QuickSaveEnumBeleg.NurKopfdaten);
                    bc.Remove_Beleg(b, false);
                }
            }
            Dictionary<string, WaWi.Artikel.Artikelstamm.Artikel> aCache = new Dictionary<string, WaWi.Artikel.Artikelstamm.Artikel>();
            Dictionary<string, WaWi.Artikel.Rabatte.RabattCollection> rbCache = new Dictionary<string, WaWi.Artikel.Rabatte.RabattCollection>();
            foreach (int n in GueltigAb.Keys)
            {
                // Only lists with a slot, that is lists some account uses, are imported. Their
                // rows come sorted by article number and quantity.
                if (prUsage.ContainsKey(n))
                {
                    start = prUsage[n];
                    DateTime gueldigAb = GueltigAb[n];
                    query = "SELECT Artikelnummer,AbMenge,Einzelpreis FROM KHKPreislistenArtikel WHERE Mandant=1 AND ListeID={0} ORDER BY Artikelnummer,AbMenge";
                    using (SqlDataReader reA = GetCommand(kHKArtikelTableAdapter.Connection, string.Format(query, n)).ExecuteReader())
                    {
                        while (reA.Read())
                        {
                            string anr = reA.GetString(0);
                            // Articles are cached per number. One that fails to load skips this
                            // row, and since it is not cached it is tried again on its next row.
                            if (!aCache.TryGetValue(anr, out WaWi.Artikel.Artikelstamm.Artikel aRef))
                            {
                                try
                                {
                                    aRef = WaWi.Artikel.Artikelstamm.Artikel.Load(anr);
                                }
                                catch (ZephirRecordNotFoundException)
                                {
                                    continue;
                                }
                                if (aRef == null)
                                {
                                    continue;
                                }
                                aCache.Add(anr, aRef);
                            }
                            if (!rbCache.TryGetValue(anr, out WaWi.Artikel.Rabatte.RabattCollection rBon))
                            {
                                rBon = WaWi.Artikel.Rabatte.RabattCollection.VerkaufArtikelStaffelpreise(aRef);
                                rbCache.Add(anr, rBon);
                            }
                            decimal menge = reA.GetDecimal(1);
                            WaWi.Artikel.Rabatte.Rabatt r = null;
                            // Looks for a general sales fixed-price-from-quantity entry with no
                            // customer, no supplier and the same quantity. If found, this list
                            // only fills its own slot there; otherwise a new entry dated from the
                            // list's validity date is made.
                            foreach (WaWi.Artikel.Rabatte.Rabatt rr in rBon.Rabatte)
                            {
                                if (rr.KundenID <= 0 && rr.LieferantID <= 0 && rr.WaWiBereich == WaWiBereich.Verkauf && rr.RabattTyp == WaWi.Artikel.Rabatte.RabattTyp.FestpreisAbMenge && rr.Menge == menge)
                                {
                                    r = rr;
                                    break;
                                }
                            }
                            if (r == null)
                            {
                                r = new WaWi.Artikel.Rabatte.Rabatt(rBon);
                                r.RabattTyp = WaWi.Artikel.Rabatte.RabattTyp.FestpreisAbMenge;
                                r.WaWiBereich = WaWiBereich.Verkauf;
                                r.Menge = menge;
                                r.DateVon = gueldigAb;
                            }
                            if (r.Artikel == null || r.Artikel.ID != aRef.ID)
                            {
                                r.Artikel = aRef;
                            }
                            try
                            {
                                r.Preisliste[start] = reA.GetDecimal(2);
                                r.Save();
                            }
                            catch (ZephirDuplicateEntryException) { }
                            catch (ZephirIllegalOperationException) { }
                            catch
                            {
                                throw;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Releases the designer's component container only when disposing is true, then lets the
        /// base form dispose itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the step buttons, login text box and KHK table adapters, wires each button to
        /// its handler, and starts most step buttons disabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.button1 = new Button();
            this.buGpImport = new Button();
            this.button2 = new Button();
            this.button5 = new Button();
            this.button6 = new Button();
            this.button8 = new Button();
            this.label1 = new Label();
            this.tbAnmeldung = new TextBox();
            this.button9 = new Button();
            this.button10 = new Button();
            this.button11 = new Button();
            this.button12 = new Button();
            this.button13 = new Button();
            this.buVK_Prep = new Button();
            this.button15 = new Button();
            this.buEK_Prep = new Button();
            this.button14 = new Button();
            this.button16 = new Button();
            this.button88 = new Button();
            this.button17 = new Button();
            this.kHKVKBelegePositionenTableAdapter = new KHKVKBelegePositionenTableAdapter();
            this.bindingSource1 = new BindingSource(this.components);
            this.privoTor = new privoTor();
            this.kHKArtikelTableAdapter = new KHKArtikelTableAdapter();
            this.kHKArtikelVariantenTableAdapter = new KHKArtikelVariantenTableAdapter();
            this.kHKKontokorrentTableAdapter = new KHKKontokorrentTableAdapter();
            this.tableAdapterManager = new TableAdapterManager();
            this.kHKAdressenTableAdapter = new KHKAdressenTableAdapter();
            this.kHKEKBelegePositionenTableAdapter = new KHKEKBelegePositionenTableAdapter();
            this.kHKEKBelegeTableAdapter = new KHKEKBelegeTableAdapter();
            this.kHKLagerplatzbestaendeTableAdapter = new KHKLagerplatzbestaendeTableAdapter();
            this.kHKZahlungskonditionenTableAdapter = new KHKZahlungskonditionenTableAdapter();
            this.kHKArtikelLieferantTableAdapter = new KHKArtikelLieferantTableAdapter();
            this.kHKVKBelegeTableAdapter = new KHKVKBelegeTableAdapter();
            this.kHKAnsprechpartnerTableAdapter = new KHKAnsprechpartnerTableAdapter();
            this.kHKBankverbindungenATableAdapter = new KHKBankverbindungenATableAdapter();
            this.kHKBankverbindungenDTableAdapter = new KHKBankverbindungenDTableAdapter();
            this.kHKArtikelLieferantPreise = new KHKArtikelLieferantPreise();
            this.button3 = new Button();
            this.button4 = new Button();
            this.button7 = new Button();
            this.buVkPreislisten = new Button();
            ((ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((ISupportInitialize)(this.privoTor)).BeginInit();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Enabled = false;
            this.button1.Location = new Point(276, 84);
            this.button1.Name = "button1";
            this.button1.Size = new Size(163, 29);
            this.button1.TabIndex = 0;
            this.button1.Tag = "1";
            this.button1.Text = "3. Artikel-Import";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // buGpImport
            // 
            this.buGpImport.Enabled = false;
            this.buGpImport.Location = new Point(101, 82);
            this.buGpImport.Name = "buGpImport";
            this.buGpImport.Size = new Size(163, 29);
            this.buGpImport.TabIndex = 2;
            this.buGpImport.Tag = "1";
            this.buGpImport.Text = "2. Geschäftspartner-Import";
            this.buGpImport.UseVisualStyleBackColor = true;
            this.buGpImport.Click += new EventHandler(this.buGpImport_Click);
            // 
            // button2
            // 
            this.button2.Enabled = false;
            this.button2.Location = new Point(276, 144);
            this.button2.Name = "button2";
            this.button2.Size = new Size(163, 29);
            this.button2.TabIndex = 3;
            this.button2.Tag = "1";
            this.button2.Text = "6. EK-Belegpos-Import";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.button2_Click);
            // 
            // button5
            // 
            this.button5.Enabled = false;
            this.button5.Location = new Point(276, 265);
            this.button5.Name = "button5";
            this.button5.Size = new Size(163, 29);
            this.button5.TabIndex = 6;
            this.button5.Tag = "1";
            this.button5.Text = "7. VK-Belegpos-Import";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new EventHandler(this.button5_Click);
            // 
            // button6
            // 
            this.button6.Enabled = false;
            this.button6.Location = new Point(450, 84);
            this.button6.Name = "button6";
            this.button6.Size = new Size(163, 29);
            this.button6.TabIndex = 7;
            this.button6.Tag = "1";
            this.button6.Text = "4. Stücklisten-Import";
            this.button6.UseVisualStyleBackColor = true;
            this.button6.Click += new EventHandler(this.button6_Click);
            // 
            // button8
            // 
            this.button8.Enabled = false;
            this.button8.Location = new Point(15, 265);
            this.button8.Name = "button8";
            this.button8.Size = new Size(163, 29);
            this.button8.TabIndex = 9;
            this.button8.Tag = "1";
            this.button8.Text = "5. VK-Belegkopf-Import";
            this.button8.UseVisualStyleBackColor = true;
            this.button8.Click += new EventHandler(this.button8_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 17);
            this.label1.Name = "label1";
            this.label1.Size = new Size(119, 15);
            this.label1.TabIndex = 10;
            this.label1.Text = "MS-SQL-Anmeldung";
            // 
            // tbAnmeldung
            // 
            this.tbAnmeldung.Location = new Point(137, 14);
            this.tbAnmeldung.Name = "tbAnmeldung";
            this.tbAnmeldung.Size = new Size(559, 21);
            this.tbAnmeldung.TabIndex = 11;
            // 
            // button9
            // 
            this.button9.Location = new Point(276, 48);
            this.button9.Name = "button9";
            this.button9.Size = new Size(163, 29);
            this.button9.TabIndex = 12;
            this.button9.Text = "1. Anmeldung";
            this.button9.UseVisualStyleBackColor = true;
            this.button9.Click += new EventHandler(this.button9_Click);
            // 
            // button10
            // 
            this.button10.Enabled = false;
            this.button10.Location = new Point(620, 267);
            this.button10.Name = "button10";
            this.button10.Size = new Size(163, 29);
            this.button10.TabIndex = 13;
            this.button10.Text = "VK Restbelege (vieeeele)";
            this.button10.UseVisualStyleBackColor = true;
            this.button10.Click += new EventHandler(this.button10_Click);
            // 
            // button11
            // 
            this.button11.Enabled = false;
            this.button11.Location = new Point(276, 301);
            this.button11.Name = "button11";
            this.button11.Size = new Size(507, 29);
            this.button11.TabIndex = 14;
            this.button11.Text = "VK Pos.text-Import für vorhandene Belege / FINAL";
            this.button11.UseVisualStyleBackColor = true;
            this.button11.Click += new EventHandler(this.button11_Click);
            // 
            // button12
            // 
            this.button12.BackColor = SystemColors.ActiveCaption;
            this.button12.Enabled = false;
            this.button12.Location = new Point(353, 221);
            this.button12.Name = "button12";
            this.button12.Size = new Size(169, 29);
            this.button12.TabIndex = 15;
            this.button12.Text = "Belege-Cleaner";
            this.button12.UseVisualStyleBackColor = false;
            this.button12.Click += new EventHandler(this.button12_Click);
            // 
            // button13
            // 
            this.button13.BackColor = SystemColors.ActiveCaption;
            this.button13.Enabled = false;
            this.button13.Location = new Point(528, 221);
            this.button13.Name = "button13";
            this.button13.Size = new Size(163, 29);
            this.button13.TabIndex = 16;
            this.button13.Text = "Belege-Checker";
            this.button13.UseVisualStyleBackColor = false;
            this.button13.Click += new EventHandler(this.button13_Click);
            // 
            // buVK_Prep
            // 
            this.buVK_Prep.Enabled = false;
            this.buVK_Prep.Location = new Point(184, 265);
            this.buVK_Prep.Name = "buVK_Prep";
            this.buVK_Prep.Size = new Size(83, 29);
            this.buVK_Prep.TabIndex = 17;
            this.buVK_Prep.Text = "VK Prep.";
            this.buVK_Prep.UseVisualStyleBackColor = true;
            this.buVK_Prep.Click += new EventHandler(this.buVK_Prep_Click);
            // 
            // button15
            // 
            this.button15.Enabled = false;
            this.button15.Location = new Point(450, 266);
            this.button15.Name = "button15";
            this.button15.Size = new Size(163, 29);
            this.button15.TabIndex = 18;
            this.button15.Text = "VK Lonely Lieferschein";
            this.button15.UseVisualStyleBackColor = true;
            this.button15.Click += new EventHandler(this.button15_Click);
            // 
            // buEK_Prep
            // 
            this.buEK_Prep.Enabled = false;
            this.buEK_Prep.Location = new Point(184, 144);
            this.buEK_Prep.Name = "buEK_Prep";
            this.buEK_Prep.Size = new Size(83, 29);
            this.buEK_Prep.TabIndex = 19;
            this.buEK_Prep.Text = "EK Prep.";
            this.buEK_Prep.UseVisualStyleBackColor = true;
            this.buEK_Prep.Click += new EventHandler(this.buEK_Prep_Click);
            // 
            // button14
            // 
            this.button14.Enabled = false;
            this.button14.Location = new Point(620, 144);
            this.button14.Name = "button14";
            this.button14.Size = new Size(163, 29);
            this.button14.TabIndex = 20;
            this.button14.Text = "EK Restbelege (vieeeele)";
            this.button14.UseVisualStyleBackColor = true;
            this.button14.Click += new EventHandler(this.button14_Click);
            // 
            // button16
            // 
            this.button16.Enabled = false;
            this.button16.Location = new Point(450, 144);
            this.button16.Name = "button16";
            this.button16.Size = new Size(163, 29);
            this.button16.TabIndex = 21;
            this.button16.Text = "EK Lonely Wareneingang";
            this.button16.UseVisualStyleBackColor = true;
            this.button16.Click += new EventHandler(this.button16_Click);
            // 
            // button88
            // 
            this.button88.Enabled = false;
            this.button88.Location = new Point(15, 144);
            this.button88.Name = "button88";
            this.button88.Size = new Size(163, 29);
            this.button88.TabIndex = 22;
            this.button88.Tag = "1";
            this.button88.Text = "5. EK-Belegkopf-Import";
            this.button88.UseVisualStyleBackColor = true;
            this.button88.Click += new EventHandler(this.button88_Click);
            // 
            // button17
            // 
            this.button17.BackColor = SystemColors.Info;
            this.button17.Enabled = false;
            this.button17.Location = new Point(276, 179);
            this.button17.Name = "button17";
            this.button17.Size = new Size(507, 29);
            this.button17.TabIndex = 23;
            this.button17.Text = "EK Pos.text-Import für vorhandene Belege / FINAL";
            this.button17.UseVisualStyleBackColor = false;
            this.button17.Click += new EventHandler(this.button17_Click);
            // 
            // kHKVKBelegePositionenTableAdapter
            // 
            this.kHKVKBelegePositionenTableAdapter.ClearBeforeFill = true;
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataMember = "KHKArtikelVarianten";
            this.bindingSource1.DataSource = this.privoTor;
            // 
            // privoTor
            // 
            this.privoTor.DataSetName = "privoTor";
            this.privoTor.SchemaSerializationMode = SchemaSerializationMode.IncludeSchema;
            // 
            // table adapters
            // 
            this.kHKArtikelTableAdapter.ClearBeforeFill = true;
            this.kHKArtikelVariantenTableAdapter.ClearBeforeFill = true;
            this.kHKKontokorrentTableAdapter.ClearBeforeFill = true;
            this.tableAdapterManager.BackupDataSetBeforeUpdate = false;
            this.tableAdapterManager.Connection = null;
            this.tableAdapterManager.UpdateOrder = TableAdapterManager.UpdateOrderOption.InsertUpdateDelete;
            this.kHKAdressenTableAdapter.ClearBeforeFill = true;
            this.kHKEKBelegePositionenTableAdapter.ClearBeforeFill = true;
            this.kHKEKBelegeTableAdapter.ClearBeforeFill = true;
            this.kHKLagerplatzbestaendeTableAdapter.ClearBeforeFill = true;
            this.kHKZahlungskonditionenTableAdapter.ClearBeforeFill = true;
            this.kHKArtikelLieferantTableAdapter.ClearBeforeFill = true;
            this.kHKVKBelegeTableAdapter.ClearBeforeFill = true;
            this.kHKAnsprechpartnerTableAdapter.ClearBeforeFill = true;
            this.kHKBankverbindungenATableAdapter.ClearBeforeFill = true;
            this.kHKBankverbindungenDTableAdapter.ClearBeforeFill = true;
            this.kHKArtikelLieferantPreise.ClearBeforeFill = true;
            // 
            // button3
            // 
            this.button3.BackColor = SystemColors.ActiveCaption;
            this.button3.Location = new Point(184, 221);
            this.button3.Name = "button3";
            this.button3.Size = new Size(163, 29);
            this.button3.TabIndex = 24;
            this.button3.Text = "Trapo-Import";
            this.button3.UseVisualStyleBackColor = false;
            this.button3.Click += new EventHandler(this.button3_Click);
            // 
            // button4
            // 
            this.button4.Location = new Point(104, 179);
            this.button4.Name = "button4";
            this.button4.Size = new Size(163, 29);
            this.button4.TabIndex = 25;
            this.button4.Text = "Eingangs-RE generieren";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new EventHandler(this.button4_Click);
            // 
            // button7
            // 
            this.button7.Enabled = false;
            this.button7.Location = new Point(672, 64);
            this.button7.Name = "button7";
            this.button7.Size = new Size(111, 47);
            this.button7.TabIndex = 26;
            this.button7.Text = "Artikel-Erlös / Kosten-Konten";
            this.button7.UseVisualStyleBackColor = true;
            this.button7.Click += new EventHandler(this.button7_Click);
            // 
            // buVkPreislisten
            // 
            this.buVkPreislisten.Enabled = false;
            this.buVkPreislisten.Location = new Point(490, 48);
            this.buVkPreislisten.Name = "buVkPreislisten";
            this.buVkPreislisten.Size = new Size(163, 29);
            this.buVkPreislisten.TabIndex = 27;
            this.buVkPreislisten.Tag = "1";
            this.buVkPreislisten.Text = "3.1 VK-Preislisten-Import";
            this.buVkPreislisten.UseVisualStyleBackColor = true;
            this.buVkPreislisten.Click += new EventHandler(this.buVkPreislisten_Click);
            // 
            // KHKImportDialog
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(802, 349);
            this.Controls.Add(this.buVkPreislisten);
            this.Controls.Add(this.button7);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button17);
            this.Controls.Add(this.button88);
            this.Controls.Add(this.button16);
            this.Controls.Add(this.button14);
            this.Controls.Add(this.buEK_Prep);
            this.Controls.Add(this.button15);
            this.Controls.Add(this.buVK_Prep);
            this.Controls.Add(this.button13);
            this.Controls.Add(this.button12);
            this.Controls.Add(this.button11);
            this.Controls.Add(this.button10);
            this.Controls.Add(this.button9);
            this.Controls.Add(this.tbAnmeldung);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button8);
            this.Controls.Add(this.button6);
            this.Controls.Add(this.button5);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.buGpImport);
            this.Controls.Add(this.button1);
            this.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel, 0);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Name = "KHKImportDialog";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "KHKImportDialog";
            this.Load += new EventHandler(this.KHKImportDialog_Load);
            ((ISupportInitialize)(this.bindingSource1)).EndInit();
            ((ISupportInitialize)(this.privoTor)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
