namespace WindowsControlLibrary.Base
{
	/// <summary>
	/// Tool strip record mask of the older (Fenvito) masks: the same as ZephirBaseForm3.
	/// </summary>
	public class FenvitoBaseForm3 : ZephirBaseForm3
	{
		public FenvitoBaseForm3()
		{
		}

		public FenvitoBaseForm3(CallaTia.LizenzTyp LizenzTyp, string Rolle)
			: base(LizenzTyp, Rolle)
		{
		}

		public FenvitoBaseForm3(Benutzerverwaltung.User User, CallaTia.LizenzTyp LizenzTyp, string Rolle)
			: base(User, LizenzTyp, Rolle)
		{
		}

		public FenvitoBaseForm3(CallaTia.LizenzTyp[] LizenzTypen, string Rolle)
			: base(LizenzTypen, Rolle)
		{
		}

		protected void InitFenvitoBaseClass(System.Windows.Forms.Control SuchPanel, System.Windows.Forms.TabControl Formular, bool Suche)
		{
			this.InitZephirBaseClass(SuchPanel, Formular, Suche);
		}
	}
}
