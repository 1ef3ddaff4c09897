using PersonalModul;

namespace ProjektModul
{
	public partial class Projekt
	{
		/// <summary>
		/// Der Bearbeiter des Projekts (personal, über BearbeiterID); null, wenn keiner eingetragen ist.
		/// </summary>
		public Personal Bearbeiter
		{
			get { return BearbeiterID > 0 ? new Personal(BearbeiterID) : null; }
			set { BearbeiterID = value == null ? 0 : value.ID; }
		}
	}
}
