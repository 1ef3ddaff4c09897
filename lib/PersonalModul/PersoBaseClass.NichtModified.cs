namespace PersonalModul
{
	public abstract partial class PersoBaseClass
	{
		/// <summary>
		/// Setzt den Datensatz auf unverändert (die Zeitwirtschaft, nachdem sie Urlaubstage und Zusatzurlaub
		/// nur angezeigt hat).
		/// </summary>
		public void SetNichtModified()
		{
			modified = false;
		}
	}
}
