/*
 * Fills the print rows for a production order. Each static helper takes an order together with a
 * history entry or an order position, a DataRow and a set of target columns, and writes the
 * matching values into that row. Arguments that are required are checked first and raise an
 * ArgumentNullException. Optional columns passed as null are skipped, so the caller decides which
 * fields appear by which columns it passes. Many quantity and text fields are also gated by bits
 * in the order's Druckoptionen flags. GetBestellungen queries the database for a purchase or
 * customer order date, and the three Werkbereich helpers derive the work area's name, ID and
 * number from the position's work step.
 */
#region Usings

using DatabaseLibrary;
using DatabaseLibrary.Base;
using PPS.Ressourcen.Werkzeug;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;

#endregion
namespace PPS.Fertigungsaufträge
{
    /// <summary>
    /// <para>&quot;Diese Klasse ist das oberste Haltestruktur für alle Funktionen zum auslesen von Fertigungsauftragsdaten zum Verwendung für die Druckfunktionen&quot;.</para>
    /// <para>&quot;Die Methoden dieser Klasse extrahieren Daten aus der Datenbank und schreiben sie in zugehörige Spalten eine DataRow&quot;.</para>
    /// <para>&quot;Die DataRow wird an die Druckfunktion übergeben um letzten Endes für den Benutzer als Papierdruck oder PDF-Dokument bereitgestellt zu werden&quot;.</para>
    /// </summary>
    public abstract partial class FertigungsauftragDruck
    {
        #region Methode GetBdeHistoryAllgemeineDaten

        /// <summary>
        /// <para>Fügt allgemeine Daten hinzu</para>
        /// </summary>
        /// <param name="FEAuftrag">Fertigungsauftrag</param>
        /// <param name="FH">Fertigungsauftraghistorie</param>
        /// <param name="Row">Datenzeile</param>
        /// <param name="DCAuftragID">Spalte Auftrag-Id</param>
        /// <param name="DCPosition">Spalte Position</param>
        /// <param name="DCBezeichnung">Spalte Bezeichnung</param>
        /// <param name="DCEreignis">Spalte Ereignis</param>
        /// <param name="DCMitarbeiter">Spalte Mitarbeiter</param>
        /// <param name="DCMaschine">Spalte Maschine</param>
        /// <param name="DCEingeam">Spalte Eingaben-Datum</param>
        private static void GetBdeHistoryAllgemeineDaten(Fertigungsauftrag FEAuftrag, FertigungsauftragHistory FH, 
                                                         DataRow Row, DataColumn DCAuftragID, DataColumn DCPosition, 
                                                         DataColumn DCBezeichnung, DataColumn DCEreignis, DataColumn DCMitarbeiter,
                                                         DataColumn DCMaschine, DataColumn DCEingeam)
        {
            #region Fehlermeldungen

            // Four arguments are required: the order, the history entry, the row and the order-ID
            // column. Every other column is optional, and a null column leaves its cell untouched.
            if (FEAuftrag == null)
            {
                throw new ArgumentNullException("Methode GetAllgemeineBdeHistoryDaten:\n" +
                                                "Auftrag darf nicht leer sein.");
            }

            if (FH == null)
            {
                throw new ArgumentNullException("Methode GetAllgemeineBdeHistoryDaten:\n" +
                                                "Fertigunsauftraghistorie darf nicht leer sein.");
            }

            if (Row == null)
            {
                throw new ArgumentNullException("Methode GetAllgemeineBdeHistoryDaten:\n" +
                                                "Datenzeile darf nicht leer sein.");
            }

            if (DCAuftragID == null)
            {
                throw new ArgumentNullException("Methode GetAllgemeineBdeHistoryDaten:\n" +
                                                "Spalte AuftragID darf nicht leer sein.");
            }
            #endregion

            // The order ID is written unconditionally and before any optional column, so every
            // history row carries its order even when no other column is requested.
            Row[DCAuftragID] = FEAuftrag.ID;

            #region Füge Daten hinzu

            if (DCPosition != null)
            {
                Row[DCPosition] = FH.PositionsNummerText;
            }

            if (DCBezeichnung != null)
            {
                Row[DCBezeichnung] = FH.PositionsName;
            }

            if (DCEreignis != null)
            {
                // FH.Status is dereferenced without a check, so a history entry must have a status
                // whenever an event column is passed.
                Row[DCEreignis] = FH.Status.Bezeichnung;
            }

            if (DCMitarbeiter != null)
            {
                Row[DCMitarbeiter] = FH.ArbeitskraftName;
            }

            if (DCMaschine != null)
            {
                Row[DCMaschine] = FH.Maschinenbezeichung;
            }

            if (DCEingeam != null)
            {
                // Only the date part of the entry time is kept. The parameterless ToString formats
                // with the current culture, and because Date sets the time to midnight, most
                // cultures still print a 00:00:00 time part.
                Row[DCEingeam] = FH.EingetragenAm.Date.ToString();
            }
            #endregion
        }
        #endregion

        #region Methode GetBdeHistoryMengendaten
        /// <summary>
        /// <para>Fügt Mengendaten hinzu</para> 
        /// </summary>
        /// <param name="FEAuftrag">Fertigungsauftrag</param>
        /// <param name="FH">Fertigungsauftraghistorie</param>
        /// <param name="Row">Datenzeile</param>
        /// <param name="DCMengeDauer">Spalte Menge bzw. Dauer</param>
        /// <param name="DCSollmenge">Spalte Sollmenge</param>
        /// <param name="DCIstmenge">Spalte Istmenge</param>
        /// <param name="DCAusschuss">SPalte Ausschuss</param>
        /// <param name="DCNacharbeit">Spalte Nacharbeit</param>
        /// <param name="DCMehrarbeit">Spalte Mehrarbeit</param>
        /// <param name="DCDifferenz">Spalte Differenz</param>
        private static void GetBdeHistoryMengendaten(Fertigungsauftrag FEAuftrag, FertigungsauftragHistory FH, DataRow Row, DataColumn DCMengeDauer,
                                                     DataColumn DCSollmenge, DataColumn DCIstmenge, DataColumn DCAusschuss,
                                                     DataColumn DCNacharbeit, DataColumn DCMehrarbeit, DataColumn DCDifferenz)
        {
            #region Fehlermeldungen
            // As in the general-data helper, the order, the history entry and the row are
            // required. All quantity columns are optional.
            if (FEAuftrag == null)
            {
                throw new ArgumentNullException("Methode GetBdeHistoryMengendaten:\n" +
                                                "Auftrag darf nicht leer sein.");
            }

            if (FH == null)
            {
                throw new ArgumentNullException("Methode GetBdeHistoryMengendaten:\n" +
                                                "Fertigunsauftraghistorie darf nicht leer sein.");
            }

            if (Row == null)
            {
                throw new ArgumentNullException("Methode GetBdeHistoryMengendaten:\n" +
                                                "Datenzeile darf nicht leer sein.");
            }
            #endregion

            // The time check looks only at the unit category of FH.Wert, whose unit must therefore
            // be set. When that category is time, the value, the actual quantity and the target
            // quantity are each passed through InGrößereEinheit and assigned back to FH's
            // properties. The caller's history object therefore keeps the converted quantities
            // after this call.
            if (FH.Wert.AktEinheit.Kategorie.ID == EinheitKategorie.Zeit.ID)
            {
                FH.Wert = InGrößereEinheit(FH.Wert);
                FH.Istmenge = InGrößereEinheit(FH.Istmenge);
                FH.Sollmenge = InGrößereEinheit(FH.Sollmenge);
            }

            #region Füge Daten hinzu

            if (DCMengeDauer != null)
            {
                // The quantity or duration is written whenever its column is given, independent of
                // Druckoptionen. It is rounded to the decimal places configured for PPS quantity
                // figures.
                Row[DCMengeDauer] = FMath.Round(FH.Wert.Wert, AktEinrichtungen.MengenAngabenNKS_PPS);
            }
            
            // Each of the following five columns needs both a non-null column and its own bit in
            // Druckoptionen. For example, with only BDESoll set, just the target quantity is
            // written, and the actual, scrap, rework and extra-work cells stay unset. A null
            // quantity also leaves its cell unset instead of writing an empty string.
            if (DCSollmenge != null && (FEAuftrag.Druckoptionen & (int)Druckoptionen.FADruckOptionen.BDESoll) != 0)
            {
                if (FH.Sollmenge != null)
                {
                    Row[DCSollmenge] = FH.Sollmenge.ToString(format);
                }
            }

            if (DCIstmenge != null && (FEAuftrag.Druckoptionen & (int)Druckoptionen.FADruckOptionen.BDEIst) != 0)
            {
                if (FH.Istmenge != null)
                {
                    Row[DCIstmenge] = FH.Istmenge.ToString(format);
                }
            }

            if (DCAusschuss != null && (FEAuftrag.Druckoptionen & (int)Druckoptionen.FADruckOptionen.BDEAuss) != 0)
            {
                if (FH.Ausschuss != null)
                {
                    Row[DCAusschuss] = FH.Ausschuss.ToString(format);
                }
            }

            if (DCNacharbeit != null && (FEAuftrag.Druckoptionen & (int)Druckoptionen.FADruckOptionen.BDENach) != 0)
            {
                if (FH.Nacharbeit != null)
                {
                    Row[DCNacharbeit] = FH.Nacharbeit.ToString(format);
                }
            }

            if (DCMehrarbeit != null && (FEAuftrag.Druckoptionen & (int)Druckoptionen.FADruckOptionen.BDEMehr) != 0)
            {
                if (FH.Mehrarbeit != null)
                {
                    Row[DCMehrarbeit] = FH.Mehrarbeit.ToString(format);
                }
            }

            // The difference is the target quantity minus the actual quantity, after any time
            // conversion above. For example, a target of 10 and an actual of 8 in the same
            // category gives 2. This column is written as an empty string whenever either quantity
            // or its unit is missing, or when the two categories differ. That differs from the
            // columns above, which then stay unset.
            if (DCDifferenz != null && (FEAuftrag.Druckoptionen & (int)Druckoptionen.FADruckOptionen.BDEDiff) != 0)
            {
                if (FH.Istmenge != null && FH.Istmenge.AktEinheit != null && FH.Sollmenge != null && FH.Sollmenge.AktEinheit != null)
                {
                    // Here the unit categories are compared with ==, whereas the time checks
                    // compare category IDs.
                    if (FH.Istmenge.AktEinheit.Kategorie == FH.Sollmenge.AktEinheit.Kategorie)
                    {
                        WertEinheit w = FH.Sollmenge - FH.Istmenge;

                        // A difference between time quantities gets the same InGrößereEinheit
                        // treatment as the source values before it is formatted.
                        if (w.AktEinheit.Kategorie.ID == EinheitKategorie.Zeit.ID)
                        {
                            w = InGrößereEinheit(w);
                        }

                        Row[DCDifferenz] = w.ToString(format);
                    }
                    else
                    {
                        Row[DCDifferenz] = "";
                    }
                }
                else
                {
                    Row[DCDifferenz] = "";
                }
            }

            #endregion            
        }
        #endregion

        #region Methode GetBestellungen

        /// <summary>
        /// <para>Füge Lieferant-, Lieferungstermin- und Bestellnummercelangaben zur DataRow hinzu.</para> 
        /// <para>Dieser Abschnitt bezieht sich auf das Material, welches für den Fertigungsauftragposition zugeordnet ist.</para>
        /// <para>Von der Fertigungsauftragsposition komme ich an den Artikel und vom Artikel komme ich an die Bestellung.</para>
        /// <para>Hierzu wird einen Verbindung zur Datenbank hergestellt und die Informationen die gesammelt werden sind:</para>
        /// <para> ----Lieferant---- BestellBelegNummer ---- aObjektBez ----  </para>
        /// <para> ----Lieferttermin----- </para>
        /// <para> und der INNER-JOIN bezieht sich auf die BestellID der ursprünglichen Bestellung.</para>
        /// <para> Auf diese weise kann ich eine Verbindung zwischen einem bereits getätigten Bestellung und den OPÖositionen des Materials im Fertigungsauftrag herstellen. </para>
        /// <para>ARTIKEL-ID ist die VariantenID des Artikels, da identische Artikelnummer mit unterschiedliche Variante vorhanden sind. </para>
        /// </summary>
        /// <param Name="FAP">Fertigungsauftrag</param>
        /// <param Name="Row">Datenzeile</param>
        /// <param Name="DCLieferant">Spalte für Lieferant</param>
        /// <param Name="DCLiefertermin">Spalte für den Liefertermin</param>
        /// <param Name="DCBestellNummer">Spalte für die BestellBelegNummer</param>
        /// <param Name="DCIstKBeistellung">Spalte, die anzeigt, ob die Komponente in Kundenbeistellung ist.</param>
        private static void GetBestellungen(FertigungsauftragPosition FAP, DataRow Row, DataColumn DCLieferant, 
                                            DataColumn DCLiefertermin, DataColumn DCBestellNummer, DataColumn DCIstKBeistellung)
        {
            #region Fehlermeldungen
            // The position and the row are required. The three output columns and the
            // customer-supply flag column are optional.
            if (FAP == null)
            {
                throw new ArgumentNullException("Methode GetBestellungen:\n" +
                                                "Fertigunsauftragposition darf nicht leer sein.");
            }

            if (Row == null)
            {
                throw new ArgumentNullException("Methode GetBestellungen:\n" +
                                                "Datenzeile darf nicht leer sein.");
            }
            #endregion

            // Only material positions can have an order lookup. Tool, work-step and all other
            // position types return without touching the row.
            if (FAP.Typ != FAPositionsTyp.Material)
                return;

            // The lookup is always done against the absolute root order of the position's order,
            // because the document assignment used below is read from that root. Without a valid
            // root ID the method returns.
            int FID = Fertigungsauftrag.LoadAbsoluteRootID(FAP.AuftragID);
            if (!FID.IsValidID())
                return;

            // When the position's own order already is the root, that instance is reused instead
            // of constructing a new Fertigungsauftrag for the same ID.
            Fertigungsauftrag fertigungsauftrag = FAP.FEAuftrag.ID == FID ? FAP.FEAuftrag : new Fertigungsauftrag(FID);
            if (fertigungsauftrag == null)
            {
                return;
            }

            // The position's material assignment is the entry in its work step's material
            // collection whose assignment ID and work-step ID both match the position. The first
            // such entry wins, and an empty collection leaves posMZ null.
            PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.MaterialPosition posMZ = null;
            if (FAP.TechPosition.MaterialCollection.Count > 0)
            {
                foreach (PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.MaterialPosition mz in FAP.TechPosition.MaterialCollection)
                {
                    if (mz.MatZuOrdnungID == FAP.TechPosMatZuordnungID)
                    {
                        if (mz.TechPosID == FAP.TechPosID)
                        {
                            posMZ = mz;
                            break;
                        }
                    }
                }
            }

            // Nothing is written in three cases: no matching assignment exists, the root order has
            // no assigned documents, or the material is a direct article.
            if (posMZ == null)
            {
                return;
            }

            if (fertigungsauftrag.BelegZuordnungCollection.Count == 0)
            {
                return;
            }

            if (posMZ.IsDirektArtikel)
            {
                return;
            }

            // The assignment's article provides the VariantenID that both queries below use to
            // match order lines. Variants are matched because the same article number can exist as
            // several variants.
            WaWi.Artikel.Artikelstamm.Artikel material = posMZ.Artikel;
            WaWi.Artikel.Lagerverwaltung.LagerInfo inf = WaWi.Artikel.Lagerverwaltung.Lagerverwaltung.GetLagerInfo(material.ID, null);
            material.BasisArtikel.VkEinheitZuPpsEinheit(inf.Bestand - inf.Reserviert);

            // Two cases follow. Normally procured material is looked up in purchase orders.
            // Customer-supplied material takes its date from the root order's own assigned
            // document. The else-if branch is exactly the complement.
            if (!posMZ.IsKundenbeistellung)
            {
                // The query selects purchase-order documents that have a line for this article
                // variant and whose object text contains the number of the root order's first
                // assigned document. It is a substring match, so any object text containing that
                // number qualifies. The delivery date is dateFaellig2 when set and otherwise
                // dateLieferfrist. Sorting by that date with LIMIT 1 keeps the earliest, so of two
                // matching orders due on the 5th and the 12th, the one due on the 5th is printed.
                string sqlQueryBestellung = "SELECT e.BelegNummer, e.aLieferantenBez, IF(b.dateFaellig2 IS NULL,b.dateLieferfrist, b.dateFaellig2) AS Lieferfrist, e.aObjektBez FROM einkaufbeleg"
                                            + " e JOIN bestellungartikelpositionen b ON b.BestellungID=e.BelegID AND b.artikelid=" + material.VariantenID.ToString()
                                            + " WHERE e.BelegTyp = " + ((int)WindowsControlLibrary.Belege.BelegTyp.Bestellung).ToString()
                                            + " AND e.aObjektBez LIKE '%" + fertigungsauftrag.BelegZuordnungCollection[0].BelegNummer.ToString()
                                            + "%' ORDER BY Lieferfrist LIMIT 1";

                // The customer-supply flag is set to false before the query runs, so it is filled
                // even when no purchase order is found.
                if (DCIstKBeistellung != null)
                {
                    Row[DCIstKBeistellung] = false;
                }

                // Only the first result row is read, and the reader is disposed by the using
                // block. With no result, the supplier, number and date cells stay unset.
                using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(sqlQueryBestellung))
                {
                    if (dr.Read())
                    {
                        if (DCBestellNummer != null)
                        {
                            // The purchase document number is printed with the literal prefix "BE
                            // " followed by the number.
                            Row[DCBestellNummer] = "BE " + dr.GetInt32("BelegNummer").ToString();
                        }
                        if (DCLieferant != null)
                        {
                            Row[DCLieferant] = dr.GetString("aLieferantenBez");
                        }
                        if (DCLiefertermin != null)
                        {
                            // Only the date part of the chosen delivery date is kept.
                            Row[DCLiefertermin] = dr.GetDateTime("Lieferfrist").Date;
                        }

                    }
                }
            }

            else if (posMZ.IsKundenbeistellung)
            {
                // For customer-supplied material the document is matched by the root order's first
                // assigned document ID and restricted to the Auftrag document type. Only the plain
                // dateLieferfrist of this variant's line is read. The query has no ORDER BY, so if
                // several lines match, the database decides which row comes first.
                string sqlQueryKundenbestellung = "SELECT b.dateLieferfrist FROM einkaufbeleg"
                    + " e JOIN bestellungartikelpositionen b ON b.BestellungID=e.BelegID AND b.artikelid=" + material.VariantenID.ToString()
                    + " WHERE e.BelegTyp = " + ((int)WindowsControlLibrary.Belege.BelegTyp.Auftrag).ToString()
                    + " AND e.BelegID=" + fertigungsauftrag.BelegZuordnungCollection[0].BelegID.ToString();
                // The flag is set to true before the query, so it is filled even when no delivery
                // date is found. Supplier and order number are never written in this case.
                if (DCIstKBeistellung != null)
                {
                    Row[DCIstKBeistellung] = true;
                }
                // Only the first row is used, and only for the delivery date, without its time of
                // day.
                using (DatabaseLibrary.IDataReaderEx drdr = User.Current.Datenbankverbindung.getResultReaderEx(sqlQueryKundenbestellung))
                {
                    if(drdr.Read())
                    {
                        if (DCLiefertermin != null)
                        {
                            Row[DCLiefertermin] = drdr.GetDateTime("dateLieferfrist").Date;
                        }
                    }
                }
            }
        }

        #endregion

        #region Methode GetDruckWerkbereichBezeichnung

        /// <summary>
        /// <para>Gibt die Bezeichnung des Werkbereichs in einem String wieder.</para>
        /// </summary>
        /// <param name="FAP">Fertigungsauftragsposition</param>
        /// <returns>Werkbereichsbezeichnung als String</returns>
        private static string GetDruckWerkbereichBezeichnung(FertigungsauftragPosition FAP)
        {
            // FAP itself is not null-checked and must be set. This name helper tests the work
            // step's own CanEigen and CanFremd flags, whereas the ID and number helpers below test
            // the tech position's Eigenleistung and Fremdleistung flags. Own production yields the
            // work area's name, or the translated "Kein Werkbereich" if none is assigned. External
            // work yields the translated "Fremdleistung".
            if (FAP.TechPosition != null && FAP.TechPosition.Arbeitsgang != null)
            {
                PPS.Planung.Arbeitsgänge.Arbeitsgang ag = FAP.TechPosition.Arbeitsgang;
                if (ag.CanEigen)
                {
                    return ag.Werkbereich != null ? ag.Werkbereich.Bezeichnung : Sprachtools.Translate("Kein Werkbereich");
                }
                else if (ag.CanFremd)
                {
                    return Sprachtools.Translate("Fremdleistung");
                }
            }
            // Reached when there is no tech position, no work step, or neither flag is set. All of
            // these print the same translated text as a missing work area.
            return Sprachtools.Translate("Kein Werkbereich");
        }
        #endregion

        #region Methode GetDruckWerkbereichID

        /// <summary>
        /// <para>Gibt die ID des Werkbereichs in einem Integer wieder.</para>
        /// </summary>
        /// <param name="FAP">Fertigungsauftragsposition</param>
        /// <returns>ID des Werkbereich als Integer</returns>
        private static int GetDruckWerkbereichID(FertigungsauftragPosition FAP)
        {
            // The result uses three kinds of values: the work area ID for own production, 0 when
            // no work area applies, and -1 for external work. For example, an own-production step
            // in work area 7 gives 7, an external step gives -1, and a position without a work
            // step gives 0. The ID column written by GetFertigungsauftragpositionIDs relies on
            // this coding.
            if (FAP.TechPosition != null && FAP.TechPosition.Arbeitsgang != null)
            {
                if (FAP.TechPosition.CanEigenleistung)
                {
                    // The presence check is done on the Werkbereich object, but the value returned
                    // is the work step's WerkbereichID property.
                    return FAP.TechPosition.Arbeitsgang.Werkbereich != null ? FAP.TechPosition.Arbeitsgang.WerkbereichID : 0;
                }
                else if (FAP.TechPosition.CanFremdleistung)
                {
                    return -1;
                }
            }

            return 0;
        }
        #endregion

        #region Methode GetDruckWerkbereichNummer

        /// <summary>
        /// <para>Gibt die Nummerierung des Werkbereichs in einem String wieder.</para>
        /// </summary>
        /// <param name="FAP">Fertigungsauftragsposition</param>
        /// <returns>Nummerierung des Werkbereich als String</returns>
        private static string GetDruckWerkbereichNummer(FertigungsauftragPosition FAP)
        {
            // The number helper returns the work area number only for own production with an
            // assigned work area. External work, missing work steps and all other cases give an
            // empty string.
            if (FAP.TechPosition != null && FAP.TechPosition.Arbeitsgang != null)
            {
                if (FAP.TechPosition.CanEigenleistung)
                {
                    return FAP.TechPosition.Arbeitsgang.Werkbereich != null ? FAP.TechPosition.Arbeitsgang.Werkbereich.Nummer : string.Empty;
                }
                else if (FAP.TechPosition.CanFremdleistung)
                {
                    return string.Empty;
                }
            }

            return string.Empty;
        }
        #endregion
                
        #region Methode GetFertigungsauftragAllgemeineDaten
        /// <summary>
        /// <para>Fügt allgemeine Daten des Fertigungsauftrag zur Datenzeile hinzu</para>
        /// </summary>
        /// <param name="FEAuftrag">Fertigunsauftrag</param>
        /// <param name="Row">Datenzeile</param>
        /// <param name="DCAuftragID">Spalte Auftrag-Id</param>
        /// <param name="DCAuftragWerkbereichID">Spalte Werkbereichs-Id</param>
        /// <param name="DCAuftragNummer">Spalte Auftragsnummer</param>
        /// <param name="DCHauptAuftrag">Spalte Hauptauftrag-Id</param>
        /// <param name="DCUnterAufträge">Spalte Unterauftrag-Id</param>
        /// <param name="DCUser">Spalte Benutzer</param>
        /// <param name="DCMuster">Spalte Muster</param>
        private static void GetFertigungsauftragAllgemeineDaten(Fertigungsauftrag FEAuftrag, DataRow Row, DataColumn DCAuftragID, 
                                                                DataColumn DCAuftragWerkbereichID, DataColumn DCAuftragNummer, DataColumn DCHauptAuftrag,
                                                                DataColumn DCUnterAufträge, DataColumn DCUser, DataColumn DCMuster, DataColumn DCFABearbeiter,DataColumn DCLagerplatz)
        {
            #region Fehlermeldungen
            // The order, the row and the order-ID column are required. Every other column,
            // including the editor and storage-location columns, is optional.
            if (FEAuftrag == null)
            {
                throw new ArgumentNullException("Methode GetFertigungsauftragAllgemeineDaten:\n" +
                                                "Auftrag darf nicht leer sein.");
            }

            if (Row == null)
            {
                throw new ArgumentNullException("Methode GetFertigungsauftragAllgemeineDaten:\n" +
                                                "Datenzeile darf nicht leer sein.");
            }

            if (DCAuftragID == null)
            {
                throw new ArgumentNullException("Methode GetFertigungsauftragAllgemeineDaten:\n" +
                                                "Spalte AuftragID darf nicht leer sein.");
            }
            #endregion
            // This variable stays null unless GetHauptFEA fills it in the sub-order branch below.
            Fertigungsauftrag hauptFertigungsauftrag = null;
            // The order ID is written unconditionally, as in the history helper.
            Row[DCAuftragID] = FEAuftrag.ID;

            #region Lagerplatz hinzufügen

            if (DCLagerplatz != null && FEAuftrag.HauptPosition != null && FEAuftrag.HauptPosition.Lagerplatz != null)
            {
                // An order without a main position or storage location leaves this cell unset.
                Row[DCLagerplatz] = FEAuftrag.HauptPosition.Lagerplatz.FullName.ToString();
            }

            #endregion

            #region Daten der Werkbereiche hinzufügen

            // Only the raw work area ID of the order is written here. The position-level helpers
            // above use their own coding, with -1 for external work.
            if (DCAuftragWerkbereichID != null)
            {
                Row[DCAuftragWerkbereichID] = FEAuftrag.WerkbereichID;
            }
            #endregion

            #region Volle Auftragsnummer hinzufügen

            if (DCAuftragNummer != null)
            {
                Row[DCAuftragNummer] = FEAuftrag.VolleNummer;
            }
            #endregion

            #region Hauptauftragsdaten hinzufügen

            if (DCHauptAuftrag != null)
            {
                // Only orders whose type abbreviation is "UA" get a main-order reference, and
                // every other order gets an empty string. GetHauptFEA returns the main order
                // through the ref parameter, and the text is formatted as abbreviation, space and
                // number. If no main order is returned, the cell is again an empty string.
                if (FEAuftrag.Art.Kürzel != "UA")
                {
                    Row[DCHauptAuftrag] = "";
                }
                else
                {
                    FEAuftrag.GetHauptFEA(FEAuftrag, ref hauptFertigungsauftrag);
                    Row[DCHauptAuftrag] = hauptFertigungsauftrag != null ? hauptFertigungsauftrag.Art.Kürzel + " " + hauptFertigungsauftrag.AuftragNummer.ToString() : "";
                }
            }

            #endregion

            #region Unterauftragsdaten hinzufügen

            if (DCUnterAufträge != null)
            {
                string unterAufträge = string.Empty;

                // Sub-orders are joined as "abbreviation number, " each. Removing from the last
                // comma onward then strips the trailing separator and its space. For example, two
                // sub-orders give "UA 5, UA 6, " and then "UA 5, UA 6". With no sub-orders the
                // cell gets an empty string.
                foreach (Fertigungsauftrag fea in FEAuftrag.UnterAufträge)
                {
                    unterAufträge = unterAufträge + fea.Art.Kürzel + " " + fea.AuftragNummer.ToString() + ", ";
                }
                if (!string.IsNullOrEmpty(unterAufträge))
                {
                    unterAufträge = unterAufträge.Remove(unterAufträge.LastIndexOf(','));
                }
                Row[DCUnterAufträge] = unterAufträge;
            }
            #endregion

            #region Benutzernamen hinzufügen

            if (DCUser != null)
            {
                // This is the current user at print time. The order's own editor goes into the
                // separate DCFABearbeiter column below.
                Row[DCUser] = User.Current.VollName;
            }
            #endregion

            #region Mustervermerk hinzufügen

            if (DCMuster != null)
            {
                // The sample marker is written as the order's IstMuster value, without any text
                // conversion.
                Row[DCMuster] = FEAuftrag.IstMuster;
            }
            #endregion

            #region Bearbeiter hinzufügen

            if (DCFABearbeiter != null)
            {
                Row[DCFABearbeiter] = FEAuftrag.Bearbeiter;
            }
            #endregion
        }
        #endregion

        #region Methode GetFertigungsauftragBarcodeDaten
        /// <summary>
        /// <para>Fügt Barcodedaten hinzu</para> 
        /// </summary>
        /// <param name="FEAuftrag">Fertigungsauftrag</param>
        /// <param name="Row">Datenzeile</param>
        /// <param name="DCBarcodeFaAuftrag">Spalte FA-Auftrag-Barcode</param>
        /// <param name="DCAuftragBarcode">Spalte Auftrag-Barcode</param>
        /// <param name="DCBarcodeTechnologie">Spalte Technologie-Barcode</param>
        private static void GetFertigungsauftragBarcodeDaten(Fertigungsauftrag FEAuftrag, DataRow Row, DataColumn DCBarcodeFaAuftrag,
                                                             DataColumn DCAuftragBarcode, DataColumn DCBarcodeTechnologie)
        {
            #region Fehlermeldungen
            // Besides the order and the row, the order's technology is required here, even when
            // the technology barcode column is not passed.
            if (FEAuftrag == null)
            {
                throw new ArgumentNullException("Methode GetFertigungsauftragBarcodeDaten:\n" +
                                                "Auftrag darf nicht leer sein.");
            }

            if (Row == null)
            {
                throw new ArgumentNullException("Methode GetFertigungsauftragBarcodeDaten:\n" +
                                                "Datenzeile darf nicht leer sein.");
            }

            PPS.Planung.Technologien.Technologie t = FEAuftrag.Technologie;
            if (t == null)
            {
                throw new ArgumentNullException("Methode GetFertigungsauftragBarcodeDaten:\n" +
                                                "Technologie darf nicht leer sein.");
            }
            #endregion

            #region Füge Daten hinzu

            if (DCBarcodeFaAuftrag != null)
            {
                // The production-order barcode column holds the bare order ID.
                Row[DCBarcodeFaAuftrag] = FEAuftrag.ID;
            }

            if (DCAuftragBarcode != null)
            {
                // The order barcode is the enum member's name followed directly by the order ID.
                // For example, order ID 42 gives "PPS_FEAuftragLohn42".
                Row[DCAuftragBarcode] = BarcodeEnum.PPS_FEAuftragLohn.ToString() + FEAuftrag.ID.ToString();
            }

            if (DCBarcodeTechnologie != null)
            {
                Row[DCBarcodeTechnologie] = t.ID;
            }
            #endregion
        }
        #endregion

        #region Methode: GetFertigungsauftragKurzUndLangtexte
        /// <summary>
        /// <para>Fügt Kurz- und Langtext hinzu</para> 
        /// </summary>
        /// <param name="FEAuftrag">Fertigungsauftrag</param>
        /// <param name="Row">Datenzeile</param>
        /// <param name="DCFertigungsauftragLangtext">Spalte Fertigungsauftraglangtext</param>
        /// <param name="DCTechnologieLangtext">Spalte Technologielangtext</param>
        /// <param name="DCTechnologieBemerkung">Spalte Technologiebemerkung</param>
        private static void GetFertigungsauftragKurzUndLangtexte(Fertigungsauftrag FEAuftrag, DataRow Row, DataColumn DCFertigungsauftragLangtext,
                                                                 DataColumn DCTechnologieLangtext, DataColumn DCTechnologieBemerkung)
        {
            #region Fehlermeldungen
            // The order and the row are required. The technology is checked per column below
            // rather than up front.
            if (FEAuftrag == null)
            {
                throw new ArgumentNullException("Methode GetFertigungsauftragKurzUndLangtexte:\n" +
                                                "Auftrag darf nicht leer sein.");
            }

            if (Row == null)
            {
                throw new ArgumentNullException("Methode GetFertigungsauftragKurzUndLangtexte:\n" +
                                                "Datenzeile darf nicht leer sein.");
            }
            #endregion

            #region Füge Daten hinzu

            // Each text needs its column, its Druckoptionen bit and a non-empty text collection.
            // The text is picked by the current user's base language ID. The mapping is:
            // FALangtext gates the order's long text, Bemerkungen gates the technology's long
            // description, and TechKurztext gates the technology's short description.
            if (DCFertigungsauftragLangtext != null && (FEAuftrag.Druckoptionen & (int)Druckoptionen.FADruckOptionen.FALangtext) != 0)
            {
                if (FEAuftrag.LangText != null && FEAuftrag.LangText.Texte.Count > 0)
                {
                    Row[DCFertigungsauftragLangtext] = FEAuftrag.LangText[User.Current.Sprache.BasisSprachID].ToString();
                }
            }
            
            if (DCTechnologieLangtext != null && (FEAuftrag.Druckoptionen & (int)Druckoptionen.FADruckOptionen.Bemerkungen) != 0)
            {
                if (FEAuftrag.Technologie != null && FEAuftrag.Technologie.LangBeschreibung != null && FEAuftrag.Technologie.LangBeschreibung.Texte.Count > 0)
                {
                    Row[DCTechnologieLangtext] = FEAuftrag.Technologie.LangBeschreibung[User.Current.Sprache.BasisSprachID].ToString();
                }
            }
            
            if (DCTechnologieBemerkung != null && (FEAuftrag.Druckoptionen & (int)Druckoptionen.FADruckOptionen.TechKurztext) != 0)
            {
                if (FEAuftrag.Technologie != null && FEAuftrag.Technologie.KurzBeschreibung != null && FEAuftrag.Technologie.KurzBeschreibung.Texte.Count > 0)
                {
                    Row[DCTechnologieBemerkung] = FEAuftrag.Technologie.KurzBeschreibung[User.Current.Sprache.BasisSprachID].ToString();
                }
            }
            #endregion
        }
        #endregion

        #region Methode: GetFertigungsauftragMengenDaten
        /// <summary>
        /// <para>Fügt Mengendaten hinzu</para> 
        /// </summary>
        /// <param name="FEAuftrag">Fertigungsauftrag</param>
        /// <param name="Row">Datenzeile</param>
        /// <param name="DCAuftragSollmenge">Spalte Auftrag-Sollmenge</param>
        /// <param name="DCAuftragSollmengeWE">Spalte Sollmenge WE</param>
        /// <param name="DCAuftragZusatzmenge">Spalte Auftrag-Zusatzmenge</param>
        /// <param name="DCAuftragZusatzmengeWE">Spalte Zusatzmenge WE</param>
        /// <param name="DCIstmenge">Spalte Istmenge</param>
        /// <param name="DCEingelagert">Spalte Eingelagert</param>
        private static void GetFertigungsauftragMengenDaten(Fertigungsauftrag FEAuftrag, DataRow Row, DataColumn DCAuftragSollmenge, DataColumn DCAuftragSollmengeWE,
                                                            DataColumn DCAuftragZusatzmenge, DataColumn DCAuftragZusatzmengeWE, DataColumn DCIstmenge, DataColumn DCEingelagert)
        {
            #region Fehlermeldungen
            // The order and the row are required. The quantity objects themselves are used without
            // checks.
            if (FEAuftrag == null)
            {
                throw new ArgumentNullException("Methode GetFertigungsauftragMengenDaten:\n" +
                                                "Auftrag darf nicht leer sein.");
            }

            if (Row == null)
            {
                throw new ArgumentNullException("Methode GetFertigungsauftragMengenDaten:\n" +
                                                "Datenzeile darf nicht leer sein.");
            }
            #endregion

            #region Liefermengen hinzufügen

            // The target and additional quantities ignore Druckoptionen. The value, rounded to the
            // PPS quantity decimal places, and the unit text go into separate columns. Sollmenge
            // and Zusatzmenge, and their units, must be set whenever their columns are passed.
            if (DCAuftragSollmenge != null)
            {
                Row[DCAuftragSollmenge] = FMath.Round(FEAuftrag.Sollmenge.Wert, AktEinrichtungen.MengenAngabenNKS_PPS);
            }

            if (DCAuftragSollmengeWE != null)
            {
                Row[DCAuftragSollmengeWE] = FEAuftrag.Sollmenge.AktEinheit.ToString();
            }

            if (DCAuftragZusatzmenge != null)
            {
                Row[DCAuftragZusatzmenge] = FMath.Round(FEAuftrag.Zusatzmenge.Wert, AktEinrichtungen.MengenAngabenNKS_PPS);
            }

            if (DCAuftragZusatzmengeWE != null)
            {
                Row[DCAuftragZusatzmengeWE] = FEAuftrag.Zusatzmenge.AktEinheit.ToString();
            }
            #endregion

            #region Eingelagertemengen hinzufügen

            // The single Eingelagert bit gates both the main position's actual quantity and its
            // stored quantity. Without the bit, or without a main position, both cells stay unset.
            if ((FEAuftrag.Druckoptionen & (int)Druckoptionen.FADruckOptionen.Eingelagert) != 0)
            {
                if (FEAuftrag.HauptPosition != null)
                {
                    if (DCIstmenge != null)
                    {
                        if (FEAuftrag.HauptPosition.IstMenge != null)
                        {
                            Row[DCIstmenge] = FEAuftrag.HauptPosition.IstMenge.ToString(format);
                        }
                    }

                    if (DCEingelagert != null)
                    {
                        if (FEAuftrag.HauptPosition.Eingelagert != null)
                        {
                            Row[DCEingelagert] = FEAuftrag.HauptPosition.Eingelagert.ToString(format);
                        }
                    }
                }
            }
            #endregion
        }
        #endregion

        #region Methode GetFertigungsauftragNummernUndBezeichnungen
        /// <summary>
        /// <para>Fügt Daten zu Nummer und Bezeichung hinzu</para> 
        /// </summary>
        /// <param name="FEAuftrag">Fertigungsauftrag</param>
        /// <param name="Row">Datenzeile</param>
        /// <param name="DCTechNummer">Spalte Technologienummer</param>
        /// <param name="DCTechBezeichnung"> Spalte Technologiebezeichnung</param>
        /// <param name="DCZeichnungsnummer">Spalte Zeichnungsnummer</param>
        /// <param name="DCVersion">Spalte Zeichnungsversion</param>
        /// <param name="DCVersionVom">Spalte Zeichnungsdatum bzw. ab wann die Zeichnung bearbeitet wurde</param>
        /// <param name="DCZeichnungsnummerVersion">Spalte Version vom Artikel</param>
        /// <param name="DCZeichnungsnummerVom">Spalte Datum vom Artikel, wann die letzte Korrektur vorgenommen wurde</param>
        /// <param name="DCArtNummer">Spalte Artikelnummer</param>
        /// <param name="DCArtNummer2">Spalte Artikelnummerzusatz</param>
        /// <param name="DCArtBez1">Spalte Artikelbezeichung</param>
        /// <param name="DCArtBez2">Spalte Artikelbeschreibung</param>
        private static void GetFertigungsauftragNummernUndBezeichnungen(Fertigungsauftrag FEAuftrag, DataRow Row, DataColumn DCTechNummer,
                                                                        DataColumn DCTechBezeichnung, DataColumn DCZeichnungsnummer, 
                                                                        DataColumn DCVersion, DataColumn DCVersionVom,
                                                                        DataColumn DCZeichnungsnummerVersion,
                                                                        DataColumn DCZeichnungsnummerVom,
                                                                        DataColumn DCArtNummer, DataColumn DCArtNummer2, 
                                                                        DataColumn DCArtBez1,  DataColumn DCArtBez2)
        {
            #region Fehlermeldungen
            // Besides the order and the row, the order's technology is required here, because the
            // technology number and name come from it.
            if (FEAuftrag == null)
            {
                throw new ArgumentNullException("Methode GetFertigungsauftragNummernUndBezeichnungen:\n" +
                                                "Auftrag darf nicht leer sein.");
            }

            if (Row == null)
            {
                throw new ArgumentNullException("Methode GetFertigungsauftragNummernUndBezeichnungen:\n" +
                                                "Datenzeile darf nicht leer sein.");
            }

            PPS.Planung.Technologien.Technologie t = FEAuftrag.Technologie;
            if (t == null)
            {
                throw new ArgumentNullException("Methode GetFertigungsauftragNummernUndBezeichnungen:\n" +
                                                "Technologie darf nicht leer sein.");
            }
            #endregion

            #region Füge Daten hinzu

            if (DCTechNummer != null)
            {
                Row[DCTechNummer] = t.TechnologieNummer;
            }

            if (DCTechBezeichnung != null)
            {
                Row[DCTechBezeichnung] = t.Bezeichnung;
            }

            if (DCZeichnungsnummer != null)
            {
                Row[DCZeichnungsnummer] = FEAuftrag.ZeichnungsNummer;
            }

            if (DCVersion != null)
            {
                Row[DCVersion] = FEAuftrag.Version;
            }

            if (DCVersionVom != null)
            {
                if (FEAuftrag.VersionVon != null)
                {
                    // The version date is written without its time of day.
                    Row[DCVersionVom] = FEAuftrag.VersionVon.Date;
                }
            }

            // The drawing-version columns and the article columns need the technology's base
            // article. The article number, its suffix and both descriptions come from the base
            // article's default variant. If either object is missing, those cells stay unset.
            if (t.BasisArtikel != null)
            {
                if (DCZeichnungsnummerVersion != null)
                {
                    if (t.BasisArtikel.Version != null)
                    {
                        Row[DCZeichnungsnummerVersion] = t.BasisArtikel.Version;
                    }
                }

                if (DCZeichnungsnummerVom != null)
                {
                    if (t.BasisArtikel.VersionVon != null)
                    {
                        Row[DCZeichnungsnummerVom] = t.BasisArtikel.VersionVon.Date;
                    }
                }

                if (t.BasisArtikel.DefaultVariante != null)
                {
                    if (DCArtNummer != null)
                    {
                        Row[DCArtNummer] = t.BasisArtikel.DefaultVariante.Artikelnummer;
                    }

                    if (DCArtNummer2 != null)
                    {
                        Row[DCArtNummer2] = t.BasisArtikel.DefaultVariante.Artikelnummer2;
                    }

                    if (DCArtBez1 != null)
                    {
                        Row[DCArtBez1] = t.BasisArtikel.DefaultVariante.Bezeichnung;
                    }

                    if (DCArtBez2 != null)
                    {
                        Row[DCArtBez2] = t.BasisArtikel.DefaultVariante.Beschreibung;
                    }
                }
            }
            #endregion
        }
        #endregion
           
        #region Methode GetFertigungsauftragpositionIDs
        /// <summary>
        /// <para>Fügt Daten zu IDs hinzu </para>
        /// </summary>
        /// <param name="FEAuftrag">Fertigungsauftrag</param>
        /// <param name="FAP">Fertigungsauftragposition</param>
        /// <param name="Row">Datenzeile</param>
        /// <param name="DCMatID">Spalte Material-Id</param>
        /// <param name="DCFertigungsauftragspositionID"> Spalte Fertigungsauftragspositions-Id</param>
        /// <param name="DCAuftragID">Spalten Auftrag-Id</param>
        /// <param name="DCArbeitsgangID">Spalte Arbeitsgangs-ID</param>
        /// <param name="DCWerkbereichID">Spalte Werkbereich-Id</param>
        private static void GetFertigungsauftragpositionIDs(Fertigungsauftrag FEAuftrag, FertigungsauftragPosition FAP, DataRow Row,
                                                            DataColumn DCMatID, DataColumn DCFertigungsauftragspositionID, DataColumn DCAuftragID,
                                                            DataColumn DCArbeitsgangID, DataColumn DCWerkbereichID)
        {
            #region Fehlermeldungen
            // The order, the position and the row are required. Every ID column is optional.
            if (FEAuftrag == null)
            {
                throw new ArgumentNullException("Methode GetFertigungsauftragpositionIDs:\n" +
                                                "Auftrag darf nicht leer sein.");
            }

            if (FAP == null)
            {
                throw new ArgumentNullException("Methode GetFertigungsauftragpositionIDs:\n" +
                                                "Fertigunsauftragposition darf nicht leer sein.");
            }

            if (Row == null)
            {
                throw new ArgumentNullException("Methode GetFertigungsauftragpositionIDs:\n" +
                                                "Datenzeile darf nicht leer sein.");
            }
            #endregion

            #region Füge Daten hinzu

            if (DCMatID != null)
            {
                // The material ID column holds the position's component ID, whatever the position
                // type.
                Row[DCMatID] = FAP.KomponentenID;
            }

            if (DCFertigungsauftragspositionID != null)
            {
                Row[DCFertigungsauftragspositionID] = FAP.ID;
            }

            if (DCAuftragID != null)
            {
                Row[DCAuftragID] = FEAuftrag.ID;
            }

            if (DCArbeitsgangID != null)
            {
                // FAP.TechPosition is dereferenced without a check, so the work-step ID column
                // needs a position with a tech position. GetDruckWerkbereichID, by contrast,
                // tolerates a missing tech position.
                Row[DCArbeitsgangID] = FAP.TechPosition.ID;
            }

            if (DCWerkbereichID != null)
            {
                // The work area column uses the coded ID from GetDruckWerkbereichID: -1 for
                // external work and 0 for no work area.
                Row[DCWerkbereichID] = GetDruckWerkbereichID(FAP);
            }
            #endregion
        }
        #endregion

        #region Methode GetFertigungsauftragpositionLagerDaten
        /// <summary>
        /// <para>Diese Funktion extrahiert Daten über das, dem Fertigungsauftrag zugeordneten, Objekts und schreibt diese in eine Datenzeile.</para>
        /// <para>- Wenn der Typ ein Werkzeug mit gültiger Komponenten-ID ist,</para>
        /// <para>generiere ich einen neuen Werkzeug und verwende es für den Extraktion von Lagernummer und Lagerbezeichung.</para>
        /// </summary>
        /// <param name="FAP">Fertigungsauftragsposition</param>
        /// <param name="Row">DataRow, die der FertigungsauftragPosition zugeordnet ist.</param>
        /// <param name="DCLagerplatzNummer">Spalte von der Datenzeile für Lagenummer</param>
        /// <param name="DCLagerplatzBezeichnung">Spalte von der Datenzeile für Lagerbezeichnung</param>
        private static void GetFertigungsauftragpositionLagerDaten(FertigungsauftragPosition FAP, DataRow Row, DataColumn DCLagerplatzNummer, DataColumn DCLagerplatzBezeichnung)
        {

            #region Fehlermeldungen
            // The position and the row are required. Both storage columns are optional.
            if (FAP == null)
            {
                throw new ArgumentNullException("Methode GetFertigungsauftragpositionLagerDaten:\n" +
                                                "Fertigunsauftragposition darf nicht leer sein.");
            }

            if (Row == null)
            {
                throw new ArgumentNullException("Methode GetFertigungsauftragpositionLagerDaten:\n" +
                                                "Datenzeile darf nicht leer sein.");
            }
            #endregion
            string lagernummer = string.Empty;
            string lagerbezeichung = string.Empty;
            #region Daten über Lagerplatz hinzufügen:

            // Only tool positions with a positive component ID load a Werkzeug to read its storage
            // number and name. Every other position leaves both strings empty.
            if (FAP.Typ == FAPositionsTyp.Werkzeuge)
            {
                if (FAP.KomponentenID > 0)
                {
                    Werkzeug wz = new Werkzeug(FAP.KomponentenID);
                    lagernummer = wz.Lagernummer;
                    lagerbezeichung = wz.Lagerbezeichnung;
                }
            }

            if (DCLagerplatzNummer != null)
            {
                // Empty values are never written, so the storage cells keep whatever the row
                // already held instead of being overwritten with an empty string.
                if (!string.IsNullOrEmpty(lagernummer))
                {
                    Row[DCLagerplatzNummer] = lagernummer;
                }
            }

            if (DCLagerplatzBezeichnung != null)
            {
                if (!string.IsNullOrEmpty(lagerbezeichung))
                {
                    Row[DCLagerplatzBezeichnung] = lagerbezeichung;
                }
            }

            #endregion
        }
        #endregion
    }
}
