namespace InventurModul
{
	/// <summary>
	/// Same members as PosFehlmengenauswahl (plus Mindestbestand, which Zählliste reads) but a separate type; a cast between them maps by value.
	/// </summary>
	public enum Fehlmengenbasis { KleinsterEKP, GroessterEKP, Mindestbestand }
}
