/*
 * Holds a decimal Satz and a string Bezeichnung as plain settable properties, with Bezeichnung
 * starting as an empty string rather than null.
 */
namespace PPS.Planung.Technologien.Kalkulation2
{ 
public class Zuschlagssatz
{
	private decimal satz;
	private string bezeichnung = "";
	public Zuschlagssatz()
	{
	}

	public decimal Satz
	{
		get { return satz; }
		set { satz = value; }
	}

	public string Bezeichnung
	{
		get { return bezeichnung; }
		set { bezeichnung = value; }
	}
}
}
