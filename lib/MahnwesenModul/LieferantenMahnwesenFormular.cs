using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;

namespace MahnwesenModul
{
	/// <summary>
	/// Mahnwesen für Lieferanten: das MahnwesenFormular mit dem Geschäftspartnertyp Lieferant.
	/// </summary>
	public class LieferantenMahnwesenFormular : MahnwesenFormular
	{
		public LieferantenMahnwesenFormular()
			: base(Benutzerverwaltung.User.Current, FiBuModul.Base.GeschäftspartnerTyp.Lieferant)
		{
			this.Name = "LieferantenMahnwesenFormular";
		}
	}
}
