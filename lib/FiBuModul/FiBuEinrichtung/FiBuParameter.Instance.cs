using WindowsControlLibrary.Benutzerverwaltung;

namespace FiBuModul.FiBuEinrichtung
{
	public partial class FiBuParameter
	{
		/// <summary>
		/// Die FiBu-Parameter des angemeldeten Benutzers (wie GetFibuParameter()); null ohne Anmeldung.
		/// </summary>
		public static FiBuParameter Instance
		{
			get { return User.Current == null ? null : GetFibuParameter(); }
		}
	}
}
