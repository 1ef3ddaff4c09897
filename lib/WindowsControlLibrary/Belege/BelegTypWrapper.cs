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

		/// <summary>Die Bezeichnung eines Belegtyps ("Rechnung"), wie sie die Auswahllisten zeigen.</summary>
		public static string GetWrapperBezeichner(BelegTyp belegTyp)
		{
			return BelegTypenEnum.GetByBelegtyp(belegTyp).Bezeichnung;
		}

		public override string ToString()
		{
			return bezeichnung;
		}
	}
}
