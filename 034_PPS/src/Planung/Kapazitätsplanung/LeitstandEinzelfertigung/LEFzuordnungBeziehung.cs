/*
 * Pairs two LEFzuordnung objects with a minute count; the constructor stores its three arguments
 * unchanged in public fields, which callers can later read or overwrite.
 */
namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    class LEFzuordnungBeziehung
    {
        public PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung LefZuordnung;
        public PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung LefZBeziehung;
        public int Minuten;
        /// <summary>
        /// Nothing is validated, so null references and negative or zero minutes are stored exactly
        /// as passed.
        /// </summary>
        public LEFzuordnungBeziehung(PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung lefZuordnung, PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung lefZBeziehung, int minuten)
        {
            LefZuordnung = lefZuordnung;
            LefZBeziehung = lefZBeziehung;
            Minuten = minuten;
        }
    }
}
