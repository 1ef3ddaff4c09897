using WährungsModul;

namespace WindowsControlLibrary.Mandanten
{
	/// <summary>
	/// Die Hauswährung des Mandanten; kommt in den Bau, sobald WährungsModul.Währung (035_Stammdaten) es tut.
	/// </summary>
	public partial class Mandant
	{
		/// <summary>
		/// Hauswährung des Mandanten.
		/// </summary>
		public Währung Währung
		{
			get { return Währung.GetByID(währungID); }
		}
	}
}
