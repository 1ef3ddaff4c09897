namespace InventurModul
{
	/// <summary>
	/// Same members as PosFehlmengenauswahl but a separate type; a cast between them maps by value.
	/// </summary>
	public enum Fehlmengenbasis { KleinsterEKP, GroessterEKP }
}
