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
            Auswertungen = 35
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
            // ohne Quelle (eigene Werte 7100-7109): die Drucke der Fertigungsaufträge (FertigungsauftragDruck, FertigungsauftragDruckTischDrucker)
            Etikettendruck = 7100,
            FehlerSammelKarte = 7101,
            LohnschneinNachWerkbereich = 7102,
            Materialentnahmeschein = 7103,
            Material_Arbeitspanung_Stk = 7104,
            Materialliste = 7105,
            PPS_PD_Packanweisung = 7106,
            PPS_PD_PDSchein = 7107,
            PPS_PDSchein_Nach_Werkbeich = 7108,
            PPS_Qualitaetskontrolle = 7109
        }

        #endregion Enumerations
    }
}
