using DatabaseLibrary;

namespace WindowsControlLibrary.SpecialControls.Einheiten
{
	/// <summary>
	/// Der Wert einer WertEinheit als Spalte (ohne WertEinheit: 0). Gegenstück beim Lesen:
	/// WE.GetWertEinheit(record, spalte), die Einheit steht in der Spalte spalte + "WE".
	/// </summary>
	public class WertParameter : Parameter
	{
		public WertParameter(string Name, WertEinheit we) : base(Name, we != null ? we.Wert : 0m)
		{
		}
	}

	/// <summary>
	/// Die EinheitID einer WertEinheit als Spalte (ohne WertEinheit oder Einheit: 0).
	/// </summary>
	public class EinheitParameter : Parameter
	{
		public EinheitParameter(string Name, WertEinheit we) : base(Name, we != null && we.AktEinheit != null ? we.AktEinheit.ID : 0)
		{
		}
	}
}
