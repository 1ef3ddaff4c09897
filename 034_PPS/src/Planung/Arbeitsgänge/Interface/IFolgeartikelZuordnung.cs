/*
 * A read-only contract for a follow-up article linked to a step: fixed and variable quantities,
 * article, reference, optional flag.
 */
using WindowsControlLibrary.SpecialControls.Einheiten;

using PPS.Enumerations;

using WaWi.Artikel.Artikelstamm;

namespace PPS.Planung.Arbeitsgänge.Interface
{
	/// <summary>
	/// Zuordnung Folgeartikel
	/// </summary>
	public interface IFolgeartikelZuordnung 
	{
		WertEinheit MengeFix { get; }
		WertEinheit MengeVar { get; }

		Artikel Artikel { get; }
		MatBgBezug MaterialBaugruppenBezug { get; }
		string Nummer { get; }
		string Bezeichnung { get; }

		bool IsOptional { get; }
		int EigenleistungID { get; }
	}
}
