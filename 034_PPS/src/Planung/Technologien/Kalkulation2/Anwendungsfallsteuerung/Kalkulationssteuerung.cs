/*
 * Static helpers that build quantity-staggered calculation objects, load percentage surcharge
 * rates from the database and run the calculation on each object. Callers first prepare a
 * KalkMengStaffelCollection holding one KalkulationK per step quantity. They then pass it to
 * KalkulationDurchführen, which calls Kalkulieren on each entry in collection order. The class
 * holds no state, and everything travels through parameters, the factory and the current user's
 * database connection.
 */
using System.Text;
using PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente;
using PPS.Planung.Technologien.Kalkulation2.Dialogsteuerung;
using PPS.Planung.Technologien.Kalkulation2.Collections;

using WindowsControlLibrary.Globalization;

using WindowsControlLibrary;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls.Einheiten;


namespace PPS.Planung.Technologien.Kalkulation2.Anwendungsfallsteuerung
{
    public abstract class Kalkulationssteuerung
    {

        public Kalkulationssteuerung()
        {           
        }

        /// <summary>
        /// Zu jeder eingegebenen Schrittweite wird eine Kalkulation vorbereitet
        /// </summary>
        public static KalkMengStaffelCollection KalkulationVorbereiten (Auswahldaten auswahldaten, Technologie technologie, Schrittweitencollection schrittweitenCollection)
        {
            // One entry per step quantity, in the order of schrittweitenCollection; an empty input
            // yields an empty collection.
            KalkMengStaffelCollection kalkMengStaffelCollection = new KalkMengStaffelCollection();
            KalkulationK kalk;
            WertEinheit m;

            foreach (Staffelmenge s in schrittweitenCollection)
            {
                kalk = KalkulationsFactory.CreateKalkObjekt(auswahldaten);
                kalk.Auswahldaten.Kalkulationszeitbezug = Enumerations.Kalkulationszeitbezug.Vorkalkulation;
                // The step quantity is expressed in the unit currently selected for the
                // technology's lot size, so a step of 500 becomes MengeAb 500 in that unit.
                m = new WertEinheit(s.Menge, technologie.Losgröße.AktEinheit);
                kalk.MengeAb = m;
                // Runs only after the time reference and MengeAb are set, so the technology works
                // on the finished object before it is added.
                technologie.GetZuschlagsgrundlagenSEK(kalk);
                kalkMengStaffelCollection.Add(kalk);
            }

            return (kalkMengStaffelCollection);
        }

        /// <summary>
        /// Lädt die prozentualen Zuschläge vom GKF
        /// </summary>
        public static Zuschlagssatz[] GetZuschlagssätze()
        {
            string sql = @"SELECT Nummer,aBezeichnung,fpGKF FROM kostenbereich order by nummer asc";
            ZephirDataTable zdt = new ZephirDataTable(User.Current.Datenbankverbindung, sql);

            // The array is sized from RowCount before reading, so each row fills one slot in turn;
            // with no rows an empty array is returned.
            Zuschlagssatz[] kosten = new Zuschlagssatz[zdt.RowCount];
            int j = 0;

            while (!zdt.EOF)
            {
                zdt.GetInt32("Nummer");

                // fpGKF becomes the rate and aBezeichnung the label, and the array follows the
                // ascending Nummer order of the query.
                decimal satz = zdt.GetDecimal("fpGKF");
                string bezeichnung = zdt.GetString("aBezeichnung");

                Zuschlagssatz tmp = new Zuschlagssatz();
                tmp.Bezeichnung = bezeichnung;
                tmp.Satz = satz;

                kosten[j++] = tmp;

                zdt.Next();
            }

            return kosten;
        }

        public static void GetZuschlagsgrundlagen(KalkulationK kalk, Technologie tech)
        {
            tech.GetZuschlagsgrundlagenSEK(kalk);
        }

        public static KalkulationK KalkulationVorbereiten(Auswahldaten auswahldaten, Fertigungsaufträge.Fertigungsauftrag fertigungsauftrag)
        {
            KalkulationK kalk = KalkulationsFactory.CreateKalkObjekt(auswahldaten);

            return kalk;
        }

        /// <summary>
        /// Call after KalkulationVorbereiten; each prepared object computes its own result in
        /// collection order.
        /// </summary>
        public static void KalkulationDurchführen(KalkMengStaffelCollection kalkMengStaffelCollection)
        {
            foreach (KalkulationK kalk in kalkMengStaffelCollection)
            {
                kalk.Kalkulieren();
            }
        }

        public static void KalkulationSpeichern(int erzeugnisID, KalkulationK kalkulation)
        {
        }

        public static void KalkulationLaden(int erzeugnisID)
        {
        }

    }
}
