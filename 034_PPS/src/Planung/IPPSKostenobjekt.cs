/*
 * Lets a planning object expose its cost object for reading and writing.
 */
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Technologien;

namespace PPS.Planung
{
	public interface IPPSKostenobjekt
	{
		Kostenobjekt Kostenobjekt { get; set; }
	}
}
