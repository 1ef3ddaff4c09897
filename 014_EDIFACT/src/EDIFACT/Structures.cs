/*
 * Declares three small value types: column positions named like the struktur group of
 * TreeListViewColumns, a data type with length bounds, and a holder of numbered positions.
 */
namespace EDIFACT
{
    public struct TreeListViewColumnIndex
    {
        public int struktur, muss_kann, wiederholung, Typ, Min, Max, Beschreibung, Zuordnung, Nummer;
        public TreeListViewColumnIndex(int struktur, int muss_kann, int wiederholung, int Typ,
                                       int Min, int Max, int Beschreibung, int Zuordnung, int Nummer)
        {
            this.struktur = struktur;
            this.muss_kann = muss_kann;
            this.wiederholung = wiederholung;
            this.Typ = Typ;
            this.Min = Min;
            this.Max = Max;
            this.Beschreibung = Beschreibung;
            this.Zuordnung = Zuordnung;
            this.Nummer = Nummer;
        }
    }

    public struct EdifactDataTyp
    {
        public string typ;
        public int minLength, maxLength;
        public EdifactDataTyp(string typ, int min, int max)
        {
            this.typ = typ;
            this.minLength = min;
            this.maxLength = max;
        }
    }

    public struct tzPos
    {
        /// <summary>
        /// These are static fields, not constants, so they can be reassigned at run time and cannot
        /// serve as case labels in a switch.
        /// </summary>
        public static int DE = 0;
        public static int CDE = 1;
        public static int DEZ = 2;
        public static int ESC = 3;
        public static int notimplemented = 4;
        public static int SEG = 5;
    }
}
