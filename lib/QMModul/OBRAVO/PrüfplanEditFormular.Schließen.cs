using System.ComponentModel;

namespace QMModul.OBRAVO
{
	public partial class PrüfplanEditFormular
	{
		/// <summary>Die Maske wird geschlossen: Änderungs-Ereignisse der Felder markieren den Prüfplan nicht mehr.</summary>
		private bool isClosing;

		protected override void OnClosing(CancelEventArgs e)
		{
			isClosing = true;
			base.OnClosing(e);
			if (e.Cancel)
				isClosing = false;
		}

		/// <summary>"Neu" über die Taste F7: wie ein Klick auf den Knopfteil des Neu-Knopfs eine neue Prüfanweisung.</summary>
		private void OnNeuBeide()
		{
			Neu();
		}
	}
}
