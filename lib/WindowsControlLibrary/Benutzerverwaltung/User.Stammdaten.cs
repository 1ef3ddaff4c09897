using WindowsControlLibrary.AnschriftControls;

namespace WindowsControlLibrary.Benutzerverwaltung
{
	/// <summary>
	/// Der Teil des Benutzers, der Klassen anderer Bereiche liefert (Anschrift, Belegvoreinstellungen).
	/// </summary>
	public partial class User
	{
		private Anschrift anschrift;
		private Konfiguration konfig;

		partial void StammdatenVerwerfen()
		{
			anschrift = null;
			konfig = null;
		}

		partial void KonfigurationSpeichern()
		{
			if (konfig != null)
				konfig.Save();
		}

		/// <summary>
		/// Die Anschrift des Benutzers; ohne eigene die des Mandanten.
		/// </summary>
		public Anschrift Anschrift
		{
			get
			{
				if (anschrift == null)
					anschrift = anschriftID > 0 ? new Anschrift(anschriftID) : Mandant.Anschrift;
				return anschrift;
			}
		}

		/// <summary>
		/// Die Voreinstellungen des Benutzers für die Belegerfassung u.a.
		/// </summary>
		public Konfiguration Konfig
		{
			get
			{
				if (konfig == null)
					konfig = new Konfiguration(this);
				return konfig;
			}
		}
	}
}
