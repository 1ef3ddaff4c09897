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
		/// Die Anschrift der Niederlassung, zu der der Bereich seines Personaldatensatzes gehört;
		/// ohne eine solche die Anschrift des Benutzers.
		/// </summary>
		public Anschrift Niederlassunganschrift
		{
			get
			{
				object bereichID = persID > 0 ? Datenbankverbindung.getScalar("SELECT BereichID FROM personal WHERE PersID=@id", new DatabaseLibrary.Parameter("id", persID)) : null;
				if (bereichID != null && !(bereichID is System.DBNull) && System.Convert.ToInt32(bereichID) > 0)
				{
					PersonalModul.Unternehmensstruktur.Bereich niederlassung = new PersonalModul.Unternehmensstruktur.Bereich(System.Convert.ToInt32(bereichID)).Niederlassung;
					if (niederlassung != null && niederlassung.Anschrift != null)
						return niederlassung.Anschrift;
				}
				return Anschrift;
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
