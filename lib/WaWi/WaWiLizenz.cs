using CallaTia;

namespace WaWi
{
	/// <summary>
	/// Die Lizenzen, nach denen die WaWi fragt, unter ihren WaWi-Namen: jeder Name steht für ein
	/// Produkt von <see cref="LizenzTyp"/>.
	/// </summary>
	public static class WaWiLizenz
	{
		/// <summary>Provisionsgruppen und Vertreter: das Produkt WaWi (<see cref="LizenzTyp.ProvisionsgruppenVerwalten"/>).</summary>
		public const LizenzTyp LVProvisionsgruppen = LizenzTyp.ProvisionsgruppenVerwalten;
	}
}
