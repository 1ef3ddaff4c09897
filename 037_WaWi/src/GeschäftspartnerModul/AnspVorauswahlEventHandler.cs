/*
 * Event delegate in the usual sender-plus-args form, next to an eleven-member BelegArt enum valued
 * 0 to 10.
 */
using System.Windows.Forms;

namespace GeschäftspartnerModul
{
	public delegate void AnspVorauswahlEventHandler(object sender, AnspVorauswahlEventArgs e);

	public enum BelegArt
	{
		Mahnung, Rechnung, Rückgabe, Auftrag, Angebot, Lieferschein, Anfrage, Bestellung, Wareneingang, Gutschrift, VersandInfo
	}
}
