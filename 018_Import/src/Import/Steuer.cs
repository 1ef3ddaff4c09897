namespace Import {
    using WindowsControlLibrary.Benutzerverwaltung;
    using DatabaseLibrary;
    using WindowsControlLibrary;
    using WindowsControlLibrary.LaufendeNummern;

    /// <summary>
    /// Dieses Structur enthält alle wesentlichen Informationen die eine Steuer ausmachen.
    /// Es handelt sich hierbei um einen Container für die Steuerbeschreibungen.
    /// </summary>
    public struct Steuer {
        public int ID;
        public int Nummer;
        public string bez;
        public int Erloeskonto;
        public int Kostenkonto;
        public decimal Steuersatz;
        public int MwStKonto;
        public int VstKonto;
        public int MwStNFKonto;
        public int SkontoKonto;
        public int eKontoRahmen;
        public int eSchlüsselart;
        public int Datev;
        public int bAktiv;
        public LaufendeNummer OriginalNummer;
    }
}
