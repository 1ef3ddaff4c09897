namespace PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen
{
    public enum Bearbeitungstyp
    {
        /// <summary>
        /// Rüst is 0 and is therefore the value of an unset Bearbeitungstyp.
        /// </summary>
        Rüst,
        Durchlauf,
        // ohne Quelle (nächster freier Wert): Belegung einer Satzfertigung (CollisionDetector)
        Satzfertigung,
        // die Namen, unter denen die Feinterminierung (FLS) Rüsten und Bearbeiten nennt
        Rüsten = Rüst,
        Bearbeitung = Durchlauf,
        // ohne Quelle (eigener Wert 7100): Prüfung, die die Leitstand-Zuordnungen vor andere Typen desselben Arbeitsgangs sortieren
        Prüfung = 7100
    }
    
}
