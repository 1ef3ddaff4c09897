/*
 * Simple holder for a surcharge rate and its description; the rate stays zero until it is set.
 */
namespace PPS.Planung.Technologien.Kalkulation
{
	/// <summary>
	/// Summary description for Zuschlagssatz.
	/// </summary>
	public class Zuschlagssatz
	{
		decimal satz;
		string bezeichnung = "";

		public Zuschlagssatz()
		{
			
		}
		public decimal Satz
		{
			get{return this.satz;}
			set{this.satz = value;}
		}
		public string Bezeichnung
		{
			get{return this.bezeichnung;}
			set{this.bezeichnung = value;}
		}
	}
}
