namespace WaWi.Artikel.Artikelstamm
{
    /// <summary>
    /// Implemented by the form that hosts the PPS controls, so they can be switched to another
    /// variant of the article.
    /// </summary>
    public interface IPPSContainer
    {
        /// <summary>
        /// aktualisiert die PPSControls auf die übergebene Variante
        /// </summary>
        /// <param name="aktuelleVariante">zu übernehmende Variante</param>
        void UpdatePPSControls(Artikel aktuelleVariante);
    }
}
