namespace WindowsControlLibrary.Base
{
	/// <summary>
	/// Record mask with tool strip, third generation: the same cycle as ZephirBaseForm2; the newer masks derive
	/// from it.
	/// </summary>
	public class ZephirBaseForm3 : ZephirBaseForm2
	{
		public ZephirBaseForm3()
		{
		}

		public ZephirBaseForm3(CallaTia.LizenzTyp LizenzTyp, string Rolle)
			: base(LizenzTyp, Rolle)
		{
		}

		public ZephirBaseForm3(Benutzerverwaltung.User User, CallaTia.LizenzTyp LizenzTyp, string Rolle)
			: base(User, LizenzTyp, Rolle)
		{
		}

		public ZephirBaseForm3(CallaTia.LizenzTyp[] LizenzTypen, string Rolle)
			: base(LizenzTypen, Rolle)
		{
		}
	}
}
