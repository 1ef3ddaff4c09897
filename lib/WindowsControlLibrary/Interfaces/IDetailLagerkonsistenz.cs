using System.Collections.Generic;

namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Das Hauptfenster zeigt die Lagerdetails (Konsistenzprüfung) der übergebenen Objekte an.
	/// </summary>
	public interface IDetailLagerkonsistenz
	{
		void LagerDetails(List<object> AL);
	}
}
