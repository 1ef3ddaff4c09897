/*
 * Groups the named constants the EDIFACT code works with: message type numbers, segment tags,
 * value function names split by whether they take arguments, editing modes, tree list column
 * positions and transaction states. All are enums nested in one class and are referred to as
 * EdifactEnums.X. Members without an explicit value count up from 0 in declaration order.
 */
namespace EDIFACT
{
    public class EdifactEnums
    {
        public enum INVOIC
        {
            /// <summary>
            /// Both members carry explicit, non-consecutive numbers, so a cast from an integer
            /// yields a named member for exactly these two values.
            /// </summary>
            Eingangsrechnung = 1610612741, Ausgangsrechnung = 536870917
        }
        public enum DESADV
        {
            Lieferschein = 4
        }

        /// <summary>
        /// Tags are numbered in declaration order with AJT = 0, so inserting a tag shifts the
        /// number of every later member.
        /// </summary>
        public enum SegmentTypen
        {
            //common specialized segments
            AJT, ALC, ALI, API, APR, BGM, CAV, CCI,
            CDI, CNT, COM, CPS, CTA, CUX, DGS, DLM,
            DOC, DTM, EQA, EQD, FII, FTX, GEI, GIN,
            GIR, GIS, HAN, IMD, INP, IRQ, LIN, LOC,
            MEA, MKS, MOA, MTD, NAD, PAC, PAI, PAT,
            PCD, PCI, PGI, PIA, PRI, PYT, QTY, QVA,
            QVR, RCS, RFF, RJL, RNG, RTE, SCC, SEL,
            SGP, STG, TAX, TDT, TMD, TOD, TSR, UNH,
            UNS, UNT, UNA, UNB, UNZ, UNG, UNE
        }


        /// <summary>
        /// Holds the names of FunktionenOhneArgumente and FunktionenMitArgumente together, except
        /// AnzahlNachrichtenOderGruppen, which only FunktionenOhneArgumente has. The numbers differ
        /// between these enums: DatumFormatieren is 2 here, while 2 in FunktionenOhneArgumente is
        /// GruppenReferenzNummer, so converting between them has to go by name, not by value.
        /// </summary>
        public enum Funktionen
        {
            Konstante,
            Datum,
            DatumFormatieren,
            GruppenReferenzNummer,
            InterchangeReferenzNummer,
            NachrichtenReferenzNummer,
            NachrichtenAnzahl,
            SegmentAnzahlInNachricht,
            KundenID,
            LieferantenID,
            Positionsliste,
            VorgängerBelegNummer,
            BruttoGesamtWert,
            NettoGesamtWert,
            MwStGesamtWert
        }

        public enum FunktionenOhneArgumente
        {
            Konstante,
            Datum,
            GruppenReferenzNummer,
            InterchangeReferenzNummer,
            NachrichtenReferenzNummer,
            NachrichtenAnzahl,
            SegmentAnzahlInNachricht,
            KundenID,
            LieferantenID,
            AnzahlNachrichtenOderGruppen,
            BruttoGesamtWert,
            NettoGesamtWert,
            MwStGesamtWert
        }


        public enum FunktionenMitArgumente
        {
            DatumFormatieren,
            Positionsliste,
            VorgängerBelegNummer
        }

        /// <summary>
        /// Both names have the value 2379, so they compare equal and turning 2379 back into a name
        /// cannot tell which one was meant.
        /// </summary>
        public enum FunktionenQualifier
        {
            Datum = 2379,
            DatumFormatieren = 2379
        }

        public enum FunktionsTypen
        {
            FunktionenMitArgumente, FunktionenOhneArgumente
        }


        public enum Bearbeitungstyp
        {
            keiner, nachricht, rahmen, profil, insert
        }


        /// <summary>
        /// Each prefix group restarts at 0, so msg_version, rahmen_version and muss_kann are all 1,
        /// and converting a number back to a name returns only one of the matching members.
        /// </summary>
        public enum TreeListViewColumns
        {
            msg_name = 0, msg_version, msg_description, msg_text,
            rahmen_name = 0, rahmen_version, rahmen_description, rahmen_text,
            struktur = 0, muss_kann, wiederholung, Typ, Min, Max, Beschreibung, Zuordnung, Nummer
        }

        public enum TransaktionsStatus
        {

            /// <summary>
            /// Explicit, non-consecutive values, so only these three numbers map to a named state.
            /// </summary>
            Entwurf = 68,
            exportiert = 69,
            fehlgeschlagen = 88


        }

        public enum NachrichtenTypen
        {
            /// <summary>
            /// UN/EDIFACT message type names; the trailing comma is legal C# and adds no member.
            /// </summary>
            CONEST, CREADV, CREEXT, CREMUL, DESADV, INVOIC, ORDERS, QUOTES, REQOTE, RETANN, RETINS,
        }
    }
}
