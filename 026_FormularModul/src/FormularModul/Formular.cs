#region Using directives

using System.Windows.Forms;

#endregion Using directives

namespace FormularModul
{
    /// <summary>
    /// Holds only the screen and sub-screen code enumerations; the constructor does nothing.
    /// </summary>
    public class Formular
    {
        public Formular()
        {
        }

        #region Enumerations

        /// <summary>
        /// Values 1 to 12 follow on from m1 = 1; the explicit values leave gaps, so 26
        /// to 999 are not members (Ausleihbescheinigung takes 13, Belege 14, EinsatzplandruckMaske 15, RechnungForm 16, FormularMaske 17;
        /// the own values 19 to 25 stay below 128, the largest Maske the form ID holds: Tools.EncodeID).
        /// </summary>
        public enum Maske
        {
            m1 = 1,
            m2,
            m3,
            m4,
            m5,
            m6,
            m7,
            m8,
            m9,
            m10,
            m11,
            m12,
            m18 = 18,
            Ausleihbescheinigung = 13,
            EinsatzplandruckMaske = 15,
            /// <summary>Technologie und Kalkulation (PPS; die Kalkulationsmaske archiviert ihren Druck unter Maske 1)</summary>
            TechnologieStammdatenMaske = m1,
            /// <summary>Protokoll des Zahlungsverkehrs (ZahlungVerbuchenFormular): Modul 11, Maske 1, Untermaske 1 wie der Protokolldruck des älteren ZahlungsverkehrFormular</summary>
            AnsprechpartnerFormular = m1,
            m1000 = 1000,
            m1001 = 1001,
            /// <summary>Geschäftspartnerdruck des Marketings (eigener Wert, keine Quelle)</summary>
            Geschäftspartner = 19,
            /// <summary>Aktionsadressen der Marketingwerkzeuge (eigener Wert, keine Quelle)</summary>
            Aktionsadressen_für_Marketingtools = 20,
            /// <summary>Druck der Stückliste (WaWi-Stücklistenformular; eigener Wert, keine Quelle)</summary>
            StücklistenMaske = 22,
            /// <summary>Laufkarten der Ressourcen (PPS, RessourcenLoad; eigener Wert, keine Quelle)</summary>
            ZEITLABEL = 21,
            /// <summary>Kapazitätsübersicht der Ressourcen (PPS, Kapazitätsdataset; eigener Wert, keine Quelle)</summary>
            KapazitätsÜbersicht = 23,
            // ohne Quelle: die Belegliste des WaWi (Belegdruck.BeleglisteDrucken)
            Belege = 14,
            // ohne Quelle: der Belegdruck des WaWi (Belegdruck.Drucken)
            RechnungForm = 16,
            // ohne Quelle (nächster freier Wert): die Formulare der elektronischen Rechnung (WaWi-Einrichtung)
            FormularMaske = 17,
            /// <summary>Druck der Verträge (Einkauf/Verkauf, VerträgeDruck; eigener Wert, keine Quelle)</summary>
            Ansprechpartner = 32,
            // ohne Quelle: die Drucke der Fertigungsaufträge (FertigungsauftragDruck) und ihre Liste (FertigungsauftragSuchPanel)
            Produktionssteuerung = 24,
            Fertigungsauftrag = 25,
            // ohne Quelle: die Hauptmaske der Fertigungsauftragsdrucke (FertigungsauftragDruckTischDrucker), wie Produktionssteuerung
            PPS_HauptMaske = Produktionssteuerung,
            /// <summary>Druck der Gebinde (GebindeEditDialog; eigener Wert, keine Quelle)</summary>
            Gebinde = 40,
            /// <summary>Druck der Artikel-/Stücklistenauskunft (HistorieFormular; eigener Wert, keine Quelle)</summary>
            LagerbewegungMaske = 34,
            /// <summary>Druck der Stücklistenauskunft (StücklistenHistorieFormular; eigener Wert, keine Quelle)</summary>
            Auswertungen = 35,
            /// <summary>Etikett und Produktbogen der Serien-/Chargensuche (Printobjekt; eigener Wert, keine Quelle)</summary>
            SerielleArtikelsuche = 36,
            /// <summary>Drucke der Zeitwirtschaft (ArbeitszeitFormular): die ältere Kopie druckt sie alle unter Modul 12, Maske 1</summary>
            Personal = m1,
            Mitarbeiter = m1,
            ARBEITSZEITERFASSUNG = m1,
            /// <summary>Arbeitsplanungszeiten aller Mitarbeiter und Krankentage der Zeitwirtschaft (eigene Werte 0x78/0x79, keine Quelle; die Maske hat 7 Bits)</summary>
            PersonalModul = 0x78,
            fmLeer = 0x79,
            // ohne Quelle (eigener Wert; die Maske hat 7 Bits): die Offene-Posten-Listen der Auswertungen (OffenePostenListenFormularA)
            OPListen = 0x7A,
            /// <summary>Druck der Bedarfsliste (BedarfsFormular; eigener Wert, keine Quelle)</summary>
            Einkaufsliste = 0x7B,
            /// <summary>Drucke der Anlagenbuchhaltung (Anlagegut, Liste, Abschreibungsplan, Anlagespiegel, Zugänge, Verschrottung; eigene Werte, keine Quelle; die Maske hat 7 Bits)</summary>
            Anlagenbuchhaltung = 0x7D,
            ANLAGENBUCHHALTUNG = Anlagenbuchhaltung,
            /// <summary>Bilanz und GuV der Auswertungen (Modul 10, Maske 1 wie im älteren BilanzStartFormular); die kolumbianische Bilanz/Finanzlage
            /// und GuV unter den in Modul 10 freien Masken 2 und 3, die Kapitalflussrechnung unter dem eigenen Wert 0x7C (keine Quelle)</summary>
            Auswertung = m1,
            Bilanz_Kolumbien = m2,
            GuV_Auswertungspunkte_Kolumbien = m3,
            Kapitalflussrechnung = 0x7C,
            Anlagenspiegel = 0x7E,
            AfaÜbersicht = 0x7F
        }

        /// <summary>
        /// Numbering starts at 0 and runs without gaps to s42; s48/s49 and s59/s60 are set
        /// explicitly, so 53 to 58 are not members (Master takes 43, Listen 44, Einsatzplandruck 45, Formular2 46,
        /// the WaWi document print 47, 50, 51, Rechnungskopie 52).
        /// </summary>
        public enum SubMaske
        {
            s0,
            s1,
            s2,
            s3,
            s4,
            s5,
            s6,
            s7,
            s8,
            s9,
            s10,
            s11,
            s12,
            s13,
            s14,
            s15,
            s16,
            s17,
            s18,
            s19,
            s20,
            s21,
            s22,
            s23,
            s24,
            s25,
            s26,
            s27,
            s28,
            s29,
            s30,
            s31,
            s32,
            s33,
            s34,
            s35,
            s36,
            s37,
            s38,
            s39,
            s40,
            s41,
            s42,
            /// <summary>Druck der Kalkulation (PPS; die Kalkulationsmaske archiviert ihn unter Untermaske 2)</summary>
            PPS_KalkDruck = s2,
            /// <summary>Druck der Technologie (PPS; eigener Wert vor dem der Kalkulation, keine Quelle)</summary>
            PPS_TechDruck = s1,
            /// <summary>Protokoll des Zahlungsverkehrs (ZahlungVerbuchenFormular), Untermaske 1 wie im älteren ZahlungsverkehrFormular</summary>
            Detail = s1,
            /// <summary>Die erste Untermaske, wo eine Maske nur eine hat (Stücklistendruck)</summary>
            DefaultSubMaske = s0,
            s48 = 48,
            s49,
            s59 = 59,
            s60,
            /// <summary>Übersicht des Geschäftspartnerdrucks (eigener Wert, keine Quelle)</summary>
            Geschäftspartner_Übersicht,
            /// <summary>Liste der Aktionsadressen (eigener Wert, keine Quelle)</summary>
            Aktionsadressen,
            // ohne Quelle: die Belegliste des WaWi (Belegdruck.BeleglisteDrucken)
            Listen = 44,
            Master = 43,
            Einsatzplandruck = 45,
            Formular2 = 46,
            // ohne Quelle: Beleg, Kassenbon und Aufkleber des WaWi-Belegdrucks (Belegdruck.Drucken)
            WaWi_XRDruckBeleg = 47,
            WaWi_XRDruckKassenbeleg = 50,
            WaWi_XRDruckAufkleber = 51,
            // ohne Quelle (nächster freier Wert): die Rechnungskopie der elektronischen Rechnung (WaWi-Einrichtung)
            Rechnungskopie = 52,
            // ohne Quelle (eigener Wert): alle Formulare einer Maske der Benutzerlisten, die der Berichtsgenerator anbietet
            generell = 56,
            /// <summary>Die Untermaske des Vertragsdrucks (VerträgeDruck; eigener Wert, keine Quelle)</summary>
            Allg = 57,
            /// <summary>Die Standard-Untermaske (Gebindedruck, Bilanz, GuV, Kapitalflussrechnung), wie DefaultSubMaske</summary>
            Normal = s0,
            /// <summary>Druck der Artikel-/Stücklistenauskunft (HistorieFormular, StücklistenHistorieFormular; eigener Wert, keine Quelle)</summary>
            Historie = 58,
            /// <summary>Die Artikelauskunft druckt in dieselbe Untermaske wie die Stücklistenauskunft</summary>
            Vorschau = Historie,
            /// <summary>Liste der Fertigungsaufträge (Suchpanel): die Listen-Untermaske</summary>
            Liste = Listen,
            /// <summary>BDE-Erfassungsbogen der Arbeitsgänge (Produktionssteuerung; eigener Wert, keine Quelle)</summary>
            AG_BDEErfassung = 53,
            /// <summary>Lohnkalkulation (Produktionssteuerung; eigener Wert, keine Quelle)</summary>
            LohnKalkulation = 63,
            /// <summary>Drucke der Zeitwirtschaft unter Maske 1 (Personal/Mitarbeiter/ARBEITSZEITERFASSUNG): Untermasken 1 bis 12 wie in der älteren Kopie (PreviewForm(user, 12, 1, n))</summary>
            PersonalAnwesenheitswerte = s1,
            PersonalUrlaub = s2,
            PersonalFehlzeitliste = s3,
            PersonalZeitkonto = s4,
            PersonalLeiharbeiteranwesenheiten = s5,
            PersonalLeiharbeiterZeitkonto = s6,
            GesamtArbeitszeiterfassungUrlaub = s7,
            GesamtArbeitszeiterfassungAnwesenheit = s8,
            GesamtZeitKontoMonat = s9,
            ARBEITSZEITERFASSUNG_ANWESENHEITEN_GESAMT = s10,
            ARBEITSZEITERFASSUNG_ZEITKONTO_GESAMT = s11,
            BerufsgenossenschaftsListe = s12,
            /// <summary>Jahreszeitkonto aller Mitarbeiter (die ältere Kopie kennt es nicht; eigener Wert, keine Quelle)</summary>
            GesamtZeitKontoJahr = s13,
            /// <summary>Einzige Untermaske der eigenen Masken PersonalModul und fmLeer (eigener Wert)</summary>
            Personal_Arbeitsplanung_Zeiten = s1,
            ssDlg_Preview_Krankentage = s1,
            /// <summary>Offene-Posten-Liste, Fälligkeitsliste eines Kontos / aller Konten unter der eigenen Maske OPListen (Auswertungen; eigene Werte, keine Quelle)</summary>
            OPListe = s1, Fälligkeitsliste = s2, Fälligkeitslistegesamt = s3,
            /// <summary>Einkaufsliste der Bedarfsliste unter der eigenen Maske Einkaufsliste (BedarfsFormular; eigener Wert, keine Quelle)</summary>
            BedarfEinkaufsliste = s1,
            /// <summary>Etikett und Produktbogen unter der eigenen Maske SerielleArtikelsuche (Printobjekt; eigene Werte, keine Quelle)</summary>
            Serial_Print = s1, Serial_Produktbogen = s2,
            /// <summary>Untermasken der Anlagenbuchhaltung unter ihren eigenen Masken (eigene Werte, keine Quelle; die Untermaske hat 6 Bits)</summary>
            Abschreibungsplan_Monatlich = s1,
            Abschreibungsplan_Jhrlich = s2,
            AnlagenSpiegel = s3,
            ANLAGENBUCHHALTUNG_LISTE = s4,
            ANLAGENBUCHHALTUNG_EINZEL = s5,
            Zugänge = s6,
            Verschrottungsliste = s7,
            Verschrottungsprotokoll = s8,
            // ohne Quelle (eigene Werte; die Untermaske hat 6 Bits): die Drucke der Fertigungsaufträge (FertigungsauftragDruck,
            // FertigungsauftragDruckTischDrucker), unter der Maske Produktionssteuerung …
            Etikettendruck = s1,
            FehlerSammelKarte = s2,
            PPS_PD_Packanweisung = s3,
            PPS_PD_PDSchein = s4,
            PPS_PDSchein_Nach_Werkbeich = s5,
            PPS_Qualitaetskontrolle = s6,
            // … und unter der Maske Fertigungsauftrag
            LohnschneinNachWerkbereich = s1,
            Materialentnahmeschein = s2,
            Material_Arbeitspanung_Stk = s3,
            Materialliste = s4,
            /// <summary>Bilanz und GuV unter der Maske Auswertung: die Untermasken des älteren BilanzStartFormular</summary>
            GuVMitAnteilen = s34,
            GuVZweistufig = s35,
            Bilanz = s38,
            BilanzMitAnteilen = s39
        }

        #endregion Enumerations
    }
}
