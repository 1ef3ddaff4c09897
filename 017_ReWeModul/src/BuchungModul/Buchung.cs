using System.Windows.Forms;
using System.Data.SqlClient;

namespace BuchungModul
{
	//------------------------------------------------
	#region new, dispose, Variablen
	//------------------------------------------------
	// übergibt den richtigen Status
	public enum OPStatus
	{
		/// <summary>
		/// Values are implicit (ausgeglichen 0, offen 1), so reordering changes any stored or
		/// compared numbers.
		/// </summary>
		ausgeglichen,
		offen
	}
	//------------------------------------------------
	// übergibt den Grund des Recordsets
	public enum ResultSetTyp
	{
		/// <summary>
		/// Implicit values 0, 1, 2 follow declaration order.
		/// </summary>
		Buchen,
		Valuta,
		Aufteilen
	}
	#endregion
}
