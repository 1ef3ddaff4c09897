namespace WaWi.Belege.Konsignation
{
    /// <summary>
    /// Datencontainer, mit dem der Erfolg und gegebenenfalls Fehlermeldungen eines Threads gemeldet werden.
    /// </summary>
    public class ThreadSteuerelementDaten
    {
        /// <summary>
        /// Starts false; stays false unless set, so an untouched instance reports success.
        /// </summary>
        public bool fehler = false;
        /// <summary>
        /// Initialized non-null, so callers can add or read messages without a null check.
        /// </summary>
        public System.Collections.Generic.List<string> meldungen = new System.Collections.Generic.List<string>();
    } // class
} // namespace
