/*
 * Links imported sales document positions to their predecessor positions and creates the matching
 * documents for imported goods receipts. The reference processor reads the KHK reference table and
 * keeps only pairs whose two documents are both mapped in dtBelege. For each such pair it adds a
 * follow position to the imported target document, built from the imported predecessor position,
 * and copies delivery condition and shipping type onto that document. The shipping type is found
 * through dictVersand, which button3_Click fills, so that click has to run first for shipping
 * types to carry over. button4_Click creates one purchase invoice per imported goods receipt
 * inside a single transaction, and button7_Click sets article cost and revenue accounts from tax
 * keys. Both import paths rebuild the shared mapping tables at their start and write dsBelegPos to
 * XML when they finish.
 */
using DatabaseLibrary;
using Import.KHK_Sage;
using Logistik;
using Logistik.Lieferbedingungen;
using Logistik.Transportdienste;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.ZephirEinrichtung;

namespace Import.KHK_Sage
{
    public partial class KHKImportDialog : Form
    {
        /// <summary>
        /// Returns false only when Load_DS_Belege fails and true otherwise, including when no
        /// reference rows match. Exceptions from creating positions propagate to the caller.
        /// VorbelegTyp has to equal the predecessor's Belegkennzeichen, ZielbelegTyp selects the
        /// target documents, and a non-zero VorgangID limits the run to one Vorgang.
        /// </summary>
        bool VK_Referenz_Abarbeiter(string VorbelegTyp, string ZielbelegTyp, bool Ref2 = false, bool Ref3 = false, int VorgangID = 0)
        {
            // Both are reset before the load, so the lookups below see only what Load_DS_Belege
            // provides for this run.
            dsBelege = null;
            dtBelege = null;
            if (!Load_DS_Belege(false))
                return false;

            string ImportPath = null;
            try
            {
                // These static switches stay set for the whole run, and the finally block clears
                // them even when an exception leaves the method early.
                FolgeArtikelPosition.Only4Import_0_Menge_zulassen = true;
                FolgeArtikelPosition.Only4Import_Ignore_ProformaMenge = true;
                Create_DS_Artikel();
                Create_DS_LfArtikel();
                // A non-null path makes the finally block write dsBelegPos, with its schema, to
                // this file.
                ImportPath = Create_DS_BelegPos(false);

                // Each row pairs a target position (bpr.BelPosID in document bg) with its
                // predecessor position Referenz1 in document bg1. The reader reads the first six
                // columns by index, so their order must stay as written.
                string cmd = "SELECT \r\n";
                cmd += "bpr.BelPosID,bpr.Referenz1,bpr.BelID,bg1.BelID,\r\n";
                cmd += "bg.Belegkennzeichen,bg1.Belegkennzeichen as VorBelegKnz,bpr.*\r\n";
                cmd += " FROM KHKVKBelegePositionenReferenz bpr\r\n";
                cmd += " JOIN KHKVKBelege bg ON bpr.BelID=bg.BelID\r\n";
                cmd += " JOIN KHKVKBelegePositionen bp ON bpr.BelPosID=bp.BelPosID\r\n";
                cmd += " JOIN KHKVKBelegePositionen bp1 ON bpr.Referenz1=bp1.BelPosID\r\n";
                cmd += " JOIN KHKVKBelege bg1 ON bp1.BelID=bg1.BelID\r\n";
                cmd += " JOIN KHKVKVorgaengePositionen vp ON vp.VorPosID=bp.VorPosID\r\n";
                cmd += " WHERE bpr.Referenz2=0 AND bg.Belegkennzeichen=@ZielbelegTyp";
                // With VorgangID 0 every Vorgang from Belegjahr 2010 on is read. Otherwise only
                // rows with that VorID are read, and the number is appended to the query text.
                cmd += (VorgangID == 0 ? "\r\n AND bg.Belegjahr>=2010 /* AND GGErfuellt=0 AND (GGBestellt>GGGeliefert OR GGGeliefert>GGBerechnet) */"
                    : "\r\n AND bg.Belegjahr>=2010 AND bpr.VorID=" + VorgangID.ToString());

                // If Ref2 is set but Ref3 is not, rows also need Referenz3=0.
                if (!Ref2)
                    cmd += " AND bpr.Referenz2=0";
                else if (!Ref3)
                    cmd += " AND bpr.Referenz3=0";

                List<Referenzator> refs = new List<Referenzator>();
                SqlCommand sqlCmd = GetCommand(kHKVKBelegeTableAdapter.Connection, cmd);
                // A null ZielbelegTyp is sent as DBNull. Comparing a column with NULL matches no
                // row, so refs stays empty and the method returns true.
                sqlCmd.Parameters.AddWithValue("@ZielbelegTyp", (object)ZielbelegTyp ?? DBNull.Value);
                using (SqlDataReader dr = sqlCmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        Referenzator r = new Referenzator();
                        r.belPosID = dr.GetInt32(0);
                        r.referenz1 = dr.GetInt32(1);
                        r.belID = dr.GetInt32(2);
                        r.bel1ID = dr.GetInt32(3);
                        r.BelegKnz = dr.GetString(4);
                        r.VorBelegKnz = dr.GetString(5);
                        refs.Add(r);
                    }
                }
                // Nothing to link. The finally block still resets the flags and writes the XML.
                if (refs.Count == 0)
                    return true;

                Token token = new Token();
                BelegController ctrl = BelegController.CreateBelegControllerStrong("VK");

                Dictionary<int, BelegBase> voBelege = new Dictionary<int, BelegBase>();
                foreach (Referenzator r in refs)
                {
                    // Both KHK documents must already be imported. For example, a target that is
                    // mapped with an unmapped predecessor gives b5=true and b6=false, so the XOR
                    // skips the row.
                    bool b5 = dtBelege.Rows.Contains(r.belID);
                    bool b6 = dtBelege.Rows.Contains(r.bel1ID);
                    if (!b5 && !b6)
                        continue;
                    if (b5 ^ b6)
                        continue;
                    // When both positions are already mapped, this link was handled in an earlier
                    // run.
                    if (dtBelegPos.Rows.Contains(r.belPosID) && dtBelegPos.Rows.Contains(r.referenz1))
                        continue;
                    if (r.VorBelegKnz != VorbelegTyp)
                        continue;
                    // This is the imported predecessor position. Its ZpAvBelegPosID is what the
                    // new follow position is built from.
                    DataRow rVP = dtBelegPos.Rows.Find(r.referenz1);
                    if (rVP == null)
                    {
                        // Only a VVA predecessor is imported on demand. The whole predecessor
                        // document is imported, and the position is then searched for again.
                        if (VorbelegTyp != "VVA")
                            continue;
                        /* Angebot wird nun nachgeholt: */
                        if (r.VorBelegKnz == VorbelegTyp)
                        {
                            VKBelegPositionen_Import_HB(r.bel1ID);
                            rVP = dtBelegPos.Rows.Find(r.referenz1);
                            if (rVP == null)
                                continue;
                        }
                    }

                    // This is checked again here because the check above skips a row only when
                    // both positions are mapped.
                    if (dtBelegPos.Rows.Contains(r.belPosID))
                        continue;
                    // bVorBeleg, despite its name, is the imported document of the target KHK
                    // document r.belID, and the new follow position is added to it.
                    DataRow rV = dtBelege.Rows.Find(r.belID);
                    BelegBase bVorBeleg = ctrl.Lade_Beleg((int)rV["ZpAvBelegID"]);
                    // The positions of the target KHK document are reloaded so the row can be
                    // found by the key (BelPosID, 1). The quantity, discount and dates of the new
                    // position come from this row.
                    kHKVKBelegePositionenTableAdapter.FillBy(this.privoTor.KHKVKBelegePositionen, r.belID);
                    privoTor.KHKVKBelegePositionenRow rKHKP = this.privoTor.KHKVKBelegePositionen.Rows.Find(new object[] { r.belPosID, 1 }) as privoTor.KHKVKBelegePositionenRow;

                    #region Erzeuge BestellungPos (für Proforma wird eine RE aufgebaut)
                    IArtikelPosition vorPos;
                    // A VVA predecessor is mapped to a main document position, and every other
                    // predecessor is mapped to a follow document position.
                    if (r.VorBelegKnz == "VVA")
                    {
                        vorPos = ctrl.Lade_HauptbelegArtikelPosition((int)rVP["ZpAvBelegPosID"]);
                        if (VorbelegTyp != "VVA")
                        {
                            BelegBase bPRE;
                            if (!voBelege.TryGetValue(r.bel1ID, out bPRE))
                            {
                                object jj = dbConn.getScalar("SELECT BelegID FROM einkaufbeleg WHERE BelegTyp=" + ((int)BelegTyp.Proformarechnung).ToString() + " AND BelegNummer=" + bVorBeleg.BelegNummer);
                                if (jj != null)
                                {
                                    bPRE = ctrl.Lade_Beleg(Convert.ToInt32(jj));
                                    voBelege.Add(r.bel1ID, bPRE);
                                    if (!bPRE.Editiermodus)
                                        bPRE.QueryEditmode();
                                }
                                else
                                {
                                    bPRE = ctrl.Erzeuge_Beleg(BelegTyp.Proformarechnung, token);
                                    bPRE.Geschäftspartner = bVorBeleg.Geschäftspartner;
                                    bPRE.BelegDatum = bVorBeleg.BelegDatum;
                                    bPRE.BelegNummer = bVorBeleg.BelegNummer;
                                    bPRE.BelegNummer2 = bVorBeleg.BelegNummer2;
                                    bPRE.FälligkeitsDatum = bVorBeleg.FälligkeitsDatum;
                                    bPRE.FälligkeitsDatum2 = bVorBeleg.FälligkeitsDatum2;
                                    bPRE.Zahlungsbedingung = bVorBeleg.Zahlungsbedingung;
                                    voBelege.Add(r.bel1ID, bPRE);
                                    BestellungTextPosition btp = new BestellungTextPosition(bPRE);
                                    btp.Rtf = Converter.ConvertTextToRtf("Das ist ein automatisch erstellter Beleg, da mindestens 1 Pos. der RE " + bVorBeleg.BelegNummer + " keinem Lieferschein zugeordnet ist!", SchriftartVoreinstellungen.BelegTextzeilen);
                                    btp.Save();
                                    if (!bVorBeleg.Editiermodus)
                                        bVorBeleg.QueryEditmode();
                                    BestellungTextPosition btp2 = new BestellungTextPosition(bVorBeleg);
                                    btp2.Rtf = Converter.ConvertTextToRtf("Da mindestens 1 Pos. der RE " + bVorBeleg.BelegNummer + " keinem Lieferschein zugeordnet ist, wurde(n) diese in eine Proformarechnung mit gleicher Belegnummer überführt!", SchriftartVoreinstellungen.BelegTextzeilen);
                                    btp2.Save();
                                    bVorBeleg.Save();
                                    bVorBeleg.LeaveEditmode();
                                }
                            }
                            else if (!bPRE.Editiermodus)
                                bPRE.QueryEditmode();

                            FolgeArtikelPosition fapPRE = new FolgeArtikelPosition(bPRE, vorPos, rKHKP.Menge);
                            fapPRE.Rabatt = rKHKP.Rabatt;
                            fapPRE.FälligkeitsDatum = (ZephirDate)rKHKP.Liefertermin;
                            fapPRE.Save();
                            bPRE.ProformarechnungBetrag = bPRE.SteuerBetrag == 0 ? bPRE.Gesamtwert : bPRE.BruttoGesamtWert;
                            bPRE.Save();
                            bVorBeleg = bPRE;

                            if (!dtBelegPos.Rows.Contains(rKHKP.BelPosID))
                            {
                                DataRow rPos = dtBelegPos.NewRow();
                                rPos["KHKBelegID"] = rKHKP.BelID;
                                rPos["KHKBelegPosID"] = rKHKP.BelPosID;
                                rPos["ZpAvBelegID"] = bPRE.ID;
                                rPos["ZpAvBelegPosID"] = fapPRE.ID;
                                rPos["ZpAvBelegPosTyp"] = 'F';
                                dtBelegPos.Rows.Add(rPos);
                            }
                            if (dtBelege.Rows.Contains(rKHKP.BelID))
                                continue;
                            DataRow rBel = dtBelege.NewRow();
                            rBel["KHKBelegID"] = rKHKP.BelID;
                            rBel["KHKBelegTyp"] = "-";
                            rBel["KHKBelegVorID"] = 0;
                            rBel["ZpAvBelegID"] = bVorBeleg.ID;
                            rBel["ZpAvBelegTyp"] = bVorBeleg.BelegTyp.TypName();
                            rBel["BruttoNetto"] = bVorBeleg.BruttoNetto;
                            rBel["Netto"] = bVorBeleg.BruttoGesamtWert - bVorBeleg.SteuerBetrag;
                            rBel["Tax"] = bVorBeleg.SteuerBetrag;
                            dtBelege.Rows.Add(rBel);
                            continue;
                        }
                    }
                    else
                    {
                        vorPos = ctrl.Lade_FolgebelegArtikelPosition((int)rVP["ZpAvBelegPosID"]);
                        // If no follow position is found but the predecessor's imported document
                        // has exactly one article position, the position whose
                        // VorgaengerPositionID points to it is used instead.
                        if (vorPos == null)
                        {
                            BelegBase v = ctrl.Lade_Beleg((int)rVP["ZpAvBelegID"]);
                            if (v != null && v.ArtikelPositionen.Count == 1)
                            {
                                object l = dbConn.getScalar("SELECT EinkaufArtikelPositionenID FROM einkaufartikelpositionen WHERE VorgaengerPositionID=" + v.ArtikelPositionen[0].ID);
                                if (l != null)
                                    vorPos = ctrl.Lade_FolgebelegArtikelPosition(Convert.ToInt32(l));
                            }
                        }
                        else if (BelegTypen.IstRücknahmeauftrag(vorPos.Beleg.BelegTyp) && VorbelegTyp == "VLR")
                        {
                            // For a VLR run whose predecessor belongs to a Rücknahmeauftrag, the
                            // follow position derived from that position replaces it when one
                            // exists.
                            object l = dbConn.getScalar("SELECT EinkaufArtikelPositionenID FROM einkaufartikelpositionen WHERE VorgaengerPositionID=" + vorPos.ID);
                            if (l != null)
                                vorPos = ctrl.Lade_FolgebelegArtikelPosition(Convert.ToInt32(l));
                        }
                    }

                    // If no predecessor position could be resolved, nothing is created and the row
                    // is dropped without a message.
                    if (vorPos != null)
                    {
                        IBeleg eAV = vorPos.Beleg;
                        try
                        {
                            // Both documents are opened for editing, with history off and
                            // Barzahlung set, before the new position is created.
                            if (!bVorBeleg.Editiermodus) bVorBeleg.QueryEditmode();
                            if (!eAV.Editiermodus) eAV.QueryEditmode();
                            eAV.History.Enabled = false;
                            eAV.Barzahlung = true;

                            bVorBeleg.History.Enabled = false;
                            bVorBeleg.Barzahlung = true;

                            // The returned position is reused below as the predecessor of the
                            // position on the linked invoice.
                            FolgeArtikelPosition bFAPO = Create_FAP_VK(ctrl, bVorBeleg, vorPos, rKHKP);
                            if (BelegTypen.IstRücknahmeauftrag(bVorBeleg.BelegTyp))
                            {
                                // A return target looks for an existing einkaufbeleg of BelegTyp 6
                                // with the same document number. If none exists, a new Rechnung is
                                // created with the target's partner and numbers.
                                object jj = dbConn.getScalar("SELECT BelegID FROM einkaufbeleg WHERE BelegTyp=6 AND BelegNummer=" + bVorBeleg.BelegNummer);
                                int iREID = jj == null ? 0 : Convert.ToInt32(jj);
                                BelegBase rRE;
                                if (iREID == 0)
                                {
                                    rRE = ctrl.Erzeuge_Beleg(BelegTyp.Rechnung, token);
                                    rRE.Geschäftspartner = bVorBeleg.Geschäftspartner;
                                    rRE.BelegNummer = bVorBeleg.BelegNummer;
                                    rRE.BelegNummer2 = bVorBeleg.BelegNummer2;
                                    rRE.History.Enabled = false;
                                    rRE.Barzahlung = true;
                                }
                                else
                                {
                                    rRE = ctrl.Lade_Beleg(iREID);
                                    if (!rRE.Editiermodus)
                                        rRE.QueryEditmode();
                                }
                                // The invoice position is chained to the position just created, so
                                // the chain runs from the predecessor to the target document to
                                // the invoice.
                                Create_FAP_VK(ctrl, rRE, bFAPO, rKHKP);
                                rRE.Save();

                                if (rRE.Editiermodus)
                                    rRE.LeaveEditmode();
                            }
                        }
                        catch (Exception ex)
                        {
                            throw (ex);
                        }
                        finally
                        {
                            // Each document leaves edit mode only if it is still in it, so
                            // documents closed earlier are not closed twice. This also runs after
                            // a failure.
                            if (bVorBeleg != null && bVorBeleg.Editiermodus) bVorBeleg.LeaveEditmode();
                            if (eAV != null && eAV.Editiermodus) eAV.LeaveEditmode();
                        }

                        /* Lieferbedingung */
                        string cmd2 = "SELECT Lieferbedingung,Versand FROM KHKVKBelege WHERE BelID=" + r.belID;
                        using (SqlDataReader dr2 = GetCommand(kHKVKBelegeTableAdapter.Connection, cmd2).ExecuteReader())
                        {
                            while (dr2.Read())
                            {
                                bool ChangeFlag = false;
                                string MatchCode;
                                if (!dr2.IsDBNull(0))
                                {
                                    // FREIHAUS and ABWERK are matched case-insensitively through
                                    // ToUpper. For example, "Freihaus" becomes "FCA", and any
                                    // other text is used unchanged as the match code.
                                    MatchCode = dr2.GetString(0);
                                    if (MatchCode.ToUpper() == "FREIHAUS")
                                        MatchCode = "FCA";
                                    else if (MatchCode.ToUpper() == "ABWERK")
                                        MatchCode = "EXW";
                                    // The condition is replaced only when it differs, and only if
                                    // a Lieferbedingung with that match code exists. Otherwise the
                                    // current one stays.
                                    if (bVorBeleg.Lieferanschriften[0].Lieferbedingung == null || bVorBeleg.Lieferanschriften[0].Lieferbedingung.Code != MatchCode)
                                    {
                                        Lieferbedingung lb = Lieferbedingung.LadenFromMatchcode(User.Current, MatchCode);
                                        if (lb != null)
                                        {
                                            bVorBeleg.Lieferanschriften[0].Lieferbedingung = lb;
                                            ChangeFlag = true;
                                        }
                                    }
                                }
                                if (!dr2.IsDBNull(1))
                                {
                                    Transportdienst b;
                                    // Versand values that are not in dictVersand leave the
                                    // transport type unchanged, which is the case for every value
                                    // if button3_Click has not run.
                                    if (dictVersand.TryGetValue(dr2.GetString(1), out b))
                                    {
                                        // Only the first Transportart of the matched service is
                                        // used.
                                        if (b.Transportarten.Count > 0)
                                        {
                                            if (bVorBeleg.Lieferanschriften[0].Transportart != b.Transportarten[0])
                                            {
                                                bVorBeleg.Lieferanschriften[0].Transportart = b.Transportarten[0];
                                                ChangeFlag = true;
                                            }
                                        }
                                    }
                                }
                                // The first delivery address is saved only when a value actually
                                // changed.
                                if (ChangeFlag)
                                    bVorBeleg.Lieferanschriften[0].Save();
                            }
                        }
                        #endregion
                    }
                }
                return true;
            }
            finally
            {
                // Resetting here keeps the import-only behaviour of FolgeArtikelPosition from
                // leaking into later, non-import use.
                FolgeArtikelPosition.Only4Import_0_Menge_zulassen = false;
                FolgeArtikelPosition.Only4Import_Ignore_ProformaMenge = false;
                if (ImportPath != null)
                    dsBelegPos.WriteXml(ImportPath, XmlWriteMode.WriteSchema);
            }
        }

        /// <summary>
        /// Fills dictVersand with one Transportdienst for each distinct Versand text of the KHK
        /// purchase documents. A missing service is created with the text as both match code and
        /// description.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            string cmd;
            cmd = "SELECT Versand\r\n FROM KHKEKBelege\r\n WHERE Versand IS NOT NULL\r\n GROUP BY Versand";
            using (SqlDataReader dr = GetCommand(kHKVKBelegeTableAdapter.Connection, cmd).ExecuteReader())
            {
                while (dr.Read())
                {
                    // The IS NOT NULL filter guarantees that GetString never sees a database null
                    // here.
                    string sVersand = dr.GetString(0);
                    Transportdienst b = Transportdienst.LadenFromMatchcode(User.Current, sVersand);
                    if (b == null)
                    {
                        b = new Transportdienst();
                        b.MatchCode = sVersand;
                        b.Bezeichnung = sVersand;
                        b.Save();
                    }
                    // The key check lets the button be clicked again without a duplicate-key
                    // exception.
                    if (!dictVersand.ContainsKey(sVersand))
                        dictVersand.Add(sVersand, b);
                }
            }
        }

        /// <summary>
        /// Creates an Einkaufsrechnung for each imported document of type Wareneingang and
        /// registers it in dtBelege under a temporary negative KHK id. All of this runs in one
        /// transaction.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            dsBelege = null;
            dtBelege = null;
            if (!Load_DS_Belege(true))
                return;

            dsBelegPos = null;
            dtBelegPos = null;
            string ImportPath = Create_DS_BelegPos(true);

            Dictionary<int, int> belegs = new Dictionary<int, int>();

            DataRow row;
            // A second row with the same ZpAvBelegID makes Add throw. This happens before the try
            // block, so the exception leaves the handler unreported.
            foreach (DataRow r in dtBelege.Rows)
            {
                if ((string)r["ZpAvBelegTyp"] == "Wareneingang")
                    belegs.Add((int)r["ZpAvBelegID"], (int)r["KHKBelegID"]);
            }

            int tmpCounter = -1;
            try
            {
                Create_DS_Artikel();
                Create_DS_LfArtikel();
                ww = new WindowsControlLibrary.SpecialControls.WarteWin(Sprachtools.Translate("EK-Belegpos.-Import..."), false);
                ww.progressBar1.Step = 1;
                ww.progressBar1.Maximum = belegs.Count;
                ww.progressBar1.Step = 1;
                ww.Show();
                // Everything up to Commit is undone by the Rollback in the catch block if any
                // document fails.
                dbConn.BeginTransaction();

                Token token = new Token();
                BelegController ctrl = BelegController.CreateBelegControllerStrong("Beleg-Checker");

                foreach (int iBelID in belegs.Keys)
                {
                    ww.progressBar1.PerformStep();
                    Application.DoEvents();
                    BelegBase bWErl = ctrl.Lade_Beleg(iBelID);
                    BelegBase bRE = ctrl.Erzeuge_Beleg(BelegTyp.Einkaufsrechnung, token);
                    bRE.Geschäftspartner = bWErl.Geschäftspartner;
                    bRE.BelegNummer = bWErl.BelegNummer;
                    bRE.BelegNummer2 = bWErl.BelegNummer2;
                    bRE.FälligkeitsDatum = bWErl.FälligkeitsDatum;
                    bRE.FälligkeitsDatum2 = bWErl.FälligkeitsDatum2;
                    bRE.Zahlungsbedingung = bWErl.Zahlungsbedingung;
                    BestellungTextPosition btp = new BestellungTextPosition(bRE);
                    // The text position is saved first, so it is the invoice's first position.
                    btp.Rtf = Converter.ConvertTextToRtf("Das ist ein automatisch erstellter Beleg, da mindestens 1 Pos. des WE " + bWErl.BelegNummer + " keiner Rechnung zugeordnet ist!", SchriftartVoreinstellungen.BelegTextzeilen);
                    btp.Save();

                    if (!bWErl.Editiermodus) bWErl.QueryEditmode();
                    foreach (IPosition p in bWErl.Positionen)
                    {
                        // Text positions are copied into the invoice, FolgeArtikelPosition entries
                        // become follow positions with the same quantity, and any other position
                        // type is skipped.
                        if (p is ITextPosition)
                        {
                            BestellungTextPosition btp2 = new BestellungTextPosition(bRE, p as ITextPosition);
                            btp2.Save();
                            continue;
                        }
                        else if (p is FolgeArtikelPosition)
                        {
                            FolgeArtikelPosition fap = p as FolgeArtikelPosition;
                            // The receipt position is adjusted through its import-only setter
                            // before it serves as the predecessor of the invoice position.
                            fap.Only4Import_SetData(true, null, null, null, null);
                            FolgeArtikelPosition fapREi = new FolgeArtikelPosition(bRE, fap, fap.Menge);
                            fapREi.Save();
                        }
                    }
                    bRE.Save();
                    // tmpCounter keeps its value across receipts. For example, if -1 and -2 are
                    // already keys, this receipt gets -3, and the next receipt starts at -3, finds
                    // it taken and takes -4.
                    while (dtBelege.Rows.Contains(tmpCounter))
                        tmpCounter--;
                    row = dtBelege.NewRow();
                    row["KHKBelegID"] = tmpCounter;
                    row["KHKBelegTyp"] = "ERR";
                    row["KHKBelegVorID"] = -1;
                    row["ZpAvBelegID"] = bRE.ID;
                    row["ZpAvBelegTyp"] = bRE.BelegTyp.TypName();
                    // BruttoNetto is true whenever the invoice carries tax, and it is derived from
                    // the tax amount rather than copied from the receipt.
                    row["BruttoNetto"] = bRE.SteuerBetrag != 0;
                    row["Netto"] = bRE.NettoGesamtWert;
                    row["Tax"] = bRE.SteuerBetrag;
                    dtBelege.Rows.Add(row);

                    if (bWErl.Editiermodus)
                        bWErl.LeaveEditmode();

                    if (bRE.Editiermodus)
                        bRE.LeaveEditmode();
                }
                dbConn.Commit();
            }
            catch (Exception ex)
            {
                if (ww != null) ww.Hide();
                if (dbConn.InTransaction) dbConn.Rollback();
                // While events are being cached, caching is ended against the main window so the
                // message shows, and then it is started again.
                if (ZephirEvents.IsCacheEventsActive)
                {
                    ZephirEvents.EndCacheEvents(ZephirBaseForm4.MainWindow);
                    ZephirEvents.Notification(ex.Message);
                    ZephirEvents.BeginCacheEvents();
                }
                else
                {
                    ZephirEvents.Notification(ex.Message);
                }
            }
            finally
            {
                if (ww != null)
                {
                    ww.Close();
                    ww = null;
                }
                // The position mapping is written even after a rollback, as long as
                // Create_DS_BelegPos returned a path.
                if (dsBelegPos != null && ImportPath != null)
                    dsBelegPos.WriteXml(ImportPath, XmlWriteMode.WriteSchema);
            }
        }

        private void button7_Click(object sender, EventArgs e)
        {
            try
            {
                // Each article's cost account is taken from its purchase tax key, and its revenue
                // account is taken from its sales tax key.
                dbConn.nonquery("UPDATE basisartikel b,steuerschluessel s SET b.KostenkontoID=s.KostenKonto WHERE b.StSchlEkID=s.SteuerschluesselID");
                // The two statements run one after the other, and no transaction is begun here. If
                // the second fails, the first update has already been applied before the error is
                // reported.
                dbConn.nonquery("UPDATE basisartikel b,steuerschluessel s SET b.ErloeskontoID=s.ErloesKonto WHERE b.StSchlVkID=s.SteuerschluesselID");
            }
            catch (Exception ex)
            {
                if (ZephirEvents.IsCacheEventsActive)
                {
                    ZephirEvents.EndCacheEvents(ZephirBaseForm4.MainWindow);
                    ZephirEvents.Notification(ex.Message);
                    ZephirEvents.BeginCacheEvents();
                }
                else
                {
                    ZephirEvents.Notification(ex.Message);
                }
            }
        }
    }
}
