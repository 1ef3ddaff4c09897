namespace WaWi.Belege.BaseGUI
{
	/// <summary>
	/// Was Einkaufs- und Verkaufsbelegsuche je für sich tun, wenn Belegtyp oder Karteireiter wechseln.
	/// </summary>
	public partial class BelegeSuchPanelBase
	{
		/// <summary>Nach Wahl eines Belegtyps: die Unterklassen zeigen den Karteireiter des Typs.</summary>
		protected virtual void OnCobBelegTypSelectedIndexChanged()
		{
		}

		/// <summary>Nach Wechsel des Karteireiters: die Unterklassen stellen dessen Belegtyp ein.</summary>
		protected virtual void OnTabControlSelectedIndexChanged()
		{
		}
	}
}
