/*
 * Two fixed sets of named, numbered values for evaluations: the kind of evaluation (simple, period
 * comparison, percentage share) and the range of bookings it covers (all, journal, batch). Both
 * classes hide the base lookups with typed GetByID and GetValues methods that pass their own type
 * to the base and cast the result, so callers get the concrete wrapper type back.
 */
namespace AuswertungModul
{
	public class AuswertungsArt : WindowsControlLibrary.Base.EnumWrapper
    {
        private AuswertungsArt(int id, string bez) : base(id, bez)
        {
        }
        new public static AuswertungsArt GetByID(int val) { return (AuswertungsArt)GetByID(typeof(AuswertungsArt), val); }
        new public static AuswertungsArt[] GetValues() { return (AuswertungsArt[])GetValues(typeof(AuswertungsArt)); }

        /// <summary>
        /// IDs 0 to 2 are the values accepted by GetByID; the text is the display label handed to
        /// the base.
        /// </summary>
        public static readonly AuswertungsArt Einfach = new AuswertungsArt(0, "Einfache Auswertung");
        public static readonly AuswertungsArt Periodenvergleich = new AuswertungsArt(1, "Periodenvergleich");
        public static readonly AuswertungsArt Prozent = new AuswertungsArt(2, "% - Anteil");
    }

    public class AuswertungsBereich : WindowsControlLibrary.Base.EnumWrapper
    {
        private AuswertungsBereich(int id, string bez) : base(id, bez)
        {
        }
        new public static AuswertungsBereich GetByID(int val) { return (AuswertungsBereich)GetByID(typeof(AuswertungsBereich), val); }
        new public static AuswertungsBereich[] GetValues() { return (AuswertungsBereich[])GetValues(typeof(AuswertungsBereich)); }

        public static readonly AuswertungsBereich Alle = new AuswertungsBereich(0, "Alle Buchungen");
        public static readonly AuswertungsBereich Journal = new AuswertungsBereich(1, "Buchungsjournal");
        public static readonly AuswertungsBereich Stapel = new AuswertungsBereich(2, "Stapel");
    }
}
