/*
 * Builds stock-transfer bookings for an inventory run and writes them to the database. The caller
 * sets the public source and target fields, the variant and the quantity, then calls Selektion
 * once per transfer. Selektion stores one extended row per lagervariante in ArtikelIDList and adds
 * the quantity to dictVariantenIDDict, keyed by variant, then lagervariante, then target place.
 * Save runs SaveLagerbuchung inside one transaction: it checks LEO/LV consistency per variant,
 * then creates InventurLagerbuchung objects per LEO and target place, locking each place first. It
 * rolls back on inconsistency or abort. Auflisten loads an inventory's stored bookings, Delete
 * removes them, and LöschenFlag clears bInventur on the lagervariante rows they touch.
 */
using DatabaseLibrary;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using WaWi.Artikel.Lagerverwaltung;
using LagerModul.Konsistenzcheck;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Inventur
{
    /// <summary>
    /// Zusammenfassung für LagerbuchungAuswahl.
    /// </summary>
    public class LagerbuchungAuswahl : InventurModul.InventurAuswahl
    {
        /// <summary>
        /// A value of -1 for ausgangsLOPlatzID makes Selektion use the default place of the source
        /// area.
        /// </summary>
        public int ausgangsLagerOrtID;
        public int ausgangsLOBereichID;
        public int ausgangsLOPlatzID;

        public int ziellagerOrtID;
        public int zielLOBereichID;
        public int zielLOPlatzID;

        /// <summary>
        /// The variant of the transfer. It filters both Selektion queries and is the first key of
        /// dictVariantenIDDict.
        /// </summary>
        public int varianteID;
        /// <summary>
        /// Added to any quantity already collected for the same variant, lagervariante and target
        /// place.
        /// </summary>
        public Decimal umlagerungsmenge;

        /// <summary>
        /// Selection entries from the caller. They supply the per-LEO quantities for object-managed
        /// articles in SaveLagerbuchung and the article text in the Selektion message.
        /// </summary>
        public List<ZuordnungLagerbuchungselektion> lagerbuchungsselektionsliste = new List<ZuordnungLagerbuchungselektion>();


        /// <summary>
        /// Konstruktor.
        /// </summary>
        public LagerbuchungAuswahl() : base()
        {
        }

        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="aktInventur">Die Eigenschaften dieser Inventur werden in dieses Objekt geladen.</param>
        public LagerbuchungAuswahl(Inventur aktInventur)
            : base(aktInventur)
        {
        }

        /// <summary>
        /// ermittelt die Lagerbuchungseinträge für den Inventurvorgang.
        /// </summary>
        public void Selektion()
        {
            IList lagervariantenList;
            IList zielLOListe;
            int artikelID;

            // Only an area was chosen, so the area's default place becomes the source place.
            if (ausgangsLOPlatzID == -1)
            {
                LagerBereich LB = new LagerBereich(new Lager(this.ausgangsLagerOrtID), this.ausgangsLOBereichID);
                ausgangsLOPlatzID = LB.DefaultLagerPlatz.ID;
            }

            lagervariantenList = new ArrayList();
            // Only lagervariante rows with bInventur=0 are read. A variant already flagged for an
            // inventory therefore yields no rows and triggers the message below.
            lagervariantenList = dbConn.getmore($@"SELECT v.VariantenID,lv.LagervarianteID, lv.fpBestand 
                                        FROM lagervariante lv  
                                        JOIN varianten v
                                            ON v.VariantenID=lv.VariantenID
                                        JOIN lagerplatz lp
                                            ON lp.LagerplatzID=lv.LagerplatzID
                                        WHERE lv.bInventur=0 AND lv.VariantenID={varianteID} AND lp.LagerplatzID={ausgangsLOPlatzID}"
            );

            // Reads the stock of the same variant at the target place. It is used only when
            // exactly one row comes back; otherwise 0 is stored.
            zielLOListe = dbConn.getSingleColumn_Raw($@"SELECT lv.fpBestand 
                                        FROM lagervariante lv  
                                        JOIN varianten v
                                            ON v.VariantenID=lv.VariantenID
                                        JOIN lagerplatz lp
                                            ON lp.LagerplatzID=lv.LagerplatzID
                                        WHERE lv.bInventur=0 AND lv.VariantenID={varianteID} AND lp.LagerplatzID={zielLOPlatzID}"
            );

            // Names the last entry of the selection list in the message, or an empty text when
            // that list is empty. The loop below then has no rows to add.
            if (lagervariantenList == null || lagervariantenList.Count == 0)
            {
                MessageBox.Show(
                    ZephirBaseForm4.MainWindow,
                    Sprachtools.Translate("Der Artikel '{0}' ist bereits in anderen Inventuren vorhanden.", 
                        (this.lagerbuchungsselektionsliste != null && this.lagerbuchungsselektionsliste.Count > 0 ? (this.lagerbuchungsselektionsliste[this.lagerbuchungsselektionsliste.Count - 1].artikelNummer + "-" + this.lagerbuchungsselektionsliste[this.lagerbuchungsselektionsliste.Count - 1].artikelBez) : "")),
                    Sprachtools.S_Hinweis,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }

            foreach (IList i in lagervariantenList)
            {
                // Column 1 is the LagervarianteID, which is the key of ArtikelIDList and the
                // second key of dictVariantenIDDict.
                artikelID = Convert.ToInt32(i[1]);

                // Only the first Selektion for a lagervariante extends its row. Later calls keep
                // that row, and SaveLagerbuchung overwrites columns 6 to 9 for each target anyway.
                // Resulting layout: 0 VariantenID, 1 LagervarianteID, 2 fpBestand, 3 to 5 source
                // location/area/place, 6 to 8 target location/area/place, 9 quantity, 10 source
                // stock as decimal, 11 target stock or 0.
                if (!ArtikelIDList.ContainsKey(artikelID))  // Artikel erst einmal in Liste hinzufügen
                {
                    i.Add(ausgangsLagerOrtID);
                    i.Add(ausgangsLOBereichID);
                    i.Add(ausgangsLOPlatzID);
                    i.Add(ziellagerOrtID);
                    i.Add(zielLOBereichID);
                    i.Add(zielLOPlatzID);
                    i.Add(umlagerungsmenge);
                    i.Add(Convert.ToDecimal(i[2]));

                    if (zielLOListe != null && zielLOListe.Count == 1)
                    {
                        i.Add(Convert.ToDecimal(zielLOListe[0]));
                    }
                    else
                    {
                        i.Add(0);
                    }

                    ArtikelIDList.Add(artikelID, i);
                }

                // Adds the quantity at variant, then lagervariante, then target place. For
                // example, two calls to target place 12 with 5 and 3 give 8 there, and a later
                // call to place 14 adds a second entry beside it.
                if (dictVariantenIDDict.ContainsKey(varianteID))
                {
                    Dictionary<int, decimal> lagerplatzIDDict;
                    decimal tempMenge;

                    if (dictVariantenIDDict[varianteID].ContainsKey(artikelID))
                    {
                        lagerplatzIDDict = dictVariantenIDDict[varianteID][artikelID];

                        if (lagerplatzIDDict.ContainsKey(zielLOPlatzID))
                        {
                            tempMenge = lagerplatzIDDict[zielLOPlatzID];
                            lagerplatzIDDict[zielLOPlatzID] = tempMenge + umlagerungsmenge;  // bucht dann auf den bereits angegebenen Lagerplatz nach
                        }
                        else
                        {
                            lagerplatzIDDict.Add(zielLOPlatzID, umlagerungsmenge);
                        }

                    }
                    else
                    {
                        lagerplatzIDDict = new Dictionary<int, decimal>();
                        lagerplatzIDDict.Add(zielLOPlatzID, umlagerungsmenge);
                        dictVariantenIDDict[varianteID].Add(artikelID, lagerplatzIDDict);
                    }
                }
                else
                {
                    Dictionary<int, Dictionary<int, decimal>> varIDArtikelIDDict;

                    varIDArtikelIDDict = new Dictionary<int, Dictionary<int, decimal>>();

                    Dictionary<int, decimal> LagerplatzIDdict = new Dictionary<int, decimal>();
                    LagerplatzIDdict.Add(zielLOPlatzID, umlagerungsmenge);

                    varIDArtikelIDDict.Add(artikelID, LagerplatzIDdict);
                    dictVariantenIDDict.Add(varianteID, varIDArtikelIDDict);
                }


            }
        }

        public bool Save(IProgressDialogEx ipd)
        {
            return SaveLagerbuchung(ipd);
        }

        /// <summary>
        /// Sichert die Lagerbuchungspositionen (im Rahmen der Inventur) aus der Hashliste.
        /// Bucht dabei zunächst die Differenz für die vorhandenen Lagereinzelobjekt-Bestände, 
        /// danach die Differenz für nicht vorhandene Lagereinzelobjekt-Bestände.
        /// Während der Speicherung wird eine Inventursperre auf den Lagerplatz des LVG (Soll) gelegt.
        /// </summary>
        private bool SaveLagerbuchung(IProgressDialogEx ipd)
        {
            // The dialog is required because every exit path below sets Cancel or Result on it.
            if (ipd == null)
                throw new ArgumentNullException("Es wurde kein ProgressDialog übergeben.");

            // The maximum is the number of lagervariante rows, but Increment runs once per LEO
            // visited or once per target without LEOs.
            ipd.SetMaximum(ArtikelIDList.Count);
            int counter = 0;
            Dictionary<int, Dictionary<int, decimal>> konsFehler = new Dictionary<int, Dictionary<int, decimal>>();   // enthält Lagerinkonsistenzen die durch LEOLVClean repariert werden
            List<int> prüfungListe = new List<int>();

            // Every booking of this save shares this transaction. Each early return rolls it back,
            // except the repaired case, which commits.
            dbConn.BeginTransaction();

            foreach (int artID in dictVariantenIDDict.Keys)
            {
                IList artikelIDArrayList = null;
                Dictionary<int, Dictionary<int, decimal>> mengenDict = dictVariantenIDDict[artID];
                // Chooses between the quantity-filling path and the per-object path used for
                // object-managed base articles.
                bool artikelobjekt = WaWi.Artikel.Artikelstamm.Artikel.Load(artID).BasisArtikel.Objektverwaltung;

                if (!prüfungListe.Contains(artID))
                {
                    prüfungListe.Add(artID);

                    // A total LEO/LV quantity difference greater than 0.0001 for the variant stops
                    // the whole save and rolls it back. For example, 0.00005 passes and 0.001
                    // aborts.
                    decimal mengenDiff = Lagerkonsistenz.LEO_LV_MengenChecker(artID);

                    if (mengenDiff > 0.0001M)
                    {
                        ipd.HideMe();

                        string artikelbez = this.ArtikelName(artID);

                        ipd.ShowMessageBox("Die Mengen in LEO und LV für VariantenID=" + artID + " sind inkonsistent!\r\nBitte starten sie zur Fehlerkorrektur die Lageranalyse (Menü: Datei/Dienste).\r\n\r\nArtikel: " + artikelbez + "\r\nDifferenz: " + mengenDiff.ToString("N4"), " Fehler", MessageBoxIcon.Hand);
                        ipd.Cancel = true;
                        dbConn.Rollback();
                        return false;
                    }
                }



                // Returns the places whose LEO and LV quantities differ by more than 0.0001. Any
                // such place triggers a rollback and an automatic repair attempt, and the save
                // always ends with false.
                Dictionary<int, decimal> tmpPlatzIDdict = Lagerkonsistenz.LEO_LV_Checker(artID, 0.0001M);
                if (tmpPlatzIDdict.Count > 0 && !konsFehler.ContainsKey(artID))
                {
                    konsFehler.Add(artID, tmpPlatzIDdict);
                    ipd.HideMe();

                    string text = "";

                    foreach (KeyValuePair<int, decimal> pair in tmpPlatzIDdict)
                    {
                        text += "\r\nLP: " + pair.Key + " / Diff: " + pair.Value.ToString("N4");
                    }

                    string artikelbez = this.ArtikelName(artID);

                    // The bookings written so far are rolled back first, so the repair runs outside
                    // the save transaction.
                    dbConn.Rollback();

                    // A result of 0 counts as a successful repair. The save still returns false so
                    // the user can check whether the transfer quantities are still available.
                    if (Lagerkonsistenz.LEO_LV_Cleaner(artID) == 0)
                    {
                        ipd.ShowMessageBox("Die automatische Lagerkorrektur (LEO/LV) hat die Lagerkonsistenz erfolgreich wieder hergestellt.\r\nBitte überprüfen sie nun, ob die gewünschten Umbuchungsmengen noch zur Verfügung stehen,\r\nda sich ggf. die Lagerbestände verschoben haben\r\n\r\nArtikel: " + artikelbez + text, "Lagerkonsistenz", MessageBoxIcon.Information);
                        ipd.Cancel = true;

                        // Commits until the connection reports no open transaction, so the
                        // repair's changes are kept.
                        while (dbConn.InTransaction)
                        {
                            dbConn.Commit();
                        }

                        return false;
                    }

                    ipd.ShowMessageBox("Die automatische Lagerkorrektur (LEO/LV) konnte die Lagerkonsistenz nicht wieder herstellen.\r\nBitte starten sie zur Korrektur den Dienst 'Lageranalyse'.\r\n\r\nArtikel: " + artikelbez + text, "Lagerkonsistenz", MessageBoxIcon.Hand);
                    ipd.Cancel = true;
                    dbConn.Rollback();
                    return false;
                }

                decimal zielbestand = 0;
                decimal zielmenge = 0;
                decimal menge = 0;
                decimal aktArtBestand = 0;

                // platzID is the LagervarianteID key from Selektion, used both for ArtikelIDList
                // and for loading the LEOs.
                foreach (int platzID in mengenDict.Keys)
                {
                    Dictionary<int, decimal> lagerplatzIDDict = mengenDict[platzID];
                    artikelIDArrayList = ((IList)ArtikelIDList[platzID]);

                    foreach (int lagerplatzID in lagerplatzIDDict.Keys)
                    {
                        // Before any booking, columns 6 to 9 of the row are overwritten with this
                        // target's location, area, place and collected quantity. Each
                        // InventurLagerbuchung built below therefore sees the current target.
                        zielmenge = lagerplatzIDDict[lagerplatzID];
                        menge = 0;

                        ((IList)ArtikelIDList[platzID])[6] = LagerManager.GetLagerBereichByLagerplatzID(lagerplatzID).Lager.ID;
                        ((IList)ArtikelIDList[platzID])[7] = LagerManager.GetLagerBereichByLagerplatzID(lagerplatzID).ID;
                        ((IList)ArtikelIDList[platzID])[8] = lagerplatzID;
                        ((IList)ArtikelIDList[platzID])[9] = zielmenge;

                        // Reads column 10, the source stock stored by Selektion, and column 11,
                        // the target stock or 0.
                        zielbestand = Convert.ToDecimal(((IList)ArtikelIDList[platzID])[10]);
                        aktArtBestand = Convert.ToDecimal(((IList)ArtikelIDList[platzID])[11]);

                        // LEOList is read right after this call for the current key.
                        ErmittleLEOList(platzID);

                        if (LEOList.Count > 0)
                        {
                            foreach (LagerEinzelobjekt LEO in LEOList)
                            {
                                decimal abbuchung = 0;

                                // Abgleich mit der Auswahl / evtl. wurde manuell oder automatisch ein H aufgestückt
                                if (artikelobjekt)
                                {
                                    foreach (ZuordnungLagerbuchungselektion ZLE in lagerbuchungsselektionsliste)
                                    {
                                        if (ZLE.artikelID == artID)
                                        {
                                            foreach (ZuordnungLagerbuchungLeo ZLEO in ZLE.leoobjektliste)
                                            {
                                                if (ZLEO.LeoID == LEO.ID && ZLE.zielLOPlatzID == lagerplatzID)
                                                {
                                                    abbuchung += ZLEO.Umlagerungsmenge; // diese Menge ist bereits im Zielort angelegt
                                                }
                                            }
                                        }
                                    }
                                }

                                if (AktInventur.InventurBeiNullbestand || LEO.Menge != 0)   // bei einem Abgleich NULL werden auch LEO-Einträge mit Menge NULL verwendet
                                {
                                    if (!artikelobjekt || abbuchung != 0) // != 0 nur bei einem Artikelobjekt
                                    {
                                        if (!artikelobjekt)
                                        {
                                            // if wird benötigt, wenn alle LEOs durchlaufen worden sind, aber noch Zielbestand übrig ist
                                            decimal buchmenge = (menge + LEO.Menge) <= zielmenge
                                                ? LEO.Menge
                                                : zielmenge - menge; // dann nur noch die Restmenge verbuchen
                                            // This leaves the LEO loop before Increment, so no
                                            // further LEO of this target is booked.
                                            if (zielmenge == menge) break; // LEOList-Schleife verlassen
                                            menge += buchmenge;
                                            // The place is locked before each booking is written.
                                            this.Inventursperre(platzID);
                                            new InventurLagerbuchung(this.AktInventur, LEO, artikelIDArrayList, buchmenge, zielbestand, aktArtBestand);
                                        }
                                        else  // Bei Artikelobjekten werden alle Objekte die zum aktuellen Lagerplatz zugeordnet sind, in InventurLagerbuchung gesichert
                                        {
                                            // Books the smaller of the LEO quantity and abbuchung.
                                            // For example, a LEO holding 2 with abbuchung 5 books
                                            // 2.
                                            decimal buchmenge = LEO.Menge >= abbuchung
                                                ? abbuchung
                                                : LEO.Menge;
                                            this.Inventursperre(platzID);
                                            new InventurLagerbuchung(this.AktInventur, LEO, artikelIDArrayList, buchmenge, zielbestand, aktArtBestand);
                                        }
                                    }
                                }
                                ipd.Increment(1);
                                counter++;
                            }
                        }
                        else // LEO-Bestand NULL oder Einzelobjekt
                        {

                            // Without any LEO, a booking is written from the row alone, and only
                            // when the inventory allows zero stock.
                            if (AktInventur.InventurBeiNullbestand)
                            {
                                this.Inventursperre(platzID);
                                new InventurLagerbuchung(this.AktInventur, artikelIDArrayList);
                            }
                            ipd.Increment(1);
                            counter++;
                        }
                    }
                }

                // The abort is checked only after all targets of one variant, and it discards
                // every booking of this save.
                if (ipd.Aborted)
                {
                    dbConn.Rollback();
                    return false;
                }

            }

            dbConn.Commit();
            ipd.Result = true;
            return true;
        }


        /// <summary>
        /// Returns "number / description" for the variant, used in the error messages.
        /// </summary>
        private string ArtikelName(int VariantenID)
        {
            return dbConn.gettext("SELECT CONCAT(aArtikelnummer, ' / ', aBez) FROM varianten WHERE VariantenID=" + VariantenID);
        }

        /// <summary>
        ///  Lädt die Lagerbuchungseinträge der aktuellen Inventur.
        /// </summary>
        /// <param name="user">Der aktuell angemeldete Benutzer.</param>
        /// <param name="InventurID">Eindeutige ID  des Inventurvorgangs.</param>
        public void Auflisten(User user, int InventurID)
        {
            // The user and connection are set here, before the query, because Auflisten may run on
            // an object that has no connection yet.
            this.user = user;
            dbConn = user.Datenbankverbindung;

            // Each returned element is read as a row list, and its first value is parsed as the
            // booking ID.
            IList liste = dbConn.getSingleColumn_Raw("SELECT InventurLagerbuchungID FROM inventurlagerbuchung WHERE InventurID=" + InventurID);
            InventurLagerbuchung inventurVariante;
            foreach (IList list in liste)
            {
                inventurVariante = new InventurLagerbuchung(this.user, int.Parse(list[0].ToString()));
                inventurVarianteList.Add(inventurVariante);
            }
        }

        /// <summary>
        /// Löscht die Lagerbuchungseinträge der aktuellen Inventur.
        /// </summary>
        public void Delete()
        {
            // Removes every booking row of the current inventory in its own transaction and clears
            // modified. On failure it rolls back and rethrows.
            try
            {
                dbConn.BeginTransaction();
                dbConn.nonquery("DELETE FROM inventurlagerbuchung WHERE InventurID=" + AktInventur.InventurID);

                dbConn.Commit();
                modified = false;
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                throw ex;
            }
        }

        /// <summary>
        /// First collects the lagervariante IDs matched by variant and source place of the
        /// inventory's bookings, reading them inside a transaction. A read failure is rolled back
        /// and reported with the inventory number.
        /// </summary>
        public static void LöschenFlag(int invid)
        {
            List<int> lagervarIDListe = new List<int>();

            try
            {
                User.Current.Datenbankverbindung.BeginTransaction();

                using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT lv.LagerVarianteID FROM inventurlagerbuchung il JOIN lagervariante lv ON lv.VariantenID=il.VariantenID AND lv.LagerplatzID=il.AusgangsLOPlatzID WHERE il.InventurID=" + invid))
                {
                    while (reader.Read())
                    {
                        lagervarIDListe.Add(reader.GetInt32("LagerVarianteID"));
                    }
                }

                User.Current.Datenbankverbindung.Commit();
            }
            catch (Exception ex)
            {
                User.Current.Datenbankverbindung.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der LagerVariantenID's zur Inventur#{0} aufgetreten.", invid));
            }

            // Each ID gets its own update, outside the transaction above. An ID that appears more
            // than once, for example from several bookings on the same variant and source place,
            // is set to false again.
            foreach (int id in lagervarIDListe)
            {

                User.Current.Datenbankverbindung.UpdateValues("lagervariante", "LagerVarianteID=" + id,
                    new Parameter("bInventur", false)
                );
            }
        }
    }
}
