namespace WaWi.Berichtsgenerator.SpezialBerichte
{
	/// <summary>
	/// Die Aktionen, die SpezialBerichteFormular über die Werkzeugleiste weitergibt und die
	/// 037_WaWi/src/Fenvito/SpezialBerichte/BerichtPanel.cs nicht hat; wie dort tun die Basisversionen nichts.
	/// </summary>
	public partial class BerichtPanel
	{
		public virtual void Aktualisieren() { }

		public virtual void Export() { }

		public virtual void GrossAnsicht() { }

		public virtual void LeereMaskeLaden() { }
	}
}
