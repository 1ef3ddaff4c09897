using WaWi.Belege.Base;
using WindowsControlLibrary.Belege;

namespace WaWi.Belege.Interfaces
{
    /// <summary>
    /// Interface das die Botschaft beinhaltet, daß hier eine Position vorliegt, der TextBausteinID und TextBausteinNummer haben muß
    /// </summary>
    public interface ITextPosition:IPosition
    {
        /// <summary>
        /// Text positions carry their own contract status and print formatting in addition to the
        /// base position data.
        /// </summary>
        Vertragsstatus VertragsStatus { get; set; }
        FormatPositionsTyp FormatPositionsTyp { get; set; }
        FormatLiniePositionsTyp FormatLiniePositionsTyp { get; set; }
         /// <summary>
         /// Index and TextBausteinID are separate values; the text block id does not give the order
         /// within the document.
         /// </summary>
         int Index { get; set; }
        int TextBausteinID { get; set; }
        string Bezeichnung { get; set; }
        string BelegPositionsNummerAlternativ { get; set; }
        string Rtf { get; set; }
        string Text { get; }
    }
}
