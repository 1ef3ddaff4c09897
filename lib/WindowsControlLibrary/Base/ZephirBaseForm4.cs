namespace WindowsControlLibrary.Base
{
	/// <summary>
	/// Record mask with tool strip, fourth generation: the cycle of ZephirBaseForm3. The program-wide settings
	/// the masks share (MainWindow, Schnelldruck, SchnelldruckVorschauDisabled) are those of ZephirBaseForm.
	/// </summary>
	public class ZephirBaseForm4 : ZephirBaseForm3
	{
		public ZephirBaseForm4()
		{
		}

		public ZephirBaseForm4(CallaTia.LizenzTyp LizenzTyp, string Rolle)
			: base(LizenzTyp, Rolle)
		{
		}

		public ZephirBaseForm4(Benutzerverwaltung.User User, CallaTia.LizenzTyp LizenzTyp, string Rolle)
			: base(User, LizenzTyp, Rolle)
		{
		}

		public ZephirBaseForm4(CallaTia.LizenzTyp[] LizenzTypen, string Rolle)
			: base(LizenzTypen, Rolle)
		{
		}
	}
}
