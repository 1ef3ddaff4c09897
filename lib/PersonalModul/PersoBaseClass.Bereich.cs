using DatabaseLibrary;

using PersonalModul.Unternehmensstruktur;

namespace PersonalModul
{
	/// <summary>Bereich (Unternehmensstruktur) des Mitarbeiters.</summary>
	public abstract partial class PersoBaseClass
	{
		private Bereich bereich;

		/// <summary>
		/// Wird zu bereichID geladen, wenn die ID gültig ist. Setzen übernimmt auch die ID
		/// (null = 0).
		/// </summary>
		public Bereich Bereich
		{
			get
			{
				if (bereich == null && bereichID > 0)
					bereich = new Bereich(bereichID);
				return bereich;
			}
			set
			{
				bereich = value;
				bereichID = value != null ? value.ID : 0;
			}
		}
	}
}
