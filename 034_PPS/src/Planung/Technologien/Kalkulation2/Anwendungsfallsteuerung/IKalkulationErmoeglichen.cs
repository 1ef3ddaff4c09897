/*
 * Contract for the calculation use case. A calculation is prepared from selection data plus either
 * a Technologie or a Fertigungsauftrag, then run for a quantity, and saved or loaded by
 * erzeugnisID.
 */
using PPS.Planung.Technologien.Kalkulation2.Collections;
using PPS.Planung.Technologien.Kalkulation2.Dialogsteuerung;
using PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente;
using Fertigungsauftraege = PPS.Fertigungsaufträge;

using WindowsControlLibrary;

namespace PPS.Planung.Technologien.Kalkulation2.Anwendungsfallsteuerung
{
    public interface IKalkulationErmöglichen
    {
        KalkulationK KalkulationVorbereiten(Auswahldaten auswahldaten, Technologie technologie);
        KalkulationK KalkulationVorbereiten(Auswahldaten auswahldaten, Fertigungsauftraege.Fertigungsauftrag fertigungsauftrag);

        void KalkulationDurchführen(decimal menge, KalkulationK kalkulation);
        void KalkulationSpeichern(int erzeugnisID, KalkulationK kalkulation);
        void KalkulationLaden(int erzeugnisID);
    }
}
