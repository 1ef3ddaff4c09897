namespace WaWi.Belege.BaseGUI
{
	/// <summary>
	/// Das Suchpanel der Belegübersicht; mit BelegeSuchPanelBase in den Build zu nehmen.
	/// </summary>
	public partial class BelegeFormularBase
	{
		/// <summary>Das Suchpanel der Übersicht (von Einkaufs- und Verkaufsbelegeformular gestellt).</summary>
		protected virtual BelegeSuchPanelBase SuchPanel
		{
			get { return null; }
		}

		/// <summary>Belegsuche abschließen: entfernt die ungültigen Belege aus der Liste.</summary>
		protected virtual void BelegAbschließen()
		{
			if (SuchPanel != null)
				SuchPanel.BelegListViewAbschließen();
		}
	}
}
