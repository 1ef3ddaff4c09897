namespace FiBuModul.Buchungsperiode
{
    /// <summary>
    /// Verschiedene Typen von möglichen Buchungen
    /// </summary>
    public enum BuchungsArt
    {
        /// <summary>
        /// Posting modes a period allows, from none to a required year-end closing.
        /// </summary>
        keineBuchung,
        nurUmbuchung,
        alleBuchungen,
        JahresabschlussErforderlich,
        // Own value: an earlier period the period close has closed after its VAT return, locked or unlocked again.
        UmsatzsteuerErfasst,
        // Names of the booking chain (017) for the same states: a finally closed period takes no
        // booking, one waiting for the provisional year change needs the year-end close, one of the
        // closing phase takes transfers only, and an earlier closed one (its VAT filed) later bookings.
        Abgeschlossen = keineBuchung, EndgültigAbgeschlossen = keineBuchung,
        Vorauswertung = JahresabschlussErforderlich, VorläufigBuchen = JahresabschlussErforderlich,
        OffenInAbschlussphase = nurUmbuchung,
        NachträglicheBuchungen = UmsatzsteuerErfasst,
        // Names of the payment posting (020): finally closed, waiting for the year change, closing phase.
        Festgeschrieben = keineBuchung, Jahreswechsel = JahresabschlussErforderlich, Gebucht = nurUmbuchung,
        // Names of the period close (032): finally closed, waiting for the year change, and the two that may be unlocked.
        Archiviert = keineBuchung, Vorperiode = JahresabschlussErforderlich, Jahresanfang = nurUmbuchung, Storno = UmsatzsteuerErfasst,
        // Names of the cash sheet posting (017 KassenblattVerbuchenVerwaltung): finally closed, waiting for the year change, VAT filed.
        BilanzBuchhalterisch = keineBuchung, VorläufigerJahreswechsel = JahresabschlussErforderlich, Umsatzsteuer = UmsatzsteuerErfasst
    }
}
