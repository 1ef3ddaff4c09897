namespace WindowsControlLibrary.Base
{
	/// <summary>
	/// Tool strip record mask of the older (Fenvito) masks: the same as ZephirBaseForm2.
	/// </summary>
	public class FenvitoBaseForm2 : ZephirBaseForm2
	{
		public FenvitoBaseForm2()
		{
		}

		public FenvitoBaseForm2(CallaTia.LizenzTyp LizenzTyp, string Rolle)
			: base(LizenzTyp, Rolle)
		{
		}

		public FenvitoBaseForm2(Benutzerverwaltung.User User, CallaTia.LizenzTyp LizenzTyp, string Rolle)
			: base(User, LizenzTyp, Rolle)
		{
		}

		public FenvitoBaseForm2(CallaTia.LizenzTyp[] LizenzTypen, string Rolle)
			: base(LizenzTypen, Rolle)
		{
		}

		protected void InitFenvitoBaseClass(System.Windows.Forms.Control SuchPanel, System.Windows.Forms.TabControl Formular, bool Suche)
		{
			this.InitZephirBaseClass(SuchPanel, Formular, Suche);
		}
	}
}
