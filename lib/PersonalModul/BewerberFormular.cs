using WindowsControlLibrary.Benutzerverwaltung;

namespace PersonalModul
{
	/// <summary>
	/// Bewerbermaske (Menü Personal > Bewerber): die Personalmaske, von OnInitBewerber auf die Bewerber
	/// (personal.bBewerber = 1) umgestellt, mit deren Reitern, Texten und "Einstellen"; die Liste zeigt die Bewerber.
	/// </summary>
	public class BewerberFormular : PersonalFormular
	{
		public BewerberFormular() : this(0) { }

		/// <summary>Öffnet die Bewerbermaske mit dem Bewerber der Nummer vorausgewählt (0: keiner).</summary>
		public BewerberFormular(int Nummer) : base(false, Nummer > 0 ? Nummer.ToString() : "", CallaTia.LizenzTyp.Default, Rolle.Personal_Mitarbeiter)
		{
			if (User.Current == null)
				return;
			OnInitBewerber();
			// Die Suche der Personalmaske lief schon über die Mitarbeiter; jetzt über die Bewerber.
			ucSuchPanel.SucheBeginnen();
		}
	}
}
