using DatabaseLibrary.Base.MultiRowLock;
using FiBuModul.Zahlungsbedingungen;
using DatabaseLibrary.Base;
using FiBuModul.Steuerschlüssel;
using FiBuModul.FiBuEinrichtung;
using DatabaseLibrary;
using WindowsControlLibrary.Misc;
using FiBuModul.Buchungsperiode;

namespace FiBuModul.Base
{
    /// <summary>
    /// Das allgemeine Interface für alle Konten. 
    /// </summary>
    public interface IKontoInterface : ILockableDatensatz3   
    {
        /// <summary>
        /// Ermittelt Zahlungsbedingung.
        /// </summary>
        FiBuModul.Zahlungsbedingungen.Zahlungsbedingung Zahlungsbedingung{get;set;}
        /// <summary>
        /// Classification and function of the account, fixed once it exists.
        /// </summary>
        KontoArt KontoArt { get; }
        KontoFunktion Funktion { get; }
        FiBuModul.Steuerschlüssel.Steuerschlüssel Steuerschlüssel { get; set; }
        bool Automatikkonto { get; }
        bool Kontoexistiert { get; set; }
        bool KSTRechnung { get; }
        bool Saldenvortragkonto { get; }
        bool Saldoübernahme { get; }
        /// <summary>
        /// The balance and turnover figures are read-only except the total debit and credit
        /// turnovers, which can be set.
        /// </summary>
        decimal LtzUmsatz { get; }
        decimal Saldo2VorJahr { get; }
        decimal SaldoAktPeriode { get; }
        decimal SaldoAktuell { get; }
        decimal SaldoVorJahr { get; }
        decimal UmsatzHaben2VorJahr { get; }
        decimal UmsatzHabenAktPeriode { get; }
        decimal UmsatzHabenFolgePeriode { get; }
        decimal UmsatzHabenGesamt { get; set; }
        decimal UmsatzHabenJahr { get; }
        decimal UmsatzHabenLMVorJahr { get; }
        decimal UmsatzHabenVorJahr { get; }
        decimal UmsatzHabenVorPeriode { get; }
        decimal UmsatzSoll2VorJahr { get; }
        decimal UmsatzSollAktPeriode { get; }
        decimal UmsatzSollFolgePeriode { get; }
        decimal UmsatzSollGesamt { get; set; }
        decimal UmsatzSollJahr { get; }
        decimal UmsatzSollLMVorJahr { get; }
        decimal UmsatzSollVorJahr { get; }
        decimal UmsatzSollVorPeriode { get; }
        decimal Vortrag { get; }
        decimal Vortrag2VorJahr { get; }
        decimal VortragVorJahr { get; }
        /// <summary>
        /// Account number, settable; SKRNummer is the chart of accounts it belongs to.
        /// </summary>
        int KontoNr { get; set; }
        int KundenID { get; }
        int SKRNummer { get; }
        int WährungID { get; }
        string Bezeichnung { get; set; }

        /// <summary>
        /// 14.7.20: prüft, ob es (ausser den Vortragsbuchungen des Vortrags aus dem letzten Jahr) bereits Buchungen gab, 
        /// bzw. aufgelaufene Salden. Dient im Augenblick nur zur Entscheidung, ob ein SKR-Wechsel möglich ist oder nicht.
        /// </summary>
        int AnzahlNichtVortragsbuchungenAktjahr(FiBuModul.FiBuEinrichtung.GeschaeftsJahr AktJahr);
        /// <summary>
        /// Balance carry-forward postings come in matching book and delete pairs for the current
        /// and previous year; a delete must use the same amount, side and period as its booking.
        /// </summary>
        void SaldenvortragBuchen(decimal Betrag, KontoSeite KontoSeite, BuchungPeriode BuchPeriode);
        void SaldenvortragLöschen(decimal Betrag, KontoSeite KontoSeite, BuchungPeriode BuchPeriode);
        void SaldenvortragVorjahrBuchen(decimal Betrag, KontoSeite KontoSeite, BuchungPeriode buchPeriode);
        void SaldenvortragVorjahrLöschen(decimal Betrag, KontoSeite KontoSeite, BuchungPeriode buchPeriode);
        /// <summary>
        /// 14.4.20: setzt auf dem Konto ein vom aufrufenden Programmteil erstelltes MultirowLocker für die Umsätze, 
        /// um im Falle von parallelen Transaktionen bei der Umsatzaktualisierung Konflikte zu vermeiden.
        /// </summary>
        void SetMultiRowLocker(IMultiRowLocker MRL);
        /// <summary>
        /// Booking and removing turnover are counterparts and must use the same amount, side and
        /// period to cancel out.
        /// </summary>
        void UmsatzBuchen(decimal Betrag, KontoSeite KontoSeite,BuchungPeriode BuchPeriode);
        void UmsatzLöschen(decimal Betrag, KontoSeite KontoSeite, BuchungPeriode BuchPeriode);
    }
}
