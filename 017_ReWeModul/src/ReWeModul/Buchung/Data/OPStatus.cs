namespace ReWeModul.Buchung.Data {
    /// <summary>
    /// Without explicit values, ausgeglichen is 0 and offen is 1, so a default-initialised status
    /// reads as ausgeglichen.
    /// </summary>
    public enum OPStatus {
        ausgeglichen, offen,
        // An empty item (Zahlung.Delete skips it): the next free value.
        Leer
    }
}
