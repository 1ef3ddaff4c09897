namespace WaWi.Belege.Base
{
    /// <summary>
    /// Typ der Überführung eines Beleges
    /// </summary>
    public enum ÜberführungsTyp
    {
        /// <summary>dummy</summary>
        Null=0,
        /// <summary>Der Beleg wurde noch nicht überführt, Positionen sind nicht referenziert</summary>
        Init,
        /// <summary>Der Beleg wurde Überführt alle Positionen sind geschlossen</summary>
        Komplettüberführung,
        /// <summary>Der Beleg wurde überführt, aber nicht alle Positionen sind geschlossen</summary>
        Positionsüberführung,
        /// <summary>Überführung des Terminals beim Einlagern (Artikel und Lagerplatz eingescannt); kein Zweig
        /// der Überführung unterscheidet ihn, der Wert ist der nächste freie</summary>
        Standardüberführung_ArtikelItemeinlegern__Artikelplatzeinlegern
    }
}
