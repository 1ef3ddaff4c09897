using System.Collections;		// Für ArrayList
using System.Data;				// Für DataTable
using System.Data.SqlClient;
using System.Windows.Forms;

using DatabaseLibrary.Base;

using PPS.Planung.Kapazitätsplanung;
using PPS.Enumerations;
using PPS.Fertigungsaufträge.ProduktionbedarfListen;
using PPS.Planung;

using WaWi.Artikel.Artikelstamm;

using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Base;

namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
	/// <summary>
	/// Uses the same numbers as MaterialEntnahmeObjektModus (1 for withdrawal, 2 for return), but
	/// it is a separate type, so moving between them needs an explicit cast. 0 is not a member.
	/// </summary>
	public enum MengeRuckgaengigObjektModus
	{
		/// <summary>
		/// Bricht eine Entnahme von Material aus einer Lagerzone ab
		/// </summary>
		Mengeentnahme = 1,

		/// <summary>
		/// Bricht eine Rückgabe in die Lagerzone ab
		/// </summary>
		Mengerückgabe = 2
	}
}
