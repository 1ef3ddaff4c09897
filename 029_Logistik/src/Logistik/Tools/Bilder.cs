namespace Logistik.Tools
{
	/// <summary>
	/// Booking state of an entry; the numeric values are stored, so keep them.
	/// </summary>
	public enum Bilder
	{
		///<summary>Nicht verbucht</summary>
		NichtVerbucht=0,
		///<summary>Verbucht</summary>
		Verbucht=1
	}	
}
