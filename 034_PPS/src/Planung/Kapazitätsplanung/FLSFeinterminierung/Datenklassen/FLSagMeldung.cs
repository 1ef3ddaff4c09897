/*
 * Holds one scheduling message about a work step: its kind, error type and priority, the resource
 * header and work-step IDs taken from a fine assignment, and the message and affected-object
 * texts.
 */
namespace PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Datenklassen
{
    public class FLSagMeldung
    {
        public FLSagMeldungTyp typ;
        public FLSfehlermeldungenTyp Fehlertyp;
        public FLSfehlermeldungenPriorität Priorität;
        public int RessourcenID;
        public int FapagID;
        public string Text = "";
        public string Betroffen = "";

        public FLSagMeldung(FLSagMeldungTyp Typ, FLSfehlermeldungenTyp Fehlertyp, FLSfehlermeldungenPriorität Prio, feinzuordnung fzuo, string text, string betroffen)
        {
            Text = text;
            typ = Typ;
            this.Fehlertyp = Fehlertyp;
            // fzuo and its Ressourcenbelegung are both dereferenced here, so a null in either
            // throws a NullReferenceException.
            RessourcenID = fzuo.RessourcenheaderID;
            FapagID = fzuo.Ressourcenbelegung.FapAgID;
            Betroffen = betroffen;
            Priorität = Prio;
        }
    }
}
