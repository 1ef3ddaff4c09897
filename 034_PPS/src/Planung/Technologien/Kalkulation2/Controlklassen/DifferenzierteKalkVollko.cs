/*
 * Empty class with only a parameterless constructor and no state.
 */
using WindowsControlLibrary;

namespace PPS.Planung.Technologien.Kalkulation2.Controlklassen
{
	public class DifferenzierteKalkVollko
	{
		public DifferenzierteKalkVollko()
		{
			
		}
	}
}
