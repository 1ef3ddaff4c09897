using WindowsControlLibrary;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using PPS.Fertigungsaufträge.Druckoptionen;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;

namespace PPS.Fertigungsaufträge
{
    public abstract partial class FertigungsauftragDruck
    {
        #region Methoden

        /// <summary>
        /// Trägt die Mengenwerte aus der Belegzuordnung in die Datenzeile an der angegebenen Stelle ein.
        /// </summary>
        /// <param name="FEAuftrag">Der Auftrag, der die Belegzuordnung enthält.</param>
        /// <param name="BZuo">Die Belegzuordnung, aus der die Daten übernommen werden sollen.</param>
        /// <param name="Row">Die Datenzeile, in die die Daten eingetragen werden sollen.</param>
        /// <param name="DCBelegzuordnungsmenge">Spalte in der der Mengenwert der Belegzuordnung eingetragen werden soll.</param>
        /// <param name="DCZusatzmenge">Spalte in der der Zusatzmengenwert der Belegzuordnung eingetragen werden soll.</param>
        /// <param name="DCIstMenge">Spalte in der der IstMengenwert des Auftrags eingetragen werden soll.</param>
        /// <param name="DCDifferenz">Spalte in der der Unterschied zwischen der MengenWert der Belegzuordnung und dem IstMengenwert des Auftrags eingetragen werden soll.</param>
        private static void GetKundenmengenUndDifferenz(Fertigungsauftrag FEAuftrag, BelegZuordnung BZuo, DataRow Row,
            DataColumn DCBelegzuordnungsmenge, DataColumn DCZusatzmenge, DataColumn DCIstMenge, DataColumn DCDifferenz)
        {
            #region Prüfungen

            if (FEAuftrag == null)
            {
                throw new ArgumentNullException("Methode GetKundenmengenUndDifferenz:\nAuftrag darf nicht leer sein.");
            }
            else if (BZuo == null)
            {
                throw new ArgumentNullException("Methode GetKundenmengenUndDifferenz:\nBelegzuordnung darf nicht leer sein.");
            }
            else if (Row == null)
            {
                throw new ArgumentNullException("Methode GetKundenmengenUndDifferenz:\nDatenzeile darf nicht leer sein.");
            }

            #endregion Prüfungen

            WertEinheit FAIstMenge = FEAuftrag.HauptPosition.IstMenge;

            WertEinheit DeltaMenge = new WertEinheit();

            // Mengenwert in die entsprechende Spalte eintragen
            if (DCBelegzuordnungsmenge != null && BZuo.Menge != null)
            {
                // The value is rounded to the configured number of decimal places for PPS
                // quantities.
                Row[DCBelegzuordnungsmenge] = FMath.Round(BZuo.Menge.Wert, AktEinrichtungen.MengenAngabenNKS_PPS);
            }

            // Zusatzmengenwert in die entsprechende Spalte eintragen
            if (DCZusatzmenge != null && BZuo.ZusatzMenge != null)
            {
                Row[DCZusatzmenge] = BZuo.ZusatzMenge.ToString(format);
            }

            // IstMengenwert in die entsprechende Spalte eintragen
            if (DCIstMenge != null && FAIstMenge != null)
            {
                // Branches: if the assigned quantity fits into a non-zero actual quantity, it
                // counts as fully delivered and is taken from the local copy of the actual
                // quantity; if the actual quantity is positive but smaller, the entry shows the
                // actual quantity; otherwise 0 in the actual unit.
                // Example: assigned 30, actual 100 gives 30 with 70 left over; assigned 150,
                // actual 100 gives 100.
                if (BZuo.Menge <= FAIstMenge && FAIstMenge.Wert != 0)
                {
                    DeltaMenge = BZuo.Menge;
                    // Only the local variable is reduced, so each assignment is compared with the
                    // order's full actual quantity again on every call.
                    FAIstMenge = FAIstMenge - BZuo.Menge;
                }
                else if (FAIstMenge.Wert > 0)
                {
                    DeltaMenge = FAIstMenge;
                }
                else
                {
                    DeltaMenge = new WertEinheit(0, FAIstMenge.AktEinheit);
                }

                Row[DCIstMenge] = DeltaMenge.ToString(format);

                // Differenczwert in die entsprechende Spalte eintragen
                if (DCDifferenz != null && BZuo.Menge != null && FAIstMenge != null)
                {
                    // The difference is the shown delta minus the assigned quantity, so a fully
                    // covered assignment gives 0. Example: assigned 150, actual 100, delta 100
                    // gives −50.
                    WertEinheit Differenz = DeltaMenge - BZuo.Menge;

                    Row[DCDifferenz] = Differenz.ToString(format);
                }
            }

        }

        /// <summary>
        /// Trägt die abweichende Lieferadresse aus der Belegzuordnung in die Datenzeile an der angegebenen Stelle ein.
        /// </summary>
        /// <param name="FEAuftrag">Der Auftrag, der die Belegzuordnung enthält.</param>
        /// <param name="BZuo">Die Belegzuordnung, aus der die Daten übernommen werden sollen.</param>
        /// <param name="Row">Die Datenzeile, in die die Daten eingetragen werden sollen.</param>
        /// <param name="DCLieferAdresse">Spalte in der das LieferAdressefeld aus der Belegzuordnung eingetragen werden soll.</param>
        private static void GetKundenLieferAdresse(Fertigungsauftrag FEAuftrag, BelegZuordnung BZuo, DataRow Row, DataColumn DCLieferAdresse)
        {
            #region Prüfungen

            if (BZuo == null)
            {
                throw new ArgumentNullException("GetKundenLieferAdresse:\nBelegzuordnung darf nicht leer sein.");
            }
            else if (Row == null)
            {
                throw new ArgumentNullException("GetKundenLieferAdresse:\nDatenzeile darf nicht leer sein.");
            }

            #endregion Prüfungen

            // Lieferadresse
            if (DCLieferAdresse != null && !string.IsNullOrEmpty(BZuo.KundenLieferAdresse) &&
                (FEAuftrag.Druckoptionen & (int)FADruckOptionen.KundenLieferAdresse) != 0)
            {
                Row[DCLieferAdresse] = BZuo.KundenLieferAdresse;
            }
        }


        /// <summary>
        /// Trägt die Kundennummern aus der Belegzuordnung in die Datenzeile an der angegebenen Stelle ein.
        /// </summary>
        /// <param name="BZuo">Die Belegzuordnung, aus der die Daten übernommen werden sollen.</param>
        /// <param name="Row">Die Datenzeile, in die die Daten eingetragen werden sollen.</param>
        /// <param name="DCKundenbezeichnung">Spalte in der Bezeichnung des Kunden aus der Belegzuordnung eingetragen werden soll.</param>
        /// <param name="DCBelegnummer">Spalte in der die Belegnummer des Kunden aus der Belegzuordnung eingetragen werden soll.</param>
        /// <param name="DCKundennr">Spalte in der die Belegzuordnungskundennummer eingetragen werden soll.</param>
        /// <param name="DCKundenBez">Spalte in der die Belegzuordnungskundenbezeichnung eingetragen werden soll.</param>
        /// <param name="DCLiefertermin">Spalte in der der Liefertermin aus der Belegzuordnung eingetragen werden soll.</param>
        private static void GetKundennummern(BelegZuordnung BZuo, DataRow Row,
            DataColumn DCKundenbezeichnung, DataColumn DCBelegnummer, DataColumn DCKundennr, DataColumn DCKundenBez, DataColumn DCLiefertermin, DataColumn DCBestellnummer)
        {
            #region Prüfungen

            if (BZuo == null)
            {
                throw new ArgumentNullException("Methode GetKundenummern:\nBelegzuordnung darf nicht leer sein.");
            }
            else if (Row == null)
            {
                throw new ArgumentNullException("Methode GetKundennummern:\nDatenzeile darf nicht leer sein.");
            }

            #endregion Prüfungen

            // Bezeichnung eintragen
            if (DCKundenbezeichnung != null && BZuo.KundenBez != null)
            {
                Row[DCKundenbezeichnung] = BZuo.KundenBez;
            }

            // Belegnummer holen und eintragen
            if (DCBelegnummer != null)
            {
                // The document number is printed as the short code of the document type followed
                // by the number.
                Row[DCBelegnummer] = BelegeToolkit.BelegTypKurzzeichen(BZuo.BelegTyp) + BZuo.BelegNummer.ToString();
            }

            // KundenNr.
            if (DCKundennr != null)
            {
                Row[DCKundennr] = BZuo.KundenNummer.ToString();
            }

            // KundenBez.
            if (DCKundenBez != null && BZuo.KundenBez != null)
            {
                Row[DCKundenBez] = BZuo.KundenBez.ToString();
            }

            // Liefertermin
            if (DCLiefertermin != null)
            {
                // Only the date part is kept, so the delivery date column carries no time of day.
                Row[DCLiefertermin] = BZuo.AngebotLieferFrist.Date.Date;
            }

            // Besttelnummer
            if (DCBestellnummer != null)
            {
                Row[DCBestellnummer] = BZuo.Beleg.BelegNummer2;
            }
        }

        /// <summary>
        /// Trägt alle Lagerobjekte der Fertigungsposition in die Datenzeile an der angegebene Stelle ein.
        /// </summary>
        /// <param name="FAP">Die Fertigungsposition.</param>
        /// <param name="Row">Die Datenzeile, in die die Daten Eingetragen werden sollen.</param>
        /// <param name="DCLeoMatID">Spalte in der die LagerobjektID eingetragen werden soll.</param>
        /// <param name="DCMenge">Spalte in der die Menge des Lagerobjektes eingetragen werden soll.</param>
        /// <param name="DCChargenNr">Spalte in der die Chargennummer des Lagerobjektes eingetragen werden soll.</param>
        /// <param name="DCSerienNr">Spalte in die die Serialnummer des Lagerobjektes eingetragen werden soll.</param>
        /// <param name="DCZeichnungNr">Spalte in die die Zeichnungsnummer eingetragen werden soll.</param>
        /// <param name="DCLagaerplatzID">Spalte in der die Lagerplatznummer eingetragen werden soll.</param>
        /// <param name="DCEinkaufDatum">Spalte in der die Material Einkaufszeitpunkt eingetragen werden soll.</param>
        private static void GetLagerobjekte(FertigungsauftragPosition FAP, DataRow Row, DataColumn DCLeoMatID, DataColumn DCMenge,
            DataColumn DCChargenNr, DataColumn DCSerienNr, DataColumn DCZeichnungNr, DataColumn DCLagaerplatzID, DataColumn DCEinkaufDatum)
        {
            // Liste der Lagerobjekte
            if (FAP.Typ != FAPositionsTyp.Material)
                return;

            #region Hauptposition herausfiltern

            // Returns early when the material list holds the main position of this production
            // position; nothing is written to the row in either case.
            if (FAP.TechPosition.MaterialCollection.Count > 0)
            {
                foreach (MaterialPosition mp in FAP.TechPosition.MaterialCollection)
                {
                    if (mp.MatZuOrdnungID == FAP.TechPosMatZuordnungID && mp.TechPosID == FAP.TechPosID)
                    {
                        return;
                    }
                }
            }

            #endregion Hauptposition herausfiltern
        }

        /// <summary>
        /// Trägt die Belegzuordnung an der Lieferfrist in die Datenzeile an der angegebenen Stelle ein.
        /// </summary>
        /// <param name="BZuo">Die Belegzuordnung, aus der die Daten übernommen werden sollen.</param>
        /// <param name="Row">Die Datenzeile, in die die Daten eingetragen werden sollen.</param>
        /// <param name="DCLieferfrist">Spalte in der die Lieferfrist eingetragen werden soll.</param>
        private static void GetLieferfristenZeitspanne(BelegZuordnung BZuo, DataRow Row, DataColumn DCLieferfrist)
        {
            #region Prüfungen

            if (BZuo == null)
            {
                throw new ArgumentNullException("Methode GetLieferfristenZeitspanne:\nBelegzuordnung darf nicht leer sein.");
            }
            else if (Row == null)
            {
                throw new ArgumentNullException("Methode GetLieferfristenZeitspanne:\nDatenzeile darf nicht leer sein.");
            }

            #endregion Prüfungen

            if (DCLieferfrist != null)
            {
                // Days are counted from the current time, so the value changes with the time of
                // printing, and a past delivery date gives a negative value; TimeSpan.Days cuts
                // off partial days.
                TimeSpan ts = BZuo.AngebotLieferFrist.Date.Subtract(DateTime.Now);

                Row[DCLieferfrist] = ts.Days.ToString() + " d";
            }
        }


        /// <summary>
        /// Trägt die Ressourcenbelegungsdaten an der angegebenen Stelle in die Datenzeile ein.
        /// </summary>
        /// <param name="Ressbel">Die Ressourcenbelegung, aus der die Daten übernommen werden sollen.</param>
        /// <param name="Row">Die Datenzeile, in die die Daten eingetragen werden sollen.</param>
        /// <param name="DCBelegungVon">Spalte in der Datum und Zeit der Ressourcenbelegung "Von" eingetragen werden sollen.</param>
        /// <param name="DCBelegungBis">Spalte in der Datum und Zeit der Ressourcenbelegung "Bis" eingetragen werden sollen.</param>
        private static void GetRessourcenbelegungsdaten(Ressourcenbelegung Ressbel, DataRow Row, DataColumn DCBelegungVon, DataColumn DCBelegungBis)
        {
            #region Prüfungen

            if (Ressbel == null)
            {
                throw new ArgumentNullException("Methode GetRessourcenbelegungsdaten:\nRessourcenbelegung darf nicht leer sein.");
            }
            else if (Row == null)
            {
                throw new ArgumentNullException("Methode GetRessourcenbelegungsdaten:\nDatenzeile darf nicht leer sein.");
            }

            #endregion Prüfungen

            if (DCBelegungVon != null)
            {
                Row[DCBelegungVon] = Ressbel.DateVon;
            }
            if (DCBelegungBis != null)
            {
                Row[DCBelegungBis] = Ressbel.DateBis;
            }
        }

        /// <summary>
        /// Trägt die Historyelemente in den angegeben DataTable ein.
        /// </summary>
        /// <param name="FEAuftrag">Der Auftrag, von dem die Historie kommt.</param>
        /// <param name="FilterFapID">Die Schlüsselnummer zur FertigungsautragPosition, nach der die Historie gefiltert werden soll, bevor sie in den DataTable eingetragen wird. Wird 0 eingegeben ist kein Filter wirksam.</param>
        /// <param name="FilterArbeitskraftID">Die Schlüsselnummer zur Arbeitskraft, nach dem die Historie gefiltert werden soll, bevor sie in den DataTable eingetragen wird. Wird 0 eingegeben ist kein Filter wirksam.</param>
        /// <param name="FilterMaschinenID">Die Schlüsselnummer zur Maschine, nach dem die Historie gefiltert werden soll, bevor sie in den DataTable eingetragen wird. Wird 0 eingegeben ist kein Filter wirksam.</param>
        private static DataTable HistoryInDataTable(Fertigungsauftrag FEAuftrag, int FilterFapID, int FilterArbeitskraftID, int FilterMaschinenID)
        {
            #region Vorbereitung

            // Gemerkte und noch nicht eingetragener Historyelement in die richtige Reihenfolge bringen
            ArrayList References = FEAuftrag.GetHistory();
            if (References != null && References.Count >= 2)
            {
                // Sorting only runs with two or more entries; history entries of deleted
                // operations are appended after the sort, so they always come last and are not
                // ordered with the rest.
                References.Sort(new FertigungsauftragHistoryComparerMitAG());
            }
            if (References != null)
            {
                References.AddRange(FEAuftrag.GetHistoryGelöschteAG());
            }

            // HistoryDataTable
            DataTable HistoryTable = new DataTable("HistroyBDE");

            DataColumn DCPos = new DataColumn("Position", typeof(string));
            DataColumn DCBez = new DataColumn("Bezeichnung", typeof(string));
            DataColumn DCBemerkung = new DataColumn("Ereignis", typeof(string));
            DataColumn DCMitarbeiter = new DataColumn("Mitarbeiter", typeof(string));
            DataColumn DCMaschine = new DataColumn("Maschine", typeof(string));
            DataColumn DCZeitpunkt = new DataColumn("Eingetragen am", typeof(string));
            DataColumn DCMenge = new DataColumn("Menge/Dauer", typeof(string));
            DataColumn DCAuftragID = new DataColumn("AuftragID", typeof(int));
            DataColumn DCSpaltenFarbe = new DataColumn("Spaltenfarbe", typeof(string));

            // Tabellenergänzung für BDE-Wiederauffüllung von Material
            DataColumn DCSollMenge = new DataColumn("Sollmenge", typeof(string));
            DataColumn DCIstMenge = new DataColumn("Istmenge", typeof(string));
            DataColumn DCDifferenz = new DataColumn("Differenz", typeof(string));
            DataColumn DCAusschuss = new DataColumn(LohnAusschuss, typeof(string));
            DataColumn DCNacharbeit = new DataColumn("Nacharbeit", typeof(string));
            DataColumn DCMehrarbeit = new DataColumn("Mehrarbeit", typeof(string));

            HistoryTable.Columns.Add(DCPos);
            HistoryTable.Columns.Add(DCBez);
            HistoryTable.Columns.Add(DCBemerkung);
            HistoryTable.Columns.Add(DCMitarbeiter);
            HistoryTable.Columns.Add(DCMaschine);
            HistoryTable.Columns.Add(DCZeitpunkt);
            HistoryTable.Columns.Add(DCMenge);
            HistoryTable.Columns.Add(DCAuftragID);
            HistoryTable.Columns.Add(DCSpaltenFarbe);
            HistoryTable.Columns.Add(DCSollMenge);
            HistoryTable.Columns.Add(DCIstMenge);
            HistoryTable.Columns.Add(DCDifferenz);
            HistoryTable.Columns.Add(DCAusschuss);
            HistoryTable.Columns.Add(DCNacharbeit);
            HistoryTable.Columns.Add(DCMehrarbeit);

            #endregion Vorbereitung

            // Without the BDE history print option the table is returned with its columns but no
            // rows.
            if ((FEAuftrag.Druckoptionen & (int)FADruckOptionen.BDEHistorie) != 0)
            {
                DateTime LastDate = new DateTime();
                bool LastIstZeitmeldung = false;
                int LastfapID = 0;
                int LastArbeitskraftID = 0;
                bool BDEEingabe = true;

                // Tabelle füllen
                bool IstSilber = true;
                ArrayList rowBuffer = new ArrayList();

                bool istfapvorhanden = FilterFapID == 0;
                bool istarbeitskraftvorhanden = FilterArbeitskraftID == 0;
                bool istmaschinenvorhanden = FilterMaschinenID == 0;

                for (int i = 0; References != null && i < References.Count; i++)
                {
                    FertigungsauftragHistory Ref = References[i] as FertigungsauftragHistory;

                    if (Ref != null)
                    {
                        DataRow HistoryNewRow = HistoryTable.NewRow();

                        // The first entry sets up the comparison state so that it does not open an
                        // empty group of its own.
                        if (i == 0)
                        {
                            LastDate = Ref.EingetragenAm.Date;
                            LastIstZeitmeldung = Ref.IstZeitmeldung;
                            LastfapID = Ref.FapID;
                            // A worker ID of 0 never replaces the last known worker, so entries
                            // without a worker stay in the current worker's group.
                            if (Ref.ArbeitskraftID != 0)
                            {
                                LastArbeitskraftID = Ref.ArbeitskraftID;
                            }
                            BDEEingabe = Ref.BDEEingabe;
                        }

                        // The window is taken around the first entry of the current group, not the
                        // previous entry, so a chain of entries 20 seconds apart still splits once
                        // it is 30 seconds past the group start.
                        DateTime OldDateFrom = LastDate.AddSeconds(-30);
                        DateTime OldDateTo = LastDate.AddSeconds(30);

                        // A new group starts when the position changes, the entry time leaves the
                        // ±30 second window around the group's first entry, the BDE flag changes,
                        // a BDE time report is followed by a non-time report, or, for BDE input,
                        // another non-zero worker appears. Example: first entry at 10:00:00, an
                        // entry at 10:00:31 starts a new group.
                        if (LastfapID != Ref.FapID ||
                            Ref.EingetragenAm.Date <= OldDateFrom ||
                            Ref.EingetragenAm.Date >= OldDateTo ||
                            BDEEingabe != Ref.BDEEingabe ||
                            (Ref.BDEEingabe == true && LastIstZeitmeldung == true && Ref.IstZeitmeldung == false) ||
                            (BDEEingabe == true && (LastfapID != Ref.FapID ||
                                                      (Ref.ArbeitskraftID != LastArbeitskraftID && Ref.ArbeitskraftID != 0))))
                        {
                            LastDate = Ref.EingetragenAm.Date;
                            LastIstZeitmeldung = Ref.IstZeitmeldung;

                            // The buffered rows of the finished group are written only if every
                            // active filter matched at least one entry in that group; otherwise
                            // the whole group is dropped.
                            if (istfapvorhanden && istarbeitskraftvorhanden && istmaschinenvorhanden)
                            {
                                // Zwischengespeicherte Datenzeilen in Tabelle einfügen
                                foreach (DataRow dr in rowBuffer)
                                {
                                    HistoryTable.Rows.Add(dr);
                                }

                                // The row colour alternates only when a group is actually written,
                                // so dropped groups do not break the silver/nocolor alternation of
                                // the printed rows.
                                IstSilber = !IstSilber;
                            }

                            // LastfapID and LastArbeitskraftID advance with every new group,
                            // whether the previous group was written or dropped.
                            LastfapID = Ref.FapID;

                            if (Ref.ArbeitskraftID != 0)
                            {
                                LastArbeitskraftID = Ref.ArbeitskraftID;
                            }

                            // The filter flags are reset for every new group.
                            istfapvorhanden = FilterFapID == 0;
                            istarbeitskraftvorhanden = FilterArbeitskraftID == 0;
                            istmaschinenvorhanden = FilterMaschinenID == 0;

                            // Buffer löschen
                            rowBuffer.Clear();
                        }

                        // The colour is set after the group check so the row that opens a new
                        // group already gets the new group's colour.
                        HistoryNewRow[DCSpaltenFarbe] = IstSilber ? "silber" : "nocolor";

                        // A filter value of 0 makes the flag true from the start, so only non-zero
                        // filters can exclude a group.
                        istfapvorhanden = istfapvorhanden || Ref.FapID == FilterFapID;
                        istarbeitskraftvorhanden = istarbeitskraftvorhanden || Ref.ArbeitskraftID == FilterArbeitskraftID;
                        istmaschinenvorhanden = istmaschinenvorhanden || Ref.MaschinenID == FilterMaschinenID;

                        //Allgemeine Tabellendaten
                        GetBdeHistoryAllgemeineDaten(FEAuftrag, Ref, HistoryNewRow, DCAuftragID,
                            DCPos, DCBez, DCBemerkung, DCMitarbeiter, DCMaschine, DCZeitpunkt);

                        // Mengen- und Zeitdaten
                        GetBdeHistoryMengendaten(FEAuftrag, Ref, HistoryNewRow, DCMenge, DCSollMenge,
                            DCIstMenge, DCAusschuss, DCNacharbeit, DCMehrarbeit, DCDifferenz);

                        // Rows are buffered rather than added directly because whether a group
                        // passes the filters is known only after all of its entries are seen.
                        rowBuffer.Add(HistoryNewRow);
                    }
                }

                // The last group never meets a following group boundary, so it is checked and
                // flushed here after the loop.
                if (istfapvorhanden && istarbeitskraftvorhanden && istmaschinenvorhanden)
                {
                    // Restliche Buffer an Tabelle anfügen
                    foreach (DataRow dr in rowBuffer)
                    {
                        HistoryTable.Rows.Add(dr);
                    }
                }
            }
            return HistoryTable;
        }

        /// <summary>
        /// Gibt das entsprechende Vielfache der angegebenen Einheit zurück.
        /// </summary>
        /// <param name="WEEinheit">Die angegebene Einheit.</param>
        private static WertEinheit InGrößereEinheit(WertEinheit WEEinheit)
        {
            // The value is converted to the next larger unit while its integer part is over 1000;
            // a value of exactly 1000 stays in the current unit. Example: 2500 g becomes 2.5 kg if
            // the larger unit is a factor of 1000.
            for (decimal Menge = Math.Floor(WEEinheit.Wert); Menge >= 1000; Menge = WEEinheit.Wert)
            {
                Menge = Math.Floor(WEEinheit.Wert);

                if (Menge <= 1000)
                {
                    break;
                }

                WEEinheit = WertEinheit.UmrechnenGrößereEinheit(WEEinheit);
            }

            return WEEinheit;
        }

        /// <summary>
        /// Trägt die Kundenzuordnungen des Auftrags in einen DataTable ein.
        /// </summary>
        /// <param name="FEAuftrag">Der Auftrag, von dem die Kundenzuordnungen kommen.</param>
        private static DataTable KundenInDataTable(Fertigungsauftrag FEAuftrag)
        {
            DataTable KundenTable = new DataTable("Kunden");
            DataColumn DCKundenbez = new DataColumn("Kundenbezeichnung", typeof(string));
            DataColumn DCBelegNummer = new DataColumn("Belegnummer", typeof(string));
            DataColumn DCKundenNr = new DataColumn(AuftragKundennr, typeof(string));
            DataColumn DCKundenBez = new DataColumn(AuftragKundenBez, typeof(string));
            DataColumn DCLiefertermin = new DataColumn("Liefertermin", typeof(DateTime));
            DataColumn DCMenge = new DataColumn(Menge, typeof(string));
            DataColumn DCZusatzMenge = new DataColumn("Zusatzmenge", typeof(string));
            DataColumn DCAuftragID = new DataColumn("AuftragID", typeof(int));
            DataColumn DCIstMenge = new DataColumn("IstMenge", typeof(string));
            DataColumn DCLieferfrist = new DataColumn("Lieferfrist", typeof(string));
            DataColumn DCDifferenz = new DataColumn("Differenz", typeof(string));
            DataColumn DCBestellnummer = new DataColumn("Bestellnummer", typeof(string));
            DataColumn DCLieferadresse = new DataColumn("Lieferadresse", typeof(string));

            KundenTable.Columns.Add(DCKundenbez);
            KundenTable.Columns.Add(DCBelegNummer);
            KundenTable.Columns.Add(DCKundenNr);
            KundenTable.Columns.Add(DCKundenBez);
            KundenTable.Columns.Add(DCLiefertermin);
            KundenTable.Columns.Add(DCMenge);
            KundenTable.Columns.Add(DCZusatzMenge);
            KundenTable.Columns.Add(DCAuftragID);
            KundenTable.Columns.Add(DCIstMenge);
            KundenTable.Columns.Add(DCLieferfrist);
            KundenTable.Columns.Add(DCDifferenz);
            KundenTable.Columns.Add(DCBestellnummer);
            KundenTable.Columns.Add(DCLieferadresse);

            // Without assignments an empty table with its columns is returned.
            if (FEAuftrag.BelegZuordnungCollection != null && FEAuftrag.BelegZuordnungCollection.Count != 0)
            {
                for (int pos = 0; pos < FEAuftrag.BelegZuordnungCollection.Count; ++pos)
                {
                    DataRow dr = KundenTable.NewRow();
                    // The order ID is set before the null check, but the row is added only for
                    // non-null assignments.
                    dr[DCAuftragID] = FEAuftrag.ID;

                    BelegZuordnung BZuo = FEAuftrag.BelegZuordnungCollection[pos];

                    // Null assignments are skipped and produce no row.
                    if (BZuo != null)
                    {
                        //Bezeichnungsdaten

                        // Lieferadresse
                        GetKundenLieferAdresse(FEAuftrag, BZuo, dr, DCLieferadresse);

                        // Unsere Belegnummer
                        GetKundennummern(BZuo, dr, DCKundenbez, DCBelegNummer, DCKundenNr, DCKundenBez, DCLiefertermin, DCBestellnummer);

                        // Mengendaten
                        GetKundenmengenUndDifferenz(FEAuftrag, BZuo, dr, DCMenge, DCZusatzMenge, DCIstMenge, DCDifferenz);

                        // Lieferfrist
                        GetLieferfristenZeitspanne(BZuo, dr, DCLieferfrist);

                        KundenTable.Rows.Add(dr);
                    }
                }
            }
            return KundenTable;
        }

        /// <summary>
        /// Trägt die Daten der Fertigungsauftragskopfzeile und der Liste für die Arbeitspositionen in Array von DataTables ein.
        /// </summary>
        /// <param name="FEAuftrag">Der FA-Auftrag, von dem die Daten kommen.</param>
        /// <param name="IstLohnschein">true wenn ein Lohnschein erstellt wird, sonst false</param>
        private static DataTable[] LohnPosInDataTable(Fertigungsauftrag FEAuftrag, bool IstLohnschein)
        {
            // Index 0 holds the header table and index 1 holds the operation table; callers depend
            // on this order.
            DataTable[] Tabellen = new DataTable[2];

            #region Kopftabelle

            DataTable LohnPos = new DataTable(LohnPosTabelle);

            DataColumn DCLohnPos = new DataColumn(LohnPosID, typeof(int));
            DataColumn DCLohnPosAuftrag = new DataColumn(LohnPosAuftragID, typeof(int));
            DataColumn DCLohnPosWerkber = new DataColumn(LohnPosWerkbereichID, typeof(int));
            DataColumn DCLohnPosBez = new DataColumn(LohnPosBez, typeof(string));
            DataColumn DCLohnPosCode = new DataColumn(LohnPosBarcode, typeof(string));
            DataColumn DCLohnMenge = new DataColumn(LohnMenge, typeof(string));
            DataColumn DCLohnNacharbeit = new DataColumn(LohnNacharbeit, typeof(string));
            DataColumn DCLohnAusschuss = new DataColumn(LohnAusschuss, typeof(string));
            DataColumn DCLohnTS = new DataColumn(LohnTS, typeof(string));
            DataColumn DCLohnTWP = new DataColumn(LohnTWP, typeof(string));
            DataColumn DCLohnTMP = new DataColumn(LohnTMP, typeof(string));
            DataColumn DCLohnBemerkung = new DataColumn(LohnBemerkung, typeof(string));
            DataColumn DCLohnReferenzdaten = new DataColumn(LohnReferenzdaten, typeof(string));

            LohnPos.Columns.Add(DCLohnPos);
            LohnPos.Columns.Add(DCLohnPosAuftrag);
            LohnPos.Columns.Add(DCLohnPosWerkber);
            LohnPos.Columns.Add(DCLohnPosBez);
            LohnPos.Columns.Add(DCLohnPosCode);
            LohnPos.Columns.Add(DCLohnMenge);
            LohnPos.Columns.Add(DCLohnNacharbeit);
            LohnPos.Columns.Add(DCLohnAusschuss);
            LohnPos.Columns.Add(DCLohnTS);
            LohnPos.Columns.Add(DCLohnTWP);
            LohnPos.Columns.Add(DCLohnTMP);
            LohnPos.Columns.Add(DCLohnBemerkung);
            LohnPos.Columns.Add(DCLohnReferenzdaten);
            Tabellen[0] = LohnPos;

            #endregion Kopftabelle

            #region Arbeitspositionstabelle

            DataTable DetailedLohnPos = new DataTable(PosDetailsTabelle);

            DataColumn DCLohnResPos = new DataColumn(LohnResPosID, typeof(int));
            DataColumn DCLohnResBez = new DataColumn(LohnResBez, typeof(string));
            DataColumn DCLohnBearbeiter = new DataColumn(Bearbeiter, typeof(string));
            DataColumn DCLohnEinrichter = new DataColumn(Einrichter, typeof(string));

            DetailedLohnPos.Columns.Add(DCLohnResPos);
            DetailedLohnPos.Columns.Add(DCLohnResBez);
            DetailedLohnPos.Columns.Add(DCLohnBearbeiter);
            DetailedLohnPos.Columns.Add(DCLohnEinrichter);
            Tabellen[1] = DetailedLohnPos;

            #endregion Arbeitspositionstabelle

            // Both tables are filled only after all columns exist, because the filling step writes
            // into these tables.
            TechPosÜbernehmen(FEAuftrag, FEAuftrag.Technologie, LohnPos, DetailedLohnPos, IstLohnschein);

            return Tabellen;
        }


        #endregion Methoden
    }
}
