/*
 * Defines the employee contract, combining lockable, database-row and person behaviour with an
 * employee type, an address and editable name fields.
 */
#nullable enable

using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.AnschriftControls;
using Fenvito.Personen;

namespace PersonalModul.Mitarbeiter;

public interface IMitarbeiter: ILockableDatensatz, IDatabaseRow, IPerson
{
   MitarbeiterTyp MitarbeiterTyp { get; }
   new int ID { get; }
   /// <summary>
   /// Die Anschrift
   /// </summary>
   Anschrift Anschrift { get; }

   /// <summary>
   /// Anrede, Matchcode, Titel and Vorname are nullable and may stay unset, unlike Name.
   /// </summary>
   string? Anrede { get; set; }
   string? Matchcode { get; set; }
   //  Komplette Felder nicht Nullable
   string Name { get; set; }
   string? Titel { get; set; }
   string? Vorname { get; set; }
}
