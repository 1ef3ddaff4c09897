using WindowsControlLibrary.Benutzerverwaltung;

namespace WindowsControlLibrary.FenvitoEinrichtung
{
	/// <summary>
	/// Die Einstellungen des Mandanten unter dem Namen, den die Fenvito-Teile verwenden; es ist
	/// dasselbe Objekt wie ZephirEinrichtung.GetEinrichtung().
	/// </summary>
	public class FenvitoEinrichtung : WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung
	{
		internal FenvitoEinrichtung(User user) : base(user)
		{
		}

		public static new FenvitoEinrichtung GetEinrichtung()
		{
			return (FenvitoEinrichtung)WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung();
		}

		public static new FenvitoEinrichtung GetEinrichtung(User user)
		{
			return (FenvitoEinrichtung)WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung(user);
		}
	}
}
