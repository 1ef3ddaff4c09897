using WindowsControlLibrary.AnschriftControls;

namespace WindowsControlLibrary.Benutzerverwaltung
{
	public partial class User
	{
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
	}
}
