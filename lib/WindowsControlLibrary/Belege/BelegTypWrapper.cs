namespace WindowsControlLibrary.Belege
{
	/// <summary>
	/// Ein Belegtyp mit seiner Bezeichnung, als Eintrag einer Belegtyp-Auswahlliste.
	/// </summary>
	public class BelegTypWrapper
	{
		private readonly BelegTyp belegTyp;
		private readonly string bezeichnung;

		public BelegTypWrapper(BelegTyp belegTyp, string bezeichnung)
		{
			this.belegTyp = belegTyp;
			this.bezeichnung = bezeichnung;
		}

		public BelegTyp BelegTyp
		{
			get { return belegTyp; }
		}

		public override string ToString()
		{
			return bezeichnung;
		}
	}
}
