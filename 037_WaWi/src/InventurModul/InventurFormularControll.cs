/*
 * Closes a running inventory or stock booking, and fills the inventory form's list views for
 * differences, count lists, count list positions and transfer vouchers. For a normal inventory,
 * Abschluss first runs two consistency checks against stock changes made during the inventory,
 * then runs AbschlussInventur in a progress dialog, saves and clears the inventory's flags; every
 * rejected or failed path puts the status back to Laufend. The difference and position lists are
 * fed by SQL strings handed to the list views' Init, and their QueryItem handlers turn each
 * returned record into cells. The methods share aktInventur, dbConn, user, umlagerungsliste,
 * ArtikelList and the flags gestartet and start. UmlagerungsListeBestimmen must run before
 * UmlagerungsBelege or LvUmlagerungsBelegeLaden, because both read umlagerungsliste.
 */
using WindowsControlLibrary.ZephirEinrichtung;
using System;
using WindowsControlLibrary.Misc;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DatabaseLibrary;
using FormularModul;
using WaWi.Artikel.Lagerverwaltung;
using PersonalModul;
using Stammdaten;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;
using Word=Microsoft.Office.Interop.Word;
using Inventur = WaWi.Artikel.Inventur.Inventur;
using InventurLagerbuchung = WaWi.Artikel.Inventur.InventurLagerbuchung;
namespace InventurModul {
    public partial class InventurFormular : ZephirBaseForm {
        /// <summary>
        /// Asks for confirmation, stamps the closing time and then branches on Art.ID: 0 runs the
        /// difference and negative-stock checks before closing, 3 closes at once. For any other
        /// Art.ID no branch runs, yet the new closing time stays set and the common tab and button
        /// updates after the switch still execute.
        /// </summary>
        private void Abschluss() {
            try {
            if(MessageBox.Show(Sprachtools.Translate("Möchten Sie die Inventur wirklich abschließen?\r\nDieser Vorgang kann nicht rückgängig gemacht werden."),Sprachtools.Translate("Frage"),MessageBoxButtons.OKCancel,MessageBoxIcon.Question) != DialogResult.OK) return;
            // The closing time is taken from dbConn rather than the local clock.
            DateTime now=dbConn.GetDateTime();
            // The previous closing time and its text are kept so that the abort paths of the
            // checks can restore both.
            DateTime alterAbschluss=aktInventur.abschluss;
            string alterAbschlussText=tbAbschluss.Text;
            aktInventur.abschluss=now;
            tbAbschluss.Text=Sprachtools.Translate("{0} {1}",new object[] {now.ToShortDateString(),now.ToShortTimeString()});
            // Closing mode is set before the tabs are reset; each abort path reverses it with
            // gestartet=true and start=false.
            gestartet=false;
            start=true;
            resetTabPages();
            switch (aktInventur.Art.ID) {
                case 0: // Normalinventur
                    loadTabPage(tabPageZähllisten);
                    // Inkonsistenzen der Inventuranzahlen prüfen
                    ZephirDataTable difftable=FIXIt.LB_Diff_Liste(dbConn,aktInventur.InventurID,aktInventur.start);
                    if(difftable.RowCount>0) {
                        string artlist="";
                        int z=0;
                        difftable.First();
                        while(!difftable.EOF) {
                            // z counts the entries on the current message line: it runs 0,1,2,3
                            // and then resets, so each line holds four entries. For example, six
                            // rows give one line with entries 1 to 4 and a second line with
                            // entries 5 and 6, separated by " ; ".
                            if(z==0) artlist+="\r\n   ";
                            // The format prints an explicit sign: 2.5 becomes "+2.5", -3 becomes
                            // "-3" and 0 becomes "0", with at most four decimals.
                            artlist+=difftable.GetString(1)+" ("+difftable.GetDecimal(2).ToString("+0.####;-0.####;0")+")";
                            if(z<3) z++;
                            else z=0;
                            difftable.Next();
                            if(!difftable.EOF) artlist+=" ; ";
                        }
                        // No is the default button. Answering No undoes the closing time, the text
                        // box and the flags, and keeps the inventory running.
                        if(MessageBox.Show(this,Sprachtools.Translate("Der Artikelbestand wurde während der Inventur geändert.\r\nBitte prüfen sie, ob die Änderungen bereits bei der Zählung berücksichtigt wurden.\r\n\r\nMöchten sie die Inventur (trotzdem) abschließen?\r\n\r\nArtikelnummer(Differenz):{0}",new object[] {artlist}),Sprachtools.Translate("Achtung"),MessageBoxButtons.YesNo,MessageBoxIcon.Warning,MessageBoxDefaultButton.Button2)==DialogResult.No) {
                            gestartet=true;
                            start=false;
                            aktInventur.Status=WaWi.Artikel.Inventur.StatusTyp.Laufend;
                            aktInventur.abschluss=alterAbschluss;
                            tbAbschluss.Text=alterAbschlussText;
                            return;
                        }
                    }
                    // Inkonsistene der zu erzielenden Lagermengen prüfen
                    if(difftable.RowCount>0) {
                        ZephirDataTable neglist=FIXIt.LB_Negativ_Liste(dbConn,aktInventur.InventurID,difftable);
                        if(neglist.RowCount>0) {
                            string artlist="";
                            int z=0;
                            neglist.First();
                            string[] cols=new string[] {"VariantenID","LagerplatzID"};
                            while(!neglist.EOF) {
                                // LocateEx moves difftable to the row with the same variant and
                                // storage place, so the Menge and column 1 read below come from
                                // that row. Rows of neglist without a match are skipped.
                                if(difftable.LocateEx(cols,new string[] {neglist.GetString("VariantenID"),neglist.GetString("LagerplatzID")})) {
                                    decimal diff=difftable.GetDecimal("Menge");
                                    decimal istmenge=neglist.GetDecimal("IstMenge");
                                    // An entry is listed only if the counted quantity plus the
                                    // change during the inventory would end below zero. For
                                    // example, IstMenge 3 with a change of -5 gives -2, which is
                                    // listed as "-2 / place name".
                                    if(diff+istmenge<0) {
                                        if(z==0) artlist+="\r\n   ";
                                        LagerPlatz lp=LagerManager.GetLagerPlatz(neglist.GetInt32("LagerplatzID"));
                                        artlist+=difftable.GetString(1)+" ("+(diff+istmenge).ToString("+0.####;-0.####;0")+" / "+lp.FullName+")";
                                        // Here the counter only reaches 1 before resetting, so
                                        // each message line holds two entries.
                                        if(z<1) z++;
                                        else z=0;
                                        neglist.Next();
                                        if(!neglist.EOF) artlist+=" ; ";
                                    }else neglist.Next();
                                }else neglist.Next();
                            }
                            // Unlike the first check this one cannot be overridden: the dialog
                            // offers only OK and the method always aborts with the old state
                            // restored.
                            if(artlist!="") {
                                MessageBox.Show(this,Sprachtools.Translate("Auf Grund des während der Inventur geänderten Artikelbestandes würde nach Abschluß der Inventur für die nachfolgend gelisteten Artikel ein nicht zulässiger Negativbestand entstehen.\r\n\r\nOhne eine Korrektur der Zählliste(n) kann die Inventur nicht abgeschlossen werden.\r\n\r\nArtikelnummer (Abschlußbestand/Lager):{0}",new object[] {artlist}),Sprachtools.Translate("Achtung"),MessageBoxButtons.OK,MessageBoxIcon.Stop);
                                gestartet=true;
                                start=false;
                                aktInventur.Status=WaWi.Artikel.Inventur.StatusTyp.Laufend;
                                aktInventur.abschluss=alterAbschluss;
                                tbAbschluss.Text=alterAbschlussText;
                                return;
                            }
                        }
                    }
                    // Both answers are stored in fields on the UI thread before the progress
                    // dialog starts its worker.
                    IWaktualisieren=(MessageBox.Show(this,Sprachtools.Translate("Soll der Inventurwert auch im Artikelstamm geändert werden?"),Sprachtools.Translate("Achtung"),MessageBoxButtons.YesNo)==DialogResult.Yes);
                    LbwAktualisieren=cbLbw.Checked;
                    // Event caching is ended on both dialog outcomes: EndCacheEvents(this,false)
                    // when the dialog is not OK, EndCacheEvents(this) otherwise.
                    ZephirEvents.BeginCacheEvents();
                    ProgressDialogBGW pd=new ProgressDialogBGW();
                    pd.Text=Sprachtools.Translate("Inventurabschluss");
                    pd.ShowCancelButton=false;
                    pd.Workerthread=new ProgressDialogBGW.WorkerThread(AbschlussInventur);
                    // On a non-OK result only the status and the flags are reset; the new closing
                    // time and its text stay in place.
                    if(pd.ShowDialog(this)!=DialogResult.OK) {
                        gestartet=true;
                        start=false;
                        aktInventur.Status=WaWi.Artikel.Inventur.StatusTyp.Laufend;
                        ZephirEvents.EndCacheEvents(this,false);
                        return;
                    }
                    ZephirEvents.EndCacheEvents(this);
                    // Aborted is checked after the cached events have been released, and it also
                    // returns the status to Laufend.
                    if(pd.Aborted) {
                        gestartet=true;
                        start=false;
                        aktInventur.Status=WaWi.Artikel.Inventur.StatusTyp.Laufend;
                        return;
                    }
                    // Fertig is set before Speichern so the save writes the finished status. The
                    // flags are cleared only after saving.
                    aktInventur.Status=WaWi.Artikel.Inventur.StatusTyp.Fertig;
                    Speichern();
                    buStartAbschluss.Enabled=false;
                    UpdateButtons();
                    aktInventurauswahl.LöschenFlags(aktInventur.InventurID); // Atribut-Marken für die aktuelle Inventur löschen
                    break;
                // A stock booking skips both consistency checks, the question about the article
                // master and event caching, and it reloads the transfer list tab instead of the
                // count lists.
                case 3: // Lagerbuchung
                    loadTabPage(tabPageUmlagerungsliste);
                    ProgressDialogBGW pd2=new ProgressDialogBGW();
                    pd2.Text=Sprachtools.Translate("Abschluss Lagerbuchung");
                    pd2.ShowCancelButton=false;
                    pd2.Workerthread=new ProgressDialogBGW.WorkerThread(AbschlussInventur);
                    if(pd2.ShowDialog(this)!=DialogResult.OK) {
                        gestartet=true;
                        start=false;
                        aktInventur.Status=WaWi.Artikel.Inventur.StatusTyp.Laufend;
                        return;
                    }
                    aktInventur.Status=WaWi.Artikel.Inventur.StatusTyp.Fertig;
                    Speichern();
                    buStartAbschluss.Enabled=false;
                    UpdateButtons();
                    WaWi.Artikel.Inventur.LagerbuchungAuswahl.LöschenFlag(aktInventur.InventurID); // Atribut-Marken für die aktuelle Lagerbuchung löschen
                    break;
                }
                // Common tail of both cases: reload the current tab, leave edit mode, and leave
                // only Neu enabled.
                loadTabPage();
                Editiermodus(false);
                buLöschen.Enabled=false;
                buNeu.Enabled=true;
				buVerwerfen.Enabled=false;
            } catch(Exception ex) {
                ZephirEvents.Notification(ex);
                aktInventur.Status=WaWi.Artikel.Inventur.StatusTyp.Laufend;
            }
        }

        /// <summary>
        /// Runs only for a running inventory. It loads the grouped difference list and the value
        /// totals, and the difference values are divided by the sales quantity factor, where a NULL
        /// or 0 fpVKMenge counts as 1. Example: IstMenge 10 and SollMenge 8 at a value of 2.00 with
        /// fpVKMenge 100 give (20-16)/100 = 0.04.
        /// </summary>
        private void LvDifferenzlisteLaden() {
            if(aktInventur!=null && aktInventur.Status==WaWi.Artikel.Inventur.StatusTyp.Laufend) {
                Cursor=Cursors.WaitCursor;
                string statement="SELECT {0} FROM {1} WHERE {2} {3}";
                string projekt="iv.aLagerortBezeichnung,iv.aLagerbereich,iv.aVariantenNummer,iv.aVariantenBezeichnung,SUM(iv.fpSollMenge) AS fpSollMenge,SUM(iv.fpIstMenge) AS fpIstMenge,(SUM(iv.fpIstMenge) - SUM(iv.fpSollMenge)) AS fpDiff,iv.fpSollWert,iv.fpIstWert,((SUM(iv.fpIstMenge) * iv.fpIstWert - SUM(iv.fpSollMenge) * iv.fpSollWert) / IF(b.fpVKMenge IS NULL OR b.fpVKMenge=0,1,b.fpVKMenge)) AS fpDiffWert,iv.InventurVarianteID,IF(b.fpVKMenge IS NULL OR b.fpVKMenge=0,1,b.fpVKMenge) AS vkmengenfaktor,b.aVKEinheit";
                string tabelle="Inventurvariante iv LEFT JOIN varianten v ON v.variantenid=iv.variantenid LEFT JOIN basisartikel b ON b.basisartikelid=v.basisartikelid";
                string wclausel="InventurID="+aktInventur.InventurID;
                // HAVING is appended to the template before formatting, so it follows the GROUP BY
                // placeholder {3}, which is the order SQL requires. When cbNulldiffernz is
                // checked, groups with equal quantities and equal values are hidden.
                if(cbNulldiffernz.Checked) statement+=" HAVING (fpIstMenge<>fpSollMenge)OR(fpIstWert<>fpSollWert)";
                // Quantities are summed per variant and storage area, so several storage places of
                // the same area collapse into one row.
                string group="GROUP BY iv.VariantenID,LagerBereichID";
                lvDifferenzliste2.Init(dbConn,string.Format(statement,new object[] {projekt,tabelle,wclausel,group}),"InventurVarianteID",500);
                // The totals query has no HAVING, so the total boxes always cover the whole
                // inventory whatever the checkbox says. Each row is divided by its own sales
                // quantity factor before summing.
                IList rechsumme=dbConn.getSingleRow_Raw("SELECT SUM(iv.fpSollWert*iv.fpSollMenge / IF(b.fpVKMenge IS NULL OR b.fpVKMenge=0,1,b.fpVKMenge)),SUM(iv.fpIstWert*iv.fpIstMenge / IF(b.fpVKMenge IS NULL OR b.fpVKMenge=0,1,b.fpVKMenge)) FROM Inventurvariante iv LEFT JOIN varianten v ON v.variantenid=iv.variantenid LEFT JOIN basisartikel b ON b.basisartikelid=v.basisartikelid WHERE InventurID="+aktInventur.InventurID);
                decimal sollwert=rechsumme[0]==null?0:DbTools.ToDecimal(rechsumme[0]);
                // Only the target total is clamped at zero, and the difference uses the clamped
                // value. Example: target -5 and actual 10 show a target of 0 and a difference of
                // 10.
                if(sollwert<0) sollwert=0;
                decimal istwert=rechsumme[1]==null?0:DbTools.ToDecimal(rechsumme[1]);
                // nks is set as the box format, while the shown text is formatted with nksw.
                tbSollwert.Format=nks;
                tbIstwert.Format=nks;
                tbDifferenz.Format=nks;
                tbSollwert.Text=sollwert.ToString(nksw);
                tbIstwert.Text=istwert.ToString(nksw);
                tbDifferenz.Text=(istwert-sollwert).ToString(nksw);
                // The position count is the sum of Positionen over all count lists of the
                // inventory, taken as text straight from the query.
                tbPosition.Text=dbConn.gettext("SELECT SUM(Positionen) FROM Zaehlliste WHERE InventurID="+aktInventur.InventurID);
                Cursor=Cursors.Default;
            }
        }


        /// <summary>
        /// Fills one difference-list row from a record returned by the query in
        /// LvDifferenzlisteLaden. Cells are addressed by each column header's Index, quantities use
        /// nks, and value cells use nksw followed by the text of lbW1.
        /// </summary>
        private void lvDifferenzliste2_QueryItem(ListViewItem lvi,DatabaseLibrary.DataRecordEx dr) {
            lvi.SubItems[chDL2Lager.Index].Text=dr.GetNullsafeString("aLagerortBezeichnung");
            lvi.SubItems[chDL2Lagerbereich.Index].Text=dr.GetNullsafeString("aLagerbereich");
            lvi.SubItems[chDL2ArtikelNr.Index].Text=dr.GetNullsafeString("aVariantenNummer");
            lvi.SubItems[chDL2Artikelbez.Index].Text=dr.GetNullsafeString("aVariantenBezeichnung");
            lvi.SubItems[chDL2Sollmenge.Index].Text=dr.GetNullsafeDecimal("fpSollMenge").ToString(nks);
            lvi.SubItems[chDL2Istmenge.Index].Text=dr.GetNullsafeDecimal("fpIstMenge").ToString(nks);
            lvi.SubItems[chDL2Differenzmenge.Index].Text=dr.GetNullsafeDecimal("fpDiff").ToString(nks);
            lvi.SubItems[chDL2Sollwert.Index].Text=dr.GetNullsafeDecimal("fpSollWert").ToString(nksw)+" "+this.lbW1.Text;
            lvi.SubItems[chDL2Istwert.Index].Text=dr.GetNullsafeDecimal("fpIstWert").ToString(nksw)+" "+this.lbW1.Text;
            lvi.SubItems[chDL2Differenzwert.Index].Text=dr.GetNullsafeDecimal("fpDiffWert").ToString(nksw)+" "+this.lbW1.Text;
            lvi.SubItems[chDL2Einheit.Index].Text=dr.GetNullsafeString("aVKEinheit");
            lvi.SubItems[chDL2PreisPro.Index].Text=dr.GetNullsafeDecimal("vkmengenfaktor").ToString(nks);
        }

        /// <summary>
        /// Fills one count-list position row from the outer query in LvZähllistePositionLaden;
        /// fpGesamtIstWert and vkmengenfaktor are computed there.
        /// </summary>
        private void lvZähllistePositionen2_QueryItem(ListViewItem lvi,DatabaseLibrary.DataRecordEx dr) {
            lvi.SubItems[chZLP2ArtikelNummer.Index].Text=dr.GetNullsafeString("aVariantenNummer");
            lvi.SubItems[chZLP2ArtikelBezeichnung.Index].Text=dr.GetNullsafeString("aVariantenBezeichnung");
            lvi.SubItems[chZLP2Lager.Index].Text=dr.GetNullsafeString("Lager");
            lvi.SubItems[chZLP2Seriennummer.Index].Text=dr.GetNullsafeString("aSeriennummer");
            lvi.SubItems[chZLP2Chargennummer.Index].Text=dr.GetNullsafeString("aChargennummer");
            lvi.SubItems[chZLP2Zeichnungsnummer.Index].Text=dr.GetNullsafeString("aZeichnungsnummer");
            lvi.SubItems[chZLP2SollMenge.Index].Text=dr.GetNullsafeDecimal("sumSollMenge").ToString(nks);
            lvi.SubItems[chZLP2Istbestand.Index].Text=dr.GetNullsafeDecimal("sumIstMenge").ToString(nks);
            lvi.SubItems[chZLP2Einheit.Index].Text=dr.GetNullsafeString("aVKEinheit");
            lvi.SubItems[chZLP2Sollwert.Index].Text=dr.GetNullsafeDecimal("fpSollWert").ToString(nksw)+" "+this.lbW1.Text;
            lvi.SubItems[chZLP2Istwert.Index].Text=dr.GetNullsafeDecimal("fpIstWert").ToString(nksw)+" "+this.lbW1.Text;
            lvi.SubItems[chZLP2Istgesamt.Index].Text=dr.GetNullsafeDecimal("fpGesamtIstWert").ToString(nksw)+" "+this.lbW1.Text;
            lvi.SubItems[chZLP2PreisPro.Index].Text=dr.GetNullsafeDecimal("vkmengenfaktor").ToString(nks);
        }

        /// <summary>
        /// Numbers the vouchers 1, 2, 3 in the order UmlagerungsBelege returns them, overwriting
        /// each BelegID. It builds all rows first and then swaps them into the list view inside one
        /// BeginUpdate/EndUpdate. The article count is read before ErmittleArtikelpositionen is
        /// called on the voucher.
        /// </summary>
        private void LvUmlagerungsBelegeLaden() {
            IList belege=UmlagerungsBelege();
            ArrayList vl=new ArrayList();
            int nr=0;
            foreach(UmlagerungsBeleg ub in belege) {
                nr++;
                ListViewItem lvi=new ListViewItem(new string[lvUmlagerungsBelege.Columns.Count]);
                ub.BelegID=nr;
                lvi.SubItems[chBelegNummer.Index].Text=ub.BelegID.ToString();
                LagerBereich lb=LagerManager.GetLagerBereich(ub.AusgangslagerbereichID);
                lvi.SubItems[chBelegAusgangsLO.Index].Text=lb.Lager.Bezeichnung;
                lvi.SubItems[chBelegAusgangsLB.Index].Text=lb.Bezeichnung;
                lb=LagerManager.GetLagerBereich(ub.ZiellagerbereichID);
                lvi.SubItems[chBelegZielLO.Index].Text=lb.Lager.Bezeichnung;
                lvi.SubItems[chBelegZielLB.Index].Text=lb.Bezeichnung;
                lvi.SubItems[chBelegAusgangsDatum.Index].Text=ub.Ausgangsdatum.ToShortDateString();
                lvi.SubItems[chBelegArtikelAnzahl.Index].Text=ub.BuchungenCount().ToString();
                lvi.Tag=ub;
                vl.Add(lvi);
                ub.ErmittleArtikelpositionen();
            }
            // The position list is cleared together with the voucher list, so no positions of a
            // previously shown voucher stay visible.
            lvUmlagerungsBelegPositionen.Items.Clear();
            lvUmlagerungsBelege.BeginUpdate();
            lvUmlagerungsBelege.Items.Clear();
            lvUmlagerungsBelege.Items.AddRange((ListViewItem[])vl.ToArray(typeof(ListViewItem)));
            lvUmlagerungsBelege.EndUpdate();
            // An empty voucher list is set to protected.
            if(lvUmlagerungsBelege.Items.Count>0) lvUmlagerungsBelege.Protected=false;
            else lvUmlagerungsBelege.Protected=true;
        }

        /// <summary>
        /// Groups every booked transfer of umlagerungsliste into vouchers, one per pair of source
        /// and target location, by a linear search over the vouchers found so far. Unbooked
        /// transfers are skipped. Example: the booked transfers A to B, A to C and A to B give two
        /// vouchers, the first holding two bookings.
        /// </summary>
        private IList UmlagerungsBelege() {
            IList belege=new ArrayList();
            foreach(UmlagerungsListeTag vpos in umlagerungsliste.Artikelpositionen) {
                foreach(InventurLagerbuchung lp in vpos.InvLBListe) {
                    if(lp.Gebucht) {
                        bool found=false;
                        foreach(UmlagerungsBeleg ubb in belege) {
                            if(ubb.AusgangslagerID==lp.AusgangsLagerOrtID && ubb.ZiellagerID==lp.ZielLagerOrtID) {
                                ubb.AddArtikelBuchung(lp);
                                found=true;
                                break;
                            }
                        }
                        // The first booking of a new location pair is passed to the voucher's
                        // constructor.
                        if(!found) belege.Add(new UmlagerungsBeleg(user,lp));
                    }
                }
            }
            return belege;
        }

        /// <summary>
        /// Builds one row per position. Serial, batch and drawing numbers are shown only while
        /// their checkbox is ticked, and are blank otherwise.
        /// </summary>
        private void LvUmlagerungsBelegArtikelListeLaden(IList positionen) {
            ArrayList poss=new ArrayList();
            foreach(UmlagerungsListeTag vl in positionen) {
                ListViewItem lvi=new ListViewItem(new string[lvUmlagerungsBelegPositionen.Columns.Count]);
                lvi.SubItems[chBALArtikelnummer.Index].Text=vl.VariantenNummer;
                lvi.SubItems[chBALArtikelbezeichnung.Index].Text=vl.VarBezeichnung;
                if(cbSerienUmlagerungsBeleg.Checked) lvi.SubItems[chBALSeriennummer.Index].Text=vl.Seriennummer;
                else lvi.SubItems[chBALSeriennummer.Index].Text="";
                if(cbChargenUmlagerungsBeleg.Checked) lvi.SubItems[chBALChargennummer.Index].Text=vl.Chargennummer;
                else lvi.SubItems[chBALChargennummer.Index].Text="";
                if(cbZeichnungsUmlagerungsBeleg.Checked) lvi.SubItems[chBALZeichnungsnummer.Index].Text=vl.Zeichnungsnummer;
                else lvi.SubItems[chBALZeichnungsnummer.Index].Text="";
                // The quantity uses the decimal places from MengenangabenNKS in the current
                // settings.
                lvi.SubItems[chBALMenge.Index].Text=vl.Menge.ToString(GetFormat(ZephirEinrichtung.GetEinrichtung().MengenangabenNKS));
                lvi.Tag=vl;
                poss.Add(lvi);
            }
            lvUmlagerungsBelegPositionen.BeginUpdate();
            lvUmlagerungsBelegPositionen.Items.Clear();
            lvUmlagerungsBelegPositionen.Items.AddRange((ListViewItem[])poss.ToArray(typeof(ListViewItem)));
            lvUmlagerungsBelegPositionen.EndUpdate();
        }

        /// <summary>
        /// Reloads every count list stored for the current inventory into lvZähllisten.
        /// </summary>
        private void ZähllistenLaden() {
            lvZähllisten.Items.Clear();
            UpdatelvZählliste(Zählliste.AlleZähllisten(user,aktInventur.InventurID));
        }

        /// <summary>
        /// Zählliste für die Inventur nach ausgewählten Option bestimmen
        /// </summary>
        private void ZähllistenBestimmen(ZähllistenOption option) {
            // The option is stored in zopt before ZLBestimmen runs in the progress dialog. The
            // method ends after the dialog whatever its result.
            zopt=option;
            ProgressDialogBGW pd=new ProgressDialogBGW();
            pd.Workerthread=new ProgressDialogBGW.WorkerThread(ZLBestimmen);
            if(pd.ShowDialog(this)!=DialogResult.OK) {
                return;
            }
        }

        /// <summary>
        /// Assigns each inventory variant of aktInventur to a count list according to option.art
        /// and returns the new lists. It also replaces the ArtikelList field, and it advances the
        /// optional progress dialog once per variant.
        /// </summary>
        private List<Zählliste> Zähllisten(ZähllistenOption option,WindowsControlLibrary.SpecialControls.ProgressDialoge.IProgressDialog ipd) {
            List<Zählliste> ziel=new List<Zählliste>();
            ArtikelList=InventurVariante.Auflisten(user,aktInventur);
            Hashtable alus=new Hashtable();
            if(ipd!=null) ipd.SetMaximum(ArtikelList.Count);
            int z=0;
            foreach(InventurVariante iv in ArtikelList) {
                bool gefunden=false;
                int n=0;
                switch(option.art) {
                    case ZähllistenAuswahlArt.Anzahl:
                        // Anzahl mode. razanz is the target size per list by integer division; for
                        // example, 10 variants and an anzahl of 3 give 3. A variant joins the
                        // first list that already holds its storage variant, else the first list
                        // below razanz, else the anzahl-th list, which takes everything. So no
                        // more than anzahl lists are created.
                        int razanz=ArtikelList.Count/option.anzahl;
                        foreach(Zählliste li in ziel) {
                            n++;
                            if(li.ContainsLagerVariante(iv)) {
                                li.AddPosition(iv);
                                gefunden=true;
                                break;
                            }else if(li.Positionen<razanz || option.anzahl==n) {
                                li.AddPosition(iv);
                                gefunden=true;
                                break;
                            }
                        }
                        break;
                    case ZähllistenAuswahlArt.Artikel:
                        // Artikel, Lager and Lagerbereich modes keep one list per key: basis
                        // article ID, storage location ID or storage area ID. alus maps each key
                        // to its list; only one mode applies per call, so keys of different kinds
                        // never mix.
                        int ba=Zählliste.BasisArtikelID(user,iv.VariantenID);
                        if(alus.ContainsKey(ba)) {
                            Zählliste zl=((Zählliste)alus[ba]);
                            zl.AddPosition(iv);
                            gefunden=true;
                        }else{
                            Zählliste zl=new Zählliste(user,option,iv,aktInventur.InventurID);
                            ziel.Add(zl);
                            alus.Add(ba,zl);
                            gefunden=true;
                        }
                        break;
                    case ZähllistenAuswahlArt.Lager:
                        int lid=iv.LagerOrtID;
                        if(alus.ContainsKey(lid)) {
                            Zählliste zl=((Zählliste)alus[lid]);
                            zl.AddPosition(iv);
                            gefunden=true;
                        }else{
                            Zählliste zl=new Zählliste(user,option,iv,aktInventur.InventurID);
                            ziel.Add(zl);
                            alus.Add(lid,zl);
                            gefunden=true;
                        }
                        break;
                    case ZähllistenAuswahlArt.Lagerbereich:
                        int lbcid=iv.LagerBereichID;
                        if(alus.ContainsKey(lbcid)) {
                            Zählliste zl=((Zählliste)alus[lbcid]);
                            zl.AddPosition(iv);
                            gefunden=true;
                        }else{
                            Zählliste zl=new Zählliste(user,option,iv,aktInventur.InventurID);
                            ziel.Add(zl);
                            alus.Add(lbcid,zl);
                            gefunden=true;
                        }
                        break;
                }
                // Only Anzahl mode, or an art value without a case, can leave gefunden false. The
                // variant then starts a new list.
                if(!gefunden) {
                    ziel.Add(new Zählliste(user,option,iv,aktInventur.InventurID));
                }
                z++;
                if(ipd!=null) ipd.Increment(1);
            }
            return ziel;
        }

        /// <summary>
        /// Builds one row per count list and fills the article, storage location or storage area
        /// columns according to the list's Art. The storage area is looked up only for a positive
        /// LagerbereichID, and the counter's name and the count date only when they are set.
        /// </summary>
        private void UpdatelvZählliste(List<Zählliste> listen) {
            Cursor=Cursors.WaitCursor;
            ArrayList vl=new ArrayList();
            foreach(Zählliste zl in listen) {
                ListViewItem lvi=new ListViewItem(new string[lvZähllisten.Columns.Count]);
                LagerBereich lb=null;
                if(zl.LagerbereichID>0) {
                    lb=LagerManager.GetLagerBereich(zl.LagerbereichID);
                }

                lvi.SubItems[chZLNummer.Index].Text=zl.Nummer;
                lvi.SubItems[chZLAuswahlArt.Index].Text=zl.Art.ToString();
                switch(zl.Art) {
                    case ZähllistenAuswahlArt.Artikel:
                        lvi.SubItems[chZLArtikel.Index].Text=zl.ArtikelNummer;
                        break;
                    case ZähllistenAuswahlArt.Lager:
                        if(lb!=null) lvi.SubItems[chZLLager.Index].Text=lb.Lager.Bezeichnung;
                        break;
                    case ZähllistenAuswahlArt.Lagerbereich:
                        if(lb!=null) {
                            lvi.SubItems[chZLLager.Index].Text=lb.Lager.Bezeichnung;
                            lvi.SubItems[chZLLagerbereich.Index].Text=lb.Bezeichnung;
                        }
                        break;
                }
                lvi.SubItems[chZLAnzahlPositionen.Index].Text=zl.Positionen.ToString();
                if(zl.ZählerID>0) {
                    lvi.SubItems[chZLZähler.Index].Text=new Personal(zl.ZählerID).VollName;
                }
                // The cast makes the comparison use ZephirDate's own equality operator.
                if(zl.Zähldatum!=(ZephirDate)null) {
                    lvi.SubItems[chZLDatum.Index].Text=zl.Zähldatum.Date.ToShortDateString();
                }
                lvi.Tag=zl;
                vl.Add(lvi);
                // Each displayed list also receives the inventory's Fehlmengenbasis as a side
                // effect of loading the view.
                zl.fehler=(Fehlmengenbasis)aktInventur.Fehlmengenbasis;
            }
            lvZähllisten.BeginUpdate();
            lvZähllisten.Items.Clear();
            lvZähllisten.Items.AddRange((ListViewItem[])vl.ToArray(typeof(ListViewItem)));
            lvZähllisten.EndUpdate();
            Cursor=Cursors.Default;
        }

        /// <summary>
        /// Resets Rester and builds the position query for one count list. Rows are grouped by
        /// variant and storage place, with the grouping refined by the ticked checkboxes. With
        /// serial numbers ticked, rows that have a serial are grouped per serial, and the remaining
        /// rows by the next ticked criterion. Example: with all three ticked, the first part covers
        /// serial rows, the second covers rows with a batch but no serial, and the third covers
        /// rows with neither, grouped by drawing number.
        /// </summary>
        private void LvZähllistePositionLaden(Zählliste zl) {
            Rester=new ArrayList();
            string statement="SELECT {0} FROM {1} WHERE {2} {3}";
            string projekt="iv.*,SUM(iv.fpSollMenge) AS sumSollMenge,SUM(iv.fpIstMenge) AS sumIstMenge,b.aVKEinheit,IF(b.fpVKMenge IS NULL OR b.fpVKMenge=0,1,b.fpVKMenge) AS vkmengenfaktor";
            string tabelle="Inventurvariante iv JOIN Varianten v ON iv.VariantenId=v.VariantenID JOIN Basisartikel b ON v.BasisartikelID=b.BasisArtikelID";
            string wclausel="ZaehllisteID="+zl.ZähllisteID;
            string group="GROUP BY VariantenID,LagerplatzID";
            string statement2="";
            if(cbChargennummern.Checked&&cbSeriennummern.Checked&&cbZeichnungsnummern.Checked) {
                statement2=string.Format(statement,new object[] {projekt,tabelle,wclausel+" AND aSeriennummer!=''",group+",aSeriennummer"});
                statement2+=" UNION ";
                statement2+=string.Format(statement,new object[] {projekt,tabelle,wclausel+" AND aSeriennummer='' AND aChargennummer!=''",group+",aChargennummer"});
                statement2+=" UNION ";
                statement2+=string.Format(statement,new object[] {projekt,tabelle,wclausel+" AND aSeriennummer='' AND aChargennummer=''",group+",aZeichnungsnummer"});
            }else if(cbChargennummern.Checked&&cbSeriennummern.Checked&&!cbZeichnungsnummern.Checked) {
                statement2=string.Format(statement,new object[] {projekt,tabelle,wclausel+" AND aSeriennummer!=''",group+",aSeriennummer"});
                statement2+=" UNION ";
                statement2+=string.Format(statement,new object[] {projekt,tabelle,wclausel+" AND aSeriennummer=''",group+",aChargennummer"});
            }else if(!cbChargennummern.Checked&&cbSeriennummern.Checked&&cbZeichnungsnummern.Checked) {
                statement2=string.Format(statement,new object[] {projekt,tabelle,wclausel+" AND aSeriennummer!=''",group+",aSeriennummer"});
                statement2+=" UNION ";
                statement2+=string.Format(statement,new object[] {projekt,tabelle,wclausel+" AND aSeriennummer=''",group+",aZeichnungsnummer"});
            }else if(cbChargennummern.Checked&&!cbSeriennummern.Checked&&cbZeichnungsnummern.Checked) {
                statement2=string.Format(statement,new object[] {projekt,tabelle,wclausel+" AND aChargennummer!=''",group+",aChargennummer"});
                statement2+=" UNION ";
                statement2+=string.Format(statement,new object[] {projekt,tabelle,wclausel+" AND aChargennummer=''",group+",aZeichnungsnummer"});
            }else if(cbSeriennummern.Checked) {
                statement2=string.Format(statement,new object[] {projekt,tabelle,wclausel+" AND aSeriennummer!=''",group+",aSeriennummer"});
                statement2+=" UNION ";
                statement2+=string.Format(statement,new object[] {projekt,tabelle,wclausel+" AND aSeriennummer=''",group});
            }else if(cbChargennummern.Checked) {
                statement2=string.Format(statement,new object[] {projekt,tabelle,wclausel,group+",aChargennummer"});
            }else if(cbZeichnungsnummern.Checked) {
                statement2=string.Format(statement,new object[] {projekt,tabelle,wclausel,group+",aZeichnungsnummer"});
            }else{
                statement2=string.Format(statement,new object[] {projekt,tabelle,wclausel,group});
            }
            lvZähllistePositionen2.Items.Clear();
            // CONCAT_WS skips NULL parts, so an empty storage area or a place number of 0 is left
            // out of the Lager text. Example: location "A", area "B" and place 0 give A,
            // separator, B. fpGesamtIstWert is the actual value times the summed actual quantity
            // divided by the factor: 2.50 times 4 divided by 1 gives 10.
            lvZähllistePositionen2.Init(dbConn,"SELECT aVariantenNummer,aVariantenBezeichnung,CONCAT_WS('"+WaWi.Artikel.Lagerverwaltung.Lager.Separator+"',aLagerortBezeichnung,IF(aLagerbereich='',NULL,CONCAT_WS('"+WaWi.Artikel.Lagerverwaltung.Lager.Separator+"',aLagerbereich,IF(Lagerplatznummer=0,NULL,Lagerplatznummer)))) AS Lager,aSeriennummer,aChargennummer,aZeichnungsnummer,sumSollMenge,sumIstMenge,aVKEinheit,fpSollWert,fpIstWert,(fpIstWert*sumIstMenge)/vkmengenfaktor AS fpGesamtIstWert,InventurVarianteID,vkmengenfaktor FROM ("+statement2+") AS subquery","InventurVarianteID",1000);
        }

        /// <summary>
        /// Creates a fresh transfer list for the current inventory and determines its positions;
        /// UmlagerungsBelege reads the result.
        /// </summary>
        private void UmlagerungsListeBestimmen(){
            umlagerungsliste=new Umlagerungsliste(user,aktInventur.InventurID);
            umlagerungsliste.ErmittleArtikelpositionen();
        }
    }
}
