using WindowsControlLibrary.Benutzerverwaltung;

namespace ReWeModul.Kassenbuch
{
	/// <summary>
	/// Die Kassenblätter, wie Perioden- und Jahresabschluss sie vor dem Abschluss zeigen: dieselbe Maske wie
	/// Rechnungswesen > Kassenbuchung (BuchungModul.KassenblattFormular), unter dem Namen, den der Abschluss nennt.
	/// </summary>
	public class KassenblattFormular : BuchungModul.KassenblattFormular
	{
		public KassenblattFormular(User User, bool Suche) : base(User, Suche)
		{
		}
	}
}
