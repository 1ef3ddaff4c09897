namespace FiBuModul.Base
{
    /// <summary>
    /// Eine Aufzählung, die F:\Zephir-Modul\TransformierteDatenbank\Zephir\JobbuchungenErstellen.sql
    /// sinngemäss wiederholt.
    /// </summary>
    public enum Herkunft
    {
        /// <summary>
        /// Origin codes for postings; values follow declaration order from 0.
        /// </summary>
        SB, OP, EK, VK, SV, ZV, KB
    }
}
