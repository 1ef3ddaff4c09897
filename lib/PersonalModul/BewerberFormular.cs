using WindowsControlLibrary.Benutzerverwaltung;

namespace PersonalModul
{
	/// <summary>
	/// Die Bewerbermaske (Personal > Bewerber): die Personalmaske, mit OnInitBewerber auf Bewerber gestellt
	/// (Suchpanel nur Bewerber, Registerkarten nach den Bewerber-Rollen, "Einstellen" übernimmt in den Personalstamm).
	/// </summary>
	public class BewerberFormular : PersonalFormular
	{
		/// <summary>
		/// Rolle der Maske: der Code "E0", den das Hauptfenster vor dem Öffnen prüft.
		/// </summary>
		private const string RolleBewerber = "E0";

		public BewerberFormular() : this(false, "") { }

		/// <summary>
		/// Öffnet die Maske mit dem Bewerber der Nummer vorausgewählt.
		/// </summary>
		public BewerberFormular(int Nummer) : this(false, Nummer.ToString()) { }

		private BewerberFormular(bool Suche, string Searchstring)
			: base(Suche, Searchstring, CallaTia.LizenzTyp.Default, RolleBewerber)
		{
			if (User.Current != null)
				OnInitBewerber();
		}
	}
}
