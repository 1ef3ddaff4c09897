namespace WaWi.Artikel.Inventur
{
    /// <summary>
    /// Gibt die Information wie ein Artikel bei der Zählung aufgezählt werden soll
    /// </summary>
    public enum AufzählungsArt
    {
        /// <summary>
        /// Keinepositionen übernimmt die Positionen aus der Artikel-Lagerzählungszuodnung.
        /// Sie werden einfach nur aufgezählt
        /// </summary>
        Keine,
        /// <summary>
        /// Es wird auf jeder Fläche für jeden Artikel genau eine Position angelegt.
        /// Die Menge wird mit Null vorbelegt
        /// </summary>
        Chargen,
        /// <summary>
        /// Für jede Serienummer wird eine neue Position angelegt. Die Menge wird
        /// auf 1 gesetzt. Dazu muss die Serie im PPS auch auf 1 gesetzt sein.
        /// </summary>
        Serien,
        /// <summary>
        /// The combined modes follow the three basic ones and carry their own implicit values from
        /// 3 upward, not OR-combined bits.
        /// </summary>
        SerieCharge,
        Zeichnung,
        SerieZeichnung,
        ChargeZeichnung,
        /// <summary>
        /// Last entry, value 7; adding entries before it shifts the numbers.
        /// </summary>
        SerieChargeZeichnung,
    }
}
