/*
 * Imports VDA 4905 delivery call-offs held by an IVDAreader into sales orders, then archives the
 * source file. LieferabrufImport walks the reader's records grouped by plant and order. For each
 * group it loads or creates an order, puts it in edit mode and clears the Markiert flag on its
 * article positions. It then resolves the delivery address and lets ErzeugeOderÄnderePosition
 * match, change or create one position per delivery date. Positions queued in a shared SortedList,
 * or no longer named by a record, are deleted or cut back to their invoiced or called-off quantity
 * by PosMengeGleichsetzenBeiNullung. After that, history, orders and the transmission number are
 * saved, ArchiviereImportDatei moves the file, and the collected messages are returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Collections;
using System.Drawing.Printing;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.BugReporterDialoge;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Base;
using System.IO;
using Microsoft.Win32;


using FiBuModul;
using FiBuModul.Steuerschlüssel;
using FormularModul;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WaWi.Pakete;
using WaWi.Geschäftspartner;
using WaWi.Belege.Verkauf;
using WindowsControlLibrary.Globalization;
using WaWi.Artikel;
using WaWi.Artikel.Artikelstamm;
using WaWi.Geschäftspartner.Ansprechpartner;
using FiBuModul.FiBuEinrichtung;
using WindowsControlLibrary.Interfaces;
using WaWi.Belege;
using WaWi.Belege.Allgemein;
using DatabaseLibrary;
using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary.ZephirEinrichtung;
using WährungsModul;
using WaWi.Belege.Interfaces;
using System.IO.Compression;
using WaWi.Belege.Base;
using WaWi.Artikel.Rabatte;
using XMLExport;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
using VDA4905ImportHistorie = VDA.VDA4905ImportHistorie;

namespace EDIFACT.VDA
{
    /// <summary>
    /// Implements IVDA4905import on top of one reader. The reader supplies the sorted records,
    /// customer, contacts, file name and transmission data, and it receives the final message text.
    /// </summary>
    internal class VDA4905import : WaWi.Belege.Interfaces.IVDA4905import
    {
        /// <summary>
        /// Set once in the constructor and read by every method. Besides the data, it holds the new
        /// transmission number and date used for history, the archive file name and the summary.
        /// </summary>
        private WaWi.Belege.Interfaces.IVDAreader vdaReader;

        internal VDA4905import(WaWi.Belege.Interfaces.IVDAreader VDAReader)
        {
            vdaReader = VDAReader;
        }

        /// <summary>
        /// Moves the imported file into an archive folder and returns a status message. The target
        /// name is the bare file name with everything from the last '~' removed, plus "_" and the
        /// transmission number padded to five digits. Example: "C:\in\ABC.dat~3" with number 42
        /// becomes "ABC.dat_00042". Numbers with five or more digits are used unchanged. Every path
        /// returns a message rather than throwing for folder or move errors.
        /// </summary>
        private string ArchiviereImportDatei()
        {
            string Meldung = "";
            // Starts as the full import path, is reduced to the bare file name and finally becomes
            // the full archive target path.
            string LangZeichenUnwichtigerhalten = vdaReader.FileName;
            string AuffüllDaten = vdaReader.ÜbertragungsnummerNeu.ToString();
            Kunden Kunde = new Kunden(vdaReader.MasterKundenID);
            int Index;
            
            // Pfad abschneiden.
            Index = LangZeichenUnwichtigerhalten.LastIndexOf('\\');
            // A backslash at index 0 is not treated as a separator, because the test requires an
            // index greater than zero.
            if (Index > 0)
            {
                LangZeichenUnwichtigerhalten = vdaReader.FileName.Remove(0, vdaReader.FileName.LastIndexOf('\\') + 1).Trim();
            }
            // '~' und alle Zeichen danach entfernen.


            Index = LangZeichenUnwichtigerhalten.LastIndexOf('~');
            // As with the path, a '~' at the very start of the name is kept.
            if (Index > 0)
            {
                LangZeichenUnwichtigerhalten = LangZeichenUnwichtigerhalten.Remove(Index);
            }
            // Datenübertragungsnummer fünfstellig auffüllen

            while (AuffüllDaten.Length < 5)
            {
                AuffüllDaten = "0" + AuffüllDaten;
            }
            // Example: after padding, "ABC.dat" and transmission number 7 give "ABC.dat_00007".
            LangZeichenUnwichtigerhalten = LangZeichenUnwichtigerhalten + "_" + AuffüllDaten;
            // Wenn kein Archivordner eingestellt ist. Warnmelden. 
            if (String.IsNullOrEmpty(Kunde.VdaTransferOrdner))
            {
                // The warning only informs the user. Archiving still goes ahead with the fallback
                // folders chosen below.
                string warnung = WindowsControlLibrary.Globalization.Sprachtools.Translate("Für den Kunden {0} ist noch kein Archivordner eingerichtet. Bitte prüfen Sie dies unter Reiter Logistik in der Kundenverwaltung nach und stellen Sie gegebenenfalls einen Archivordner ein.",
                new object[] { Kunde.Nummer.ToString() + "(" + Kunde.Firmenname + ")" });
                string header = WindowsControlLibrary.Globalization.Sprachtools.Translate("Kein Archivordner für Kunden eingerichtet");
                MessageBox.Show(ZephirBaseForm4.MainWindow, warnung, header, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            // Verwende den beim Kunden eingestellten Archivordner. Ist keiner angegeben, den Standardordner für Lieferabrufarchive verwenden,
            // Wird auch keiner eingestellt wird im importordner ein Archivordner angelegt.
            string ArchivPfad = string.IsNullOrEmpty(Kunde.VdaTransferOrdner) ? (string)ObjectSupport.InvokeStaticMethod(Dlls.Logistik, "Logistik.LogistikEinrichtung", "GetLieferabrufArchivPfad", null) : Kunde.VdaTransferOrdner;
            // When neither the customer nor the logistics setup names a folder, a translated
            // "Archiv" subfolder next to the import file is used.
            if (ArchivPfad.Trim().Length == 0)
            {
                ArchivPfad = vdaReader.FileName.Remove(vdaReader.FileName.LastIndexOf("\\")) + "\\" + WindowsControlLibrary.Globalization.Sprachtools.Translate("Archiv");
            }
            // If the folder cannot be created, the method returns at once with the error text. The
            // file is not moved, and no trailing line break is added.
            try
            {
                if (!Directory.Exists(ArchivPfad))
                {
                    Directory.CreateDirectory(ArchivPfad);
                }
            }
            catch (Exception catchedException)
            {
                Meldung = WindowsControlLibrary.Globalization.Sprachtools.Translate("Fehler beim Anlegen des Archivpfades für importierte Lieferabrufe '{0}': {1}",
                    new object[] { ArchivPfad, catchedException.Message });
                return Meldung;
            }

            // Guarantees a separator, so appending the file name gives a valid path whether or not
            // the setting ends in a backslash.
            if (!ArchivPfad.EndsWith("\\"))
            {
                ArchivPfad = ArchivPfad + "\\";
            }
            LangZeichenUnwichtigerhalten = ArchivPfad + LangZeichenUnwichtigerhalten;
            try
            {
                // An existing file of the same name is never overwritten. The import file then
                // stays where it was, and only a message reports this.
                if (!File.Exists(LangZeichenUnwichtigerhalten))
                {
                    // Verschiebe die Datei in den Archivordner.
                    File.Move(vdaReader.FileName, LangZeichenUnwichtigerhalten);
                    Meldung = WindowsControlLibrary.Globalization.Sprachtools.Translate("Lieferabrufdatei wurde archiviert nach: {0}",
                         new string[] { LangZeichenUnwichtigerhalten });
                }
                else
                {

                    Meldung = WindowsControlLibrary.Globalization.Sprachtools.Translate("Zu archivierende Lieferabrufdatei {0} ist bereits im Archivordner vorhanden.",
                         new string[] { LangZeichenUnwichtigerhalten });
                }
            }
            catch (Exception catchedException)
            {
                Meldung = WindowsControlLibrary.Globalization.Sprachtools.Translate("Fehler beim Archivieren der importierten Lieferabrufdatei nach {0}: {1}",
                    new object[] { LangZeichenUnwichtigerhalten, catchedException.Message });
            }
            // The trailing line break lets the caller append this message directly to its
            // collected messages.
            Meldung = Meldung + "\r\n";
            return Meldung;
        }
        /// <summary>
        /// Finds the position for one delivery date, or creates it. Candidates are unmarked article
        /// positions with the same article and a due date equal to LieferBis. A candidate that
        /// fully matches (address, quantity, unit, customer stock and mark) is marked and returned
        /// unchanged. Otherwise the first eligible candidate is taken and updated. Later candidates
        /// are added to ZULöschen, but only while the scan keeps running. The out flags tell the
        /// caller whether to save and log history; AlteMengeInBeleg is the pre-import quantity.
        /// </summary>
        private WaWi.Belege.Interfaces.IArtikelPosition ErzeugeOderÄnderePosition(WaWi.Belege.Interfaces.IBeleg Beleg, WaWi.Artikel.Artikelstamm.Artikel Artikel, WaWi.Belege.Interfaces.IVDAabrufdatum AD, WaWi.Belege.Allgemein.Lieferanschrift LA, SortedList<int, WaWi.Belege.Interfaces.IArtikelPosition> ZULöschen, out WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit AlteMengeInBeleg, out bool Modified, out bool ModifiedExisting)
        {

            IArtikelPosition ArtPos = null;

            bool LAbereinnstimmung = false;
            bool Mengenübereinstimmung = false;
            bool Einheitübereinstimmung = false;
            bool LagerZeichenübereinstimmung = false;

            decimal Menge = AD.Menge;
            DateTime LieferDatum = AD.LieferBis;

            // Starting at -1 makes any first eligible candidate win, even one with zero matches.
            int Übereinstimmungsgrad = -1;
            Modified = false;
            ModifiedExisting = false;
            AlteMengeInBeleg = null;
            // Becomes 1 as soon as a candidate is chosen. From then on, each further candidate is
            // queued for deletion instead of being compared.
            int AnzahlÜbereinstimmungen = 0;
            IVDA4905Ordnungssatz Ordnungssatz = AD.Satz;
            // Prüfe die bislang im Beleg vorhandenen Positionen auf Übereinstimmung bzw. nimm bei Übereinstimmung dort den Werte auf.
            foreach (IPosition Pos in Beleg.Positionen)
            {
                if ((Pos is IArtikelPosition))
                {
                    IArtikelPosition ArtPosTemp = (IArtikelPosition)Pos;
                    // Positions already marked were claimed by an earlier delivery date in this
                    // import. The caller clears all marks per order before matching starts.
                    if (ArtPosTemp.Markiert == false && ArtPosTemp.ArtikelID == Artikel.ID && ArtPosTemp.FälligkeitsDatum == LieferDatum)
                    {
                        // A position without a delivery address never counts as an address match.
                        LAbereinnstimmung = (ArtPosTemp.Lieferanschrift != null && ArtPosTemp.Lieferanschrift.VDAas == LA.VDAas && ArtPosTemp.Lieferanschrift.VDAwk == LA.VDAwk);
                        Mengenübereinstimmung = ArtPosTemp.Menge == Menge;
                        // The unit is compared as text against the string form of the record's
                        // unit.
                        Einheitübereinstimmung = ArtPosTemp.EinheitBezeichnung == Ordnungssatz.Einheit.ToString();
                        LagerZeichenübereinstimmung = (ArtPosTemp.ZeichenKunde == Ordnungssatz.ZeichenKunde && ArtPosTemp.LagerKunde == Ordnungssatz.LagerKunde);

                        // AnzahlÜbereinstimmungen: Wenn bereits eine passende Position gefunden wurde, werden weitere Positionen als Duplikate zum Löschen vorgemerkt. 
                        if (AnzahlÜbereinstimmungen > 0)
                        {
                            // The ID may already be queued from an earlier delivery date, so a
                            // duplicate Add is avoided.
                            if (!ZULöschen.ContainsKey(ArtPosTemp.ID))
                            {
                                ZULöschen.Add(ArtPosTemp.ID, ArtPosTemp);
                            }
                            continue;
                        }
                        //Tests auf Gleichheit: 
                        // Wenn Lieferanschrift, Menge, Einheit sowie Lager und Zeichen des Kunden übereinstimmen, abbrechen. 
                        if (LAbereinnstimmung && Mengenübereinstimmung && Einheitübereinstimmung && LagerZeichenübereinstimmung)
                        {
                            // Marking claims the position so no later date matches it. Modified
                            // stays false, so the caller neither saves it nor writes history.
                            ArtPosTemp.Markiert = true;
                            AD.BelegPos = ArtPosTemp;
                            AD.Meldung = WindowsControlLibrary.Globalization.Sprachtools.Translate("Keine Änderung vorgenommen");
                            return ArtPosTemp;
                        }
                        // Positionen mit Folgeposition nur bei gleicher Einheit berücksichtigen.
                        if (ArtPosTemp.HatFolgeposition && !Einheitübereinstimmung)
                        {
                            // A position with a follow-up position is skipped entirely if its unit
                            // differs, so it is neither chosen nor queued for deletion.
                            continue;
                        }
                        int Übereinstimmungen = 0;
                        if (Mengenübereinstimmung) Übereinstimmungen++;
                        if (Einheitübereinstimmung) Übereinstimmungen++;
                        // Scores 0 to 2 from quantity and unit. Example: a new quantity of 100
                        // against a position with 80 in the same unit scores 1.
                        if (Übereinstimmungsgrad < Übereinstimmungen)
                        {
                            AnzahlÜbereinstimmungen++;
                            ArtPos = ArtPosTemp;
                        }

                        Übereinstimmungsgrad = Übereinstimmungen;
                        // Nicht weitersuchen, wenn Menge und Einheit übereinstimmen
                        if (Übereinstimmungsgrad == 2)
                        {
                            // Ends the scan when the chosen position matches both quantity and
                            // unit. Any later duplicates are then not queued for deletion in this
                            // call.
                            break;
                        }
                    }
                }
            }
            if (ArtPos == null)
            {
                // Existiert keine passende Position, wird eine neue Position erstellt

                //  Keine Lieferung mit Menge = 0 zulassen
                if (AD.Menge == 0)
                {
                    // A zero quantity with no existing position creates nothing. Null makes the
                    // caller skip saving and history.
                    AD.Meldung = WindowsControlLibrary.Globalization.Sprachtools.Translate("Menge ist 0");
                    return null;
                }
                Modified = true;
                ModifiedExisting = false;
                // A new position copies numbers and texts from the article. For customer articles
                // it also takes the customer article number and its ID.
                ArtPos = new WaWi.Belege.Base.BasisArtikelPosition(Beleg, PositionsTyp.Artikelposition);
                ArtPos.Artikel = Artikel;
                ArtPos.ArtikelNummer = Artikel.Artikelnummer;
                ArtPos.ArtikelNummer2 = Artikel.Artikelnummer2;
                ArtPos.Bezeichnung1 = Artikel.Bezeichnung;
                ArtPos.Bezeichnung2 = Artikel.Beschreibung;
                ArtPos.Lieferanschrift = LA;
                if (Artikel.KundenArtikelstammID != 0)
                {
                    ArtPos.Kundenartikelnummer = Artikel.Kundenartikelnummer;
                    ArtPos.KundenArtikelstammID = Artikel.KundenArtikelstammID;
                    ArtPos.ArtikelNummer = Artikel.Artikelnummer;
                }
                if (Artikel.BasisArtikel != null)
                {
                    ArtPos.EinheitUmrechnungsFaktor = Artikel.BasisArtikel.FaktorEkZuLagerZurAnzeige;
                    ArtPos.bFaktorLagerZuEk = Artikel.BasisArtikel.bFaktorLagerZuEk;
                    ArtPos.MengeProPreis = Artikel.BasisArtikel.VKMenge;
                }
                // The cost price is taken from the article's costs for this quantity and converted
                // with the order's GUI_zu_MW.
                decimal Selbstkostenpreis = Artikel.GetSelbstkostenpreis(PositionsToolkit.GetKosten(ArtPos, Menge, ArtPos.Beleg.Geschäftspartner));
                ArtPos.EKP = ArtPos.Beleg.GUI_zu_MW(Selbstkostenpreis, 20, null);
                if (Artikel.BasisArtikel != null)
                {
                    BasisArtikel BasisArtikel = Artikel.BasisArtikel;
                    // The language ID comes from the partner's country and the contact's language.
                    // A missing partner or contact gives 0 or an empty code.
                    int LKZ = Sprache.SpracheSuchen((ArtPos.Beleg.Geschäftspartner == null ? 0 : ArtPos.Beleg.Geschäftspartner.Anschrift.LandID),
                        (ArtPos.Beleg.Ansprechpartner != null ? ArtPos.Beleg.Ansprechpartner.SprachID : 0),
                        (ArtPos.Beleg.Ansprechpartner != null ? ArtPos.Beleg.Ansprechpartner.Sprachkürzeliso : ""),
                        null,
                        true);
                    ArtPos.LangText = Belege.SprachTextHolen(BasisArtikel.LangBeschreibung, LKZ, (ArtPos.Beleg.Ansprechpartner != null ? ArtPos.Beleg.Ansprechpartner.Sprachkürzeliso : ""), (ArtPos.Beleg.Ansprechpartner != null ? ArtPos.Beleg.Ansprechpartner.Sprachkürzelcsv : ""));
                    ArtPos.KurzText = Belege.SprachTextHolen(BasisArtikel.KurzBeschreibung, LKZ, (ArtPos.Beleg.Ansprechpartner != null ? ArtPos.Beleg.Ansprechpartner.Sprachkürzeliso : ""), (ArtPos.Beleg.Ansprechpartner != null ? ArtPos.Beleg.Ansprechpartner.Sprachkürzelcsv : ""));
                    ArtPos.Version = BasisArtikel.Version;
                    ArtPos.Zeichnungsnummer = BasisArtikel.Zeichnungsnummer;
                    // The article's revenue account is used only when its tax rate equals that of
                    // the position's tax key.
                    if (ArtPos.Steuerschlüssel != null && BasisArtikel.Erlöskonto != null && ArtPos.Steuerschlüssel.Steuersatz == BasisArtikel.Erlöskonto.Steuerschlüssel.Steuersatz)
                    { ArtPos.FiBuKonto = BasisArtikel.Erlöskonto; }
                    else
                    {
                        ArtPos.FiBuKonto = ArtPos.FiBuKonto;
                    }
                    if (FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter().SKRKolumbienEingestellt)
                    {
                        ArtPos.SammelkontoEK = BasisArtikel.SammelkontoEK;
                        ArtPos.SammelkontoVK = BasisArtikel.SammelkontoVK;
                    }
                    if (BasisArtikel.Kostenstelle != null)
                    {
                        ArtPos.Kostenstelle = BasisArtikel.Kostenstelle;
                    }
                    if (BasisArtikel.Kostenträger != null)
                    {
                        ArtPos.Kostenträger = BasisArtikel.Kostenträger;
                    }
                    // Target warehouse precedence: the article's default store, then the default
                    // customer consignment store for consignment sales, then the order's default
                    // for stock-kept articles, else none.
                    if (BasisArtikel.DefaultLager != null)
                    {
                        ArtPos.ZielLager = BasisArtikel.DefaultLager;
                    }
                    else if (ArtPos.VerkaufKonsignation)
                    {
                        ArtPos.ZielLager = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Kundenkonsignationslager);
                    }
                    else if (BasisArtikel.Bestandführung)
                        ArtPos.ZielLager = Beleg.DefaultLagerplatz;
                    else
                        ArtPos.ZielLager = null;
                }
                // Prices are looked up only for article IDs above 1. The discount quantity is
                // AD.Menge divided by FaktorEkZuLagerZurBerechnung when the display factor is
                // positive, else 0. Example: factor 10 and quantity 500 give 50.
                if (ArtPos.ArtikelID > 1)
                {
                    // Preisfindung für den Artikel
                    RabattCollection Rabatte = RabattCollection.BelegPositionsrabatte(ArtPos, (ArtPos.Artikel.BasisArtikel.FaktorEkZuLagerZurAnzeige > 0 ? 1 / ArtPos.Artikel.BasisArtikel.FaktorEkZuLagerZurBerechnung : 0) * AD.Menge, ArtPos.ZugeordneterGeschäftspartner, AD.LieferBis);

                    // The first discount found supplies the price for the order's price list.
                    // Without a discount, the article's sales price is converted into the order's
                    // currency.
                    if (Rabatte.Rabatte.Length != 0)
                    {
                        // Wenn ein Rabatt gefunden wurde.
                        ArtPos.EinzelPreis = Rabatte.Rabatte[0].Preisliste[ArtPos.Beleg.PreisListe];
                    }
                    else
                    {
                        // Greife auf Artikelstamm zurück.
                        decimal PreisInBasiswährung = Artikel.GetVK(Artikel.PreisListe[ArtPos.Beleg.PreisListe], ArtPos.Beleg.BruttoNetto);
                        ArtPos.EinzelPreis = Beleg.MW_zu_GUI(PreisInBasiswährung, 6, null);
                    }
                }
                AD.Meldung = WindowsControlLibrary.Globalization.Sprachtools.Translate("Position neu angelegt");
                AD.Typ = VDAabrufdatumTyp.Neu;
                // Only a newly created position is added to the order here. Matched positions
                // already belong to it.
                Beleg.Positionen.Add(ArtPos);
            }
            else
            {
                // Erzeuge das WertEinheit Objekt für die alte Menge im Beleg.
                AlteMengeInBeleg = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(ArtPos.Menge, WaWi.Artikel.Artikelstamm.Artikel.GetVKeinheit(ArtPos.ArtikelID, ArtPos.EinheitBezeichnung, 0));
                // A zero quantity for an existing position queues it for deletion and leaves it
                // unmarked. Null makes the caller skip saving it.
                if (AD.Menge == 0)
                {
                    AD.Meldung = WindowsControlLibrary.Globalization.Sprachtools.Translate("Menge ist 0");
                    // The ID may already be there as a duplicate from an earlier call-off.
                    if (!ZULöschen.ContainsKey(ArtPos.ID))
                    {
                        ZULöschen.Add(ArtPos.ID, ArtPos);
                    }
                    ArtPos.Markiert = false;
                    return null;
                }
                // Each listed difference ends in ", ", and the closing step cuts the last two
                // characters. Example: "Position verändert (Menge 80 => 100, " becomes "Position
                // verändert (Menge 80 => 100)".
                AD.Meldung = WindowsControlLibrary.Globalization.Sprachtools.Translate("Position verändert") + " (";

                if (ArtPos.Menge != Menge)
                {
                    AD.Meldung = AD.Meldung + WindowsControlLibrary.Globalization.Sprachtools.Translate("Menge") + " " + ArtPos.Menge.ToString("n0") + " => " + Menge.ToString("n0") + ", ";
                }
                if (ArtPos.EinheitBezeichnung != Ordnungssatz.Einheit.ToString())
                {
                    AD.Meldung = AD.Meldung + WindowsControlLibrary.Globalization.Sprachtools.Translate("Einheit") + " " + ArtPos.EinheitBezeichnung + " => " + Ordnungssatz.Einheit.ToString() + ", ";
                }
                if (ArtPos.Lieferanschrift == null || ArtPos.Lieferanschrift.VDAas != LA.VDAas || ArtPos.Lieferanschrift.VDAwk != LA.VDAwk)
                {
                    AD.Meldung = AD.Meldung + WindowsControlLibrary.Globalization.Sprachtools.Translate("Lieferanschrift") + ", ";
                    // The address is replaced here, before the field comparison below.
                    ArtPos.Lieferanschrift = LA;
                }
                AD.Meldung = AD.Meldung.Substring(0, AD.Meldung.Length - 2) + ")";

                if (!Modified)
                {
                    // Compares the position with the record before the fields are overwritten
                    // further down. The delivery address is not part of this comparison, so an
                    // address change alone leaves Modified false.
                    Modified = !((ArtPos.Bestellnummer == Ordnungssatz.MatNr) &&
                        (ArtPos.FälligkeitsDatum != null && ArtPos.FälligkeitsDatum.Date == LieferDatum) &&
                        (ArtPos.Menge == Menge) &&
                        (ArtPos.LagerKunde == Ordnungssatz.LagerKunde) &&
                        (ArtPos.ZeichenKunde == Ordnungssatz.ZeichenKunde) &&
                        (ArtPos.VDAverwSchl == Ordnungssatz.Verwendungsschlüssel) &&
                        (ArtPos.EinheitBezeichnung == Ordnungssatz.Einheit.ToString()));
                    if (!Modified)
                    {
                        AD.Meldung = WindowsControlLibrary.Globalization.Sprachtools.Translate("Position nicht verändert");
                    }
                }
                ModifiedExisting = Modified;
                // The type tells history and the caller whether an existing position was really
                // changed.
                AD.Typ = (ModifiedExisting) ? VDAabrufdatumTyp.Änderung : VDAabrufdatumTyp.KeineÄnderung;
            }
            // From here on, new and matched positions alike take the record's material number,
            // date, customer stock, mark and usage key, and are marked.
            ArtPos.Bestellnummer = Ordnungssatz.MatNr;
            ArtPos.FälligkeitsDatum = new ZephirDate(LieferDatum);
            ArtPos.Markiert = true;

            // The call-off quantity is added on top of what is already delivered. The position
            // quantity becomes the larger of the invoiced and called-off quantities plus the new
            // call-off. Example: invoiced 30, called off 50, new 100 gives 150. With neither, it
            // is just the new quantity.
            decimal InverOderEingearbeiteteLieferungen = (ArtPos.InRechnung >= ArtPos.AbgerufeneMenge ? ArtPos.InRechnung : ArtPos.AbgerufeneMenge);
            if (InverOderEingearbeiteteLieferungen > 0)
            {
                ArtPos.Menge = InverOderEingearbeiteteLieferungen + Menge;
            }
            else
            {
                ArtPos.Menge = Menge;
            }
            ArtPos.WaWiEinheit = new WaWiEinheit(Ordnungssatz.Einheit, WindowsControlLibrary.SpecialControls.Einheiten.WaWiEinheitModus.einheitRW);
            ArtPos.ZeichenKunde = Ordnungssatz.ZeichenKunde;
            ArtPos.LagerKunde = Ordnungssatz.LagerKunde;
            ArtPos.VDAverwSchl = Ordnungssatz.Verwendungsschlüssel;

            AD.BelegPos = ArtPos;
            return ArtPos;
        }

        /// <summary>
        /// Rebuilds the stock planning of one position. Existing planning is set to zero, booked
        /// again from the current position, and entries left at zero are then removed. It is called
        /// after every save of a changed quantity.
        /// </summary>
        public void LagerPlanungAktualisieren(IArtikelPosition ArtPos)
        {
            BasisArtikelPosition.Lagerplanung_Nullen(ArtPos, null, 0, 0);
            ArtPos.Lagerplanung_buchen(true);
            BasisArtikelPosition.Null_Lagerplanungen_Löschen(ArtPos, null);
        }
        /// <summary>
        /// Runs the whole import and returns the summary text, which is also stored on the reader.
        /// Per group of plant and order, it loads or creates the order and imports every record's
        /// delivery dates. It then removes unaddressed or queued positions. After the loop it saves
        /// history, restores closed flags, saves every edited order, stores the transmission number
        /// and archives the file. An abort via the progress dialog only ends the loop; the later
        /// steps still run.
        /// </summary>
        public string LieferabrufImport(Form Parent)
        {
            // Declared outside the try block so the finally block can close it. It is replaced by
            // a second dialog for the save phase.
            TimeProgress Fortschritt = null;
            try
            {
                VerkaufsBeleg BelegTemp = null;

                // Only orders that entered edit mode are added, so only these are saved and
                // released at the end.
                List<VerkaufsBeleg> Belege = new List<VerkaufsBeleg>();
                List<VerkaufsBeleg> AbgeschlosseneBelege = new List<VerkaufsBeleg>();
                List<VDA4905ImportHistorie> Historie = new List<VDA4905ImportHistorie>();

                // Holds the last customer loaded or taken from an order. New addresses, history
                // entries and the summary header use it.
                Kunden Kunde = null;
                string Meldungen = "";
                string Meldungenzwischen = "";
                // Applied as the first tax key of every newly created order.
                Steuerschlüssel Steuerschlüssel = Steuerschlüssel.GetStandardSchlüsselVK(User.Current);
                // Turns true as soon as any existing position was changed, which adds a notice to
                // the summary.
                bool EinbindungAktiv = false;
                // Filled by ErzeugeOderÄnderePosition with duplicates and zero-quantity positions
                // across all groups. It is checked against each order's positions after that
                // order's records are processed.
                SortedList<int, IArtikelPosition> ZuÜberwachendeBelegPositionen = new SortedList<int, IArtikelPosition>(); // key = ID in Datenbank

                Fortschritt = new TimeProgress(true, true, false);
                Fortschritt.SetDescription(Sprachtools.Translate("Bitte warten..."));
                Fortschritt.SetDetailDescription(Sprachtools.Translate("Importiere Lieferabrufe"));
                Fortschritt.SetRange(0, vdaReader.DatenSortiertNachWerkUndAuftrag.Count);
                Fortschritt.Show();

                // Durchläuft pro Werk und Auftrag einen Beleg
                foreach (KeyValuePair<string, ListIVDA4905Ordnungssatz> SortiertDFU in vdaReader.DatenSortiertNachWerkUndAuftrag)
                {
                    try
                    {
                        // Progress errors are ignored so they cannot stop the import.
                        Fortschritt.Increment(1);
                    }
                    catch
                    {
                    }
                    if (Fortschritt.IsAborting)
                    {
                        Fortschritt.Close();
                        break;
                    }
                    // Nur Datensätze verarbeiten, die importiert werden sollen
                    if (SortiertDFU.Value.Count == 0 || SortiertDFU.Value[0].Importieren == false)
                    {
                        // Only the first record's Importieren flag decides whether the whole group
                        // is processed.
                        continue;
                    }
                    Meldungenzwischen = "";
                    try
                    {
                        // The group key from index 3 onward is the order number. It is also stored
                        // as BelegNummer2 on new orders.
                        BelegTemp = VerkaufsBeleg.LadeAuftrag(SortiertDFU.Key.Substring(3), SortiertDFU.Value.SendungKundenID);
                    }
                    catch (Exception ex)
                    {
                        // A load error skips just this group.
                        Meldungen = Meldungen + ex.Message + "\r\n";
                        continue;
                    }
                    if (BelegTemp == null)
                    {
                        try
                        {
                            // The customer is loaded when none is set or it differs from the
                            // customer of this order group.
                            if (Kunde == null || Kunde.ID != SortiertDFU.Value.SendungKundenID)
                            {
                                Kunde = new Kunden(SortiertDFU.Value.SendungKundenID);
                            }
                        }
                        catch
                        {
                            // A customer that cannot be loaded ends the loop for all remaining
                            // groups.
                            Meldungen += Sprachtools.Translate("Kunde mit ID {0} nicht gefunden. Import abgebrochen.",
                        new string[] { SortiertDFU.Value.SendungKundenID.ToString() });
                            break;
                        }
                        BelegTemp = new VerkaufsBeleg(BelegTyp.Auftrag);
                        BelegTemp.BelegNummer2 = SortiertDFU.Key.Substring(3);
                        BelegTemp.Geschäftspartner = Kunde;
                        BelegTemp.Steuerschlüssel[0] = Steuerschlüssel;
                    }
                    try
                    {
                        // A loaded order may belong to a different customer than the previous
                        // group, so Kunde is taken from the order.
                        Kunde = (Kunden)BelegTemp.Geschäftspartner; // kann sich ggf. geändert haben
                        // If the order is being edited elsewhere, an ApplicationException is
                        // thrown before Add. The order is then not saved later, and its records
                        // only receive the message.
                        BelegTemp.QueryEditmode();
                        Belege.Add(BelegTemp);
                        // Closed orders are reopened for the import and closed again just before
                        // saving.
                        if (BelegTemp.Abgeschlossen)
                        {
                            Meldungen = Meldungen + Sprachtools.Translate("Abgeschlossener Beleg {0} bearbeitet.",
                                new string[] { BelegeToolkit.BelegTypKurzzeichen(BelegTemp.BelegTyp) + BelegTemp.BelegNummer });
                            BelegTemp.Abgeschlossen = false;
                            AbgeschlosseneBelege.Add(BelegTemp);
                        }
                    }
                    catch (ApplicationException ex2)
                    {
                        // Beleg wird gerade von einem anderen Benutzer bearbeitet
                        Meldungenzwischen = ex2.Message;
                    }

                    // Markierungen aller Positionen löschen.
                    foreach (IPosition Pos in BelegTemp.Positionen)
                    {
                        // Clearing the marks is required because ErzeugeOderÄnderePosition matches
                        // only unmarked positions and marks each one it claims.
                        if ((Pos is IArtikelPosition))
                        {
                            ((IArtikelPosition)Pos).Markiert = false;
                        }
                    }
                    if (Meldungenzwischen != "")
                    { // Meldung des Beleglademechanismus in das Gesamtsystem tragen
                        Meldungen = Meldungen + Meldungenzwischen + "\r\n";
                        // Meldung an alle Datensätze anhängen.
                        foreach (IVDA4905Ordnungssatz Zeile in SortiertDFU.Value)
                        {
                            // Every record of a locked order carries the lock message instead of
                            // an import result.
                            Zeile.Meldung = Meldungenzwischen;
                        }
                    }
                    else
                    {
                        // Daten importieren
                        foreach (IVDA4905Ordnungssatz Datensatz in SortiertDFU.Value)
                        {
                            // Lieferanschrift holen
                            Lieferanschrift LA = null;
                            // The address is found by the trimmed plant code and the unloading
                            // point stored on the order's delivery addresses.
                            foreach (Lieferanschrift Laktu in BelegTemp.Lieferanschriften)
                            {
                                if (Laktu.VDAwk == Datensatz.WerkKunde.Trim() && Laktu.VDAas == Datensatz.Abladestelle)
                                {
                                    LA = Laktu;
                                    break;
                                }
                            }
                            if (LA == null)
                            {
                                AnsprechpartnerContainer container = null;
                                // A missing address is created from the reader's contact list,
                                // keyed by plant and unloading point, and saved at once.
                                if (vdaReader.AnsprechpartnerListe.TryGetValue(Datensatz.WerkAbSt, out container))
                                {
                                    // falls gefunden Lieferanschrift anlegen
                                    LA = new Lieferanschrift(BelegTemp, container.Anschrift.Clone());
                                    LA.Ansprechpartner = container.Ansprechpartner;
                                    LA.SetGeschäftspartner(Kunde, false);
                                    LA.VDAwk = Datensatz.WerkKunde.Trim();
                                    LA.VDAas = Datensatz.Abladestelle;
                                    LA.Save();
                                }
                                else
                                {
                                    string WerkAbstellIDUnbekanntmeldung = Sprachtools.Translate("Lieferadresse nicht gefunden (Code Werk: {0}, Abladestelle {1})",
                                        new string[] { Datensatz.WerkKunde, Datensatz.Abladestelle });
                                    Meldungen += WerkAbstellIDUnbekanntmeldung + "\r\n";
                                    Datensatz.Meldung = WerkAbstellIDUnbekanntmeldung;

                                    // An unknown address ends processing of this order's remaining
                                    // records, including the check for unaddressed positions.
                                    break;
                                }
                            }
                            // Nur Artikel importieren, die in der Datenbank vorhanden sind.
                            if (Datensatz.Artikel is WaWi.Artikel.Artikelstamm.Artikel ImportArtikel && ImportArtikel.ID > 0)
                            {
                                // Only articles with a database ID above zero are imported. Each
                                // delivery date yields at most one position.
                                foreach (IVDAabrufdatum Lieferung in Datensatz.Liefertermine)
                                {
                                    // Positionssuche 
                                    bool Modified = false;
                                    bool ModifiedExisting = false;
                                    WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit AlteMengeInBeleg = null;

                                    IArtikelPosition Position = ErzeugeOderÄnderePosition(BelegTemp, ImportArtikel, Lieferung, LA, ZuÜberwachendeBelegPositionen, out AlteMengeInBeleg, out Modified, out ModifiedExisting);

                                    // Any change to an existing position anywhere in the run sets
                                    // the summary notice.
                                    EinbindungAktiv = EinbindungAktiv || ModifiedExisting;
                                    // Unchanged, zero-quantity or fully matching positions skip
                                    // notes, saving, planning and history.
                                    if (Position != null && Modified)
                                    {
                                        // The notes are rebuilt from the date range, interval,
                                        // usage and date key. Enum names appear with '_' replaced
                                        // by spaces, so Gemäß_Lieferdatum shows as "Gemäß
                                        // Lieferdatum".
                                        Position.Notizen = (Lieferung.LieferVon == Lieferung.LieferBis ? "" : Sprachtools.Translate("Lieferung von {0} bis {1}",
                                            new string[] { Lieferung.LieferVon.ToShortDateString(), Lieferung.LieferBis.ToShortDateString() }));
                                        if (Datensatz.AnlieferungsIntervall != VDAanlieferungsIntervall.Gemäß_Lieferdatum)
                                        {
                                            if (Position.Notizen != "")
                                            {
                                                Position.Notizen = Position.Notizen + "; ";
                                            }
                                            Position.Notizen = Position.Notizen + Sprachtools.Translate("Lieferung") + " " + Datensatz.AnlieferungsIntervall.ToString().Replace('_', ' ');
                                        }
                                        if (Datensatz.Verwendungsschlüssel != VDAverwendungsschlüssel.Serie)
                                        {
                                            if (Position.Notizen != "")
                                            {
                                                Position.Notizen = Position.Notizen + "; ";
                                            }
                                            Position.Notizen = Position.Notizen + Sprachtools.Translate("Verwendung") + ": " + Datensatz.Verwendungsschlüssel.ToString().Replace('_', ' ');
                                        }
                                        if (Lieferung.DatumSchlüssel != VDAdatumSchlüssel.Normal)
                                        {
                                            if (Position.Notizen != "")
                                            {
                                                Position.Notizen = Position.Notizen + "; ";
                                            }
                                            Position.Notizen = Position.Notizen + Lieferung.DatumSchlüssel.ToString().Replace('_', ' ');
                                        }
                                        // Stock-kept positions without a target warehouse get the
                                        // article's default or the order's default store before
                                        // saving.
                                        if (Position.Bestandsführung && Position.ZielLager == null)
                                        {
                                            Position.ZielLager = (Position.Artikel.DefaultLager != null ? Position.Artikel.BasisArtikel.DefaultLager : Position.Beleg.DefaultLagerplatz);
                                        }
                                        // Save comes first, because the planning update and
                                        // renumbering work on the stored position.
                                        Position.Save();

                                        LagerPlanungAktualisieren(Position);
                                        // The whole order is renumbered after each changed
                                        // position.
                                        WaWi.Belege.Base.Belege.PositionenNeuNummerieren(BelegTemp, PosNummerierungsOptionen.Alle);


                                        // New positions are logged with an old quantity of 0 in
                                        // their sales unit. The flag records whether an existing
                                        // position was changed.
                                        Historie.Add(new VDA4905ImportHistorie(Kunde.ID,
                                            Position.ArtikelID,
                                            Position.ID,
                                            Lieferung.Satz.MatNr,
                                            Lieferung.Satz.AuftrNr.ToString(),
                                            (AlteMengeInBeleg == null ? (new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(0, WaWi.Artikel.Artikelstamm.Artikel.GetVKeinheit(Position.ArtikelID, Position.EinheitBezeichnung, 0))) : AlteMengeInBeleg),
                                            new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(Position.Menge, WaWi.Artikel.Artikelstamm.Artikel.GetVKeinheit(Position.ArtikelID, Position.EinheitBezeichnung, 0)),
                                            Position.FälligkeitsDatum.Date, User.Current.Datenbankverbindung.GetDateTime(), vdaReader.ÜbertragungsdatumNeu,
                                            vdaReader.ÜbertragungsnummerNeu, Lieferung.Typ == VDAabrufdatumTyp.Änderung,
                                            Lieferung.Satz.WerkKunde, Lieferung.Satz.Abladestelle));

                                    }

                                }
                            }

                            // Prüfung auf nicht angesprochene Positionen.
                            List<IArtikelPosition> ZuLöschenderAtikel = new List<IArtikelPosition>();
                            // Any position of this record's article whose due date matches none of
                            // its delivery dates counts as no longer called off. Example:
                            // positions due on three dates with only two dates in the record leave
                            // one to remove.
                            foreach (IArtikelPosition Position in BelegTemp.ArtikelPositionen)
                            {
                                bool Gefunden = false;
                                if (Datensatz.Artikel != null && Datensatz.Artikel.ID == Position.ArtikelID)
                                {
                                    // Prüfe, ob sich die Position darin befindet.
                                    foreach (IVDAabrufdatum Lieferung in Datensatz.Liefertermine)
                                    {
                                        if (Lieferung.LieferBis == Position.FälligkeitsDatum)
                                        {
                                            Gefunden = true;
                                            break;
                                        }
                                    }
                                    if (!Gefunden)
                                    {
                                        ZuLöschenderAtikel.Add(Position);
                                    }
                                }

                            }
                            foreach (IArtikelPosition Pos in ZuLöschenderAtikel)
                            {
                                // A position with an invoiced or called-off quantity is reduced to
                                // that quantity instead of being deleted.
                                if (!PosMengeGleichsetzenBeiNullung(Pos))
                                    Pos.Delete(true, false, true);
                            }
                        }
                    }
                    #region prüfung auf zum Löschen vorgemerkte Positionen
                    // Walks from the end so the unvisited indices stay valid if Delete removes
                    // entries from the list.
                    for (int A = BelegTemp.Positionen.Count - 1; A >= 0; A--)
                    {
                        if (BelegTemp.Positionen[A] is IArtikelPosition)
                        {
                            IArtikelPosition BelegArtPos = (IArtikelPosition)BelegTemp.Positionen[A];

                            if (ZuÜberwachendeBelegPositionen.ContainsKey(BelegArtPos.ID)) // zum Löschen vorgemerkte Positionen
                            {
                                if (BelegArtPos.HatFolgeposition)
                                {
                                    // Menge auf die bereits überführte Menge anpassen statt zu löschen.
                                    PosMengeGleichsetzenBeiNullung(BelegArtPos);
                                    Meldungen = Meldungen + Sprachtools.Translate("Beleg {0}: Bestand der überführten Position {1} wurde auf überführte Menge angepasst.",
                                    new string[] { BelegeToolkit.BelegTypKurzzeichen(BelegTemp.BelegTyp) + BelegTemp.BelegNummer,
                                    BelegArtPos.BelegPosition.ToString() }) + "\r\n";


                                }
                                else
                                {
                                    // All other queued positions of this order are deleted, and
                                    // their number, quantity, unit and due date are reported.
                                    BelegArtPos.Delete(true, false, true);
                                    Meldungen = Meldungen + Sprachtools.Translate("Beleg {0}: Position {1} ({2}) gelöscht.",
                                    new string[] { BelegeToolkit.BelegTypKurzzeichen(BelegTemp.BelegTyp) + BelegTemp.BelegNummer,
                                    BelegArtPos.BelegPosition.ToString() + " '" + BelegArtPos.ArtikelNummer + "'",
                                    BelegArtPos.Menge.ToString("n2") + " " + BelegArtPos.EinheitBezeichnung + (BelegArtPos.FälligkeitsDatum != null ? ", " + (BelegArtPos.FälligkeitsDatum.Date.ToShortDateString()) : "") }) + "\r\n";
                                }

                            }

                        }
                    }
                    #endregion
                }

                try
                {
                    // History for all orders is saved in one call. A failure is shown in a dialog,
                    // but orders are still saved afterwards.
                    VDA4905ImportHistorie.Save(Historie);
                }
                catch (Exception ex)
                {
                    Fortschritt.Close();
                    using (ErrorDialog d2 = new ErrorDialog(ex, WindowsControlLibrary.Globalization.Sprachtools.S_Fehler,
                                    WindowsControlLibrary.Globalization.Sprachtools.Translate("Beim Erstellen der Historie ist eine Fehler aufgetreten.")))
                    {
                        d2.ExitOnButtonClick = false;
                        d2.ShowDialog(ZephirBaseForm4.MainWindow);
                    }
                }

                Fortschritt.Close();

                Fortschritt = new TimeProgress(false, true, false);
                {
                    Fortschritt.SetDescription(Sprachtools.Translate("Bitte warten..."));
                    Fortschritt.SetDetailDescription(Sprachtools.Translate("Speichere Belege"));
                    Fortschritt.SetRange(0, Belege.Count);
                    Fortschritt.Show();
                }
                // Restored before saving, so orders reopened for the import are stored as closed
                // again.
                foreach (VerkaufsBeleg AbgeschlosseneBeleg in AbgeschlosseneBelege)
                {
                    AbgeschlosseneBeleg.Abgeschlossen = true;
                }

                foreach (VerkaufsBeleg B in Belege)
                {
                    try
                    {
                        Fortschritt.Increment(1);
                    }
                    catch
                    {
                    }

                    try
                    {
                        B.Save();
                        // Edit mode is left after a save and also after a failed save. A failure
                        // only adds a message and the next order is still saved.
                        B.LeaveEditmode();
                    }
                    catch (Exception ex)
                    {
                        try
                        {
                            B.LeaveEditmode();
                        }
                        catch
                        {
                        }
                        Meldungen = Meldungen + Sprachtools.Translate("Fehler beim Speichern von {0}",
                            new string[] { BelegeToolkit.BelegTypKurzzeichen(B.BelegTyp) + B.BelegNummer }) + " : " + ex.Message;

                    }
                }
                // The new transmission number is stored even if some orders failed to save.
                vdaReader.SpeichereDFÜnummer();

                string ausgabetext = Sprachtools.Translate("Import Lieferabrufe ");
                // The header names only the last customer processed, or none if no customer was
                // set.
                ausgabetext = ausgabetext + (Kunde != null ? Kunde.FirmBez1 + " (" + Kunde.Nummer + ")\r\n" : "");
                ausgabetext = ausgabetext + Sprachtools.Translate("Durchgeführt am {0} um {1} Uhr.",
                        new string[] { User.Current.Datenbankverbindung.GetDate().ToShortDateString(), (User.Current.Datenbankverbindung.GetDateTime().ToShortTimeString()) }) + "\r\n";
                ausgabetext = ausgabetext + Sprachtools.Translate("DFÜ-Nummer : {0}, DFÜ-Datum : {1}",
                 new string[] { vdaReader.ÜbertragungsnummerNeu.ToString(), vdaReader.ÜbertragungsdatumNeu.ToShortDateString() }) + "\r\n\r\n";
                if (EinbindungAktiv)
                {
                    ausgabetext = ausgabetext + Sprachtools.Translate("Es wurden bestehende Auftragspositionen verändert.") + "\r\n\r\n";
                }

                #region Lieferabrufdatei nach Archiv verschieben.

                // Archiving runs last, after orders and the transmission number are saved, and its
                // message joins the others.
                Meldungen += ArchiviereImportDatei();
                #endregion

                ausgabetext += Meldungen;

                // The summary is kept on the reader as well as returned.
                vdaReader.Importmeldungen = ausgabetext; // evtl. Übergabe an User Oberfläche
                return ausgabetext;
            }
            finally
            {
                // Closes whichever progress dialog is current, also when an exception leaves the
                // method.
                if (Fortschritt != null)
                {
                    Fortschritt.Close();
                }

            }
        }

        /// <summary>
        /// Returns true when the position has an invoiced or called-off quantity above zero. In
        /// that case the quantity is set to the larger of the two, and the position is saved and
        /// its planning rebuilt only if the quantity differs. Example: invoiced 40, called off 60,
        /// quantity 100 becomes 60. False means nothing was delivered, and callers then delete the
        /// position.
        /// </summary>
        private bool PosMengeGleichsetzenBeiNullung(IArtikelPosition ArtPos)
        {
            // Menge auf die bereits berechnete bzw. abgerufene Menge setzen.
            decimal WahrscheinlichVomLieferanten = (ArtPos.InRechnung > ArtPos.AbgerufeneMenge ? ArtPos.InRechnung : ArtPos.AbgerufeneMenge);
            if (WahrscheinlichVomLieferanten > 0)
            {
                if (WahrscheinlichVomLieferanten != ArtPos.Menge)
                {
                    // Stock-kept positions without a target warehouse get a default store before
                    // saving, as in the import loop.
                    if (ArtPos.ZielLager == null && ArtPos.Artikel.BasisArtikel.Bestandführung)
                    {
                        ArtPos.ZielLager = (ArtPos.Artikel.DefaultLager != null ? ArtPos.Artikel.BasisArtikel.DefaultLager : ArtPos.Beleg.DefaultLagerplatz);
                    }
                    ArtPos.Menge = WahrscheinlichVomLieferanten;
                    ArtPos.Save();
                    LagerPlanungAktualisieren(ArtPos);
                }
                return true;
            }
            return false;
        }
    }
}
