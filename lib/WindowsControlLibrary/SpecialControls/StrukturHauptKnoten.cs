using WindowsControlLibrary.Strukturen;

namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>
	/// Die Hauptknoten (Wurzeln) der Strukturbäume in der Tabelle strukturtyp (StrukturTypID), wie sie
	/// die Datensätze als ihren Typ führen.
	/// </summary>
	public enum StrukturHauptKnoten
	{
		/// <summary>Der Baum der Betriebskalender (<see cref="StrukturTyp.Betriebskalender"/>).</summary>
		Kalender = 9
	}
}
